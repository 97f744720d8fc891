/*
 * Builds the relay tab's list of ActiveRelayHL rows from path-finder relays fetched through
 * RelaysTask, and keeps those rows and the config tree in step with the main view model's
 * ButtonConfig.FunctionStepList. State is shared through ViewModelLocator singletons: the config
 * tree, the main view model and the PA640 view model, whose selected step drives removals in
 * all-primary mode. BindExistingItem shows the required order. It first clears the tree and
 * rebuilds the rows through ResetPathFinderRelay, then replays the stored relay steps onto the
 * fresh rows and back into the main view model.
 */
using GalaSoft.MvvmLight;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Business;
using RENRELIO.Business.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace RENRELIO
{
    public class RelayPA640ViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// Backing field only; the getter recomputes it on every read, so a value passed to the
        /// setter is replaced by the next read.
        /// </summary>
        int _CBRelay;
        private ObservableCollection<ActiveRelayHL> _relayRelayList;
        /// <summary>
        /// Resolved once, when the view model is constructed, so the locator's config tree and main
        /// view model must already exist by then.
        /// </summary>
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;

        #region SST Relays

        public int CBRelay
        {
            get
            {
                // Position of the first tree node whose TabId is the relay tab. Other methods use
                // it to index TreeItemsList directly.
                _CBRelay = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay).FirstOrDefault());
                return _CBRelay;
            }
            set { _CBRelay = value; }
        }
        public RelayPA640ViewModel()
        {
            // Rows exist as soon as the view model does, so bindings see a filled list without an
            // explicit call.
            BindRelayTab();
        }

        public ObservableCollection<ActiveRelayHL> RelayRelayList
        {
            get { return _relayRelayList; }
            set
            {
                _relayRelayList = value;
                // BindRelayTab swaps in a whole new collection, so the change notification is what
                // makes bound views pick up the new instance.
                RaisePropertyChanged("RelayRelayList");
            }
        }

        public void BindRelayTab()
        {
            // Replaced rather than cleared, so any selection state on earlier rows is dropped.
            // Later Adds go into the collection that has already been announced to bindings.
            RelayRelayList = new ObservableCollection<ActiveRelayHL>();

            List<PathFinderRelays> pathFinderRelaysLst = LazyInstance<RelaysTask>.Instance.GetPathFinderRelays();

            if (pathFinderRelaysLst != null && pathFinderRelaysLst.Count > 0)
            {
                foreach (PathFinderRelays pathRelay in pathFinderRelaysLst)
                {
                    // PID values are stored as hexadecimal strings. For example, "1A" gives 26 and
                    // "FF" gives 255. A non-hex string throws FormatException, and a value above
                    // FF throws OverflowException.
                    Byte pid = Convert.ToByte(pathRelay.PID, 16);
                    Byte pwmpid = Convert.ToByte(pathRelay.PWMPID, 16);
                    Byte pwmcruisevalue = Convert.ToByte(pathRelay.PWMCruiseValue, 16);
                    Byte pwmlowpowervalue = Convert.ToByte(pathRelay.PWMLowPowerValue, 16);
                    // Every row starts unselected, with no cruise, low-power or phase flags.
                    // BindExistingFunctions later sets these from the saved steps.
                    RelayRelayList.Add(new ActiveRelayHL
                    {
                        PathFinderRelayID = pathRelay.PathFinderRelayID,
                        IsSelected = false,
                        PhaseEnabled = false,
                        OptionName = pathRelay.RelayFunctionName,
                        IsCruise = false,
                        IsLowPower = false,
                        PID = pid,
                        PWMCruiseValue = pwmcruisevalue,
                        PWMPID = pwmpid,
                        PWMLowPowerValue = pwmlowpowervalue,
                        GroupName = Convert.ToString(pathRelay.RelayFunctionName).Trim(),
                    });
                }
            }
        }


        /// <summary>
        /// Clears each row's flags and gives it empty phase and pattern choices, keeping the same
        /// rows and collection instance.
        /// </summary>
        public void ResetUI()
        {
            if (RelayRelayList != null)
            {
                foreach (var relay in RelayRelayList)
                {
                    relay.PhaseEnabled = false;
                    relay.IsSelected = false;
                    relay.IsCruise = false;
                    relay.IsLowPower = false;
                    relay.SelectedPhaseOption = new SubItems();
                    relay.SelectedPatternOption = new SubItems();
                }
            }
        }

        public void RemoveExistingItems(int configid, string parent, int ParentID, string child)
        {
            MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
            // Candidate relay steps are those whose ParentId matches the given parent id; the mode
            // check below narrows them further.
            var funcStepLst = mainVM.ButtonConfig.FunctionStepList.Where(x => x.ParentId == ParentID && x.TabType == TabTypes.Relay).ToList();
            Int32 stepId = 0;
            string stepTitle = string.Empty;
            // In all-primary mode the PA640 view model's currently selected step picks both the
            // step id and the tree title. In any other mode, stepTitle stays empty and matching
            // goes by Session.ButtonStatus instead.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.SIREN_PROPERTY_ALLPRIMARY)
            {
                stepId = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                funcStepLst = funcStepLst.Where(x => x.CommonMainFunctionId == configid && x.Id == stepId).ToList();
            }
            else
            {
                funcStepLst = funcStepLst.Where(x => x.ButtonState == Session.ButtonStatus && x.CommonMainFunctionId == configid).ToList();
            }

            if (funcStepLst != null && funcStepLst.Any())
            {
                foreach (var row in funcStepLst)
                {
                    // Each matching step is replaced at the same index, so the list's slot order
                    // is kept. The replacement keeps only Id, Step and ButtonState and zeroes the
                    // function bytes; every other field takes its default.
                    int index = mainVM.ButtonConfig.FunctionStepList.IndexOf(row);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(index);
                    mainVM.ButtonConfig.FunctionStepList.Insert(index, new CommonModel
                    {
                        Id = row.Id,
                        Step = row.Step,
                        FunctData = 0x00,
                        FunctMID = 0x00,
                        FunctPID = 0x00,
                        ButtonState = row.ButtonState
                    });
                }
            }

            int tabindex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay).FirstOrDefault());
            if (tabindex >= 0)
            {
                // In all-primary mode, children are matched on their Step against the selected
                // step title; otherwise the next line matches them on Name against the button
                // status.
                var tabsitem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[tabindex].Children.Where(x => x.Step == stepTitle).ToList();
                if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.SIREN_PROPERTY_ALLPRIMARY)
                {
                    tabsitem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[tabindex].Children.Where(x => x.Name == Convert.ToString(Session.ButtonStatus)).ToList();
                }

                if (tabsitem != null && tabsitem.Count > 0)
                {
                    foreach (var tabitem in tabsitem)
                    {
                        var stepitem = tabitem.Children.Where(x => x.Name == parent).FirstOrDefault();
                        if (stepitem != null && stepitem.Children.Count > 0)
                        {
                            // Iterating over a ToList copy lets children be removed from
                            // stepitem.Children inside the loop without breaking enumeration.
                            foreach (var item in stepitem.Children.ToList())
                            {
                                if (item.Id == configid)
                                {
                                    stepitem.Children.Remove(item);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clears the relay tree node for the current button state, then rebuilds all rows from the
        /// relay source.
        /// </summary>
        public void ResetPathFinderRelay()
        {
            ButtonStatusClearTree();
            BindRelayTab();
        }
        public void ButtonStatusClearTree()
        {
            string btnStatus = Convert.ToString(Session.ButtonStatus);
            // The Count check below confirms that a matching node exists before nodeIndex is used,
            // so the index is not -1 when it is accessed.
            int nodeIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay && x.ButtonState == btnStatus).FirstOrDefault());
            var relayTree = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay && x.ButtonState == btnStatus).ToList();
            if (relayTree != null && relayTree.Count > 0)
            {
                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[nodeIndex].Children.Clear();
            }
        }
        /// <summary>
        /// Same as ButtonStatusClearTree but without the button-state filter, so it empties the
        /// first relay node whatever its state.
        /// </summary>
        public void ClearTree()
        {
            int nodeIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay).FirstOrDefault());
            var relayTree = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.Relay).ToList();
            if (relayTree != null && relayTree.Count > 0)
            {
                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[nodeIndex].Children.Clear();
            }
        }
        public void BindExistingItem()
        {
            // Starts from an empty tree and freshly built rows, so replayed steps are not applied
            // on top of stale selections.
            ClearAllTabItems();
            var functionSteps = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.Relay).ToList();
            foreach (var fl in functionSteps)
            {
                // Only steps for the current button state mark rows as selected. The
                // FunctArrayIndex call below runs for every relay step that has both a title and a
                // parent title, whatever its button state.
                if (!string.IsNullOrEmpty(fl.ParentTitle) && fl.ButtonState == Session.ButtonStatus)
                    BindExistingFunctions(fl);

                if (!string.IsNullOrEmpty(fl.Title) && !string.IsNullOrEmpty(fl.ParentTitle))
                    mainVM.FunctArrayIndex(CBRelay, fl.Title, "", fl.CommonMainFunctionId, fl.Step, fl.ParentTitle);
            }
        }

        public void ClearAllTabItems()
        {
            // Empties the relay node found through CBRelay, then ResetPathFinderRelay clears the
            // node for the current button state and rebuilds the rows.
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Clear();
            ResetPathFinderRelay();
        }

        public void BindExistingFunctions(CommonModel commonModel)
        {
            // Steps without a title are ignored, and RelayRelayList must already hold rows;
            // otherwise nothing is marked.
            if (commonModel != null && !string.IsNullOrEmpty(commonModel.Title) && commonModel.Title != "")
            {
                if (RelayRelayList != null && RelayRelayList.Count > 0)
                {
                    // The rows that get updated are those of the locator's registered
                    // RelayPA640ViewModel instance.
                    var relaylst = ViewModelLocator.Instance.RelayPA640ViewModelInstance.RelayRelayList;
                    if (relaylst != null)
                    {
                        foreach (ActiveRelayHL relaylistItem in relaylst)
                        {
                            if (relaylistItem.PathFinderRelayID == commonModel.ParentId)
                            {
                                relaylistItem.OptionName = commonModel.ParentTitle;
                                // The titles "Cruise" and "Low Power" only set their flags. Any
                                // other non-empty title is split on '-'. The first part picks the
                                // pattern option whose name contains it, and the second part, if
                                // present, picks the phase option the same way. For example,
                                // "Flash-2" selects a pattern containing "Flash" and a phase
                                // containing "2".
                                if (commonModel.Title == "Cruise")
                                {
                                    relaylistItem.IsCruise = true;
                                }
                                else if (commonModel.Title == "Low Power")
                                {
                                    relaylistItem.IsLowPower = true;
                                }
                                else if (!string.IsNullOrEmpty(commonModel.Title) && commonModel.Title != "" && commonModel.Title.Split('-').Length != 0)
                                {
                                    var selectedpatternItem = relaylistItem.PatternOptions.Where(x => x.Name.Contains(commonModel.Title.Split('-')[0])).FirstOrDefault();
                                    if (selectedpatternItem != null)
                                        relaylistItem.SelectedPatternOption = selectedpatternItem;

                                    if (commonModel.Title.Split('-').Length > 1)
                                    {
                                        string phasestr = commonModel.Title.Split('-')[1];
                                        var selectedphaseItem = relaylistItem.PhaseOptions.Where(x => x.Name.Contains(phasestr)).FirstOrDefault();
                                        if (selectedphaseItem != null)
                                            relaylistItem.SelectedPhaseOption = selectedphaseItem;
                                    }
                                }
                                // The row is marked selected whenever its PathFinderRelayID
                                // matches, even if no pattern or phase option matched the title.
                                relaylistItem.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
