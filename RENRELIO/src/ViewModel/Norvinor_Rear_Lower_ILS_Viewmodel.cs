/*
 * Backs a panel that attaches rear-lower ILS options and a flash pattern to the button
 * configuration in `mainVM`. A radio-button command picks one option and saves it as an ON/OFF sub
 * item through `FunctionConfiguration`. The tri-state `RearLowerILSChecked` enables or disables
 * the option list. Clearing rewrites the matching entries of the shared `FunctionStepList` as
 * blank steps at the same positions, then prunes the matching nodes from the config tree. Which
 * entries and tree nodes are touched depends on the siren type: PA1000 uses the step selected in
 * the PA640 view model, and other types use the current `Session.ButtonStatus`.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using static RENRELIO.Business.Enums;

namespace RENRELIO.ViewModel
{
    /// <summary>
    /// View model for one option panel; it reads and changes state owned by other view models
    /// reached through `ViewModelLocator`.
    /// </summary>
    public class Norvinor_Rear_Lower_ILS_Viewmodel: ExtendedViewModelBase
    {
        #region Private Declaration

        /// <summary>
        /// Shared main view model whose `ButtonConfig` holds the step list that saving and clearing
        /// change.
        /// </summary>
        private MainViewModel mainVM;
        /// <summary>
        /// When false, setting `SelectedFlashPattern` only stores the value and skips the save
        /// call.
        /// </summary>
        private bool _IsCallSaveMethod;
        private FlashPatterns _selectedFlashPattern;
        private ObservableCollection<FlashPatterns> _flashPatternsList;
        /// <summary>
        /// Tri-state panel flag: true enables the option list, false disables it and clears saved
        /// items, null is the reset state.
        /// </summary>
        private bool? _RearLowerILSChecked;
        private bool _RearLowerILSListEnabled;
        /// <summary>
        /// Option list loaded from `ILSSystemTask`; each item's `IsChecked` is reset to null when
        /// its tree node is removed.
        /// </summary>
        private List<CommonNorvinorILS> _RearLowerNorvinorILSList;
        private ICommand _optionCheckedChangeCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// `IsCallSaveMethod` is set before any property can be assigned, so later flash pattern
        /// selections are saved.
        /// </summary>
        public Norvinor_Rear_Lower_ILS_Viewmodel()
        {
            //set flag to true if needs to save while setting property
            IsCallSaveMethod = true;
            mainVM = ViewModelLocator.Instance.MainViewModelInstance;
            // Both lists start empty, so `BindData`'s `Any()` checks see nothing and load the
            // data.
            _flashPatternsList = new ObservableCollection<FlashPatterns>();
            _RearLowerNorvinorILSList = new List<CommonNorvinorILS>();
            BindData();
        }

        #endregion

        #region Public Properties

        public bool IsCallSaveMethod
        {
            get { return _IsCallSaveMethod; }
            set
            {
                _IsCallSaveMethod = value;
                RaisePropertyChanged("IsCallSaveMethod");
            }
        }
        /// <summary>
        /// Setting a non-null pattern while saving is on calls `SaveFlashPattern` for the
        /// rear-lower ILS type. If the save returns false, the field goes back to null before the
        /// change is raised, so the UI shows no selection.
        /// </summary>
        public FlashPatterns SelectedFlashPattern
        {
            get { return _selectedFlashPattern; }
            set
            {
                _selectedFlashPattern = value;
                if (_selectedFlashPattern != null && IsCallSaveMethod && !ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SaveFlashPattern(ILSSystemTabTypes.Norvinoroption, NorvinorILSSystemType.RearLowerILS.GetDescription(), _selectedFlashPattern.Name, _selectedFlashPattern.Data))
                {
                    _selectedFlashPattern = null;
                }
                RaisePropertyChanged("SelectedFlashPattern");
            }
        }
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
        /// Setting the same value twice acts as a reset. For example, when the current value is
        /// true and true is set again, the rear-lower items are cleared, a new flash pattern is
        /// set, the pattern list is reloaded, the value becomes null and the list is disabled. When
        /// the current value is null and null is set, the same runs except the clearing.
        /// </summary>
        public bool? RearLowerILSChecked
        {
            get { return _RearLowerILSChecked; }
            set
            {
                if (_RearLowerILSChecked == value)
                {
                    if (_RearLowerILSChecked != null)
                    {
                        ClearRearLowerILSItems();
                    }
                    // This goes through the `SelectedFlashPattern` setter, so while
                    // `IsCallSaveMethod` is true it calls `SaveFlashPattern` with the new object's
                    // `Name` and `Data`.
                    SelectedFlashPattern = new FlashPatterns();
                    // Clear Flashpids if is set
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    // The backing field is set directly, so this reset does not go through the
                    // enable/clear logic again.
                    _RearLowerILSChecked = null;
                    RearLowerILSListEnabled = false;
                }
                else
                {
                    _RearLowerILSChecked = value;
                    // Null reached through this branch only stores the value; the enabled state of
                    // the list stays as it was.
                    if (_RearLowerILSChecked != null)
                    {
                        if (_RearLowerILSChecked == true)
                        {
                            RearLowerILSListEnabled = true;
                        }
                        else if (_RearLowerILSChecked == false)
                        {
                            RearLowerILSListEnabled = false;
                            // Unchecking removes every saved rear-lower item for the current state
                            // or step, not just one option.
                            ClearRearLowerILSItems();
                        }
                    }
                }
                RaisePropertyChanged("RearLowerILSChecked");
            }
        }
        public bool RearLowerILSListEnabled
        {
            get { return _RearLowerILSListEnabled; }
            set
            {
                _RearLowerILSListEnabled = value;
                RaisePropertyChanged("RearLowerILSListEnabled");
            }
        }
        /// <summary>
        /// Option picked by the last radio-button click; `UpdateRearLowerSpectaluxILSSystemOption`
        /// and `RemoveExistingItems(true)` read its `Name`, `Id`, `PID` and `IsChecked`.
        /// </summary>
        public CommonNorvinorILS _selectedRearLowerNorvinorILS { get; set; }
        public List<CommonNorvinorILS> RearLowerNorvinorILSList
        {
            get { return _RearLowerNorvinorILSList; }
            set
            {
                _RearLowerNorvinorILSList = value;
                RaisePropertyChanged("RearLowerNorvinorILSList");
            }
        }

        /// <summary>
        /// Created once on first access and reused; any parameter that is not a `RadioButton` is
        /// ignored by the handler.
        /// </summary>
        public ICommand OptionCheckedChangeCommand
        {
            get
            {
                if (_optionCheckedChangeCommand == null)
                    _optionCheckedChangeCommand = new RelayCommand<object>(RearLowerNorvinorSelectionChanged);
                return _optionCheckedChangeCommand;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads each list only when it is null or empty, so calling it again keeps existing items
        /// and their `IsChecked` states. `ClearRearLowerNorvinorItems` empties both lists first to
        /// force a reload.
        /// </summary>
        internal void BindData()
        {
            if (RearLowerNorvinorILSList == null || !RearLowerNorvinorILSList.Any())
            {
                RearLowerNorvinorILSList = new List<CommonNorvinorILS>(LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList());
            }
            if (FlashPatternsList == null || !FlashPatternsList.Any())
            {
                FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
            }
        }
        /// <summary>
        /// This method acts as Checked/Unchecked event handler for the options.
        /// </summary>
        /// <param name="clickedItem"></param>
        private void RearLowerNorvinorSelectionChanged(object clickedItem)
        {
            try
            {
                var btn = clickedItem as RadioButton;
                if (btn != null)
                {
                    // The button's `Tag` is converted to an int and matched against option `Id`;
                    // the first match becomes the selected option.
                    _selectedRearLowerNorvinorILS = RearLowerNorvinorILSList.FirstOrDefault(i => i.Id == Convert.ToInt32(btn.Tag));
                    var result = UpdateRearLowerSpectaluxILSSystemOption();
                    // A failed save shows the error message and unchecks the button, so the UI
                    // does not show an option that was not stored.
                    if (!result)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // reset the selection
                        btn.IsChecked = false;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception in selection or saving is logged and not passed on to the command
                // caller.
                Logger.Log(exc);
            }
        }
        /// <summary>
        /// Saves the selected option as a sub item under the rear-lower ILS function. It returns
        /// the save result, or true when there was nothing to save.
        /// </summary>
        private bool UpdateRearLowerSpectaluxILSSystemOption()
        {
            var result = false;
            var sirenfunction = new SirenFunctions();
            var subItem = new SubItems();
            // If an entry for this option already exists, its step entries and tree node are
            // removed first, so a new ON/OFF save replaces it instead of adding a second one. The
            // test is `Title.Contains(Name)`, so it also matches longer titles that contain this
            // name.
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.Norvinor && x.ParentTitle == NorvinorILSSystemType.RearLowerILS.GetDescription() && x.Title != null && x.Title.Contains(_selectedRearLowerNorvinorILS.Name)))
            {
                RemoveExistingItems(true);
            }
            // A null `IsChecked` means neither ON nor OFF: nothing is saved and the method reports
            // success after any removal above.
            if (_selectedRearLowerNorvinorILS.IsChecked != null)
            {
                //parent function
                sirenfunction.Name = NorvinorILSSystemType.RearLowerILS.GetDescription();

                //sub items
                subItem.Name = _selectedRearLowerNorvinorILS.Name + " : " + (_selectedRearLowerNorvinorILS.IsChecked.Value ? Convert.ToString(ONOFF.ON) : Convert.ToString(ONOFF.OFF));
                subItem.IsChecked = _selectedRearLowerNorvinorILS.IsChecked != null;
                subItem.ParentID = _selectedRearLowerNorvinorILS.Id;
                subItem.MID = Constants.NorviNor_Rear_Lower_ILS;
                subItem.PID = _selectedRearLowerNorvinorILS.PID;
                // `Data` carries the state as a number: 1 for ON, 0 for OFF.
                if ((_selectedRearLowerNorvinorILS.IsChecked ?? false))
                    subItem.Data = 1;
                else
                    subItem.Data = 0;
                // Saved under the Norvinor tab type, using the tab index currently selected in the
                // ILS system tab view model.
                result = FunctionConfiguration.Instance.SaveFunction(sirenfunction, subItem, Convert.ToInt32(TabTypes.Norvinor), ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SelectedTabIndex);
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Blanks every rear-lower ILS step entry for the current state or step, then removes the
        /// matching tree nodes and resets the `IsChecked` of options whose names appear in them.
        /// The tree is pruned only when at least one step entry matched.
        /// </summary>
        private void ClearRearLowerILSItems()
        {
            List<CommonModel> tempCollection = new List<CommonModel>();
            int stepId = 0;
            string title = string.Empty;
            string stateName = Convert.ToString(Session.ButtonStatus);
            // For the PA1000 siren the tree state node name comes from the step title, which is
            // read below.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA1000Siren_e)
                stateName = title;
            // Non-PA1000 sirens select entries by button state; PA1000 selects them by the `Id` of
            // the step selected in the PA640 view model.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA1000Siren_e)
            {
                //clear norvinor item from all steps
                tempCollection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Norvinor && x.ParentTitle == NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description && x.ButtonState == Session.ButtonStatus).ToList();
            }
            else
            {
                // This needs a valid `SelectedStepIndex`; an index outside `StepList` throws here.
                stepId = (ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex]).Id;
                title = (ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex]).Title;
                stateName = title;
                tempCollection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Norvinor && x.ParentTitle == NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description && x.Id == stepId).ToList();
            }
            if (tempCollection != null && tempCollection.Any())
            {
                foreach (var item in tempCollection)
                {
                    // Each entry is replaced at its own index with a `CommonModel` that keeps only
                    // `Id`, `Step` and `ButtonState`, with zero function data. The list keeps its
                    // length and order, and the blank entry no longer matches the Norvinor
                    // filters.
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel { Id = item.Id, Step = item.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = item.ButtonState });
                }

                // If no tree root has the Norvinor tab id, IndexOf gives -1 and the indexing
                // below throws.
                var rootItemIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == Convert.ToInt32(TabTypes.Norvinor)).FirstOrDefault());
                //loop the property tab
                //loop the siren tab items
                //select rear lower ilss item
                //if selected remove it
                //else clear it

                var stateNode = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[rootItemIndex].Children.Where(x => x.Name == stateName).ToList();
                // The tree is walked as root, then state node, then rear-lower group, then option
                // nodes. Each level is copied with `ToList` before removing, so removal does not
                // break the loop.
                foreach (var item1 in stateNode)
                {
                    var tempCollection1 =
                        item1.Children.Where(
                            x =>
                                x.Name ==
                                NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description)
                            .ToList();
                    foreach (var item2 in tempCollection1)
                    {
                        if (item2.Children.Count > 0)
                        {
                            //firstly set the flags to null 
                            //then remove from the tree
                            foreach (var item in item2.Children.ToList())
                            {
                                try
                                {
                                    // Every option whose name is contained in the node name
                                    // returns to null, the state in which saving does nothing.
                                    foreach (var ilsItem in RearLowerNorvinorILSList.Where(x => item.Name.Contains(x.Name)).ToList())
                                        ilsItem.IsChecked = null;
                                    item2.Children.Remove(item);
                                }
                                catch (Exception exc)
                                {
                                    // An exception for one child is caught here, so the remaining
                                    // children are still processed.
                                    exc.Message.ToString();
                                }
                            }
                        }
                        // An empty group node is removed, and an empty state node below is removed
                        // from the Norvinor root.
                        if (item2.Children.Count == 0)
                            item1.Children.Remove(item2);
                    }
                    if (item1.Children.Count == 0)
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[rootItemIndex].Children.Remove(item1);
                }
            }
        }
        /// <summary>
        /// Clears rear-lower ILS step entries and tree nodes for the current state or step. With
        /// `isUpdateONOFF`, only entries and nodes whose title or name contains the selected
        /// option's name are affected.
        /// </summary>
        private void RemoveExistingItems(bool isUpdateONOFF = false)
        {
            List<CommonModel> tempCollection = new List<CommonModel>();
            int stepId = 0;
            string title = string.Empty;
            string stateName = Convert.ToString(Session.ButtonStatus);
            // For PA1000, the state name is taken from the selected step's title in the else
            // branch below.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA1000Siren_e)
                stateName = title;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA1000Siren_e)
            {

                //clear norvinor item from all available hsteps
                tempCollection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Norvinor && x.ParentTitle == NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description && x.ButtonState == Session.ButtonStatus).ToList();
            }
            else
            {
                stepId = (ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex]).Id;
                title = (ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex]).Title;
                tempCollection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Norvinor && x.ParentTitle == NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description && x.Id == stepId).ToList();
                stateName = title;
            }

            if (isUpdateONOFF)
            {
                // Narrows the matches to entries for the selected option, so other options saved
                // in the same step stay.
                tempCollection = tempCollection.Where(x => x.Title.Contains(_selectedRearLowerNorvinorILS.Name)).ToList();
            }
            if (tempCollection != null && tempCollection.Any())
            {

                foreach (var item in tempCollection)
                {
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel { Id = item.Id, Step = item.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = item.ButtonState });
                }
            }

            // Unlike `ClearRearLowerILSItems`, the tree is pruned here even when no step entries
            // matched.
            var rootItemIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == Convert.ToInt32(TabTypes.Norvinor)).FirstOrDefault());
            //loop the property tab
            //loop the siren tab items
            //select rear lower ilss item
            //if selected remove it
            //else clear it
            var stateNode = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[rootItemIndex].Children.Where(x => x.Name == stateName).ToList();
            foreach (var item1 in stateNode)
            {
                // When updating one option, only its child nodes are removed, and then the group
                // node if it becomes empty.
                if (isUpdateONOFF)
                {
                    var tempCollection1 =
                    item1.Children.Where(
                        x =>
                            x.Name ==
                            NorvinorILSSystemType.RearLowerILS.GetAttributeOfType<DescriptionAttribute>().Description)
                        .ToList();
                    foreach (var item2 in tempCollection1)
                    {
                        var tempCollection2 =
                       item2.Children.Where(
                       x =>
                           x.Name.Contains(_selectedRearLowerNorvinorILS.Name)
                           ).ToList();
                        foreach (var item in tempCollection2)
                        {
                            item2.Children.Remove(item);
                        }
                        if (item2.Children.Count == 0)
                            item1.Children.Remove(item2);
                    }
                }
                else item1.Children.Clear();

                // A state node left with no children is removed from the Norvinor root.
                if (item1.Children.Count == 0)
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[rootItemIndex].Children.Remove(item1);
            }
        }

        /// <summary>
        /// Resets the panel. It sets the check state to null through the setter, replaces both
        /// lists with empty ones so `BindData` reloads them from the task classes, and replaces the
        /// selected option with a new empty one.
        /// </summary>
        public void ClearRearLowerNorvinorItems()
        {
            // If the current value is already null, this runs the setter's reset branch, which
            // also sets a new flash pattern and reloads the pattern list.
            RearLowerILSChecked = null;
            RearLowerNorvinorILSList = new List<CommonNorvinorILS>();
           _selectedRearLowerNorvinorILS = new CommonNorvinorILS();
           // Clear Flashpids if is set
            FlashPatternsList= new ObservableCollection<FlashPatterns>();
            BindData();
        }

        #endregion
    }
}
