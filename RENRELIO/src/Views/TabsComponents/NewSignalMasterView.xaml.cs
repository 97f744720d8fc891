using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Signal master tab of the PA640; it shows the SignalMasterView of the shared
    /// SignalMasterViewModel.
    /// </summary>
    public partial class NewSignalMasterView : UserControl
    {
        public NewSignalMasterView()
        {
            InitializeComponent();
        }
    }
}
