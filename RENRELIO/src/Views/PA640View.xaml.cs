using System.Windows.Controls;

namespace RENRELIO.Views
{
    /// <summary>
    /// PA640 control head: buttons 1-10, the detect and CAN inputs, the rotary dial, the slide
    /// switch, ON/OFF status, step, power and volume of PA640ViewModel.
    /// </summary>
    public partial class PA640View : UserControl
    {
        /// <summary>
        /// The view binds itself to the shared PA640ViewModel (in the markup).
        /// </summary>
        public PA640View()
        {
            InitializeComponent();
        }
    }
}
