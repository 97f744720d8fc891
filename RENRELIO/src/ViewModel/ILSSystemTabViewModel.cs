/*
 * Runs the ILS System tab: it builds three sub-tabs, each pairing a tab type with its view, and
 * rebuilds the tab's tree branch and three panel view models from the saved FunctionStepList. It
 * also saves and removes flash-pattern entries. BindExistingItem first clears the tree branch and
 * panels, then handles each ILSSystem step. For steps of the current button status it restores
 * panel state through BindExistingFunctions, and for each titled step it re-adds a tree node
 * through mainVM.FunctArrayIndex. SaveFlashPattern removes any earlier pattern for the same parent
 * title and then hands a SirenFunctions/SubItems pair to FunctionConfiguration. All tree work goes
 * through ILSSystemTreeIndex, which finds the ILSSystem node in the shared ConfigTreeViewModel
 * each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Windows.Controls;
using RENRELIO.Views.ILSSystemContentView;
using static RENRELIO.Business.Enums;
using RENRELIO.Business;
using System.Windows;
using System.Windows.Media.Animation;
using RENRELIO.Business.Entities;
using Newtonsoft.Json;
using RENRELIO.Common;

namespace RENRELIO.ViewModel
{
    /// <summary>
    /// Tab Item Class for ILS System functionality.
    /// </summary>
    public class ILSSystemTabViewModel : ExtendedViewModelBase
    {
        // Reference to the MainViewModel instance.
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;

        // Reference to the ConfigTreeViewModel instance.
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;

        /// <summary>
        /// Field initializers read mainVM and configTreeVM from ViewModelLocator.Instance before
        /// this body runs, and the body builds the tab list, so the tabs exist as soon as the view
        /// model is created.
        /// </summary>
        public ILSSystemTabViewModel()
        {
            LoadTabsForILSSystem();
        }

        #region Access Property

        //ILSSystem Tree Index of the Particular tab from the tab Tree using the ILSSystem tabId.
        private int _ILSSystemTreeIndex;
        public int ILSSystemTreeIndex
        {
            get
            {
                // Recomputed on every read, so the stored field is overwritten each time and a
                // value set through the setter is never returned. If no tree item has the
                // ILSSystem TabId, IndexOf gets null and returns -1, and the indexing into
                // TreeItemsList that follows would throw.
                return _ILSSystemTreeIndex = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ILSSystem).FirstOrDefault());
            }

            // Setter method to assinged ILSSystemTreeIndex on Change.
            set
            {
                _ILSSystemTreeIndex = value;
            }
        }

        // To hold the Tabs data for ILS System tab.
        private List<ILSSystemConfigTab> _Tabs;
        public List<ILSSystemConfigTab> Tabs
        {
            get
            {
                return _Tabs;
            }
            set
            {
                _Tabs = value;
                // The notification fires only when the whole list is replaced; Tabs is a plain
                // List, so adding or removing entries inside it raises nothing for a bound tab
                // control.
                RaisePropertyChanged("Tabs");
            }
        }

        // To hold the Selected Tab Index.
        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                // Setting the same index again raises no notification; for example, the first
                // LoadTabsForILSSystem call sets 0 while the field already holds its default 0, so
                // nothing is raised.
                if (value != _selectedTabIndex)
                {
                    _selectedTabIndex = value;
                    RaisePropertyChanged("SelectedTabIndex");
                }
            }
        }
        #endregion

        #region Binding of Tab Items

        /// <summary>
        /// Method to load Tabs for ILS System.
        /// </summary>
        public void LoadTabsForILSSystem()
        {
            // Initiallized the List.
            Tabs = new List<ILSSystemConfigTab>()
            {
               new ILSSystemConfigTab(ILSSystemTabTypes.NorvinorFront, new NorvinorFrontView()),
               new ILSSystemConfigTab(ILSSystemTabTypes.NorvinorRearLower, new NorvinorRearLowerView()),
               new ILSSystemConfigTab(ILSSystemTabTypes.NorvinorRearUpper, new NorvinorRearUpperView()),
            };
            // Index 0 selects NorvinorFront, the first entry in the order the list above is built.
            SelectedTabIndex = 0;
        }

        /// <summary>
        /// To bind the existing Details of FunctionStepLIst into TreeView UI.
        /// </summary>
        public void BindExistingItem()
        {
            // Clear all TreeView items of ILSSystem Tab
            ClearAllTabItems();

            // Get the list of detail from FunctionStepList.
            var lstItems = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystem).ToList();
            // lstItems is already a separate list made by ToList, so changes that the calls below
            // make to FunctionStepList do not affect this loop.
            foreach (var item in lstItems.ToList())
            {
                // Panel state is restored only for steps of the current Session.ButtonStatus,
                // while the tree gets an entry for every button state's step that has both a Title
                // and a ParentTitle.
                if (!string.IsNullOrEmpty(item.ParentTitle) && item.ButtonState == Session.ButtonStatus)
                {
                    BindExistingFunctions(item);
                }
                // A step missing Title or ParentTitle adds no tree node; the blank placeholders
                // that RemoveFlashPattern inserts set neither property.
                if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle))
                {
                    // Add items to the Tree index and update the On/Off state if exist. 
                    mainVM.FunctArrayIndex(ILSSystemTreeIndex, item.Title, string.Empty, -1, item.Step,item.ParentTitle);
                }
            }
        }

        /// <summary>
        /// Binding of Previous Functions into Respective Tab UI.
        /// </summary>
        /// <param name="commonModel"></param>
        public void BindExistingFunctions(CommonModel commonModel)
        {
            //Assigne the NorvinorRearLowerView Controls with provided Data.
            if (commonModel.CommonMainFunctionId == Convert.ToInt32(ILSSystemTabTypes.NorvinorRearLower))
            {
                // A flash-pattern step stores the pattern name itself as Title and is matched
                // against FlashPatternsList by name; any other title is read as "Name:State".
                if (commonModel.Title.Contains("Flash Pattern"))
                {
                    // First Assign the RearLowerILSChecked flag
                    if (!ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.RearLowerILSChecked.HasValue)
                    {
                        // The checked flag is set to true only when it has no value yet, so a
                        // false value already on the panel is kept.
                        ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.RearLowerILSChecked = true;
                    }
                    // IsCallSaveMethod is false only for the SelectedFlashPattern assignment on
                    // the next line and is set back to true right after. If no FlashPatternsList
                    // entry has this name, FirstOrDefault gives null and the selection becomes
                    // null.
                    ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.IsCallSaveMethod = false;
                    ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.SelectedFlashPattern = ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.FlashPatternsList.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                    ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.IsCallSaveMethod = true;

                }
                else
                {
                    // First Assign the RearLowerILSChecked flag
                    if (!ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.RearLowerILSChecked.HasValue)
                    {
                        ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.RearLowerILSChecked = true;
                    }
                    // Every list item whose trimmed Name equals the trimmed part before the colon
                    // gets its IsChecked set; items with no matching name are left unchanged.
                    foreach (var item in ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.RearLowerNorvinorILSList)
                    {
                        if (!string.IsNullOrEmpty(commonModel.Title))
                        {
                            // For a title such as "Alley : ON", the split gives "Alley " and "
                            // ON"; both parts are trimmed, so spaces around the colon do not
                            // matter.
                            string[] states = commonModel.Title.Split(':');
                            if (item.Name.Trim() == states[0].Trim())
                            {
                                // Only the exact text of ONOFF.ON checks the item; "OFF" or any
                                // other state unchecks it.
                                item.IsChecked = states[1].Trim() == Convert.ToString(ONOFF.ON) ? true : false;
                            }
                        }
                    }
                    
                }
            }
            else if (commonModel.CommonMainFunctionId == Convert.ToInt32(ILSSystemTabTypes.NorvinorRearUpper))
            {
                // This is the same restore as the rear-lower branch, applied to the rear-upper
                // panel's flag, flash pattern and RearUpperNorvinorILSList.
                if (commonModel.Title.Contains("Flash Pattern"))
                {
                    // First Assign the RearUpperILSChecked flag
                    if (!ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.RearUpperILSChecked.HasValue)
                    {
                        ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.RearUpperILSChecked = true;
                    }
                    ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.IsCallSaveMethod = false;
                    ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.SelectedFlashPattern = ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.FlashPatternsList.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                    ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.IsCallSaveMethod = true;
                }
                else
                {
                // First Assign the RearUpperILSChecked flag
                if (!ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.RearUpperILSChecked.HasValue)
                {
                    ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.RearUpperILSChecked = true;
                }
                foreach (var item in ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.RearUpperNorvinorILSList)
                    {
                        if (!string.IsNullOrEmpty(commonModel.Title))
                        {
                            string[] states = commonModel.Title.Split(':');
                            if (item.Name.Trim() == states[0].Trim())
                            {
                                item.IsChecked = states[1].Trim() == Convert.ToString(ONOFF.ON) ? true : false;
                            }
                        }
                    }
                }
            }
            else if (commonModel.CommonMainFunctionId == Convert.ToInt32(ILSSystemTabTypes.NorvinorFront))
            {
                if (commonModel.Title.Contains("Flash Pattern"))
                {
                    // The front panel holds two groups, and ParentTitle decides which flag is set:
                    // the ILS description sets SFI_FrontILSChecked, and any other parent title
                    // sets SFI_FrontSIFZChecked.
                    if(commonModel.ParentTitle == Enums.GetDescription(NorvinorFrontType.ILS))
                    {
                        // First Assign the SFI_FrontILSChecked flag
                        if (!ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontILSChecked.HasValue)
                        {
                            ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontILSChecked = true;
                        }
                    }
                    else
                    {
                        // First Assign the SFI_FrontSIFZChecked flag
                        if (!ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontSIFZChecked.HasValue)
                        {
                            ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontSIFZChecked = true;
                        }
                    }
                        // Both front groups share the one SelectedFlashPattern, so the pattern is
                        // applied here whichever flag was set above.
                        ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.IsCallSaveMethod = false;
                        ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SelectedFlashPattern = ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.FlashPatternsList.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                        ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.IsCallSaveMethod = true;
                }
                else
                {
                    // The title is split before the group check so that the name part is ready for
                    // the filter in the loop below.
                    string[] states = commonModel.Title.Split(':');
                    if (commonModel.ParentTitle == Enums.GetDescription(NorvinorFrontType.ILS))
                    {
                        // First Assign the SFI_FrontILSChecked flag
                        if (!ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontILSChecked.HasValue)
                        {
                            ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontILSChecked = true;
                        }
                    }
                    else
                    {
                        // First Assign the SFI_FrontSIFZChecked flag
                        if (!ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontSIFZChecked.HasValue)
                        {
                            ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.SFI_FrontSIFZChecked = true;
                        }
                    }
                    // Here item.Name is compared without trimming, and only states[0] is trimmed,
                    // unlike the rear branches, which trim both sides.
                    foreach (var item in ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.FrontNorvinorILSList.Where(x => x.Name == states[0].Trim()).ToList())
                    {
                        // Disabled entries keep their current IsChecked even when the saved state
                        // names them.
                        if (item.IsEnabled)
                        {
                            item.IsChecked = states[1].Trim() == Convert.ToString(ONOFF.ON) ? true : false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The method returns true without saving when flashPattern is null or empty, and returns
        /// false after showing an error when SaveFunction fails. If an exception is thrown, it is
        /// logged and the method returns whatever isSuccess held, which is still true if the
        /// exception came before SaveFunction returned.
        /// </summary>
        public bool SaveFlashPattern(ILSSystemTabTypes currentTab,string parentTitle, string flashPattern, byte dat)
        {
            // Default state assigned as true               
            bool isSuccess = true;
            try
            {
                if (!string.IsNullOrEmpty(flashPattern))
                {
                    // A removal runs if any flash-pattern step exists for this parent title in any
                    // button state, but RemoveFlashPattern itself clears only the steps of the
                    // current state or the selected PA640 step.
                    if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == TabTypes.ILSSystem && x.ParentTitle == parentTitle && !string.IsNullOrEmpty(x.Title) && x.Title.Contains("Flash Pattern")))
                    {
                        RemoveFlashPattern(parentTitle);
                    }
                    SirenFunctions funtion = new SirenFunctions();
                    SubItems subItem = new SubItems();
                    funtion.Name = parentTitle;
                    subItem.Name = flashPattern;
                    subItem.IsChecked = true;
                    subItem.ParentID = Convert.ToInt32(currentTab);
                    // MID follows currentTab; a tab type other than these three leaves MID unset
                    // here. ParentID carries the same tab as a number.
                    if (currentTab == ILSSystemTabTypes.NorvinorFront)
                    {
                        subItem.MID = Constants.NorviNor_Front_SIFLILS;
                    }
                    else if (currentTab == ILSSystemTabTypes.NorvinorRearLower)
                    {
                        subItem.MID = Constants.NorviNor_Rear_Lower_ILS;
                    }
                    else if (currentTab == ILSSystemTabTypes.NorvinorRearUpper)
                    {
                        subItem.MID = Constants.NorviNor_Rear_Upper_ILS;
                    }
                    subItem.PID = (byte)ILSSystemPID.FlashCode;
                    subItem.Data = dat;
                    // The save passes the ILSSystem tab type and the currently selected sub-tab
                    // index along with the function and sub-item.
                    isSuccess = FunctionConfiguration.Instance.SaveFunction(funtion, subItem, Convert.ToInt32(TabTypes.ILSSystem), SelectedTabIndex, false, -1);
                    if (!isSuccess)
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {

                Logger.Log(ex);
            }
            return isSuccess;

        }

        public void RemoveFlashPattern(string parentTitle)
        {
            List<CommonModel> stepsList = new List<CommonModel>();
            int currentStepNo = 0;
            string stepTitle = string.Empty;
            // On siren types other than PA640, steps are picked by the current button state. On
            // PA640 they are picked by the Id of the step selected in the PA640 view model, and
            // that step's Title is kept to find its tree node later.
            if(mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.PA640)
            {
                stepsList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystem && x.ButtonState == Session.ButtonStatus && x.ParentTitle == parentTitle).ToList();
            }
            else
            {
                // SelectedStepIndex must point inside StepList here, because it is used directly
                // as a list index.
                currentStepNo = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Id;
                stepTitle = ViewModelLocator.Instance.PA640ViewModelInstance.StepList[ViewModelLocator.Instance.PA640ViewModelInstance.SelectedStepIndex].Title;
                stepsList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.ILSSystem && x.Id == currentStepNo && x.ParentTitle == parentTitle).ToList();
            }
            // Only the flash-pattern steps are cleared; other ILS steps under the same parent
            // title stay in FunctionStepList.
            stepsList = stepsList.Where(x => !string.IsNullOrEmpty(x.Title) && x.Title.Contains("Flash Pattern")).ToList();
            if (stepsList != null && stepsList.Any())
            {
                foreach (var item in stepsList)
                {
                    // Removal functionality
                    int currentIndex = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                    // Each matched step is replaced in place by a blank CommonModel that keeps Id,
                    // Step and ButtonState and zeroes FunctData, FunctMID and FunctPID. This keeps
                    // the positions of all other steps in FunctionStepList unchanged.
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(currentIndex);
                    mainVM.ButtonConfig.FunctionStepList.Insert(currentIndex, new CommonModel()
                    {
                        Id = item.Id,
                        Step = item.Step,
                        FunctData = 0x00,
                        FunctMID = 0x00,
                        FunctPID = 0x00,
                        ButtonState = item.ButtonState
                    });

                }
            }
            // State nodes in the tree are named after the button status, or after the step title
            // on PA640, so stateName must follow the same choice made when selecting the steps
            // above.
            string stateName = Convert.ToString(Session.ButtonStatus);
            if(mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.PA640)
            {
                stateName = stepTitle;
            }

            // Now remove node from function tree.
            foreach (var item in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ILSSystemTreeIndex].Children.Where(x=>x.Name == stateName).ToList())
            {
                // Each collection is copied with ToList before its loop, so nodes can be removed
                // from the live Children collections inside the loops.
                foreach(var child in item.Children.Where(x=>x.Name == parentTitle).ToList())
                {
                    foreach(var flashPattern in child.Children.Where(x=>x.Name.Contains("Flash Pattern")).ToList())
                    {
                        child.Children.Remove(flashPattern);
                    }
                    // Nodes are pruned from the bottom up: a parent-title node left with no
                    // children is removed here, and other children such as state entries keep it
                    // alive.
                    if(child.Children.Count == 0)
                    {
                        item.Children.Remove(child);
                    }
                }
                // A state node is removed once it has no parent-title nodes left under it.
                if(item.Children.Count == 0)
                {
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ILSSystemTreeIndex].Children.Remove(item);
                }
            }
        }

        /// <summary>
        /// Method to clear all items of siren on current tab
        /// to clear all items from tree and library
        /// used when - All TreeView items of ILSSystem Tab
        /// </summary>
        public void ClearAllTabItems()
        {
            // The ILSSystem tree branch is emptied, and then each panel's clear method runs.
            // BindExistingItem depends on this so that it rebuilds from FunctionStepList without
            // keeping stale entries.
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[ILSSystemTreeIndex].Children.Clear();
            ViewModelLocator.Instance.Norvinor_Rear_Lower_ILS_ViewmodelInstance.ClearRearLowerNorvinorItems();
            ViewModelLocator.Instance.Norvinor_Rear_Upper_ILS_ViewmodelInstance.ClearRearUpperNorvinorItems();
            ViewModelLocator.Instance.Norvinor_Front_ILS_SIFZ_ViewmodelInstance.ClearFrontNorvinorItems();
        }

        #endregion

        /// <summary>
        /// To handle the Tab Items Header and its Content View of ILSSystem TabController.
        /// </summary>
        public class ILSSystemConfigTab
        {
            //Tab header name.
            public string Header
            {
                get;set;
            }         

            // User conrtol on the TabController.
            public ContentControl ContentView
            {
                get; set;
            }

            // Tab Type of the TabController.
            public Business.Enums.ILSSystemTabTypes TabType
            {
                get; set;
            }

            /// <summary>
            /// Constructor to initialise the Tab;s header and content UI.
            /// </summary>
            /// <param name="tabType">Tab type</param>
            /// <param name="contentView"> UserControl</param>
            public ILSSystemConfigTab(ILSSystemTabTypes tabType, ContentControl contentView)
            {
                TabType = tabType;
                ContentView = contentView;
                // Header is computed once from the enum description of the tab type; it is not
                // updated if TabType is changed later.
                Header = Enums.GetDescription<ILSSystemTabTypes>(tabType);
            }
        }
    }
}
