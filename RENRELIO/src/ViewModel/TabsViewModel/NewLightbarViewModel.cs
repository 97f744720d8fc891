/*
 * Runs the lightbar tab of a button configuration. It loads lightbar types, flash patterns and
 * per-type options through task classes, and lets the user pick a type, toggle options and choose
 * a flash pattern. Each choice is written into the main view model's FunctionStepList and into the
 * config tree's lightbar node: RemoveExistingItems blanks the old entries, then
 * FunctionConfiguration.Instance.SaveFunction records the new one. IsCallSaveMethod is shared
 * state that restore code clears so that setting SelectedLightbarTypeIndex only loads data. The
 * current step comes from Session.ButtonStatus, or from the PA640 view model's selected step when
 * the button's property type is PA640.
 */
namespace RENRELIO.ViewModel.TabsViewModel
{
    #region NameSpaces...


    using RENRELIO.Business;
    using RENRELIO.Business.Entities;
    using static RENRELIO.Business.Enums;
    using RENRELIO.Common;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;

    #endregion


    /// <summary>
    /// Uses three view models taken from ViewModelLocator when the instance is built, so each later
    /// read of mainVM, configTreeVM and pa640VM goes to those same instances.
    /// </summary>
    public class NewLightbarViewModel : ExtendedViewModelBase
    {
        public IEnumerable<string> SampleDataSource { get; set; }
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;
        private List<LightbarType> _lightBarTypeList = new List<LightbarType>();
        /// <summary>
        /// Holds the unfiltered type list that Filter narrows from, while _lightBarTypeList is the
        /// list shown in the combo box.
        /// </summary>
        private List<LightbarType> _allLightBarTypeList = new List<LightbarType>();
        private List<FlashPatterns> _flashPatternsList = new List<FlashPatterns>();
        private string _TextBinding;
        private bool _IsDropDownOpen;
        private int _LightBarTreeIndex;
        private bool _LightbarTypeEnabled;
        private LightbarType _selectedLightbarType;
        private int _selectedLightbarTypeIndex;
        /// <summary>
        /// A value of -1 means no flash pattern is chosen, and UpdateLightbarOption then saves the
        /// pattern entry as unchecked.
        /// </summary>
        private int _selectedFlashPatternIndex = -1;
        private List<LightbarXOptionsAlias> _lightBarOptionsList;
        private bool _IsCallSaveMethod;
        private ICommand _optionCheckedChangeCommand;
        private RelayCommand<object> _lightBarOptionCommand;
        private ICommand _lightBarFlashPatternCommand;

        public NewLightbarViewModel()
        {
            SampleDataSource = new string[] { "india", "usa", "uk", "indonesia" };
            // Set to an empty list before BindData so that BindData's empty check loads the
            // options of type 0.
            LightBarOptionsList = new List<LightbarXOptionsAlias>();
            // IsCallSaveMethod is still false at this point, so the index that BindData copies
            // from global settings only loads the type and its options.
            BindData();
            // Set only after BindData, so that user changes of the type index from now on run the
            // step-moving branch of SelectedLightbarTypeIndex.
            IsCallSaveMethod = true;
        }

        #region public variables
        /// <summary>
        /// Gets or sets the LightBar Type Text while user is typing in TypeLightBarType ComboBox.
        /// </summary>
        /// <value>
        /// The text binding.
        /// </value>
        public string TextBinding
        {
            get { return _TextBinding; }
            set
            {
                _TextBinding = value;
                // The type list is narrowed before the change notice is raised, so the drop-down
                // already holds the matching types when the text updates.
                Filter(value);
                this.RaisePropertyChanged("TextBinding");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is drop down open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is drop down open; otherwise, <c>false</c>.
        /// </value>
        public bool IsDropDownOpen
        {
            get { return _IsDropDownOpen; }
            set { _IsDropDownOpen = value; this.RaisePropertyChanged("IsDropDownOpen"); }
        }
        /// <summary>
        /// Gets or sets the index of the selected TabItem.
        /// </summary>
        /// <value>
        /// The index of the Lightbar tree.
        /// </value>
        public int LightBarTreeIndex
        {
            // The index is looked up again on every read: it is the position of the first tree
            // item whose TabId is the lightbar tab, so a value given to the setter is replaced on
            // the next read.
            get { return _LightBarTreeIndex = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.LightBar).FirstOrDefault()); }
            set { _LightBarTreeIndex = value; }
        }
        /// <summary>
        /// Gets or sets the light bar type list.
        /// </summary>
        /// <value>
        /// The light bar type list.
        /// </value>
        public List<LightbarType> LightBarTypeList
        {
            get { return _lightBarTypeList; }
            set
            {
                _lightBarTypeList = value;
                this.RaisePropertyChanged(propertyName: "LightBarTypeList");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [lightbar type enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [lightbar type enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool LightbarTypeEnabled
        {
            get { return _LightbarTypeEnabled; }
            set { _LightbarTypeEnabled = value; this.RaisePropertyChanged("LightbarTypeEnabled"); }
        }
        /// <summary>
        /// Gets or sets the type of the selected lightbar.
        /// </summary>
        /// <value>
        /// The type of the selected lightbar.
        /// </value>
        public LightbarType SelectedLightbarType
        {
            get { return _selectedLightbarType; }
            set
            {
                _selectedLightbarType = value;
                this.RaisePropertyChanged(propertyName: "SelectedLightbarType");
            }
        }
        public int SelectedLightbarTypeIndex
        {
            get { return _selectedLightbarTypeIndex; }
            set
            {
                _selectedLightbarTypeIndex = value;
                this.RaisePropertyChanged(propertyName: "SelectedLightbarTypeIndex");

                // Only runs when IsCallSaveMethod is set. A restore clears it first and goes to the
                // plain branch below, which loads the type and its options but saves nothing.
                if (_selectedLightbarTypeIndex > -1 && IsCallSaveMethod)
                {
                    // The old type's name is kept before SelectedLightbarType is replaced, because
                    // it is the key for finding the tree nodes and steps that must move to the new
                    // type.
                    string previousLightBarType = _selectedLightbarType.Name;
                    // For an ordinary button the step id is the session button status as a number.
                    // A PA640 replaces it below with the selected PA640 step's Id.
                    int selectedButtonIndex = Convert.ToInt32(Session.ButtonStatus);
                    IsCallSaveMethod = true;
                    SelectedLightbarType = LightBarTypeList[_selectedLightbarTypeIndex];
                    // Loads the new type's options first, so that the loop below matches saved
                    // steps against the new type's options and not the old type's.
                    BindLightbarPatternAndOptions(SelectedLightbarType.Id);

                    var ButtonState = Convert.ToString(Session.ButtonStatus);
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.Siren_PT_PA640)
                    {
                        // For a PA640, tree nodes are named after the selected step's Title, not
                        // after the session status.
                        ButtonState = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                        selectedButtonIndex = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                    }
                    // Under the lightbar node, each child named after the current step holds one
                    // child per lightbar type, and the old type's nodes are dropped here.
                    var PreviousProperties = configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Where(x => (x.Name == ButtonState)).ToList();
                    foreach (TreeItems previousProperty in PreviousProperties)
                    {
                        var treeItemRemove = previousProperty.Children.Where(x => x.Name == previousLightBarType).ToList();
                        foreach (TreeItems treeItem in treeItemRemove)
                        {
                            previousProperty.Children.Remove(treeItem);
                        }
                    }
                    // Moves each lightbar step of this button from the old type to the new one.
                    // For example, a step titled "Takedown : On" under the old type gets the new
                    // ParentTitle. If the new type has an enabled "Takedown" option, that option
                    // is checked and the step is added to the tree again; if the option exists but
                    // is disabled, the step is blanked.
                    for (int i = 0; i < mainVM.ButtonConfig.FunctionStepList.Count; i++)
                    {
                        if (mainVM.ButtonConfig.FunctionStepList[i].TabType == TabTypes.LightBar && mainVM.ButtonConfig.FunctionStepList[i].ParentTitle == previousLightBarType && mainVM.ButtonConfig.FunctionStepList[i].Id == selectedButtonIndex)
                        {
                            mainVM.ButtonConfig.FunctionStepList[i].ParentTitle = SelectedLightbarType.Name;
                            foreach (var itemXOption in LightBarOptionsList)
                            {
                                if (!string.IsNullOrEmpty(mainVM.ButtonConfig.FunctionStepList[i].Title))
                                {
                                    // Titles are stored as "Option : On". Splitting on ':' gives
                                    // "Option " and " On", so both parts are trimmed before
                                    // comparing.
                                    string[] optionLists = mainVM.ButtonConfig.FunctionStepList[i].Title.Split(':');
                                    if (itemXOption.OptionName == optionLists[0].Trim() && itemXOption.IsEnabled)
                                    {
                                        itemXOption.IsChecked = (optionLists[1].Trim() == Convert.ToString(ONOFF.On)) ? true : false;
                                        mainVM.FunctArrayIndex(LightBarTreeIndex, mainVM.ButtonConfig.FunctionStepList[i].Title, "", -1, mainVM.ButtonConfig.FunctionStepList[i].Step, SelectedLightbarType.Name);
                                    }
                                    else if (itemXOption.OptionName == optionLists[0].Trim() && !itemXOption.IsEnabled)
                                    {
                                        var removedStep = mainVM.ButtonConfig.FunctionStepList[i];
                                        // Removing and inserting at the same position keeps the
                                        // list's length and order, so the loop index i still
                                        // points at the same slot.
                                        mainVM.ButtonConfig.FunctionStepList.RemoveAt(i);
                                        mainVM.ButtonConfig.FunctionStepList.Insert(i, new CommonModel()
                                        { Id = removedStep.Id, Step = removedStep.Step, 
                                            FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = removedStep.ButtonState });
                                    }
                                }
                            }

                        }
                    }
                    // LINQ ordering is stable, so checked options move to the top while each group
                    // keeps the enabled-first order set by BindLightbarPatternAndOptions.
                    LightBarOptionsList = (from x in LightBarOptionsList orderby x.IsChecked descending select x).ToList();
                }
                else if (_selectedLightbarTypeIndex > -1)
                {
                    // Restore path: only the type and its options are loaded. FunctionStepList and
                    // the tree are left unchanged.
                    SelectedLightbarType = LightBarTypeList[_selectedLightbarTypeIndex];
                    BindLightbarPatternAndOptions(SelectedLightbarType.Id);
                }
            }
        }

        /// <summary>
        /// Gets or sets the flash patterns list.
        /// </summary>
        /// <value>
        /// The flash patterns list.
        /// </value>
        public List<FlashPatterns> FlashPatternsList
        {
            get { return _flashPatternsList; }
            set
            {
                _flashPatternsList = value;
                this.RaisePropertyChanged(propertyName: "FlashPatternsList");
            }
        }

        /// <summary>
        /// Set by BindExistingFunctions and FlashPatternOptionChanged, and read by
        /// UpdateLightbarOption to build the saved pattern entry.
        /// </summary>
        public FlashPatterns _selectedFlashPattern { get; set; }
        public int SelectedFlashPatternIndex
        {
            get { return _selectedFlashPatternIndex; }
            set
            {
                _selectedFlashPatternIndex = value;
                this.RaisePropertyChanged(propertyName: "SelectedFlashPatternIndex");
            }
        }

        /// <summary>
        /// Set from the Tag of the clicked radio button in LightbarOptionSelectionChanged, and read
        /// by UpdateLightbarOption and RemoveExistingItems.
        /// </summary>
        public LightbarXOptionsAlias _selectedLightBarOption { get; set; }
        public List<LightbarXOptionsAlias> LightBarOptionsList
        {
            get { return _lightBarOptionsList; }
            set
            {
                _lightBarOptionsList = value;
                this.RaisePropertyChanged(propertyName: "LightBarOptionsList");
            }
        }

        public bool IsCallSaveMethod
        {
            get
            {
                // Returns the value last assigned.
                return _IsCallSaveMethod;
            }
            set
            {
                _IsCallSaveMethod = value;
                this.RaisePropertyChanged(propertyName: "IsCallSaveMethod");
            }
        }
        #endregion

        #region Property Commands

        public ICommand OptionCheckedChangeCommand
        {
            get
            {
                // Created on first read and cached, so the view always binds to the same command
                // instance.
                return _optionCheckedChangeCommand ??
                    (_optionCheckedChangeCommand = new RelayCommand<object>(LightbarOptionSelectionChanged));
            }
        }

        public RelayCommand<object> LightBarOptionCommand
        {
            get
            {
                // Routes to the same handler as OptionCheckedChangeCommand, so both bindings give
                // the same save behaviour.
                return _lightBarOptionCommand ??
                    (_lightBarOptionCommand = new RelayCommand<object>((obj) =>
                        {
                           LightbarOptionSelectionChanged(obj);
                        }));
            }
        }
        public ICommand LightBarFlashPatternCommand
        {
            get
            {
                // The command parameter is ignored. The handler reads SelectedFlashPatternIndex,
                // so the binding must update the index before the command runs.
                return _lightBarFlashPatternCommand ??
                    (_lightBarFlashPatternCommand = new RelayCommand<object>(obj => FlashPatternOptionChanged()));
            }
        }
        #endregion

        #region Methods...

        /// <summary>
        /// Binds the necessary data.
        /// </summary>
        private void BindData()
        {
            try
            {
                // Each list is loaded only when it is empty, which is why ClearItems first
                // replaces all three with empty lists to force a reload.
                if (LightBarTypeList == null || !LightBarTypeList.Any())
                {
                    LightBarTypeList = new List<LightbarType>(LazyInstance<LightbarTypeTasks>.Instance.GetActiveList(1));
                    // Both fields point at the same list, but Filter always assigns a new list to
                    // LightBarTypeList, so this reference keeps the full set.
                    _allLightBarTypeList = LightBarTypeList;
                }

                if (FlashPatternsList == null || !FlashPatternsList.Any())
                {
                    FlashPatternsList = new List<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                }

                if (LightBarOptionsList == null || !LightBarOptionsList.Any())
                {
                    LightBarOptionsList = new List<LightbarXOptionsAlias>(LazyInstance<LightbarXOptionsTasks>.Instance.GetLightbarTypeWiseList(0));
                }

                // Assigning the index runs the property setter. Whether that setter moves saved
                // steps depends on IsCallSaveMethod at this moment, and that is false both in the
                // constructor and inside BindExistingItem.
                this.SelectedLightbarTypeIndex = ViewModelLocator.Instance.GlobalSettingsViewModelInstance.SelectedLightbarTypeIndex;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the lists loaded before the failure stay
                // as they are.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Filters the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void Filter(string value)
        {
            // This fills the shown list from the full list with a case-insensitive prefix match, for
            // example "ab" keeps "Abc". Clearing the text brings back every item.
            LightBarTypeList = _allLightBarTypeList.Where(m => m.Name.ToLower().StartsWith(value.ToLower())).ToList();
            // The drop-down is opened when there are matches but is not closed when there are
            // none.
            if (LightBarTypeList != null && LightBarTypeList.Count > 0)
            {
                this.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Binds the lightbar pattern and options.
        /// </summary>
        /// <param name="TypeId">The type identifier.</param>
        private void BindLightbarPatternAndOptions(int TypeId)
        {
            try
            {
                // Replaces the option list with the given type's options, enabled ones first.
                LightBarOptionsList = (new List<LightbarXOptionsAlias>(LazyInstance<LightbarXOptionsTasks>.Instance.GetLightbarTypeWiseList(TypeId))).OrderByDescending(x => x.IsEnabled).ToList();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Lightbars the option selection changed.
        /// </summary>
        /// <param name="clickedItem">The clicked item.</param>
        private void LightbarOptionSelectionChanged(object clickedItem)
        {
            try
            {
                // Only a RadioButton parameter is handled. Its Tag is converted to an int and
                // matched against option Ids.
                RadioButton selectedItem = clickedItem as RadioButton;
                if (selectedItem != null)
                {
                    IsCallSaveMethod = true;
                    _selectedLightBarOption = LightBarOptionsList.FirstOrDefault(i => i.Id == Convert.ToInt32(selectedItem.Tag));

                    // On a failed save the error is shown and the radio button is unchecked, so
                    // the view does not show an option that was never stored.
                    if (!UpdateLightbarOption())
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        selectedItem.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Binds the existing item to TreeView
        /// </summary>
        public void BindExistingItem()
        {
            // The flag is cleared so that the type index set during the rebuild loads data without
            // moving or saving steps.
            IsCallSaveMethod = false;
            ClearItems();
            foreach (var commonModel in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.LightBar).ToList())
            {
                // Steps of the current button state are restored into the option and pattern
                // controls, and this test does not require a Title.
                if (!string.IsNullOrEmpty(commonModel.ParentTitle) && commonModel.ButtonState == Session.ButtonStatus)
                {
                    BindExistingFunctions(commonModel);
                }
                // Steps of other button states are only added back to the tree, under their own
                // ParentTitle.
                if (!string.IsNullOrEmpty(commonModel.Title) && !string.IsNullOrEmpty(commonModel.ParentTitle) && commonModel.ButtonState != Session.ButtonStatus)
                {
                    mainVM.FunctArrayIndex(LightBarTreeIndex, commonModel.Title, "", -1, commonModel.Step, commonModel.ParentTitle);
                }
            }
            IsCallSaveMethod = true;
        }


        /// <summary>
        /// Binds the existing functions.
        /// </summary>
        /// <param name="commonModel">The common model.</param>
        public void BindExistingFunctions(CommonModel commonModel)
        {
            // DefaultSelect steps are option entries and the rest are treated as flash pattern
            // entries, the same split that UpdateLightbarOption uses when saving.
            if (commonModel.CommonMainFunctionId == Convert.ToInt32(LightbarOptionType.DefaultSelect))
            {
                // The type is taken from a saved step only when none is selected yet. If BindData
                // already set an index from global settings, that index stays. The name match
                // ignores case, and with no match the index is -1 and nothing loads.
                if (SelectedLightbarTypeIndex == -1)
                {
                    IsCallSaveMethod = false;
                    SelectedLightbarType = LightBarTypeList.Where(x => x.Name.ToLower() == commonModel.ParentTitle.ToLower()).FirstOrDefault();
                    int selectedLightbarTypeIndex = LightBarTypeList.IndexOf(SelectedLightbarType);
                    this.SelectedLightbarTypeIndex = selectedLightbarTypeIndex;
                    IsCallSaveMethod = true;
                }

                // Only the first option whose name equals the part of the Title before ':' is
                // updated and added to the tree.
                foreach (var itemXOption in LightBarOptionsList)
                {
                    if (!string.IsNullOrEmpty(commonModel.Title))
                    {
                        string[] optionLists = commonModel.Title.Split(':');
                        if (itemXOption.OptionName == optionLists[0].Trim())
                        {
                            itemXOption.IsChecked = (optionLists[1].Trim() == Convert.ToString(ONOFF.On)) ? true : false;
                            mainVM.FunctArrayIndex(LightBarTreeIndex, commonModel.Title, "", -1, commonModel.Step, commonModel.ParentTitle);
                            break;
                        }
                    }
                }
            }
            else
            {
                IsCallSaveMethod = false;
               // The pattern is found by the step's ParentId. With no match the index becomes -1,
               // which shows no selection.
               _selectedFlashPattern = FlashPatternsList.Where(x => x.Id == commonModel.ParentId).FirstOrDefault();
                int selectedLightbarPatternIndex = FlashPatternsList.IndexOf(_selectedFlashPattern);
                this.SelectedFlashPatternIndex = selectedLightbarPatternIndex;
                IsCallSaveMethod = true;
            }
        }

        /// <summary>
        /// Updates the lightbar option.
        /// </summary>
        private bool UpdateLightbarOption(bool isFlashPattern = false)
        {
            // Stays false unless a save runs and succeeds, or the option has no checked state.
            bool result = false;
            SirenFunctions sirenFunctions = new SirenFunctions();
            SubItems subItem = new SubItems();
            // A pattern save always clears earlier pattern entries first. An option save clears
            // entries only when some lightbar step Title contains the option name, and
            // RemoveExistingItems then keeps only exact name matches.
            if (isFlashPattern)
            {
                RemoveExistingItems(true, isFlashPattern);  //Update the flash pattern
            }
            else if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.LightBar && x.Title != null && x.Title.Contains(_selectedLightBarOption.OptionName)))
            {
                RemoveExistingItems(true);  //Update the options
            }
            sirenFunctions.Name = _selectedLightbarType.Name;
            if (isFlashPattern)
            {
                subItem.Name = _selectedFlashPattern.Name;
                // The entry is saved as checked unless no pattern index is selected.
                subItem.IsChecked = (SelectedFlashPatternIndex == -1) ? false : true;
                subItem.ParentID = _selectedFlashPattern.Id;
                subItem.MID = _selectedFlashPattern.MID;
                subItem.PID = _selectedFlashPattern.PID;
                subItem.Data = _selectedFlashPattern.Data;
                // OptionalSelect marks the entry as a flash pattern, and BindExistingFunctions
                // sends such entries to the pattern branch when restoring.
                result = FunctionConfiguration.Instance.SaveFunction(sirenFunctions, subItem, (int)TabTypes.LightBar, (int)LightbarOptionType.OptionalSelect);
            }
            else if (_selectedLightBarOption.IsChecked.HasValue)
            {
                // Builds the "Name : On" or "Name : Off" title that the restore and type-change
                // code later split on ':'. For example, a checked "Takedown" gives "Takedown :
                // On".
                subItem.Name = _selectedLightBarOption.OptionName + " : " + (_selectedLightBarOption.IsChecked.Value ? (Convert.ToString(ONOFF.On)) : (Convert.ToString(ONOFF.Off)));
                // This branch needs HasValue, so the flag is always true here, whether the option
                // is on or off.
                subItem.IsChecked = _selectedLightBarOption.IsChecked.HasValue;
                subItem.ParentID = _selectedLightbarType.Id;
                subItem.MID = (byte)_selectedLightbarType.MID;
                subItem.PID = (byte)_selectedLightBarOption.PID;
                // The option's DAT value is sent only when it is on, and an off option is saved
                // with data 0.
                if (_selectedLightBarOption.IsChecked.Value)
                    subItem.Data = (byte)_selectedLightBarOption.DAT;
                else
                    subItem.Data = 0;
                result = FunctionConfiguration.Instance.SaveFunction(sirenFunctions, subItem, (int)TabTypes.LightBar, (int)LightbarOptionType.DefaultSelect);
            }
            else
            {
                // An option with no checked state is treated as a success and nothing is saved.
                result = true;
            }
            return result;
        }

        private void FlashPatternOptionChanged()
        {
            try
            {
                if (SelectedFlashPatternIndex > -1)
                {
                    // The flag is set so the save below runs as a user change and not as a
                    // restore.
                    IsCallSaveMethod = true; ;
                    _selectedFlashPattern = FlashPatternsList[SelectedFlashPatternIndex];
                    if (!UpdateLightbarOption(true))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // The selection is reset when the save fails, and the pattern entries
                        // already cleared by RemoveExistingItems stay cleared.
                        SelectedFlashPatternIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// Clears lightbar entries of the current step before a new save. It blanks matching
        /// entries in FunctionStepList and prunes the tree from the step node to the type node to
        /// the entry. Callers here always pass isUpdateONOFF as true.
        /// </summary>
        private void RemoveExistingItems(bool isUpdateONOFF = false, bool isFlashPattern = false)
        {
            List<CommonModel> existingCommonModels = new List<CommonModel>();
            int stepId = Convert.ToInt32(Session.ButtonStatus);
            string stepTitle = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.Siren_PT_PA640)
            {
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }
            // Entries are chosen by the step Id, so steps of other buttons or PA640 steps are not
            // touched.
            existingCommonModels = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.LightBar && (x.Id == stepId)).ToList();
            if (isUpdateONOFF)
            {
                if (isFlashPattern)
                {
                    existingCommonModels = existingCommonModels.Where(x => x.Title != null && x.Title.Contains("Flash Pattern")).ToList();
                }
                else
                {
                    // Titles are normalised before comparing: "Takedown : On" loses "On" and ":"
                    // and becomes "takedown" after Trim and ToLower. It is then compared with the
                    // lower-case option name.
                    existingCommonModels = existingCommonModels.Where(x => x.Title != null && x.Title.Replace(ONOFF.On.ToString(), " ").Replace(ONOFF.Off.ToString(), " ").Replace(":", " ").Trim().ToLower() == _selectedLightBarOption.OptionName.Trim().ToLower()).ToList();
                }
            }
            else
            {
                if (isFlashPattern)
                {
                    // With isUpdateONOFF false, a pattern change would clear every entry except
                    // pattern entries.
                    existingCommonModels = existingCommonModels.Where(x => x.Title != null && !x.Title.Contains("Flash Pattern")).ToList();
                }
            }
            if (existingCommonModels != null && existingCommonModels.Any())
            {
                foreach (var commonModel in existingCommonModels)
                {
                    // Each match is swapped for a blank CommonModel that keeps Id, Step and
                    // ButtonState and zeroes the function data. The list keeps its length and
                    // positions.
                    var index = mainVM.ButtonConfig.FunctionStepList.IndexOf(commonModel);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel()
                    { Id = commonModel.Id, Step = commonModel.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = commonModel.ButtonState });
                }
            }
            var PreviousProperties = configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Where(x => (x.Name == stepTitle)).ToList();
            foreach (TreeItems previoustreeItems in PreviousProperties)
            {
                if (isUpdateONOFF)
                {
                    // Only type nodes named after the current type are searched, so entries stored
                    // under another type name stay.
                    var PrevioustreeItemsProfile = previoustreeItems.Children.Where(x => x.Name == SelectedLightbarType.Name).ToList();
                    foreach (TreeItems treeItems in PrevioustreeItemsProfile)
                    {
                        if (isFlashPattern)
                        {
                            var previoustreeItems_ONOFF = treeItems.Children.Where(x => !string.IsNullOrEmpty(x.Name) && x.Name.Contains("Flash Pattern")).ToList();
                            foreach (TreeItems treeItemProfile in previoustreeItems_ONOFF)
                            {
                                treeItems.Children.Remove(treeItemProfile);
                            }

                        }
                        else
                        {
                            // Uses the same On/Off/colon normalisation as the list filter above,
                            // so the list and the tree drop the same option.
                            var previoustreeItems_ONOFF = treeItems.Children.Where(x => x.Name.Replace(ONOFF.On.ToString(), " ").Replace(ONOFF.Off.ToString(), " ").Replace(":", " ").Trim().ToLower() == _selectedLightBarOption.OptionName.Trim().ToLower()).ToList();
                            foreach (TreeItems treeItemProfile in previoustreeItems_ONOFF)
                            {
                                treeItems.Children.Remove(treeItemProfile);
                            }
                        }
                        // A type node left with no entries is removed from its step node.
                        if (treeItems.Children.Count == 0)
                        {
                            previoustreeItems.Children.Remove(treeItems);
                        }
                    }
                }
                else
                {
                    if (isFlashPattern)
                    {
                        var PrevioustreeItemsProfile = previoustreeItems.Children.Where(x => x.Name == SelectedLightbarType.Name).ToList();
                        foreach (TreeItems treeItems in PrevioustreeItemsProfile)
                        {
                            var previoustreeItems_ONOFF = treeItems.Children.Where(x => x.Name != null && !x.Name.Contains("Flash Pattern")).ToList();
                            foreach (TreeItems treeItemProfile in previoustreeItems_ONOFF)
                            {
                                treeItems.Children.Remove(treeItemProfile);
                            }
                            if (treeItems.Children.Count == 0)
                            {
                                previoustreeItems.Children.Remove(treeItems);
                            }
                        }
                    }
                    else
                    {
                        // Clears everything under the step node, across all types.
                        previoustreeItems.Children.Clear();
                    }
                }
            }
            // Once the entries are pruned, the first step node with this title is removed if it
            // has no children left.
            if (configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Where(x => (x.Name == stepTitle)).FirstOrDefault() != null && configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Where(x => (x.Name == stepTitle)).FirstOrDefault().Children.Count() == 0)
            {
                configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Remove(configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Where(x => (x.Name == stepTitle)).FirstOrDefault());
            }
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        public void ClearItems()
        {
            // Empties the lightbar tree node and every list, and resets the three selections to
            // new empty objects without change notices. BindData then reloads the lists and sets
            // the type index from global settings.
            configTreeVM.TreeItemsList[LightBarTreeIndex].Children.Clear();
            LightBarOptionsList = new List<LightbarXOptionsAlias>();
            LightBarTypeList = new List<LightbarType>();
            FlashPatternsList = new List<FlashPatterns>();
            _selectedFlashPattern = new FlashPatterns();
            _selectedLightbarType = new LightbarType();
            _selectedLightBarOption = new LightbarXOptionsAlias();
            BindData();
        }
        #endregion
    }
}
