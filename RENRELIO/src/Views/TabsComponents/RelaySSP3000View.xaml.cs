using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Relay tab of the SSP3000: relays 1-14 and the function, active level, phase and off state of
    /// the picked relay (RelaySSP3000ViewModel).
    /// </summary>
    public partial class RelaySSP3000View : UserControl
    {
        public RelaySSP3000View()
        {
            InitializeComponent();
        }
    }
}
