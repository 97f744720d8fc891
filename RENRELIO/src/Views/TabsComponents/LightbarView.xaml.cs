using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Lightbar tab: bar type, flash or intersection pattern and options (LightbarViewModel).
    /// </summary>
    public partial class LightbarView : UserControl
    {
        public LightbarView()
        {
            InitializeComponent();
        }
    }
}
