using System;
using System.Windows;

namespace RENRELIO.Pages
{
    /// <summary>
    /// Interaction logic for GlobalSettingsPage.xaml: the control-head settings window opened from the
    /// top menu, which dims and disables the main window before showing it.
    /// </summary>
    public partial class GlobalSettingsPage : Window
    {
        /// <summary>
        /// Binds the window to the shared GlobalSettingsViewModel.
        /// </summary>
        public GlobalSettingsPage()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
        }

        /// <summary>
        /// OkPopupCommand only saves, so the window closes itself once the command has run (the
        /// button runs its command after the Click event).
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Restores the main window however this window is closed (OK, Cancel or the title bar).
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Opacity = 1;
            Application.Current.MainWindow.IsEnabled = true;
        }
    }
}
