/*
 * Edits the siren settings stored under main function 1 for the current step. These are a tone
 * play mode with one or two tone files, a phase, a repeat delay on/off and a force play timer. The
 * constructor loads the option lists from SirenFunctionTask and then rebuilds the checkboxes and
 * indexes by parsing the ParentTitle text of matching entries in
 * mainVM.ButtonConfig.FunctionStepList. Save clears the stored main function 1 siren entries and
 * writes each section that is set through FunctionConfiguration.Instance.SaveFunction. Each write
 * pairs a SirenFunctions named "<mode> <channel>" with a SubItems whose PID is picked from the
 * checkboxes. The current step is the selected PA640 step when the button type is PA640_TYPE,
 * otherwise Session.ButtonStatus, and every method repeats that choice.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Common;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using static RENRELIO.Business.Enums;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RENRELIO.ViewModel.PopupViewModel
{
    /// <summary>
    /// Several setters below run follow-up methods that recompute ShowToneSelection2 or
    /// TonePhaseSelectionEnabled, so state should be changed through the properties rather than the
    /// backing fields.
    /// </summary>
    public class TonesPopupViewModel : PopupBaseViewModel
    {
        #region "Variables"
        bool _channel1Checked = false;
        bool _channel2Checked = false;
        bool _phaseChannel1Checked = false;
        bool _phasechannel2Checked = false;
        bool _repeatChannel1Checked = false;
        bool _repeatChannel2Checked = false;
        /// <summary>
        /// Tri-state: null means no repeat delay choice is made, and SaveCommandExecute then skips
        /// that section entirely.
        /// </summary>
        bool? _isRepeatDelayON = null;
        
        /// <summary>
        /// These field initializers run before the constructor body, so BindData and
        /// BindExistingItem can already read the main, PA640 and tree view models.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;
        ConfigTreeViewModel configVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        /// <summary>
        /// All three lists start empty, so BindData always loads them from SirenFunctionTask when
        /// the popup is constructed.
        /// </summary>
        List<ToneSelection> _toneSelections = new List<ToneSelection>();
        List<TonePlay> _tonePlays = new List<TonePlay>();
        List<ToneModifiersPhase> _toneModifiersPhaseList = new List<ToneModifiersPhase>();
        /// <summary>
        /// -1 means nothing picked. SelectedTonePlayIndex indexes TonePlays, and the two file
        /// indexes index ToneSelections and are saved as the entry's ParentID, which
        /// BindSirenFunctionStepItem reads back as ParentId.
        /// </summary>
        int _selectedTonePlayIndex = -1;
        int _selectedToneFileIndex = -1;
        int _selectedToneFileIndex2 = -1;
        /// <summary>
        /// Collapsed unless both tone channels are checked, as HideShowToneSelection decides.
        /// </summary>
        Visibility _showToneSelection2 = Visibility.Collapsed;
        int _selectedTonePhaseIndex = -1;
        /// <summary>
        /// Holds ten times the number stored in the entry's Title, and -1 means no timer is set.
        /// Any value of 0 or more is saved.
        /// </summary>
        double _forcePlayTimerValue = -1;
        ICommand _channelCheckedCommand;
        #endregion

        #region "Properties"
        public List<ToneSelection> ToneSelections
        {
            get { return _toneSelections; }
            set
            {
                _toneSelections = value;
                RaisePropertyChanged("ToneSelections");
            }
        }

        public List<TonePlay> TonePlays
        {
            get { return _tonePlays; }
            set
            {
                _tonePlays = value;
                RaisePropertyChanged("TonePlays");
            }
        }

        public List<ToneModifiersPhase> ToneModifiersPhaseList
        {
            get { return _toneModifiersPhaseList; }
            set
            {
                _toneModifiersPhaseList = value;
                RaisePropertyChanged("ToneModifiersPhaseList");
            }
        }

        public bool Channel1Checked
        {
            get { return _channel1Checked; }
            set
            {
                _channel1Checked = value;
                RaisePropertyChanged("Channel1Checked");
                // Re-evaluated on every change so the second tone selector appears only while both
                // channel boxes are checked.
                HideShowToneSelection();
            }
        }

        public bool Channel2Checked
        {
            get { return _channel2Checked; }
            set
            {
                _channel2Checked = value;
                RaisePropertyChanged("Channel2Checked");
                HideShowToneSelection();
            }
        }

        public bool PhaseChannel1Checked
        {
            get { return _phaseChannel1Checked; }
            set
            {
                _phaseChannel1Checked = value;
                RaisePropertyChanged("PhaseChannel1Checked");
                // Any change to a phase checkbox recomputes TonePhaseSelectionEnabled.
                ResetTonePhaseSelectionEnabledIcon();
            }
        }

        public bool PhaseChannel2Checked
        {
            get { return _phasechannel2Checked; }
            set
            {
                _phasechannel2Checked = value;
                RaisePropertyChanged("PhaseChannel2Checked");
                ResetTonePhaseSelectionEnabledIcon();
            }
        }

        

        public bool RepeatChannel1Checked
        {
            get { return _repeatChannel1Checked; }
            set
            {
                _repeatChannel1Checked = value;
                RaisePropertyChanged("RepeatChannel1Checked");
            }
        }

        public bool RepeatChannel2Checked
        {
            get { return _repeatChannel2Checked; }
            set
            {
                _repeatChannel2Checked = value;
                RaisePropertyChanged("RepeatChannel2Checked");
            }
        }

        public int SelectedTonePlayIndex
        {
            get { return _selectedTonePlayIndex; }
            set
            {
                _selectedTonePlayIndex = value;
                RaisePropertyChanged("SelectedTonePlayIndex");
            }
        }

        public int SelectedToneFileIndex
        {
            get { return _selectedToneFileIndex; }
            set
            {
                _selectedToneFileIndex = value;
                RaisePropertyChanged("SelectedToneFileIndex");
            }
        }

        public int SelectedToneFileIndex2
        {
            get { return _selectedToneFileIndex2; }
            set
            {
                _selectedToneFileIndex2 = value;
                RaisePropertyChanged("SelectedToneFileIndex2");
            }
        }

        public Visibility ShowToneSelection2
        {
            get { return _showToneSelection2; }
            set
            {
                _showToneSelection2 = value;
                RaisePropertyChanged("ShowToneSelection2");
            }
        }

        public int SelectedTonePhaseIndex
        {
            get { return _selectedTonePhaseIndex; }
            set
            {
                _selectedTonePhaseIndex = value;
                RaisePropertyChanged("SelectedTonePhaseIndex");
                ResetTonePhaseSelectionEnabledIcon();
            }
        }

        public double ForcePlayTimerValue
        {
            get { return _forcePlayTimerValue; }
            set
            {
                _forcePlayTimerValue = value;
                RaisePropertyChanged("ForcePlayTimerValue");                
            }
        }

        /// <summary>
        /// Behaves as a toggle between two exclusive options that can also be left unselected.
        /// </summary>
        public bool? IsRepeatDelayON
        {
            get { return _isRepeatDelayON; }
            set
            {
                // Setting the current value again clears it to null, so picking the selected
                // option a second time deselects it. For example, true then true gives null, while
                // true then false gives false.
                if (value == _isRepeatDelayON)
                {
                    _isRepeatDelayON = null;
                    RaisePropertyChanged("IsRepeatDelayON");
                }
                else
                {
                    _isRepeatDelayON = value;
                    RaisePropertyChanged("IsRepeatDelayON");
                }
            }
        }

        /// <summary>
        /// Backing storage for TonePhaseSelectionEnabled, which ResetTonePhaseSelectionEnabledIcon
        /// keeps in step with the phase inputs.
        /// </summary>
        public bool _tonePhaseSelectionEnabled { get; set; }
        public bool TonePhaseSelectionEnabled
        {
            get { return _tonePhaseSelectionEnabled; }
            set
            {
                _tonePhaseSelectionEnabled = value;
                RaisePropertyChanged("TonePhaseSelectionEnabled");
            }
        }

        public ICommand ChannelCheckedCommand
        {
            get
            {
                // Built once on first access and reused. The handler routes a checkbox click to
                // the matching channel property, and Convert.ToBoolean turns an unset (null)
                // IsChecked into false.
                if (_channelCheckedCommand == null)
                    _channelCheckedCommand = new RelayCommand<object>((obj) =>
                            {                                
                                CheckBox chkBox = obj as CheckBox;
                                if (chkBox != null)
                                {
                                    // The checkbox Content text must be exactly "Channel 1" or
                                    // "Channel 2"; any other content is ignored.
                                    switch (chkBox.Content.ToString())
                                    {
                                        case "Channel 1": Channel1Checked = Convert.ToBoolean(chkBox.IsChecked); break;
                                        case "Channel 2": Channel2Checked = Convert.ToBoolean(chkBox.IsChecked); break;
                                    }
                                }
                            }, false);

                return _channelCheckedCommand;
            }
        }

        RelayCommand<object> _tonePhaseDeleteBtnClickCommand;
        public RelayCommand<object> TonePhaseDeleteBtnClickCommand
        {
            get
            {
                // Built lazily like ChannelCheckedCommand, and the command argument is passed
                // through unused.
                if (_tonePhaseDeleteBtnClickCommand == null)
                    _tonePhaseDeleteBtnClickCommand = new RelayCommand<object>((obj) => { TonePhaseDeleteBtnClickEvent(obj); }, false);

                return _tonePhaseDeleteBtnClickCommand;
            }
        }            
        #endregion

        #region "TonePhase delete button click event"
        /// <summary>
        /// The phase settings are reset, the "Phase" node under this step is removed from the Siren
        /// tree (the item with the Siren TabId), and the stored phase entry is swapped for a zeroed
        /// placeholder that keeps Id, Step and ButtonState.
        /// </summary>
        private void TonePhaseDeleteBtnClickEvent(object parameter)
        {
            // Each of the three setters after this one re-runs ResetTonePhaseSelectionEnabledIcon,
            // so the flag stays false only once the index is -1 and both phase boxes are cleared.
            TonePhaseSelectionEnabled = false;
            SelectedTonePhaseIndex = -1;
            PhaseChannel1Checked = false;
            PhaseChannel2Checked = false;

            int stepId=0;
            string stepTitle = string.Empty;
            // The node with the Siren TabId is the Siren branch of the configuration tree. Its
            // children are named after step titles.
            int siren_idx = configVM.TreeItemsList.IndexOf(configVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Siren).FirstOrDefault());
            // The step node is looked up by title: the Session.ButtonStatus text for non-PA640
            // buttons, or the selected PA640 step's Title.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640_TYPE)
            {
                stepTitle = Convert.ToString(Session.ButtonStatus);
            }
            else
            {
                stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }

            // The step child is matched by exact name equality with stepTitle, and the phase node
            // is matched only by "Phase" appearing in its name.
            TreeItems stepNode = configVM.TreeItemsList[siren_idx].Children.Where(x => x.Name == stepTitle).FirstOrDefault();
            if (stepNode != null)
            {
                stepNode.Children.Remove(stepNode.Children.Where(x => x.Name != null && x.Name.Contains("Phase")).FirstOrDefault());
            }

            CommonModel item = new CommonModel();
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640_TYPE)
            {
                // Non-PA640 entries are matched by ButtonState against Session.ButtonStatus, while
                // PA640 entries are matched by Id against the selected step's Id.
                item = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Siren && x.CommonMainFunctionId == 1 && x.ParentTitle.Contains("Phase") && x.ButtonState == Session.ButtonStatus).FirstOrDefault();
            }
            else
            {
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                item = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Siren && x.CommonMainFunctionId == 1 && x.ParentTitle.Contains("Phase") && x.Id == stepId).FirstOrDefault();
            }
            if (item != null)
            {
                // The placeholder is appended at the end of FunctionStepList, so the entry's
                // position in the list changes.
                mainVM.ButtonConfig.FunctionStepList.Remove(item);
                mainVM.ButtonConfig.FunctionStepList.Add(
                     new CommonModel()
                     {
                         Id = item.Id,
                         Step = item.Step,
                         FunctData = 0,
                         FunctMID = 0,
                         FunctPID = 0,
                         ButtonState = item.ButtonState
                     }
                     );
            }
        }
        #endregion

        #region "Constructor"
        public TonesPopupViewModel()
        {
            // BindData must run first so the option lists exist before the stored indexes are
            // applied to them.
            BindData();            
            BindExistingItem();
        }
        #endregion

        #region "Method"
        #region "Data Binding"
        private void BindData()
        {                                    
            // `new List<T>(...)` never yields null, so after this call the list is either filled
            // or the constructor has thrown.
            if (ToneSelections == null || ToneSelections.Any() == false)
            {
                ToneSelections = new List<ToneSelection>(LazyInstance<SirenFunctionTask>.Instance.GetToneSelectionList());
                if (ToneSelections == null)
                {
                    ToneSelections = new List<ToneSelection>();
                }
            }
            if (TonePlays == null || TonePlays.Any() == false)
            {
                TonePlays = new List<TonePlay>(LazyInstance<SirenFunctionTask>.Instance.GetTonePlayList());
                if (TonePlays == null)
                {
                    TonePlays = new List<TonePlay>();
                }
            }
            if (ToneModifiersPhaseList == null || ToneModifiersPhaseList.Any() == false)
            {
                ToneModifiersPhaseList = new List<ToneModifiersPhase>(LazyInstance<SirenFunctionTask>.Instance.GetToneModifiersPhaseList());
                if (ToneModifiersPhaseList == null)
                {
                    ToneModifiersPhaseList = new List<ToneModifiersPhase>();
                }
            }            
        }

        private void BindExistingItem()
        {
            // Only siren entries with CommonMainFunctionId 1 are read, and each one for the
            // current step is applied in list order. A later entry for the same section overwrites
            // the values set by an earlier one.
            foreach (CommonModel item in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Siren && x.CommonMainFunctionId == 1))
            {
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640_TYPE)
                {
                    // For PA640 buttons the entry Id is compared with the selected step's Id;
                    // otherwise it is compared with Session.ButtonStatus cast to int.
                    if (item.Id == pa640VM.StepList[pa640VM.SelectedStepIndex].Id)
                    {
                        BindSirenFunctionStepItem(item);
                    }
                }
                else
                {
                    if (item.Id == (int)Session.ButtonStatus)
                    {
                        BindSirenFunctionStepItem(item);
                    }
                }
            }
            // A lone "Channel 2" or "All Channel" tone entry is read into the second selector
            // above, but Save takes a lone tone from the first, so it is moved there.
            if (SelectedToneFileIndex < 0 && SelectedToneFileIndex2 > -1)
            {
                // For example, a stored "Continuous Channel 2" with ParentId 4 leaves
                // SelectedToneFileIndex -1 and SelectedToneFileIndex2 4, and after this move they
                // are 4 and -1.
                SelectedToneFileIndex = SelectedToneFileIndex2;
                SelectedToneFileIndex2 = -1;
            }
        }

        private void BindSirenFunctionStepItem(CommonModel item)
        {
            // Each branch strips the mode word and trims to get the channel text. For example,
            // "Coast Channel 2" becomes "Channel 2", which checks Channel2Checked, sets
            // SelectedToneFileIndex2 to ParentId and sets SelectedTonePlayIndex to 1.
            if (item.ParentTitle.Contains("Continuous"))
            {
                BindToneSelectionChannel(item.ParentTitle.Replace("Continuous", " ").Trim());
                // Any title without "channel 1" goes to the second tone selector, and that
                // includes "All Channel" titles; BindExistingItem moves a lone one back to the
                // first selector.
                if (item.ParentTitle.ToLower().Contains("channel 1"))
                {
                    SelectedToneFileIndex = item.ParentId;
                }
                else
                {
                    SelectedToneFileIndex2 = item.ParentId;
                }
                // The play indexes 0 to 3 are positions in TonePlays, while Save maps back through
                // TonePlays[index].Name. The loaded list must therefore hold Continuous, Coast,
                // One shot and Peak Hold in that order for the round trip to match.
                SelectedTonePlayIndex = 0;
            }
            else if (item.ParentTitle.Contains("Coast"))
            {
                // Mode words are matched case-sensitively, while the channel test below lowercases
                // the title first.
                BindToneSelectionChannel(item.ParentTitle.Replace("Coast", " ").Trim());
                if (item.ParentTitle.ToLower().Contains("channel 1"))
                {
                    SelectedToneFileIndex = item.ParentId;
                }
                else
                {
                    SelectedToneFileIndex2 = item.ParentId;
                }
                SelectedTonePlayIndex = 1;
            }
            else if (item.ParentTitle.Contains("One shot"))
            {
                BindToneSelectionChannel(item.ParentTitle.Replace("One shot", " ").Trim());
                if (item.ParentTitle.ToLower().Contains("channel 1"))
                {
                    SelectedToneFileIndex = item.ParentId;
                }
                else
                {
                    SelectedToneFileIndex2 = item.ParentId;
                }
                SelectedTonePlayIndex = 2;
            }
            else if (item.ParentTitle.Contains("Peak Hold"))
            {
                BindToneSelectionChannel(item.ParentTitle.Replace("Peak Hold", " ").Trim());
                if (item.ParentTitle.ToLower().Contains("channel 1"))
                {
                    SelectedToneFileIndex = item.ParentId;
                }
                else
                {
                    SelectedToneFileIndex2 = item.ParentId;
                }
                SelectedTonePlayIndex = 3;
            }
            else if (item.ParentTitle.Contains("Phase"))
            {
                BindTonePhaseChannel(item.ParentTitle.Replace("Phase", " ").Trim());
                // ParentId is the phase option index written as ParentID by TonePhaseSave, so the
                // same option is reselected.
                SelectedTonePhaseIndex = item.ParentId;
            }
            else if (item.ParentTitle.Contains("Repeat Delay"))
            {
                BindToneRepeatDelayChannel(item.ParentTitle.Replace("Repeat Delay", " ").Trim());
                // A Title of "ON" gives true and any other Title gives false. Because the setter
                // toggles, applying the same value twice would leave null.
                IsRepeatDelayON = item.Title == "ON" ? true : false;
            }
            else if (item.ParentTitle.Contains("Force Play Timer"))
            {                
                ForcePlayTimerValue = Convert.ToDouble(item.Title) * 10;
            }
        }

        private void BindToneSelectionChannel(string title)
        {
            // Any channel text other than these three leaves both tone checkboxes as they were.
            switch (title)
            {
                case "Channel 1":
                    Channel1Checked = true;
                    break;
                case "Channel 2":
                    Channel2Checked = true;
                    break;
                // Both setters run HideShowToneSelection, and after the second one runs the second
                // selector is Visible.
                case "All Channel":
                    Channel2Checked = true;
                    Channel1Checked = true;
                    break;
            }
        }

        private void BindTonePhaseChannel(string title)
        {
            switch (title)
            {
                case "Channel 1":
                    PhaseChannel1Checked = true;
                    break;
                case "Channel 2":
                    PhaseChannel2Checked = true;
                    break;
                case "All Channel":
                    PhaseChannel1Checked = true;
                    PhaseChannel2Checked = true;
                    break;
            }
        }        

        private void BindToneRepeatDelayChannel(string title)
        {
            switch (title)
            {
                case "Channel 1":
                    RepeatChannel1Checked = true;
                    break;
                case "Channel 2":
                    RepeatChannel2Checked = true;
                    break;
                case "All Channel":
                    RepeatChannel1Checked = true;
                    RepeatChannel2Checked = true;
                    break;
            }
        }

        #endregion

        #region "Save Tone Selection"
        /// <summary>
        /// Returns false without saving when toneFileIndex is -1. Otherwise SelectedTonePlayIndex
        /// must be a valid index into TonePlays and toneFileIndex a valid index into
        /// ToneSelections.
        /// </summary>
        public bool ToneSelectionSave(string title, int toneFileIndex)
        {
            bool isSaved = false;

            SirenFunctions objSirenFunction = new SirenFunctions();
            if (toneFileIndex > -1)
            {
                // For example, play mode "Coast" with title "Channel 2" gives the name "Coast
                // Channel 2", the same form BindSirenFunctionStepItem parses back.
                objSirenFunction.Name = TonePlays[SelectedTonePlayIndex].Name + " " + title;
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640_TYPE)
                {
                    objSirenFunction.Id = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                }
                else
                {
                    objSirenFunction.Id = Convert.ToInt32(Session.ButtonStatus);
                }

                SubItems objItem = new SubItems();
                // The PID depends only on the channel checkboxes and the play mode name, not on
                // the title passed in.
                objItem = GetSirenFunctionPID(objItem);
                objItem.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
                objItem.ParentID = toneFileIndex;
                objItem.Name = ToneSelections[toneFileIndex].Name;
                objItem.Data = ToneSelections[toneFileIndex].Dat;

                #region "Selected Tone files List"
                // Records the Id of each tone file chosen in Session.SelectedToneFiles without
                // duplicates. The option at index 0 is never recorded, whether the list is new or
                // existing.
                if (Session.SelectedToneFiles == null)
                {
                    Session.SelectedToneFiles = new List<int>();
                    if (toneFileIndex != 0)
                    {
                        Session.SelectedToneFiles.Add(ToneSelections[toneFileIndex].Id);
                    }
                }
                else
                {
                    if (Session.SelectedToneFiles.Any(x => x == ToneSelections[toneFileIndex].Id) == false && toneFileIndex != 0)
                    {
                        Session.SelectedToneFiles.Add(ToneSelections[toneFileIndex].Id);
                    }
                }
                #endregion


                // Uses main function 1 under the Siren tab, the same values that
                // SaveCommandExecute's clear call and BindExistingItem's filter use.
                isSaved = FunctionConfiguration.Instance.SaveFunction(objSirenFunction, objItem, (int)TabTypes.Siren, 1);
            }

            return isSaved;
        }
        #endregion

        #region "Save Tone Phase"
        /// <summary>
        /// SaveCommandExecute calls this only when SelectedTonePhaseIndex is above -1, so the index
        /// is safe to use in ToneModifiersPhaseList.
        /// </summary>
        public bool TonePhaseSave(string title)
        {
            SirenFunctions objSirenFunction = new SirenFunctions();
            objSirenFunction.Name = "Phase " + title;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640_TYPE)
            {
                objSirenFunction.Id = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
            }
            else
            {
                objSirenFunction.Id = Convert.ToInt32(Session.ButtonStatus);
            }

            SubItems objItem = new SubItems();
            // The trimmed name must exactly match one of the "Phase ..." cases in
            // GetSirenFunctionPID(string), or the PID comes back as 0.
            objItem.PID = GetSirenFunctionPID(objSirenFunction.Name.Trim());
            objItem.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
            objItem.ParentID = SelectedTonePhaseIndex;
            // The saved display name is the option's Value as text, and ParentID keeps the option
            // index so it can be reselected when the popup is reopened.
            objItem.Name = Convert.ToString(ToneModifiersPhaseList[SelectedTonePhaseIndex].Value);
            objItem.Data = ToneModifiersPhaseList[SelectedTonePhaseIndex].Dat;

            return FunctionConfiguration.Instance.SaveFunction(objSirenFunction, objItem, (int)TabTypes.Siren, 1);
        }
        #endregion

        #region "Repeat Delay Save"
        public bool ToneRepeatDelaySave(string title)
        {
            SirenFunctions objSirenFunction = new SirenFunctions();
            objSirenFunction.Name = "Repeat Delay " + title;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640_TYPE)
            {
                objSirenFunction.Id = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
            }
            else
            {
                objSirenFunction.Id = Convert.ToInt32(Session.ButtonStatus);
            }

            #region "Add Repeat Delay ON/OFF"
            // Both ON and OFF are attached as options under the same PID, and IsChecked marks
            // which one is currently chosen.
            objSirenFunction.Options.Add(new SubItems
            {
                Name = "ON",
                MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION,
                PID = 116,
                Data = 0x01,
                IsChecked = IsRepeatDelayON ?? false
            });

            objSirenFunction.Options.Add(new SubItems
            {
                Name = "OFF",
                MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION,
                PID = 116,
                Data = 0x00,
                IsChecked = !IsRepeatDelayON ?? false
            });
            #endregion

            SubItems objItem = new SubItems();
            objItem.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
            objItem.PID = GetSirenFunctionPID(objSirenFunction.Name);
            // SaveCommandExecute calls this only when IsRepeatDelayON is not null; a null value
            // here is written as OFF with data 0.
            if (IsRepeatDelayON != null)
            {
                objItem.Name = IsRepeatDelayON == true ? "ON" : "OFF";
                objItem.Data = IsRepeatDelayON == true ? (byte)1 : (byte)0;
            }
            else
            {
                objItem.Name = "OFF";
                objItem.Data = (byte)0;
            }
                        

            return FunctionConfiguration.Instance.SaveFunction(objSirenFunction, objItem, (int)TabTypes.Siren, 1);
        }
        #endregion

        #region "Force play timer value"
        /// <summary>
        /// The stored value is ForcePlayTimerValue divided by 10, in both the name text and the
        /// data byte.
        /// </summary>
        public bool ToneForcePlayTimerSave()
        {
            SirenFunctions objSirenFunction = new SirenFunctions();
            objSirenFunction.Name = "Force Play Timer";
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640_TYPE)
            {
                objSirenFunction.Id = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
            }
            else
            {
                objSirenFunction.Id = Convert.ToInt32(Session.ButtonStatus);
            }

            SubItems objItem = new SubItems();
            objItem.MID = (byte)ModbusFunctions_t.MFT_SIREN_FUNCTION;
            objItem.PID = 201;
            // Convert rounds half to even, so 25 becomes "2" and 35 becomes "4". Convert.ToByte
            // throws OverflowException once the rounded result passes 255, for example with a
            // value of 2560.
            objItem.Name = Convert.ToInt32(ForcePlayTimerValue / 10).ToString();
            objItem.Data = Convert.ToByte(ForcePlayTimerValue / 10);

            // An earlier entry for the same step titled "Force Play Timer" is swapped for a zeroed
            // placeholder that keeps Step and ButtonState, before the new value is saved.
            CommonModel existingItem = mainVM.ButtonConfig.FunctionStepList.Where(x => x.ParentTitle == objSirenFunction.Name && x.Id == objSirenFunction.Id).FirstOrDefault();
            if (existingItem != null)
            {
                mainVM.ButtonConfig.FunctionStepList.Remove(existingItem);
                mainVM.ButtonConfig.FunctionStepList.Add(
                     new CommonModel()
                     {
                         Id = objSirenFunction.Id,
                         Step = existingItem.Step,
                         FunctData = 0,
                         FunctMID = 0,
                         FunctPID = 0,
                         ButtonState = existingItem.ButtonState
                     }
                     );
            }

            return FunctionConfiguration.Instance.SaveFunction(objSirenFunction, objItem, (int)TabTypes.Siren, 1);
        }
        #endregion

        #region "Popup Save & Cancel Button"
        /// <summary>
        /// Clearing runs before the checks below, except when a play mode is picked with no
        /// channel, so a Save that stops on another message box or a failed save has already
        /// cleared the main siren function 1 entries saved earlier. Each section below adds back
        /// only what is selected now.
        /// </summary>
        public override void SaveCommandExecute(object objItem)
        {            
            //Clear items which are not checked in UI.            
            if (SelectedTonePlayIndex < 0 || Channel1Checked || Channel2Checked)
            {
                // ClearTreeItemsByMainSirenFunctionId runs before any of the checks below.
                FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId(1, (int)TabTypes.Siren);
            }

            #region "Tone Selection Save"
            bool toneSelectionSave = false;
            // The tone section is saved only when a play mode is picked, and then at least one
            // channel must be checked.
            if (SelectedTonePlayIndex > -1)//-1 is default index
            {
                // Starts as "Channel 1" and is changed below only when the checkbox state calls
                // for a different title.
                string checkedChannel = "Channel 1";
                if (Channel1Checked == false && Channel2Checked == false)
                {
                    MessageBox.Show("Please select at least one channel for tone selection.", "Tone Selection Error", MessageBoxButton.OK);
                    // Returning here leaves the phase, repeat delay and timer sections unsaved as
                    // well.
                    return;
                }
                else
                {
                    // The title follows the checked boxes, as the stored PID does, because
                    // ToneSelectionSave gets it from GetSirenFunctionPID(SubItems).
                    if (Channel1Checked == false)
                    {
                        checkedChannel = "Channel 2";
                    }
                    else if (Channel2Checked == true && SelectedToneFileIndex2 < 0)
                    {
                        checkedChannel = "All Channel";
                    }
                    // For example, with both boxes checked, first file 2 and second file 5, this
                    // call saves "Channel 1" with file 2 and the block below saves "Channel 2"
                    // with file 5. With no second file, it saves one "All Channel" entry with file
                    // 2.
                    toneSelectionSave = ToneSelectionSave(checkedChannel, SelectedToneFileIndex);                    
                    if (toneSelectionSave == false)
                    {
                        // The first tone save also fails when SelectedToneFileIndex is -1, because
                        // ToneSelectionSave returns false for that index.
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        return;
                    }
                    else
                    {                        
                        // The second tone file is saved only with both channels checked and a
                        // second file picked.
                        if (Channel1Checked == true && Channel2Checked == true && SelectedToneFileIndex2 > -1)
                        {
                            checkedChannel = "Channel 2";
                            toneSelectionSave = ToneSelectionSave(checkedChannel, SelectedToneFileIndex2);
                            if (toneSelectionSave == false)
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                return;
                            }
                        }
                    }
                }
            }
            #endregion
                        
            #region "Tone Phase Save"
            bool phaseSave = false;
            // A phase option needs at least one phase channel; the checkbox pair maps to "Channel
            // 1", "Channel 2" or "All Channel".
            if (SelectedTonePhaseIndex > -1)
            {
                string checkedChannels = "";
                if (PhaseChannel1Checked == true && PhaseChannel2Checked == false)
                {
                    checkedChannels = "Channel 1";
                }
                else if (PhaseChannel2Checked == true && PhaseChannel1Checked == false)
                {
                    checkedChannels = "Channel 2";
                }
                else if (PhaseChannel1Checked == true && PhaseChannel2Checked == true)
                {
                    checkedChannels = "All Channel";
                }
                else
                {
                    MessageBox.Show("Please select at least one phase channel.", "Phase Error", MessageBoxButton.OK);
                    return;
                }

                phaseSave = TonePhaseSave(checkedChannels);

                if (phaseSave == false)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            #endregion            

            #region "Repeat delay save"
            bool toneRepeatDelaySave = false;
            // The repeat delay section is saved only when ON or OFF is chosen, and it needs at
            // least one repeat channel checked.
            if (IsRepeatDelayON != null)
            {
                string checkedChannels = "";
                if (this.RepeatChannel1Checked == true && this.RepeatChannel2Checked == false)
                {
                    checkedChannels = "Channel 1";
                }
                else if (this.RepeatChannel2Checked == true && this.RepeatChannel1Checked == false)
                {
                    checkedChannels = "Channel 2";
                }
                else if (this.RepeatChannel1Checked == true && this.RepeatChannel2Checked == true)
                {
                    checkedChannels = "All Channel";
                }
                else
                {
                    MessageBox.Show("Please select at least one repeat delay channel.", "Repeat Delay Error", MessageBoxButton.OK);
                    return;
                }

                toneRepeatDelaySave = ToneRepeatDelaySave(checkedChannels);

                if (toneRepeatDelaySave == false)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }
            #endregion

            #region "Force play timer save"
            bool toneForcePlayTimerSave = false;
            // -1 is the unset value, so a timer of 0 is still saved.
            if (ForcePlayTimerValue > -1)
            {
                toneForcePlayTimerSave = ToneForcePlayTimerSave();
                if (toneForcePlayTimerSave == false)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    return;
                }
            }

            #endregion

            // The popup closes only if at least one section saved. When nothing is selected, the
            // earlier entries have been cleared but the popup stays open.
            if (toneSelectionSave || phaseSave || toneRepeatDelaySave || toneForcePlayTimerSave)
            {
                LocalSettingManager.Instance.CloseSirenFunctionPopup();
                // After a successful save, the selected main siren's image in the PA640 siren view
                // is shown.
                ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = Visibility.Visible;
            }
        }

        public override void CancelCommandExecute()
        {
            // Closes without clearing or writing any stored entries.
            LocalSettingManager.Instance.CloseSirenFunctionPopup();
        }
        #endregion

        /// <summary>
        /// Maps the exact "Phase ..." and "Repeat Delay ..." titles to PIDs. Any other title,
        /// including one with extra spaces, returns 0.
        /// </summary>
        private byte GetSirenFunctionPID(string title)
        {
            byte itemPID = 0;
            switch (title)
            {                
                case "Phase Channel 1":
                    itemPID = 193;
                    break;
                case "Repeat Delay Channel 1":
                    itemPID = 199;
                    break;
                case "Phase Channel 2":
                    itemPID = 194;
                    break;
                case "Repeat Delay Channel 2":
                    itemPID = 200;
                    break;
                case "Phase All Channel":
                    itemPID = 192;
                    break;
                case "Repeat Delay All Channel":
                    itemPID = 198;
                    break;
            }
            return itemPID;
        }

        /// <summary>
        /// Sets the PID on the passed object from the channel checkboxes and the play mode name,
        /// and returns that same object. With no channel checked, or a play name outside the four
        /// cases, the PID is left as it was.
        /// </summary>
        private SubItems GetSirenFunctionPID(SubItems objItem)
        {
            if (Channel1Checked == true && Channel2Checked == false)
            {
                #region "Channel 1"
                switch (TonePlays[SelectedTonePlayIndex].Name)
                {
                    case "Continuous":
                        objItem.PID = 145;break;
                    case "Coast":
                        objItem.PID = 148;break;
                    case "One shot":
                            objItem.PID = 151;break;
                    case "Peak Hold":
                            objItem.PID = 154;break;
                }
                #endregion
            }
            else if (Channel2Checked == true && Channel1Checked == false)
            {
                #region "Channel 2"
                switch (TonePlays[SelectedTonePlayIndex].Name)
                {
                    case "Continuous":
                        objItem.PID = 146;break;
                    case "Coast":
                        objItem.PID = 149;break;
                    case "One shot":
                        objItem.PID = 152; break;
                    case "Peak Hold":
                        objItem.PID = 155;break;
                }
                #endregion
            }
            else if (Channel1Checked == true && Channel2Checked == true)
            {
                #region "Channel 1 & Channel 2"
                switch (TonePlays[SelectedTonePlayIndex].Name)
                {
                    case "Continuous":
                        objItem.PID = 144;break;
                    case "Coast":
                        objItem.PID = 147; break;
                    case "One shot":
                        objItem.PID = 150; break;
                    case "Peak Hold":
                        objItem.PID = 153;break;
                }
                #endregion
            }
            return objItem;
        }

        #region "Hide/Show 2nd Tone Selection"
        private void HideShowToneSelection()
        {
            // Only the checked pair shows the second tone selector; any other combination
            // collapses it.
            if (Channel1Checked == true && Channel2Checked == true)
            {
                ShowToneSelection2 = Visibility.Visible;
            }
            else
            {
                ShowToneSelection2 = Visibility.Collapsed;
            }
        }
        #endregion

        private void ResetTonePhaseSelectionEnabledIcon()
        {
            // The phase delete option is enabled while a phase is picked or either phase channel
            // is checked.
            TonePhaseSelectionEnabled = (SelectedTonePhaseIndex != -1 || PhaseChannel1Checked == true || PhaseChannel2Checked == true) ? true : false;
        }
        #endregion
    }
}
