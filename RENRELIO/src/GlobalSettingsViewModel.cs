/*
 * Manages the global settings popup and keeps its values in step across four places:
 * GlobalSettingsTask database rows, the GlobalConfiguration node of the shared configuration tree,
 * the global feature entry in Session.ButtonConfiguration, and the ON/OFF color-state steps of
 * individual buttons. The constructor loads the option lists and stored defaults. Later
 * assignments to the backlight level or to any default color or state run SaveGlobalSettings,
 * which writes the database and then rebuilds the tree and session entries before pushing defaults
 * into buttons. Polarity checkboxes go through PolarityChanged. BindExistingItem rebuilds the
 * popup state from the session entries. Most members reach shared view models through
 * ViewModelLocator.Instance.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Common;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;
using RENRELIO.Pages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static RENRELIO.Business.Enums;

namespace RENRELIO
{
    /// <summary>
    /// Several save paths read values through
    /// ViewModelLocator.Instance.GlobalSettingsViewModelInstance instead of this. The values that
    /// get saved are therefore the locator instance's, whichever instance the call started on.
    /// </summary>
    public class GlobalSettingsViewModel : ExtendedViewModelBase
    {
        #region Variables
        /// <summary>
        /// Only a cache. The GlobalSettingIndex getter recomputes it from the tree on every read.
        /// </summary>
        int _globalSettingIndex = 0;
        /// <summary>
        /// The whole collection is replaced by BindPolarityList and ClearCheckBox. Bindings follow
        /// it through the PolarityList setter's change notification.
        /// </summary>
        ObservableCollection<SirenFunctions> _polarityList = new ObservableCollection<SirenFunctions>();
        /// <summary>
        /// Starts empty, so the constructor's emptiness check always loads the active lightbar
        /// types from the database on construction.
        /// </summary>
        List<LightbarType> _lightBarTypeList = new List<LightbarType>();
        bool _isImport;
        /// <summary>
        /// The last accepted lightbar index. It changes only when a positive value is set, or when
        /// 0 is set while the current value is positive.
        /// </summary>
        int _selectedLightbarTypeIndex;
        int _sliderMinimumValue;
        int _sliderMaximumValue;
        int _backLightLevel;
        KeypadTypes _keypadType;
        DefaultButtonColor _defaultOnButtonColor;
        DefaultButtonColor _defaultOffButtonColor;
        DefaultButtonState _defaultOnButtonState;
        DefaultButtonState _defaultOffButtonState;
        /// <summary>
        /// Each command is created on first access and cached, so repeated binding reads get the
        /// same instance.
        /// </summary>
        RelayCommand<object> _optionCheckedChangeCommand, _okPopupCommand, _cancelPopupCommand;
        /// <summary>
        /// -1 means the siren beep option is unchecked and nothing is saved for it.
        /// SetDefaultValues overwrites it with 0 during construction.
        /// </summary>
        double _sirenBeepInitialize = -1;

        #endregion

        #region Constructor
        /// <summary>
        /// constructor
        /// Sets the default values of the global settings
        /// </summary>
        public GlobalSettingsViewModel()
        {
            // Placeholder objects so the default properties are not null before SetDefaultValues
            // picks the real list items.
            _defaultOnButtonColor = new DefaultButtonColor();
            _defaultOffButtonColor = new DefaultButtonColor();
            _defaultOnButtonState = new DefaultButtonState();
            _defaultOffButtonState = new DefaultButtonState();

            // The option lists must exist before SetDefaultValues runs, because it selects the
            // default color and state items out of these lists.
            KeypadTypeList = StaticDataProvider.KeypadTypeList();
            InputColorList = StaticDataProvider.InputColorList();
            // The ON and OFF lists are both derived from the same InputColorList, each labelled
            // with its own caption.
            DefaultButtonOnColorList = StaticDataProvider.DefaultColorList(InputColorList, "ON Color");
            DefaultButtonOffColorList = StaticDataProvider.DefaultColorList(InputColorList, "OFF Color");
            ButtonStateList = StaticDataProvider.ButtonStateList();
            // Same pattern as the color lists, built from the shared ButtonStateList.
            DefaultButtonOnStateList = StaticDataProvider.DefaultStateList(ButtonStateList, "ON State");
            DefaultButtonOffStateList = StaticDataProvider.DefaultStateList(ButtonStateList, "OFF State");
            // The polarity list is bound before the defaults are applied, so SetDefaultValues has
            // options to mark as checked.
            BindPolarityList();

            // SetDefaultValues writes backing fields directly instead of going through the
            // setters. Constructing the view model therefore does not run the SaveGlobalSettings
            // chain.
            SetDefaultValues();
            if (LightBarTypeList == null || !LightBarTypeList.Any())
            {
                // The task's result is copied into a new List, and the assignment raises
                // LightBarTypeList change notification.
                LightBarTypeList = new List<LightbarType>(LazyInstance<LightbarTypeTasks>.Instance.GetActiveList(1));
            }
        }
        #endregion

        #region Properties
        public int GlobalSettingIndex
        {
            get
            {
                // Finds the first tree item whose TabId is GlobalConfiguration and returns its
                // position. The result depends on the tree's current contents and is -1 when no
                // such item exists.
                _globalSettingIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(
                        x => x.TabId == (int) TabTypes.GlobalConfiguration).FirstOrDefault());

                return _globalSettingIndex;
            }
            set
            {
                // The stored value does not last, because the next read recomputes the index from
                // the tree.
                _globalSettingIndex = value;
            }
        }
        /// <summary>
        /// List of Polarity functions
        /// </summary>
        public ObservableCollection<SirenFunctions> PolarityList
        {
            get
            {
                return _polarityList;
            }
            set
            {
                // Replacing the collection, rather than editing it, is what lets the view pick up
                // a completely new option set.
                _polarityList = value;
                RaisePropertyChanged("PolarityList");
            }
        }
        public List<LightbarType> LightBarTypeList
        {
            get
            {
                return _lightBarTypeList;
            }
            set
            {
                _lightBarTypeList = value;
                RaisePropertyChanged("LightBarTypeList");
            }
        }

        public bool IsImport
        {
            get
            {
                return _isImport;
            }
            set
            {
                _isImport = value;
            }
        }
        public int SelectedLightbarTypeIndex
        {
            get
            {
                return _selectedLightbarTypeIndex;
            }
            set
            {
                // A positive index selects a lightbar type: it marks the NewLightbar view model
                // for saving and adds a NewLightbarType entry under the global tree node.
                if (value > 0)
                {
                    //bind NewLightBarType
                    ViewModelLocator.Instance.NewLightbarViewModelInstance.IsCallSaveMethod = true;
                    // The NewLightbar view model's index is set before its
                    // SelectedLightbarType.Name is read for the tree entry below, so these two
                    // steps must keep their order.
                    ViewModelLocator.Instance.NewLightbarViewModelInstance.SelectedLightbarTypeIndex = value;
                    _selectedLightbarTypeIndex = value;
                    var sirenFunct = new SirenFunctions();
                    sirenFunct.Name = Enums.GetDescription(TabTypes.NewLightbarType);
                    sirenFunct.Id = 1;

                    var subItem = new SubItems();
                    subItem.MID = 0;
                    subItem.ParentID = 1;
                    subItem.PID = 0;
                    subItem.Name = ViewModelLocator.Instance.NewLightbarViewModelInstance.SelectedLightbarType.Name;
                    subItem.Data = 0;

                    // Adds the lightbar entry to the tree at the current global node position,
                    // recomputed through GlobalSettingIndex.
                    FunctionConfiguration.Instance.BindGlobalTreeItem(sirenFunct, subItem, this.GlobalSettingIndex, -1);
                }
                else if (value == 0 && _selectedLightbarTypeIndex > value)
                {
                    //clear NewLightBarType
                    ViewModelLocator.Instance.NewLightbarViewModelInstance.IsCallSaveMethod = false;
                    // Clearing happens only on a move from a positive index back to 0. It unmarks
                    // saving and removes the NewLightbarType entry from both the tree and the
                    // session.
                    ViewModelLocator.Instance.NewLightbarViewModelInstance.SelectedLightbarTypeIndex = value;
                    _selectedLightbarTypeIndex = value;
                    RemoveGlobalSetting(Enums.GetDescription(TabTypes.NewLightbarType));
                }

                // Raised for every assignment, including ignored ones such as negative values or 0
                // when the index is already 0, so the view re-reads the unchanged value.
                RaisePropertyChanged("SelectedLightbarTypeIndex");
            }
        }
        public int SliderMinimumValue
        {
            get
            {
                return _sliderMinimumValue;
            }
            set
            {
                _sliderMinimumValue = value;
                RaisePropertyChanged("SliderMinimumValue");
            }
        }
        public int SliderMaximumValue
        {
            get
            {
                return _sliderMaximumValue;
            }
            set
            {
                _sliderMaximumValue = value;
                RaisePropertyChanged("SliderMaximumValue");
            }
        }
        public int BackLightLevel
        {
            get
            {
                return _backLightLevel;
            }
            set
            {
                // Every assignment saves. That includes assignments made by BindExistingFunctions
                // while rebuilding, which runs the whole database, tree, session and button update
                // each time.
                _backLightLevel = value;

                // SaveGlobalSettings reads the level back through the locator instance, so the new
                // field value has to be stored before this call.
                this.SaveGlobalSettings();

                RaisePropertyChanged("BackLightLevel");
            }
        }
        public KeypadTypes KeypadType
        {
            get
            {
                // The getter falls back lazily to the KeypadTypeList entry keyed "LocalKeypad". If
                // no such entry exists, the field stays null and the fallback is attempted again
                // on every read.
                if (this._keypadType == null)
                {
                    this._keypadType = KeypadTypeList.Where(x => x.Key == "LocalKeypad").FirstOrDefault();
                    // Reading the property for the first time has a side effect: it writes the
                    // keypad setting into the tree and the session.
                    SetKeypadFunction(this._keypadType);
                }

                return _keypadType;
            }
            set
            {
                _keypadType = value;
                // A null keypad is stored and notified but never written into the tree or session.
                if(value != null)
                    SetKeypadFunction(value);

                RaisePropertyChanged("KeypadType");

            }
        }
        public DefaultButtonColor DefaultOnButtonColor
        {
            get
            {
                return _defaultOnButtonColor;
            }
            set
            {
                _defaultOnButtonColor = value;

                // Like the other default color and state setters, it persists to the database and
                // re-applies the defaults to buttons on every assignment.
                this.SaveGlobalSettings();

                RaisePropertyChanged("DefaultOnButtonColor");
            }
        }
        public DefaultButtonColor DefaultOffButtonColor
        {
            get
            {
                return _defaultOffButtonColor;
            }
            set
            {
                _defaultOffButtonColor = value;
                // Same save chain as the ON color. Both the ON and OFF pairs are rewritten
                // whichever one changed.
                this.SaveGlobalSettings();
                RaisePropertyChanged("DefaultOffButtonColor");
            }
        }
        public DefaultButtonState DefaultOnButtonState
        {
            get
            {
                return _defaultOnButtonState;
            }
            set
            {
                _defaultOnButtonState = value;
                // Saves all five settings, not only this one.
                this.SaveGlobalSettings();
                RaisePropertyChanged("DefaultOnButtonState");
            }
        }
        public DefaultButtonState DefaultOffButtonState
        {
            get
            {
                return _defaultOffButtonState;
            }
            set
            {
                _defaultOffButtonState = value;
                // Same save chain as the other default setters.
                this.SaveGlobalSettings();
                RaisePropertyChanged("DefaultOffButtonState");
            }
        }
        public List<DefaultButtonColor> DefaultButtonOnColorList { get; set; }
        public List<DefaultButtonColor> DefaultButtonOffColorList { get; set; }
        public List<DefaultButtonState> DefaultButtonOnStateList { get; set; }
        public List<DefaultButtonState> DefaultButtonOffStateList { get; set; }
        public List<InputColor> InputColorList { get; set; }
        public List<KeypadTypes> KeypadTypeList { get; set; }
        public List<InputState> ButtonStateList { get; set; }

        /// <summary>
        /// To fetch already saved value of Siren Beep on inialize
        /// </summary>
        public double SirenBeepInitialize
        {
            get
            {
                return _sirenBeepInitialize;
            }
            set
            {
                // The value is stored first because SetSirenBeepOnIntializeValue and
                // SaveSirenBeepOnIntialize read it back through the property.
                _sirenBeepInitialize = value;
                SetSirenBeepOnIntializeValue();
                RaisePropertyChanged("SirenBeepInitialize");
            }
        }

        /// <summary>
        /// Runs after every assignment. Any value above -1 is saved, and a failed save shows the
        /// shared error message but leaves the new value in place.
        /// </summary>
        private void SetSirenBeepOnIntializeValue()
        {
            if (SirenBeepInitialize > -1 ) // -1 is considered as invalid value and Unchecked
            {
                if (!SaveSirenBeepOnIntialize())
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true without saving anything when there is no button configuration or the global
        /// feature has no steps. That case counts as success.
        /// </summary>
        public bool SaveSirenBeepOnIntialize()
        {
            // Indexes Session.ButtonConfiguration with Constants.GlobalSettingFeature once the
            // collection is non-empty, so the global feature entry is expected at that position.
            if (Session.ButtonConfiguration != null && Session.ButtonConfiguration.Count > 0 && 
                Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Count > 0)
            {
                // Only the first step whose ParentTitle is the siren beep description is replaced.
                var sirenFunction = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Where(x => x.ParentTitle == Enums.GetDescription(GlobalSettingType.SirenBeepOnInitialize)).FirstOrDefault();
                if (sirenFunction != null)
                {
                    // The old step is replaced by a blank one that keeps only Id, Step and
                    // ButtonState. Remove followed by Add moves it to the end of the list.
                    // RemoveGlobalSetting, by contrast, keeps the original position.
                    Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Remove(sirenFunction);
                    Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Add(new CommonModel()
                    {
                        Id = sirenFunction.Id,
                        Step = sirenFunction.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = sirenFunction.ButtonState
                    });


                    // Beep entries are looked for only under a child node named "ON" of the global
                    // tree item.
                    if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[GlobalSettingIndex].Children.Any(x => x.Name == "ON"))
                    {
                        // Enumerates a copy of the children so that removing items inside the loop
                        // does not change the sequence being iterated.
                        var Items = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[GlobalSettingIndex].Children.Where(x => x.Name == "ON").FirstOrDefault().Children.ToList();
                        //Remove existing global functions from tree view
                        foreach (var item in Items)
                        {
                            // Removes every child with the beep description, so duplicate entries
                            // under "ON" all go.
                            if (item.Name == Enums.GetDescription(GlobalSettingType.SirenBeepOnInitialize))
                            {
                                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[GlobalSettingIndex].Children.Where(x => x.Name == "ON").FirstOrDefault().Children.Remove(item);
                            }
                        }
                    }
                }
                // The save itself runs whenever the configuration has global steps, even when no
                // earlier beep step existed to replace.
                SirenFunctions function = new SirenFunctions();
                function.Name = Enums.GetDescription(GlobalSettingType.SirenBeepOnInitialize);

                SubItems subItem = new SubItems();
                subItem.MID = Constants.PA640_SirenFunction_MID;
                subItem.ParentID = Convert.ToInt32(GlobalSettingType.SirenBeepOnInitialize);
                subItem.IsChecked = true;
                subItem.PID = 216;
                // Stores a tenth of the slider value, rounded by Convert.ToInt32 to the nearest
                // integer with ties to even. For example, 50 gives "5", and 45 gives 4.5, which
                // rounds to "4".
                subItem.Name = Convert.ToInt32(SirenBeepInitialize / 10).ToString();
                // Convert.ToByte rounds the same way and throws OverflowException when the rounded
                // tenth falls outside 0–255.
                subItem.Data = Convert.ToByte(SirenBeepInitialize / 10);

                // The returned flag is what SetSirenBeepOnIntializeValue checks to decide whether
                // to show the error message.
                return FunctionConfiguration.Instance.SaveGlobalSettings(function, subItem, (int)TabTypes.GlobalConfiguration, (int)GlobalSettingType.SirenBeepOnInitialize);
            }
            // No configuration means nothing to update, which is reported as success.
            return true;
        }
        #endregion

        #region Global Setting Values set

        /// <summary>
        /// Loads stored defaults into the backing fields without going through the setters. Unlike
        /// those setters, it triggers no saving and no change notifications.
        /// </summary>
        public void SetDefaultValues()
        {
            // Settings rows from the database. Only the four default color and state keys are read
            // from them below.
            List<GlobalSettings> globalSettingsDatabaseList = LazyInstance<GlobalSettingsTask>.Instance.GetGlobalSettings();

            //Set Default
            
            string onButtonColor = "blue";
            // These fallback names apply when the database has no row for a key. They are matched
            // later against the option lists by GetSelectedColorItem and GetSelectedStateItem.
            string offButtonColor = "red";
            string onButtonState = "on";
            string offButtonState = "off";
            // The siren beep always starts at 0 here, whatever the session holds. BindExistingItem
            // restores a saved value later.
            double sirenBeepInitialize = 0;

            // The backlight level always comes from the constant. No BackLightLevel row is read
            // back in the loop below.
            _backLightLevel = Constants.DefaultBackLightLevel; 
            _sliderMinimumValue = Constants.SliderMinimumValue;
            _sliderMaximumValue = Constants.SliderMaximumValue;

            // Later rows with the same key overwrite earlier ones. Descriptions are lower-cased
            // before lookup, so stored values such as "Blue" and "blue" select the same item.
            foreach (GlobalSettings data in globalSettingsDatabaseList)
            {
                // Keys are compared with enum member names as produced by Convert.ToString, which
                // is also the form SaveGlobalSettings writes.
                if (data.Key == Convert.ToString(GlobalSettingType.DefaultContinuousColor))
                {
                    onButtonColor = data.Description.ToLower();
                }
                else if (data.Key == Convert.ToString(GlobalSettingType.DefaultOtherColor))
                {
                    offButtonColor = data.Description.ToLower();
                }
                else if (data.Key == Convert.ToString(GlobalSettingType.DefaultContinuousState))
                {
                    onButtonState = data.Description.ToLower();
                }
                else if (data.Key == Convert.ToString(GlobalSettingType.DefaultOtherState))
                {
                    offButtonState = data.Description.ToLower();
                }
            }


            // GetSelectedColorItem picks the list entry for the name. The default properties
            // therefore point at items inside the bound lists, not at separate copies.
            this._defaultOnButtonColor = StaticDataProvider.GetSelectedColorItem(DefaultButtonOnColorList, onButtonColor);
            this._defaultOffButtonColor = StaticDataProvider.GetSelectedColorItem(DefaultButtonOffColorList, offButtonColor);
            this._defaultOnButtonState = StaticDataProvider.GetSelectedStateItem(DefaultButtonOnStateList, onButtonState);
            this._defaultOffButtonState = StaticDataProvider.GetSelectedStateItem(DefaultButtonOffStateList, offButtonState);
            // Overwrites the -1 field initializer, so a freshly constructed view model reports the
            // beep as 0.
            this._sirenBeepInitialize = sirenBeepInitialize;

            // Marks one default option per polarity item. Options that are already checked are not
            // cleared here.
            if (PolarityList != null && PolarityList.Count > 0)
            {

                foreach (var item in PolarityList)
                {
                    // Ground is the default for every Id, including Ids not listed in the switch.
                    // SirenOff is the only case that picks Battery.
                    string defaultOption = "Ground";

                    switch (item.Id)
                    {
                        case (int)SirenGlobalItemId.SirenOn:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.SirenOff:
                            defaultOption = "Battery";
                            break;
                        case (int)SirenGlobalItemId.TakedownOn:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.TakedownOff:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.RearLight:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.QuarterLight:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.MasterSirenOn:
                            defaultOption = "Ground";
                            break;
                        case (int)SirenGlobalItemId.MasterSirenOff:
                            defaultOption = "Ground";
                            break;

                    }

                    // Matching is by exact option name. An item with no option of that name is
                    // left with nothing newly checked.
                    var globalItem = item.Options.Where(x => x.Name == defaultOption).FirstOrDefault();

                    if (globalItem != null)
                    {
                        globalItem.IsChecked = true;
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Polarity option checked change Command
        /// </summary>
        public RelayCommand<object> OptionCheckedChangeCommand
        {
            get
            {
                // The command hands its parameter, the clicked CheckBox, to PolarityChanged.
                return _optionCheckedChangeCommand ?? (_optionCheckedChangeCommand = new RelayCommand<object>(PolarityChanged));
            }
        }

        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// common Ok Popup Command
        /// </summary>
        public RelayCommand<object> OkPopupCommand
        {
            get
            {
                // OK saves to the database and reinitializes global settings on the main view
                // model. It does not close the popup or re-enable the main window.
                return _okPopupCommand ?? (_okPopupCommand = new RelayCommand<object>((obj) => GlobalSettingsSave(obj)));
            }
        }

        /// <summary>
        /// common cancel Popup Command
        /// </summary>
        public RelayCommand<object> CancelPopupCommand
        {
            get
            {
                return _cancelPopupCommand ?? (_cancelPopupCommand = new RelayCommand<object>((obj) =>
                {
                    // Restores the main window, which is dimmed and disabled while the popup is
                    // open, and then closes the popup passed as the parameter.
                    Application.Current.MainWindow.Opacity = 1;
                    Application.Current.MainWindow.IsEnabled = true;
                    (obj as GlobalSettingsPage).Close();
                }));
            }
        }

        /// <summary>
        /// Sets the global setting functions in the global settings entry (Constants.GlobalSettingFeature)
        /// </summary>
        public void SetGlobalSettingFunctions()
        {
            // Values are read from the locator instance, but the polarity loop below iterates this
            // instance's PolarityList.
            var viewModel = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
            var sirenFunction = new SirenFunctions();
            var subItem = new SubItems();

            // The keypad setting is saved again as well, of the keypad type the user picked.
            SetKeypadFunction(KeypadType);
            // Backlight is stored as step Id 2 of the global settings. The name must match the
            // "BackLightLevel" title that BindExistingFunctions checks when restoring.
            sirenFunction.Name = "BackLight Level";
            sirenFunction.Id = 2; 

            subItem.MID = Constants.GlobalSettingsMID;
            subItem.ParentID = sirenFunction.Id;
            subItem.IsChecked = true;
            subItem.PID = Constants.BackLightLevelPID;
            // For example, a level of 5 produces the tree label "5 Level" with data byte 5. Levels
            // outside 0–255 make Convert.ToByte throw OverflowException.
            subItem.Name = viewModel.BackLightLevel.ToString() + " Level";
            subItem.Data = Convert.ToByte(viewModel.BackLightLevel);

            // Each setting is first removed from the tree and blanked in the session, so a
            // repeated save replaces it instead of adding a second entry.
            RemoveGlobalSetting(sirenFunction.Name);
            FunctionConfiguration.Instance.SaveGlobalSettings(sirenFunction, subItem, (int)TabTypes.GlobalConfiguration, -1);

            sirenFunction = new SirenFunctions();
            subItem = new SubItems();
            // Only the ON color is written as the global button color step. The OFF color is
            // persisted only through the database rows.
            sirenFunction.Name = "Global Button Color";
            sirenFunction.Id = 3;
            subItem.MID = Constants.GlobalSettingsMID;
            subItem.ParentID = sirenFunction.Id;
            subItem.IsChecked = true;
            subItem.PID = Constants.ColorStatePID;
            subItem.Name = viewModel.DefaultOnButtonColor.InputColor.ColorText + " Color";
            // The data byte is the color's Id, so Ids above 255 would throw OverflowException.
            subItem.Data = Convert.ToByte(viewModel.DefaultOnButtonColor.InputColor.Id);

            RemoveGlobalSetting(sirenFunction.Name);
            FunctionConfiguration.Instance.SaveGlobalSettings(sirenFunction, subItem, (int)TabTypes.GlobalConfiguration, -1);

            // During import, polarity entries are skipped here, because BindExistingFunctions
            // restores them from the imported steps instead.
            if (!this.IsImport)
            {
                if (viewModel.PolarityList != null && viewModel.PolarityList.Count > 0)
                {
                    foreach (var item in PolarityList)
                    {
                        // Only the first checked option of each polarity item is saved.
                        // PolarityChanged keeps at most one option checked per item.
                        var subItemChecked = item.Options.Where(x => x.IsChecked == true).FirstOrDefault();

                        if (subItemChecked != null)
                        {
                            sirenFunction = new SirenFunctions();
                            subItem = new SubItems();
                            sirenFunction.Name = item.Name;
                            sirenFunction.Id = item.Id;
                            subItem.MID = subItemChecked.MID;
                            subItem.ParentID = item.Id;
                            subItem.IsChecked = true;
                            subItem.PID = subItemChecked.PID;
                            subItem.Name = subItemChecked.Name;
                            subItem.Data = subItemChecked.Data;

                            // Polarity steps are saved with SirenBinding as the main function Id,
                            // which is how BindExistingFunctions recognises them when restoring.
                            RemoveGlobalSetting(sirenFunction.Name);
                            FunctionConfiguration.Instance.SaveGlobalSettings(sirenFunction, subItem, (int)TabTypes.GlobalConfiguration, (int)TabTypes.SirenBinding);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set Keypad Settings
        /// </summary>
        public void SetKeypadFunction(KeypadTypes KeypadType)
        {
            // The keypad's TypeId serves as both the function Id and the parent Id, and its DAT
            // value becomes the data byte.
            var sirenFunction = new SirenFunctions();
            sirenFunction.Name = "Keypad Type";
            sirenFunction.Id = KeypadType.TypeId;

            var subItem = new SubItems();
            subItem.MID = Constants.GlobalSettingKeypadMID;
            subItem.ParentID = KeypadType.TypeId;
            subItem.IsChecked = true;
            subItem.PID = Constants.GlobalSettingKeypadPID;
            subItem.Name = KeypadType.Description;
            subItem.Data = KeypadType.DAT;

            // Removing before saving keeps a single "Keypad Type" entry however often the keypad
            // is set, including from the KeypadType getter's lazy default.
            RemoveGlobalSetting(sirenFunction.Name);
            FunctionConfiguration.Instance.SaveGlobalSettings(sirenFunction, subItem, (int)TabTypes.GlobalConfiguration, -1);
        }

        /// <summary>
        /// To Remove global function treeview
        /// </summary>
        /// <param name="ParentTitle"></param>
        public void RemoveGlobalSetting(string ParentTitle)
        {
            // Does nothing at all when the tree has no GlobalConfiguration item. In that case the
            // session entry is not blanked either.
            var index = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.
                ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.GlobalConfiguration).FirstOrDefault());

            if (index >= 0)
            {
                //Remove existing global functions from tree view
                if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.Count > 0)
                {
                    // Each pass looks up the first child titled ParentTitle again. Repeated passes
                    // can therefore remove several same-named children, but only those that have
                    // children of their own.
                    foreach (var item in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.ToList())
                    {
                        var subItem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.Where(x => x.Name == ParentTitle).FirstOrDefault();
                        if (subItem != null && subItem.Children.Count > 0)
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.Remove(subItem);
                    }
                }

                //Remove if existing in Session
                if (Session.ButtonConfiguration != null && Session.ButtonConfiguration.Count > 0)
                {
                    // Searches a copy of the step list, then edits the real list by index.
                    var commonModel = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.ToList();
                    if (commonModel != null && commonModel.Count > 0)
                    {
                        // Only the first step with this ParentTitle is cleared. Any further
                        // duplicates stay untouched.
                        var checkParentTitle = commonModel.Where(x => x.ParentTitle == ParentTitle).
                        FirstOrDefault();

                        if (checkParentTitle != null)
                        {
                            // The step is replaced in place by a blank one that keeps Id, Step and
                            // ButtonState. The step slot survives while its function data, titles
                            // and Ids are dropped.
                            int Index = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.IndexOf(checkParentTitle);
                            Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.RemoveAt(Index);
                            Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Insert(Index, new CommonModel()
                            {
                                Id = checkParentTitle.Id,
                                Step = checkParentTitle.Step,
                                FunctData = 0,
                                FunctMID = 0,
                                FunctPID = 0,
                                ButtonState = checkParentTitle.ButtonState
                            });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// To Clear Polarity checkbox
        /// </summary>
        public void ClearCheckBox()
        {
            // -1 is the unchecked marker, so this assignment does not save anything.
            this.SirenBeepInitialize = -1;
            //clear checked items
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[GlobalSettingIndex].Children.Clear();
            // After this the list holds whatever StaticDataProvider returns. SetDefaultValues'
            // Ground/Battery defaults are not re-applied here.
            PolarityList = new ObservableCollection<SirenFunctions>();
            BindPolarityList();
        }

        /// <summary>
        /// To Bind Existing Item
        /// </summary>
        public void BindExistingItem()
        {
            // Starts from an empty tree node and unchecked options, so entries from an earlier
            // configuration do not linger.
            ClearCheckBox();
            // Iterates a copy because BindExistingFunctions can run setters whose save chain
            // replaces, moves or blanks entries in this same list.
            foreach (var commonModel in Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.ToList())
            {
                // The popup state is restored first. The tree entry is then re-added only for
                // steps with both a Title and a ParentTitle, which skips steps blanked by
                // RemoveGlobalSetting or RemovePolaritySelection.
                BindExistingFunctions(commonModel);
                if (!string.IsNullOrEmpty(commonModel.Title) && !string.IsNullOrEmpty(commonModel.ParentTitle))
                {
                    SirenFunctions sirenFunction = new SirenFunctions();
                    sirenFunction.Name = commonModel.ParentTitle;
                    sirenFunction.Id = commonModel.ParentId;
                    SubItems subItem = new SubItems();
                    subItem.MID = commonModel.FunctMID;
                    subItem.ParentID = commonModel.ParentId;
                    subItem.PID = commonModel.FunctPID;
                    subItem.Name = commonModel.Title;
                    subItem.Data = commonModel.FunctData;

                    // The step's CommonMainFunctionId is passed through, so polarity steps keep
                    // their SirenBinding grouping in the tree.
                    FunctionConfiguration.Instance.BindGlobalTreeItem(sirenFunction, subItem, this.GlobalSettingIndex, commonModel.CommonMainFunctionId);
                }
            }
        }

        /// <summary>
        /// To Bind Existing function
        /// </summary>
        /// <param name="commonModel"></param>
        public void BindExistingFunctions(CommonModel commonModel)
        {
            // Steps saved with SirenBinding as their main function Id are polarity selections.
            // They only tick options and do not save again.
            if (PolarityList != null && commonModel.CommonMainFunctionId == (int)TabTypes.SirenBinding)
            {
                foreach (var item in PolarityList)
                {
                    // Item names are compared case-insensitively, while option names must match
                    // Title exactly.
                    if (item.Name.ToLower() == commonModel.ParentTitle.ToLower())
                    {
                        foreach (var itemSub in item.Options)
                        {
                            if (itemSub.Name == commonModel.Title)
                            {
                                itemSub.IsChecked = true;
                            }
                        }
                    }
                }
            }
            else if (commonModel.ParentTitle == "BackLight Level")
            {
                // Assigning through the property also runs the full save chain with the restored
                // level.
                this.BackLightLevel = Convert.ToInt32(commonModel.FunctData);
            }
            else if (commonModel.ParentTitle == "Global Button Color")
            {
            }
            else if (commonModel.ParentTitle == Enums.GetDescription(GlobalSettingType.SirenBeepOnInitialize))
            {
                // Steps titled "Global Button Color" stop at the empty branch above, so nothing is
                // restored from them. The beep title reverses the division by ten in
                // SaveSirenBeepOnIntialize, so "5" becomes 50, and the setter then saves it again.
                this.SirenBeepInitialize = Convert.ToDouble(commonModel.Title) * 10;
            }
            else if (this.IsImport && commonModel.ParentTitle == "Keypad Type")
            {
                // The keypad is restored only during import. The match is by description, and an
                // unknown description leaves the current keypad as it is.
                var keypad = KeypadTypeList.Where(x => x.Description == commonModel.Title).FirstOrDefault();
                if (keypad != null)
                {
                    this.KeypadType = keypad;
                }
            }
        }

        /// <summary>
        /// To Fetch Polarity Global Setting list
        /// </summary>
        public void BindPolarityList()
        {
            // Whatever happens in this check, PolarityList ends up as the provider's list
            // converted to an ObservableCollection. Each assignment goes through the setter and
            // raises a change notification.
            if (PolarityList == null || !PolarityList.Any())
            {
                PolarityList = new ObservableCollection<SirenFunctions>();
            }

            PolarityList = StaticDataProvider.GetPolaritySirenFunctions().ToObservableCollection();
        }
        /// <summary>
        /// To Polarity Setting Changed
        /// </summary>
        /// <param name="objItem"></param>
        public void PolarityChanged(object objItem)
        {
            // The checkbox carries the polarity item Id in Tag and the option name in Content.
            // Parameters that are not CheckBoxes are ignored.
            CheckBox checkbox = objItem as CheckBox;

            if (checkbox != null)
            {
                // An Id with no matching polarity item leaves polarityItem null, and the following
                // lookups then throw.
                var polarityItem = PolarityList.Where(x => x.Id == Convert.ToInt32(checkbox.Tag)).FirstOrDefault();
                // Options are kept mutually exclusive per item. Another checked option with a
                // different name is unchecked and its tree and session entries are removed before
                // the new one is saved. For example, checking Battery while Ground is checked
                // clears Ground first.
                var getCheckedItem = polarityItem.Options.Where(x => x.ParentID == Convert.ToInt32(checkbox.Tag) && x.Name != Convert.ToString(checkbox.Content) && x.IsChecked == true).FirstOrDefault();
                if (getCheckedItem != null)
                {
                    getCheckedItem.IsChecked = false;
                    RemovePolaritySelection(polarityItem.Name, getCheckedItem.Name);
                }

                var subItem = polarityItem.Options.Where(x => x.Name == Convert.ToString(checkbox.Content)).FirstOrDefault();

                if (checkbox.IsChecked == true)
                {
                    //Save Global Settngs
                    var saveBoolean = FunctionConfiguration.Instance.SaveGlobalSettings(polarityItem, subItem, (int)TabTypes.GlobalConfiguration, (int)TabTypes.SirenBinding);
                    // A failed save reverts the checkbox so that the view does not show a
                    // selection that was never stored.
                    if (!saveBoolean)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        checkbox.IsChecked = false;
                        return;
                    }
                }

                else
                {
                    //Remove Selected Polarity
                    RemovePolaritySelection(polarityItem.Name, subItem.Name);
                }
            }
        }

        /// <summary>
        /// Removes one option from the tree and blanks its session step. A parent node left without
        /// children is removed as well.
        /// </summary>
        private void RemovePolaritySelection(string _ParentTitle, string _SubTitle)
        {
            var index = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.
                ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.GlobalConfiguration).FirstOrDefault());

            if (index >= 0)
            {
                var parentItem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.Where(
                   x => x.Name == _ParentTitle).FirstOrDefault();

                if (parentItem != null && parentItem.Children.Count > 0)
                {

                    var subItem = parentItem.Children.Where
                        (x => x.Name == _SubTitle).FirstOrDefault();

                    if (subItem != null)
                    {
                        parentItem.Children.Remove(subItem);

                        // Removing the parent once it is empty keeps the tree from showing an item
                        // with no options under it.
                        if (parentItem.Children.Count == 0)
                        {
                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[index].Children.Remove(parentItem);
                        }
                    }
                }

                // Unlike RemoveGlobalSetting, this indexes Session.ButtonConfiguration without
                // checking for null or emptiness first.
                var commonModel = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.ToList();
                if (commonModel != null && commonModel.Count > 0)
                {
                    // The match needs both the parent title and the option title, so only the step
                    // for this exact option is blanked.
                    var checkParentTitle = commonModel.Where(x => x.ParentTitle == _ParentTitle && x.Title == _SubTitle).
                        FirstOrDefault();

                    if (checkParentTitle != null)
                    {
                        // The step object is cleared in place, keeping its Id, Step and
                        // ButtonState, so the step slot stays where it is in the list.
                        checkParentTitle.FunctData = 0;
                        checkParentTitle.FunctMID = 0;
                        checkParentTitle.FunctPID = 0;
                        checkParentTitle.Title = null;
                        checkParentTitle.ParentTitle = null;
                        checkParentTitle.CommonMainFunctionId = 0;
                        checkParentTitle.ParentId = 0;
                        checkParentTitle.TabType = 0;
                    }

                }

            }
        }

        /// <summary>
        /// Virtual so that derived popups can extend the close behaviour. This base version only
        /// restores the main window.
        /// </summary>
        public virtual void CancelCommandExecute()
        {
            // Enable main page after close popup
            Application.Current.MainWindow.Opacity = 1;
            Application.Current.MainWindow.IsEnabled = true;
        }
        #region SaveGlobalSettings
        /// <summary>
        /// To save Global settings DB
        /// </summary>
        public void SaveGlobalSettings()
        {
            // Values are read through the locator instance, so they reflect that instance even
            // when this method is called on another one.
            GlobalSettingsViewModel viewModel = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
            List<GlobalSettings> globalSettingsList = new List<GlobalSettings>();

            // The five rows have fixed Ids 1 to 5, one per setting key. The backlight row keeps
            // its level in Value and has no Description. The color and state rows store the option
            // Id in Value and its display text in Description, which is the text that
            // SetDefaultValues reads back.
            globalSettingsList.Add(new GlobalSettings() { Id = 1, Key = Convert.ToString(GlobalSettingType.BackLightLevel), Value = Convert.ToString(viewModel.BackLightLevel), Description = null, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 2, Key = Convert.ToString(GlobalSettingType.DefaultContinuousColor), Value = Convert.ToString(viewModel.DefaultOnButtonColor.InputColor.Id), Description = viewModel.DefaultOnButtonColor.InputColor.ColorText, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 3, Key = Convert.ToString(GlobalSettingType.DefaultContinuousState), Value = Convert.ToString(viewModel.DefaultOnButtonState.InputState.Id), Description = viewModel.DefaultOnButtonState.InputState.Title, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 4, Key = Convert.ToString(GlobalSettingType.DefaultOtherColor), Value = Convert.ToString(viewModel.DefaultOffButtonColor.InputColor.Id), Description = viewModel.DefaultOffButtonColor.InputColor.ColorText, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 5, Key = Convert.ToString(GlobalSettingType.DefaultOtherState), Value = Convert.ToString(viewModel.DefaultOffButtonState.InputState.Id), Description = viewModel.DefaultOffButtonState.InputState.Title, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });

            // The database is written before the tree and session are rebuilt, so those later
            // steps cannot change what is stored.
            LazyInstance<GlobalSettingsTask>.Instance.SaveGlobalConfiguration(globalSettingsList);

            // Apply these settings to all buttons
            SetGlobalSettingFunctions();
            // Tree and session entries are rebuilt before defaults are pushed into buttons. The
            // order of the two calls matters only in that sense.
            SaveGlobaSettingsInButtons();
        }

        /// <summary>
        /// Pushes the default ON/OFF color and state into every enabled button that has not opted
        /// into its own settings, and then into the button currently open in the designer.
        /// </summary>
        private void SaveGlobaSettingsInButtons()
        {
            GlobalSettingsViewModel viewModel = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
            if (Session.ButtonConfiguration != null && Session.ButtonConfiguration.Count > 0)
            {
                // Buttons whose EnableGlobalSettingChecked is set are skipped, along with disabled
                // buttons and buttons without properties.
                var buttonConfigsToBeUpdated = Session.ButtonConfiguration.Where(x => x.PropertiesConfiguration != null && x.PropertiesConfiguration.IsEnabled && !x.PropertiesConfiguration.EnableGlobalSettingChecked).ToList();
                if (buttonConfigsToBeUpdated != null && buttonConfigsToBeUpdated.Count > 0)
                {
                    List<ButtonConfigViewModel> buttonConfigs = buttonConfigsToBeUpdated.Where(x => x.FunctionStepList != null && x.FunctionStepList.Count > 0).ToList();
                    if (buttonConfigs != null && buttonConfigs.Count > 0)
                    {
                        // Position 0 holds the ON color and state and position 1 the OFF pair. The
                        // loops below rely on this order to choose the button status.
                        List<Tuple<DefaultButtonColor, DefaultButtonState>> defaultButtonColors = new List<Tuple<DefaultButtonColor, DefaultButtonState>>();
                        defaultButtonColors.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(viewModel.DefaultOnButtonColor, viewModel.DefaultOnButtonState));
                        defaultButtonColors.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(viewModel.DefaultOffButtonColor, viewModel.DefaultOffButtonState));

                        foreach (var buttonConfig in buttonConfigs)
                        {
                            if (buttonConfig.FunctionStepList != null && buttonConfig.FunctionStepList.Count > 0)
                            {
                                if (buttonConfig.PropertiesConfiguration.IsColorStateVisible)
                                {
                                    if (buttonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.Sequence)
                                    {
                                        // Non-sequence buttons get one ON update and one OFF
                                        // update, using their button-state-based slots.
                                        for (int index = 0; index < defaultButtonColors.Count; index++)
                                        {
                                            if (index == 0)
                                                SetColorStateGlobally(buttonConfig, defaultButtonColors[index].Item1, defaultButtonColors[index].Item2, Enums.PA640ButtonStatus.ON);
                                            else
                                                SetColorStateGlobally(buttonConfig, defaultButtonColors[index].Item1, defaultButtonColors[index].Item2, Enums.PA640ButtonStatus.OFF);
                                        }
                                    }
                                    else
                                    {
                                        for (int index = 0; index < defaultButtonColors.Count; index++)
                                        {
                                            if (index == 0)
                                            {
                                                // Sequence buttons get the ON defaults on every step
                                                // from 1 to PropertyStep.ID, except the step equal
                                                // to NumberOfSteps. With PropertyStep.ID 4 and
                                                // NumberOfSteps 4, steps 1 to 3 get ON and step 4
                                                // gets OFF.
                                                for (int stepId = 1; stepId <= buttonConfig.PropertiesConfiguration.PropertyStep.ID; stepId++)
                                                {
                                                    if (buttonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                                                    {
                                                        if (buttonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                                        {
                                                            // Last Step is OFF function which will assigned in set color state (off steup) method
                                                            // Hence 'ON' is skipped now
                                                            if (buttonConfig.PropertiesConfiguration.NumberOfSteps.Value == stepId)
                                                                continue;
                                                        }
                                                    }

                                                    SetColorStateGlobally(buttonConfig, defaultButtonColors[index].Item1, defaultButtonColors[index].Item2, Enums.PA640ButtonStatus.ON,
                                                    stepId);
                                                }
                                            }
                                            else
                                            {
                                                // OFF is applied only when NumberOfSteps has a
                                                // positive value that falls within 1 to
                                                // PropertyStep.ID. Otherwise the sequence receives
                                                // no OFF update at all.
                                                for (int stepId = 1; stepId <= buttonConfig.PropertiesConfiguration.PropertyStep.ID; stepId++)
                                                {
                                                    if (buttonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                                                    {
                                                        if (buttonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                                        {
                                                            if (buttonConfig.PropertiesConfiguration.NumberOfSteps.Value == stepId)
                                                            {
                                                                SetColorStateGlobally(buttonConfig, defaultButtonColors[index].Item1, defaultButtonColors[index].Item2, Enums.PA640ButtonStatus.OFF,
                                                              stepId);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // To assign in design view model
            PropertiesConfigurationViewModel propertiesConfiguration = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration;
            // The designer's current button receives the same defaults only when it shows color
            // and state and has not opted into its own settings.
            if (propertiesConfiguration.IsColorStateVisible && ! propertiesConfiguration.EnableGlobalSettingChecked)
            {
                propertiesConfiguration.DefaultOFFButtonColor = viewModel.DefaultOffButtonColor;
                propertiesConfiguration.DefaultONButtonColor = viewModel.DefaultOnButtonColor;
                propertiesConfiguration.DefaultONButtonState = viewModel.DefaultOnButtonState;
                propertiesConfiguration.DefaultOFFButtonState = viewModel.DefaultOffButtonState;

                // Setting the flag to true and then back to false leaves it as it was, while
                // running its setter's logic on each of the two changes.
                propertiesConfiguration.EnableGlobalSettingChecked = true;
                propertiesConfiguration.EnableGlobalSettingChecked = false;
            }
        }

        /// <summary>
        /// Writes one color-state step into a button's step list. A normal button has its status
        /// slot replaced. A sequence button has the step with the matching Id updated in place.
        /// </summary>
        private void SetColorStateGlobally(ButtonConfigViewModel ButtonConfig, DefaultButtonColor ButtonColor,
            DefaultButtonState ButtonState, Enums.PA640ButtonStatus btnStatus,
            int Step = -1) // 1- ON(Cont) and 2 - Off(Pulse)
        {
            if (ButtonConfig.PropertiesConfiguration.IsColorStateVisible)
            {
                List<CommonModel> commonModel = ButtonConfig.FunctionStepList;
                if (commonModel != null && commonModel.Count > 0)
                {
                    byte ColorStateDat = 0; string ParentTitle_ColorState = "", Title_ColorState = "";
                    if (ButtonConfig.PropertiesConfiguration.IsButtonColorVisible)
                    {
                        // The data byte comes from the PA640 view model. The color Id is passed as
                        // 0 when the button shows state only.
                        ColorStateDat = ViewModelLocator.Instance.PA640ViewModelInstance.DATValueFromColorState(ButtonState.InputState.Id, ButtonColor.InputColor.Id);
                        // For example, the label reads "<state> State and <fore color> Color"
                        // under the parent "Color and State", or "<state> State" under "Button
                        // State".
                        Title_ColorState = ButtonState.InputState.Title + " State and " + ButtonColor.InputColor.ForeColor + " Color";
                        ParentTitle_ColorState = "Color and State";
                    }
                    else
                    {
                        ColorStateDat = ViewModelLocator.Instance.PA640ViewModelInstance.DATValueFromColorState(ButtonState.InputState.Id, 0);
                        Title_ColorState = ButtonState.InputState.Title + " State";
                        ParentTitle_ColorState = "Button State";
                    }

                    // Id.Value throws if the button has no Id. It is used to look up the button's
                    // PID.
                    int Id = ButtonConfig.Id.Value;
                    CommonModel commonTitleModel = new CommonModel();

                    if (ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.Sequence)
                    {
                        // Only used to require at least one existing step with this status before
                        // any slot is replaced.
                        List<CommonModel> step_ON_Model = commonModel.ToList().Where(x => x.ButtonState == btnStatus ).ToList();
                        int Continious_Max_Functions_Count = 0, Pulse_Max_Functions_Count = 0;
                        string actionText = "ON";
                        if (btnStatus == Enums.PA640ButtonStatus.OFF)
                            actionText = "OFF";
                            
                        // To avoid setting color in Color-State while setting only state
                        string selectedColor = string.Empty;
                        if (ButtonConfig.PropertiesConfiguration.IsButtonColorVisible)
                        {
                            // Stays empty when color is hidden, so a state-only update does not
                            // recolor the designer button below.
                            selectedColor = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == ButtonColor.InputColor.Id).ColorText;
                        }

                        commonTitleModel = new CommonModel
                        {
                            Step = actionText,
                            FunctData = ColorStateDat,
                            ButtonState = btnStatus,
                            ParentTitle = ParentTitle_ColorState,
                            Title = Title_ColorState,
                            FunctMID = 148,
                            FunctPID = StaticDataProvider.StaticButtonPID(Id)
                        };
                        
                        if (btnStatus == Enums.PA640ButtonStatus.ON)
                        {
                            // For ON, the last SIREN_MAX_ON_OFF_FUNCTIONS entries are excluded
                            // from the scan. For OFF, the first ones are skipped. The list is thus
                            // treated as an ON block followed by an OFF block.
                            Pulse_Max_Functions_Count = Session.SIREN_MAX_ON_OFF_FUNCTIONS;
                            // ColorConverter.ConvertFromString needs ColorText to be a color name
                            // or code it can parse, otherwise it throws FormatException. The color
                            // is applied even if no slot is replaced afterwards.
                            if (!String.IsNullOrEmpty(selectedColor))
                                ViewModelLocator.Instance.MainViewModelInstance.OnButtonColorSetResource((Color)ColorConverter.ConvertFromString(selectedColor));
                        }
                        else if (btnStatus == Enums.PA640ButtonStatus.OFF)
                        {
                            Continious_Max_Functions_Count = Session.SIREN_MAX_ON_OFF_FUNCTIONS;
                            if (!String.IsNullOrEmpty(selectedColor))
                                ViewModelLocator.Instance.MainViewModelInstance.OFFButtonColorSetResource((Color)ColorConverter.ConvertFromString(selectedColor));
                        }

                        if (commonTitleModel != null && !String.IsNullOrEmpty(commonTitleModel.Title))
                        {
                            if (step_ON_Model.Count > 0)
                            {
                                if (Continious_Max_Functions_Count > 0 || Pulse_Max_Functions_Count > 0)
                                {
                                    int count = 0;
                                    // For example, if the constant were 5 and the list held 10
                                    // entries, ON would scan indices 0 to 4 and OFF would scan
                                    // indices 5 to 9.
                                    for (int j = Continious_Max_Functions_Count; j < commonModel.Count - Pulse_Max_Functions_Count; j++)
                                    {
                                        if (count <= 1)
                                        {
                                            var model = commonModel[j];
                                            // The first slot that is either empty or already holds
                                            // a color-state step of the same kind is replaced. An
                                            // empty slot that comes earlier wins over an existing
                                            // color-state step further on.
                                            if (String.IsNullOrEmpty(model.ParentTitle) || (model.ParentTitle != null && model.ParentTitle == ""))
                                            {
                                                model = commonTitleModel;
                                                commonModel[j] = model;
                                                count++;
                                            }
                                            else if (model.ParentTitle == commonTitleModel.ParentTitle)
                                            {
                                                model = commonTitleModel;
                                                commonModel[j] = model;
                                                count++;
                                            }
                                        }
                                        // Stops after the first replacement, so each call writes
                                        // at most one slot.
                                        if (count == 1)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Step defaults to -1, so sequence buttons must be called with an explicit
                        // step number. An ON call for step 2 labels the step "STEP 2".
                        int stepId = Step;
                        string actionText = "STEP " + Convert.ToString(stepId);
                        if (btnStatus == Enums.PA640ButtonStatus.OFF)
                        {
                            if (ButtonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                            {
                                if (ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                {
                                    // OFF is always written to the last step when NumberOfSteps is
                                    // positive, and it is labelled "STEP OFF".
                                    stepId = ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value;
                                    actionText = "STEP OFF";
                                }
                            }
                        }
                        // Enumerates a copy but changes the step objects themselves, so the edits
                        // land in the button's list.
                        foreach (var action in commonModel.ToList().Where(x => x.Id == stepId))
                        {
                            if (String.IsNullOrEmpty(action.ParentTitle))
                            {
                                action.Id = stepId;
                                action.Step = actionText;
                                action.TabType = 0;
                                action.FunctMID = 148;
                                action.FunctPID = StaticDataProvider.StaticButtonPID(Convert.ToInt32(Id));
                                action.FunctData = ColorStateDat;
                                action.Title = Title_ColorState;
                                action.CommonMainFunctionId = -1;
                                action.ParentTitle = ParentTitle_ColorState;
                                action.ParentId = -1;
                                // Only the first empty or matching step with this Id is updated.
                                // The method then returns without looking at any others.
                                return;
                            }
                            else if ((!String.IsNullOrEmpty(action.ParentTitle)) && (action.ParentTitle == ParentTitle_ColorState))
                            {
                                // A step that already holds the same color-state kind is
                                // overwritten. Its ParentTitle is already correct and stays as it
                                // is.
                                action.Id = stepId;
                                action.Step = actionText;
                                action.TabType = 0;
                                action.FunctMID = 148;
                                action.FunctPID = StaticDataProvider.StaticButtonPID(Convert.ToInt32(Id));
                                action.FunctData = ColorStateDat;
                                action.CommonMainFunctionId = -1;
                                action.Title = Title_ColorState;
                                action.ParentId = -1;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To save Global settings DB from the popup and reload them
        /// </summary>
        /// <param name="obj"></param>
        private void GlobalSettingsSave(object obj)
        {
            // Writes the same five rows, with the same Ids, as SaveGlobalSettings, but does not
            // rebuild the tree, the session or the buttons.
            GlobalSettingsViewModel viewModel = ViewModelLocator.Instance.GlobalSettingsViewModelInstance;
            List<GlobalSettings> globalSettingsList = new List<GlobalSettings>();

            globalSettingsList.Add(new GlobalSettings() { Id = 1, Key = Convert.ToString(GlobalSettingType.BackLightLevel), Value = Convert.ToString(viewModel.BackLightLevel), Description = null, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 2, Key = Convert.ToString(GlobalSettingType.DefaultContinuousColor), Value = Convert.ToString(viewModel.DefaultOnButtonColor.InputColor.Id), Description = viewModel.DefaultOnButtonColor.InputColor.ColorText, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 3, Key = Convert.ToString(GlobalSettingType.DefaultContinuousState), Value = Convert.ToString(viewModel.DefaultOnButtonState.InputState.Id), Description = viewModel.DefaultOnButtonState.InputState.Title, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 4, Key = Convert.ToString(GlobalSettingType.DefaultOtherColor), Value = Convert.ToString(viewModel.DefaultOffButtonColor.InputColor.Id), Description = viewModel.DefaultOffButtonColor.InputColor.ColorText, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });
            globalSettingsList.Add(new GlobalSettings() { Id = 5, Key = Convert.ToString(GlobalSettingType.DefaultOtherState), Value = Convert.ToString(viewModel.DefaultOffButtonState.InputState.Id), Description = viewModel.DefaultOffButtonState.InputState.Title, Status = (int)Status.Active, CreatedDate = DateTime.UtcNow, UpdatedDate = DateTime.UtcNow });

            LazyInstance<GlobalSettingsTask>.Instance.SaveGlobalConfiguration(globalSettingsList);

            // The main view model reloads the global settings after they are saved, so it sees the
            // stored values.
            ViewModelLocator.Instance.MainViewModelInstance.InitGlobalSettings();
        }
        #endregion
    }
}
