using System.Windows.Controls;

namespace RENRELIO.Views
{
    /// <summary>
    /// Properties of the selected input (PropertiesConfigurationViewModel) and its button control mode.
    /// </summary>
    public partial class PropertiesView : UserControl
    {
        public PropertiesView()
        {
            InitializeComponent();
        }
    }
}
