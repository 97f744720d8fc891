using System.Windows.Controls;

namespace RENRELIO.Views.TabsComponents
{
    /// <summary>
    /// Siren functions tab of the PA640: channel tones, horn/ring and the buttons that open the
    /// siren-function popups (SirenFunctionViewModel).
    /// </summary>
    public partial class SirenFunctionView : UserControl
    {
        public SirenFunctionView()
        {
            InitializeComponent();
        }
    }
}
