using System.Windows;

namespace RENRELIO.Views.Popups
{
    /// <summary>
    /// Interaction logic for ContentPopupWindow.xaml: the siren-function popup frame opened by
    /// LocalSettingManager.OpenPopup. It shows ContentPopupViewModel.PopupTitle and the popup view
    /// in PopupContent; LocalSettingManager closes it and restores the main window.
    /// </summary>
    public partial class ContentPopupWindow : Window
    {
        /// <summary>
        /// Binds the window to the shared ContentPopupViewModel.
        /// </summary>
        public ContentPopupWindow()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.ContentPopupViewModelInstance;
        }
    }
}
