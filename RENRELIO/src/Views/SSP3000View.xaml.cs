using System.Windows.Controls;

namespace RENRELIO.Views
{
    /// <summary>
    /// SSP3000-style control head: slide switches, buttons, signal master, warn and the amplifier
    /// and control-head inputs of SSP3000ViewModel.
    /// </summary>
    public partial class SSP3000View : UserControl
    {
        /// <summary>
        /// The view binds itself to the shared SSP3000ViewModel (in the markup).
        /// </summary>
        public SSP3000View()
        {
            InitializeComponent();
        }
    }
}
