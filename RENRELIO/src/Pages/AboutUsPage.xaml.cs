using System;
using System.Windows;

namespace RENRELIO.Pages
{
    /// <summary>
    /// Interaction logic for AboutUsPage.xaml: shows the program name and the version that the
    /// config tree view model reports.
    /// </summary>
    public partial class AboutUsPage : Window
    {
        /// <summary>
        /// Takes the version from ConfigTreeViewModel.ApplicationVersion.
        /// </summary>
        public AboutUsPage()
        {
            InitializeComponent();
            DataContext = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The about command disables the main window before showing this one; enable it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.MainWindow.IsEnabled = true;
        }
    }
}
