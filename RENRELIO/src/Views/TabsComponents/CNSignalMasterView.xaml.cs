using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// CN signal master tab: front and rear bar, flash pattern and ON/OFF options
    /// (CNSignalMasterViewModel).
    /// </summary>
    public partial class CNSignalMasterView : UserControl
    {
        public CNSignalMasterView()
        {
            InitializeComponent();
        }
    }
}
