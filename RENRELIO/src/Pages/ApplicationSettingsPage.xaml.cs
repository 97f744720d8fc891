using System;
using System.Windows;

namespace RENRELIO.Pages
{
    /// <summary>
    /// Interaction logic for ApplicationSettingsPage.xaml: the default font size window opened from
    /// the top menu, which dims and disables the main window before showing it.
    /// </summary>
    public partial class ApplicationSettingsPage : Window
    {
        /// <summary>
        /// Binds the window to the shared ApplicationSettingsViewModel.
        /// </summary>
        public ApplicationSettingsPage()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.ApplicationSettingsViewModelInstance;
            Closed += ApplicationSettingsPage_Closed;
        }

        /// <summary>
        /// Save and Cancel restore the main window before closing; closing the window any other way
        /// (title bar, Alt+F4) must restore it too.
        /// </summary>
        private void ApplicationSettingsPage_Closed(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Opacity = 1;
            Application.Current.MainWindow.IsEnabled = true;
        }
    }
}
