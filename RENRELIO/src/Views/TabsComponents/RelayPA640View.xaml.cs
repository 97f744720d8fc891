using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Relay tab of the PA640: one row per relay of RelayPA640ViewModel.RelayRelayList.
    /// </summary>
    public partial class RelayPA640View : UserControl
    {
        public RelayPA640View()
        {
            InitializeComponent();
        }
    }
}
