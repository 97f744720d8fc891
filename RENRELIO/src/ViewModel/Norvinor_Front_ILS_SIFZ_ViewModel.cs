/*
 * Backs a view for choosing front ILS or SIFZ options. Two nullable mode flags pick which option
 * list is loaded, the SPM-type list or the SIFZ-type list. Clicking an option saves a function
 * step through FunctionConfiguration. The flag setters treat a repeated value as a toggle-off: it
 * clears that mode's data and resets the flag to null. Clearing edits two shared structures
 * together. In the main view model's FunctionStepList, matched steps are replaced in place by
 * blank ones. In the ILS subtree of the config tree, leaves are removed and empty parents pruned.
 * Steps are matched by the session's button status, or for PA640 configurations by the selected
 * PA640 step's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using System.Windows.Input;
using RENRELIO.Business.Tasks;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Common;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using static RENRELIO.Business.Enums;

namespace RENRELIO.ViewModel
{
    public class Norvinor_Front_ILS_SIFZ_Viewmodel : ExtendedViewModelBase
    {
        /// <summary>
        /// Enables flash pattern saving, then fills the option and flash pattern lists. Field
        /// initializers, including mainVM, have already run by this point.
        /// </summary>
        public Norvinor_Front_ILS_SIFZ_Viewmodel()
        {
            IsCallSaveMethod = true;
            BindData();
        }

        //Main ViewModel Instance
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;

        /// <summary>
        /// When false, assigning SelectedFlashPattern only stores the value and notifies. When
        /// true, a non-null assignment is also saved.
        /// </summary>
        private bool _IsCallSaveMethod;
        public bool IsCallSaveMethod
        {
            get
            {
                return _IsCallSaveMethod;
            }
            set
            {
                _IsCallSaveMethod = value;
                RaisePropertyChanged(() => IsCallSaveMethod);
            }
        }

        #region Flash Pattern
        private FlashPatterns _selectedFlashPattern;
        public FlashPatterns SelectedFlashPattern
        {
            get
            {
                return _selectedFlashPattern;
            }
            set
            {
                _selectedFlashPattern = value;
                // Null never triggers a save. The mode setters reset by assigning a fresh
                // FlashPatterns, so each reset also goes through this save while IsCallSaveMethod
                // is true.
                if ((_selectedFlashPattern != null && IsCallSaveMethod))
                {
                    // The type name follows the mode flags. ILS checked true gives
                    // NorvinorFrontSPM. False or null both fall back to NorvinorFrontSIFZ.
                    string type = string.Empty;
                    if (SFI_FrontILSChecked.HasValue)
                    {
                        if (SFI_FrontILSChecked.Value == true)
                        {
                            type = Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSPM);
                        }
                        else
                            type = Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSIFZ);
                    }
                    else
                        type = Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSIFZ);

                    // On a failed save the backing field becomes null, so the notification below
                    // makes the binding read null instead of the rejected pattern.
                    if (!ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SaveFlashPattern(Business.Enums.ILSSystemTabTypes.FrontILS, type, _selectedFlashPattern.Name, _selectedFlashPattern.Data))
                    {
                        _selectedFlashPattern = null;
                    }
                }
                RaisePropertyChanged(() => SelectedFlashPattern);
            }
        }

        /// <summary>
        /// Starts empty so BindData's Any() check loads it. Setters replace the whole collection
        /// rather than editing it.
        /// </summary>
        private ObservableCollection<FlashPatterns> _flashPatternsList = new ObservableCollection<FlashPatterns>();
        public ObservableCollection<FlashPatterns> FlashPatternsList
        {
            get
            {
                return _flashPatternsList;
            }
            set
            {
                _flashPatternsList = value;
                RaisePropertyChanged(() => FlashPatternsList);
            }
        }
        #endregion

        #region Common Binding Properties
        /// <summary>
        /// Three states: true selects the SPM-type list, false means explicitly unchecked, and null
        /// means cleared with no mode active.
        /// </summary>
        private bool? _SFI_FrontILSChecked;
        public bool? SFI_FrontILSChecked
        {
            get
            {
                return _SFI_FrontILSChecked;
            }
            set
            {
                // Assigning the value the flag already holds (true to true, false to false, null
                // to null) acts as a toggle-off. Saved SPM steps and tree items are cleared only
                // when the old value was true. Options and flash patterns are reset in every case.
                // For example, sending true to a checked ILS flag leaves it null.
                if (_SFI_FrontILSChecked == value)
                {
                    if (_SFI_FrontILSChecked.HasValue && _SFI_FrontILSChecked.Value == true)
                    {
                        ClearILSFrontListandTreeItems();
                    }
                    OptionEnabled = false;
                    SelectedFlashPattern = new FlashPatterns();
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    // The backing field is set directly so the setter doesn't run again for the
                    // null.
                    _SFI_FrontILSChecked = null;
                    RaisePropertyChanged(() => SFI_FrontILSChecked);
                    return;
                }
                _SFI_FrontILSChecked = value;
                if (_SFI_FrontILSChecked.HasValue && _SFI_FrontILSChecked.Value == true)
                {
                    // Turning ILS on forces a true SIFZ flag to false first. That nested setter
                    // clears SIFZ steps and disables options, which is why OptionEnabled is set
                    // true only afterwards. The ILS flag is already stored, so GetILSSIFZOptions
                    // loads the SPM-type list.
                    if (SFI_FrontSIFZChecked.HasValue)
                        if (SFI_FrontSIFZChecked.Value == true)
                            SFI_FrontSIFZChecked = false;
                    GetILSSIFZOptions();
                    OptionEnabled = true;
                }
                else if (_SFI_FrontILSChecked.HasValue && _SFI_FrontILSChecked.Value == false)
                {
                    // An explicit false removes this mode's saved steps and tree nodes and reloads
                    // the flash patterns. A change to null from true or false takes neither branch
                    // and only notifies.
                    ClearILSFrontListandTreeItems();
                    SelectedFlashPattern = new FlashPatterns();
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    OptionEnabled = false;
                }
                RaisePropertyChanged(() => SFI_FrontILSChecked);
            }
        }

        /// <summary>
        /// Mirror of SFI_FrontILSChecked for the SIFZ type. Through these setters, setting either
        /// flag true turns a true value in the other one to false.
        /// </summary>
        private bool? _SFI_FrontSIFZChecked;
        public bool? SFI_FrontSIFZChecked
        {
            get
            {
                return _SFI_FrontSIFZChecked;
            }
            set
            {
                // Same toggle-off rule as the ILS flag, but only SIFZ-titled steps and tree nodes
                // are cleared.
                if (_SFI_FrontSIFZChecked == value)
                {
                    if (_SFI_FrontSIFZChecked.HasValue && _SFI_FrontSIFZChecked.Value == true)
                    {
                        ClearSFIFrontListandTreeItems();
                    }
                    SelectedFlashPattern = new FlashPatterns();
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    OptionEnabled = false;
                    // The backing field is set directly so the setter doesn't run again for the
                    // null.
                    _SFI_FrontSIFZChecked = null;
                    RaisePropertyChanged(() => SFI_FrontSIFZChecked);
                    return;
                }
                _SFI_FrontSIFZChecked = value;
                if (_SFI_FrontSIFZChecked.HasValue && _SFI_FrontSIFZChecked.Value == true)
                {
                    // ILS is switched to false before GetILSSIFZOptions runs, so the list reloads
                    // with SIFZ-type items. That nested setter also clears any SPM-titled steps.
                    if (SFI_FrontILSChecked.HasValue)
                        if (SFI_FrontILSChecked.Value == true)
                            SFI_FrontILSChecked = false;
                    GetILSSIFZOptions();
                    OptionEnabled = true;
                }
                else if (_SFI_FrontSIFZChecked.HasValue && _SFI_FrontSIFZChecked.Value == false)
                {
                    // An explicit false removes SIFZ steps and tree nodes and disables the
                    // options.
                    ClearSFIFrontListandTreeItems();
                    SelectedFlashPattern = new FlashPatterns();
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    OptionEnabled = false;
                    OptionEnabled = false;
                }
                RaisePropertyChanged(() => SFI_FrontSIFZChecked);
            }
        }

        /// <summary>
        /// Set true only when a mode flag turns true. Every reset path sets it false.
        /// </summary>
        private bool _OptionEnabled;
        public bool OptionEnabled
        {
            get
            {
                return _OptionEnabled;
            }
            set
            {
                _OptionEnabled = value;
                RaisePropertyChanged(() => OptionEnabled);
            }
        }

        /// <summary>
        /// Replaced with an empty list by ClearFrontNorvinorItems. Nothing else in this class reads
        /// it.
        /// </summary>
        private List<ILSLightBarOption> _ILSLightBarOptionList = new List<ILSLightBarOption>();
        public List<ILSLightBarOption> ILSLightBarOptionList
        {
            get
            {
                return _ILSLightBarOptionList;
            }
            set
            {
                _ILSLightBarOptionList = value;
                RaisePropertyChanged(() => ILSLightBarOptionList);
            }
        }

        /// <summary>
        /// Holds the option items for the active mode. GetILSSIFZOptions and BindData replace it
        /// wholesale. The clear methods set IsChecked to null on items named in removed tree
        /// leaves.
        /// </summary>
        private ObservableCollection<CommonNorvinorILS> _FrontNorvinorILSList = new ObservableCollection<CommonNorvinorILS>();
        /// <summary>
        /// Set by the radio button handler and read by UpdateSpectaluxFrontILSOption and
        /// RemoveExistingItems. It raises no change notification.
        /// </summary>
        public CommonNorvinorILS _selectedFrontNorvinorILS { get; set; }
        public ObservableCollection<CommonNorvinorILS> FrontNorvinorILSList
        {
            get
            {
                return _FrontNorvinorILSList;
            }
            set
            {
                _FrontNorvinorILSList = value;
                RaisePropertyChanged(() => FrontNorvinorILSList);
            }
        }

        private ICommand _optionCheckedChangeCommand;
        public ICommand OptionCheckedChangeCommand
        {
            get
            {
                // Created on first read. The handler acts only when the command parameter is a
                // RadioButton and ignores anything else.
                return _optionCheckedChangeCommand ?? (_optionCheckedChangeCommand = new RelayCommand<object>(NorvinorFrontILSSIFLSelectionChanged));
            }
        }
        #endregion

        #region GetILSSIFZOptions
        /// <summary>
        /// Loads only lists that are null or empty, so calling it again keeps existing items and
        /// their IsChecked states. The option list is always loaded with the SIFZ type here,
        /// whatever the flags hold.
        /// </summary>
        internal void BindData()
        {
            if (FrontNorvinorILSList == null || !FrontNorvinorILSList.Any())
            {
                FrontNorvinorILSList = new ObservableCollection<CommonNorvinorILS>(LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList(NorvinorFrontType.NorvinorFrontSIFZ));
            }
            if (FlashPatternsList == null || !FlashPatternsList.Any())
            {
                FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
            }
        }

        private void GetILSSIFZOptions()
        {
            // Only an ILS flag of true selects the SPM type. False and null both give SIFZ.
            FrontNorvinorILSList = new ObservableCollection<CommonNorvinorILS>(LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ));
        }
        #endregion

        #region NorvinorFrontILSSIFLSelectionChanged
        /// <summary>
        /// The RadioButton's Tag holds the option Id. Convert.ToInt32 turns it into an int for the
        /// lookup, and a null Tag becomes 0.
        /// </summary>
        private void NorvinorFrontILSSIFLSelectionChanged(object clickedItem)
        {
            try
            {
                RadioButton radioButton = clickedItem as RadioButton;
                if (radioButton != null)
                {
                    _selectedFrontNorvinorILS = FrontNorvinorILSList.FirstOrDefault(i => i.Id == Convert.ToInt32(radioButton.Tag));
                    // When the save reports failure, the error message is shown and the radio
                    // button is unchecked, so the view no longer shows the option as chosen.
                    if (!UpdateSpectaluxFrontILSOption())
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        radioButton.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a Tag that can't convert to an int, is logged and the
                // radio button keeps its state.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Returns false only when SaveFunction returns false. It returns true when the item's
        /// IsChecked is null or when an exception is caught before the save result is stored.
        /// </summary>
        bool UpdateSpectaluxFrontILSOption()
        {
            bool isOk = true;
            try
            {
                SirenFunctions sirenFunction = new SirenFunctions();
                SubItems SubItem = new SubItems();

                // If this mode already has steps on the ILS tab, the steps titled like the
                // selected option are blanked first, so saving doesn't add a second entry for it.
                if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ILSSystemTab && x.ParentTitle == Business.Enums.GetDescription(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ)))
                {
                    RemoveExistingItems();
                }
                // A null IsChecked means the item is unset, so nothing is saved.
                if (_selectedFrontNorvinorILS.IsChecked.HasValue)
                {
                    sirenFunction.Name = Business.Enums.GetDescription(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ);
                    // For example, an option named Alley gives "Alley : ON" when checked and
                    // "Alley : OFF" when not. RemoveExistingItems strips this same suffix pattern
                    // when matching titles.
                    SubItem.Name = _selectedFrontNorvinorILS.Name + " : " + (_selectedFrontNorvinorILS.IsChecked.Value == true ? Convert.ToString(ONOFF.ON) : Convert.ToString(ONOFF.OFF));
                    // Inside this branch HasValue is always true, so the sub item is marked
                    // checked even for OFF.
                    SubItem.IsChecked = _selectedFrontNorvinorILS.IsChecked.HasValue;
                    // ParentID is the numeric value of the mode enum, while sirenFunction.Name
                    // uses its description.
                    SubItem.ParentID = Convert.ToInt32(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ);
                    SubItem.MID = Constants.NorviNor_Front_SIFLILS;
                    SubItem.PID = _selectedFrontNorvinorILS.PID;
                    // Data carries the item's DAT as a byte only when the option is on. Off always
                    // sends 0.
                    SubItem.Data = _selectedFrontNorvinorILS.IsChecked.Value == true ? Convert.ToByte(_selectedFrontNorvinorILS.DAT) : Convert.ToByte(0);

                    // Saved against the ILS system tab at that tab view model's currently selected
                    // index.
                    isOk = FunctionConfiguration.Instance.SaveFunction(sirenFunction, SubItem, Convert.ToInt32(TabTypes.ILSSystemTab), ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SelectedTabIndex, false);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            return isOk;
        }

        /// <summary>
        /// Clears every SIFZ-titled ILS step for the current button state, or for the selected
        /// PA640 step, and removes the matching tree nodes. Steps are not deleted. Each is replaced
        /// at its index by a blank model that keeps Id, Step and ButtonState and has zeroed
        /// function data, so positions in FunctionStepList stay the same.
        /// </summary>
        void ClearSFIFrontListandTreeItems()
        {
            List<CommonModel> lstCommonModel = new List<CommonModel>();
            int stepId = 0;
            string stepTitle = string.Empty;
            // Non-PA640 configurations match steps by the session's button status. PA640
            // configurations match by the Id of the selected PA640 step, whose title also names
            // its tree node.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640)
            {
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.ButtonState == Session.ButtonStatus && x.ParentTitle == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSIFZ)).ToList();
            }
            else
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.Id == stepId && x.ParentTitle == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSIFZ)).ToList();
            }

            // The tree is cleaned only when at least one matching step was found.
            if (lstCommonModel != null && lstCommonModel.Any())
            {
                foreach (var model in lstCommonModel)
                {
                    // The filtered list holds the same objects as FunctionStepList, so IndexOf
                    // finds each one. RemoveAt followed by Insert swaps the entry without shifting
                    // later steps.
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(model);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel() { Id = model.Id, Step = model.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = model.ButtonState });
                }

                // Tree state nodes are named after the button status, or after the PA640 step
                // title.
                string stateName = Convert.ToString(Session.ButtonStatus);
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640)
                {
                    stateName = stepTitle;
                }

                // Walks the ILS subtree from the state node to the mode node to the option leaves.
                // Each level iterates a ToList snapshot, because removing from a collection while
                // enumerating it directly would throw.
                foreach (TreeItems cti in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Where(x => x.Name == stateName).ToList())
                {
                    foreach (TreeItems cti2 in cti.Children.Where(x => x.Name == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSIFZ)).ToList())
                    {
                        if (cti2.Children.Count > 0)
                        {
                            foreach (TreeItems item1 in cti2.Children.ToList())
                            {
                                try
                                {
                                    // Matching is by substring: a leaf named "Alley : ON" resets
                                    // IsChecked to null on the item named Alley, so the view drops
                                    // that selection.
                                    foreach (var ctr in FrontNorvinorILSList.Where(x => item1.Name.Contains(x.Name)).ToList())
                                    {
                                        ctr.IsChecked = null;
                                    }
                                    cti2.Children.Remove(item1);
                                }
                                catch (Exception ex)
                                {
                                    // An exception on one leaf is swallowed so the remaining
                                    // leaves are still processed.
                                    ex.Message.ToString();
                                }
                            }
                        }
                        // Empty mode nodes, and then empty state nodes, are pruned so no empty
                        // branch is left in the tree.
                        if (cti2.Children.Count == 0)
                        {
                            cti.Children.Remove(cti2);
                        }
                    }
                    if (cti.Children.Count == 0)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Remove(cti);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as ClearSFIFrontListandTreeItems, but for SPM-titled steps and nodes. Runs
        /// when the ILS flag turns false or is toggled off from true.
        /// </summary>
        void ClearILSFrontListandTreeItems()
        {
            List<CommonModel> lstCommonModel = new List<CommonModel>();
            int stepId = 0;
            string stepTitle = string.Empty;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640)
            {
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.ButtonState == Session.ButtonStatus && x.ParentTitle == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSPM)).ToList();
            }
            else
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.Id == stepId && x.ParentTitle == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSPM)).ToList();
            }

            // As in the SIFZ variant, tree cleanup runs only if some step matched.
            if (lstCommonModel != null && lstCommonModel.Any())
            {
                foreach (var model in lstCommonModel)
                {
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(model);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel() { Id = model.Id, Step = model.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = model.ButtonState });
                }
                string stateName = Convert.ToString(Session.ButtonStatus);
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640)
                {
                    stateName = stepTitle;
                }

                foreach (TreeItems cti in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Where(x => x.Name == stateName).ToList())
                {
                    foreach (TreeItems cti2 in cti.Children.Where(x => x.Name == Business.Enums.GetDescription(NorvinorFrontType.NorvinorFrontSPM)).ToList())
                    {
                        if (cti2.Children.Count > 0)
                        {
                            foreach (TreeItems item1 in cti2.Children.ToList())
                            {
                                try
                                {
                                    // Resets IsChecked on option items whose names appear in the
                                    // removed leaf.
                                    foreach (var ctr in FrontNorvinorILSList.Where(x => item1.Name.Contains(x.Name)).ToList())
                                    {
                                        ctr.IsChecked = null;
                                    }
                                    cti2.Children.Remove(item1);
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }
                            }
                        }
                        if (cti2.Children.Count == 0)
                        {
                            cti.Children.Remove(cti2);
                        }
                    }
                    if (cti.Children.Count == 0)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Remove(cti);
                    }
                }
            }
        }

        /// <summary>
        /// Remove existing item from functions list for remove duplicate item
        /// if ILS lightbar switch is on or off
        /// </summary>
        void RemoveExistingItems(bool isFrontILS = true)
        {
            // The mode comes from the ILS flag at call time. Unlike the clear methods, only the
            // selected option's steps and leaves are removed, and the tree is scanned even when no
            // step matched.
            List<CommonModel> lstCommonModel = new List<CommonModel>();
            int stepId = 0;
            string stepTitle = string.Empty;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640)
            {
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.ButtonState == Session.ButtonStatus && x.ParentTitle == Business.Enums.GetDescription(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ)).ToList();
            }
            else
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystemTab && x.Id == stepId && x.ParentTitle == Business.Enums.GetDescription(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ)).ToList();
            }

            // Needs _selectedFrontNorvinorILS to be set; its name is what titles are matched
            // against.
            string dupTitle = _selectedFrontNorvinorILS.Name;
            // Titles are normalised by turning "ON", "OFF" and ":" into spaces, trimming and
            // lowercasing; null titles are skipped. For example, "Alley : ON" becomes "alley" and
            // matches an option named Alley. The replacement is case-sensitive, so lowercase on
            // and off stay in.
            lstCommonModel = lstCommonModel.Where(x => x.Title != null && x.Title.Replace(ONOFF.ON.ToString(), " ").Replace(ONOFF.OFF.ToString(), " ").Replace(":", " ").Trim().ToLower() == dupTitle.Trim().ToLower()).ToList();

            if (lstCommonModel != null && lstCommonModel.Any())
            {
                foreach (var model in lstCommonModel)
                {
                    // Matched steps are blanked in place, the same way the clear methods do it.
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(model);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel() { Id = model.Id, Step = model.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = model.ButtonState });
                }
            }

            string stateName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640)
            {
                stateName = stepTitle;
            }
            foreach (TreeItems cti in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Where(x => x.Name == stateName).ToList())
            {
                foreach (TreeItems cti2 in cti.Children.Where(x => x.Name == Business.Enums.GetDescription(SFI_FrontILSChecked.HasValue && SFI_FrontILSChecked.Value == true ? NorvinorFrontType.NorvinorFrontSPM : NorvinorFrontType.NorvinorFrontSIFZ)).ToList())
                {
                    // Leaf names go through the same normalisation as step titles. Unlike the
                    // clear methods, IsChecked on list items is left unchanged here.
                    foreach (TreeItems cti3 in cti2.Children.Where(x => x.Name.Replace(ONOFF.ON.ToString(), " ").Replace(ONOFF.OFF.ToString(), " ").Replace(":", " ").Trim().ToLower() == dupTitle.Trim().ToLower()).ToList())
                    {
                        cti2.Children.Remove(cti3);
                    }
                    // Empty mode nodes, and then empty state nodes, are pruned.
                    if (cti2.Children.Count == 0)
                    {
                        cti.Children.Remove(cti2);
                    }
                }
                if (cti.Children.Count == 0)
                {
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ILSSystemTreeIndex].Children.Remove(cti);
                }
            }
        }
        /// <summary>
        /// TO clear the list data.
        /// </summary>
        public void ClearFrontNorvinorItems()
        {
            // A flag that is already null runs its toggle-off path, which resets and reloads the
            // flash patterns. A flag holding true or false only stores null and notifies, so no
            // steps or tree nodes are removed by this method.
            SFI_FrontILSChecked = null;
            SFI_FrontSIFZChecked = null;
            // The lists are emptied before BindData, which refills only empty lists. This makes
            // BindData reload the SIFZ option list and the flash patterns.
            FrontNorvinorILSList = new ObservableCollection<CommonNorvinorILS>();
            FlashPatternsList = new ObservableCollection<FlashPatterns>();
            // Replaced with a new empty instance rather than null.
            _selectedFrontNorvinorILS = new CommonNorvinorILS();
            ILSLightBarOptionList = new List<ILSLightBarOption>();
            BindData();
        }
        #endregion
    }
}
