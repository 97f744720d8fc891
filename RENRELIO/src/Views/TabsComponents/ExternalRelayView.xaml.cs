using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// External relay tab: relays 1-4 and the relay 3/4 flasher (ExternalRelayViewModel).
    /// </summary>
    public partial class ExternalRelayView : UserControl
    {
        public ExternalRelayView()
        {
            InitializeComponent();
        }
    }
}
