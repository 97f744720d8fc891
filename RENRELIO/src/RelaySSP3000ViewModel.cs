/*
 * Backs the relay tab of a configuration screen, where a user picks one of fourteen relays and
 * then sets its function, phase, active level and off state with radio buttons. The relays are ten
 * H/L rows and four Hi rows. A row click sets RelayPos and marks what kind of relay it is, using
 * LBHRelayFlag, LBHLRelayFlag and RelayHiLowEnable. After that, each option click goes through
 * RelayNodeTree, which removes the relay's old node of the same group in the shared configuration
 * tree. The handler then adds the new node, records the pick through MainViewModel.KeepRelayOption
 * and calls CheckRelayComplete, which sets the error flags and the main buttons of the SSP3000
 * view model. The pick flags, RelayPos and relayState are shared by all handlers, and the tree is
 * only written once a row has set RelayPos to 1 or more. TickPick restores the row selection and
 * ticks for an opened input, and ResetUI returns the tab to its idle state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;

namespace RENRELIO
{
    /// <summary>
    /// Every property setter below calls RaisePropertyChanged even when the value is unchanged, so
    /// each assignment raises a change notification for the bound view.
    /// </summary>
    public class RelaySSP3000ViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// Index of the relay branch in the configuration tree's top-level list: the root of this
        /// tab (Relay SSP3000); every tree access in this class goes through it.
        /// </summary>
        public int CBRelay
        {
            get
            {
                // Read again on every access with no caching, so each use of CBRelay reflects the
                // roots as they stand now; a single click handler reads it several times.
                var roots = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList;
                // FirstOrDefault picks the first root whose TabId equals the relay tab's enum
                // value, and IndexOf turns that root back into its position, which every caller
                // uses as TreeItemsList[CBRelay].
                return roots.IndexOf(roots.FirstOrDefault(x => x.TabId == (int)Enums.TabTypes.RELAYSSP3000));
            }
        }

        /// <summary>
        /// The relay functions, the picks one of which a relay keeps (MainViewModel.KeepRelayOption).
        /// </summary>
        private static readonly string[] RelayFunctions = { "Steady On", "Flashing (75 FPM)", "Flashing (90 FPM)", "Flashing (120 FPM)", "Flashing (200 FPM)", "Flashing (300 FPM)" };

        #region Declaration
        /// <summary>
        /// Enables the relay selection group as a whole; ResetUI is the only method here that
        /// assigns it, always to true.
        /// </summary>
        private bool _grpRelayEnabled;
        public bool GrpRelayEnabled
        {
            get { return _grpRelayEnabled; }
            set { _grpRelayEnabled = value; RaisePropertyChanged("GrpRelayEnabled"); }
        }

        private Visibility _grpRelayVisible;
        public Visibility GrpRelayVisible
        {
            get { return _grpRelayVisible; }
            set { _grpRelayVisible = value; RaisePropertyChanged("GrpRelayVisible"); }
        }

        private Visibility _lblHLRelayVisible;
        public Visibility LblHLRelayVisible
        {
            get { return _lblHLRelayVisible; }
            set { _lblHLRelayVisible = value; RaisePropertyChanged("LblHLRelayVisible"); }
        }

        private Visibility _lblRelay10AmpVisible;
        public Visibility LblRelay10AmpVisible
        {
            get { return _lblRelay10AmpVisible; }
            set { _lblRelay10AmpVisible = value; RaisePropertyChanged("LblRelay10AmpVisible"); }
        }

        private Visibility _lblHiRelayVisible;
        public Visibility LblHiRelayVisible
        {
            get { return _lblHiRelayVisible; }
            set { _lblHiRelayVisible = value; RaisePropertyChanged("LblHiRelayVisible"); }
        }

        private Visibility _lblRelay3AmpVisible;
        public Visibility LblRelay3AmpVisible
        {
            get { return _lblRelay3AmpVisible; }
            set { _lblRelay3AmpVisible = value; RaisePropertyChanged("LblRelay3AmpVisible"); }
        }

        /// <summary>
        /// Enables the ten-row H/L list. A row click turns both lists off while the new relay is
        /// set up. They come back on from RelayNodeTree once the relay's picks are complete, from
        /// the OverLoadBTN branch of a row click, or from ResetUI.
        /// </summary>
        private bool _listHL_10_AmpOutputEnabled;
        public bool ListHL_10_AmpOutputEnabled
        {
            get { return _listHL_10_AmpOutputEnabled; }
            set { _listHL_10_AmpOutputEnabled = value; RaisePropertyChanged("ListHL_10_AmpOutputEnabled"); }
        }

        private Visibility _listHL_10_AmpOutputVisible;
        public Visibility ListHL_10_AmpOutputVisible
        {
            get { return _listHL_10_AmpOutputVisible; }
            set { _listHL_10_AmpOutputVisible = value; RaisePropertyChanged("ListHL_10_AmpOutputVisible"); }
        }

        /// <summary>
        /// Rows for relays 1 to 10. Each OptionName is the same text the handlers build for
        /// Session.TreeChildData and compare with relay node names in the tree, so the three must
        /// stay in step.
        /// </summary>
        private ObservableCollection<ActiveRelayHL> _relayHL_10_AmpOutputList;
        public ObservableCollection<ActiveRelayHL> RelayHL_10_AmpOutputList
        {
            get { return _relayHL_10_AmpOutputList; }
            set { _relayHL_10_AmpOutputList = value; RaisePropertyChanged("RelayHL_10_AmpOutputList"); }
        }

        /// <summary>
        /// Same role as ListHL_10_AmpOutputEnabled, for the four-row Hi list; every assignment in
        /// this class sets the two lists to the same value together.
        /// </summary>
        private bool _listH_3_AmpOutputEnabled;
        public bool ListH_3_AmpOutputEnabled
        {
            get { return _listH_3_AmpOutputEnabled; }
            set { _listH_3_AmpOutputEnabled = value; RaisePropertyChanged("ListH_3_AmpOutputEnabled"); }
        }

        private Visibility _listH_3_AmpOutputVisible;
        public Visibility ListH_3_AmpOutputVisible
        {
            get { return _listH_3_AmpOutputVisible; }
            set { _listH_3_AmpOutputVisible = value; RaisePropertyChanged("ListH_3_AmpOutputVisible"); }
        }

        /// <summary>
        /// Rows for relays 11 to 14; RelayH_3_AmpOutputOptionChanged rebuilds these names as i + 11
        /// when it records a new relay, so the row order must match that numbering.
        /// </summary>
        private ObservableCollection<ActiveRelayHL> _relayH_3_AmpOutputList;
        public ObservableCollection<ActiveRelayHL> RelayH_3_AmpOutputList
        {
            get { return _relayH_3_AmpOutputList; }
            set { _relayH_3_AmpOutputList = value; RaisePropertyChanged("RelayH_3_AmpOutputList"); }
        }

        /// <summary>
        /// Set true when a relay is added, or when the prompt is declined on a Hi row, so the
        /// function group shows as needing input; CheckRelayComplete clears it once a function has
        /// been picked.
        /// </summary>
        private bool _isRelayFunctionError;
        public bool IsRelayFunctionError
        {
            get { return _isRelayFunctionError; }
            set { _isRelayFunctionError = value; RaisePropertyChanged("IsRelayFunctionError"); }
        }

        private Visibility _grpRelayFunctionVisible;
        public Visibility GrpRelayFunctionVisible
        {
            get { return _grpRelayFunctionVisible; }
            set { _grpRelayFunctionVisible = value; RaisePropertyChanged("GrpRelayFunctionVisible"); }
        }

        /// <summary>
        /// Every row click opens this group and closes the other three until a function is picked,
        /// which fixes the order of picks: function first, then phase, active level and off state.
        /// </summary>
        private bool _grpRelayFunctionEnabled;
        public bool GrpRelayFunctionEnabled
        {
            get { return _grpRelayFunctionEnabled; }
            set { _grpRelayFunctionEnabled = value; RaisePropertyChanged("GrpRelayFunctionEnabled"); }
        }
        /// <summary>
        /// The per-radio Enabled fields start true and no method here changes them, so whether a
        /// radio can be clicked depends on its group's Enabled flag.
        /// </summary>
        private bool _rfSteadyOnEnabled = true;
        public bool RFSteadyOnEnabled
        {
            get { return _rfSteadyOnEnabled; }
            set { _rfSteadyOnEnabled = value; RaisePropertyChanged("RFSteadyOnEnabled"); }
        }

        /// <summary>
        /// The Checked properties are cleared together by ResetSubOptions and set one at a time by
        /// the option handlers and by TickPick.
        /// </summary>
        private bool _rfSteadyOnChecked;
        public bool RFSteadyOnChecked
        {
            get { return _rfSteadyOnChecked; }
            set { _rfSteadyOnChecked = value; RaisePropertyChanged("RFSteadyOnChecked"); }
        }

        private Visibility _rfSteadyOnVisible;
        public Visibility RFSteadyOnVisible
        {
            get { return _rfSteadyOnVisible; }
            set { _rfSteadyOnVisible = value; RaisePropertyChanged("RFSteadyOnVisible"); }
        }
        private bool _rfFlashing_75_Enabled = true;
        public bool RFFlashing_75_Enabled
        {
            get { return _rfFlashing_75_Enabled; }
            set { _rfFlashing_75_Enabled = value; RaisePropertyChanged("RFFlashing_75_Enabled"); }
        }

        private bool _rfFlashing_75_Checked;
        public bool RFFlashing_75_Checked
        {
            get { return _rfFlashing_75_Checked; }
            set { _rfFlashing_75_Checked = value; RaisePropertyChanged("RFFlashing_75_Checked"); }
        }

        private Visibility _rfFlashing_75_Visible;
        public Visibility RFFlashing_75_Visible
        {
            get { return _rfFlashing_75_Visible; }
            set { _rfFlashing_75_Visible = value; RaisePropertyChanged("RFFlashing_75_Visible"); }
        }
        private bool _rfFlashing_90_Enabled = true;
        public bool RFFlashing_90_Enabled
        {
            get { return _rfFlashing_90_Enabled; }
            set { _rfFlashing_90_Enabled = value; RaisePropertyChanged("RFFlashing_90_Enabled"); }
        }

        private bool _rfFlashing_90_Checked;
        public bool RFFlashing_90_Checked
        {
            get { return _rfFlashing_90_Checked; }
            set { _rfFlashing_90_Checked = value; RaisePropertyChanged("RFFlashing_90_Checked"); }
        }

        private Visibility _rfFlashing_90_Visible;
        public Visibility RFFlashing_90_Visible
        {
            get { return _rfFlashing_90_Visible; }
            set { _rfFlashing_90_Visible = value; RaisePropertyChanged("RFFlashing_90_Visible"); }
        }
        private bool _rfFlashing_120_Enabled = true;
        public bool RFFlashing_120_Enabled
        {
            get { return _rfFlashing_120_Enabled; }
            set { _rfFlashing_120_Enabled = value; RaisePropertyChanged("RFFlashing_120_Enabled"); }
        }

        private bool _rfFlashing_120_Checked;
        public bool RFFlashing_120_Checked
        {
            get { return _rfFlashing_120_Checked; }
            set { _rfFlashing_120_Checked = value; RaisePropertyChanged("RFFlashing_120_Checked"); }
        }

        private Visibility _rfFlashing_120_Visible;
        public Visibility RFFlashing_120_Visible
        {
            get { return _rfFlashing_120_Visible; }
            set { _rfFlashing_120_Visible = value; RaisePropertyChanged("RFFlashing_120_Visible"); }
        }
        private bool _rfFlashing_200_Enabled = true;
        public bool RFFlashing_200_Enabled
        {
            get { return _rfFlashing_200_Enabled; }
            set { _rfFlashing_200_Enabled = value; RaisePropertyChanged("RFFlashing_200_Enabled"); }
        }

        private bool _rfFlashing_200_Checked;
        public bool RFFlashing_200_Checked
        {
            get { return _rfFlashing_200_Checked; }
            set { _rfFlashing_200_Checked = value; RaisePropertyChanged("RFFlashing_200_Checked"); }
        }

        private Visibility _rfFlashing_200_Visible;
        public Visibility RFFlashing_200_Visible
        {
            get { return _rfFlashing_200_Visible; }
            set { _rfFlashing_200_Visible = value; RaisePropertyChanged("RFFlashing_200_Visible"); }
        }
        private bool _rfFlashing_300_Enabled = true;
        public bool RFFlashing_300_Enabled
        {
            get { return _rfFlashing_300_Enabled; }
            set { _rfFlashing_300_Enabled = value; RaisePropertyChanged("RFFlashing_300_Enabled"); }
        }

        private bool _rfFlashing_300_Checked;
        public bool RFFlashing_300_Checked
        {
            get { return _rfFlashing_300_Checked; }
            set { _rfFlashing_300_Checked = value; RaisePropertyChanged("RFFlashing_300_Checked"); }
        }

        private Visibility _rfFlashing_300_Visible;
        public Visibility RFFlashing_300_Visible
        {
            get { return _rfFlashing_300_Visible; }
            set { _rfFlashing_300_Visible = value; RaisePropertyChanged("RFFlashing_300_Visible"); }
        }

        /// <summary>
        /// Raised by CheckRelayComplete for an H/L relay whose active level is still missing, and
        /// cleared by the Active Hi/Low path after it records a pick.
        /// </summary>
        private bool _isActiveHLError;
        public bool IsActiveHLError
        {
            get { return _isActiveHLError; }
            set { _isActiveHLError = value; RaisePropertyChanged("IsActiveHLError"); }
        }

        private Visibility _grpActiveHighLowVisible;
        public Visibility GrpActiveHighLowVisible
        {
            get { return _grpActiveHighLowVisible; }
            set { _grpActiveHighLowVisible = value; RaisePropertyChanged("GrpActiveHighLowVisible"); }
        }

        /// <summary>
        /// True only for H/L relays once a function is picked: both function paths and TickPick set
        /// it to the negation of RelayHiLowEnable.
        /// </summary>
        private bool _grpActiveHighLowEnabled;
        public bool GrpActiveHighLowEnabled
        {
            get { return _grpActiveHighLowEnabled; }
            set { _grpActiveHighLowEnabled = value; RaisePropertyChanged("GrpActiveHighLowEnabled"); }
        }
        private bool _aHLHiEnabled = true;
        public bool AHLHiEnabled
        {
            get { return _aHLHiEnabled; }
            set { _aHLHiEnabled = value; RaisePropertyChanged("AHLHiEnabled"); }
        }

        private bool _aHLHiChecked;
        public bool AHLHiChecked
        {
            get { return _aHLHiChecked; }
            set { _aHLHiChecked = value; RaisePropertyChanged("AHLHiChecked"); }
        }

        private Visibility _aHLHiVisible;
        public Visibility AHLHiVisible
        {
            get { return _aHLHiVisible; }
            set { _aHLHiVisible = value; RaisePropertyChanged("AHLHiVisible"); }
        }
        private bool _aHLLowEnabled = true;
        public bool AHLLowEnabled
        {
            get { return _aHLLowEnabled; }
            set { _aHLLowEnabled = value; RaisePropertyChanged("AHLLowEnabled"); }
        }

        private bool _aHLLowChecked;
        public bool AHLLowChecked
        {
            get { return _aHLLowChecked; }
            set { _aHLLowChecked = value; RaisePropertyChanged("AHLLowChecked"); }
        }

        private Visibility _aHLLowVisible;
        public Visibility AHLLowVisible
        {
            get { return _aHLLowVisible; }
            set { _aHLLowVisible = value; RaisePropertyChanged("AHLLowVisible"); }
        }

        /// <summary>
        /// Raised by CheckRelayComplete for a flashing relay with no phase yet, for Hi and H/L
        /// relays alike; cleared when a phase is picked and by the Hi Steady On completion.
        /// </summary>
        private bool _isPhaseABError;
        public bool IsPhaseABError
        {
            get { return _isPhaseABError; }
            set { _isPhaseABError = value; RaisePropertyChanged("IsPhaseABError"); }
        }

        private Visibility _grpPhaseABVisible;
        public Visibility GrpPhaseABVisible
        {
            get { return _grpPhaseABVisible; }
            set { _grpPhaseABVisible = value; RaisePropertyChanged("GrpPhaseABVisible"); }
        }

        /// <summary>
        /// Opened only by a flashing function and closed by Steady On. RelayNodeTree treats a
        /// closed phase group as meaning no phase is needed, so this flag decides whether phaseFlag
        /// counts toward completeness.
        /// </summary>
        private bool _grpPhaseABEnabled;
        public bool GrpPhaseABEnabled
        {
            get { return _grpPhaseABEnabled; }
            set { _grpPhaseABEnabled = value; RaisePropertyChanged("GrpPhaseABEnabled"); }
        }
        private bool _phaseAEnabled = true;
        public bool PhaseAEnabled
        {
            get { return _phaseAEnabled; }
            set { _phaseAEnabled = value; RaisePropertyChanged("PhaseAEnabled"); }
        }

        private bool _phaseAChecked;
        public bool PhaseAChecked
        {
            get { return _phaseAChecked; }
            set { _phaseAChecked = value; RaisePropertyChanged("PhaseAChecked"); }
        }

        private Visibility _phaseAVisible;
        public Visibility PhaseAVisible
        {
            get { return _phaseAVisible; }
            set { _phaseAVisible = value; RaisePropertyChanged("PhaseAVisible"); }
        }
        private bool _phaseBEnabled = true;
        public bool PhaseBEnabled
        {
            get { return _phaseBEnabled; }
            set { _phaseBEnabled = value; RaisePropertyChanged("PhaseBEnabled"); }
        }

        private bool _phaseBChecked;
        public bool PhaseBChecked
        {
            get { return _phaseBChecked; }
            set { _phaseBChecked = value; RaisePropertyChanged("PhaseBChecked"); }
        }

        private Visibility _phaseBVisible;
        public Visibility PhaseBVisible
        {
            get { return _phaseBVisible; }
            set { _phaseBVisible = value; RaisePropertyChanged("PhaseBVisible"); }
        }

        /// <summary>
        /// Raised by CheckRelayComplete when an H/L relay lacks an off state, cleared by the off
        /// state path after recording a pick or by the Hi Steady On completion.
        /// </summary>
        private bool _isOffStateError;
        public bool IsOffStateError
        {
            get { return _isOffStateError; }
            set { _isOffStateError = value; RaisePropertyChanged("IsOffStateError"); }
        }

        private Visibility _grpOffStateVisible;
        public Visibility GrpOffStateVisible
        {
            get { return _grpOffStateVisible; }
            set { _grpOffStateVisible = value; RaisePropertyChanged("GrpOffStateVisible"); }
        }

        private bool _grpOffStateEnabled;
        public bool GrpOffStateEnabled
        {
            get { return _grpOffStateEnabled; }
            set { _grpOffStateEnabled = value; RaisePropertyChanged("GrpOffStateEnabled"); }
        }
        private bool _osOpenOffEnabled = true;
        public bool OSOpenOffEnabled
        {
            get { return _osOpenOffEnabled; }
            set { _osOpenOffEnabled = value; RaisePropertyChanged("OSOpenOffEnabled"); }
        }

        private bool _osOpenOffChecked;
        public bool OSOpenOffChecked
        {
            get { return _osOpenOffChecked; }
            set { _osOpenOffChecked = value; RaisePropertyChanged("OSOpenOffChecked"); }
        }

        private Visibility _osOpenOffVisible;
        public Visibility OSOpenOffVisible
        {
            get { return _osOpenOffVisible; }
            set { _osOpenOffVisible = value; RaisePropertyChanged("OSOpenOffVisible"); }
        }
        private bool _osInverseOffEnabled = true;
        public bool OSInverseOffEnabled
        {
            get { return _osInverseOffEnabled; }
            set { _osInverseOffEnabled = value; RaisePropertyChanged("OSInverseOffEnabled"); }
        }

        private bool _osInverseOffChecked;
        public bool OSInverseOffChecked
        {
            get { return _osInverseOffChecked; }
            set { _osInverseOffChecked = value; RaisePropertyChanged("OSInverseOffChecked"); }
        }

        private Visibility _osInverseOffVisible;
        public Visibility OSInverseOffVisible
        {
            get { return _osInverseOffVisible; }
            set { _osInverseOffVisible = value; RaisePropertyChanged("OSInverseOffVisible"); }
        }

        /// <summary>
        /// One-based position, among the relay root's children, of the relay being edited;
        /// Children[RelayPos - 1] is its node. Every tree write checks RelayPos &gt;= 1 first, so
        /// while it is 0 the option handlers change flags and ticks but not the tree. Example: a
        /// root with three children gives RelayPos = 3 after a new row is added, addressing
        /// Children[2].
        /// </summary>
        public int RelayPos = 0;
        /// <summary>
        /// relayFlag, phaseFlag, activeFlag and offStateFlag record that the function, phase,
        /// active level and off state have been picked for the current relay. The new-relay paths
        /// clear them, and the option handlers set them before RelayNodeTree and CheckRelayComplete
        /// read them.
        /// </summary>
        private bool relayFlag;
        private bool phaseFlag;
        private bool activeFlag;
        private bool offStateFlag;
        /// <summary>
        /// LBHRelayFlag marks a Hi relay (11 to 14) and LBHLRelayFlag an H/L relay (1 to 10).
        /// CheckRelayComplete chooses its rules by which one is true and changes nothing when
        /// neither is.
        /// </summary>
        private bool LBHRelayFlag;
        private bool LBHLRelayFlag;
        /// <summary>
        /// True for Hi relays; the function paths then keep the active level and off state groups
        /// closed, so a Hi relay is complete with a function and, when flashing, a phase.
        /// </summary>
        private bool RelayHiLowEnable;
        /// <summary>
        /// Holds "Steady On" or "Flashing" after a function pick; CheckRelayComplete branches on it
        /// and empties it after completing a Hi relay on Steady On.
        /// </summary>
        private string relayState;
        #endregion
        /// <summary>
        /// Fills both lists with fixed rows. The handlers index them by position 0 to 9 and 0 to 3,
        /// which depends on these counts of ten and four.
        /// </summary>
        public RelaySSP3000ViewModel()
        {
            RelayHL_10_AmpOutputList = new ObservableCollection<ActiveRelayHL>
            {
                new ActiveRelayHL {OptionName = "Relay 1 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 2 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 3 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 4 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 5 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 6 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 7 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 8 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 9 Active H/L"},
                new ActiveRelayHL {OptionName = "Relay 10 Active H/L"}

            };
            RelayH_3_AmpOutputList = new ObservableCollection<ActiveRelayHL>
            {
                new ActiveRelayHL {OptionName = "Relay 11 Active Hi"},
                new ActiveRelayHL {OptionName = "Relay 12 Active Hi"},
                new ActiveRelayHL {OptionName = "Relay 13 Active Hi"},
                new ActiveRelayHL {OptionName = "Relay 14 Active Hi"}

            };
        }

        #region Relay HL Commands
        /// <summary>
        /// Each command is created on first read and then reused, so a binding always gets the same
        /// instance; the lambda only forwards the clicked object to its handler.
        /// </summary>
        private RelayCommand<object> _relayHL_10_AmpOutputCommand;
        public RelayCommand<object> RelayHL_10_AmpOutputCommand
        {
            get
            {
                return _relayHL_10_AmpOutputCommand ?? (_relayHL_10_AmpOutputCommand = new RelayCommand<object>(obj =>
                {
                    RelayHL_10_AmpOutputOptionChanged(obj);
                }));
            }
        }

        private RelayCommand<object> _relayH_3_AmpOutputCommand;
        public RelayCommand<object> RelayH_3_AmpOutputCommand
        {
            get
            {
                return _relayH_3_AmpOutputCommand ?? (_relayH_3_AmpOutputCommand = new RelayCommand<object>(obj =>
                {
                    RelayH_3_AmpOutputOptionChanged(obj);
                }));
            }
        }

        /// <summary>
        /// The four option commands pass their parameter to handlers that act only on a RadioButton
        /// and ignore anything else; the two list commands above expect an ActiveRelayHL row.
        /// </summary>
        private RelayCommand<object> _relayFunctionCommand;
        public RelayCommand<object> RelayFunctionCommand
        {
            get
            {
                return _relayFunctionCommand ?? (_relayFunctionCommand = new RelayCommand<object>(obj =>
                {
                    RelayFunctionOptionChanged(obj);
                }));
            }
        }

        private RelayCommand<object> _activeHighLowCommand;
        public RelayCommand<object> ActiveHighLowCommand
        {
            get
            {
                return _activeHighLowCommand ?? (_activeHighLowCommand = new RelayCommand<object>(obj =>
                {
                    ActiveHighLowOptionChanged(obj);
                }));
            }
        }

        private RelayCommand<object> _phaseABCommand;
        public RelayCommand<object> PhaseABCommand
        {
            get
            {
                return _phaseABCommand ?? (_phaseABCommand = new RelayCommand<object>(obj =>
                {
                    PhaseABOptionChanged(obj);
                }));
            }
        }

        private RelayCommand<object> _offStateCommand;
        public RelayCommand<object> OffStateCommand
        {
            get
            {
                return _offStateCommand ?? (_offStateCommand = new RelayCommand<object>(obj =>
                {
                    OffStateOptionChanged(obj);
                }));
            }
        }
        #endregion


        #region OnLoad
        #region OnLoad_RelayHiLow_Functions

       
        /// <summary>
        /// Invokes When Relay 10 Amp Output Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void RelayHL_10_AmpOutputOptionChanged(object clickedItem )
        {
            try
            {
                // Anything other than an ActiveRelayHL row is ignored, and nothing below runs.
                var selectionChange = clickedItem as ActiveRelayHL;
                if (selectionChange != null)
                {
                    var menuControl = selectionChange.OptionName;
                    // Any row click opens the function group and closes the rest before the row is
                    // even matched, so a click that matches nothing still leaves the groups in
                    // this state.
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = false;
                    GrpPhaseABEnabled = false;
                    GrpOffStateEnabled = false;

                    // The loop bound of 10 matches the row count set in the constructor; the
                    // clicked row is found by comparing OptionName text, not by reference.
                    for (var i = 0; i < 10; i++)
                    {
                        // An unselected row goes through a Yes/No prompt: Yes makes the existing
                        // tree relay with that name the one being edited, and No runs a tree
                        // search for the name through MainViewModel.
                        if (menuControl.Equals(RelayHL_10_AmpOutputList[i].OptionName) && RelayHL_10_AmpOutputList[i].IsSelected == false)
                        {
                            string messageBoxText = "Want To Edit Relay Function";
                            string caption = "Edit Relay Function";
                            MessageBoxButton button = MessageBoxButton.YesNo;
                            if (MessageBox.Show(messageBoxText, caption, button) == MessageBoxResult.Yes)
                            {
                                // Ticks are cleared before RelayPos moves, so radios left from the
                                // previously edited relay do not show against this one.
                                ResetSubOptions();
                                var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                                int childCount = tri.Children.Count;
                                // With no children under the relay root there is no relay to edit,
                                // and the method returns with the ticks already cleared.
                                if (tri.Children.Count < 1)
                                    return;
                                // Scans the root's children for the one whose Name equals the
                                // row's OptionName; the match becomes the relay being edited. For
                                // example, a match at j = 4 gives RelayPos = 5 and Children[4].
                                // The pick flags from the previous relay are left as they were.
                                for (int j = 0; j <= childCount; j++)
                                {
                                    if (childCount == 0)
                                        return;
                                    if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j] != null &&
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j].Name == menuControl)
                                    {
                                        RelayPos = j + 1;
                                        // With the row marked selected, a later click on it skips
                                        // this prompt and takes the new-relay branch below.
                                        RelayHL_10_AmpOutputList[i].IsSelected = true;
                                        return;
                                    }
                                }
                            }
                            else
                            {

                                // Declining clears the ticks, decrements RelayPos, asks
                                // MainViewModel to search the tree for this row's name, and closes
                                // every option group, including the function group opened above.
                                ResetSubOptions();
                                RelayPos--;
                                MainViewModel.Instance.SearchSet = true;
                                MainViewModel.Instance.FindString = RelayHL_10_AmpOutputList[i].OptionName;
                                MainViewModel.Instance.SearchTree();
                                GrpRelayFunctionEnabled = false;
                                GrpActiveHighLowEnabled = false;
                                GrpPhaseABEnabled = false;
                                GrpOffStateEnabled = false;
                                return;
                            }
                        }
                        // Reached when the clicked row is already selected, since the prompt
                        // branch is only entered for an unselected one. It passes the relay's
                        // position and name to MainViewModel.FunctArrayIndex and then edits the
                        // relay root's last child.
                        if (menuControl == RelayHL_10_AmpOutputList[i].OptionName)
                        {
                            // The relay starts with none of its four picks made, so RelayNodeTree
                            // and CheckRelayComplete see an empty state.
                            relayFlag = false;
                            phaseFlag = false;
                            activeFlag = false;
                            offStateFlag = false;

                            ResetSubOptions();

                            Session.TreePosition = CBRelay;
                            // Example: i = 2 gives "Relay 3 Active H/L", the same text as the
                            // OptionName of row 2.
                            Session.TreeChildData = "Relay " + (i + 1) + " Active H/L";
                            MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");

                            var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                            // RelayPos becomes the child count, so the last child of the relay
                            // root is the node the option handlers write under.
                            RelayPos = tri.Children.Count;
                            // Both lists are closed until the relay's picks are complete. The
                            // flags mark an H/L relay, which needs a function, an active level and
                            // an off state, plus a phase when flashing.
                            ListH_3_AmpOutputEnabled = false;
                            RelayHiLowEnable = false;
                            ListHL_10_AmpOutputEnabled = false;
                            LBHRelayFlag = false;
                            LBHLRelayFlag = true;
                            // When MainViewModel.OverLoadBTN is set, the lists stay open and the
                            // row is deselected. LBHLRelayFlag is also cleared, and with
                            // LBHRelayFlag already false CheckRelayComplete applies no rules to
                            // this relay.
                            if (MainViewModel.Instance.OverLoadBTN)
                            {
                                ListH_3_AmpOutputEnabled = true;
                                ListHL_10_AmpOutputEnabled = true;
                                LBHLRelayFlag = false;
                                RelayHL_10_AmpOutputList[i].IsSelected = false;

                            }
                            // The SSP3000 view model's main buttons stay disabled until
                            // CheckRelayComplete finds the relay complete, and the function error
                            // marks the first pick still needed.
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsRelayFunctionError = true;

                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler is logged and not rethrown, so a failed click
                // leaves the state as far as the handler got.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Invokes When Relay Hi Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void RelayH_3_AmpOutputOptionChanged(object clickedItem)
        {
            try
            {
                // n carries the relay number, i + 11, so row 0 is relay 11 and row 3 is relay 14.
                int n;
                var selectionChange = clickedItem as ActiveRelayHL;
                if (selectionChange != null)
                {
                    var menuControl = selectionChange.OptionName;
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = false;
                    GrpPhaseABEnabled = false;
                    GrpOffStateEnabled = false;
                    for (var i = 0; i < 4; i++)
                    {
                        n = (i + 11);
                        if (menuControl.Equals(RelayH_3_AmpOutputList[i].OptionName) && RelayH_3_AmpOutputList[i].IsSelected == false)
                        {

                            string messageBoxText = "Want To Edit Relay Function";
                            string caption = "Button Function Overload";
                            MessageBoxButton button = MessageBoxButton.YesNo;
                            if (MessageBox.Show(messageBoxText, caption, button) == MessageBoxResult.Yes)
                            {
                                ResetSubOptions();
                                var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                                int childCount = tri.Children.Count;
                                if (tri.Children.Count < 1)
                                    return;
                                // Same scan as in the H/L handler: the child named like the row
                                // becomes the relay being edited, one-based, and the pick flags
                                // are left untouched.
                                for (int j = 0; j <= childCount; j++)
                                {
                                    if (childCount == 0)
                                        return;
                                    if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j] != null &&
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j].Name == menuControl)
                                    {
                                        RelayPos = j + 1;
                                        RelayH_3_AmpOutputList[i].IsSelected = true;
                                        return;
                                    }
                                }
                               
                            }
                            else
                            {

                                ResetSubOptions();
                                RelayPos--;
                                MainViewModel.Instance.SearchSet = true;
                                MainViewModel.Instance.FindString = RelayH_3_AmpOutputList[i].OptionName;
                                MainViewModel.Instance.SearchTree();
                                GrpRelayFunctionEnabled = false;
                                GrpActiveHighLowEnabled = false;
                                GrpPhaseABEnabled = false;
                                GrpOffStateEnabled = false;
                                // Unlike the H/L handler, declining on a Hi row also raises the
                                // function error.
                                IsRelayFunctionError = true;
                                return;
                            }
                        }
                        // Adds a Hi relay as the H/L handler does, with three differences:
                        // activeFlag is not cleared, the flags mark a Hi relay with
                        // RelayHiLowEnable set, and ResetSubOptions runs after the flag work
                        // rather than before it.
                        if (menuControl == RelayH_3_AmpOutputList[i].OptionName)
                        {
                            relayFlag = false;
                            phaseFlag = false;
                            offStateFlag = false;

                            Session.TreePosition = CBRelay;
                            // Example: i = 1 gives n = 12 and "Relay 12 Active Hi", matching the
                            // OptionName of row 1.
                            Session.TreeChildData = "Relay " + n + " Active Hi";
                            MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");

                            var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                            RelayPos = tri.Children.Count;
                            LBHLRelayFlag = false;
                            ListH_3_AmpOutputEnabled = false;
                            ListHL_10_AmpOutputEnabled = false;
                            // RelayHiLowEnable keeps the active level and off state groups closed
                            // for this relay once a function is picked.
                            RelayHiLowEnable = true;
                            LBHRelayFlag = true;
                            // With OverLoadBTN set, the lists stay open and LBHRelayFlag is
                            // cleared, so CheckRelayComplete has no rules to apply to this relay.
                            if (MainViewModel.Instance.OverLoadBTN)
                            {
                                ListH_3_AmpOutputEnabled = true;
                                ListHL_10_AmpOutputEnabled = true;
                                LBHRelayFlag = false;
                                RelayH_3_AmpOutputList[i].IsSelected = false;

                            }
                            ResetSubOptions();
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsRelayFunctionError = true;
                            return;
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
        /// Invokes When Relay Function Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void RelayFunctionOptionChanged(object clickedItem)
        {
            try
            {
                var selectionChange = clickedItem as RadioButton;
                if (selectionChange != null)
                {
                    // The radio's Content text selects the case, so it must match these labels
                    // exactly; any other text does nothing.
                    var menuControl = Convert.ToString(selectionChange.Content);
                    switch (menuControl)
                    {
                        case "Steady On":
                            {
                                // Only a checked radio acts. Convert.ToBoolean turns a null
                                // IsChecked into false, so an unchecking or indeterminate click
                                // passes through.
                                if (Convert.ToBoolean(selectionChange.IsChecked))
                                {
                                    string valueText = null;
                                    relayFlag = true;

                                    // Active level and off state are offered only for H/L relays;
                                    // a Hi relay is complete without them.
                                    if (RelayHiLowEnable)
                                    {
                                        GrpActiveHighLowEnabled = false;
                                        GrpOffStateEnabled = false;
                                    }
                                    if (!RelayHiLowEnable)
                                    {
                                        GrpActiveHighLowEnabled = true;
                                        GrpOffStateEnabled = true;
                                    }

                                    // Steady On takes no phase, so the phase group closes and both
                                    // phase ticks clear before the tree is touched.
                                    GrpPhaseABEnabled = false;
                                    PhaseAChecked = false;
                                    PhaseBChecked = false;

                                    valueText = "Steady On";
                                    // Without a relay being edited (RelayPos below 1), only the
                                    // flags and groups above change.
                                    if (RelayPos >= 1)
                                    {
                                        // The first call removes the relay's existing function
                                        // node. The second passes a single space as the phase
                                        // argument and removes an existing phase node. Each call
                                        // removes at most one child, and both run before the new
                                        // node is added, so only one function node stays under the
                                        // relay.
                                        RelayNodeTree(valueText, "", "", "");
                                        RelayNodeTree("", " ", "", "");
                                        if (Convert.ToBoolean(selectionChange.IsChecked))
                                        {
                                            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay]
                                                .Children[RelayPos - 1].Children.Add(new TreeItems
                                                {
                                                    Name = valueText
                                                });
                                            // Steady On replaces the relay's function and drops its phase.
                                            KeepOption(valueText, RelayFunctions.Concat(new[] { "Phase A", "Phase B" }).ToArray());
                                            RFSteadyOnChecked = true;

                                            // phaseFlag is cleared only after the RelayNodeTree
                                            // calls, which saw its old value but treated the
                                            // closed phase group as satisfied anyway.
                                            phaseFlag = false;
                                            relayState = "Steady On";

                                            // CheckRelayComplete runs last, once relayState names
                                            // the new function, so its rules see the finished
                                            // pick.
                                            CheckRelayComplete();
                                        }
                                    }
                                }

                                break;
                            }
                        // Every flashing rate takes the same path, differing only in the node
                        // text; all share relayState "Flashing".
                        case "Flashing (75 FPM)":
                            {
                                RelayFunctionOperation(Convert.ToBoolean(selectionChange.IsChecked), "Flashing (75 FPM)",
                                    "Flashing");
                                break;
                            }
                        case "Flashing (90 FPM)":
                            {
                                RelayFunctionOperation(Convert.ToBoolean(selectionChange.IsChecked), "Flashing (90 FPM)",
                                    "Flashing");
                                break;
                            }
                        case "Flashing (120 FPM)":
                            {
                                RelayFunctionOperation(Convert.ToBoolean(selectionChange.IsChecked), "Flashing (120 FPM)",
                                    "Flashing");
                                break;
                            }
                        case "Flashing (200 FPM)":
                            {
                                RelayFunctionOperation(Convert.ToBoolean(selectionChange.IsChecked), "Flashing (200 FPM)",
                                    "Flashing");
                                break;
                            }
                        case "Flashing (300 FPM)":
                            {
                                RelayFunctionOperation(Convert.ToBoolean(selectionChange.IsChecked), "Flashing (300 FPM)",
                                    "Flashing");
                                break;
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
        /// Relay Function Operations
        /// </summary>
        private void RelayFunctionOperation(bool isChecked,string valueText, string relaystate)
        {
            if (isChecked)
            {
             
                // relayFlag is set before RelayNodeTree so that its list check counts this
                // function pick.
                relayFlag = true;

                if (RelayHiLowEnable)
                {
                    GrpActiveHighLowEnabled = false;
                    GrpOffStateEnabled = false;
                }
                if (!RelayHiLowEnable)
                {
                    GrpActiveHighLowEnabled = true;
                    GrpOffStateEnabled = true;
                }
               

                // Flashing opens the phase group, so from here on RelayNodeTree and
                // CheckRelayComplete require phaseFlag before the relay counts as complete.
                GrpPhaseABEnabled = true;

                if (RelayPos >= 1)
                {
                    // Only the old function node is removed. An existing phase node stays, and
                    // KeepOption below replaces only among RelayFunctions, so a phase picked
                    // earlier survives a change of flash rate.
                    RelayNodeTree(valueText, "", "", "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = valueText });
                        KeepOption(valueText, RelayFunctions);
                        relayState = relaystate;
                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Invokes When Active Hi/Low Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void ActiveHighLowOptionChanged(object clickedItem)
        {
            try
            {
                var selectionChange = clickedItem as RadioButton;
                if (selectionChange != null)
                {
                    var menuControl = Convert.ToString(selectionChange.Content);
                    switch (menuControl)
                    {
                        // The radio reads "Active Hi", but the node and the kept pick are named
                        // "Active High", the name that TickPick and RelayNodeTree use.
                        case "Active Hi":
                            {
                                ActiveHighLowOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Active High");
                                break;
                            }
                        case "Active Low":
                            {
                                ActiveHighLowOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Active Low");
                                break;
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
        /// Active Hi/Low Operations
        /// </summary>
        private void ActiveHighLowOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string activeHighLow = null;
                // activeFlag is set before RelayNodeTree so its list check counts this pick.
                activeFlag = true;

                activeHighLow = valueText;
                if (RelayPos >= 1)
                {
                    // Removes the relay's existing Active High or Active Low node before the new
                    // one is added, keeping at most one of the two under the relay.
                    RelayNodeTree("", "", activeHighLow, "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = activeHighLow });
                        KeepOption(activeHighLow, "Active High", "Active Low");
                        // CheckRelayComplete clears this error only in the Hi Steady On case, so
                        // the handler clears it itself once a pick is recorded.
                        IsActiveHLError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Invokes When PhaseABOptionChanged Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void PhaseABOptionChanged(object clickedItem)
        {
            try
            {
                var selectionChange = clickedItem as RadioButton;
                if (selectionChange != null)
                {
                    var menuControl = Convert.ToString(selectionChange.Content);
                    switch (menuControl)
                    {
                        case "Phase A":
                            {
                                PhaseABOptionChangedOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Phase A");
                                break;
                            }
                        case "Phase B":
                            {
                                PhaseABOptionChangedOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Phase B");
                                break;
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
        /// PhaseABOptionChanged Operations
        /// </summary>
        private void PhaseABOptionChangedOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string phaseAB = null;
                // Same steps as the active level path, for the phase group: flag set first, old
                // phase node removed, new one added, pick kept, error cleared, completeness
                // checked.
                phaseFlag = true;

                phaseAB = valueText;
                if (RelayPos >= 1)
                {
                    // The phase argument is the only non-empty one, so only a Phase A or Phase B
                    // node can be removed.
                    RelayNodeTree("", phaseAB, "", "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = phaseAB });
                        KeepOption(phaseAB, "Phase A", "Phase B");
                        IsPhaseABError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Invokes When OffState Selection is Clicked
        /// </summary>
        /// <param name="clickedItem"></param>
        private void OffStateOptionChanged(object clickedItem)
        {
            try
            {
                var selectionChange = clickedItem as RadioButton;
                if (selectionChange != null)
                {
                    var menuControl = Convert.ToString(selectionChange.Content);
                    switch (menuControl)
                    {
                        case "Open Off":
                            {
                                OffStateOptionChangedOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Open Off");
                                break;
                            }
                        case "Inverse Off":
                            {
                                OffStateOptionChangedOptionOperations(Convert.ToBoolean(selectionChange.IsChecked), "Inverse Off");
                                break;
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
        /// OffStateOptionChanged Operations
        /// </summary>
        private void OffStateOptionChangedOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string offState = null;
                // Off state follows the same order. The flag is set before RelayNodeTree, so an
                // H/L relay with its other picks done reopens the lists on this call.
                offStateFlag = true;

                offState = valueText;
                if (RelayPos >= 1)
                {
                    // Only an Open Off or Inverse Off node can be removed here, since the off
                    // state argument is the only non-empty one.
                    RelayNodeTree("", "", "", offState);
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = offState });
                        KeepOption(offState, "Open Off", "Inverse Off");
                        IsOffStateError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Keeps the option picked for the relay being edited with the input, in place of the
        /// relay's kept pick named in same, and writes the input's record again.
        /// </summary>
        private void KeepOption(string name, params string[] same)
        {
            // Requires RelayPos >= 1, which every caller checks first. Example: editing the relay
            // at Children[2], named "Relay 3 Active H/L", and picking "Phase B" passes that name,
            // "Phase B" and the pair Phase A, Phase B to KeepRelayOption.
            MainViewModel.Instance.KeepRelayOption(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Name, name, same);
        }

        /// <summary>
        /// Ticks a relay pick the opened input keeps (MainViewModel.OpenSlider), as its click does: a
        /// relay row (no parent) is selected and becomes the relay being edited; an option of it is
        /// checked and opens the groups its click opens, so an option picked then changes that relay.
        /// </summary>
        public void TickPick(string name, string parent)
        {
            try
            {
                var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                // Searches the H/L rows first, then the Hi rows, by name; a name matching no row
                // gives null and falls through to the option ticks below.
                ActiveRelayHL row = RelayHL_10_AmpOutputList.Concat(RelayH_3_AmpOutputList).FirstOrDefault(x => x.OptionName == name);
                // parent is only tested for emptiness. A relay name without one restores the relay
                // itself: it becomes the one being edited, and the kind flags follow its list. The
                // four pick flags are cleared, and only the function group is open.
                if (string.IsNullOrEmpty(parent) && row != null)
                {
                    row.IsSelected = true;
                    // RelayPos is the one-based index of the first child of the relay root with
                    // this name; for example, a match at index 1 gives RelayPos 2.
                    RelayPos = tri.Children.IndexOf(tri.Children.FirstOrDefault(x => x.Name == name)) + 1;
                    // Chained assignment: a row from the Hi list sets both LBHRelayFlag and
                    // RelayHiLowEnable true and LBHLRelayFlag false; an H/L row gives the reverse.
                    LBHRelayFlag = RelayHiLowEnable = RelayH_3_AmpOutputList.Contains(row);
                    LBHLRelayFlag = !LBHRelayFlag;
                    relayFlag = phaseFlag = activeFlag = offStateFlag = false;
                    ResetSubOptions();
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = GrpPhaseABEnabled = GrpOffStateEnabled = false;
                    return;
                }
                // Maps each stored pick name to the tick it sets; the phase, active level and off
                // state entries also set their pick flag, as their click handlers do. The
                // dictionary is rebuilt on every call.
                var ticks = new Dictionary<string, Action>
                {
                    { "Steady On", () => RFSteadyOnChecked = true },
                    { "Flashing (75 FPM)", () => RFFlashing_75_Checked = true },
                    { "Flashing (90 FPM)", () => RFFlashing_90_Checked = true },
                    { "Flashing (120 FPM)", () => RFFlashing_120_Checked = true },
                    { "Flashing (200 FPM)", () => RFFlashing_200_Checked = true },
                    { "Flashing (300 FPM)", () => RFFlashing_300_Checked = true },
                    { "Active High", () => AHLHiChecked = activeFlag = true },
                    { "Active Low", () => AHLLowChecked = activeFlag = true },
                    { "Phase A", () => PhaseAChecked = phaseFlag = true },
                    { "Phase B", () => PhaseBChecked = phaseFlag = true },
                    { "Open Off", () => OSOpenOffChecked = offStateFlag = true },
                    { "Inverse Off", () => OSInverseOffChecked = offStateFlag = true }
                };
                // A name with no entry ticks nothing. This method adds no tree node; it restores
                // only the view state.
                if (ticks.ContainsKey(name))
                {
                    ticks[name]();
                }
                // A function pick also restores relayFlag, relayState and the groups its click
                // opens. Example: "Flashing (200 FPM)" on an H/L relay sets relayState "Flashing",
                // opens active level and off state, and opens the phase group.
                if (RelayFunctions.Contains(name))
                {
                    relayFlag = true;
                    relayState = name == "Steady On" ? name : "Flashing";
                    GrpActiveHighLowEnabled = GrpOffStateEnabled = !RelayHiLowEnable;
                    GrpPhaseABEnabled = relayState == "Flashing";
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        #endregion

        #region Clear
        /// <summary>
        /// Returns the tab to its idle state: no ticks, option groups closed, relay group and both
        /// lists open, no row selected. RelayPos, the pick and kind flags and relayState keep their
        /// values.
        /// </summary>
        public void ResetUI()
        {
            ResetSubOptions();
            GrpRelayFunctionEnabled = false;
            GrpActiveHighLowEnabled = false;
            GrpPhaseABEnabled = false;
            GrpOffStateEnabled = false;
            GrpRelayEnabled = true;
            ListH_3_AmpOutputEnabled = true;
            ListHL_10_AmpOutputEnabled = true;
            foreach (var objActiveRelayHL in RelayHL_10_AmpOutputList)
            {
                objActiveRelayHL.IsSelected = false;
            }
            foreach (var objActiveRelayHL in RelayH_3_AmpOutputList)
            {
                objActiveRelayHL.IsSelected = false;
            }
        }

        /// <summary>
        /// Clears the Checked state of all twelve option radios; Enabled flags, group states and
        /// pick flags are untouched.
        /// </summary>
        private void ResetSubOptions()
        {
            RFSteadyOnChecked = false;
            RFFlashing_75_Checked = false;
            RFFlashing_120_Checked = false;
            RFFlashing_200_Checked = false;
            RFFlashing_300_Checked = false;
            RFFlashing_90_Checked = false;
            AHLHiChecked = false;
            AHLLowChecked = false;
            PhaseAChecked = false;
            PhaseBChecked = false;
            OSOpenOffChecked = false;
            OSInverseOffChecked = false;
        }

        #endregion

        #region Relay
        /// <summary>
        /// TreeItem Handling
        /// </summary>
        private void RelayNodeTree(string RelayStr, string PhaseStr, string ActiveStr, string OffStr)
        {
            int j = 0;
            // Slot 0 is unused. Slots 1 to 6 are the functions, 7 and 8 the phases, 9 and 10 the
            // active levels, and 11 and 12 the off states; the loops below walk these ranges.
            string[] childData = new string[13];

            childData[1] = "Steady On";
            childData[2] = "Flashing (75 FPM)";
            childData[3] = "Flashing (90 FPM)";
            childData[4] = "Flashing (120 FPM)";
            childData[5] = "Flashing (200 FPM)";
            childData[6] = "Flashing (300 FPM)";
            childData[7] = "Phase A";
            childData[8] = "Phase B";
            childData[9] = "Active High";
            childData[10] = "Active Low";
            childData[11] = "Open Off";
            childData[12] = "Inverse Off";

            if (RelayPos >= 1)
            {

                // Before removing anything, both lists reopen when the current relay's picks are
                // complete by the flags as they stand. Callers set their own flag first, so the
                // pick being made counts.
                if (MainViewModel.Instance.CtrlHDVerSSP3000Flag)
                {
                    if (relayFlag == true)
                    {
                        // H/L relay: function, active level, off state, and a phase unless the
                        // phase group is closed. Example: Steady On sets relayFlag and closes the
                        // phase group before calling, so with active level and off state picked
                        // the lists reopen.
                        if ((phaseFlag == true || GrpPhaseABEnabled == false) && activeFlag == true && offStateFlag == true &&
                            LBHLRelayFlag == true)
                        {
                            ListHL_10_AmpOutputEnabled = true;
                            ListH_3_AmpOutputEnabled = true;
                        }

                    }
                    // Hi relay: a function, plus a phase when the phase group is open. A flashing
                    // Hi relay therefore reopens the lists only on a later call after phaseFlag is
                    // set, which the phase path does.
                    if (relayFlag == true && (phaseFlag == true || GrpPhaseABEnabled == false) && LBHRelayFlag == true)
                    {
                        ListHL_10_AmpOutputEnabled = true;
                        ListH_3_AmpOutputEnabled = true;

                    }
                }
                else if (MainViewModel.Instance.CtrlHDVerSSP2000Flag)
                {

                }
                else if (MainViewModel.Instance.CtrlHDVerPA640Flag)
                {

                }

                var ri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1];
                int childCount = ri.Children.Count;
                // For each child in order, the first one whose name is in a group asked for by a
                // non-empty argument is removed and the method returns. A call removes at most one
                // node even if several match, and the loop never continues over the changed
                // collection.
                if (ri.Children.Count >= 1)
                {
                    for (int i = 0; i < childCount; i++)

                    {
                        if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children[i] != null)
                        {

                            var treeitem = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children[i];
                            for (j = 1; j <= 6; j++)
                            {
                                {
                                    // Argument content is ignored beyond emptiness: any non-empty
                                    // RelayStr clears a function node, which is why a caller can
                                    // pass " " to clear a phase.
                                    if (treeitem.Name == childData[j] && RelayStr != "")
                                    {

                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(treeitem);

                                        return;

                                    }
                                }
                            }
                            for (j = 7; j <= 8; j++)
                            {
                                if (treeitem.Name == childData[j] && PhaseStr != "")
                                {
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(treeitem);

                                    return;
                                }
                            }

                            for (j = 9; j <= 10; j++)
                            {
                                if (treeitem.Name == childData[j] && ActiveStr != "")
                                {
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(treeitem);

                                    return;
                                }
                            }
                            for (j = 11; j <= 12; j++)
                            {
                                if (treeitem.Name == childData[j] && OffStr != "")
                                {
                                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(treeitem);

                                    return;
                                }

                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checking All Relay Options Has Configured
        /// </summary>
        private void CheckRelayComplete()
        {
            // The rules apply only when MainViewModel.CtrlHDVerSSP3000Flag is set; otherwise no
            // error or button state changes.
            if (MainViewModel.Instance.CtrlHDVerSSP3000Flag)
            {
                // Hi relay on Steady On is complete at once: all four errors clear and the main
                // buttons enable. relayState is emptied, so later calls for this relay take
                // neither branch.
                if (LBHRelayFlag == true)
                {
                    if (relayState == "Steady On")
                    {
                        relayState = "";
                        IsRelayFunctionError = false;
                        IsPhaseABError = false;
                        IsActiveHLError = false;
                        IsOffStateError = false;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;

                        return;
                    }

                    // Flashing Hi relay is complete once phaseFlag is set. Until then the phase
                    // error is raised and the main buttons stay disabled.
                    if (relayState == "Flashing")
                    {
                        if (phaseFlag == true)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                            return;
                        }
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                        IsRelayFunctionError = false;
                        IsPhaseABError = true;
                        return;
                    }
                }
                else if (LBHLRelayFlag == true)
                {
                    // H/L relay on Steady On needs an active level and an off state. With both,
                    // the buttons enable; with neither, both errors rise and the buttons disable.
                    // With only one missing, only its error rises and the buttons keep their
                    // current state.
                    if (relayState == "Steady On")
                    {
                        IsRelayFunctionError = false;
                        IsPhaseABError = false;
                        if (offStateFlag == true && activeFlag == true)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                            return;
                        }
                        if (activeFlag == false && offStateFlag == false)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsOffStateError = true;
                            IsActiveHLError = true;
                            return;
                        }
                        if (offStateFlag == false)
                        {
                            IsOffStateError = true;
                            return;
                        }
                        if (activeFlag == false)
                        {
                            IsActiveHLError = true;
                            return;
                        }
                    }
                    else if (relayState == "Flashing")
                    {
                        // Flashing H/L relay needs all three picks; each missing one raises its
                        // error, and only the full set enables the buttons. Example: active level
                        // and phase set but no off state raises IsOffStateError and disables the
                        // buttons. Errors for picks already made are cleared by their handlers,
                        // not here.
                        IsRelayFunctionError = false;
                        if (activeFlag == false)
                            IsActiveHLError = true;
                        if (phaseFlag == false)
                            IsPhaseABError = true;
                        if (offStateFlag == false)
                            IsOffStateError = true;
                        if (offStateFlag == true && activeFlag == true && phaseFlag == true)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                            return;
                        }
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                    }
                }
            }
    }
        #endregion

    }
}
