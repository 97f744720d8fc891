/*
 * Shows one popup window over the main window by dimming it to half opacity and disabling it, then
 * restores the main window when the popup closes. One shared instance is created by the static
 * constructor and keeps the current popup in a field, so OpenPopup must run before ClosePopup or
 * CloseSirenFunctionPopup, which use that field.
 */
namespace RENRELIO.Common
{
    public class LocalSettingManager
    {
        public RENRELIO.Views.Popups.ContentPopupWindow contentPopupWindow;

        private static LocalSettingManager _instance;
        public static LocalSettingManager Instance => _instance;

        static LocalSettingManager()
        {
            _instance = new LocalSettingManager();
        }

        public void OpenPopup()
        {
            // Each call replaces the stored popup, so a popup opened earlier can no longer be
            // closed through ClosePopup.
            contentPopupWindow = new Views.Popups.ContentPopupWindow();


            System.Windows.Application.Current.MainWindow.Opacity = 0.5;
            System.Windows.Application.Current.MainWindow.IsEnabled = false;

            contentPopupWindow.Owner = System.Windows.Application.Current.MainWindow;
            contentPopupWindow.Show();
        }

        public void ClosePopup()
        {
            contentPopupWindow.Close();
            System.Windows.Application.Current.MainWindow.Opacity = 1;
            System.Windows.Application.Current.MainWindow.IsEnabled = true;
        }

        public void CloseSirenFunctionPopup()
        {
            ClosePopup();
            // After closing, resets the selected main siren's background and foreground colors.
            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.Background = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
        }

        public void OpenComboBox(Telerik.Windows.Controls.RadComboBox combo)
        {
            if (!combo.IsDropDownOpen)
            {
                combo.IsDropDownOpen = true;
            }
        }
    }
}
