using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Signal master tab: type, pattern version, pattern and Fast/Low Power (SignalMasterViewModel).
    /// </summary>
    public partial class SignalMasterView : UserControl
    {
        public SignalMasterView()
        {
            InitializeComponent();
        }
    }
}
