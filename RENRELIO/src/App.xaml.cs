using System;
using System.Threading;
using System.Windows;
using RENRELIO.Business;

namespace RENRELIO
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static NavigationService Navigation;

        protected override void OnStartup(StartupEventArgs e)
        {
            bool createdNew;
            // The calling thread owns the named mutex from creation, so a second launch gets
            // createdNew false. The static field keeps the mutex referenced while this instance
            // runs.
            _mutex = new System.Threading.Mutex(true, "Pathfinder Configuration Application", out createdNew);

            if (!createdNew)
            {
                System.Windows.MessageBox.Show("The application is already running. You cannot run more than one instance.", "Message", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                // Ends the process at once; base.OnStartup never runs for the second copy.
                Environment.Exit(0);

            }
            else
            {
                // Database updates finish before the main window opens or the PA640 configuration
                // is loaded.
                new DBSetup().ExecuteDatabaseUpdates();

                //  Load the main window.
                MainWindow main = new MainWindow();
                main.Show();

                ThemeHelper.InitMaterialThme();

                ViewModelLocator.Instance.TopMenuViewModelInstance.LoadConfigCommandExecute((int)Business.Enums.DeviceMenuId.PA640);

                // Load the navigation process.  Everything used Navigate from this global variable instead.
                // It allows for cleaner passing of parameters.
                Navigation = new NavigationService(main.MyFrame);

                // Load the first user control.
                Navigation.Navigate<DashboardPage>(null);
            }

            base.OnStartup(e);
        }

        #region MUTEX_AND_BACKGROUND_THREAD

        private static Mutex _mutex = null;

        #endregion


    }
}
