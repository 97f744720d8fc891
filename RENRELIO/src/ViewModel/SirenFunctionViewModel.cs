/*
 * Backs the siren-function tab of a button configuration: two channel check boxes, each with a
 * tone drop-down, a horn/ring ON/OFF pair, and popup buttons for further siren functions. Each
 * user change is written straight into the shared MainViewModel ButtonConfig.FunctionStepList grid
 * and mirrored in the siren node of ConfigTreeViewModel's tree. The step used is the one named by
 * Session.ButtonStatus or, in linear-pattern mode, the step selected in PA640ViewModel. When both
 * channels hold tones of the same name, they share one Channel1_AND_2 row instead of two. A save
 * on the On step also copies the choice into the OFF step, BindExistingItem rebuilds the boxes
 * from saved rows, and IsClear mutes the row-blanking paths while ClearCheckBox resets the UI.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RENRELIO.ViewModel
{
    /// <summary>
    /// The channel, tone and horn setters do more than store and notify: they blank and write
    /// FunctionStepList rows and tree nodes. Assigning them from code therefore has the same effect
    /// as a user click, which BindExistingFunctions relies on when it re-ticks saved choices.
    /// </summary>
    public class SirenFunctionViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// The three collaborating view models are fetched from the locator while this instance is
        /// built, so they must already exist at that point. mainVM owns ButtonConfig, whose
        /// FunctionStepList grid every method here edits, configTreeVM owns the tree that mirrors
        /// those rows, and pa640VM supplies StepList and SelectedStepIndex for linear-pattern mode.
        /// </summary>
        MainViewModel mainVM = ViewModelLocator.Instance.MainViewModelInstance;
        ConfigTreeViewModel configTreeVM = ViewModelLocator.Instance.ConfigTreeViewModelInstance;
        PA640ViewModel pa640VM = ViewModelLocator.Instance.PA640ViewModelInstance;
        /// <summary>
        /// True only inside ClearCheckBox. While it is set, unticking a channel or a horn option
        /// changes the UI state but leaves the grid rows and tree alone.
        /// </summary>
        private bool _IsClear;

        private bool _IsChannel1Checked;

        private bool _Tone1SelectionEnabled;

        /// <summary>
        /// The currently chosen channel 1 tone, or null when none is chosen; its Name is compared
        /// case-insensitively with channel 2's to decide whether one combined row is written.
        /// </summary>
        private ToneSelection _selectedChannel1Tone;

        private bool _IsChannel2Checked;

        private bool _Tone2SelectionEnabled;

        private ToneSelection _selectedChannel2Tone;

        private bool _hornringON;

        private bool _hornringOFF;

        /// <summary>
        /// Both tone lists start empty so that BindChannelTones, which fills only empty lists,
        /// loads them when the constructor runs.
        /// </summary>
        List<ToneSelection> _Channel1Tone = new List<ToneSelection>();

        List<ToneSelection> _Channel2Tone = new List<ToneSelection>();

        private Visibility sirenButtonVisibility;

        /// <summary>
        /// Starts at -1; the SirenTreeIndex getter overwrites it on each read.
        /// </summary>
        private int _sirenTreeIndex = -1;
        private int _selectedParent;
        private SirenFunction _selectedSiren;
        private MainSirenFunction _selectedMainSiren;
        /// <summary>
        /// Holds the popup buttons; ShowPopup looks up the id stored in a clicked button's Tag
        /// among these entries.
        /// </summary>
        private ObservableCollection<MainSirenFunction> _mainSirenFunctions = new ObservableCollection<MainSirenFunction>();
        private List<SirenFunction> _sirenFunctions = new List<SirenFunction>();

        public SirenFunctionViewModel()
          : base()
        {
            // Runs first because every save path and BindExistingFunctions find tones in
            // Channel1Tone and Channel2Tone by name; with empty lists no tone could be selected.
            BindChannelTones();
            // The buttons of SirenFunctionView that open the siren-function popups.
            MainSirenFunctions = new ObservableCollection<MainSirenFunction>(LazyInstance<Business.Tasks.SirenFunctionTask>.Instance.GetMainSirenFunctionsList());
        }

       
        /// <summary>
        /// To Check whether the tree item is getting cleared or the user is checking the check boxes
        /// </summary>
        /// 
        public bool IsClear
        {
            get
            {
                return _IsClear;
            }

            set
            {
                _IsClear = value;
                RaisePropertyChanged(nameof(IsClear));
            }
        }

        /// <summary>
        /// Property holds the Is Channel 1 Started or not
        /// </summary>
        public bool IsChannel1Checked
        {
            get
            {
                return _IsChannel1Checked;
            }

            set
            {
                // Ticking only stores the flag; a row is written once a tone is chosen. Unticking
                // clears the tone and, outside ClearCheckBox, blanks this channel's row, or the
                // combined row, for the current step.
                _IsChannel1Checked = value;
                if (!_IsChannel1Checked)
                {
                    // Matching tones were saved as one combined row, which RemovedChannel below
                    // blanks; channel 2 is then saved again on its own.
                    bool wasCombined = SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower();
                    // Assigning null goes through the SelectedChannel1Tone setter, whose save call
                    // writes nothing for a null tone, so the only row change here comes from
                    // RemovedChannel.
                    SelectedChannel1Tone = null;
                    // Skipped during ClearCheckBox so a UI reset does not erase saved
                    // configuration.
                    if (!IsClear)
                    {
                        RemovedChannel(Enums.SirenChannelType.Channel1);
                        if (IsChannel2Checked && wasCombined)
                            SaveChannel2Tone();
                    }
                }
                RaisePropertyChanged(nameof(IsChannel1Checked));
            }
        }

        /// <summary>
        /// Enables or Disables the drop down apperance
        /// </summary>
        public bool Tone1SelectionEnabled
        {
            get
            {
                return _Tone1SelectionEnabled;
            }

            set
            {
                _Tone1SelectionEnabled = value;
                RaisePropertyChanged(nameof(Tone1SelectionEnabled));
            }
        }

        /// <summary>
        /// Binds the Channel 1 tone list
        /// </summary>
        public List<ToneSelection> Channel1Tone
        {
            get
            {
                return _Channel1Tone;
            }

            set
            {
                _Channel1Tone = value;
                RaisePropertyChanged(nameof(Channel1Tone));
            }
        }

        /// <summary>
        /// Holds the Selected Channel 1 Tone
        /// </summary>
        public ToneSelection SelectedChannel1Tone
        {
            get
            {
                return _selectedChannel1Tone;
            }

            set
            {
                // The test reads the old channel 1 tone, before assignment. If it matched channel
                // 2, a combined row existed, so channel 2 is saved again first: its RemovedChannel
                // call blanks the combined row, and it is rewritten alone or combined depending on
                // whether the new names still match. Channel 1 is then saved in every case.
                if (value != null && SelectedChannel2Tone != null && _selectedChannel1Tone != null && SelectedChannel2Tone.Name.ToLower() == _selectedChannel1Tone.Name.ToLower())
                {
                    _selectedChannel1Tone = value;
                    SaveChannel2Tone();
                }
                else
                {
                    _selectedChannel1Tone = value;
                }

                // Also runs for null, where SaveChannel1Tone does nothing; unticking and
                // ClearCheckBox rely on that to drop the selection without writing a row.
                SaveChannel1Tone();
                RaisePropertyChanged(nameof(SelectedChannel1Tone));
            }
        }

        /// <summary>
        /// Property holds the Is Channel 2 Started or not
        /// </summary>
        public bool IsChannel2Checked
        {
            get
            {
                return _IsChannel2Checked;
            }

            set
            {
                _IsChannel2Checked = value;
                // Mirror of the channel 1 setter: unticking channel 2 clears its tone, blanks its
                // row or the combined row for the current step outside ClearCheckBox, and re-saves
                // channel 1 on its own when the two had been combined.
                if (!_IsChannel2Checked)
                {
                    bool wasCombined = SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower();
                    // Goes through the SelectedChannel2Tone setter, whose save writes nothing for
                    // null.
                    SelectedChannel2Tone = null;
                    if (!IsClear)
                    {
                        RemovedChannel(Enums.SirenChannelType.Channel2);
                        if (IsChannel1Checked && wasCombined)
                            SaveChannel1Tone();
                    }
                }
                RaisePropertyChanged(nameof(IsChannel2Checked));
            }
        }

        /// <summary>
        /// Enables or Disables the drop down apperance
        /// </summary>
        public bool Tone2SelectionEnabled
        {
            get
            {
                return _Tone2SelectionEnabled;
            }

            set
            {
                _Tone2SelectionEnabled = value;
                RaisePropertyChanged(nameof(Tone2SelectionEnabled));
            }
        }

        /// <summary>
        /// Holds the Selected Channel 2 Tone
        /// </summary>
        public ToneSelection SelectedChannel2Tone
        {
            get
            {
                return _selectedChannel2Tone;
            }

            set
            {
                // As with channel 1, the test uses the old channel 2 tone. When it matched channel
                // 1, channel 1 is saved again first so the combined row is blanked and rebuilt
                // from the new pair, either as separate rows or, if the names still match, as a
                // combined row again.
                if (value != null && SelectedChannel1Tone != null && _selectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == _selectedChannel2Tone.Name.ToLower())
                {
                    _selectedChannel2Tone = value;
                    SaveChannel1Tone();
                }
                else
                {
                    _selectedChannel2Tone = value;
                }
                // Runs for null too, where SaveChannel2Tone writes nothing.
                SaveChannel2Tone();
                RaisePropertyChanged(nameof(SelectedChannel2Tone));
            }
        }

        /// <summary>
        /// Binds the Channel 2 tone list
        /// </summary>
        public List<ToneSelection> Channel2Tone
        {
            get
            {
                return _Channel2Tone;
            }

            set
            {
                _Channel2Tone = value;
                RaisePropertyChanged(nameof(Channel2Tone));
            }
        }

        /// <summary>
        /// Horn/Ring ON Option
        /// </summary>
        public bool HornringON
        {
            get
            {
                return _hornringON;
            }

            set
            {
                // The field is set before HornringOFF is cleared, so SaveHornRing reads ON as
                // checked and OFF as unchecked when it builds its two options.
                _hornringON = value;
                if (value)
                {
                    // Clearing OFF goes through its setter, which outside ClearCheckBox blanks an
                    // existing OFF row for the step before the ON row is saved; the two options
                    // thus never both hold a row for the step from this path.
                    HornringOFF = false;
                    SaveHornRing(true);
                }
                else if (!IsClear && !value)
                {
                    // Unticking ON without ticking OFF only blanks the ON row; no horn row is
                    // written in its place.
                    RemoveHornONOFF("ON");
                }
                RaisePropertyChanged(nameof(HornringON));
            }
        }

        /// <summary>
        /// Horn/Ring OFF Option
        /// </summary>
        public bool HornringOFF
        {
            get
            {
                return _hornringOFF;
            }

            set
            {
                _hornringOFF = value;

                // Mirror of HornringON: ticking OFF clears ON through its setter, which blanks the
                // ON row, and then saves the OFF row; unticking OFF alone only blanks the OFF row.
                if (value)
                {
                    HornringON = false;
                    SaveHornRing(false);
                }
                else if (!IsClear && !value)
                {
                    RemoveHornONOFF("OFF");
                }
                RaisePropertyChanged(nameof(HornringOFF));
            }
        }

        /// <summary>
        /// Siren Button Visiblity
        /// </summary>
        public Visibility SirenButtonVisibility
        {
            get
            {
                return sirenButtonVisibility;
            }

            set
            {
                sirenButtonVisibility = value;
                RaisePropertyChanged(nameof(SirenButtonVisibility));
            }
        }

        public int SirenTreeIndex
        {
            get
            {
                // Looked up on each read, so it follows the tree if its items move. It is the
                // position of the first tree item whose TabId is the siren tab, or -1 when none
                // has it. Each tree edit in this class indexes TreeItemsList with this value.
                return _sirenTreeIndex = configTreeVM.TreeItemsList.IndexOf(configTreeVM.TreeItemsList.Where(x => x.TabId == (int)Enums.TabTypes.SirenFunction).FirstOrDefault());
            }
            set
            {
                _sirenTreeIndex = value;
            }
        }

        public int SelectedParent
        {
            get
            {
                return _selectedParent;
            }
            set
            {
                _selectedParent = value;
                RaisePropertyChanged(nameof(SelectedParent));
            }
        }

        public SirenFunction SelectedSiren
        {
            get
            {
                return _selectedSiren;
            }
            set
            {
                _selectedSiren = value;
                RaisePropertyChanged(nameof(SelectedSiren));
            }
        }
        public MainSirenFunction SelectedMainSiren
        {
            get
            {
                return _selectedMainSiren;
            }
            set
            {
                _selectedMainSiren = value;
                RaisePropertyChanged(nameof(SelectedMainSiren));
            }
        }
        public ObservableCollection<MainSirenFunction> MainSirenFunctions
        {
            get
            {
                return _mainSirenFunctions;
            }
            set
            {
                _mainSirenFunctions = value;
                RaisePropertyChanged(nameof(MainSirenFunctions));
            }
        }
        public List<SirenFunction> SirenFunctions
        {
            get
            {
                return _sirenFunctions;
            }
            set
            {
                _sirenFunctions = value;
                RaisePropertyChanged(nameof(SirenFunctions));
            }
        }

        /// <summary>
        /// Threshold value of the battery
        /// </summary>
        private double batteryThresholdValue = 10.0;
        /// <summary>
        /// Starts at 10.0; the setter stores any value without range checks.
        /// </summary>
        public double BatteryThresholdValue
        {
            get
            {
                return batteryThresholdValue;
            }
            set
            {
                batteryThresholdValue = value;
                RaisePropertyChanged(nameof(BatteryThresholdValue));
            }
        }
        /// <summary>
        /// FactoryReset, SirenShutdown, SirenReset and MuteTone start at 0, and SirenBeepValue at
        /// 10; like BatteryThresholdValue they only store the value and notify bindings.
        /// </summary>
        private Int32 factoryReset;
        public Int32 FactoryReset
        {
            get
            {
                return factoryReset;
            }
            set
            {
                factoryReset = value;
                RaisePropertyChanged(nameof(FactoryReset));
            }
        }
        private Int32 sirenShutdown;
        public Int32 SirenShutdown
        {
            get
            {
                return sirenShutdown;
            }
            set
            {
                sirenShutdown = value;
                RaisePropertyChanged(nameof(SirenShutdown));
            }
        }
        private Int32 sirenReset;
        public Int32 SirenReset
        {
            get
            {
                return sirenReset;
            }
            set
            {
                sirenReset = value;
                RaisePropertyChanged(nameof(SirenReset));
            }
        }
        private int sirenBeepValue = 10;
        public int SirenBeepValue
        {
            get
            {
                return sirenBeepValue;
            }
            set
            {
                sirenBeepValue = value;
                RaisePropertyChanged(nameof(SirenBeepValue));
            }
        }
        private Int32 muteTone;
        public Int32 MuteTone
        {
            get
            {
                return muteTone;
            }
            set
            {
                muteTone = value;
                RaisePropertyChanged(nameof(MuteTone));
            }
        }

        #region Methods

        /// <summary>
        /// Method to save the Channel 1 Choice
        /// </summary>
        public void SaveChannel1Tone()
        {
            // Exceptions anywhere in the save are logged and end it. One source is Convert.ToByte
            // below: a combined row takes the tone's PID minus 1, and a PID of 0 gives -1, which
            // is outside the byte range.
            try
            {
                // A null tone writes nothing; unticking a channel and ClearCheckBox both take this
                // path.
                if (SelectedChannel1Tone != null)
                {
                    // The channel's previous row for this step is blanked first, so choosing
                    // another tone replaces the row instead of adding one. If the step holds a
                    // combined row, that row is blanked instead.
                    RemovedChannel(Enums.SirenChannelType.Channel1);
                    SirenFunctions function = new SirenFunctions();
                    SubItems clickedItem = new SubItems();

                    // Defaults describe a plain Channel1 row: name from the enum's Description
                    // attribute, ParentID from the enum value, PID straight from the tone.
                    function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;
                    clickedItem.ParentID = (int)Enums.SirenChannelType.Channel1;
                    clickedItem.PID = SelectedChannel1Tone.PID;

                    // Both channels ticked with the same tone name, compared case-insensitively,
                    // means the two share one combined row.
                    if (IsChannel2Checked && IsChannel1Checked && SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower())
                    {
                        // Step id and title come from Session.ButtonStatus, converted to its name
                        // as the title, or in linear-pattern mode from the step selected in
                        // PA640ViewModel's StepList.
                        int stepId = (int)Session.ButtonStatus;
                        string stepTitle = Convert.ToString(Session.ButtonStatus);
                        if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                        {
                            stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                            stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                        }
                        // IndexOf is case-sensitive, so only titles containing upper-case "OFF"
                        // count as the off step. For a button status of On the title is "On",
                        // IndexOf gives -1, and the combined row is built. Its PID is the tone's
                        // PID minus 1, so 146 becomes 145, and the separate Channel2 row is
                        // blanked because the combined row replaces it.
                        if (stepTitle.IndexOf("OFF") < 0)
                        {
                            function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                            clickedItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                            clickedItem.PID =Convert.ToByte(SelectedChannel1Tone.PID - 1) ;
                            RemovedChannel(Enums.SirenChannelType.Channel2);
                        }
                        else
                        {
                            // On the off step a combined row is built only if the On step, or the
                            // first linear step, already has one. The off step thus follows the
                            // pairing chosen on the On step, and otherwise keeps a plain Channel1
                            // row.
                            stepId = (int)Enums.PA640ButtonStatus.On;
                            stepTitle = Convert.ToString(Enums.PA640ButtonStatus.On);
                            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                            {
                                stepId = pa640VM.StepList[0].Id;
                                stepTitle = pa640VM.StepList[0].Title;
                            }
                            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2))
                            {
                                function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                                clickedItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                                clickedItem.PID = Convert.ToByte(SelectedChannel1Tone.PID - 1);
                                RemovedChannel(Enums.SirenChannelType.Channel2);
                            }
                        }
                    }

                    // On the Off button status the row keeps the tone's MID, PID and Name, but its
                    // Data is written as 0.
                    clickedItem.Data = SelectedChannel1Tone.Dat;
                    if (Session.ButtonStatus == Enums.PA640ButtonStatus.Off)
                    {
                        clickedItem.Data = 0;
                    }

                    clickedItem.MID = SelectedChannel1Tone.MID;
                    clickedItem.Name = SelectedChannel1Tone.Name;

                    // A special tone on channel 1 alone is paired with channel 2 unless the On
                    // step, or first linear step, has a Channel2 row titled "Tone Off". Channel 2
                    // is then ticked and given the special tone of the same name, and this save
                    // stops. The SelectedChannel2Tone setter runs SaveChannel2Tone, which sees
                    // matching names and writes the combined row. If channel 2 has no such tone,
                    // the selection becomes null and nothing is saved.
                    if (!IsChannel2Checked && SelectedChannel1Tone.IsSpecial)
                    {
                        int stepId = (int)Enums.PA640ButtonStatus.On;
                        string stepTitle = Convert.ToString(Enums.PA640ButtonStatus.On);
                        if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                        {
                            stepId = pa640VM.StepList[0].Id;
                            stepTitle = pa640VM.StepList[0].Title;
                        }
                        if (!mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel2 && x.Title=="Tone Off"))
                        {
                            IsChannel2Checked = true;
                            SelectedChannel2Tone = Channel2Tone.Where(x => x.IsSpecial && x.Name == SelectedChannel1Tone.Name).FirstOrDefault();
                            return;
                        }
                    }                    
                    // With channel 2 ticked, GetSubItem rewrites the item. In the combined case it
                    // blanks leftover rows of both channels and replaces the PID set above with
                    // GetPID of the tone's PID: for a tone PID of 146, the 145 set earlier becomes
                    // 144.
                    if (IsChannel2Checked)
                        clickedItem = GetSubItem(clickedItem);

                    // Wave-file tones record the number before the first underscore in their
                    // FileName in Session.SelectedToneFiles, once only. A FileName of "12_name"
                    // adds 12, and a prefix that is not a number throws, which the catch logs.
                    if (SelectedChannel1Tone.IsToneWaveFile && SelectedChannel1Tone != null)
                    {
                        if (Session.SelectedToneFiles == null)
                            Session.SelectedToneFiles = new List<int>();

                        if (!Session.SelectedToneFiles.Any(x => x == Convert.ToInt32(SelectedChannel1Tone.FileName.Split('_')[0])))
                            Session.SelectedToneFiles.Add(Convert.ToInt32(SelectedChannel1Tone.FileName.Split('_')[0]));
                    }
                    
                    // Channel rows are saved under main function id 1, the id that the remove,
                    // rebind and OFF-mirroring paths filter channel rows by. On failure the shared
                    // error message is shown and OFF mirroring is skipped.
                    if (!FunctionConfiguration.Instance.SaveFunction(function, clickedItem, (int)Enums.TabTypes.SirenFunction, 1))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        return;
                    }

                    // After a successful save on the On status, or in linear mode on the step
                    // whose Id is 1, the selection is copied into the OFF step by
                    // BindOFFSirenFunctions.
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.LinearPatternPattenSelection && Session.ButtonStatus == Enums.PA640ButtonStatus.On)
                        BindOFFSirenFunctions();
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection && pa640VM.StepList[pa640VM.SelectedStepIndex].Id == 1)
                        BindOFFSirenFunctions();

                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Method to save the Channel 2 Choice
        /// </summary>
        private void SaveChannel2Tone()
        {
            // Mirrors SaveChannel1Tone with the channels swapped: blank the old row, decide on a
            // combined row, zero Data on the Off status, auto-pair special tones, record wave
            // files, save, and mirror to OFF. Comments below cover only where it differs.
            try
            {
                if (SelectedChannel2Tone != null)
                {
                    RemovedChannel(Enums.SirenChannelType.Channel2);
                    SirenFunctions function = new SirenFunctions();
                    SubItems clickedItem = new SubItems();

                    function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;
                    clickedItem.ParentID = (int)Enums.SirenChannelType.Channel2;

                    clickedItem.PID = SelectedChannel2Tone.PID;

                    // Same pairing test as in SaveChannel1Tone: both boxes ticked and equal names,
                    // ignoring case.
                    if (IsChannel1Checked && IsChannel2Checked && SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower())
                    {
                        int stepId = (int)Session.ButtonStatus;
                        string stepTitle = Convert.ToString(Session.ButtonStatus);
                        if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                        {
                            stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                            stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                        }
                        if (stepTitle.IndexOf("OFF") < 0)
                        {
                            function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                            clickedItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                            
                            // The combined PID comes from channel 1's tone here too, so both save
                            // paths build the same combined row from the same pair.
                            clickedItem.PID = Convert.ToByte(SelectedChannel1Tone.PID - 1);

                            RemovedChannel(Enums.SirenChannelType.Channel1);
                        }
                        else
                        {
                            stepId = (int)Enums.PA640ButtonStatus.On;
                            stepTitle = Convert.ToString(Enums.PA640ButtonStatus.On);
                            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                            {
                                stepId = pa640VM.StepList[0].Id;
                                stepTitle = pa640VM.StepList[0].Title;
                            }
                            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2))
                            {
                                function.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                                clickedItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                                clickedItem.PID = Convert.ToByte(SelectedChannel1Tone.PID - 1);

                                RemovedChannel(Enums.SirenChannelType.Channel1);
                            }
                        }

                    }

                    // As for channel 1, Data becomes 0 on the Off button status.
                    clickedItem.Data = SelectedChannel2Tone.Dat;
                    if (Session.ButtonStatus == Enums.PA640ButtonStatus.Off)
                    {
                        clickedItem.Data = 0;
                    }

                    clickedItem.MID = SelectedChannel2Tone.MID;
                    clickedItem.Name = SelectedChannel2Tone.Name;

                    if (!IsChannel1Checked && SelectedChannel2Tone.IsSpecial)
                    {
                        int stepId = (int)Enums.PA640ButtonStatus.On;
                        string stepTitle = Convert.ToString(Enums.PA640ButtonStatus.On);
                        if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                        {
                            stepId = pa640VM.StepList[0].Id;
                            stepTitle = pa640VM.StepList[0].Title;
                        }
                        if (!mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1 && x.Title == "Tone Off"))
                        {
                            // Before auto-pairing with channel 1, any combined row for the step is
                            // blanked and its tree node pruned. The SelectedChannel1Tone setter
                            // below then runs SaveChannel1Tone, which rebuilds the combined row
                            // from the pair.
                            RemoveExistingItems(Enums.SirenChannelType.Channel1_AND_2);
                            IsChannel1Checked = true;
                            SelectedChannel1Tone = Channel1Tone.Where(x => x.IsSpecial && x.Name == SelectedChannel2Tone.Name).FirstOrDefault();
                            return;
                        }
                    }
                    
                    // GetSubItem runs only when channel 1 is also ticked; with different names it
                    // returns the item as built above.
                    if (IsChannel1Checked)
                        clickedItem = GetSubItem(clickedItem);

                    if (SelectedChannel2Tone.IsToneWaveFile && SelectedChannel2Tone != null)
                    {
                        if (Session.SelectedToneFiles == null)
                            Session.SelectedToneFiles = new List<int>();

                        if (!Session.SelectedToneFiles.Any(x => x == Convert.ToInt32(SelectedChannel2Tone.FileName.Split('_')[0])))
                            Session.SelectedToneFiles.Add(Convert.ToInt32(SelectedChannel2Tone.FileName.Split('_')[0]));
                    }

                    if (!FunctionConfiguration.Instance.SaveFunction(function, clickedItem, (int)Enums.TabTypes.SirenFunction, 1))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        return;
                    }
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.LinearPatternPattenSelection && Session.ButtonStatus == Enums.PA640ButtonStatus.On)
                        BindOFFSirenFunctions();
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection && pa640VM.StepList[pa640VM.SelectedStepIndex].Id == 1)
                        BindOFFSirenFunctions();

                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Removes the Existing Tone from Datagrid Function Step and from the Tree
        /// </summary>
        /// <param name="channel"></param>
        private void RemovedChannel(Enums.SirenChannelType channel)
        {
            // Resolves the current step exactly as the save paths do, so the row it blanks is the
            // one they wrote.
            int stepId = (int)Session.ButtonStatus;
            string stepName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
            {
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }
            // A combined row takes precedence over the channel argument. Both channels live in it,
            // so removing either channel blanks it and returns without looking for a separate
            // channel row.
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2))
            {
                // Tree pruning, repeated in the other remove methods: under the siren node, for
                // each child named as the step, the children of the node named after the row's
                // ParentTitle are cleared, and that node is then removed because it is now empty.
                foreach (var function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                 && x.CommonMainFunctionId == 1 && x.Id == stepId
                 || x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2))
                {
                    foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepName))
                    {
                        foreach (var child in parent.Children.Where(x => x.Name == function.ParentTitle.ToString()))
                        {
                            child.Children.Clear();
                        }

                        if (parent.Children.Count > 0)
                        {
                            if (parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault() != null)
                            {
                                if (parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault().Children.Count() == 0)
                                {
                                    parent.Children.Remove(parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault());
                                }
                            }
                        }
                    }
                }

                var channelFunction = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                 && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2).FirstOrDefault();

                // The row is replaced at the same index by a blank CommonModel that keeps only Id,
                // Step and ButtonState. The grid keeps a placeholder row for the step rather than
                // losing the slot, and BindOFFSirenFunctionSession fills blank rows, found by an
                // empty ParentTitle.
                int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(channelFunction);

                mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                {
                    Id = stepId,
                    Step = stepName,
                    FunctData = 0,
                    FunctMID = 0,
                    FunctPID = 0,
                    ButtonState = Session.ButtonStatus
                });
                // The return stops the channel-specific branches from running once the combined
                // row has been blanked.
                return;
            }

            // With no combined row, only the given channel's row for the step is blanked and its
            // tree node pruned. Passing Channel1_AND_2 when no combined row exists changes
            // nothing.
            if (channel == Enums.SirenChannelType.Channel1)
            {
                if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1))
                {
                    var Channelobj = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1).FirstOrDefault();
                    // The Any check above guarantees Channelobj was found, so IndexOf returns a
                    // valid row.
                    int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(Channelobj);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                    mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                    {
                        Id = stepId,
                        Step = stepName,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = Session.ButtonStatus
                    });

                    foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepName))
                    {
                        foreach (var child in parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()))
                        {
                            child.Children.Clear();
                        }

                        if (parent.Children.Count > 0)
                        {
                            if (parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault() != null)
                            {
                                if (parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault().Children.Count() == 0)
                                {
                                    parent.Children.Remove(parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault());
                                }
                            }
                        }
                    }
                }
            }
            else if (channel == Enums.SirenChannelType.Channel2)
            {
                // Same steps as the Channel1 branch, for the Channel2 row of the step.
                if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel2))
                {
                    var Channelobj = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel2).FirstOrDefault();
                    int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(Channelobj);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                    mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                    {
                        Id = stepId,
                        Step = stepName,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = Session.ButtonStatus
                    });

                    foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepName))
                    {
                        foreach (var child in parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()))
                        {
                            child.Children.Clear();
                        }

                        if (parent.Children.Count > 0)
                        {
                            if (parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault() != null)
                            {
                                if (parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault().Children.Count() == 0)
                                {
                                    parent.Children.Remove(parent.Children.Where(x => x.Name == Channelobj.ParentTitle.ToString()).FirstOrDefault());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blanks the given channel's rows and any combined rows for the current step, prunes their
        /// tree nodes, and drops their wave-file numbers from Session.SelectedToneFiles. GetSubItem
        /// calls it for both channels before writing a combined row, and SaveChannel2Tone calls it
        /// with Channel1_AND_2 before auto-pairing.
        /// </summary>
        private void RemoveExistingItems(Enums.SirenChannelType channel)
        {
            int stepId = (int)Session.ButtonStatus;
            string stepName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
            {
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
            }
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && (x.ParentId == (int)channel
                || x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2) && x.Id == stepId))
            {
                // Only rows under main function id 1, the channel rows, are pruned, so horn/ring
                // rows of the same step stay in the tree.
                foreach (var function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                && (x.ParentId == (int)channel || x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2) && x.CommonMainFunctionId == 1 && x.Id == stepId).ToList())
                {
                    foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepName))
                    {
                        foreach (var child in parent.Children.Where(x => x.Name == function.ParentTitle))
                        {
                            child.Children.Clear();
                        }

                        if (parent.Children.Count > 0)
                        {
                            if (parent.Children.Where(x => x.Name == function.ParentTitle).FirstOrDefault() != null)
                            {
                                if (parent.Children.Where(x => x.Name == function.ParentTitle).FirstOrDefault().Children.Count() == 0)
                                {
                                    parent.Children.Remove(parent.Children.Where(x => x.Name == function.ParentTitle).FirstOrDefault());
                                }
                            }
                        }
                    }
                }

                // Replacing row i with a blank row keeps the count unchanged and leaves the new
                // row with no Title, so the index loop stays aligned and does not handle the same
                // row twice.
                for (int i = 0; i < mainVM.ButtonConfig.FunctionStepList.Count; i++)
                {
                    if (mainVM.ButtonConfig.FunctionStepList[i].TabType == Enums.TabTypes.SirenFunction && !string.IsNullOrEmpty(mainVM.ButtonConfig.FunctionStepList[i].Title)
                        && mainVM.ButtonConfig.FunctionStepList[i].CommonMainFunctionId == 1 && mainVM.ButtonConfig.FunctionStepList[i].Id == stepId)
                    {
                        if (mainVM.ButtonConfig.FunctionStepList[i].ParentId == (int)channel || mainVM.ButtonConfig.FunctionStepList[i].ParentId == (int)Enums.SirenChannelType.Channel1_AND_2)
                        {
                            // Tone files are released only for Channel1 and Channel2 arguments, by
                            // finding the tone whose Name equals the row's Title in that channel's
                            // list. For Channel1_AND_2, rows are blanked without changing
                            // SelectedToneFiles.
                            if (channel == Enums.SirenChannelType.Channel1)
                            {
                                var selectedChannelFileName = Channel1Tone.Where(c => c.Name == mainVM.ButtonConfig.FunctionStepList[i].Title).FirstOrDefault().FileName;
                                if (!string.IsNullOrEmpty(selectedChannelFileName))
                                {
                                    // Removes one occurrence of the file number; the save paths
                                    // add each number only once.
                                    if (Session.SelectedToneFiles.Any(x => x == Convert.ToInt32(selectedChannelFileName.Split('_')[0])))
                                        Session.SelectedToneFiles.Remove(Session.SelectedToneFiles.Where(x => x == Convert.ToInt32(selectedChannelFileName.Split('_')[0])).FirstOrDefault());
                                }
                            }
                            else if (channel == Enums.SirenChannelType.Channel2)
                            {
                                var selectedChannelFileName = Channel2Tone.Where(c => c.Name == mainVM.ButtonConfig.FunctionStepList[i].Title).FirstOrDefault().FileName;
                                if (!string.IsNullOrEmpty(selectedChannelFileName))
                                {
                                    if (Session.SelectedToneFiles.Any(x => x == Convert.ToInt32(selectedChannelFileName.Split('_')[0])))
                                        Session.SelectedToneFiles.Remove(Session.SelectedToneFiles.Where(x => x == Convert.ToInt32(selectedChannelFileName.Split('_')[0])).FirstOrDefault());
                                }
                            }

                            // The blank row copies Id, Step and ButtonState from the row it
                            // replaces, not from the resolved step.
                            var currentItem = mainVM.ButtonConfig.FunctionStepList[i];
                            int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(currentItem);
                            mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                            mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                            {
                                Id = currentItem.Id,
                                Step = currentItem.Step,
                                FunctData = 0,
                                FunctMID = 0,
                                FunctPID = 0,
                                ButtonState = currentItem.ButtonState
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Sub Item Object with Relevent Data
        /// </summary>
        /// <param name="objSubItem"></param>
        public SubItems GetSubItem(SubItems objSubItem)
        {
            // Recomputes the item from the ticked state. With one channel ticked it takes that
            // channel's tone and ParentID, which needs that channel's tone to be set. With both
            // ticked but different names, or one tone missing, and with neither ticked, the item
            // is returned unchanged.
            if (IsChannel1Checked && !IsChannel2Checked)
            {
                objSubItem.Data = SelectedChannel1Tone.Dat;
                objSubItem.MID = SelectedChannel1Tone.MID;
                objSubItem.PID = SelectedChannel1Tone.PID;
                objSubItem.Name = SelectedChannel1Tone.Name;
                objSubItem.ParentID = (int)Enums.SirenChannelType.Channel1;
            }
            else if (IsChannel2Checked && !IsChannel1Checked)
            {
                objSubItem.Data = SelectedChannel2Tone.Dat;
                objSubItem.MID = SelectedChannel2Tone.MID;
                objSubItem.PID = SelectedChannel2Tone.PID;
                objSubItem.Name = SelectedChannel2Tone.Name;
                objSubItem.ParentID = (int)Enums.SirenChannelType.Channel2;
            }
            else if (IsChannel1Checked && IsChannel2Checked && SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower())
            {
                int stepId = (int)Session.ButtonStatus;
                string stepTitle = Convert.ToString(Session.ButtonStatus);
                if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                {
                    stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                    stepTitle = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;
                }
                // On a step whose title lacks "OFF", leftover rows of both channels are blanked
                // and the item becomes the combined row, with Data, MID and Name from channel 1's
                // tone and PID = GetPID(channel 1 PID).
                if (stepTitle.IndexOf("OFF") < 0)
                {
                    RemoveExistingItems(Enums.SirenChannelType.Channel1);
                    RemoveExistingItems(Enums.SirenChannelType.Channel2);
                    objSubItem.Data = SelectedChannel1Tone.Dat;
                    objSubItem.MID = SelectedChannel1Tone.MID;
                    objSubItem.PID = GetPID(SelectedChannel1Tone.PID);
                    objSubItem.Name = SelectedChannel1Tone.Name;
                    objSubItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                }
                else
                {
                    stepId = (int)Enums.PA640ButtonStatus.On;
                    stepTitle = Convert.ToString(Enums.PA640ButtonStatus.On);
                    if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
                    {
                        stepId = pa640VM.StepList[0].Id;
                        stepTitle = pa640VM.StepList[0].Title;
                    }
                    // On the off step the item becomes combined only when the On step, or the
                    // first linear step, already has a combined row. Otherwise it keeps its
                    // ParentID and takes its PID from the row with that ParentID on the On step,
                    // if there is one.
                    if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == (int)Enums.SirenChannelType.Channel1_AND_2))
                    {
                        RemoveExistingItems(Enums.SirenChannelType.Channel1);
                        RemoveExistingItems(Enums.SirenChannelType.Channel2);
                        objSubItem.Data = SelectedChannel1Tone.Dat;
                        objSubItem.MID = SelectedChannel1Tone.MID;
                        objSubItem.PID = GetPID(SelectedChannel1Tone.PID);
                        objSubItem.Name = SelectedChannel1Tone.Name;
                        objSubItem.ParentID = (int)Enums.SirenChannelType.Channel1_AND_2;
                    }
                    else
                    {
                        var commanModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId && x.ParentId == objSubItem.ParentID).FirstOrDefault();
                        if (commanModel != null)
                        {
                            objSubItem.PID = commanModel.FunctPID;
                        }
                    }
                }
            }

            return objSubItem;
        }

        /// <summary>
        /// Maps pairs of PIDs onto one value for combined rows: 145 and 146 become 144, 148 and 149
        /// become 147, and 154 and 155 become 153. Any other value, for example 150, comes back
        /// unchanged.
        /// </summary>
        public byte GetPID(byte pid)
        {
            byte retPID = pid;
            if (pid == 145 || pid == 146)
            {
                retPID = 144;
            }
            if (pid == 148 || pid == 149)
            {
                retPID = 147;
            }
            if (pid == 154 || pid == 155)
            {
                retPID = 153;
            }
            return retPID;
        }

        public void SaveHornRing(bool HornringState)
        {
            // Existing horn/ring tree items are cleared first, so the save starts with no
            // horn/ring items in the tree.
            FunctionConfiguration.Instance.ClearTreeItemsByMainSirenFunctionId((int)Enums.MainSiren.HornOrRing, (int)Enums.TabTypes.SirenFunction);
            SirenFunctions function = new SirenFunctions();
            SubItems clickedItem = new SubItems();

            function.Name = Enums.GetDescription(Enums.MainSiren.HornOrRing);
            // Both options carry the same MID and PID and differ only in Data. Their IsChecked
            // flags come from the current properties, which the horn setters update before calling
            // here.
            function.Options.Add(new SubItems { Name = "ON", MID = Constants.PA640_SirenFunction_MID, PID = 0x84, Data = Constants.Siren_ON, IsChecked = HornringON});
            function.Options.Add(new SubItems { Name = "OFF", MID = Constants.PA640_SirenFunction_MID, PID = 0x84, Data = Constants.Siren_OFF, IsChecked = HornringOFF });

            clickedItem.MID = Constants.PA640_SirenFunction_MID;
            clickedItem.PID = 0x84;
            clickedItem.IsChecked = true;

            // HornringState chooses which option is the clicked item. The save uses main function
            // id HornOrRing rather than 1, which is how BindExistingFunctions tells horn rows from
            // channel rows.
            if (HornringState == false)
            {
                clickedItem.Name = "OFF";
                clickedItem.Data = Constants.Siren_OFF;


            }
            else if (HornringState == true)
            {
                clickedItem.Name = "ON";
                clickedItem.Data = Constants.Siren_ON;


            }
            // On failure the shared error message is shown.
            if (!FunctionConfiguration.Instance.SaveFunction(function, clickedItem, (int)Enums.TabTypes.SirenFunction, (int)Enums.MainSiren.HornOrRing))
            {
                FunctionConfiguration.Instance.ShowErrorMessage();
                return;
            }
        }

        /// <summary>
        /// _title is matched against row Title; the horn setters pass "ON" or "OFF", the names
        /// SaveHornRing gives the clicked item.
        /// </summary>
        public void RemoveHornONOFF(string _title)
        {
            int stepId = (int)Session.ButtonStatus;
            string stepName = Convert.ToString(Session.ButtonStatus);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
            {
                stepId = pa640VM.StepList[pa640VM.SelectedStepIndex].Id;
                stepName = pa640VM.StepList[pa640VM.SelectedStepIndex].Title;     // siren 2.0 linear pattern
            }
            // Only horn/ring rows of the current step with that title are affected, so the other
            // option's row stays.
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.Id == stepId &&
                x.CommonMainFunctionId == (int)Enums.MainSiren.HornOrRing && x.Title == _title))
            {
                // The query is deferred and is re-run each time it is enumerated, including by
                // each ToList call in the loop below, so it reflects rows already blanked.
                var collection = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction && x.CommonMainFunctionId == (int)Enums.MainSiren.HornOrRing && x.Id == stepId &&
                x.Title == _title);
                foreach (var function in collection)
                {
                    foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepName))
                    {
                        foreach (var child in parent.Children.Where(x => x.Name == function.ParentTitle.ToString()))
                        {
                            child.Children.Clear();
                        }

                        if (parent.Children.Count > 0)
                        {
                            if (parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault() != null)
                            {
                                if (parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault().Children.Count() == 0)
                                {
                                    parent.Children.Remove(parent.Children.Where(x => x.Name == function.ParentTitle.ToString()).FirstOrDefault());
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < collection.ToList().Count; i++)
                {
                    var currentItem = collection.ToList()[i];
                    // A matching row is replaced at its index by a blank row that keeps its Id,
                    // Step and ButtonState.
                    int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(currentItem);
                    mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                    mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                    {
                        Id = currentItem.Id,
                        Step = currentItem.Step,
                        FunctData = 0,
                        FunctMID = 0,
                        FunctPID = 0,
                        ButtonState = currentItem.ButtonState
                    });
                }
            }
        }

        /// <summary>
        /// Binds the tone list to separate channel
        /// </summary>
        private void BindChannelTones()
        {
            // Loads each list from StaticDataProvider only when it is empty. Calling it again from
            // ClearCheckBox keeps the lists already loaded, along with the tone objects the
            // selections point at.
            if (Channel1Tone == null || !Channel1Tone.Any())
            {
                Channel1Tone = new List<ToneSelection>(StaticDataProvider.GetChannel1Tone());
                if (Channel1Tone == null)
                {
                    Channel1Tone = new List<ToneSelection>();
                }
            }

            if (Channel2Tone == null || !Channel2Tone.Any())
            {
                Channel2Tone = new List<ToneSelection>(StaticDataProvider.GetChannel2Tone());
                if (Channel2Tone == null)
                {
                    Channel2Tone = new List<ToneSelection>();
                }
            }
        }

        /// <summary>
        /// Clears the Existing items in tree and resets the checkboxes
        /// </summary>
        public void ClearCheckBox()
        {
            // The whole siren subtree is cleared before the flags are reset, so no tree node
            // outlives the reset.
            configTreeVM.TreeItemsList[SirenTreeIndex].Children.Clear();
            MainSirenFunctions = new ObservableCollection<MainSirenFunction>();
            // The popup buttons are refilled with fresh, unmarked entries.
            MainSirenFunctions = new ObservableCollection<MainSirenFunction>(LazyInstance<Business.Tasks.SirenFunctionTask>.Instance.GetMainSirenFunctionsList());
            // SirenFunctions starts over empty; nothing else in this class fills it.
            SirenFunctions = new List<SirenFunction>();
            // IsClear wraps the resets so that unticking channels and horn options does not blank
            // FunctionStepList rows; the grid keeps its data and only the UI is reset. The tone
            // setters still call their save methods, which write nothing for null.
            IsClear = true;
            IsChannel1Checked = false;
            IsChannel2Checked = false;
            SelectedChannel1Tone = null;
            SelectedChannel2Tone = null;
            HornringOFF = false;
            HornringON = false;
            // The tone lists are kept if already loaded, so this only fills them when they are
            // empty.
            BindChannelTones();
            // Must be reset, otherwise later user unticks would leave their rows in place.
            IsClear = false;
        }

        #endregion

        #region Popup Siren

        /// <summary>
        /// Command holds the handler method of Siren Popup
        /// </summary>
        private RelayCommand<object> _showPopupCommand;
        public RelayCommand<object> ShowPopupCommand
        {
            get
            {
                // Created on first read and cached in the field; its parameter is the clicked
                // button.
                return _showPopupCommand ?? (_showPopupCommand = new RelayCommand<object>(
                  (obj) =>
                  {
                      ShowPopup(obj);
                  }
                  , false));
            }
        }

        private void ShowPopup(object obj)
        {

            // The parameter must be a Button whose Tag converts to an int matching an Id in
            // MainSirenFunctions.
            Button button = obj as Button;

            // The id and the matching MainSirenFunction go to PA640SirenViewModel, not to this
            // instance's SelectedParent and SelectedMainSiren, before the content popup opens for
            // that id under the Siren function list.
            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedParent = Convert.ToInt32(button.Tag);
            MainSirenFunction sirenFunction = MainSirenFunctions.Where(x => x.Id == Convert.ToInt32(button.Tag)).FirstOrDefault();
            ViewModelLocator.Instance.PA640SirenViewModelInstance.SelectedMainSiren = sirenFunction;
            ViewModelLocator.Instance.ContentPopupViewModelInstance.OpenConentPopup(sirenFunction.Id, (int)Enums.FunctionsList.Siren);
        }

        /// <summary>
        /// Generating the OFF state button binding concept
        /// </summary>
        public void BindOFFSirenFunctions()
        {
            try
            {
                // Needs a ticked channel and a chosen tone; otherwise nothing is mirrored.
                if (IsChannel1Checked || IsChannel2Checked)
                {
                    if (SelectedChannel1Tone != null || SelectedChannel2Tone != null)
                    {
                        // newitem starts with Data 0. The per-channel branches below leave it at
                        // 0, and only the combined branch sets Data.
                        var parentId = 0;
                        SirenFunctions objSirenFunction = new SirenFunctions();
                        SubItems newitem = new SubItems
                        {
                            Data = 0x00,
                        };

                        // Matching names are mirrored as one combined OFF row.
                        if (SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower())
                        {
                            parentId = (int)Enums.SirenChannelType.Channel1_AND_2;
                            // The tone with Id 0 is the entry also used as the default off
                            // counterpart. Choosing it on the On step blanks the Channel1,
                            // Channel2 and combined OFF rows instead of writing one.
                            if (SelectedChannel1Tone.Id == 0)
                            {
                                RemovedOFFSirenFunction(Enums.SirenChannelType.Channel1);
                                RemovedOFFSirenFunction(Enums.SirenChannelType.Channel2);
                                RemovedOFFSirenFunction(Enums.SirenChannelType.Channel1_AND_2);
                            }
                            else
                            {
                                // The off counterpart defaults to the list entry with Id 0.
                                // Special tones pick their own: "Radio Re-Broadcast ON" maps to
                                // "Radio Re-Broadcast OFF", "PA (Public Address) ON" to "PA
                                // (Public Address) OFF", and any other special tone is kept as is
                                // on the off step.
                                var channelOff = Channel1Tone.Where(x => x.Id == 0).FirstOrDefault();

                                // Special Condition
                                if (SelectedChannel1Tone.IsSpecial)
                                {
                                    if (SelectedChannel1Tone.Name == "Radio Re-Broadcast ON")
                                    {
                                        channelOff = Channel1Tone.Where(x => x.Name == "Radio Re-Broadcast OFF").FirstOrDefault();
                                    }
                                    else if (SelectedChannel1Tone.Name == "PA (Public Address) ON")
                                    {
                                        channelOff = Channel1Tone.Where(x => x.Name == "PA (Public Address) OFF").FirstOrDefault();
                                    }
                                    else
                                    {
                                        channelOff = SelectedChannel1Tone;
                                    }
                                }
                                objSirenFunction.Id = (int)Enums.SirenChannelType.Channel1_AND_2;
                                objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;

                                // The PID is the selected tone's PID passed through GetPID, so 146
                                // gives 144, while Data, MID and Name come from the off
                                // counterpart.
                                newitem.PID = GetPID(SelectedChannel1Tone.PID);
                                newitem.Data = channelOff.Dat;
                                newitem.MID = channelOff.MID;
                                newitem.Name = channelOff.Name;
                                newitem.ParentID = parentId;
                                newitem.IsChecked = true;

                                BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                            }

                        }
                        else
                        {
                            // Different names, or one tone missing, are mirrored per channel. Both
                            // blocks can run and reuse the same objSirenFunction and newitem;
                            // channel 2 overwrites them after channel 1 has been written.
                            if (IsChannel1Checked)
                            {
                                if (SelectedChannel1Tone != null)
                                {
                                    // Choosing the Id 0 tone on this channel blanks its OFF row
                                    // instead of writing one.
                                    if (SelectedChannel1Tone.Id == 0)
                                    {
                                        RemovedOFFSirenFunction(Enums.SirenChannelType.Channel1);
                                    }
                                    else
                                    {
                                        var channelOff = Channel1Tone.Where(x => x.Id == 0).FirstOrDefault();

                                        // Special Condition
                                        if (SelectedChannel1Tone.IsSpecial)
                                        {
                                            if (SelectedChannel1Tone.Name == "Radio Re-Broadcast ON")
                                            {
                                                channelOff = Channel1Tone.Where(x => x.Name == "Radio Re-Broadcast OFF").FirstOrDefault();
                                            }
                                            else if (SelectedChannel1Tone.Name == "PA (Public Address) ON")
                                            {
                                                channelOff = Channel1Tone.Where(x => x.Name == "PA (Public Address) OFF").FirstOrDefault();
                                            }
                                            else
                                            {
                                                channelOff = SelectedChannel1Tone;
                                            }
                                        }
                                        parentId = (int)Enums.SirenChannelType.Channel1;
                                        objSirenFunction.Id = parentId;
                                        objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;

                                        // The PID stays the selected tone's, while MID and Name
                                        // come from the off counterpart.
                                        newitem.PID = SelectedChannel1Tone.PID;
                                        newitem.MID = channelOff.MID;
                                        newitem.Name = channelOff.Name;
                                        newitem.ParentID = parentId;
                                        newitem.IsChecked = true;
                                        BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                                    }
                                }
                            }

                            if (IsChannel2Checked)
                            {
                                if (SelectedChannel2Tone != null)
                                {
                                    // Same handling as channel 1, using Channel2Tone for the off
                                    // counterpart.
                                    if (SelectedChannel2Tone.Id == 0)
                                    {
                                        RemovedOFFSirenFunction(Enums.SirenChannelType.Channel2);
                                    }
                                    else
                                    {
                                        var channelOff = Channel2Tone.Where(x => x.Id == 0).FirstOrDefault();

                                        // Special Condition
                                        if (SelectedChannel2Tone.IsSpecial)
                                        {
                                            if (SelectedChannel2Tone.Name == "Radio Re-Broadcast ON")
                                            {
                                                channelOff = Channel2Tone.Where(x => x.Name == "Radio Re-Broadcast OFF").FirstOrDefault();
                                            }
                                            else if (SelectedChannel2Tone.Name == "PA (Public Address) ON")
                                            {
                                                channelOff = Channel2Tone.Where(x => x.Name == "PA (Public Address) OFF").FirstOrDefault();
                                            }
                                            else
                                            {
                                                channelOff = SelectedChannel2Tone;
                                            }
                                        }
                                        parentId = (int)Enums.SirenChannelType.Channel2;
                                        objSirenFunction.Id = parentId;
                                        objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;

                                        newitem.PID = SelectedChannel2Tone.PID;
                                        newitem.MID = channelOff.MID;
                                        newitem.Name = channelOff.Name;
                                        newitem.ParentID = parentId;
                                        newitem.IsChecked = true;
                                        BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// Generating the ON state button binding concept
        /// </summary>
        public void BindONSirenFunctions()
        {
            // Builds items from the current selection and hands them to
            // BindOFFSirenFunctionSession, so it writes into the off step, or linear "Step OFF",
            // rather than the On step. It has no Id 0 removal and no special-tone mapping.
            try
            {
                if (IsChannel1Checked || IsChannel2Checked)
                {
                    if (SelectedChannel1Tone != null || SelectedChannel2Tone != null)
                    {
                        var parentId = 0;
                        SirenFunctions objSirenFunction = new SirenFunctions();
                        SubItems newitem = new SubItems();

                        if (SelectedChannel1Tone != null && SelectedChannel2Tone != null && SelectedChannel1Tone.Name.ToLower() == SelectedChannel2Tone.Name.ToLower())
                        {
                            parentId = (int)Enums.SirenChannelType.Channel1_AND_2;

                            // The combined item takes Data, MID and Name from the Id 0 entry and
                            // its PID from GetPID of channel 1's tone. The per-channel items below
                            // copy the selected tone entirely.
                            var channelOff = Channel1Tone.Where(x => x.Id == 0).FirstOrDefault();
                            objSirenFunction.Id = (int)Enums.SirenChannelType.Channel1_AND_2;
                            objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;

                            newitem.PID = GetPID(SelectedChannel1Tone.PID);
                            newitem.Data = channelOff.Dat;
                            newitem.MID = channelOff.MID;
                            newitem.Name = channelOff.Name;
                            newitem.ParentID = parentId;
                            newitem.IsChecked = true;

                            BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                        }

                        else
                        {
                            if (IsChannel1Checked && SelectedChannel1Tone != null)
                            {
                                parentId = (int)Enums.SirenChannelType.Channel1;
                                objSirenFunction.Id = parentId;
                                objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;

                                newitem.PID = SelectedChannel1Tone.PID;
                                newitem.MID = SelectedChannel1Tone.MID;
                                newitem.Name = SelectedChannel1Tone.Name;
                                newitem.Data = SelectedChannel1Tone.Dat;
                                newitem.ParentID = parentId;
                                newitem.IsChecked = true;

                                BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                            }

                            // Reuses the objects filled for channel 1 after that write has
                            // finished.
                            if (IsChannel2Checked && SelectedChannel2Tone != null)
                            {
                                parentId = (int)Enums.SirenChannelType.Channel2;
                                objSirenFunction.Id = parentId;
                                objSirenFunction.Name = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;

                                newitem.PID = SelectedChannel2Tone.PID;
                                newitem.MID = SelectedChannel2Tone.MID;
                                newitem.Name = SelectedChannel2Tone.Name;
                                newitem.Data = SelectedChannel2Tone.Dat;
                                newitem.ParentID = parentId;
                                newitem.IsChecked = true;

                                BindOFFSirenFunctionSession(objSirenFunction, newitem, parentId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Binding Off Siren Function in Session
        /// </summary>
        /// <param name="objSirenFunction"></param>
        /// <param name="clickedItem"></param>
        /// <param name="parentId"></param>
        public void BindOFFSirenFunctionSession(SirenFunctions objSirenFunction, SubItems clickedItem, int parentId)
        {
            // Works on the off step: PA640ButtonStatus.Off, or in linear-pattern mode the
            // configured PropertyStep ID under the fixed title "Step OFF", which tree nodes must
            // match to be pruned.
            var offstate = Enums.PA640ButtonStatus.Off;
            int stepId = (int)offstate;
            string stepTitle = Convert.ToString(offstate);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
            {
                stepId = mainVM.ButtonConfig.PropertiesConfiguration.PropertyStep.ID;
                stepTitle = "Step OFF";     // siren 2.0 linear pattern
            }
            // Before writing, stale OFF rows are blanked and their tree nodes pruned. A combined
            // item clears the combined, Channel1 and Channel2 slots (i = 0, 1, 2). A
            // single-channel item clears the combined slot and its own channel, so writing
            // Channel1 leaves a Channel2 OFF row in place.
            if (parentId == (int)Enums.SirenChannelType.Channel1_AND_2)
            {
                for (int i = 0; i <= 2; i++)
                {
                    var parenttitle = objSirenFunction.Name;
                    var channelID = (int)Enums.SirenChannelType.Channel1_AND_2;
                    if (i == 1)
                    {
                        channelID = (int)Enums.SirenChannelType.Channel1;
                        parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;
                    }
                    else if (i == 2)
                    {
                        channelID = (int)Enums.SirenChannelType.Channel2;
                        parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;
                    }
                    // ToList takes a snapshot, so replacing rows inside the loop does not disturb
                    // the enumeration.
                    var lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                        && x.Id == stepId && x.ParentId == channelID).ToList();
                    if (lstCommonModel != null && lstCommonModel.Count > 0)
                    {
                        foreach (var item in lstCommonModel)
                        {
                            // The position is taken before removal so the blank row goes back into
                            // the same slot.
                            int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                            mainVM.ButtonConfig.FunctionStepList.RemoveAt(mainVM.ButtonConfig.FunctionStepList.IndexOf(item));

                            mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                            {
                                Id = stepId,
                                Step = stepTitle,
                                FunctData = 0,
                                FunctMID = 0,
                                FunctPID = 0,
                                ButtonState = offstate
                            });
                        }
                    }
                    
                    // Pruning works on the step's tree node only if one with the off step title
                    // exists.
                    if (configTreeVM.TreeItemsList[SirenTreeIndex].Children.Any(x => x.Name == stepTitle))
                    {
                        foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepTitle))
                        {
                            foreach (var child in parent.Children.Where(x => x.Name == parenttitle))
                            {
                                child.Children.Clear();
                            }

                            if (parent.Children.Count > 0)
                            {
                                if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault() != null)
                                {
                                    if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault().Children.Count() == 0)
                                    {
                                        parent.Children.Remove(parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault());
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // Pass 0 is the combined slot and pass 1 the item's own channel.
                for (int i = 0; i < 2; i++)
                {
                    string parenttitle = "";
                    int channelID = 0;
                    if (i == 0)
                    {
                        parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                        channelID = (int)Enums.SirenChannelType.Channel1_AND_2;
                    }
                    else if (i == 1 && parentId == (int)Enums.SirenChannelType.Channel1)
                    {
                        channelID = (int)Enums.SirenChannelType.Channel1;
                        parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;
                    }
                    else if (i == 1 && parentId == (int)Enums.SirenChannelType.Channel2)
                    {
                        channelID = (int)Enums.SirenChannelType.Channel2;
                        parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;
                    }

                    var lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                        && x.Id == stepId && x.ParentId == channelID).ToList();
                    if (lstCommonModel != null && lstCommonModel.Count > 0)
                    {
                        foreach (var item in lstCommonModel)
                        {
                            int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                            mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                            mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                            {
                                Id = stepId,
                                Step = stepTitle,
                                FunctData = 0,
                                FunctMID = 0,
                                FunctPID = 0,
                                ButtonState = offstate
                            });
                        }
                    }
                    if (configTreeVM.TreeItemsList[SirenTreeIndex].Children.Any(x => x.Name == stepTitle))
                    {
                        foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepTitle))
                        {
                            foreach (var child in parent.Children.Where(x => x.Name == parenttitle))
                            {
                                child.Children.Clear();
                            }

                            if (parent.Children.Count > 0)
                            {
                                if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault() != null)
                                {
                                    if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault().Children.Count() == 0)
                                    {
                                        parent.Children.Remove(parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault());
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The first suitable row is then filled and the loop stops: either a blank row with an
            // empty ParentTitle, or a row already filed under the same function name. Outside
            // linear mode rows are picked by ButtonState Off; in linear mode they are picked by
            // Id, and ButtonState is left as it was. If no row qualifies, nothing is written.
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.LinearPatternPattenSelection)
            {
                foreach (var function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.ButtonState == offstate).ToList())
                {
                    if (string.IsNullOrEmpty(function.ParentTitle))
                    {
                        // Title changes only when the item is checked; the callers set IsChecked,
                        // so the title becomes the off tone's name.
                        if (clickedItem.IsChecked)
                        {
                            function.Title = clickedItem.Name;
                        }
                        function.Id = stepId;
                        function.Step = stepTitle;
                        function.TabType = Enums.TabTypes.SirenFunction;
                        function.FunctMID = clickedItem.MID;
                        function.FunctPID = clickedItem.PID;
                        function.FunctData = clickedItem.Data;
                        // ParentTitle is what later remove and rebind calls match tree nodes and
                        // rows against.
                        function.ParentTitle = objSirenFunction.Name;
                        function.CommonMainFunctionId = 1;
                        function.ButtonState = offstate;
                        function.ParentId = clickedItem.ParentID;
                        break;
                    }
                    else if (!string.IsNullOrEmpty(function.ParentTitle) && function.ParentTitle == objSirenFunction.Name)
                    {
                        if (clickedItem.IsChecked)
                        {
                            function.Title = clickedItem.Name;
                        }
                        function.Id = stepId;
                        function.Step = stepTitle;
                        function.TabType = Enums.TabTypes.SirenFunction;
                        function.FunctMID = clickedItem.MID;
                        function.FunctPID = clickedItem.PID;
                        function.FunctData = clickedItem.Data;
                        function.ParentTitle = objSirenFunction.Name;
                        function.CommonMainFunctionId = 1;
                        function.ButtonState = offstate;
                        function.ParentId = clickedItem.ParentID;
                        break;
                    }
                }
            }
            else
            {
                foreach (var function in mainVM.ButtonConfig.FunctionStepList.Where(x => x.Id == stepId).ToList())
                {
                    if (string.IsNullOrEmpty(function.ParentTitle))
                    {
                        if (clickedItem.IsChecked)
                        {
                            function.Title = clickedItem.Name;
                        }
                        function.Id = stepId;
                        function.Step = stepTitle;
                        function.TabType = Enums.TabTypes.SirenFunction;
                        function.FunctMID = clickedItem.MID;
                        function.FunctPID = clickedItem.PID;
                        function.FunctData = clickedItem.Data;
                        function.CommonMainFunctionId = 1;
                        function.ParentTitle = objSirenFunction.Name;
                        function.ParentId = clickedItem.ParentID;   // siren 2.0 linear pattern
                        break;
                    }
                    else if (!string.IsNullOrEmpty(function.ParentTitle) && function.ParentTitle == objSirenFunction.Name)
                    {
                        if (clickedItem.IsChecked)
                        {
                            function.Title = clickedItem.Name;
                        }
                        function.Id = stepId;
                        function.Step = stepTitle;
                        function.TabType = Enums.TabTypes.SirenFunction;
                        function.FunctMID = clickedItem.MID;
                        function.FunctPID = clickedItem.PID;
                        function.FunctData = clickedItem.Data;
                        function.ParentTitle = objSirenFunction.Name;
                        function.CommonMainFunctionId = 1;
                        function.ParentId = clickedItem.ParentID;   // siren 2.0 linear pattern
                        break;
                    }
                }
            }

            // Filling the selected function indexes
            MainViewModel.Instance.FunctArrayIndexAnyState(stepTitle, SirenTreeIndex, clickedItem.Name, "", 1, stepTitle, objSirenFunction.Name);
        }

        /// <summary>
        /// Removing the OFF siren function
        /// </summary>
        public void RemovedOFFSirenFunction(Enums.SirenChannelType channel)
        {
            // Uses the same off step as BindOFFSirenFunctionSession, so it blanks the rows that
            // method wrote.
            var offstate = Enums.PA640ButtonStatus.Off;
            int stepId = (int)offstate;
            string stepTitle = Convert.ToString(offstate);
            if (mainVM.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.LinearPatternPattenSelection)
            {
                stepId = mainVM.ButtonConfig.PropertiesConfiguration.PropertyStep.ID;
                stepTitle = "Step OFF";     // siren 2.0 linear pattern
            }
            // Of the three passes only the one whose index matches the channel sets channelID, so
            // one channel's OFF rows are blanked and pruned per call; for Channel2 only i = 2 does
            // work.
            for (int i = 0; i < 3; i++)
            {
                string parenttitle = "";
                int channelID = 0;
                if (i == 0 && channel == Enums.SirenChannelType.Channel1_AND_2)
                {
                    parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description;
                    channelID = (int)Enums.SirenChannelType.Channel1_AND_2;
                }
                else if (i == 1 && channel == Enums.SirenChannelType.Channel1)
                {
                    channelID = (int)Enums.SirenChannelType.Channel1;
                    parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description;
                }
                else if (i == 2 && channel == Enums.SirenChannelType.Channel2)
                {
                    channelID = (int)Enums.SirenChannelType.Channel2;
                    parenttitle = CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description;
                }
                // channelID stays 0 on passes that do not match, which skips them.
                if (channelID > 0)
                {
                    var lstCommonModel = mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction
                        && x.Id == stepId && x.ParentId == channelID).ToList();
                    if (lstCommonModel != null && lstCommonModel.Count > 0)
                    {
                        foreach (var item in lstCommonModel)
                        {
                            int row = mainVM.ButtonConfig.FunctionStepList.IndexOf(item);
                            mainVM.ButtonConfig.FunctionStepList.RemoveAt(row);

                            mainVM.ButtonConfig.FunctionStepList.Insert(row, new CommonModel()
                            {
                                Id = stepId,
                                Step = stepTitle,
                                FunctData = 0,
                                FunctMID = 0,
                                FunctPID = 0,
                                ButtonState = offstate
                            });
                        }
                    }

                    if (configTreeVM.TreeItemsList[SirenTreeIndex].Children.Any(x => x.Name == stepTitle))
                    {
                        foreach (var parent in configTreeVM.TreeItemsList[SirenTreeIndex].Children.Where(x => x.Name == stepTitle))
                        {
                            foreach (var child in parent.Children.Where(x => x.Name == parenttitle))
                            {
                                child.Children.Clear();
                            }

                            if (parent.Children.Count > 0)
                            {
                                if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault() != null)
                                {
                                    if (parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault().Children.Count() == 0)
                                    {
                                        parent.Children.Remove(parent.Children.Where(x => x.Name == parenttitle).FirstOrDefault());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binding Existing items
        /// </summary>
        public void BindExistingItem()
        {
            // Starts from a full reset, so the check boxes are rebuilt only from rows in
            // FunctionStepList.
            ClearCheckBox();
            // Inputs rows are handed to PropertiesConfiguration.BindExistingItem at the end.
            // ToList snapshots the rows because ticking boxes below runs the save paths, which
            // replace rows in FunctionStepList while IsClear is false.
            foreach (var item in mainVM.ButtonConfig.FunctionStepList.Where(x => x.TabType == Enums.TabTypes.SirenFunction && x.CommonMainFunctionId != (int)Enums.MainSirenFunctionId.Inputs).ToList())
            {
                // Rows of the current button status that have a ParentTitle tick the UI.
                if (!string.IsNullOrEmpty(item.ParentTitle) && item.ButtonState == Session.ButtonStatus)
                {
                    BindExistingFunctions(item);
                }
                // Titled rows of other statuses are passed to
                // MainViewModel.FunctArrayIndexAnyState with -1 instead, except channel rows while
                // the status is On, which are left out.
                if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle) && item.ButtonState != Session.ButtonStatus)
                {
                    if (!(Session.ButtonStatus == Enums.PA640ButtonStatus.On
                    && (item.ParentTitle == CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1_AND_2).Description
                    || item.ParentTitle == CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel1).Description
                    || item.ParentTitle == CommonHelpers.GetAttributeOfType<DescriptionAttribute>(Enums.SirenChannelType.Channel2).Description)))
                        mainVM.FunctArrayIndexAnyState(Convert.ToString(item.ButtonState), SirenTreeIndex, item.Title, "", -1, item.Step, item.ParentTitle);
                }

            }
            // Checked after the loop, so Inputs rows are rebound once, however many there are.
            if (mainVM.ButtonConfig.FunctionStepList.Any(x => x.TabType == Enums.TabTypes.SirenFunction && x.CommonMainFunctionId == (int)Enums.MainSirenFunctionId.Inputs))
            {
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.BindExistingItem();
            }
        }

        /// <summary>
        /// Tick the items form UI
        /// </summary>
        /// <param name="commonModel"></param>
        public void BindExistingFunctions(CommonModel commonModel)
        {
            // Ticks this tab's own rows: channel rows (main function 1 filed under the channel's
            // name) and horn/ring rows (main function 3).
            if (commonModel.CommonMainFunctionId == 1 && commonModel.ParentTitle == CommonHelpers.GetAttributeOfType<DescriptionAttribute>((Enums.SirenChannelType)commonModel.ParentId)?.Description)
            {
                // A Channel1 or Channel2 row ticks that channel and selects the tone whose Name
                // equals the row's Title. Any other ParentId here is a combined row, and its name
                // check above matched the Channel1_AND_2 description.
                if (commonModel.ParentId == (int)Enums.SirenChannelType.Channel1)
                {
                    IsChannel1Checked = true;
                    // Assigning the tone runs SaveChannel1Tone, so rebinding also rewrites the row
                    // for the current step. A Title not found in the list gives null, and nothing
                    // is saved.
                    SelectedChannel1Tone = Channel1Tone.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                }
                else if (commonModel.ParentId == (int)Enums.SirenChannelType.Channel2)
                {
                    IsChannel2Checked = true;
                    SelectedChannel2Tone = Channel2Tone.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                }
                else if (!IsChannel2Checked)
                {
                    // A combined row ticks channel 1 and, unless that tone is special, channel 2
                    // with the same name; it is skipped when channel 2 is already ticked.
                    // SelectedChannel1Tone must have been found here, since IsSpecial is read from
                    // it.
                    IsChannel1Checked = true;
                    SelectedChannel1Tone = Channel1Tone.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                    if (!SelectedChannel1Tone.IsSpecial)
                    {
                        IsChannel2Checked = true;
                        SelectedChannel2Tone = Channel2Tone.Where(x => x.Name == commonModel.Title).FirstOrDefault();
                    }
                }
            }
            else if (commonModel.CommonMainFunctionId == (int)Enums.MainSiren.HornOrRing)
            {
                // Any Title other than "ON" counts as OFF. The other option is cleared before this
                // one is set, and each setter blanks or saves rows as it does when clicked.
                if (commonModel.Title == "ON")
                {
                    HornringOFF = false;
                    HornringON = true;
                }
                else
                {
                    HornringON = false;
                    HornringOFF = true;
                }
            }
        }
        #endregion
    }
}
