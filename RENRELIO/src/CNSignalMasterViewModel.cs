/*
 * Backs the screen that sets front and rear signal-master options for the current button step.
 * Each side has an enable checkbox, ON/OFF radio options and a flash-pattern combo box. Each user
 * change is saved through FunctionConfiguration.Instance.SaveFunction under the SMOptions tab.
 * Clearing a change swaps the matching entries in mainVM.ButtonConfig.FunctionStepList for zeroed
 * placeholders at the same index, and prunes the matching nodes under the SMOptions node of the
 * config tree. The step comes from Session.ButtonStatus, or from the PA640 view model's selected
 * step for SG_Speaker_2. BindExistingItems rebuilds the screen from the saved list, using
 * IsLoadTime and IsCallSaveMethod so that the setters do not save or remove while values are
 * restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;

namespace RENRELIO
{
    public class CNSignalMasterViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// When false, assigning a flash-pattern selection only stores and notifies, with no save.
        /// BindSMOptionFunctions turns it off while it restores a saved pattern and turns it back
        /// on right after. The constructor starts it as true.
        /// </summary>
        bool _IsCallSaveMethod;
        public bool IsCallSaveMethod
        {
            get { return _IsCallSaveMethod; }
            set
            {
                _IsCallSaveMethod = value;
                RaisePropertyChanged("IsCallSaveMethod");
            }
        }

        FlashPatterns _selectedFlashPatternFrontSM;
        public FlashPatterns SelectedFlashPatternFrontSM
        {
            get { return _selectedFlashPatternFrontSM; }
            set
            {
                _selectedFlashPatternFrontSM = value;
                if (_selectedFlashPatternFrontSM != null)
                {
                    // Only a non-null pick made while saving is on gets written. Assigning null
                    // never saves or removes anything. If the save fails, the field goes back to
                    // null before the notification, so the front combo box shows no pattern.
                    if (IsCallSaveMethod)
                    {
                        // SaveFlashPattern picks MID and ParentID by comparing this title to the
                        // literal "Front SM", so the enum description must equal that text for the
                        // front settings to be applied.
                        if (!SaveFlashPattern(SMType.Front_SM.GetDescription(), _selectedFlashPatternFrontSM.Name, _selectedFlashPatternFrontSM.Data))
                            _selectedFlashPatternFrontSM = null;
                    }
                    
                }
                RaisePropertyChanged("SelectedFlashPatternFrontSM");
            }
        }

        FlashPatterns _selectedFlashPatternRearSM;
        public FlashPatterns SelectedFlashPatternRearSM
        {
            get { return _selectedFlashPatternRearSM; }
            set
            {
                _selectedFlashPatternRearSM = value;
                if (_selectedFlashPatternRearSM != null)
                {
                    // Only a user pick is saved here. A failed save sets the selection back to
                    // null, so the rear combo box shows no pattern.
                    if (IsCallSaveMethod && !SaveFlashPattern(SMType.Rear_SM.GetDescription(), _selectedFlashPatternRearSM.Name, _selectedFlashPatternRearSM.Data))
                        _selectedFlashPatternRearSM = null;
                }
                RaisePropertyChanged("SelectedFlashPatternRearSM");
            }
        }
        /// <summary>
        /// Both combo boxes share this one list. GetSMOptionList fills it only while it is null or
        /// empty, so it is loaded once and then kept.
        /// </summary>
        ObservableCollection<FlashPatterns> _flashPatternsList = new ObservableCollection<FlashPatterns>();
        public ObservableCollection<FlashPatterns> FlashPatternsList
        {
            get { return _flashPatternsList; }
            set
            {
                _flashPatternsList = value;
                RaisePropertyChanged("FlashPatternsList");
            }
        }
        /// <summary>
        /// Within this class only FrontOptionChanged writes it. It holds the option whose Id
        /// matches the clicked radio button's Tag, or null when none matches.
        /// </summary>
        public CNSignalMaster _selectedFrontSMOption { get; set; }
        ObservableCollection<CNSignalMaster> _frontSMOptionList;
        public ObservableCollection<CNSignalMaster> FrontSMOptionList
        {
            get { return _frontSMOptionList; }
            set
            {
                _frontSMOptionList = value;
                RaisePropertyChanged("FrontSMOptionList");
            }
        }
        ObservableCollection<CNSignalMaster> _rearSMOptionList;
        public ObservableCollection<CNSignalMaster> RearSMOptionList
        {
            get { return _rearSMOptionList; }
            set
            {
                _rearSMOptionList = value;
                RaisePropertyChanged("RearSMOptionList");
            }
        }
        public List<string> SMCheckedItemList { get; set; }
        public int CBCNSignalMaster
        {
            // Recomputed on every read as the position of the first tree item whose TabId is
            // SMOptions. If there is no such item, IndexOf gets null and returns -1, and callers
            // that index TreeItemsList with it then throw. Every read overwrites the backing
            // field, so a value assigned through the setter is not what later reads return.
            get
            {
                return _CBCNSignalMaster = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.SMOptions).FirstOrDefault());
            }
            set { _CBCNSignalMaster = value; }
        }

        int _CBCNSignalMaster;

        /// <summary>
        /// While true, the FrontSMChecked and RearSMChecked setters only store and notify. They
        /// neither reload option lists nor remove saved entries, which lets reset and rebind code
        /// set the checkboxes freely.
        /// </summary>
        bool _isLoadTime;
        public bool IsLoadTime
        {
            get { return _isLoadTime; }
            set
            {
                _isLoadTime = value;
                RaisePropertyChanged("IsLoadTime");
            }
        }

        bool _frontSMChecked;
        public bool FrontSMChecked
        {
            get { return _frontSMChecked; }
            set
            {
                _frontSMChecked = value;
                // Checking enables the side and reloads its option list as a new collection, so
                // the radio states start from what the task returns. Unchecking first clears the
                // side's saved entries and tree nodes for the current step, then disables the
                // side.
                if (!IsLoadTime)
                {
                    if (_frontSMChecked)
                    {
                        FrontSMEnabled = true;
                        GetSMOptionList((int)SMType.Front_SM);
                    }
                    else
                    {
                        RemoveTreeandListItem(true);
                        FrontSMEnabled = false;
                    }
                }
                RaisePropertyChanged("FrontSMChecked");
            }
        }

        bool _rearSMChecked;
        public bool RearSMChecked
        {
            get { return _rearSMChecked; }
            set
            {
                _rearSMChecked = value;
                // Same rules as FrontSMChecked, applied to the rear option list and the rear
                // entries.
                if (!IsLoadTime)
                {
                    if (_rearSMChecked)
                    {
                        RearSMEnabled = true;
                        GetSMOptionList((int)SMType.Rear_SM);
                    }
                    else
                    {
                        RemoveTreeandListItem(false);
                        RearSMEnabled = false;
                    }
                }
                RaisePropertyChanged("RearSMChecked");
            }
        }

        bool _frontSMEnabled;
        public bool FrontSMEnabled
        {
            get { return _frontSMEnabled; }
            set
            {
                _frontSMEnabled = value;
                RaisePropertyChanged("FrontSMEnabled");
            }
        }

        bool _rearSMEnabled;
        public bool RearSMEnabled
        {
            get { return _rearSMEnabled; }
            set
            {
                _rearSMEnabled = value;
                RaisePropertyChanged("RearSMEnabled");
            }
        }

        /// <summary>
        /// These are read from ViewModelLocator when the field initializers run, before the
        /// constructor body. The locator must already hold these instances when this view model is
        /// created.
        /// </summary>
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;

        PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;

        /// <summary>
        /// Loads both option lists (and the flash-pattern list on the first call) before the
        /// checkboxes are set, so the bound collections exist from the start.
        /// </summary>
        public CNSignalMasterViewModel()
        {
            IsCallSaveMethod = true;
            SMCheckedItemList = new List<string>();

            FrontSMOptionList = new ObservableCollection<CNSignalMaster>();
            RearSMOptionList = new ObservableCollection<CNSignalMaster>();

            GetSMOptionList((int)SMType.Front_SM);
            GetSMOptionList((int)SMType.Rear_SM);

            // IsLoadTime is still false here, so each false assignment runs the setter's unchecked
            // branch. RemoveTreeandListItem then clears that side's entries for the current step,
            // which needs mainVM.ButtonConfig and the SMOptions tree node to exist already.
            FrontSMChecked = false;
            FrontSMEnabled = false;
            RearSMChecked = false;
            RearSMEnabled = false;
        }

        ICommand _frontSMOptionCheckedChangeCommand;
        /// <summary>
        /// Created lazily and reused on every read. The command parameter is the RadioButton
        /// itself, because the handlers read its Tag as the option Id and its Content as the ON/OFF
        /// text.
        /// </summary>
        public ICommand FrontSMOptionCheckedChangeCommand
        {
            get
            {
                if (_frontSMOptionCheckedChangeCommand == null)
                {
                    _frontSMOptionCheckedChangeCommand = new RelayCommand<object>(FrontOptionChanged);
                }

                return _frontSMOptionCheckedChangeCommand;
            }
        }

        ICommand _rearSMOptionCheckedChangeCommand;
        public ICommand RearSMOptionCheckedChangeCommand
        {
            get
            {
                if (_rearSMOptionCheckedChangeCommand == null)
                {
                    _rearSMOptionCheckedChangeCommand = new RelayCommand<object>(RearOptionChanged);
                }

                return _rearSMOptionCheckedChangeCommand;
            }
        }

        /// <summary>
        /// Clears every saved entry and tree node of one side for the current step. This is the
        /// path taken when the side's checkbox is unchecked.
        /// </summary>
        void RemoveTreeandListItem(bool isFront)
        {
            List<CommonModel> mainVMFunctionStepList = new List<CommonModel>();

            // Session.ButtonStatus serves both as the numeric step Id for list entries and, as a
            // string, as the name of the step node in the tree. For SG_Speaker_2 both come from
            // the PA640 selected step instead.
            int stepId = Convert.ToInt32(Session.ButtonStatus);
            string stepTitle = Convert.ToString(Session.ButtonStatus);
            string titleString = isFront ? SMType.Front_SM.GetDescription() : SMType.Rear_SM.GetDescription();
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.SG_Speaker_2)
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
            }

            // Materialized with ToList before the step list is modified, so replacing entries
            // below does not disturb this query.
            mainVMFunctionStepList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SMOptions && x.ParentTitle == titleString && x.Id == stepId).ToList();

            // A null selection never triggers a save. Reloading the option list drops the radio
            // states held on the old option objects.
            if (isFront)
            {
                SelectedFlashPatternFrontSM = null;
                GetSMOptionList((int)SMType.Front_SM);
            }
            else
            {
                SelectedFlashPatternRearSM = null;
                GetSMOptionList((int)SMType.Rear_SM);
            }

            if (mainVMFunctionStepList != null && mainVMFunctionStepList.Any())
            {
                // Each match is replaced in place by a new CommonModel that keeps Id, Step and
                // ButtonState and zeroes FunctData, FunctMID and FunctPID. The slot stays at the
                // same index instead of being removed from the list.
                foreach (CommonModel funcItem in mainVMFunctionStepList)
                {
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(funcItem);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel
                    {
                        Id = funcItem.Id,
                        Step = funcItem.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = funcItem.ButtonState
                    });
                }
            }

            // Under the SMOptions node, step nodes named after the current step lose their child
            // nodes named after this side. A step node left with no children is removed as well.
            foreach (TreeItems item in configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Where(x => x.Name == stepTitle).ToList())
            {
                foreach (TreeItems childItem in item.Children.Where(x => x.Name == titleString).ToList())
                {
                    item.Children.Remove(childItem);

                    if (childItem.Children.Count == 0)
                    {
                        item.Children.Remove(childItem);
                    }
                }
                if (item.Children.Count == 0)
                {
                    configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Remove(item);                    
                }
            }
        }

        /// <summary>
        /// Tag must convert to an int option Id. Content becomes both the saved title suffix and
        /// the ON/OFF choice. If the save fails, the error is shown and the radio button is
        /// unchecked so the screen does not show a value that was not stored.
        /// </summary>
        public void FrontOptionChanged(object objItem)
        {
            RadioButton radioButton = objItem as RadioButton;
            if (radioButton != null)
            {
                _selectedFrontSMOption = FrontSMOptionList.FirstOrDefault(i => i.Id == Convert.ToInt32(radioButton.Tag));
                CNSignalMaster item = FrontSMOptionList.Where(x => x.Id == Convert.ToInt32(radioButton.Tag)).FirstOrDefault();

                // UpdateFunctions saves only when the option's IsChecked is already non-null at
                // this point. Otherwise it just removes the option's existing entry and reports
                // success.
                if (!UpdateFunctions(item, radioButton.Content.ToString(), Constants.FrontSM_MID, true))
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    radioButton.IsChecked = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Rear counterpart of FrontOptionChanged, using the rear option list and RearSM_MID. It
        /// does not record a selected option field.
        /// </summary>
        public void RearOptionChanged(object objItem)
        {
            RadioButton radionButton = objItem as RadioButton;
            if (radionButton != null)
            {
                CNSignalMaster item = RearSMOptionList.Where(x => x.Id == Convert.ToInt32(radionButton.Tag)).FirstOrDefault();

                if (!UpdateFunctions(item, radionButton.Content.ToString(), Constants.RearSM_MID, false))
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                    radionButton.IsChecked = false;
                    return;
                }
            }
        }

        /// <summary>
        /// A null or empty pattern name returns true without touching anything. Otherwise any
        /// earlier flash-pattern entry for this side is removed first, so the side ends with the
        /// new pattern only. The existence check looks across all steps, while RemoveFlashPattern
        /// clears only the current step's entries.
        /// </summary>
        public bool SaveFlashPattern(string parentTitle, string flashPattern, byte dat)
        {
            bool validationStatus = true;
            try
            {
                if (!String.IsNullOrEmpty(flashPattern))
                {
                    if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.SMOptions && x.ParentTitle == parentTitle && !string.IsNullOrEmpty(x.Title) && x.Title.Contains("Flash Pattern")))
                    {
                        RemoveFlashPattern(parentTitle);
                    }

                    SirenFunctions sirenFncGroup = new SirenFunctions();
                    SubItems sirenFncFlash = new SubItems();

                    sirenFncGroup.Name = parentTitle;

                    sirenFncFlash.Name = flashPattern;
                    sirenFncFlash.IsChecked = true;

                    // Titles other than these two literals leave ParentID and MID at their
                    // defaults.
                    if (parentTitle == "Front SM")
                    {
                        sirenFncFlash.ParentID = (int)SMType.Front_SM;
                        sirenFncFlash.MID = Constants.FrontSM_MID;
                    }
                    else if (parentTitle == "Rear SM")
                    {
                        sirenFncFlash.ParentID = (int)SMType.Rear_SM;
                        sirenFncFlash.MID = Constants.RearSM_MID;
                    }

                    sirenFncFlash.PID = 33;
                    sirenFncFlash.Data = dat;

                    // The last argument is the SMOptions tree index, whereas UpdateFunctions
                    // passes the option's Id there. A false result shows the error, and the
                    // flash-pattern setter then clears its selection.
                    validationStatus = FunctionConfiguration.Instance.SaveFunction(sirenFncGroup, sirenFncFlash, Convert.ToInt32(TabTypes.SMOptions), CBCNSignalMaster);

                    if (!validationStatus)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return validationStatus;
        }

        /// <summary>
        /// Removes only this side's flash-pattern entry and node for the current step, and leaves
        /// the ON/OFF option entries alone.
        /// </summary>
        public void RemoveFlashPattern(string parentTitle)
        {
            List<CommonModel> mainVMFunctionStepList = new List<CommonModel>();

            int stepId = Convert.ToInt32(Session.ButtonStatus);
            string stepTitle = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.SG_Speaker_2)
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
            }
            mainVMFunctionStepList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SMOptions && x.Id == stepId && x.ParentTitle == parentTitle).ToList();
            // The "Flash Pattern" substring is what separates pattern entries from option entries,
            // here and in SaveFlashPattern and BindSMOptionFunctions. A pattern whose name lacks
            // it would not be found.
            mainVMFunctionStepList = mainVMFunctionStepList.Where(x => !string.IsNullOrEmpty(x.Title) && x.Title.Contains("Flash Pattern")).ToList();

            if (mainVMFunctionStepList != null && mainVMFunctionStepList.Any())
            {
                foreach (CommonModel funcItem in mainVMFunctionStepList)
                {
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(funcItem);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel
                    {
                        Id = funcItem.Id,
                        Step = funcItem.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = funcItem.ButtonState
                    });
                }
            }

            // Pattern nodes are removed from the side node. The side node is removed once empty,
            // and then the step node once it has no children left.
            foreach (TreeItems item in configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Where(x => x.Name == stepTitle).ToList())
            {
                foreach (TreeItems childItem in item.Children.Where(x => x.Name == parentTitle).ToList())
                {
                    foreach (TreeItems childChildItem in childItem.Children.Where(x => x.Name.Contains("Flash Pattern")).ToList())
                    {
                        childItem.Children.Remove(childChildItem);
                    }
                    if (childItem.Children.Count == 0)
                    {
                        item.Children.Remove(childItem);
                    }
                }
                if (item.Children.Count == 0)
                {
                    configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Remove(item);
                }
            }
        }
        /// <summary>
        /// Each call replaces the whole collection for the side with a fresh one from
        /// CNSignalMasterTask, which raises the property change so bound controls rebind. Any value
        /// other than Front_SM loads the rear list.
        /// </summary>
        private void GetSMOptionList(int smType)
        {
            if (smType == (int)SMType.Front_SM)
                FrontSMOptionList = new ObservableCollection<CNSignalMaster>(LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList(smType));
            else
                RearSMOptionList = new ObservableCollection<CNSignalMaster>(LazyInstance<CNSignalMasterTask>.Instance.GetSMOptionList(smType));

            if (FlashPatternsList == null || !FlashPatternsList.Any())
            {
                FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
            }
        }

        /// <summary>
        /// Keeps at most one entry per option for the current step. Any existing entry whose title
        /// contains the option name is removed, and a new one is saved only when IsChecked is
        /// non-null. A null IsChecked returns true after the removal alone.
        /// </summary>
        private bool UpdateFunctions(CNSignalMaster item, string content, byte MID, bool isFrontSM)
        {
            try
            {
                bool validationStatus = false;
                string titleString = "";
                // The existence check covers entries of all steps, but RemoveExistingItems removes
                // only those of the current step.
                if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.SMOptions && x.ParentTitle == (isFrontSM ? SMType.Front_SM.GetDescription() : SMType.Rear_SM.GetDescription()) && x.Title != null && x.Title.Contains(item.Name)))
                {
                    RemoveExistingItems(isFrontSM ? SMType.Front_SM.GetDescription() : SMType.Rear_SM.GetDescription(), item.Name);
                }

                if (item.IsChecked != null)
                {
                    SirenFunctions sirenFnc = new SirenFunctions();
                    SubItems sirenFncSub = new SubItems();

                    sirenFncSub.IsChecked = item.IsChecked.HasValue;

                    if (isFrontSM == true)
                    {
                        titleString = SMType.Front_SM.GetDescription();
                        sirenFncSub.ParentID = (int)SMType.Front_SM;
                        sirenFnc.Id = (int)SMType.Front_SM;
                    }
                    else
                    {
                        titleString = SMType.Rear_SM.GetDescription();
                        sirenFncSub.ParentID = (int)SMType.Rear_SM;
                        sirenFnc.Id = (int)SMType.Rear_SM;
                    }
                    // The title takes the form "Name : Content". For an option named "Beam" with
                    // Content "ON", it is "Beam : ON" and Data is CN_SignalMaster_ON_DAT. Any
                    // other Content, such as "OFF", gets CN_SignalMaster_OFF_DAT.
                    sirenFncSub.Name = item.Name + " : " + content;
                    sirenFncSub.PID = item.PID;
                    sirenFncSub.MID = MID;
                    sirenFncSub.Data = (content == Convert.ToString(ONOFF.ON)) ? Constants.CN_SignalMaster_ON_DAT : Constants.CN_SignalMaster_OFF_DAT;

                    sirenFnc.Name = titleString;

                    int sirenItemid = item.Id;
                    // The option's Id is passed where SaveFlashPattern passes the tree index. A
                    // false result goes back to the radio handler, which shows the error and
                    // unchecks the button.
                    validationStatus = FunctionConfiguration.Instance.SaveFunction(sirenFnc, sirenFncSub, (int)TabTypes.SMOptions, sirenItemid);
                    if (!validationStatus)
                    {
                        return validationStatus;
                    }
                }
                else
                {
                    validationStatus = true;
                }

                return validationStatus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs under IsLoadTime so the unchecked setters leave saved entries alone. The null
        /// flash-pattern selections skip saving. Every option's IsChecked becomes null, which also
        /// makes UpdateFunctions skip saving until a state is set again.
        /// </summary>
        public void ResetSMOptionList(bool removeItemsFromJSON)
        {
            IsLoadTime = true;
            FrontSMChecked = false;
            RearSMChecked = false;
            SelectedFlashPatternFrontSM = null;
            SelectedFlashPatternRearSM = null;
            FrontSMOptionList.ToList().ForEach(i => i.IsChecked = null);
            RearSMOptionList.ToList().ForEach(i => i.IsChecked = null);
            IsLoadTime = false;
        }

        /// <summary>
        /// Empties the SMOptions node for all steps. The step list in mainVM is not changed.
        /// </summary>
        public void ClearTreeItems()
        {
            configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Clear();
        }

        /// <summary>
        /// Matches the current step's entries and tree nodes of one side against an option name,
        /// ignoring the ON/OFF state. The saved title is normalized for the comparison.
        /// </summary>
        private void RemoveExistingItems(string parentTitle, string selectedItem)
        {
            List<CommonModel> mainVMFunctionStepList = new List<CommonModel>();

            int stepId = Convert.ToInt32(Session.ButtonStatus);
            string stepTitle = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.SG_Speaker_2)
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
            }

            mainVMFunctionStepList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SMOptions && x.Id == stepId && x.ParentTitle == parentTitle).ToList();

            // Normalization replaces "ON", "OFF" and ":" with spaces, trims and lowercases the
            // result. "Beam : ON" becomes "beam", which matches the selected item "Beam". Both the
            // step list and the tree use this same comparison.
            mainVMFunctionStepList = mainVMFunctionStepList.Where(x => x.Title.Replace(ONOFF.ON.ToString(), " ").Replace(ONOFF.OFF.ToString(), " ").Replace(":", " ").Trim().ToLower() == selectedItem.Trim().ToLower()).ToList();

            if (mainVMFunctionStepList != null && mainVMFunctionStepList.Any())
            {
                foreach (CommonModel funcItem in mainVMFunctionStepList)
                {
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(funcItem);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel
                    {
                        Id = funcItem.Id,
                        Step = funcItem.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = funcItem.ButtonState
                    });
                }
            }

            // Matching option nodes are removed, then the side node once empty, then the step node
            // once empty, as in RemoveFlashPattern.
            foreach (TreeItems item in configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Where(x => x.Name == stepTitle).ToList())
            {
                foreach (TreeItems childItem in item.Children.Where(x => x.Name == parentTitle).ToList())
                {
                    foreach (TreeItems childChildItem in childItem.Children.Where(x => x.Name.Replace(ONOFF.ON.ToString(), " ").Replace(ONOFF.OFF.ToString(), " ").Replace(":", " ").Trim().ToLower() == selectedItem.Trim().ToLower()).ToList())
                    {
                        childItem.Children.Remove(childChildItem);
                    }
                    if (childItem.Children.Count == 0)
                    {
                        item.Children.Remove(childItem);
                    }
                }
                if (item.Children.Count == 0)
                {
                    configTreeVM.TreeItemsList[CBCNSignalMaster].Children.Remove(item);
                }
            }
        }

        /// <summary>
        /// Clears the tree, resets both sides under IsLoadTime and reloads fresh option lists
        /// before replaying the saved entries. Stale checks and nodes from another step therefore
        /// do not carry over.
        /// </summary>
        public void BindExistingItems()
        {
            ClearTreeItems();
            IsLoadTime = true;
            SelectedFlashPatternFrontSM = null;
            SelectedFlashPatternRearSM = null;
            FrontSMChecked = false;
            RearSMChecked = false;
            FrontSMEnabled = false;
            RearSMEnabled = false;
            GetSMOptionList((int)SMType.Front_SM);
            GetSMOptionList((int)SMType.Rear_SM);
            IsLoadTime = false;

            IEnumerable<CommonModel> mainVMSMFunctionStepList = mainVM.ButtonConfig.FunctionStepList.Where(i => i.TabType == TabTypes.SMOptions && !string.IsNullOrEmpty(i.ParentTitle));

            // Only entries whose Step string equals Session.ButtonStatus restore the screen. Every
            // titled entry, whatever its step, is rebuilt in the tree through
            // mainVM.FunctArrayIndex.
            if (mainVMSMFunctionStepList.Any())
            {
                foreach (CommonModel item in mainVMSMFunctionStepList.ToList())
                {
                    if (item.Step == Convert.ToString(Session.ButtonStatus))
                    {
                        BindSMOptionFunctions(item);
                    }
                    if (!string.IsNullOrEmpty(item.Title))
                    {
                        mainVM.FunctArrayIndex(CBCNSignalMaster, item.Title, "", -1, item.Step, item.ParentTitle);
                    }
                }
            }
        }
        /// <summary>
        /// Restores one saved entry into the screen and returns its side title, or an empty string
        /// when the title is empty or the entry is not on the SMOptions tab. IsLoadTime is false by
        /// now, so checking a side here runs the checked branch and reloads that side's list.
        /// </summary>
        public string BindSMOptionFunctions(CommonModel item)
        {

            string titleString = string.Empty;

            if (!string.IsNullOrEmpty(item.Title) && item.TabType == TabTypes.SMOptions)
            {
                // Flash-pattern titles hold the pattern name itself. They are matched against
                // FlashPatternsList by exact name, and no match leaves the selection null.
                if (item.Title.Contains("Flash Pattern"))
                {
                    if (item.ParentTitle == SMType.Front_SM.GetDescription())
                    {
                        if (!FrontSMChecked)
                        {
                            FrontSMChecked = true;
                        }
                        if (SelectedFlashPatternFrontSM == null)
                        {
                            SelectedFlashPatternFrontSM = new FlashPatterns();
                        }
                        // Saving is switched off for this assignment so that restoring a stored
                        // pattern does not write it again or remove the existing entry.
                        IsCallSaveMethod = false;
                        SelectedFlashPatternFrontSM = FlashPatternsList.FirstOrDefault(x=>x.Name == item.Title);
                        IsCallSaveMethod = true;
                    }
                    else
                    {
                        if (!RearSMChecked)
                        {
                            RearSMChecked = true;
                        }
                        if (SelectedFlashPatternRearSM == null)
                        {
                            SelectedFlashPatternRearSM = new FlashPatterns();
                        }
                        IsCallSaveMethod = false;
                        SelectedFlashPatternRearSM = FlashPatternsList.FirstOrDefault(x => x.Name == item.Title);
                        IsCallSaveMethod = true;
                    }
                    titleString = item.ParentTitle;
                }
                else
                {
                    // Option titles have the form "Name : STATE". "Beam : ON" splits into "Beam "
                    // and " ON", and the trimmed parts are compared. A title without ':' fails at
                    // itemTitle[1] as soon as a name matches.
                    string[] itemTitle = item.Title.Split(':');
                    if (item.ParentTitle == SMType.Front_SM.GetDescription())
                    {
                        // The checkbox must be set before the options are marked. Its first check
                        // replaces FrontSMOptionList, so marks made earlier would be on objects
                        // that are no longer bound.
                        if (!FrontSMChecked)
                        {
                            FrontSMChecked = true;
                        }

                        foreach (CNSignalMaster sm in FrontSMOptionList)
                        {
                            if (sm.Name.Trim() == itemTitle[0].Trim())
                            {
                                // Any state other than "ON" marks the option false rather than
                                // null, so later radio clicks on it do get saved.
                                sm.IsChecked = itemTitle[1].Trim() == Convert.ToString(ONOFF.ON) ? true : false;
                            }
                        }
                        titleString = SMType.Front_SM.GetDescription();
                    }
                    else
                    {
                        if (!RearSMChecked)
                        {
                            RearSMChecked = true;
                        }
                        // Rear options are marked the same way, after the rear checkbox has
                        // reloaded its list.
                        foreach (CNSignalMaster sm in RearSMOptionList)
                        {
                            if (sm.Name.Trim() == itemTitle[0].Trim())
                            {
                                sm.IsChecked = itemTitle[1].Trim() == Convert.ToString(ONOFF.ON) ? true : false;
                            }
                        }
                        titleString = SMType.Rear_SM.GetDescription();
                    }
                }

            }

            return titleString;
        }
    }
}
