/*
 * Keeps the rear upper Norvinor ILS option list and the flash pattern list, loaded by BindData
 * from task singletons when the view model is built. A radio click goes through
 * OptionCheckedChangeCommand to RearUpperNorvinorSelectionChanged, which finds the option by the
 * button's Tag and saves it with FunctionConfiguration.SaveFunction, after RemoveExistingItems has
 * blanked any earlier entry for that option. Choosing a flash pattern saves it through the ILS
 * system tab view model when IsCallSaveMethod is true. Clearing resets entries in mainVM's
 * FunctionStepList in place and prunes nodes from the config tree, scoped to Session.ButtonStatus,
 * or to the selected PA640 step for a Stand_Alone controller.
 */
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Business.Tasks;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using static RENRELIO.Business.Enums;
namespace RENRELIO.ViewModel
{
    /// <summary>
    /// View model for the rear upper Norvinor ILS options: per-option ON/OFF radio choices and
    /// one flash pattern, saved against the current button state, or the selected step when the
    /// controller is stand-alone.
    /// </summary>
    public class Norvinor_Rear_Upper_ILS_Viewmodel : ExtendedViewModelBase
    {
        /// <summary>
        /// Read once when the view model is built; every FunctionStepList and
        /// PropertiesConfiguration lookup below goes through this instance.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;

        #region Constructor

        public Norvinor_Rear_Upper_ILS_Viewmodel()
        {
            // On by default, so a flash pattern chosen later is saved at once; set it false to
            // assign SelectedFlashPattern without saving.
            IsCallSaveMethod = true;
            BindData();
        }
        #endregion

        #region Properties
        private bool _IsCallSaveMethod;
        public bool IsCallSaveMethod
        {
            get { return _IsCallSaveMethod; }
            set
            {
                _IsCallSaveMethod = value;
                RaisePropertyChanged("IsCallSaveMethod");
            }
        }

        private FlashPatterns _selectedFlashPattern;
        public FlashPatterns SelectedFlashPattern
        {
            get
            {
                return _selectedFlashPattern;
            }
            set
            {
                // The field is assigned before the save and reset to null if SaveFlashPattern
                // returns false, so the change notification below makes the view drop a pattern
                // that was not saved; a null value is stored and announced with no save.
                _selectedFlashPattern = value;
                if (_selectedFlashPattern != null)
                {
                    if (IsCallSaveMethod == true)
                    {
                        if (!ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SaveFlashPattern(ILSSystemTabTypes.REAR_UPPER_ILS_SYSTEM, NorvinorILSSystemType.NorviNor_Rear_Upper.GetDescription(), _selectedFlashPattern.Name, _selectedFlashPattern.Data))
                        {
                            _selectedFlashPattern = null;
                        }
                    }
                }
                RaisePropertyChanged("SelectedFlashPattern");
            }
        }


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
                RaisePropertyChanged("FlashPatternsList");
            }
        }

        /// <summary>
        /// Three states: true enables the option list, false disables it and clears saved items,
        /// and null means the group has no choice.
        /// </summary>
        private bool? _RearUpperILSChecked = false;
        public bool? RearUpperILSChecked
        {
            get
            {
                return _RearUpperILSChecked;
            }
            set
            {

                // Assigning the current value again acts as a reset: from true or false it clears
                // saved items first, while from null it skips the clear but still resets the
                // patterns, then the value becomes null and the list is disabled.
                if (_RearUpperILSChecked == value)
                {
                    if (_RearUpperILSChecked.HasValue)
                    {
                        ClearRearUperILSItems();
                    }
                    // The new empty pattern is not null, so when IsCallSaveMethod is true the
                    // setter also passes it to SaveFlashPattern.
                    SelectedFlashPattern = new FlashPatterns();
                    FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
                    _RearUpperILSChecked = null;
                    RearUpperILSListEnabled = false;
                    RaisePropertyChanged("RearUpperILSChecked");

                }
                else
                {
                    _RearUpperILSChecked = value;
                    // A new value of true only enables the list; false disables it and clears
                    // every saved rear upper item for the current scope; null is stored with no
                    // other effect.
                    if (_RearUpperILSChecked.HasValue && _RearUpperILSChecked.Value)
                    {
                        RearUpperILSListEnabled = true;
                    }
                    else if (_RearUpperILSChecked.HasValue && _RearUpperILSChecked.Value == false)
                    {
                        RearUpperILSListEnabled = false;
                        ClearRearUperILSItems();
                    }
                    RaisePropertyChanged("RearUpperILSChecked");
                }

            }
        }

        private bool _RearUpperILSListEnabled = false;
        public bool RearUpperILSListEnabled
        {
            get
            {
                return _RearUpperILSListEnabled;
            }
            set
            {
                _RearUpperILSListEnabled = value;
                RaisePropertyChanged("RearUpperILSListEnabled");
            }
        }

        /// <summary>
        /// Option from the last radio click; read by UpdateRearUperNorvinorILSSystemOption and by
        /// RemoveExistingItems when it filters by the option's Name.
        /// </summary>
        public CommonNorvinorILS _selectedRearUpperNorvinorILS { get; set; }
        List<CommonNorvinorILS> _RearUpperNorvinorILSList = new List<CommonNorvinorILS>();
        public List<CommonNorvinorILS> RearUpperNorvinorILSList
        {
            get { return _RearUpperNorvinorILSList; }
            set
            {
                _RearUpperNorvinorILSList = value;
                RaisePropertyChanged("RearUpperNorvinorILSList");
            }
        }
        private ICommand _optionCheckedChangeCommand;
        public ICommand OptionCheckedChangeCommand
        {
            get
            {
                // Created on first use and cached; the parameter is expected to be the clicked
                // RadioButton, and anything else is ignored by the handler.
                if (_optionCheckedChangeCommand == null)
                    _optionCheckedChangeCommand = new RelayCommand<object>(RearUpperNorvinorSelectionChanged);
                return _optionCheckedChangeCommand;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Loads each list only when it is null or empty, so a second call keeps the existing
        /// options and their IsChecked states; ClearRearUpperNorvinorItems empties both lists first
        /// to force a reload.
        /// </summary>
        internal void BindData()
        {
            if (RearUpperNorvinorILSList == null || RearUpperNorvinorILSList.Any() == false)
            {
                RearUpperNorvinorILSList = new List<CommonNorvinorILS>(LazyInstance<ILSSystemTask>.Instance.GetCommonNorvinorILSList());
            }
            if (FlashPatternsList == null || FlashPatternsList.Any() == false)
            {
                FlashPatternsList = new ObservableCollection<FlashPatterns>(LazyInstance<LightbarTypeTasks>.Instance.GetFlashPatternsList());
            }

        }

        private void RearUpperNorvinorSelectionChanged(object clickedItem)
        {
            try
            {
                RadioButton selectedItem = clickedItem as RadioButton;
                if (selectedItem != null)
                {
                    // The button's Tag holds the option Id; a Tag that Convert.ToInt32 cannot
                    // parse throws, and the exception is logged by the catch below.
                    _selectedRearUpperNorvinorILS = RearUpperNorvinorILSList.FirstOrDefault(i => i.Id == Convert.ToInt32(selectedItem.Tag));
                    if (UpdateRearUperNorvinorILSSystemOption() == false)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // Unchecking the button keeps the view from showing an ON/OFF choice that
                        // was not saved.
                        selectedItem.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        private bool UpdateRearUperNorvinorILSSystemOption()
        {
            // Returns true when nothing needs saving, otherwise the result of SaveFunction.
            bool success = false;
            SirenFunctions functionItem = new SirenFunctions();
            SubItems subItem = new SubItems();
            //Clear existing items
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ILS_SYSTEM && x.ParentTitle == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description && x.Title != null && x.Title.Contains(_selectedRearUpperNorvinorILS.Name)))
            {
                RemoveExistingItems(true);
            }
            // The null test and HasValue are the same check; an option with no choice yet is not
            // saved and counts as success.
            if (_selectedRearUpperNorvinorILS.IsChecked != null && _selectedRearUpperNorvinorILS.IsChecked.HasValue)
            {
                functionItem.Name = NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description;
                // For example, an option named A set to false gives the name "A : OFF" and, below,
                // Data 0x00, while true gives "A : ON" and 0x01.
                subItem.Name = _selectedRearUpperNorvinorILS.Name + " : " + (_selectedRearUpperNorvinorILS.IsChecked.Value ? Convert.ToString(ONOFF.ON) : Convert.ToString(ONOFF.OFF));
                // This is true for both ON and OFF, because it comes from HasValue rather than
                // from the chosen value.
                subItem.IsChecked = _selectedRearUpperNorvinorILS.IsChecked.HasValue;
                subItem.ParentID = _selectedRearUpperNorvinorILS.Id;
                subItem.MID = Constants.NorviNor_Rear_Upper_ILS;
                subItem.PID = _selectedRearUpperNorvinorILS.PID;

                if (_selectedRearUpperNorvinorILS.IsChecked.Value)
                {
                    subItem.Data = 0x01;
                }
                else
                {
                    subItem.Data = 0x00;
                }
                // Saved under the ILS_SYSTEM tab with the tab view model's currently selected tab
                // index.
                success = FunctionConfiguration.Instance.SaveFunction(functionItem, subItem, Convert.ToInt32(TabTypes.ILS_SYSTEM),
                    ViewModelLocator.Instance.ILSSystemTabViewModelInstance.SelectedTabIndex, false);
                if (!success)
                {
                    FunctionConfiguration.Instance.ShowErrorMessage();
                }

            }
            else
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Clears every rear upper entry in the current scope, not only one option, and also resets
        /// the matching options' IsChecked to null so the radio buttons clear as well.
        /// </summary>
        private void ClearRearUperILSItems()
        {
            List<CommonModel> collection = new List<CommonModel>();
            int stepId = 0;
            string stateName = string.Empty;
            // A controller that is not stand-alone scopes entries by Session.ButtonStatus, and a
            // stand-alone one by the Id of the selected PA640 step, whose SelectedStepIndex must
            // be a valid index into StepList.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.Stand_Alone)
            {
                collection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILS_SYSTEM && x.ParentTitle == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description && x.ButtonState == Session.ButtonStatus).ToList();
            }
            else
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stateName = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                collection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILS_SYSTEM && x.ParentTitle == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description && x.Id == stepId).ToList();
            }
            if (collection != null && collection.Any())
            {
                foreach (CommonModel functionData in collection)
                {

                    int _index = mainVM.ButtonConfig.FunctionStepList.IndexOf(functionData);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(_index);
                    // Each entry is replaced at its own index by a record that keeps Id, Step and
                    // ButtonState with FunctData, FunctMID and FunctPID at zero, so the list
                    // length and the positions of other steps stay the same.
                    mainVM.ButtonConfig.FunctionStepList.Insert(_index, new CommonModel
                    {
                        Id = functionData.Id,
                        Step = functionData.Step,
                        FunctData = 0x00,
                        FunctMID = 0x00,
                        FunctPID = 0x00,
                        ButtonState = functionData.ButtonState
                    });

                }
                // The tree's state node is named after the button status, or after the selected
                // step's Title when stand-alone.
                string StateName = Convert.ToString(Session.ButtonStatus);
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.Stand_Alone)
                {
                    StateName = stateName;
                }
                // This assumes the tree has a node whose TabId is ILS_SYSTEM; the state nodes
                // under it are matched by name.
                int parentTabIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ILS_SYSTEM).FirstOrDefault());
                var items = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[parentTabIndex].Children.Where(x => x.Name == StateName).ToList();
                foreach (var childStateItem in items)
                {
                    var childItems = childStateItem.Children.Where(x => x.Name == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description).ToList();

                    foreach (var childItem in childItems)
                    {
                        if (childItem.Children.Count > 0)
                        {
                            // Iterating over a ToList copy allows nodes to be removed from
                            // Children inside the loop.
                            foreach (var item in childItem.Children.ToList())
                            {
                                try
                                {
                                    // Matching is by substring: an option named A also matches a
                                    // node named "AB : ON", so both options lose their choice.
                                    foreach (var illItem in RearUpperNorvinorILSList.Where(x => item.Name.Contains(x.Name)).ToList())
                                    {
                                        illItem.IsChecked = null;
                                    }
                                    childItem.Children.Remove(item);
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }

                            }
                        }
                        // Empty Norvinor and state nodes are pruned upward so that no bare
                        // branches are left in the tree.
                        if (childItem.Children.Count == 0)
                        {
                            childStateItem.Children.Remove(childItem);
                        }
                    }
                    // A state node left with no children is removed from the ILS tab node.
                    if (childStateItem.Children.Count == 0)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[parentTabIndex].Children.Remove(childStateItem);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scope as ClearRearUperILSItems; with isUpdateONOFF true it handles only
        /// entries and tree nodes whose names contain the selected option's Name, and it never
        /// resets option IsChecked values.
        /// </summary>
        private void RemoveExistingItems(bool isUpdateONOFF = false)
        {
            List<CommonModel> collection = new List<CommonModel>();
            int stepId = 0;
            string stateName = string.Empty;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.Stand_Alone)
            {
                collection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILS_SYSTEM && x.ParentTitle == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description && x.ButtonState == Session.ButtonStatus).ToList();
            }
            else
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stateName = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                collection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILS_SYSTEM && x.ParentTitle == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description && x.Id == stepId).ToList();
            }
            if (isUpdateONOFF)
            {
                // The Title filter needs _selectedRearUpperNorvinorILS to be set, which holds when
                // called from UpdateRearUperNorvinorILSSystemOption.
                collection = collection.Where(x => x.Title != null && x.Title.Contains(_selectedRearUpperNorvinorILS.Name)).ToList();
            }
            if (collection != null && collection.Any())
            {


                foreach (CommonModel functionData in collection)
                {

                    int _index = mainVM.ButtonConfig.FunctionStepList.IndexOf(functionData);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(_index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(_index, new CommonModel
                    {
                        Id = functionData.Id,
                        Step = functionData.Step,
                        FunctData = 0x00,
                        FunctMID = 0x00,
                        FunctPID = 0x00,
                        ButtonState = functionData.ButtonState
                    });

                }
            }
            // The tree pruning runs even when no step entry matched, so leftover nodes are still
            // removed.
            string StateName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.Stand_Alone)
            {
                StateName = stateName;
            }
            int parentTabIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ILS_SYSTEM).FirstOrDefault());
            var items = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[parentTabIndex].Children.Where(x => x.Name == StateName).ToList();
            foreach (var childStateItem in items)
            {
                if (isUpdateONOFF)
                {
                    var childItem = childStateItem.Children.Where(x => x.Name == NorvinorILSSystemType.NorviNor_Rear_Upper.GetAttributeOfType<DescriptionAttribute>().Description).ToList();
                    foreach (var item in childItem)
                    {
                        var childILSItem = item.Children.Where(x => x.Name.Contains(_selectedRearUpperNorvinorILS.Name)).ToList();
                        foreach (var illItem in childILSItem)
                        {
                            item.Children.Remove(illItem);
                        }
                        if (item.Children.Count == 0)
                        {
                            childStateItem.Children.Remove(item);
                        }

                    }
                }
                else
                {
                    // Without isUpdateONOFF this empties the whole state node, including children
                    // that are not rear upper nodes.
                    childStateItem.Children.Clear();
                }
                if (childStateItem.Children.Count == 0)
                {
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[parentTabIndex].Children.Remove(childStateItem);
                }
            }


        }

        /// <summary>
        /// Resets the view model's own selections and reloads the option and pattern lists; through
        /// the setter, a value of null never calls ClearRearUperILSItems, so FunctionStepList and
        /// the tree are not changed here.
        /// </summary>
        public void ClearRearUpperNorvinorItems()
        {
            RearUpperILSChecked = null;
            // Empty lists make the BindData call below fetch fresh lists, so options lose their
            // earlier IsChecked states.
            RearUpperNorvinorILSList = new List<CommonNorvinorILS>();
            _selectedRearUpperNorvinorILS = new CommonNorvinorILS();
            FlashPatternsList = new ObservableCollection<FlashPatterns>();
            BindData();
        }



        #endregion


    }
}
