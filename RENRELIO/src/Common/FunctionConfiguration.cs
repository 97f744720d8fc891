/*
 * Saves siren button function choices. It toggles entries in the FunctionStepList of the current
 * button configuration, or of the global setting feature, and mirrors each change into the
 * configuration tree. SaveFunction and SaveGlobalSettings turn a tab id into a tree list position,
 * check the limit with ValidateNumberOfFunction, store the change through SaveItem or
 * SaveGlobalItem, retry ON/OFF groups through OnOffGroupItemUpdate, and then update the tree
 * through BindTreeItem or BindGlobalTreeItem. A stored function occupies a list entry with a
 * non-empty Title, and clearing replaces it with a blank entry that later counts as a free slot.
 * The current state is Session.ButtonStatus, or the selected step of the PA640 view model when the
 * button's property type is the PA640 siren.
 */
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace RENRELIO.Common
{
    public class FunctionConfiguration
    {
        #region Private Member Variables

        /// <summary>
        /// Set by the static constructor and only read by Instance, so it holds an object from the
        /// moment the type is initialised.
        /// </summary>
        private static FunctionConfiguration _instance;
        /// <summary>
        /// These three references are read from ViewModelLocator.Instance when the object is
        /// constructed. If the locator later returns different view model objects, this class keeps
        /// working on the ones it captured.
        /// </summary>
        private ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        private MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        private PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;
        #endregion
        #region Public Properties

        public static FunctionConfiguration Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        #region Constructor

        public FunctionConfiguration()
        {
        }

        /// <summary>
        /// Runs once, before Instance is first read, so the view model fields above are read from
        /// the locator at that moment.
        /// </summary>
        static FunctionConfiguration()
        {
            _instance = new FunctionConfiguration();
        }

        #endregion

        #region Public members

        /// <summary>
        /// Adds or toggles one function option for the current button state or PA640 step. The
        /// result is written into ButtonConfig.FunctionStepList and mirrored into the configuration
        /// tree. It returns false when the per-step limit is reached or when no free slot is
        /// found, even after an ON/OFF group update frees the other option's slot.
        /// </summary>
        public bool SaveFunction(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int mainSirenFunctionId = 0, bool isSaveButtonPressed = true, int ConfigId = -1)
        {
            // Stays 0 when treeId is 0, so tab id 0 always maps to list position 0 without a
            // lookup.
            int index = 0;

            bool isSaved = true;
            try
            {
                if (treeId != 0)
                {
                    // FirstOrDefault yields null when no tab has this TabId. IndexOf(null) then
                    // gives -1, and treeId keeps the raw tab id.
                    index = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == treeId).FirstOrDefault());
                }
                if (index != -1)
                {
                    // From here on, treeId is a position in TreeItemsList, not a TabId. For
                    // example, a tab with TabId 5 stored third in the list turns treeId into 2,
                    // and every callee indexes TreeItemsList with it.
                    treeId = index;
                }
                // The limit is only checked when an option is being switched on. Unchecking goes
                // straight to SaveItem, which frees the option's slot.
                if (clickedItem.IsChecked)
                {
                    isSaved = ValidateNumberOfFunction();
                }
                if (isSaved)
                {
                    isSaved = SaveItem(selectedItem, clickedItem, treeId, mainSirenFunctionId, isSaveButtonPressed);
                    // A false result from SaveItem means no free slot was taken. ON/OFF options
                    // get a second chance: OnOffGroupItemUpdate frees the slot of the option
                    // being switched off, and SaveItem then fills it.
                    if (isSaved == false)
                    {
                        // Because of short-circuit evaluation, SaveItem runs a second time only
                        // when the clicked option is named ON or OFF; OnOffGroupItemUpdate returns
                        // false for any other name.
                        isSaved = OnOffGroupItemUpdate(selectedItem, clickedItem, treeId) && SaveItem(selectedItem, clickedItem, treeId, mainSirenFunctionId, isSaveButtonPressed);
                        if (isSaved)
                        {
                            BindTreeItem(selectedItem, clickedItem, treeId, ConfigId);
                        }
                        // This path returns before the control panel image visibility below is
                        // updated.
                        return isSaved;
                    }

                    // The tree is bound only after the list change succeeded, so a refused or
                    // failed save leaves the tree untouched.
                    BindTreeItem(selectedItem, clickedItem, treeId, ConfigId);

                    //For PA550 control panel Image display
                    if (ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren != null)
                    {
                        // Visibility follows all options of the function, not just the clicked
                        // one: any checked option shows the image, and none collapses it.
                        if (selectedItem.Options.Any(x => x.IsChecked == true))
                        {
                            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = Visibility.Visible;
                        }
                        else
                        {
                            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren.SelectedImageVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                isSaved = false;
                throw e;
            }
            return isSaved;
        }

        /// <summary>
        /// Same flow as SaveFunction, but it writes into the shared list of
        /// ButtonConfiguration[Constants.GlobalSettingFeature] and the global tree, and it passes
        /// mainSirenFunctionId through as the tree ConfigId.
        /// </summary>
        public bool SaveGlobalSettings(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int mainSirenFunctionId = 0)
        {
            int index = 0;

            bool isSaved = true;
            try
            {
                if (treeId != 0)
                {
                    // Same mapping from tab id to list position as in SaveFunction; an unknown
                    // TabId leaves treeId unchanged.
                    index = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == treeId).FirstOrDefault());
                }
                if (index != -1)
                {
                    treeId = index;
                }
                if (clickedItem.IsChecked)
                {
                    isSaved = ValidateNumberOfFunction();
                }

                if (isSaved)
                {
                    isSaved = SaveGlobalItem(selectedItem, clickedItem, treeId, mainSirenFunctionId);
                    if (isSaved == false)
                    {
                        // Here the tree is bound after OnOffGroupItemUpdate alone, with no second
                        // SaveGlobalItem call. That method edits
                        // mainVM.ButtonConfig.FunctionStepList, not the global setting list.
                        isSaved = OnOffGroupItemUpdate(selectedItem, clickedItem, treeId);
                        if (isSaved)
                        {
                            BindGlobalTreeItem(selectedItem, clickedItem, treeId, mainSirenFunctionId);
                        }
                        return isSaved;
                    }
                    // mainSirenFunctionId is passed as ConfigId, so the default 0 takes the
                    // Id-match branch of BindGlobalTreeItem rather than the ConfigId -1 path.
                    BindGlobalTreeItem(selectedItem, clickedItem, treeId, mainSirenFunctionId);
                }
            }
            catch (Exception e)
            {
                isSaved = false;
                throw e;
            }
            return isSaved;
        }

        public bool SaveGlobalItem(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int mainSirenFunctionId)
        {
            bool result = false;

            // The match uses only the option name and the parent function name. Step, button state
            // and tab type are not compared.
            CommonModel common = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Where(x => x.Title == clickedItem.Name && x.ParentTitle == selectedItem.Name).FirstOrDefault();

            if (common != null)
            {
                // The cleared entry is appended at the end instead of keeping its position, and it
                // keeps only Id, Step and ButtonState. Its empty Title makes it a free slot for
                // the next save.
                Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Remove(common);
                Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Add(new CommonModel()
                {
                    Id = common.Id,
                    Step = common.Step,
                    FunctData = 0,
                    FunctMID = 0,
                    FunctPID = 0,
                    ButtonState = common.ButtonState
                });
                result = true;
                return result;
            }

            int count = 0;

            // A slot is free when its Title is empty, and only the first free slot is filled. When
            // none is free, result stays false and nothing is stored.
            List<CommonModel> commonList = Session.ButtonConfiguration[Constants.GlobalSettingFeature].FunctionStepList.Where(x => string.IsNullOrEmpty(x.Title)).ToList();

            foreach (CommonModel function in commonList)
            {
                if (count == 0)
                {
                    function.Title = clickedItem.Name;
                    // TabType is read from the tree list entry at position treeId, so treeId must
                    // already be a list position here.
                    function.TabType = configTreeVM.TreeItemsList[treeId].TabType;
                    function.FunctMID = clickedItem.MID;
                    function.FunctPID = clickedItem.PID;
                    function.FunctData = clickedItem.Data;
                    function.ParentTitle = selectedItem.Name;
                    // CommonMainFunctionId ties the slot to a main siren function;
                    // ClearTreeItemsByMainSirenFunctionId later finds entries by this value.
                    function.CommonMainFunctionId = mainSirenFunctionId;
                    function.ParentId = clickedItem.ParentID;
                    count = 1;
                    result = true;
                    break;
                }
            }

            return result;
        }

        public void BindGlobalTreeItem(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int ConfigId)
        {
            // Tree leaves are labelled with the current button state, or with the title of the
            // selected PA640 step for a PA640 siren.
            string stepName = Convert.ToString(Session.ButtonStatus);

            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
            {
                stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }

            if (treeId == 9)//For Phone numbers  and ContactID as they are singleline
            {
                stepName = "ON";
            }

            int tabId = treeId;
            string childData = clickedItem.Name;
            string parent = selectedItem.Name;
            TreeItems item;

            // With ConfigId -1 the leaf keeps the default Id of TreeItems. Any other value is
            // stored so that a later call can find and replace this leaf by Id.
            if (ConfigId != -1)
            {
                item = new TreeItems()
                {
                    Name = childData,
                    TabId = tabId,
                    Id = ConfigId,
                    ButtonState = stepName,
                    Step = stepName
                };
            }
            else
            {
                item = new TreeItems()
                {
                    Name = childData,
                    TabId = tabId,
                    ButtonState = stepName,
                    Step = stepName
                };
            }

            // When the tab already has nodes, the function node named after the parent function is
            // created if it is missing, and at most one existing leaf under it is swapped for the
            // new one.
            if (configTreeVM.TreeItemsList[tabId].Children.Count > 0)
            {
                if (!configTreeVM.TreeItemsList[tabId].Children.Any(x => x.Name == parent))
                {
                    configTreeVM.TreeItemsList[tabId].Children.Add(new TreeItems()
                    {
                        Name = parent,
                        TabId = tabId
                    });
                }

                // An empty option name adds only the function node, with no leaf.
                if (!string.IsNullOrEmpty(childData) && childData != "")
                {
                    TreeItems parentItem = configTreeVM.TreeItemsList[tabId].Children
                                                                        .Where(x => x.Name == parent)
                                                                        .FirstOrDefault();
                    if (parentItem != null)
                    {
                        // The leaf to remove is chosen in this order: a leaf with the same
                        // ConfigId, else one with the same name, else the first leaf. For example,
                        // if function node X holds leaf A and the new leaf B has ConfigId -1, A is
                        // removed and B is added, so X then holds only B.
                        if (ConfigId >= 0 && parentItem.Children.Any(x => x.Id == ConfigId))
                        {
                            // For ConfigId 2, the leaf with that Id is kept and the new leaf is
                            // added beside it.
                            if (ConfigId != 2)
                            {
                                parentItem.Children.Remove(parentItem.Children
                                    .Where(x => x.Id == ConfigId)
                                    .FirstOrDefault());
                            }
                        }
                        else if (parentItem.Children.Any(x => x.Name == childData))
                        {
                            parentItem.Children.Remove(parentItem.Children
                                                                .Where(x => x.Name == childData)
                                                                .FirstOrDefault());
                        }
                        else
                        {
                            if (parentItem.Children.Count > 0)
                            {
                                parentItem.Children.Remove(parentItem.Children.FirstOrDefault());
                            }
                        }

                        parentItem.Children.Add<TreeItems>(item);
                    }
                }
            }
            else
            {
                // For the first node of this tab, the function node and its leaf are added
                // together, even when the option name is empty.
                configTreeVM.TreeItemsList[tabId].Children.Add<TreeItems>(new TreeItems()
                {
                    Name = parent,
                    TabId = tabId
                });
                TreeItems parentTreeItem = configTreeVM.TreeItemsList[tabId].Children
                                                                        .Where(x => x.Name == parent)
                                                                        .FirstOrDefault();
                if (parentTreeItem != null)
                {
                    parentTreeItem.Children.Add(item);
                }
            }

            //Children Nodes Sorted in ascending order
            if (configTreeVM.TreeItemsList[tabId].Children.Count > 0)
            {
                List<TreeItems> parentChildItems = configTreeVM.TreeItemsList[tabId].Children.OrderBy(x => x.Name).ToList();

                //Sorting
                for (int i = 0; i < configTreeVM.TreeItemsList[tabId].Children.Count; i++)
                {
                    if (parentChildItems.Count < i)
                    {
                        configTreeVM.TreeItemsList[tabId].Children[i].Name = parentChildItems[i].Name;
                        configTreeVM.TreeItemsList[tabId].Children[i].Id = parentChildItems[i].Id;
                        configTreeVM.TreeItemsList[tabId].Children[i].Children = parentChildItems[i].Children;
                        configTreeVM.TreeItemsList[tabId].Children[i].ButtonState = parentChildItems[i].ButtonState;
                        configTreeVM.TreeItemsList[tabId].Children[i].IsExpanded = parentChildItems[i].IsExpanded;
                        configTreeVM.TreeItemsList[tabId].Children[i].Step = parentChildItems[i].Step;
                        configTreeVM.TreeItemsList[tabId].Children[i].TabId = parentChildItems[i].TabId;
                        configTreeVM.TreeItemsList[tabId].Children[i].TabType = parentChildItems[i].TabType;
                        configTreeVM.TreeItemsList[tabId].Children[i].TreeValueType = parentChildItems[i].TreeValueType;
                    }
                }
            }

            configTreeVM.TreeItemsList[tabId].Children = MainViewModel.Instance.TreeItemsInOrder(configTreeVM.TreeItemsList[tabId].Children);
        }

        public void BindTreeItem(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int ConfigId)
        {
            // Same step name rule as BindGlobalTreeItem, including the fixed "ON" label for list
            // position 9.
            string stepName = Convert.ToString(Session.ButtonStatus);

            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
            {
                stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }

            if (treeId == 9)//For Phone numbers  and ContactID as they are singleline
            {
                stepName = "ON";
            }

            // The tree edit itself is delegated to MainViewModel.FunctArrayIndex. It receives the
            // list position, option name, an empty string, ConfigId, step name and function name,
            // in that order.
            MainViewModel.Instance.FunctArrayIndex(treeId, clickedItem.Name, "", ConfigId, stepName, selectedItem.Name);
        }

        /// <summary>
        /// To update already configured functions for on/off group items
        /// </summary>
        /// <param name="selectedItem">Selected Item</param>
        /// <param name="clickedItem">Clicked Item</param>
        /// <param name="treeId">TreeId</param>
        /// <returns>Returns true only for on/off items</returns>
        public bool OnOffGroupItemUpdate(SirenFunctions selectedItem, SubItems clickedItem, int treeId)
        {
            bool isSaved = false;
            // Only options named exactly ON or OFF are treated as a group. Any other name returns
            // false with nothing changed, so the retry in SaveFunction fails for them.
            if (clickedItem.Name.ToString() == "ON" || clickedItem.Name.ToString() == "OFF")
            {
                // Regular buttons match tree step nodes and list entries by button state. PA640
                // sirens use the selected step's Title and Id instead.
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
                {
                    // Under the tab at position treeId, every leaf of this function's node for the
                    // current state is removed, so the tree stops showing the previous ON or OFF
                    // choice. The caller's bind step adds the new leaf afterwards.
                    List<TreeItems> stepFunctionTreeItem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[treeId]
                                                       .Children
                                                       .Where(x => x.Name == Convert.ToString(Session.ButtonStatus))
                                                       .ToList();

                    foreach (TreeItems item in stepFunctionTreeItem)
                    {
                        List<TreeItems> functionTitlesTreeItem = item.Children.Where(x => x.Name == selectedItem.Name.ToString()).ToList();

                        foreach (TreeItems functionItem in functionTitlesTreeItem)
                        {
                            functionItem.Children.Clear();
                        }
                    }

                    // The options act as a radio group. The clicked one is set checked, every
                    // other one is unchecked, and the stored entry of each unchecked option for
                    // this state is blanked.
                    foreach (SubItems sub in selectedItem.Options)
                    {
                        if (sub.Name != clickedItem.Name.ToString())
                        {
                            sub.IsChecked = false;

                            // Only the first matching entry per option is blanked; the TabType of
                            // the entry, cast to int, must equal treeId.
                            CommonModel function = mainVM.ButtonConfig.FunctionStepList
                                .Where(x => (int)x.TabType == treeId &&
                                            x.ParentTitle == selectedItem.Name &&
                                            x.Title == sub.Name &&
                                            x.ButtonState == Session.ButtonStatus)
                                .FirstOrDefault();

                            if (function != null)
                            {
                                mainVM.ButtonConfig.FunctionStepList.Remove(function);
                                // The blank entry is appended at the end with its Id taken from
                                // the button state. Its empty Title makes it the free slot that
                                // the second SaveItem call in SaveFunction fills.
                                mainVM.ButtonConfig.FunctionStepList.Add(new CommonModel()
                                {
                                    Id = Convert.ToInt32(Session.ButtonStatus),
                                    Step = function.Step,
                                    ButtonState = function.ButtonState,
                                    FunctData = 0,
                                    FunctMID = 0,
                                    FunctPID = 0
                                });
                            }
                        }
                        else
                        {
                            sub.IsChecked = true;
                        }
                    }
                }
                else
                {
                    // Step title and Id are read once from the selected PA640 step and reused for
                    // both the tree lookup and the list lookup.
                    string selectedStep = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                    int stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;

                    List<TreeItems> stepFunctionTreeItem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[treeId]
                                                      .Children
                                                      .Where(x => x.Name == selectedStep)
                                                      .ToList();

                    foreach (TreeItems item in stepFunctionTreeItem)
                    {
                        List<TreeItems> functionTitlesTreeItem = item.Children
                                                        .Where(x => x.Name == selectedItem.Name.ToString())
                                                        .ToList();

                        foreach (TreeItems functionItem in functionTitlesTreeItem)
                        {
                            functionItem.Children.Clear();
                        }
                    }

                    foreach (SubItems sub in selectedItem.Options)
                    {
                        if (sub.Name != clickedItem.Name.ToString())
                        {
                            sub.IsChecked = false;

                            CommonModel function = mainVM.ButtonConfig.FunctionStepList
                                .Where(x => (int)x.TabType == treeId && x.ParentTitle == selectedItem.Name && x.Title == sub.Name && x.Step == selectedStep)
                                .FirstOrDefault();

                            if (function != null)
                            {
                                mainVM.ButtonConfig.FunctionStepList.Remove(function);
                                // In the PA640 branch, the blank entry gets the step Id and keeps
                                // Step, but ButtonState is left at its default.
                                mainVM.ButtonConfig.FunctionStepList.Add(new CommonModel()
                                {
                                    Id = stepId,
                                    Step = function.Step,
                                    FunctData = 0,
                                    FunctMID = 0,
                                    FunctPID = 0
                                });
                            }
                        }
                        else
                        {
                            sub.IsChecked = true;
                        }
                    }
                }
                // True is returned for any ON or OFF click, even when no entry was found to blank.
                isSaved = true;
            }
            return isSaved;
        }

        public bool SaveItem(SirenFunctions selectedItem, SubItems clickedItem, int treeId, int mainSirenFunctionId = 0, bool isSaveButtonPressed = true)
        {
            bool isSaved = false;
            // A null or empty list is replaced by a new empty list and reported as saved, although
            // nothing is stored for the clicked option.
            if (mainVM.ButtonConfig.FunctionStepList != null && mainVM.ButtonConfig.FunctionStepList.Count > 0)
            {
                CommonModel common = new CommonModel();
                // stepId and step identify the current state: the button status as a number and as
                // text, or the selected PA640 step's Id and Title.
                int stepId = Convert.ToInt32(Session.ButtonStatus);
                string step = Convert.ToString(Session.ButtonStatus);

                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
                {
                    stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                    step = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                }

                // If an entry already holds this option for the same tab type, function and step
                // Id, the click switches that option off.
                common = mainVM.ButtonConfig.FunctionStepList
                    .Where(x => x.TabType == configTreeVM.TreeItemsList[treeId].TabType && x.Title == clickedItem.Name && x.ParentTitle == selectedItem.Name && x.Id == stepId)
                    .FirstOrDefault();

                if (common != null)
                {
                    // Clearing removes the entry and appends a blank one with the same Id, Step
                    // and ButtonState. The blank entry later counts as a free slot, and its place
                    // in the list moves to the end.
                    mainVM.ButtonConfig.FunctionStepList.Remove(common);
                    mainVM.ButtonConfig.FunctionStepList.Add(new CommonModel()
                    {
                        Id = common.Id,
                        Step = common.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = common.ButtonState
                    });
                    isSaved = true;

                    return isSaved;
                }

                int count = 0;
                // Regular buttons search for free slots among entries of the current button state.
                // The PA640 branch instead searches entries whose Id is the selected step's Id.
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)//not PA640
                {
                    foreach (CommonModel function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.ButtonState == Session.ButtonStatus).ToList())
                    {
                        if (string.IsNullOrEmpty(function.Title) && count == 0)
                        {
                            // Title marks the slot as used, and it is written only when the option
                            // is checked or the save button was pressed. Otherwise the slot
                            // receives the codes but keeps an empty Title, so it still counts as
                            // free.
                            if ((clickedItem.IsChecked) || isSaveButtonPressed)
                            {
                                function.Title = clickedItem.Name;
                            }
                            // Id, Step and ButtonState are rewritten from the button status, so
                            // the slot belongs to the current state from now on.
                            function.Id = Convert.ToInt32(Session.ButtonStatus);
                            function.Step = Convert.ToString(Session.ButtonStatus);
                            function.TabType = configTreeVM.TreeItemsList[treeId].TabType;
                            function.FunctMID = clickedItem.MID;
                            function.FunctPID = clickedItem.PID;
                            function.FunctData = clickedItem.Data;
                            function.ParentTitle = selectedItem.Name;
                            function.CommonMainFunctionId = mainSirenFunctionId;
                            function.ButtonState = Session.ButtonStatus;
                            function.ParentId = clickedItem.ParentID;
                            count = 1;
                            isSaved = true;
                            break;
                        }
                    }

                    // No free slot was found for this state, so returning false lets SaveFunction
                    // try the ON/OFF group update.
                    if (count == 0)
                    {
                        isSaved = false;
                    }
                }
                else// (PA640)
                {
                    int count1 = 0;
                    // Only entries of the selected step are candidates, so every step uses its own
                    // share of the list.
                    foreach (CommonModel function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.Id == stepId).ToList())
                    {
                        if (string.IsNullOrEmpty(function.Title) && count1 == 0)
                        {
                            if ((clickedItem.IsChecked) || isSaveButtonPressed)
                            {
                                function.Title = clickedItem.Name;
                            }
                            function.Id = stepId;
                            function.Step = step;
                            function.TabType = configTreeVM.TreeItemsList[treeId].TabType;
                            function.FunctMID = clickedItem.MID;
                            function.FunctPID = clickedItem.PID;
                            function.FunctData = clickedItem.Data;
                            function.CommonMainFunctionId = mainSirenFunctionId;
                            function.ParentTitle = selectedItem.Name;
                            function.ParentId = clickedItem.ParentID;
                            count1 = 1;
                            isSaved = true;
                            break;
                        }
                    }

                    if (count1 == 0)
                    {
                        isSaved = false;
                    }
                }
            }
            else
            {
                mainVM.ButtonConfig.FunctionStepList = new List<CommonModel>();
                isSaved = true;
            }
            return isSaved;
        }

        /// <summary>
        /// To check whether function is overloaded only for PA640
        /// </summary>
        /// <returns>True -> if its not overloaded </returns>
        public bool ValidateNumberOfFunction()
        {
            bool isValid = true;
            // Regular buttons allow SIREN_MAX_ON_OFF_FUNCTIONS used slots per button state. A new
            // function is refused once that many entries with a non-empty Title exist for the
            // state.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
            {
                if (mainVM.ButtonConfig.FunctionStepList.Where(x => x.ButtonState == Session.ButtonStatus && !string.IsNullOrEmpty(x.Title)).Count() >= Session.SIREN_MAX_ON_OFF_FUNCTIONS)
                {
                    isValid = false;
                }
            }
            else
            {
                // PA640 sirens split SIREN_MAX_FUNCTIONS across all steps by integer division. For
                // example, with a maximum of 20 and 3 steps, max is 6, and a seventh function in
                // one step is refused. NumberOfSteps must have a value and be non-zero, or this
                // code throws.
                int count = mainVM.ButtonConfig.FunctionStepList.Where(x => x.Id == pa640VM.StepList[pa640VM.SelectedStepIndex].Id && !string.IsNullOrEmpty(x.Title)).Count();
                int max = Session.SIREN_MAX_FUNCTIONS / mainVM.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value;
                if (count >= max)
                {
                    isValid = false;
                }
            }
            return isValid;
        }

        public void ClearTreeItemsByMainSirenFunctionId(int mainFunctionId, int treeId)
        {
            // Clears every function stored under one main siren function for the current state or
            // step, both in the tree and in FunctionStepList.
            int index;
            index = treeId;
            int stepId = (int)Session.ButtonStatus;
            string stepName = Convert.ToString(Session.ButtonStatus);

            // Tab id 0 is used directly as list position 0. Any other id is looked up, and an id
            // with no matching tab gives -1.
            if (index != 0)
            {
                index = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == treeId).FirstOrDefault());
            }

            // Nothing happens unless some entry has TabType PA640 and this CommonMainFunctionId.
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.PA640 && x.CommonMainFunctionId == mainFunctionId))
            {
                // The step defaults to the button status. A PA640 siren uses its selected step
                // instead, and the tree step node is found by that title.
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
                {
                    stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                    stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                }

                foreach (CommonModel function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.PA640 && x.CommonMainFunctionId == mainFunctionId && x.Id == stepId).ToList())
                {
                    // For each matching entry, the function node named by its ParentTitle under
                    // the current step node is emptied. It is then removed, since it has no leaves
                    // left.
                    List<TreeItems> stepFunctionTreeItems = configTreeVM.TreeItemsList[index].Children
                                                    .Where(x => x.Name == stepName)                                   
                                                    .ToList();

                    foreach (TreeItems item in stepFunctionTreeItems)
                    {
                        if (item.Children.Count > 0)
                        {
                            List<TreeItems> functionTitlesTreeItem = item.Children
                                            .Where(x => x.Name == function.ParentTitle.ToString())
                                            .ToList();

                            foreach (TreeItems functionItem in functionTitlesTreeItem)
                            {
                                functionItem.Children.Clear();
                            }

                            if (item.Children.Count > 0 && item.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault() != null)
                            {
                                if (item.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault().Children.Count() == 0)
                                {
                                    item.Children.Remove(item.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault());
                                }
                            }
                        }
                    }

                    if (configTreeVM.TreeItemsList[index].Children.Where(x => x.Name == stepName).Count() == 0)
                    {
                        configTreeVM.TreeItemsList[index].Children
                            .Remove(configTreeVM.TreeItemsList[index].Children.Where(x => x.Name == stepName).FirstOrDefault());
                    }
                }

                // Matching entries are blanked in place with RemoveAt and Insert at the same
                // index. The list keeps its length and order, so this index-based loop visits
                // every entry once.
                for (int i = 0; i < mainVM.ButtonConfig.FunctionStepList.ToList().Count; i++)
                {
                    if (mainVM.ButtonConfig.FunctionStepList[i].TabType == TabTypes.PA640 && mainVM.ButtonConfig.FunctionStepList[i].CommonMainFunctionId == mainFunctionId)
                    {
                        // Regular buttons compare the entry Id with the button status as a number.
                        // PA640 sirens compare it with the selected step's Id.
                        if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
                        {
                            if (mainVM.ButtonConfig.FunctionStepList[i].Id == (int)Session.ButtonStatus)
                            {
                                CommonModel removedFunction = mainVM.ButtonConfig.FunctionStepList[i];
                                int commonModelIndex = mainVM.ButtonConfig.FunctionStepList.IndexOf(removedFunction);
                                mainVM.ButtonConfig.FunctionStepList.RemoveAt(commonModelIndex);
                                mainVM.ButtonConfig.FunctionStepList.Insert(commonModelIndex, new CommonModel()
                                {
                                    Id = removedFunction.Id,
                                    Step = removedFunction.Step,
                                    FunctData = 0,
                                    FunctMID = 0,
                                    FunctPID = 0,
                                    ButtonState = removedFunction.ButtonState
                                });
                            }
                        }
                        else
                        {
                            stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                            if (mainVM.ButtonConfig.FunctionStepList[i].Id == stepId)
                            {
                                CommonModel removedFunction = mainVM.ButtonConfig.FunctionStepList[i];
                                int commonModelIndex = mainVM.ButtonConfig.FunctionStepList.IndexOf(removedFunction);
                                mainVM.ButtonConfig.FunctionStepList.RemoveAt(commonModelIndex);
                                mainVM.ButtonConfig.FunctionStepList.Insert(commonModelIndex, new CommonModel()
                                {
                                    Id = removedFunction.Id,
                                    Step = removedFunction.Step,
                                    FunctData = 0,
                                    FunctMID = 0,
                                    FunctPID = 0,
                                    ButtonState = removedFunction.ButtonState
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The number in the message is the limit ValidateNumberOfFunction counts for the input: per
        /// ON/OFF state, or the step formula for a step input. Both must be changed together.
        /// </summary>
        public void ShowErrorMessage()
        {
            // The per-state text is the default. It is replaced for PA640 sirens, matching the two
            // branches of ValidateNumberOfFunction.
            string message = "A Maximum of " + Session.SIREN_MAX_ON_OFF_FUNCTIONS + " Functions allowed Per State";
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.TORDALOR_PROP_PA640_SIREN)
            {
                // Integer division rounds down exactly as in the check. For example, a maximum of
                // 20 over 3 steps shows 6.
                message = "A Maximum of " + (Session.SIREN_MAX_FUNCTIONS / mainVM.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value) + " Functions allowed Per Step";
            }

            string caption = "Button Function Overload";
            // The box is modal with one OK button. The method returns after the user closes it and
            // changes no configuration state.
            MessageBox.Show(message, caption, MessageBoxButton.OK);
        }

        #endregion
    }
}
