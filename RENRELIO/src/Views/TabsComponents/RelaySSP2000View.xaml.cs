using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Relay tab of the SSP2000: relays 1-6, 10 and 11-14 and the function, active level, phase and
    /// off state of the picked relay (RelaySSP2000ViewModel).
    /// </summary>
    public partial class RelaySSP2000View : UserControl
    {
        public RelaySSP2000View()
        {
            InitializeComponent();
        }
    }
}
