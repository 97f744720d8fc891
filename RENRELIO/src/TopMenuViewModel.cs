/*
 * Backs the application's top menu: toggling the theme, opening, saving and flashing configuration
 * files, loading per-device default or blank configurations, opening help documents and videos,
 * and switching the main window between kiosk, normal and restored layouts. It shares state with
 * the main view model through FilePath, OpenFlag, configChange and IsBusy, and with the
 * configuration tree view model; both are fetched from ViewModelLocator in the constructor.
 * Loading a file follows a fixed order: set FilePath, set OpenFlag, call SaveData, then
 * InitializeDataArray. Each command is created on first read of its property and reused
 * afterwards, and many command bodies log exceptions through Logger rather than letting them reach
 * the UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using RENRELIO.Business;
using static RENRELIO.Business.Enums;
using RENRELIO.Business.Tasks;
using RENRELIO.Helpers;
using RENRELIO.Pages;
using RENRELIO.Properties;

namespace RENRELIO
{
    public class TopMenuViewModel : ViewModelBase
    {
        /// <summary>
        /// Main view model captured once at construction; FilePath, OpenFlag, configChange and the
        /// load calls all go through it.
        /// </summary>
        private MainViewModel mainVM;

        /// <summary>
        /// Only LoadFileConfiguration uses it, to reset the tree header after a file is loaded.
        /// </summary>
        private ConfigTreeViewModel configTreeVM;

        /// <summary>
        /// Kept as a field but replaced by a new dialog each time OpenFileDialogCommandExecute
        /// runs.
        /// </summary>
        OpenFileDialog openDialog = null;

        private bool msgResponseFlag;

        /// <summary>
        /// Has no storage of its own: reads and writes pass straight through to the main view
        /// model's FilePath, and this setter raises no PropertyChanged from this class.
        /// </summary>
        public String FilePath
        {
            get { return mainVM.FilePath; }
            set { mainVM.FilePath = value; }
        }

        /// <summary>
        /// The four Visibility flags drive which window-mode buttons show, and the screen-mode
        /// commands set them together. Fullscreen and Maximize start as Visible because
        /// Visibility's default value is Visible; the constructor collapses only KioskNormal and
        /// Normal. Kiosk mode then shows only the KioskNormal button, and the two normal modes show
        /// Fullscreen and Maximize.
        /// </summary>
        private Visibility _isWindowFullscreen;

        public Visibility IsWindowFullscreen
        {
            get
            {
                return _isWindowFullscreen;
            }
            set
            {
                _isWindowFullscreen = value; RaisePropertyChanged(() => IsWindowFullscreen);
            }
        }

        private Visibility _isWindowMaximize;

        public Visibility IsWindowMaximize
        {
            get
            {
                return _isWindowMaximize;
            }
            set
            {
                _isWindowMaximize = value; RaisePropertyChanged(() => IsWindowMaximize);
            }
        }

        private Visibility _isWindowKioskNormal;

        public Visibility IsWindowKioskNormal
        {
            get
            {
                return _isWindowKioskNormal;
            }
            set
            {
                _isWindowKioskNormal = value; RaisePropertyChanged(() => IsWindowKioskNormal);
            }
        }

        private Visibility _isWindowNormal;

        public Visibility IsWindowNormal
        {
            get
            {
                return _isWindowNormal;
            }
            set
            {
                _isWindowNormal = value; RaisePropertyChanged(() => IsWindowNormal);
            }
        }

        /// <summary>
        /// Filled once in the constructor from DeviceTask's shared instance. The constructor writes
        /// the field directly, so no change notification is raised at that point.
        /// </summary>
        private List<SystemOption> _systemMenuOptions;

        public List<SystemOption> SystemMenuOptions
        {
            get
            {
                return _systemMenuOptions;
            }
            set
            {
                _systemMenuOptions = value;
                RaisePropertyChanged(() => SystemMenuOptions);
            }
        }

        /// <summary>
        /// Display name of the loaded file. Only the open and load flows update it; the Save As and
        /// read flows change FilePath without touching it.
        /// </summary>
        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        /// <summary>
        /// Derived rather than set directly: the SelectedTheme setter makes it true only for Dark,
        /// and false for Light and every other value.
        /// </summary>
        private bool _isThemeSelected;
        public bool IsThemeSelected
        {
            get
            {
                return _isThemeSelected;
            }
            set
            {
                _isThemeSelected = value;
                RaisePropertyChanged(() => IsThemeSelected);
            }
        }

        /// <summary>
        /// This flag and the blank one below are written as a pair by the two PA640 branches of
        /// LoadConfigCommandExecute, so after a PA640 load exactly one is true. Loading any other
        /// device leaves both as they were.
        /// </summary>
        private bool _isPA640_DEFAULTSelected;
        public bool IsPA640_DEFAULTSelected
        {
            get
            {
                return _isPA640_DEFAULTSelected;
            }
            set
            {
                _isPA640_DEFAULTSelected = value;
                RaisePropertyChanged(() => IsPA640_DEFAULTSelected);
            }
        }

        private bool _isPA640_BLANKSelected;
        public bool IsPA640_BLANKSelected
        {
            get
            {
                return _isPA640_BLANKSelected;
            }
            set
            {
                _isPA640_BLANKSelected = value;
                RaisePropertyChanged(() => IsPA640_BLANKSelected);
            }
        }

        /// <summary>
        /// Current theme. It is changed only through SelectedTheme, so the stored setting and the
        /// applied theme stay in step.
        /// </summary>
        private ThemeType selectedTheme;

        public ThemeType SelectedTheme
        {
            get
            {
                return selectedTheme;
            }
            set
            {
                // The setting is saved only when the previous value is not None and differs from
                // the new one. Assigning the same value again, or replacing None, leaves the
                // settings file alone, but the theme below is still applied.
                if (selectedTheme != ThemeType.None && selectedTheme != value)
                {
                    Settings.Default.CurrentTheme = (int)value;
                    Settings.Default.Save();
                }

                selectedTheme = value;
                // Any value other than Light or Dark falls to the default case and shows the light
                // theme while selectedTheme keeps that value. ThemeChangeCommandExecute only
                // handles Light and Dark, so with any other value the toggle changes nothing.
                switch (selectedTheme)
                {
                    case ThemeType.Light:
                        IsThemeSelected = false;
                        ThemeHelper.LightTheme();
                        break;
                    case ThemeType.Dark:
                        IsThemeSelected = true;
                        ThemeHelper.DarkTheme();
                        break;
                    default:
                        IsThemeSelected = false;
                        ThemeHelper.LightTheme();
                        break;
                }
                RaisePropertyChanged(() => SelectedTheme);
            }
        }

        /// <summary>
        /// The locator's main and configuration tree instances must already exist, because they are
        /// read here and never fetched again. SelectedTheme is assigned last, so the stored theme
        /// is applied through its setter at startup. The stored int passes through Convert.ToInt16
        /// before the cast to ThemeType.
        /// </summary>
        public TopMenuViewModel()
        {
            mainVM = ViewModelLocator.Instance.MainViewModelInstance;
            configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
            IsWindowKioskNormal = Visibility.Collapsed;
            IsWindowNormal = Visibility.Collapsed;
            _systemMenuOptions = LazyInstance<DeviceTask>.Instance.SystemOptions();
            SelectedTheme = (ThemeType)Convert.ToInt16(Settings.Default.CurrentTheme);
        }

        private RelayCommand _themeChangeCommand;
        public RelayCommand ThemeChangeCommand
        {
            get
            {
                return _themeChangeCommand
                       ?? (_themeChangeCommand = new RelayCommand(this.ThemeChangeCommandExecute));
            }
        }
        /// <summary>
        /// Toggles by assigning SelectedTheme, so the setter persists the new value and applies it.
        /// Example: Light becomes Dark, IsThemeSelected turns true, and CurrentTheme is saved.
        /// </summary>
        public void ThemeChangeCommandExecute()
        {
            switch (SelectedTheme)
            {
                case ThemeType.Light:
                    SelectedTheme = ThemeType.Dark;
                    break;
                case ThemeType.Dark:
                    SelectedTheme = ThemeType.Light;
                    break;
            }
        }
        private RelayCommand _openFileDialogCommand;
        public RelayCommand OpenFileDialogCommand
        {
            get
            {
                return _openFileDialogCommand
                       ?? (_openFileDialogCommand = new RelayCommand(this.OpenFileDialogCommandExecute));
            }
        }
        /// <summary>
        /// Only .json files are offered. On confirmation FilePath and FileName are updated, and the
        /// file is then read through the main view model.
        /// </summary>
        public void OpenFileDialogCommandExecute()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openDialog = new Microsoft.Win32.OpenFileDialog();
                openDialog.FileName = "";
                openDialog.Filter = "SSC files (*.json)|*.json";
                // ShowDialog returns bool?; both false and null count as a cancel.
                if (openDialog.ShowDialog() != true)
                {
                    return;
                }
                // A cancelled dialog returns above, so FilePath keeps the current file.
                FilePath = openDialog.FileName;
                // Example: a chosen path ending in "configs\\a.json" gives a FileName of "a.json".
                FileName = Path.GetFileName(FilePath);
                if (CommonHelpers.IsEmpty(FilePath))
                {
                    return;
                }
                // The read takes its source from FilePath, which is why FilePath is set before
                // this call. SaveData with OpenFlag set, as in LoadFileConfiguration, loads the
                // file's inputs in place of the configuration and tree.
                mainVM.OpenFlag = true;
                mainVM.SaveData();
                mainVM.InitializeDataArray();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _saveFileCommand;
        public RelayCommand SaveFileCommand
        {
            get
            {
                return _saveFileCommand
                       ?? (_saveFileCommand = new RelayCommand(this.SaveFileCommandExecute));
            }
        }
        /// <summary>
        /// The button being edited is added to the main view model's configuration first, so the
        /// JSON write includes it. PA640JSONWrite is called with its default arguments.
        /// </summary>
        public void SaveFileCommandExecute()
        {
            try
            {
                MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig);
                XMLControl.PA640JSONWrite();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _saveAsFileCommand;
        public RelayCommand SaveAsFileCommand
        {
            get
            {
                return _saveAsFileCommand
                       ?? (_saveAsFileCommand = new RelayCommand(this.SaveAsFileCommandExecute));
            }
        }
        /// <summary>
        /// The initial directory assigned first is always replaced: by the last folder saved to, if
        /// one is stored, or else by the Desktop. A confirmed save stores its folder for the next
        /// dialog, and the read flow below shares that setting.
        /// </summary>
        private void SaveAsFileCommandExecute()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                Microsoft.Win32.SaveFileDialog saveAs = new Microsoft.Win32.SaveFileDialog();
                saveAs.InitialDirectory = path;
                saveAs.Filter = "SSC files (*.json)|*.json";

                if (!String.IsNullOrEmpty(Settings.Default.DefaultSaveDirectoryPath))
                {
                    saveAs.InitialDirectory = Settings.Default.DefaultSaveDirectoryPath;
                }
                else
                {
                    saveAs.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                // Suggested file name shown in the dialog; the user can change it.
                saveAs.FileName = "203_PA640";
                bool? Result = saveAs.ShowDialog();
                if (Result != true)
                {
                    return;
                }
                FilePath = saveAs.FileName;

                if (Result == true)
                {
                    // The setting holds the folder of the chosen file, not the file itself.
                    // Example: a file saved in "D:\\cfg" stores "D:\\cfg".
                    Settings.Default.DefaultSaveDirectoryPath = Path.GetDirectoryName(FilePath);
                    Settings.Default.Save();
                }

                if (CommonHelpers.IsEmpty(FilePath))
                {
                    return;
                }

                if (Result == true)
                {
                    // Splitting on backslashes leaves the file name as the last piece. Example:
                    // "C:\\Users\\a\\cfg.json" gives "cfg.json", and only that name is passed to
                    // PA640JSONWrite.
                    string[] fileName = FilePath.Split('\\');
                    string pathName = fileName[fileName.Length - 1];
                    // As in SaveFileCommandExecute, the button being edited is merged into the
                    // configuration before the write.
                    MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig);
                    XMLControl.PA640JSONWrite(pathName);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _readPathfinderFileCommand;

        public RelayCommand ReadPathfinderFileCommand
        {
            get
            {
                return _readPathfinderFileCommand
                       ?? (_readPathfinderFileCommand = new RelayCommand(this.ReadFilePathfinderCommandExecute));
            }
        }

        /// <summary>
        /// A save dialog is used here to pick the destination path, and the stored-folder rules
        /// match SaveAsFileCommandExecute. After a confirmed choice, FilePath is updated and
        /// PA640JSONReadUSB runs, with the main view model's IsBusy set before the call and cleared
        /// after it.
        /// </summary>
        private void ReadFilePathfinderCommandExecute()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                Microsoft.Win32.SaveFileDialog saveAs = new Microsoft.Win32.SaveFileDialog();
                saveAs.InitialDirectory = path;
                saveAs.Filter = "SSC files (*.json)|*.json";

                if (!String.IsNullOrEmpty(Settings.Default.DefaultSaveDirectoryPath))
                {
                    saveAs.InitialDirectory = Settings.Default.DefaultSaveDirectoryPath;
                }
                else
                {
                    saveAs.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                // The suggestion is built from the current file name with the "Default_" prefix
                // removed. Example: "Default_PA640.json" becomes "PA640.json".
                saveAs.FileName = Path.GetFileName(FilePath).Replace("Default_", string.Empty);
                bool? Result = saveAs.ShowDialog();
                if (Result != true)
                {
                    return;
                }
                FilePath = saveAs.FileName;
                if (Result == true)
                {
                    Settings.Default.DefaultSaveDirectoryPath = Path.GetDirectoryName(FilePath);
                    Settings.Default.Save();

                    ViewModelLocator.Instance.MainViewModelInstance.IsBusy = true;
                    XMLControl.PA640JSONReadUSB();
                    ViewModelLocator.Instance.MainViewModelInstance.IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _exitCommand;
        public RelayCommand ExitCommand
        {
            get
            {
                return _exitCommand
                       ?? (_exitCommand = new RelayCommand(this.ExitCommandExecute));
            }
        }
        /// <summary>
        /// Prompts only when the main view model reports unsaved changes; answering No goes
        /// straight to shutdown. Both return statements inside skip the Shutdown call, so clearing
        /// or cancelling a save dialog keeps the application running.
        /// </summary>
        private void ExitCommandExecute()
        {
            try
            {
                if (mainVM.configChange)
                {
                    String message = "Do you want to save changes to configuration?";
                    String caption = "Convergence Configuration Software";
                    MessageBoxResult questionResult = MessageBox.Show(message, caption, MessageBoxButton.YesNo);
                    if (questionResult == MessageBoxResult.Yes)
                    {
                        String folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        Microsoft.Win32.SaveFileDialog saveAs = null;
                        // The bundled default configuration is matched by exact string comparison
                        // with its full path. It is never written in place; the user is warned and
                        // asked for a new location.
                        if (FilePath == Constants.BASE_DIRECTORY + "Documents\\Default.json")
                        {
                            String message1 = "Trying to overwrite protected default configuration";
                            String caption1 = "Overwriting The Default Configuration";
                            MessageBoxResult result = MessageBox.Show(message1, caption1, MessageBoxButton.OK, MessageBoxImage.Hand);
                            if (result == MessageBoxResult.OK)
                            {
                                saveAs = new Microsoft.Win32.SaveFileDialog();
                                saveAs.InitialDirectory = folder;
                                saveAs.Filter = "SSC files (*.json)|*.json";
                                saveAs.ShowDialog();
                                FilePath = saveAs.FileName;
                                if (CommonHelpers.IsEmpty(FilePath))
                                {
                                    return;
                                }
                                // For this branch the data is saved with SaveData and written with
                                // XMLWrite, not through SaveFileCommandExecute.
                                mainVM.SaveData();
                                XMLControl.XMLWrite();
                            }
                        }
                        else if (!CommonHelpers.IsEmpty(FilePath))
                        {
                            // Any other non-empty path is saved in place, using the same steps as
                            // the Save menu item.
                            SaveFileCommandExecute();
                        }

                        // Catches a configuration that still has no path or still points at the
                        // default file. It reuses the dialog created above if there is one,
                        // otherwise it builds a new one, and then saves to the chosen file.
                        if ((FilePath == Constants.BASE_DIRECTORY + "Documents\\Default.json") || CommonHelpers.IsEmpty(FilePath))
                        {
                            if (saveAs == null)
                            {
                                saveAs = new Microsoft.Win32.SaveFileDialog();
                                saveAs.InitialDirectory = folder;
                                saveAs.Filter = "SSC files (*.json)|*.json";
                            }
                            saveAs.ShowDialog();
                            FilePath = saveAs.FileName;
                            if (CommonHelpers.IsEmpty(FilePath))
                            {
                                return;
                            }
                            SaveFileCommandExecute();
                        }
                    }
                }
                // Reached when nothing changed, when the user answered No, or after a save
                // completed.
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand<Int32> _loadConfigCommand;
        public RelayCommand<Int32> LoadConfigCommand
        {
            get
            {
                return _loadConfigCommand
                       ?? (_loadConfigCommand = new RelayCommand<Int32>(id => this.LoadConfigCommandExecute(id)));
            }
        }

        /// <summary>
        /// Two ids open settings windows instead of loading a file: the main window is dimmed to
        /// half opacity and disabled, and the new window is shown with the main window as its
        /// owner. Every other id picks a prompt label and a file name, sets the device, loads the
        /// device view and tabs, offers to save pending edits, and then loads the file from the
        /// Documents folder.
        /// </summary>
        public void LoadConfigCommandExecute(Int32 id)
        {
            if (id == (int)DeviceMenuId.ControlHead)
            {
                GlobalSettingsPage objWindow = new GlobalSettingsPage();
                objWindow.Owner = Application.Current.MainWindow;
                Application.Current.MainWindow.Opacity = 0.5;
                Application.Current.MainWindow.IsEnabled = false;
                objWindow.Show();
                return;
            }

            if (id == (int)DeviceMenuId.AppSettings)
            {
                ApplicationSettingsPage objWindow = new ApplicationSettingsPage();
                objWindow.Owner = Application.Current.MainWindow;
                Application.Current.MainWindow.Opacity = 0.5;
                Application.Current.MainWindow.IsEnabled = false;
                objWindow.Show();
                return;
            }

            // The message is used only in the save prompt; the file name, plus ".json", selects
            // the file LoadFileConfiguration reads.
            String message = "";
            String fileName = "";
            // Each SSP and PA300-CN branch clears that device's control-head version flag and sets
            // Session.CurrentDevice directly. The PA640 branches leave this to
            // SetPA640Configuration.
            if (id == (int)DeviceMenuId.Default_SSP3000)
            {
                message = "SSP3000 Default";
                fileName = "Default_SSP3000";
                mainVM.CtrlHDVerSSP3000Flag = false;
                //SSP3000
                Session.CurrentDevice = DeviceType.SSP3000;
            }
            else if (id == (int)DeviceMenuId.Blank_SSP3000)
            {
                message = "SSP3000 Blank";
                fileName = "Blank_SSP3000";
                mainVM.CtrlHDVerSSP3000Flag = false;
                //SSP3000
                Session.CurrentDevice = DeviceType.SSP3000;
            }

            else if (id == (int)DeviceMenuId.Default_SSP2000)
            {
                message = "SSP2000 Default";
                fileName = "Default_SSP2000";
                mainVM.CtrlHDVerSSP2000Flag = false;
                //SSP2000
                Session.CurrentDevice = DeviceType.SSP2000;
            }
            else if (id == (int)DeviceMenuId.Blank_SSP2000)
            {
                message = "SSP2000 Blank";
                fileName = "Blank_SSP2000";
                mainVM.CtrlHDVerSSP2000Flag = false;
                //SSP2000
                Session.CurrentDevice = DeviceType.SSP2000;
            }
            else if (id == (int)DeviceMenuId.Default_PA300CN)
            {
                message = "PA300-CN Default";
                fileName = "Default_PA300-CN";
                mainVM.CtrlHDVerPA300CNFlag = false;
                //PA300CN
                Session.CurrentDevice = DeviceType.PA300CN;
            }
            else if (id == (int)DeviceMenuId.Blank_PA300CN)
            {
                message = "PA300-CN Blank";
                fileName = "Blank_PA300-CN";
                mainVM.CtrlHDVerPA300CNFlag = false;
                //PA300CN
                Session.CurrentDevice = DeviceType.PA300CN;
            }
            else if (id == (int)DeviceMenuId.Default_PA640)
            {
                message = "PA640 Default";
                fileName = "Default_PA640";
                IsPA640_BLANKSelected = false;
                IsPA640_DEFAULTSelected = true;
                SetPA640Configuration(message);
            }
            else if (id == (int)DeviceMenuId.Blank_PA640)
            {
                message = "PA640 Blank";
                fileName = "Blank_PA640";
                IsPA640_DEFAULTSelected = false;
                IsPA640_BLANKSelected = true;
                SetPA640Configuration(message);
            }

            // The view and tabs are built for whichever device the branches above selected. An id
            // that matches no branch leaves CurrentDevice unchanged and leaves message and
            // fileName empty, so the file loaded below is named ".json".
            mainVM.LoadDeviceView(Session.CurrentDevice);
            ViewModelLocator.Instance.ModulesTabViewModelInstance.LoadTabsForDevice(Session.CurrentDevice);

            // The prompt appears after the view has switched. Yes runs Save As; No or a cancelled
            // dialog continues, and the current edits are replaced by the loaded file.
            if (mainVM.configChange)
            {
                MessageBoxResult rsltMessageBox = MessageBox.Show((string.Format("Loading {0} Configuration, Please Save Current Configuration", message)), "Changing Control Head Defaults", System.Windows.MessageBoxButton.YesNo);
                if (rsltMessageBox == System.Windows.MessageBoxResult.Yes)
                {
                    SaveAsFileCommand.Execute(null);
                }
            }
            // LoadFileConfiguration also clears configChange, so the newly loaded file does not
            // count as unsaved work.
            LoadFileConfiguration(fileName + ".json");
            mainVM.InitializeDataArray();
        }
        /// <summary>
        /// Sets the Session limits used for a PA640 configuration before its view is loaded, offers
        /// to save pending edits, and then marks PA640 as the current device. The limits are fixed
        /// values here, not read from the file.
        /// </summary>
        private void SetPA640Configuration(String message)
        {
            Session.SIREN_MAX_FUNCTIONS = 60;
            Session.SIREN_MAX_ON_OFF_FUNCTIONS = 30;
            Session.SIREN_STEP_OFF_DURATION = 500;
            Session.SIREN_MAX_FEATURES = 60;
            Session.SIREN_MAX_FEATURE_PER_INPUT = 10;
            Session.SIREN_MAX_DEPENDENCIES = 6;
            Session.SIREN_PRIMARY_INPUT = 0;
            Session.SIREN_MAX_FUNCTION_LIST = 100;
            // One value sets both the CAN channel maximum and the CAN input maximum, so both
            // become 8.
            var channel = 8;
            Session.CAN_MAX_CHANNEL = channel;
            Session.CAN_MAX_INPUT = channel;
            Session.SIREN_BINARY_FILE_SIZE = 14528;

            if (mainVM.configChange)
            {
                MessageBoxResult rsltMessageBox = MessageBox.Show((string.Format("Loading {0} Configuration, Please Save Current Configuration",
                                                                                message)), "Changing Control Head Defaults", System.Windows.MessageBoxButton.YesNo);
                if (rsltMessageBox == System.Windows.MessageBoxResult.Yes)
                {
                    SaveAsFileCommand.Execute(null);
                }
            }
            mainVM.CtrlHDVerSSP3000Flag = false;
            // Runs after the new Session limits are assigned, and before CurrentDevice changes to
            // PA640.
            ViewModelLocator.Instance.LightbarViewModelInstance.FixPatternRange();
            Session.CurrentDevice = DeviceType.PA640;
        }

        private RelayCommand _helpCommand;
        public RelayCommand HelpCommand
        {
            get
            {
                return _helpCommand
                       ?? (_helpCommand = new RelayCommand(this.HelpCommandExecute));
            }
        }
        /// <summary>
        /// A missing ".pdf" key under HKEY_CLASSES_ROOT is taken to mean no PDF handler is
        /// registered; an error box is shown and no process is started. Otherwise Process.Start is
        /// given the document path so the file opens with its associated application.
        /// </summary>
        private void HelpCommandExecute()
        {
            try
            {
                RegistryKey RegKey = Registry.ClassesRoot;
                if (RegKey.OpenSubKey(".pdf") == null)
                {
                    String message = "Adobe Reader is not installed";
                    String caption = "Adobe Reader Error";
                    MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    System.Diagnostics.Process.Start(Constants.BASE_DIRECTORY + @"\Documents\2562620A.pdf");
                }
                RegKey.Close();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _pathfinderInstallationCommand;

        public RelayCommand PathfinderInstallationCommand
        {
            get
            {
                return _pathfinderInstallationCommand
                       ?? (_pathfinderInstallationCommand = new RelayCommand(this.PathfinderInstallationCommandExecute));
            }
        }

        /// <summary>
        /// Same registry check and launch steps as HelpCommandExecute, for a different document
        /// under the Documents folder.
        /// </summary>
        private void PathfinderInstallationCommandExecute()
        {
            try
            {
                RegistryKey RegKey = Registry.ClassesRoot;
                if (RegKey.OpenSubKey(".pdf") == null)
                {
                    String message = "Adobe Reader is not installed";
                    String caption = "Adobe Reader Error";
                    MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    System.Diagnostics.Process.Start(Constants.BASE_DIRECTORY + @"\Documents\Pathfinder Installation and Maintenance Instructions.pdf");
                }
                RegKey.Close();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _pathfinderQuickStartGuideCommand;
        public RelayCommand PathfinderQuickStartGuideCommand
        {
            get
            {
                return _pathfinderQuickStartGuideCommand
                       ?? (_pathfinderQuickStartGuideCommand = new RelayCommand(this.PathfinderQuickStartGuideCommandExecute));
            }
        }

        private RelayCommand _aboutUsCommand;
        public RelayCommand AboutUsCommand
        {
            get
            {
                return _aboutUsCommand
                       ?? (_aboutUsCommand = new RelayCommand(this.AboutUsCommandExecute));
            }
        }

        /// <summary>
        /// Same registry check and launch steps as HelpCommandExecute, for the quick start guide.
        /// </summary>
        private void PathfinderQuickStartGuideCommandExecute()
        {
            try
            {
                RegistryKey RegKey = Registry.ClassesRoot;
                if (RegKey.OpenSubKey(".pdf") == null)
                {
                    String message = "Adobe Reader is not installed";
                    String caption = "Adobe Reader Error";
                    MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    System.Diagnostics.Process.Start(Constants.BASE_DIRECTORY + @"\Documents\Pathfinder Quick Start Guide and Installation Worksheet.pdf");
                }
                RegKey.Close();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// The main window is disabled while the About window is open, but unlike the settings
        /// windows in LoadConfigCommandExecute it is not dimmed.
        /// </summary>
        private void AboutUsCommandExecute()
        {
            try
            {
                AboutUsPage objWindow = new AboutUsPage();
                objWindow.Owner = Application.Current.MainWindow;
                Application.Current.MainWindow.IsEnabled = false;
                objWindow.Show();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand<Object> _videoCommand;
        public RelayCommand<Object> VideoCommand
        {
            get
            {
                return _videoCommand
                       ?? (_videoCommand = new RelayCommand<Object>(obj => this.VideoCommandExecute(obj)));
            }
        }
        /// <summary>
        /// Holds the last video address chosen; it is a field, so it keeps its value between calls.
        /// </summary>
        private Uri source;
        /// <summary>
        /// The command parameter must be a HeaderedItemsControl, such as a menu item. Its Header
        /// text picks the video, and a failed cast is caught and logged.
        /// </summary>
        private void VideoCommandExecute(Object obj)
        {
            try
            {
                string selectedLink = ((HeaderedItemsControl)obj).Header.ToString();
                // The Header text must equal one of these labels exactly, spelling included, for a
                // video to be selected.
                switch (selectedLink)
                {
                    case "Pathfinder Layout Explained":
                        source = new Uri(
                            "https://videos.example/Pathfinder_Layout_Explained.mp4?sig=YOUR_SAS_TOKEN",
                            UriKind.Absolute);
                        break;
                    case "Pathfinder Programming":
                        source = new Uri(
                            "https://videos.example/Pathfinder_Programming.mp4?sig=YOUR_SAS_TOKEN",
                            UriKind.Absolute);
                        break;
                    case "How to configure a buttton as an Airhorn":
                        source = new Uri(
                            "https://videos.example/How_to_configure_a_buttton_as_an_Airhorn_Animated.mp4?sig=YOUR_SAS_TOKEN",
                            UriKind.Absolute);
                        break;
                    case "How to configure a button to function as a SignalMaster":
                        source = new Uri(
                            "https://videos.example/How_to_configure_a_button_to_function_as_a_SignalMaster.mp4?sig=YOUR_SAS_TOKEN",
                            UriKind.Absolute);
                        break;
                }

                string stringUri = source.ToString();
                if (!string.IsNullOrEmpty(stringUri))
                {
                    // The address is started as a process, so it opens outside the application.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(stringUri));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _escButtonCommand;
        public RelayCommand EscButtonCommand
        {
            get
            {
                return _escButtonCommand
                       ?? (_escButtonCommand = new RelayCommand(this.EscCommandExecute));
            }
        }
        /// <summary>
        /// OK discards the work in progress. Session button and tone state and the main view
        /// model's ButtonConfig are cleared, the siren, vehicle and PA640 controls are reset, the
        /// PA640 default configuration is reloaded, and the properties, dependencies, vehicle and
        /// global settings expanders are collapsed. Cancel leaves everything as it is.
        /// </summary>
        private void EscCommandExecute()
        {
            try
            {
                String message = "Press Ok To Cancel Changes";
                String caption = "Saving Button Configuration";
                MessageBoxResult responseResult = MessageBox.Show(message, caption, MessageBoxButton.OKCancel);
                if (responseResult == MessageBoxResult.OK)
                {
                    // Clearing these lists before the reload below keeps old buttons and selected
                    // tones out of the default configuration that replaces them.
                    Session.SelectedToneFiles = new List<int>();
                    Session.ButtonConfiguration = new List<ButtonConfigViewModel>();
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig = new ButtonConfigViewModel();
                    ViewModelLocator.Instance.VehicleViewModelInstance.BindVehicleType();
                    ViewModelLocator.Instance.SirenViewModelInstance.ClearCheckBox();
                    ViewModelLocator.Instance.SirenViewModelInstance.SelectedStepIndex = -1;
                    ViewModelLocator.Instance.PA640ViewModelInstance.DeselectAllControls();
                    ViewModelLocator.Instance.PA640ViewModelInstance.DisableCANPort();
                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOff = PA640ButtonStatus.Normal;
                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOn = PA640ButtonStatus.Off;
                    ViewModelLocator.Instance.PA640ViewModelInstance.RotaryAngle = -125;

                    // Runs the full load path, including the device view, the tab setup and the
                    // reset of configChange in LoadFileConfiguration.
                    ViewModelLocator.Instance.TopMenuViewModelInstance.LoadConfigCommandExecute((int)DeviceMenuId.Default_PA640);

                    ViewModelLocator.Instance.MainViewModelInstance.IsPropertiesExpander = ViewModelLocator.Instance.PA640ViewModelInstance.IsPropertiesExpander = false;
                    ViewModelLocator.Instance.MainViewModelInstance.IsDependenciesExpander = ViewModelLocator.Instance.PA640ViewModelInstance.IsDependenciesExpander = false;
                    ViewModelLocator.Instance.MainViewModelInstance.IsVehicleIntegrationExpander = false;
                    ViewModelLocator.Instance.MainViewModelInstance.IsGlobalSettingsExpander = ViewModelLocator.Instance.PA640ViewModelInstance.IsGlobalSettingsExpander = false;
                    //To reset original index positions
                    ViewModelLocator.Instance.GlobalSettingsViewModelInstance.SaveGlobalSettings();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private RelayCommand _generateFileCommand;
        public RelayCommand GenerateFileCommand
        {
            get
            {
                return _generateFileCommand
                       ?? (_generateFileCommand = new RelayCommand(this.GenerateFileCommandExecute));
            }
        }
        /// <summary>
        /// After the first confirmation the main view model is marked busy, and the button being
        /// edited is merged in. The native configurator library is initialised, the device flash is
        /// erased, and the JSON configuration is written. The device is then reset if it is
        /// connected, and if it is not connected a polling timer for the connection wizard is
        /// started.
        /// </summary>
        private void GenerateFileCommandExecute()
        {
            try
            {
                // Two prompts are shown. The first gates the whole flash. The second only decides
                // whether CAN configuration is included, and it is passed as the last argument of
                // PA640JSONWrite.
                MessageBoxResult responseResult = MessageBox.Show("Are you sure want to execute flash?", "Confirmation", System.Windows.MessageBoxButton.OKCancel);
                if (responseResult == MessageBoxResult.OK)
                {
                    var rsltMessageBox = MessageBox.Show("Do you want to flash can configuration?", "Confirmation", System.Windows.MessageBoxButton.YesNo);
                    ViewModelLocator.Instance.MainViewModelInstance.IsBusy = true;
                    mainVM.AddConfiguration(mainVM.ButtonConfig);
                    // The native library is loaded from a Dll folder beside the running
                    // executable. Example: an executable in "C:\\App" loads
                    // "C:\\App\\Dll\\PA640Configurator.dll".
                    Cpp.CLI.PA640ConfiguratorWrapper.InitializeLibrary(System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\Dll\\PA640Configurator.dll");
                    Cpp.CLI.PA640ConfiguratorWrapper objPA640ConfigWrapper = new Cpp.CLI.PA640ConfiguratorWrapper();
                    // The output file is Constants.PA640_JSONConfig in the same folder as the
                    // current file. FilePath is replaced with that path, so after a flash the main
                    // view model points at the generated file.
                    string pathName = Path.Combine(Path.GetDirectoryName(MainViewModel.Instance.FilePath), Constants.PA640_JSONConfig);
                    MainViewModel.Instance.FilePath = pathName;
                    // The erase comes before the write, so the new configuration is written to a
                    // cleared flash.
                    objPA640ConfigWrapper.EraseFlashWrapper();
                    // The busy flag is cleared after the write returns, or in the handler below on error.
                    XMLControl.PA640JSONWrite("", false, rsltMessageBox == MessageBoxResult.Yes);
                    ViewModelLocator.Instance.MainViewModelInstance.IsBusy = false;
                    if (DeviceHelper.IsDeviceConnected())
                    {
                        //Reset Device
                        new Cpp.CLI.PA640ConfiguratorWrapper().ResetDevice();
                    }
                    // Checked again after the reset step, so the timer starts both when no device
                    // was found and when the device has dropped after the reset.
                    if (!DeviceHelper.IsDeviceConnected())
                    {
                        // A System.Timers.Timer keeps AutoReset at its default of true, so the
                        // handler runs every 100 ms on a thread-pool thread until it is stopped.
                        // Nothing here keeps or stops it; the handler receives the timer as its
                        // sender.
                        System.Timers.Timer timerConectionWizard = new System.Timers.Timer(100);
                        timerConectionWizard.Elapsed += new System.Timers.ElapsedEventHandler(ViewModelLocator.Instance.MainViewModelInstance.timerConectionWizard_Elapsed);
                        timerConectionWizard.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Clears the busy flag that was set before the failing step, so the UI is not left
                // marked busy after an error.
                ViewModelLocator.Instance.MainViewModelInstance.IsBusy = false;
            }
        }

        private RelayCommand _appMinimizeCommand;

        public RelayCommand AppMinimizeCommand
        {
            get
            {
                return _appMinimizeCommand
                       ?? (_appMinimizeCommand = new RelayCommand(this.AppMinimizeCommandExecute));
            }
        }

        /// <summary>
        /// ShowInTaskbar is set back to true because kiosk mode turns it off; otherwise a window
        /// minimised after kiosk mode could not be restored from the taskbar.
        /// </summary>
        private void AppMinimizeCommandExecute()
        {
            SystemCommands.MinimizeWindow(Application.Current.MainWindow);
            Application.Current.MainWindow.ShowInTaskbar = true;
        }

        private RelayCommand _appCloseCommand;
        public RelayCommand AppCloseCommand
        {
            get
            {
                return _appCloseCommand
                       ?? (_appCloseCommand = new RelayCommand(this.AppCloseCommandExecute));
            }
        }
        private void AppCloseCommandExecute()
        {
            // Closes the main window directly; the unsaved-changes prompt in ExitCommandExecute is
            // not part of this path.
            Application.Current.MainWindow.Close();
        }

        private RelayCommand _appKioskFullScreenCommand;
        public RelayCommand AppKioskFullScreenCommand
        {
            get
            {
                return _appKioskFullScreenCommand
                       ?? (_appKioskFullScreenCommand = new RelayCommand(this.AppKioskFullScreenCommandExecute));
            }
        }

        /// <summary>
        /// Removes the border and keeps the window above others and out of the taskbar. Passing
        /// through Normal before Maximized makes the maximize take effect even when the window is
        /// already maximized, so it is laid out again with the borderless style. Only the button
        /// that leaves kiosk mode stays visible.
        /// </summary>
        private void AppKioskFullScreenCommandExecute()
        {
            Application.Current.MainWindow.WindowStyle = WindowStyle.None;
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            Application.Current.MainWindow.Topmost = true;
            Application.Current.MainWindow.ShowInTaskbar = false;
            IsWindowMaximize = IsWindowFullscreen = IsWindowNormal = Visibility.Collapsed;
            IsWindowKioskNormal = Visibility.Visible;
        }

        private RelayCommand _appKioskNormalScreenCommand;
        public RelayCommand AppKioskNormalScreenCommand
        {
            get
            {
                return _appKioskNormalScreenCommand
                       ?? (_appKioskNormalScreenCommand = new RelayCommand(this.AppKioskNormalScreenCommandExecute));
            }
        }
        /// <summary>
        /// Undoes kiosk mode: the border, the taskbar entry and normal z-order return, and the
        /// window is maximized again through Normal for the same reason as in kiosk mode. This and
        /// AppNormalScreenCommandExecute set the same values.
        /// </summary>
        private void AppKioskNormalScreenCommandExecute()
        {
            Application.Current.MainWindow.WindowStyle = WindowStyle.SingleBorderWindow;
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            Application.Current.MainWindow.Topmost = false;
            Application.Current.MainWindow.ShowInTaskbar = true;
            IsWindowFullscreen = IsWindowMaximize = Visibility.Visible;
            IsWindowNormal = IsWindowKioskNormal = Visibility.Collapsed;
        }

        private RelayCommand _appNormalScreenCommand;
        public RelayCommand AppNormalScreenCommand
        {
            get
            {
                return _appNormalScreenCommand
                       ?? (_appNormalScreenCommand = new RelayCommand(this.AppNormalScreenCommandExecute));
            }
        }

        /// <summary>
        /// Same steps and button visibility as AppKioskNormalScreenCommandExecute.
        /// </summary>
        private void AppNormalScreenCommandExecute()
        {
            Application.Current.MainWindow.WindowStyle = WindowStyle.SingleBorderWindow;
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            Application.Current.MainWindow.Topmost = false;
            Application.Current.MainWindow.ShowInTaskbar = true;
            IsWindowFullscreen = IsWindowMaximize = Visibility.Visible;
            IsWindowNormal = IsWindowKioskNormal = Visibility.Collapsed;
        }

        private RelayCommand _appMaximizeCommand;
        public RelayCommand AppMaximizeCommand
        {
            get
            {
                return _appMaximizeCommand
                       ?? (_appMaximizeCommand = new RelayCommand(this.AppMaximizeCommandExecute));
            }
        }
        /// <summary>
        /// Puts the window in the Normal state, makes it resizable and keeps it in the taskbar. The
        /// Fullscreen and Normal buttons are shown, and Maximize and KioskNormal are hidden.
        /// </summary>
        private void AppMaximizeCommandExecute()
        {
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Application.Current.MainWindow.ShowInTaskbar = true;
            Application.Current.MainWindow.ResizeMode = ResizeMode.CanResize;
            IsWindowMaximize = IsWindowKioskNormal = Visibility.Collapsed;
            IsWindowFullscreen = IsWindowNormal = Visibility.Visible;
        }

        /// <summary>
        /// Loads one of the bundled configuration files. Example: "Default_PA640.json" gives
        /// BASE_DIRECTORY + "Documents\\Default_PA640.json". After the read, the tree header is
        /// reset, the control-head status text is cleared and configChange is set to false, so the
        /// file that was just loaded is not reported as unsaved.
        /// </summary>
        public void LoadFileConfiguration(string filename)
        {

            FilePath = Constants.BASE_DIRECTORY + "Documents\\" + filename;
            FileName = Path.GetFileName(FilePath);
            mainVM.OpenFlag = true;
            mainVM.SaveData();
            mainVM.InitializeDataArray();
            configTreeVM.TreeHeader = "Button Configuration";
            mainVM.ControlHead2Status = "";
            mainVM.configChange = false;
        }
    }
}
