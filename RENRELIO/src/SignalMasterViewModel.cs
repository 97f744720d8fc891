/*
 * Backs the signal-master configuration screen, where the user picks a signal-master type, then
 * one pattern version of that type, then one pattern option, and may also tick Fast and Low Power.
 * Each selection is written through FunctionConfiguration.Instance.SaveFunction as a function
 * entry carrying MID, PID and Data bytes. Each deselection goes through ClearItems, which blanks
 * the matching entries in mainVM.ButtonConfig.FunctionStepList and prunes the matching nodes of
 * the configuration tree. BindExistingItem goes the other way and rebuilds the ticks and
 * selections from the stored entries. The Selected* properties are state shared by all of these,
 * so SaveFunctions and ClearItems read whatever type, version and option were selected last.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace RENRELIO
{
    /// <summary>
    /// Holds the type, version and option lists shown on the screen, plus the current selection
    /// within them. It also handles the three selection commands that write to and clear from the
    /// button configuration.
    /// </summary>
    public class SignalMasterViewModel : ViewModelBase
    {
        /// <summary>
        /// Cached tree index; the property getter overwrites it on every read, so this field never
        /// holds a stale value between reads.
        /// </summary>
        int _SignalMasterTreeIndex = 0;
        /// <summary>
        /// Whether the pattern option radio buttons are usable. It is set while a version is ticked
        /// and while existing entries are being bound.
        /// </summary>
        bool _signalMasterPatternEnabled;

        /// <summary>
        /// Set only after an option has been saved successfully. It gates the clearing branch of
        /// the Fast and Low Power setters, and ClearItems resets it.
        /// </summary>
        bool _IsFastLowerEnabled;
        bool _IsFastChecked;
        bool _IsLowPowerChecked;
        #region Properties

        public int SignalMasterTreeIndex
        {
            get
            {
                // Recomputes the index on every read: it finds the first tree item whose TabId is
                // the SignalMaster tab and returns that item's position in TreeItemsList, or the
                // IndexOf result for null when none matches. ClearItems and Clear use this index
                // to reach the signal-master root node.
                return _SignalMasterTreeIndex = configTreeVM.TreeItemsList.IndexOf((configTreeVM.TreeItemsList.Where(x => x.TabId == (int)TabTypes.SignalMaster)).FirstOrDefault());
            }
            set
            {
                // A value assigned here only lasts until the next get, which recomputes the index
                // from the tree.
                _SignalMasterTreeIndex = value;
            }
        } 
        public bool SignalMasterPatternEnabled
        {
            get
            {
                return _signalMasterPatternEnabled;
            }
            set
            {
                _signalMasterPatternEnabled = value;
                RaisePropertyChanged("SignalMasterPatternEnabled");
            }
        }

        public bool IsFastLowerEnabled
        {
            get
            {
                return _IsFastLowerEnabled;
            }
            set
            {
                _IsFastLowerEnabled = value;
                RaisePropertyChanged("IsFastLowerEnabled");
            }
        }
        /// <summary>
        /// Ticking Fast saves a "Fast &lt;option&gt;" sub-item in Fast/Low mode. If the save is
        /// refused, the setter shows the error, resets the field and returns without raising change
        /// notification.
        /// </summary>
        public bool IsFastChecked
        {
            get
            {
                return _IsFastChecked;
            }
            set
            {
                _IsFastChecked = value;
                // Only acts on the configuration when an option with a non-empty name is selected.
                // Otherwise the flag is stored and the change is announced. Clear relies on this
                // by setting a new blank option before it resets these flags.
                if (SelectedSignalMasterOption != null && !string.IsNullOrEmpty(SelectedSignalMasterOption.Name))
                {
                    if (_IsFastChecked)
                    {
                        if (!SaveFunctions("Fast", true))
                        {
                            FunctionConfiguration.Instance.ShowErrorMessage();
                            _IsFastChecked = false;
                            return;
                        }
                    }
                    else if (IsFastLowerEnabled)
                    {
                        ClearItems("Fast");
                    }
                }
                RaisePropertyChanged("IsFastChecked");
            }
        }
        /// <summary>
        /// Same flow as IsFastChecked, but it saves and clears the "Low Power &lt;option name&gt;"
        /// entry instead.
        /// </summary>
        public bool IsLowPowerChecked
        {
            get
            {
                return _IsLowPowerChecked;
            }
            set
            {
                _IsLowPowerChecked = value;
                if (SelectedSignalMasterOption != null && !string.IsNullOrEmpty(SelectedSignalMasterOption.Name))
                {
                    if (_IsLowPowerChecked)
                    {
                        if (!SaveFunctions("Low Power", true))
                        {
                            FunctionConfiguration.Instance.ShowErrorMessage();
                            _IsLowPowerChecked = false;
                            return;
                        }
                    }
                    else if (IsFastLowerEnabled)
                    {
                        ClearItems("Low Power");
                    }
                }
                RaisePropertyChanged("IsLowPowerChecked");
            }
        }

        public SignalMasterTypeModel _selectedSignalMasterType;
        public SignalMasterTypeModel SelectedSignalMasterType
        {
            get
            {
                return _selectedSignalMasterType;
            }
            set
            {
                _selectedSignalMasterType = value;
                RaisePropertyChanged("SelectedSignalMasterType");
            }
        }

        public SignalMasterPatternType _selectedSignalMasterVersion;
        public SignalMasterPatternType SelectedSignalMasterVersion
        {
            get
            {
                return _selectedSignalMasterVersion;
            }
            set
            {
                _selectedSignalMasterVersion = value;
                RaisePropertyChanged("SelectedSignalMasterVersion");
            }
        }

        public SignalMasterOptionModel _selectedSignalMasterOption;
        public SignalMasterOptionModel SelectedSignalMasterOption
        {
            get
            {
                return _selectedSignalMasterOption;
            }
            set
            {
                _selectedSignalMasterOption = value;
                RaisePropertyChanged("SelectedSignalMasterOption");
            }
        }

        /// <summary>
        /// Options whose IsSAEDirectional flag is true; the non-SAE list below holds the rest. Both
        /// lists are filled by GetSignalMasterOptions.
        /// </summary>
        ObservableCollection<SignalMasterOptionModel> _signalMasterOptionSAEList;
        public ObservableCollection<SignalMasterOptionModel> SignalMasterOptionSAEList
        {
            get
            {
                return _signalMasterOptionSAEList;
            }
            set
            {
                _signalMasterOptionSAEList = value;
                RaisePropertyChanged("SignalMasterOptionSAEList");
            }
        }

        ObservableCollection<SignalMasterOptionModel> _signalMasterOptionNonSAEList;
        public ObservableCollection<SignalMasterOptionModel> SignalMasterOptionNonSAEList
        {
            get
            {
                return _signalMasterOptionNonSAEList;
            }
            set
            {
                _signalMasterOptionNonSAEList = value;
                RaisePropertyChanged("SignalMasterOptionNonSAEList");
            }
        }

        ObservableCollection<SignalMasterTypeModel> _signalMasterTypeList = new ObservableCollection<SignalMasterTypeModel>();
        public ObservableCollection<SignalMasterTypeModel> SignalMasterTypeList
        {
            get
            {
                return _signalMasterTypeList;
            }
            set
            {
                _signalMasterTypeList = value;
                RaisePropertyChanged("SignalMasterTypeList");
            }
        }

        ObservableCollection<SignalMasterPatternType> _signalPatternTypeList = new ObservableCollection<SignalMasterPatternType>();
        public ObservableCollection<SignalMasterPatternType> SignalPatternTypeList
        {
            get
            {
                return _signalPatternTypeList;
            }
            set
            {
                _signalPatternTypeList = value;
                RaisePropertyChanged("SignalPatternTypeList");
            }
        }
        #endregion

        #region ViewModel Initializer
        /// <summary>
        /// These field initializers run before the constructor body, so the locator's main, tree
        /// and PA640 instances must already be available when this view model is created.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;

        /// <summary>
        /// Loads the types first; each type starts enabled, unchecked and with a disabled version
        /// list. It then loads the pattern types and the two filtered option lists.
        /// </summary>
        public SignalMasterViewModel() 
        {
            BindSignalMasterType();
            BindSignalMasterPatternType();
            SignalMasterOptionSAEList = GetSignalMasterOptions(isSAE: true);
            SignalMasterOptionNonSAEList = GetSignalMasterOptions(isSAE: false);
        }
        #endregion
        #region Commands
        RelayCommand<object[]> _SMTypesChangedCommand;
        public RelayCommand<object[]> SMTypesChangedCommand
        {
            get
            {
                // The command is created on first access and then reused. The UI passes the type
                // name and the checked state as a two-element array.
                return _SMTypesChangedCommand ?? (_SMTypesChangedCommand = new RelayCommand<object[]>((obj) =>
                {
                    SMTypesChanged(obj);
                }
                    , false));
            }
        }
        RelayCommand<object> _sMTypesOptionChangedCommand;
        public RelayCommand<object> SMTypesOptionChangedCommand
        {
            get
            {
                // Receives the RadioButton itself, not an array, because SMTypesOptionChanged
                // needs its Tag and IsChecked and may untick it.
                return _sMTypesOptionChangedCommand ?? (_sMTypesOptionChangedCommand = new RelayCommand<object>((obj) =>
                {
                    SMTypesOptionChanged(obj);
                }
                    , false));
            }
        }

        RelayCommand<object[]> _sMTypesVersionChangedCommand;
        public RelayCommand<object[]> SMTypesVersionChangedCommand
        {
            get
            {
                return _sMTypesVersionChangedCommand ?? (_sMTypesVersionChangedCommand = new RelayCommand<object[]>((obj) =>
                {
                    SMTypesVersionChanged(obj);
                }
                    , false));
            }
        }

        /// <summary>
        /// clickedItem[0] is the type name and clickedItem[1] is the checked state. On check, the
        /// clicked type stays enabled and gets enabled versions, and every other type is disabled
        /// with disabled versions. On uncheck, every type is re-enabled with disabled versions, all
        /// options are unticked, the version is reset and the saved entries of the selected type
        /// are cleared.
        /// </summary>
        void SMTypesChanged(object[] clickedItem)
        {
            try
            {
                // An empty name leaves the previous SelectedSignalMasterType in place, and the
                // loop below still runs against it.
                if (!string.IsNullOrEmpty(Convert.ToString(clickedItem[0])))
                {
                    SelectedSignalMasterType = SignalMasterTypeList.Where(x => x.Name == Convert.ToString(clickedItem[0])).FirstOrDefault();
                }

                foreach (SignalMasterTypeModel signalMasterType in SignalMasterTypeList)
                {
                    // The value goes through Convert.ToString first, so it must read "True" or
                    // "False". A null element gives an empty string, which Convert.ToBoolean
                    // rejects with a FormatException, and the catch below logs that.
                    if (Convert.ToBoolean(Convert.ToString(clickedItem[1])))
                    {
                        if (signalMasterType.Name == Convert.ToString(clickedItem[0]))
                        {
                            // The function count is checked before enabling; if it is full, the
                            // type is unchecked, every type is enabled again and the loop stops.
                            if (!FunctionConfiguration.Instance.ValidateNumberOfFunction())
                            {
                                FunctionConfiguration.Instance.ShowErrorMessage();
                                signalMasterType.SignalMasterTypeChecked = false;
                                foreach (SignalMasterTypeModel otherType in SignalMasterTypeList)
                                    otherType.IsSMTypeEnabled = true;
                                return;
                            }
                            signalMasterType.IsSMTypeEnabled = true;
                            // A fresh version list is built from the task on every call, so any
                            // version tick from an earlier selection is dropped here.
                            signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion();
                            continue;
                        }
                        else
                        {
                            signalMasterType.IsSMTypeEnabled = false;
                            signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion(false);
                            continue;
                        }
                    }
                    // Reached only when the click was an uncheck. All types become selectable
                    // again, but none of their versions can be picked until a type is ticked.
                    signalMasterType.IsSMTypeEnabled = true;
                    signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion(false);
                }
                if (!Convert.ToBoolean(Convert.ToString(clickedItem[1])))
                {
                    // The items are unticked in place, and then the same collection is assigned
                    // back so the setter raises PropertyChanged for the list.
                    ObservableCollection<SignalMasterOptionModel> q = SignalMasterOptionSAEList;
                    for (int i = 0; i < q.Count(); i++)
                        q[i].IsPatternChecked = false;
                    
                    SignalMasterOptionSAEList = q;

                    q = new ObservableCollection<SignalMasterOptionModel>();
                    q = SignalMasterOptionNonSAEList;
                    for (int i = 0; i < q.Count(); i++)
                        q[i].IsPatternChecked = false;
                    
                    SignalMasterOptionNonSAEList = q;

                    // A blank version makes later name checks, such as the one in
                    // BindExistingItem, see no version as selected.
                    SelectedSignalMasterVersion = new SignalMasterPatternType();
                    // With no Fast/Low argument, ClearItems blanks every stored step of the
                    // selected type for the current button state or PA640 step, and clears its
                    // tree nodes.
                    ClearItems();
                }

                
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

        }

        /// <summary>
        /// clickedItem[0] is the version name and clickedItem[1] is the checked state. Unlike
        /// SMTypesChanged, the flag goes straight to Convert.ToBoolean(object), so a boxed bool
        /// works. The version lists are rebuilt only for the type or types whose name matches the
        /// selected type.
        /// </summary>
        void SMTypesVersionChanged(object[] clickedItem)
        {
            try
            {
                if (!string.IsNullOrEmpty(Convert.ToString(clickedItem[0])))
                {
                    // Looked up among the pattern types by name. When no name matches, the result
                    // is null, the Name read further down throws, and the catch logs the
                    // exception.
                    SelectedSignalMasterVersion = SignalPatternTypeList.Where(x => x.Name == Convert.ToString(clickedItem[0])).FirstOrDefault();

                    // Option radio buttons are usable only while a version is ticked.
                    if (Convert.ToBoolean(clickedItem[1]))
                    {
                        SignalMasterPatternEnabled = true;
                    }
                    else
                    {
                        SignalMasterPatternEnabled = false;
                    }
                    foreach (SignalMasterTypeModel signalMasterType in SignalMasterTypeList.Where(x => x.Name == SelectedSignalMasterType.Name))
                    {
                        signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion();
                        foreach (SignalMasterVersionModel signalMasterVersion in signalMasterType.SignalMasterPatternTypeList)
                        {
                            // On check, only the clicked version stays enabled and ticked, and
                            // every sibling is disabled and unticked. On uncheck, every version is
                            // enabled and unticked.
                            if (Convert.ToBoolean(clickedItem[1]))
                            {
                                if (signalMasterVersion.Name == SelectedSignalMasterVersion.Name.ToString())
                                {
                                    // If the function limit is reached, the version is unchecked,
                                    // its siblings are enabled again, the pattern options are
                                    // disabled and the method returns before they are unticked.
                                    if (!FunctionConfiguration.Instance.ValidateNumberOfFunction())
                                    {
                                        FunctionConfiguration.Instance.ShowErrorMessage();
                                        signalMasterVersion.SignalMasterVersionChecked = false;
                                        foreach (SignalMasterVersionModel siblingVersion in signalMasterType.SignalMasterPatternTypeList)
                                            siblingVersion.IsSMVersionEnabled = true;
                                        SignalMasterPatternEnabled = false;
                                        return;
                                    }
                                    signalMasterVersion.IsSMVersionEnabled = true;
                                    signalMasterVersion.SignalMasterVersionChecked = Convert.ToBoolean(clickedItem[1]);
                                }
                                else
                                {
                                    signalMasterVersion.IsSMVersionEnabled = false;
                                    signalMasterVersion.SignalMasterVersionChecked = false;
                                }
                            }
                            else
                            {
                                signalMasterVersion.IsSMVersionEnabled = true;
                                signalMasterVersion.SignalMasterVersionChecked = false;
                            }

                        }
                    }

                    // Any change of version unticks every option in both lists, because an option
                    // is saved together with the selected version's PID.
                    ObservableCollection<SignalMasterOptionModel> q = SignalMasterOptionSAEList;
                    for (int i = 0; i < q.Count(); i++)
                        q[i].IsPatternChecked = false;
                    
                    SignalMasterOptionSAEList = q;

                    q = new ObservableCollection<SignalMasterOptionModel>();
                    q = SignalMasterOptionNonSAEList;
                    for (int i = 0; i < q.Count(); i++)
                        q[i].IsPatternChecked = false;
                    
                    SignalMasterOptionNonSAEList = q;

                    // Unchecking a version blanks the selection and removes the saved entries of
                    // the type, in the same way as unchecking a type.
                    if (!Convert.ToBoolean(clickedItem[1]))
                    {
                        SelectedSignalMasterVersion = new SignalMasterPatternType();
                        ClearItems();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

        }

        /// <summary>
        /// Only RadioButton senders are handled; any other argument does nothing. ClearItems runs
        /// first on every click, so selecting a new option replaces the type's previous entries
        /// instead of adding to them.
        /// </summary>
        void SMTypesOptionChanged(object clickedItem)
        {
            try
            {
                ObservableCollection<SignalMasterOptionModel> q = new ObservableCollection<SignalMasterOptionModel>();
                if (clickedItem is RadioButton)
                {
                    RadioButton radioButton = clickedItem as RadioButton;
                    ClearItems();
                    if (Convert.ToBoolean(radioButton.IsChecked))
                    {
                        // The option is looked up in a fresh, unfiltered copy, so
                        // SelectedSignalMasterOption is never one of the instances bound in the
                        // SAE or non-SAE lists.
                        q = GetSignalMasterOptions();
                        // The radio button's Tag holds the option Id. Convert.ToInt16 turns a null
                        // Tag into 0, and an Id that matches nothing leaves the option null.
                        SelectedSignalMasterOption = q.Where(x => x.Id == Convert.ToInt16(radioButton.Tag)).FirstOrDefault();
                        // The sub-item name prefix is the version name with "Patterns" replaced by
                        // a space and then trimmed. For example, a version named "X Patterns"
                        // gives "X", and the saved title becomes "X <option name>".
                        if (!SaveFunctions(SelectedSignalMasterVersion.Name.Replace("Patterns", " ").Trim()))
                        {
                            FunctionConfiguration.Instance.ShowErrorMessage();
                            radioButton.IsChecked = false;
                            return;
                        }
                        // Fast and Low Power become available only after the main option entry has
                        // been saved.
                        IsFastLowerEnabled = true;
                    }
                    else
                    {
                        // A blank option makes the Fast and Low Power setters skip their save and
                        // clear branch.
                        SelectedSignalMasterOption = new SignalMasterOptionModel();
                        IsFastLowerEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

        }

        /// <summary>
        /// Builds the entry to save. The function is named after the selected type, and the
        /// sub-item carries that type's MID. In Fast/Low mode, the PID is 88 when subItemName
        /// contains "Fast" and 87 otherwise, and Data is 0x00 for a Continuous button status and
        /// 0x01 for any other status. In normal mode, the PID comes from the selected version and
        /// Data from the option's DAT. A false result makes every caller show the error and revert
        /// its tick.
        /// </summary>
        bool SaveFunctions(string subItemName, bool isFastLow = false)
        {
            SirenFunctions sirenFunctions = new SirenFunctions();
            sirenFunctions.Name = SelectedSignalMasterType.Name;

            SubItems subItems = new SubItems();
            subItems.MID = (byte)SelectedSignalMasterType.MID;
            if (isFastLow)
            {
                subItems.Name = subItemName + " " + SelectedSignalMasterOption.Name;
                subItems.PID = subItemName.Contains("Fast") ? (byte)88 : (byte)87;
                if (Session.ButtonStatus == PA640ButtonStatus.Continuous)
                {
                    subItems.Data = 0x00;
                }
                else
                {
                    subItems.Data = 0x01;
                }
            }
            else
            {
                // The DAT value is read from a fresh copy of the option, found by Id. If no option
                // matches, the null result throws on the Data line, and the exception reaches the
                // caller.
                SignalMasterOptionModel signalMasterOption = GetSignalMasterOptions().Where(x => x.Id == SelectedSignalMasterOption.Id).FirstOrDefault();
                subItems.Name = subItemName + " " + SelectedSignalMasterOption.Name;
                subItems.PID = (byte)SelectedSignalMasterVersion.PID;
                subItems.Data = (byte)signalMasterOption.DAT;
            }
            // The selected version's Id is passed along with the tab type, so the saved entry can
            // later be matched back to its version through CommonMainFunctionId in
            // BindExistingFunctions.
            return FunctionConfiguration.Instance.SaveFunction(sirenFunctions, subItems, (int)TabTypes.SignalMaster, SelectedSignalMasterVersion.Id, true);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Loads the types only when the list is empty. Clear replaces the list with an empty one
        /// first, which is what forces a reload there.
        /// </summary>
        internal void BindSignalMasterType()
        {
            try
            {
                if (SignalMasterTypeList == null || !SignalMasterTypeList.Any())
                {
                    List<SignalMasterType> signalMasterTypeList = LazyInstance<Business.Tasks.SignalMasterTask>.Instance.GetSignalMasterType();
                    List<SignalMasterTypeModel> signalMasterTypeModlesList = new List<SignalMasterTypeModel>();
                    foreach (SignalMasterType signalMasterType in signalMasterTypeList)
                    {
                        SignalMasterTypeModel model = new SignalMasterTypeModel();
                        model.Id = signalMasterType.Id;
                        model.Name = signalMasterType.Name;
                        model.Description = signalMasterType.Description;
                        model.MID = signalMasterType.MID;
                        model.IsSMTypeEnabled = true;
                        model.SignalMasterPatternTypeList = GetSignalMasterVersion(false);
                        model.SignalMasterTypeChecked = false;
                        signalMasterTypeModlesList.Add(model);
                    }
                    SignalMasterTypeList = new ObservableCollection<SignalMasterTypeModel>(signalMasterTypeModlesList);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Loaded once; Clear does not empty this list, so the pattern types survive resets.
        /// </summary>
        internal void BindSignalMasterPatternType()
        {
            try
            {
                if (SignalPatternTypeList == null || !SignalPatternTypeList.Any())
                {
                    SignalPatternTypeList = new ObservableCollection<SignalMasterPatternType>(LazyInstance<Business.Tasks.SignalMasterTask>.Instance.GetSignalPatternType());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// A null argument returns every option, true returns only the SAE-directional ones and
        /// false the others. Each call builds new, unticked model instances from the task data, so
        /// ticks are never shared between two returned collections.
        /// </summary>
        public ObservableCollection<SignalMasterOptionModel> GetSignalMasterOptions(bool? isSAE = null)
        {
            List<SignalMasterOption> signalMasterOptionsList = LazyInstance<Business.Tasks.SignalMasterTask>.Instance.GetSignalMasterOptions();
            List<SignalMasterOptionModel> signalMasterOptionsModelList = new List<SignalMasterOptionModel>();
            if (isSAE != null)
            {
                if ((bool)isSAE)
                {
                    signalMasterOptionsList = signalMasterOptionsList.Where(x => x.IsSAEDirectional).ToList();
                }
                else
                {
                    signalMasterOptionsList = signalMasterOptionsList.Where(x => !x.IsSAEDirectional).ToList();
                }
            }

            foreach (SignalMasterOption signalMasterOption in signalMasterOptionsList)
            {
                SignalMasterOptionModel signalMasterOptionModel = new SignalMasterOptionModel();
                signalMasterOptionModel.Id = signalMasterOption.Id;
                signalMasterOptionModel.DAT = signalMasterOption.DAT;
                signalMasterOptionModel.IsSAEDirectional = signalMasterOption.IsSAEDirectional;
                signalMasterOptionModel.Name = signalMasterOption.Name;
                signalMasterOptionModel.IsPatternChecked = false;
                signalMasterOptionsModelList.Add(signalMasterOptionModel);
            }
            return new ObservableCollection<SignalMasterOptionModel>(signalMasterOptionsModelList);
        }

        /// <summary>
        /// Builds new, unticked version models from the pattern types, all with the given enabled
        /// flag. Types that are not selected get a list built with false, so their versions cannot
        /// be picked.
        /// </summary>
        List<SignalMasterVersionModel> GetSignalMasterVersion(bool isEnabled = true)
        {
            List<SignalMasterPatternType> signalMasterVersionList = LazyInstance<Business.Tasks.SignalMasterTask>.Instance.GetSignalPatternType();
            List<SignalMasterVersionModel> signalMasterVersionModelist = new List<SignalMasterVersionModel>();

            foreach (SignalMasterPatternType signalMasterVersion in signalMasterVersionList)
            {
                SignalMasterVersionModel signalMasterVersionModel = new SignalMasterVersionModel();
                signalMasterVersionModel.Name = signalMasterVersion.Name;
                signalMasterVersionModel.PID = signalMasterVersion.PID;
                signalMasterVersionModel.Id = signalMasterVersion.Id;
                signalMasterVersionModel.IsSMVersionEnabled = isEnabled;
                signalMasterVersionModel.SignalMasterVersionChecked = false;
                signalMasterVersionModelist.Add(signalMasterVersionModel);
            }
            return signalMasterVersionModelist;
        }

        /// <summary>
        /// Clear resets the tree node, the lists and the selections before the stored entries are
        /// replayed. Only entries with a parent title that belong to the current button status
        /// restore the ticks. Every entry with both a title and a parent title is then added back
        /// to the tree, whatever its button status.
        /// </summary>
        public void BindExistingItem()
        {
            Clear();
            foreach (CommonModel commonModel in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SignalMaster))
            {
                if (!string.IsNullOrEmpty(commonModel.ParentTitle) && commonModel.ButtonState == Session.ButtonStatus)
                {
                    BindExistingFunctions(commonModel);
                }

                if (!string.IsNullOrEmpty(commonModel.Title) && !string.IsNullOrEmpty(commonModel.ParentTitle))
                {
                    if (SelectedSignalMasterVersion != null && !string.IsNullOrEmpty(SelectedSignalMasterVersion.Name))
                    {
                        bool isSignalMasterVersionExists = false;
                        if (SignalPatternTypeList != null && SignalPatternTypeList.Count > 0)
                        {
                            foreach (SignalMasterPatternType signalMasterPattern in SignalPatternTypeList)
                            {
                                // The name with "Patterns" removed is tested against the stored
                                // title, so a title that already contains the version's name keeps
                                // its current form.
                                string value = signalMasterPattern.Name.Replace("Patterns", "");
                                if (commonModel.Title.Contains(value))
                                {
                                    isSignalMasterVersionExists = true;
                                }
                            }
                        }
                        // When the title names no pattern type and is no Fast or Low Power
                        // entry, the selected version name (with "Patterns" replaced by a space)
                        // is prefixed. This rebuilds the full tree label from the shortened title
                        // left by BindExistingFunctions.
                        if (!isSignalMasterVersionExists && !commonModel.Title.StartsWith("Fast") && !commonModel.Title.StartsWith("Low Power"))
                        {
                            string title = SelectedSignalMasterVersion.Name.Replace("Patterns", " ");
                            if (!commonModel.Title.Contains(title))
                            {
                                commonModel.Title = Convert.ToString(SelectedSignalMasterVersion.Name.Replace("Patterns", " ")) + commonModel.Title;
                            }
                        }
                    }

                    // Adds the entry back into the signal-master node of the tree, using the title
                    // as it stands after the steps above.
                    mainVM.FunctArrayIndex(SignalMasterTreeIndex, commonModel.Title, "", -1, commonModel.Step, commonModel.ParentTitle);
                }
            }
        }

        /// <summary>
        /// Ticks the type named by the entry's parent title and disables every other type. Inside
        /// that type, the version whose Id equals CommonMainFunctionId is ticked and becomes
        /// SelectedSignalMasterVersion, and its siblings are disabled. This mutates
        /// commonModel.Title in place, which is the object stored in FunctionStepList.
        /// </summary>
        public void BindExistingFunctions(CommonModel commonModel)
        {
            foreach (SignalMasterTypeModel signalMasterType in SignalMasterTypeList)
            {
                if (signalMasterType.Name == commonModel.ParentTitle)
                {
                    SelectedSignalMasterType = SignalMasterTypeList.Where(x => x.Name == commonModel.ParentTitle).FirstOrDefault();
                    signalMasterType.SignalMasterTypeChecked = true;
                    signalMasterType.IsSMTypeEnabled = true;
                    signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion();
                    foreach (SignalMasterVersionModel version in signalMasterType.SignalMasterPatternTypeList)
                    {
                        if (version.Id == commonModel.CommonMainFunctionId)
                        {
                            // Strips the version prefix from the title. For example, version "X
                            // Patterns" gives "X", so the title "X Opt1" becomes "Opt1". That lets
                            // the option loops below compare it directly with option names.
                            commonModel.Title = commonModel.Title.Replace(version.Name.Replace("Patterns", " ").Trim(), " ").Trim();
                            version.IsSMVersionEnabled = true;
                            version.SignalMasterVersionChecked = true;
                            if (SignalPatternTypeList != null && SignalPatternTypeList.Count > 0)
                            {
                                SelectedSignalMasterVersion = SignalPatternTypeList.Where(x => x.Name == version.Name).FirstOrDefault();
                            }
                        }
                        else
                        {
                            version.IsSMVersionEnabled = false;
                            version.SignalMasterVersionChecked = false;
                        }
                    }
                    continue;
                }
                signalMasterType.SignalMasterPatternTypeList = GetSignalMasterVersion(false);
                signalMasterType.IsSMTypeEnabled = false;
            }

            // Ticks the option whose name equals the stripped title, and enables the option radio
            // buttons.
            foreach (SignalMasterOptionModel signalMasterOption in SignalMasterOptionSAEList)
            {
                if (signalMasterOption.Name == commonModel.Title)
                {
                    SignalMasterPatternEnabled = true;
                    signalMasterOption.IsPatternChecked = true;
                }
            }

            foreach (SignalMasterOptionModel signalMasterOption in SignalMasterOptionNonSAEList)
            {
                if (signalMasterOption.Name == commonModel.Title)
                {
                    SignalMasterPatternEnabled = true;
                    signalMasterOption.IsPatternChecked = true;
                }
            }

            // Entries titled "Fast ..." or "Low Power ..." set these flags through their setters.
            // The save branch of those setters runs only if SelectedSignalMasterOption has a
            // non-empty name at this point.
            if (commonModel.Title.Contains("Fast"))
            {
                IsFastChecked = true;
            }
            else if (commonModel.Title.Contains("Low Power"))
            {
                IsLowPowerChecked = true;
            }

        }
        /// <summary>
        /// Collects the stored steps of the selected type. Outside IndividualOutput mode, it picks
        /// those for the current button status. In IndividualOutput mode, it picks those whose Id
        /// is the PA640 step selected in pa640VM. A non-empty fastLow narrows the set to the single
        /// "Fast &lt;option&gt;" or "Low Power &lt;option&gt;" entry.
        /// </summary>
        void ClearItems(string fastLow = "")
        {
            List<CommonModel> commonList = new List<CommonModel>();

            int stepId = 0;
            string stepTitle = string.Empty;
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.IndividualOutput)
            {
                commonList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SignalMaster && x.ParentTitle == SelectedSignalMasterType.Name && x.ButtonState == Session.ButtonStatus).ToList();
            }
            else
            {
                // The selected PA640 step's title is also the name of its node under the
                // signal-master tree root, and it is used for pruning below.
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                commonList = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == TabTypes.SignalMaster && x.ParentTitle == SelectedSignalMasterType.Name && x.Id == stepId).ToList();
            }



            if (!string.IsNullOrEmpty(fastLow))
            {
                var title = fastLow + " " + SelectedSignalMasterOption.Name;
                // Titles are compared case-insensitively through ToLower.
                commonList = commonList.Where(x => x.Title.ToLower() == title.ToLower()).ToList();
            }

            if (commonList != null && commonList.Any())
            {
                foreach (CommonModel commonModel in commonList)
                {
                    mainVM.ButtonConfig.FunctionStepList.Remove(commonModel);
                    // Each removed entry is replaced by a blank step that keeps its Id, tab, step
                    // number and button state, with zero Data, MID and PID. The step slot
                    // therefore survives while its function is cleared. Add appends the blank step
                    // at the end of the list.
                    mainVM.ButtonConfig.FunctionStepList.Add(new CommonModel()
                    {
                        Id = commonModel.Id,
                        TabType = commonModel.TabType,
                        Step = commonModel.Step,
                        FunctData = 0x00,
                        FunctMID = 0x00,
                        FunctPID = 0x00,
                        ButtonState = commonModel.ButtonState
                    });

                    // Removing the Fast entry turns off IsFastLowerEnabled only if Low Power is
                    // not ticked; the Low Power branch below mirrors this.
                    if (commonModel.Title.Contains("Fast"))
                    {
                        if (!IsLowPowerChecked == true)
                        {
                            IsFastLowerEnabled = false;
                        }
                    }
                    else if (commonModel.Title.Contains("Low Power"))
                    {
                        if (!IsFastChecked == true)
                        {
                            IsFastLowerEnabled = false;
                        }
                    }
                    else if (string.IsNullOrEmpty(fastLow))
                    {
                        // IsFastLowerEnabled is cleared before the two flags are reset, so their
                        // setters skip their ClearItems branch and do not re-enter this method.
                        IsFastLowerEnabled = false;
                        IsFastChecked = false;
                        IsLowPowerChecked = false;
                    }
                }

            }
            // Outside IndividualOutput mode, the tree node for a step is named after the button
            // status string.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.IndividualOutput)
            {
                stepTitle = Convert.ToString(Session.ButtonStatus);
            }


            // Under the step node, this either removes only the Fast/Low child of the type node or
            // empties the type node. If the type node is then empty, every child of the step node
            // is cleared.
            foreach (TreeItems treeItem in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Where(x => x.Name == stepTitle))
            {
                if (!string.IsNullOrEmpty(fastLow))
                {
                    foreach (TreeItems treeItem1 in treeItem.Children.Where(x => x.Name == SelectedSignalMasterType.Name).ToList())
                    {
                        var ritem = treeItem1.Children.Where(x => x.Name == fastLow + " " + SelectedSignalMasterOption.Name).FirstOrDefault();
                        if (ritem != null)
                        {
                            treeItem1.Children.Remove(ritem);
                        }
                    }
                }
                else
                {
                    foreach (TreeItems treeItem1 in treeItem.Children.Where(x => x.Name == SelectedSignalMasterType.Name).ToList())
                    {
                        treeItem1.Children.Clear();
                    }
                }

                if (treeItem.Children.Where(x => x.Name == SelectedSignalMasterType.Name).FirstOrDefault().Children.Count == 0)
                {
                    treeItem.Children.Clear();
                }
            }

            // A step node left with no children is removed from the signal-master root.
            if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Where(x => x.Name == stepTitle).FirstOrDefault() != null
                       && ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Where(x => x.Name == stepTitle).FirstOrDefault().Children.Count() == 0)
            {
                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Remove(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Where(x => x.Name == stepTitle).FirstOrDefault());
            }
        }
        /// <summary>
        /// Empties the signal-master tree node, resets every list and selection, then reloads the
        /// types and both option lists; the pattern types are kept. The option is replaced with a
        /// blank one before Fast and Low Power are reset, so whether those setters save or clear
        /// depends on that blank option's name.
        /// </summary>
        public void Clear()
        {
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[SignalMasterTreeIndex].Children.Clear();
            SignalMasterTypeList = new ObservableCollection<SignalMasterTypeModel>();
            SignalMasterOptionSAEList = new ObservableCollection<SignalMasterOptionModel>();
            SignalMasterOptionNonSAEList = new ObservableCollection<SignalMasterOptionModel>();
            SelectedSignalMasterOption = new SignalMasterOptionModel();
            SelectedSignalMasterType = new SignalMasterTypeModel();
            SelectedSignalMasterVersion = new SignalMasterPatternType();

            BindSignalMasterType();
            SignalMasterOptionSAEList = GetSignalMasterOptions(isSAE: true);
            SignalMasterOptionNonSAEList = GetSignalMasterOptions(isSAE: false);
            IsFastChecked = false;
            IsLowPowerChecked = false;
        }
        #endregion
    }
}
