/*
 * Drives the external relay tab of a button configuration: four relays, each set to a fixed on/off
 * pattern, and a flasher that takes over relays 3 and 4. UI changes arrive through property
 * setters and commands. These update the checkbox and selection state, and every selection setter
 * then calls SaveExternalRelayConfiguration. That method blanks the matching entries in the main
 * view model's FunctionStepList, writes them again through FunctionConfiguration, and prunes the
 * configuration tree. BindExistingItem works the other way: it resets the tab and replays saved
 * steps into the same properties. Those setters save again, so the flag
 * IsRemoveExistingItemExecute decides whether a save first removes existing steps.
 */
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace RENRELIO
{
    /// <summary>
    /// State is keyed by display strings: the relay names "Relay 1" to "Relay 4" and the flasher
    /// title in parent. Saved steps and tree nodes are matched by these same strings, so renaming
    /// any of them changes which steps are found.
    /// </summary>
    public class ExternalRelayViewModel : ExtendedViewModelBase
    {
        #region Members

        private int _CBExternal_Relay;
        private bool _grpRelayFunctionEnabled;
        private bool _relay_1_Checked;
        private bool _relay_2_Checked;
        private bool _relay_3_Checked;
        private bool _relay_4_Checked;
        private bool _activateFlashChecked;
        private bool _alternateFlashEnabled;
        private bool _alternateFlashChecked;
        private bool _RFAltRandomFlashChecked;
        private SubItems _selectedRelayOption;        
        private List<SubItems> relayOptionList;
        private ObservableCollection<SubItems> relayFunctionList;
        private ObservableCollection<SubItems> _PatternOptions;
        private SubItems _selectedRelay1PatternOption;
        private SubItems _selectedRelay2PatternOption;
        private SubItems _selectedRelay3PatternOption;
        private SubItems _selectedRelay4PatternOption;
        private ICommand _altFunctionCheckedChangeCommand = null;
        /// <summary>
        /// Taken from the locator once, when this view model is created. The tree index and all
        /// tree pruning below go through this instance.
        /// </summary>
        private ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        private RelayCommand<object[]> _relayCommand;
        private RelayCommand<object[]> _activateFlashCommand;
        /// <summary>
        /// The flasher step's parent title. AltSubFunctionsChanged appends or strips " Alternate",
        /// and BindRelayFunctions overwrites it with the title found in a saved step. Saves and
        /// removals of the flasher step always use its current value.
        /// </summary>
        private string parent = "Relays 3/4 Flasher";
        private string altRandomNameText = " " + CommonHelpers.GetAttributeOfType<DescriptionAttribute>(ExternalRelayCommands.Relay4).Description;
        
        #endregion

       
        #region Constructor

        /// <summary>
        /// The option, function and pattern lists must exist before any setter runs, because the
        /// saves that setters trigger iterate RelayOptionList. The flasher function box starts
        /// disabled and the relay options start enabled.
        /// </summary>
        public ExternalRelayViewModel()
        {
            AddRelayOptions();
            AddRelayFunctions();
            BindPatternOptions();
            RelayFunctionsEnabled = false;
            RelayOptionsEnabled = true;
            AltRandomFlashCheckedList = new Dictionary<string, int>();
            IsRemoveExistingItemExecute = true;
        }

        #endregion

        #region Properties

        public Dictionary<string, int> AltRandomFlashCheckedList { get; set; }

        /// <summary>
        /// Searched on every read: the position in TreeItemsList of the first tree item whose TabId
        /// is the external relay tab. The stored field is overwritten by each read, so a value
        /// assigned through the setter does not last past the next get. Tree lookups in
        /// RemoveExistingItems and ResetExternalRelayLists index TreeItemsList with this value.
        /// </summary>
        public int CBExternal_Relay
        {
            get
            {
                return _CBExternal_Relay = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ExternalRelay).FirstOrDefault());
            }

            set
            {
                _CBExternal_Relay = value;
            }
        }

        private bool _relayOptionsEnabled { get; set; }
        /// <summary>
        /// Toggled against RelayFunctionsEnabled by ActivateFlashCommand. While the flasher is on,
        /// the relay options are disabled and the flasher function list is enabled.
        /// </summary>
        public bool RelayOptionsEnabled
        {
            get
            {
                return _relayOptionsEnabled;
            }

            set
            {
                _relayOptionsEnabled = value;
                RaisePropertyChanged("RelayOptionsEnabled");
            }
        }

        private bool _relayFunctionsEnabled { get; set; }
        public bool RelayFunctionsEnabled
        {
            get
            {
                return _relayFunctionsEnabled;
            }

            set
            {
                _relayFunctionsEnabled = value;
                RaisePropertyChanged("RelayFunctionsEnabled");
            }
        }

        public bool GrpRelayFunctionEnabled
        {
            get
            {
                return _grpRelayFunctionEnabled;
            }

            set
            {
                _grpRelayFunctionEnabled = value;
                RaisePropertyChanged("GrpRelayFunctionEnabled");
            }
        }

        public bool Relay_1_Checked
        {
            get
            {
                return _relay_1_Checked;
            }

            set
            {
                _relay_1_Checked = value;
                RaisePropertyChanged("Relay_1_Checked");
            }
        }

        public bool Relay_2_Checked
        {
            get
            {
                return _relay_2_Checked;
            }

            set
            {
                _relay_2_Checked = value;
                RaisePropertyChanged("Relay_2_Checked");
            }
        }

        public bool Relay_3_Checked
        {
            get
            {
                return _relay_3_Checked;
            }

            set
            {
                _relay_3_Checked = value;
                RaisePropertyChanged("Relay_3_Checked");
            }
        }

        public bool Relay_4_Checked
        {
            get
            {
                return _relay_4_Checked;
            }

            set
            {
                _relay_4_Checked = value;
                RaisePropertyChanged("Relay_4_Checked");
            }
        }

        public bool ActivateFlashChecked
        {
            get
            {
                return _activateFlashChecked;
            }

            set
            {
                _activateFlashChecked = value;
                RaisePropertyChanged("ActivateFlashChecked");
            }
        }

        public bool AlternateFlashEnabled
        {
            get
            {
                return _alternateFlashEnabled;
            }

            set
            {
                _alternateFlashEnabled = value;
                RaisePropertyChanged("AlternateFlashEnabled");
            }
        }

        public bool AlternateFlashChecked
        {
            get
            {
                return _alternateFlashChecked;
            }

            set
            {
                _alternateFlashChecked = value;
                RaisePropertyChanged("AlternateFlashChecked");
            }
        }

        public bool RFAltRandomFlashChecked
        {
            get
            {
                return _RFAltRandomFlashChecked;
            }

            set
            {
                _RFAltRandomFlashChecked = value;
                RaisePropertyChanged("RFAltRandomFlashChecked");                
            }
        }

        /// <summary>
        /// When true, a save first blanks any existing step for each relay before writing it again.
        /// ResetExternalRelayLists sets it false, so the null selections it assigns do not delete
        /// stored steps. RelayOptionChanged and BindRelayFunctions set it true again before making
        /// real edits.
        /// </summary>
        public bool IsRemoveExistingItemExecute { get; set; }

        public SubItems SelectedRelayOption
        {
            get
            {
                return _selectedRelayOption;
            }

            set
            {
                // Saving from the setter means that picking a flasher function writes the step at
                // once. Setting null leaves the flasher branch of the save with nothing to write,
                // because that branch needs a selection.
                _selectedRelayOption = value;
                SaveExternalRelayConfiguration();
                RaisePropertyChanged("SelectedRelayOption");
            }
        }

        public List<SubItems> RelayOptionList
        {
            get
            {
                return relayOptionList;
            }

            set
            {
                relayOptionList = value;
                RaisePropertyChanged("RelayOptionList");
            }
        }

        public SubItems SelectedRelay1PatternOption
        {
            get
            {
                return _selectedRelay1PatternOption;
            }

            set
            {
                // Each pattern setter saves. Assigning null is how a relay's step is removed: the
                // save blanks the existing "Relay 1" step and, with no pattern selected, writes no
                // replacement.
                _selectedRelay1PatternOption = value;
                SaveExternalRelayConfiguration();
                RaisePropertyChanged("SelectedRelay1PatternOption");
            }
        }

        public SubItems SelectedRelay2PatternOption
        {
            get
            {
                return _selectedRelay2PatternOption;
            }

            set
            {
                _selectedRelay2PatternOption = value;
                SaveExternalRelayConfiguration();
                RaisePropertyChanged("SelectedRelay2PatternOption");
            }
        }

        public SubItems SelectedRelay3PatternOption
        {
            get
            {
                return _selectedRelay3PatternOption;
            }

            set
            {
                _selectedRelay3PatternOption = value;
                SaveExternalRelayConfiguration();
                RaisePropertyChanged("SelectedRelay3PatternOption");
            }
        }
        public SubItems SelectedRelay4PatternOption
        {
            get
            {
                return _selectedRelay4PatternOption;
            }

            set
            {
                _selectedRelay4PatternOption = value;
                SaveExternalRelayConfiguration();
                RaisePropertyChanged("SelectedRelay4PatternOption");
            }
        }
        /// <summary>
        /// Rebuilt by BindPatternOptions. Each entry's Data is the value written for a relay step,
        /// and BindRelayFunctions uses Data to find the pattern again.
        /// </summary>
        public ObservableCollection<SubItems> PatternOptions
        {
            get
            {
                return _PatternOptions;
            }

            set
            {
                _PatternOptions = value;
                RaisePropertyChanged("PatternOptions");
            }
        }

        /// <summary>
        /// Twelve flasher functions built by AddRelayFunctions. Each entry's ParentID is the code
        /// that GetRelayFresherData turns into a data byte and that BindRelayFunctions recovers
        /// from a stored byte.
        /// </summary>
        public ObservableCollection<SubItems> RelayFunctionList
        {
            get
            {
                return relayFunctionList;
            }

            set
            {
                relayFunctionList = value;
                RaisePropertyChanged("RelayFunctionList");
            }
        }
        #endregion //Properties

        #region commands

        #region AltFucntionCheckedChanged Command
        public ICommand AltFunctionCheckedChangeCommand
        {
            get
            {
                // Created on first access and reused after that. The parameter array is read as
                // [0] the item name, which must be non-empty, and [1] the checked state.
                return _altFunctionCheckedChangeCommand ?? (_altFunctionCheckedChangeCommand = new RelayCommand<object[]>(AltSubFunctionsChanged));
            }
        }
        #endregion

        #region RelayCommands
        public RelayCommand<object[]> RelayCommand
        {
            get
            {
                // Created lazily. It passes the clicked relay's name and new checked state on to
                // RelayOptionChanged.
                return _relayCommand ?? (_relayCommand = new RelayCommand<object[]> ((obj) =>
                {
                    RelayOptionChanged(obj);
                }));
            }
        }
        #endregion

        #region ActivateFlashCommand
        public RelayCommand<object[]> ActivateFlashCommand
        {
            get
            {
                // Created lazily. It switches the flasher for the current button state on or off,
                // and the flasher and relays 3 and 4 are made mutually exclusive here.
                return _activateFlashCommand ?? (_activateFlashCommand = new RelayCommand<object[]>((obj) =>
                {
                    try
                    {
                        // obj[0] is the item name and obj[1] the new checked state. An empty name
                        // makes the command do nothing.
                        if (!string.IsNullOrEmpty(Convert.ToString(obj[0])))
                        {
                            // Checked before any change when the flasher is turned on, so that a
                            // full function table leaves relays 3 and 4 untouched and only unticks
                            // the flasher box.
                            if (Convert.ToBoolean(obj[1]) && !FunctionConfiguration.Instance.ValidateNumberOfFunction())
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                ActivateFlashChecked = false;
                                return;
                            }

                            // The flasher owns relays 3 and 4, so their checks and tree nodes are
                            // cleared whichever way the flasher is toggled.
                            Relay_3_Checked = Relay_4_Checked = false;
                            RemoveParentTreeItem("Relay 3");
                            RemoveParentTreeItem("Relay 4");
                            // Both pattern setters save. With the checks already false, each save
                            // blanks that relay's step and writes nothing back.
                            SelectedRelay3PatternOption = SelectedRelay4PatternOption = null;
                            // While the flasher is on, the function combo is enabled and the
                            // per-relay options are locked.
                            RelayFunctionsEnabled = Convert.ToBoolean(obj[1]);
                            RelayOptionsEnabled = !Convert.ToBoolean(obj[1]);
                            // Turning the flasher off clears the pattern and the alternate flag
                            // and removes the flasher step and its tree node for this button state.
                            if (!Convert.ToBoolean(obj[1]))
                            {
                                SelectedRelayOption = null;
                                RFAltRandomFlashChecked = false;
                                RemoveExistingItems(parent, true);
                                RemoveParentTreeItem(parent);                                
                            }
                            else
                            {
                                // Tells the session which tree item and child label the flasher
                                // step belongs under before the save below writes it.
                                Session.TreePosition = CBExternal_Relay;
                                Session.TreeChildData = "Activate Relay 3 and 4 Channel";
                                // The first function in the list, "OFF" with ParentID 0, is
                                // selected by default. Its setter performs the save. When a
                                // function is already selected, the else branch saves directly so
                                // the step is written under the current title.
                                if (SelectedRelayOption == null && RelayFunctionList != null && RelayFunctionList.Count > 0)
                                {
                                    SelectedRelayOption = RelayFunctionList.FirstOrDefault();
                                }
                                else
                                {
                                    SaveExternalRelayConfiguration();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }));
            }
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Toggles the alternate variant of the flasher by renaming parent and then saving the step
        /// again. For example, checking turns "Relays 3/4 Flasher" into "Relays 3/4 Flasher
        /// Alternate". Unchecking strips the suffix back to "Relays 3/4 Flasher", then builds
        /// searchWord "Relays 3/4 Flasher Alternate". That search word contains both the plain and
        /// the alternate title, so steps saved under either name are blanked before the save.
        /// </summary>
        public void AltSubFunctionsChanged(object[] objItem)
        {
            if (!string.IsNullOrEmpty(Convert.ToString(objItem[0])))
            {
                if (Convert.ToBoolean(objItem[1]))
                {
                    // Each check appends the suffix again, so parent carries " Alternate" once per
                    // check that has no uncheck between.
                    parent = parent + " Alternate";
                }
                else
                {
                    // Replace strips every " Alternate" occurrence, not just the last one.
                    parent = parent.Replace(" Alternate", "");

                    string searchWord = parent + " Alternate";
                    // The test looks for each step's ParentTitle inside searchWord, not the other
                    // way round, so the plain title matches as well.
                    if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ExternalRelay && !string.IsNullOrEmpty(x.ParentTitle) && searchWord.Contains(x.ParentTitle)))
                    {
                        RemoveExistingItems(searchWord,true);                        
                    }
                }
                // Writes the flasher step under the new parent title. Nothing is written unless a
                // function is selected and ActivateFlashChecked is true.
                SaveExternalRelayConfiguration();               
            }
        }
        
        /// <summary>
        /// Clears only the checkbox and enable flags. None of these setters save, and the
        /// selections and the stored steps stay as they are.
        /// </summary>
        public void ResetUI()
        {
            RFAltRandomFlashChecked = false;
            AlternateFlashChecked = false;
            ActivateFlashChecked = false;
            Relay_1_Checked = false;
            Relay_2_Checked = false;
            Relay_3_Checked = false;
            Relay_4_Checked = false;            
            AlternateFlashEnabled = false;
            GrpRelayFunctionEnabled = false;
        }        

        /// <summary>
        /// Handles a relay checkbox change. On a failed capacity check the box is unticked and
        /// nothing is saved. Otherwise, checking relay 3 or 4 cancels the flasher. The relay's
        /// pattern is then set to the first pattern or to null, and that setter's save writes or
        /// removes the step.
        /// </summary>
        private void RelayOptionChanged(object[] clickedItem)
        {
            try
            {
                if (!string.IsNullOrEmpty(Convert.ToString(clickedItem[0])))
                {
                    // Only a new check is tested against the function limit. Unchecking frees a
                    // slot and is never refused.
                    if (Convert.ToBoolean(clickedItem[1]) && !FunctionConfiguration.Instance.ValidateNumberOfFunction())
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        if (Convert.ToString(clickedItem[0]) == "Relay 1")
                        {
                            Relay_1_Checked = false;
                        }
                        else if (Convert.ToString(clickedItem[0]) == "Relay 2")
                        {
                            Relay_2_Checked = false;
                        }

                        else if (Convert.ToString(clickedItem[0]) == "Relay 3")
                        {
                            Relay_3_Checked = false;
                        }
                        else if (Convert.ToString(clickedItem[0]) == "Relay 4")
                        {
                            Relay_4_Checked = false;
                        }
                        return;
                    }
                    // Turned back on so that the saves below replace existing relay steps instead
                    // of adding duplicates after a reset.
                    IsRemoveExistingItemExecute = true;
                    if (Convert.ToBoolean(clickedItem[1]))
                    {
                        // Checking relay 3 or 4 cancels the flasher and removes its step,
                        // because the flasher drives both of those relays.
                        if (Convert.ToString(clickedItem[0]) == "Relay 3" || Convert.ToString(clickedItem[0]) == "Relay 4")
                        {
                            // Blanks the flasher step only if it was active, then clears its
                            // flags. Setting SelectedRelayOption to null saves, but the flasher
                            // branch of that save does nothing without a selection.
                            if (ActivateFlashChecked)
                                RemoveExistingItems(parent, true);
                            ActivateFlashChecked = RFAltRandomFlashChecked = RelayFunctionsEnabled = false;
                            SelectedRelayOption = null;
                        }
                    }                    

                    // The switch reads the Relay_N_Checked property rather than clickedItem[1].
                    // That property must already hold the new state when this runs. Checking picks
                    // the first pattern, "OFF", and unchecking sets null; either setter then
                    // saves.
                    switch(Convert.ToString(clickedItem[0]))
                    {
                        case "Relay 1":
                            if(!Relay_1_Checked)
                            {
                                SelectedRelay1PatternOption = null;
                            }
                            else
                                SelectedRelay1PatternOption = PatternOptions.FirstOrDefault();
                            break;

                        case "Relay 2":
                            if (!Relay_2_Checked)
                            {
                                SelectedRelay2PatternOption = null;
                            }
                            else
                                SelectedRelay2PatternOption = PatternOptions.FirstOrDefault();
                            break;

                        case "Relay 3":
                            if (!Relay_3_Checked)
                            {
                                SelectedRelay3PatternOption = null;
                            }
                            else
                                SelectedRelay3PatternOption = PatternOptions.FirstOrDefault();
                            break;

                        case "Relay 4":
                            if (!Relay_4_Checked)
                            {
                                SelectedRelay4PatternOption = null;
                            }
                            else
                                SelectedRelay4PatternOption = PatternOptions.FirstOrDefault();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private byte GetRelayDAT()
        {
            byte DAT = 0;
            if (Convert.ToInt32(Session.ButtonStatus) == (int)ButtonStatus.ManualOn)
            {
                DAT = 1;
            }

            return DAT;
        }

        /// <summary>
        /// Turns a flasher function's ParentID (0 to 11, as built by AddRelayFunctions) into the
        /// data byte stored for the flasher step. When isAltFlash is set, the Alt member of
        /// FresherData is used. For example, ParentID 3 with isAltFlash true gives df150Alt, and
        /// with it false gives df150. BindRelayFunctions maps these bytes back, so both switches
        /// must stay in step.
        /// </summary>
        private byte GetRelayFresherData(int selectedRelayFunction, bool isAltFlash)
        {
            byte flasherData = 0;
            switch (selectedRelayFunction)
            {
                case 0:  //Off
                    flasherData = 0;
                    break;

                case 1:  //Fed Pulse                                                         
                    if (isAltFlash)
                        flasherData = (byte)FresherData.fpf75Alt;
                    else
                        flasherData = (byte)FresherData.fpf75;                    
                    break;

                case 2:  //Quad Flash 75
                    if (isAltFlash)
                        flasherData = (byte)FresherData.qf75Alt;
                    else
                        flasherData = (byte)FresherData.qf75;
                    break;

                case 3:  //Doubleflash
                    if (isAltFlash)
                        flasherData = (byte)FresherData.df150Alt;
                    else
                        flasherData = (byte)FresherData.df150;
                    break;

                case 4:  //Action Flash
                    if (isAltFlash)
                        flasherData = (byte)FresherData.afAlt;
                    else
                        flasherData = (byte)FresherData.af;
                    break;

                case 5:  //Variable Flash
                    if (isAltFlash)
                        flasherData = (byte)FresherData.hfAlt;
                    else
                        flasherData = (byte)FresherData.hf;
                    break;

                case 6: //Steady Pulse                    
                    if (isAltFlash)
                        flasherData = (byte)FresherData.spf70Alt;
                    else
                        flasherData = (byte)FresherData.spf70;
                    break;

                case 7: //Flashing 75
                    if (isAltFlash)
                        flasherData = (byte)FresherData.pf75Alt;
                    else
                        flasherData = (byte)FresherData.pf75;
                    break;

                case 8: //Flashing 90
                    if (isAltFlash)
                        flasherData = (byte)FresherData.pf90Alt;
                    else
                        flasherData = (byte)FresherData.pf90;
                    break;

                case 9: //Flashing 120                    
                    if (isAltFlash)
                        flasherData = (byte)FresherData.pf120Alt;
                    else
                        flasherData = (byte)FresherData.pf120;
                    break;

                case 10: //Flashing 200
                    if (isAltFlash)
                        flasherData = (byte)FresherData.pf200Alt;
                    else
                        flasherData = (byte)FresherData.pf200;
                    break;

                case 11: //Flashing 300                    
                    if (isAltFlash)
                        flasherData = (byte)FresherData.pf300Alt;
                    else
                        flasherData = (byte)FresherData.pf300;
                    break;

                // Any code outside 0 to 11 is stored as 0, the same byte as "OFF".
                default:
                    flasherData = 0;
                    break;
            }

            return flasherData;
        }

        private byte GetRelayFresherData(byte[] selectedFunctionBytes, bool isAltFlash)
        {
            byte[] outputBytes = new byte[8];
            outputBytes[0] = 0; //T
            if (Convert.ToInt32(Session.ButtonStatus) == (int)ButtonStatus.ManualOn)
            {
                outputBytes[0] = 1; //T
            }
            outputBytes[1] = 0;            // Should be sent current JB value. currently puttingg 0.
            outputBytes[2] = 0;            // Should be sent current JB value. currently puttingg 0.
            if (isAltFlash)
                outputBytes[2] = 1; // Set flash profile to flash A or B.

            outputBytes[3] = 0; // Should be sent current JB value. currently puttingg 0.
            outputBytes[4] = selectedFunctionBytes[0]; //Profile Generator. Same as firmware
            outputBytes[5] = selectedFunctionBytes[1]; //Profile Generator. Same as firmware
            outputBytes[6] = selectedFunctionBytes[2]; //Profile Generator. Same as firmware
            outputBytes[7] = selectedFunctionBytes[3]; //Profile Generator. Same as firmware
            return CommonHelpers.ConvertByteArraytoByte(outputBytes);
        }        

        /// <summary>
        /// Removes the child called name from the tree node of the current button state. Nothing
        /// happens when that state node or the named child is absent.
        /// </summary>
        public void RemoveParentTreeItem(string name)
        {
            int treeItemIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == ViewModelLocator.Instance.ExternalRelayViewModelInstance.CBExternal_Relay).FirstOrDefault());
            TreeItems buttonStateTreeItem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[treeItemIndex].Children.FirstOrDefault(i => i.Name == Convert.ToString(Session.ButtonStatus));
            if (buttonStateTreeItem != null)
            {
                TreeItems treeItem = buttonStateTreeItem.Children.FirstOrDefault(x => x.Name == name);
                if (treeItem != null)
                {
                    buttonStateTreeItem.Children.Remove(treeItem);
                }
            }         
        }

        /// <summary>
        /// Rebuilds the stored steps for this tab and button state from the current UI selections.
        /// For each of the four relays, any existing step is first blanked when
        /// IsRemoveExistingItemExecute is set. A step is written back only if that relay is checked
        /// and has a pattern. After the relays, the flasher step is replaced when a function is
        /// selected and the flasher is on. A failed SaveFunction shows the error, unticks the box
        /// involved and, for a relay, ends the whole save.
        /// </summary>
        public void SaveExternalRelayConfiguration()
        {
            try
            {
                // RelayOptionList is iterated instead of the four properties so that each relay's
                // MID and PID come from its option entry.
                if (RelayOptionList != null && RelayOptionList.Count > 0)
                {
                    foreach (SubItems item in RelayOptionList)
                    {
                        if (IsRemoveExistingItemExecute)
                        {
                            // This check covers all button states. RemoveExistingItems then
                            // narrows the removal to the current state or the selected step.
                            if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ExternalRelay && x.ParentTitle == item.Name))
                            {
                                RemoveExistingItems(item.Name,false);
                            }
                        }
                        SirenFunctions parentFunction = new SirenFunctions();
                        parentFunction.Name = item.Name;
                        SubItems subItem = new SubItems();
                        subItem.MID = item.MID;
                        subItem.IsChecked = true;
                        subItem.PID = item.PID;
                        // Only one branch can match per item, because the names are distinct. A
                        // relay that is unchecked or has no pattern falls through and keeps its
                        // blanked slot.
                        if (item.Name == "Relay 1" && SelectedRelay1PatternOption != null && Relay_1_Checked)
                        {
                            subItem.Name = SelectedRelay1PatternOption.Name;
                            subItem.Data = SelectedRelay1PatternOption.Data;
                            // The pattern's Name and Data are saved under the relay's own MID and
                            // PID, so the step records which relay it drives and whether it is OFF
                            // or Steady ON.
                            bool result = FunctionConfiguration.Instance.SaveFunction(parentFunction, subItem, (int)TabTypes.ExternalRelay, 0, true);
                            if (!result)
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                Relay_1_Checked = false;
                                // Returning here skips the remaining relays and the flasher step
                                // in this pass.
                                return;
                            }                            
                        }
                        else if (item.Name == "Relay 2" && SelectedRelay2PatternOption != null && Relay_2_Checked)
                        {
                            subItem.Name = SelectedRelay2PatternOption.Name;
                            subItem.Data = SelectedRelay2PatternOption.Data;
                            bool result = FunctionConfiguration.Instance.SaveFunction(parentFunction, subItem, (int)TabTypes.ExternalRelay, 0, true);
                            if (!result)
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                Relay_2_Checked = false;
                                return;
                            }                            
                        }
                        else if (item.Name == "Relay 3" && SelectedRelay3PatternOption != null && Relay_3_Checked)
                        {
                            subItem.Name = SelectedRelay3PatternOption.Name;
                            subItem.Data = SelectedRelay3PatternOption.Data;
                            bool result = FunctionConfiguration.Instance.SaveFunction(parentFunction, subItem, (int)TabTypes.ExternalRelay, 0, true);
                            if (!result)
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                Relay_3_Checked = false;
                                return;
                            }                            
                        }
                        else if (item.Name == "Relay 4" && SelectedRelay4PatternOption != null && Relay_4_Checked)
                        {
                            subItem.Name = SelectedRelay4PatternOption.Name;
                            subItem.Data = SelectedRelay4PatternOption.Data;
                            bool result = FunctionConfiguration.Instance.SaveFunction(parentFunction, subItem, (int)TabTypes.ExternalRelay, 0, true);
                            if (!result)
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                Relay_4_Checked = false;
                                return;
                            }                            
                        }
                    }
                }

                

                // The flasher step is written only when both a function is selected and the
                // flasher is checked. Assigning the selection during a reset, while the flasher is
                // off, therefore writes nothing.
                if (SelectedRelayOption != null && ActivateFlashChecked)
                {
                    // Blanks any step whose ParentTitle lies inside parent. The plain title is a
                    // prefix of the alternate one, so switching from plain to alternate also
                    // clears the old plain step.
                    if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ExternalRelay && !string.IsNullOrEmpty(x.ParentTitle) && parent.Contains(x.ParentTitle)))
                    {
                        RemoveExistingItems(parent, true);
                    }

                    SirenFunctions parentFunction = new SirenFunctions();
                    parentFunction.Name = parent;
                    
                    SubItems subItem = new SubItems();
                    subItem.MID = Constants.External_RelayMID;
                    subItem.IsChecked = true;
                    subItem.PID = Constants.External_Relay_Flasher_PID;
                    subItem.Name = SelectedRelayOption.Name;
                    // Stores a flasher code, not the function's display data. For example, "Quad
                    // Flash 75" with the alternate box ticked is saved as
                    // (byte)FresherData.qf75Alt.
                    subItem.Data = GetRelayFresherData(SelectedRelayOption.ParentID, RFAltRandomFlashChecked);
                    var result = FunctionConfiguration.Instance.SaveFunction(parentFunction, subItem, (int)TabTypes.ExternalRelay, 0, true);
                    if (!result)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();                        
                        ActivateFlashChecked = false;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Log(ex);
            }       
        }

        /// <summary>
        /// Blanks the stored steps for parentTitle and prunes the matching tree nodes. Normally
        /// steps are matched by the session's button state; on a button panel they are matched by
        /// the id of the step selected in the PA640 view model. With isFlasher, a step or node
        /// matches when its title is contained in parentTitle, which catches both the plain and the
        /// alternate flasher titles. Otherwise the title must match exactly.
        /// </summary>
        private void RemoveExistingItems(string parentTitle, bool isFlasher = false)
        {
            MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;            
            PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;

            List<CommonModel> commonModel = new List<CommonModel>();
            var selectedStepId = 0;
            var selectedTitle = string.Empty;
            // On a button panel, steps belong to the selected PA640 step rather than to a button
            // state, so the filter uses Id instead of ButtonState.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != (SirenPropertyType_t)SirenType.ButtonPanel)
            {
                if (isFlasher)
                {
                    // Note the direction: the step title is searched for inside parentTitle. The
                    // button-panel branch below checks the same way.
                    commonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ExternalRelay
                     && x.ButtonState == Session.ButtonStatus && !string.IsNullOrEmpty(x.ParentTitle) && parentTitle.Contains(x.ParentTitle)).ToList();
                }
                else
                {
                    commonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ExternalRelay
                   && x.ButtonState == Session.ButtonStatus && x.ParentTitle == parentTitle).ToList();
                }
            }
            else
            {
                // The selected step's title also names its tree node on a button panel, so it is
                // kept for the tree pruning below.
                selectedStepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                selectedTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                if (isFlasher)
                {
                    commonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ExternalRelay
                     && x.Id == selectedStepId && !String.IsNullOrEmpty(x.ParentTitle) && parentTitle.Contains(x.ParentTitle)).ToList();
                }
                else
                {
                    commonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ExternalRelay
                   && x.Id == selectedStepId && x.ParentTitle == parentTitle).ToList();
                }
            }
            if (commonModel != null && commonModel.Any())
            {
                foreach (var val in commonModel)
                {
                    // Each matched step is replaced in place by an empty one that keeps Id, Step
                    // and ButtonState, with its data, MID and PID set to 0. The list length and
                    // positions stay the same, so other steps keep their indexes.
                    int removeFuncIndex = mainVM.ButtonConfig.FunctionStepList.IndexOf(val);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(removeFuncIndex);
                    mainVM.ButtonConfig.FunctionStepList.Insert(removeFuncIndex, new CommonModel() { Id = val.Id, Step = val.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = val.ButtonState });
                }
            }
            // The state node in the tree is named after the button status, or after the selected
            // step's title on a button panel.
            string stateName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == (SirenPropertyType_t)SirenType.ButtonPanel)
            {
                stateName = selectedTitle;
            }

            // Copied to a list first, because empty state nodes are removed from the same Children
            // collection inside the loop.
            List<TreeItems> statesChildren = configTreeVM.TreeItemsList[CBExternal_Relay].Children.Where(x => x.Name == stateName).ToList();
            foreach (var stateItem in statesChildren)
            {
                if (isFlasher)
                {
                    List<TreeItems> itemsToRemove = stateItem.Children.Where(x => !string.IsNullOrEmpty(x.Name) && parentTitle.Contains(x.Name)).ToList();
                    foreach (var item in itemsToRemove)
                    {
                        stateItem.Children.Remove(item);
                    }
                }
                else
                {
                    List<TreeItems> itemsToRemove = stateItem.Children.Where(x => x.Name == parentTitle).ToList();
                    foreach (var item in itemsToRemove)
                    {
                        stateItem.Children.Remove(item);
                    }
                }
                // A state node with no relay or flasher children left is removed as well, so an
                // empty state does not stay in the tree.
                if (stateItem.Children.Count == 0)
                {
                    configTreeVM.TreeItemsList[CBExternal_Relay].Children.Remove(stateItem);
                }
            }
        }

        /// <summary>
        /// Loads one saved step back into the UI. A ParentTitle of "Relay 1".."Relay 4" checks that
        /// relay and looks up its pattern by data. The flasher title, plain or alternate, restores
        /// the flasher and reverses the FresherData mapping.
        /// </summary>
        public void BindRelayFunctions(CommonModel item)
        {
            if (!string.IsNullOrEmpty(item.Title))
            {
                // Set first so that the selection setters below replace any existing step for this
                // relay instead of writing a second one.
                IsRemoveExistingItemExecute = true;

                var parentItem = RelayOptionList.Where(x => x.Name == item.ParentTitle).FirstOrDefault();
                if (parentItem != null)
                {
                    // The relay's pattern is recovered by its Data value. If no pattern has that
                    // Data, the selection becomes null and the save that follows writes no step
                    // for that relay.
                    var subItem = PatternOptions.Where(x => x.Data == item.FunctData).FirstOrDefault();
                    switch (parentItem.Name)
                    {
                        case "Relay 1":
                            Relay_1_Checked = true;
                            SelectedRelay1PatternOption = subItem;
                            break;

                        case "Relay 2":
                            Relay_2_Checked = true;
                            SelectedRelay2PatternOption = subItem;
                            break;

                        case "Relay 3":
                            Relay_3_Checked = true;
                            SelectedRelay3PatternOption = subItem;
                            break;

                        case "Relay 4":
                            Relay_4_Checked = true;
                            SelectedRelay4PatternOption = subItem;
                            break;


                    }
                    return;
                }
                else if (item.ParentTitle?.Replace(" Alternate", "") == parent.Replace(" Alternate", ""))
                {
                    // The flasher title is taken as saved, plain or alternate, so the save below
                    // replaces this step under its own title.
                    parent = item.ParentTitle;
                    // The flasher must be checked before SelectedRelayOption is set below. The
                    // setter's save only writes the flasher step while ActivateFlashChecked is
                    // true.
                    RelayFunctionsEnabled = true;
                    ActivateFlashChecked = RFAltRandomFlashChecked = true;
                    int funcData = 0;

                    // Reverses GetRelayFresherData: each stored byte gives back the function's
                    // ParentID and whether the alternate variant was used. For example, a stored
                    // qf75Alt gives funcData 2 and ticks the alternate box, so the save that
                    // follows stores qf75Alt again.
                    switch (item.FunctData)
                    {
                        // A stored 0 maps to function 0, "OFF", with the alternate box ticked.
                        case 0:
                            funcData = 0;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.fpf75:
                            funcData = 1;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.fpf75Alt:
                            funcData = 1;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.qf75:
                            funcData = 2;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.qf75Alt:
                            funcData = 2;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.df150:
                            funcData = 3;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.df150Alt:
                            funcData = 3;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.af:
                            funcData = 4;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.afAlt:
                            funcData = 4;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.hf:
                            funcData = 5;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.hfAlt:
                            funcData = 5;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.spf70:
                            funcData = 6;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.spf70Alt:
                            funcData = 6;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.pf75:
                            funcData = 7;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.pf75Alt:
                            funcData = 7;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.pf90:
                            funcData = 8;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.pf90Alt:
                            funcData = 8;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.pf120:
                            funcData = 9;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.pf120Alt:
                            funcData = 9;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.pf200:
                            funcData = 10;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.pf200Alt:
                            funcData = 10;
                            RFAltRandomFlashChecked = true;
                            break;

                        case (byte)FresherData.pf300:
                            funcData = 11;
                            RFAltRandomFlashChecked = false;
                            break;

                        case (byte)FresherData.pf300Alt:
                            funcData = 11;
                            RFAltRandomFlashChecked = true;
                            break;

                        // A byte that matches no known code falls back to function 1 with the
                        // alternate box cleared.
                        default:
                            funcData = 1;
                            RFAltRandomFlashChecked = false;
                            break;
                    }
                    // Selecting the function through the setter saves the flasher step again under
                    // the title taken from the saved step.
                    var subItem = RelayFunctionList.Where(x => x.ParentID == funcData).FirstOrDefault();
                    if(subItem != null)
                    {
                        SelectedRelayOption = subItem;
                        RelayFunctionsEnabled = true;
                    }                    
                }
            }
        }

        /// <summary>
        /// BindExistingItem
        /// </summary>
        public void BindExistingItem()
        {
            // Clears the tab first, then replays every stored external-relay step in Id order.
            // Steps for the current button state are loaded into the UI through
            // BindRelayFunctions. Steps for other states are passed, with their title, step and
            // parent title, to MainViewModel.FunctArrayIndex together with this tab's tree index.
            ResetExternalRelayLists();
            // functionSteps is a separate list. The saves triggered by BindRelayFunctions replace
            // entries in FunctionStepList without disturbing this loop.
            var functionSteps = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ExternalRelay).OrderBy(x => x.Id).ToList();
            foreach (CommonModel function in functionSteps.ToList())
            {
                if (!string.IsNullOrEmpty(function.ParentTitle) && function.ButtonState == Session.ButtonStatus)
                {
                    BindRelayFunctions(function);
                }
                else if (!string.IsNullOrEmpty(function.Title) && !string.IsNullOrEmpty(function.ParentTitle) && function.ButtonState != Session.ButtonStatus)
                {                    
                    ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(CBExternal_Relay, function.Title, "", -1, function.Step, function.ParentTitle);
                }
            }
        }

        public void ResetExternalRelayLists()
        {            
            // Drops every state node of this tab's tree item. BindExistingItem then rebuilds them
            // from the stored steps.
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBExternal_Relay].Children.Clear();
            // The checks are cleared before the selections are set to null. That way the saves
            // those null assignments trigger find no checked relay or active flasher to write.
            RFAltRandomFlashChecked = Relay_1_Checked = Relay_2_Checked = Relay_3_Checked = Relay_4_Checked = ActivateFlashChecked = RelayFunctionsEnabled = false;
            // Cleared so that the saves caused by the null selections below do not blank steps
            // that BindExistingItem is about to load.
            IsRemoveExistingItemExecute = false;
            SelectedRelayOption = null;
            SelectedRelay1PatternOption = SelectedRelay2PatternOption = SelectedRelay3PatternOption = SelectedRelay4PatternOption = null;
            // The lists are rebuilt as new instances, so any selection left over still refers to
            // the old entries.
            AddRelayOptions();
            AddRelayFunctions();
            BindPatternOptions();
        }

        /// <summary>
        /// Four relays share the external relay MID and each has its own PID. Their names are the
        /// keys that saves, removals and binding all compare against.
        /// </summary>
        private void AddRelayOptions()
        {
            RelayOptionList = new List<SubItems>();
            RelayOptionList.Add(new SubItems() { Name = "Relay 1", ParentID = 1, PID = Constants.External_Relay1_PID, MID = Constants.External_RelayMID });
            RelayOptionList.Add(new SubItems() { Name = "Relay 2", ParentID = 2, PID = Constants.External_Relay2_PID, MID = Constants.External_RelayMID });
            RelayOptionList.Add(new SubItems() { Name = "Relay 3", ParentID = 3, PID = Constants.External_Relay3_PID, MID = Constants.External_RelayMID });
            RelayOptionList.Add(new SubItems() { Name = "Relay 4", ParentID = 4, PID = Constants.External_Relay4_PID, MID = Constants.External_RelayMID });
        }

        /// <summary>
        /// Two patterns. The first, "OFF", is the default chosen when a relay is checked, and Data
        /// is what a relay step stores and how it is found again.
        /// </summary>
        private void BindPatternOptions()
        {
            PatternOptions = new ObservableCollection<SubItems>();
            PatternOptions.Add(new SubItems() { Name = "OFF", Data = Constants.External_Relay_OFF_DAT, MID = Constants.External_RelayMID });
            PatternOptions.Add(new SubItems() { Name = "Steady ON", Data = Constants.External_Relay_ON_DAT, MID = Constants.External_RelayMID });            
        }

        /// <summary>
        /// ParentID runs 0 to 11 in list order and is the code used by GetRelayFresherData. Adding,
        /// removing or reordering entries must be matched in that switch and in BindRelayFunctions.
        /// The first entry, "OFF", is the default the flasher picks when it is turned on.
        /// </summary>
        private void AddRelayFunctions()
        {
            RelayFunctionList = new ObservableCollection<SubItems>();
            RelayFunctionList.Add(new SubItems() { Name = "OFF", ParentID = 0, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Fed Pulse 75", ParentID = 1, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Quad Flash 75", ParentID = 2, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Double Flash 150", ParentID = 3, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Action Flash", ParentID = 4, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Variable Flash", ParentID = 5, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Steady Pulse 75", ParentID = 6, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Flashing (75 FPM)", ParentID = 7, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Flashing (90 FPM)", ParentID = 8, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Flashing (120 FPM)", ParentID = 9, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Flashing (200 FPM)", ParentID = 10, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });
            RelayFunctionList.Add(new SubItems() { Name = "Flashing (300 FPM)", ParentID = 11, PID = Constants.External_Relay_Flasher_PID, MID = Constants.External_RelayMID });            
        }

        #endregion // Methods
    }
}
