using System.Windows;

namespace RENRELIO.Views
{
    /// <summary>
    /// Interaction logic for Popup.xaml: the siren function window that SirenViewModel.ShowPopup
    /// opens; its OK and Cancel commands restore the main window and close it.
    /// </summary>
    public partial class Popup : Window
    {
        /// <summary>
        /// ShowPopup creates the window before it sets SelectedSiren, MinValue/MaxValue and
        /// ValueSlider (MaxValue raises no change), so the SirenViewModel is bound once the window
        /// has loaded.
        /// </summary>
        public Popup()
        {
            InitializeComponent();
            Loaded += (sender, e) => DataContext = ViewModelLocator.Instance.SirenViewModelInstance;
        }
    }
}
