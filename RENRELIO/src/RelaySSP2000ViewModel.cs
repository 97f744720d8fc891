/*
 * Drives the relay configuration tab. The user picks a relay row from one of three lists (Relays 1
 * to 6, Relays 11 to 14, or Relay 10), then picks its function, phase, active level and off state
 * through radio-button commands. Each pick is mirrored into the shared configuration tree of
 * ConfigTreeViewModelInstance: under the root found by CBRelay, the relay node at RelayPos - 1
 * gets one child per pick, after RelayNodeTree removes any earlier child of the same kind, and
 * KeepOption hands the pick to MainViewModel. The progress flags, relayState and the LBH flags are
 * shared by all handlers, and after each pick CheckRelayComplete turns them into error markers and
 * the enabled state of the main buttons on SSP3000ViewModelInstance. A relay row must be clicked,
 * or ticked through TickPick, before any option pick, since no option is written to the tree while
 * RelayPos is below 1.
 */
namespace RENRELIO
{
    using GalaSoft.MvvmLight.Command;
    using RENRELIO.Business;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Every bindable property below follows one pattern: a backing field plus a setter that stores
    /// the value and raises PropertyChanged with the property's name, even when the value has not
    /// changed. The name strings must match the property names exactly for bindings to refresh.
    /// </summary>
    public class RelaySSP2000ViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// 1-based position of the relay being edited among the children of the CBRelay root, so
        /// the node itself is Children[RelayPos - 1]. Every option handler and RelayNodeTree skip
        /// the tree while it is 0 or less. Row clicks set it to the child count or to one past a
        /// matching node, and TickPick sets it the same way. For example, with children [Relay 3
        /// Active High, Relay 1 Active High], editing Relay 1 gives RelayPos 2. As a plain field it
        /// raises no change notification.
        /// </summary>
        public int RelayPos;

        /// <summary>
        /// Index of the configuration tree node that holds all relay entries: the root of this tab
        /// (Relay SSP2000); every tree lookup in this class goes through it.
        /// </summary>
        public int CBRelay
        {
            get
            {
                // The roots are read again on every access, so the index follows any change to the
                // tree list rather than being cached.
                var roots = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList;
                // Takes the first root whose TabId is the SSP2000 relay tab and returns its
                // position. When no root carries that tab id, the lookup yields null and IndexOf
                // gives -1 (as long as the list holds no null entry).
                return roots.IndexOf(roots.FirstOrDefault(x => x.TabId == (int)Enums.TabTypes.RELAYSSP2000));
            }
        }

        /// <summary>
        /// The relay functions, the picks one of which a relay keeps (MainViewModel.KeepRelayOption).
        /// </summary>
        private static readonly string[] RelayFunctions = { "Steady On", "Flashing (75 FPM)", "Flashing (90 FPM)", "Flashing (120 FPM)", "Flashing (200 FPM)", "Flashing (300 FPM)" };
        /// <summary>
        /// Set when a function (Steady On or a flashing rate) is picked for the current relay.
        /// RelayNodeTree requires it before reopening the relay lists.
        /// </summary>
        private bool relayFlag = false;
        /// <summary>
        /// Set when Phase A or B is picked and cleared by Steady On, which removes the phase child.
        /// A closed phase group counts in its place wherever completeness is tested.
        /// </summary>
        private bool phaseFlag = false;
        /// <summary>
        /// Set when Active High or Low is picked; only the Relay 10 rule in RelayNodeTree and
        /// CheckRelayComplete reads it.
        /// </summary>
        private bool activeFlag = false;
        /// <summary>
        /// Set when Open Off or Inverse Off is picked; like activeFlag, only the Relay 10 rule
        /// requires it.
        /// </summary>
        private bool offStateFlag = false;
        /// <summary>
        /// True while the relay being edited comes from the Relay 1 to 6 or 11 to 14 list, which only
        /// needs a function (and phase when flashing) to be complete.
        /// </summary>
        private bool LBHRelayFlag;
        /// <summary>
        /// True while the relay being edited is Relay 10, which also needs active level and off
        /// state to be complete.
        /// </summary>
        private bool LBHLRelayFlag;
        /// <summary>
        /// When true, choosing a function leaves the active high/low and off state groups disabled;
        /// the Relay 1 to 6 and Relay 11 to 14 paths set it.
        /// </summary>
        private bool RelayHiLowEnable;
        /// <summary>
        /// Holds "Steady On" or "Flashing" after a function pick, and CheckRelayComplete uses it to
        /// choose its rule. Every flashing rate stores the same word, so the rate itself is never
        /// compared here.
        /// </summary>
        private string relayState;
        private bool _grpRelayEnabled;
        /// <summary>
        /// No Visibility property is assigned anywhere in this class. Because the default
        /// Visibility value is Visible, each one reads Visible until some other code sets it.
        /// </summary>
        private Visibility _grpRelayVisible;

        /// <summary>
        /// ResetUI is the only place in this class that writes this flag, always to true. The row
        /// handlers close the relay group of RelaySSP3000ViewModelInstance, not this one.
        /// </summary>
        public bool GrpRelayEnabled
        {
            get { return _grpRelayEnabled; }
            set
            {
                _grpRelayEnabled = value;
                RaisePropertyChanged("GrpRelayEnabled");
            }
        }

        public Visibility GrpRelayVisible
        {
            get
            {
                return _grpRelayVisible;
            }
            set
            {
                _grpRelayVisible = value;
                RaisePropertyChanged("GrpRelayVisible");
            }
        }
        
        private Visibility _lblHLRelayVisible;
        public Visibility LblHLRelayVisible
        {
            get
            {
                return _lblHLRelayVisible;
            }
            set
            {
                _lblHLRelayVisible = value;
                RaisePropertyChanged("LblHLRelayVisible");
            }
        }

        private Visibility _lblRelay10AmpVisible;
        public Visibility LblRelay10AmpVisible
        {
            get
            {
                return _lblRelay10AmpVisible;
            }
            set
            {
                _lblRelay10AmpVisible = value;
                RaisePropertyChanged("LblRelay10AmpVisible");
            }
        }

        private Visibility _lblHiRelayVisible;
        public Visibility LblHiRelayVisible
        {
            get
            {
                return _lblHiRelayVisible;
            }
            set
            {
                _lblHiRelayVisible = value;
                RaisePropertyChanged("LblHiRelayVisible");
            }
        }
        private Visibility _lblRelay3AmpVisible;
        public Visibility LblRelay3AmpVisible
        {
            get
            {
                return _lblRelay3AmpVisible;
            }
            set
            {
                _lblRelay3AmpVisible = value;
                RaisePropertyChanged("LblRelay3AmpVisible");
            }
        }

        /// <summary>
        /// Enables the Relay 1 to 6 list. A row click that starts a new entry turns it off, so no
        /// other relay can be picked while one is being filled in. RelayNodeTree turns it back on
        /// once the current relay meets its rule, and ResetUI and the OverLoadBTN branches turn it
        /// on directly.
        /// </summary>
        private bool _listHL_10_AmpOutputEnabled;
        public bool ListHL_10_AmpOutputEnabled
        {
            get { return _listHL_10_AmpOutputEnabled; }
            set
            {
                _listHL_10_AmpOutputEnabled = value;
                RaisePropertyChanged("ListHL_10_AmpOutputEnabled");
            }
        }

        private Visibility _listHL_10_AmpOutputVisible;
        public Visibility ListHL_10_AmpOutputVisible
        {
            get
            {
                return _listHL_10_AmpOutputVisible;
            }
            set
            {
                _listHL_10_AmpOutputVisible = value;
                RaisePropertyChanged("ListHL_10_AmpOutputVisible");
            }
        }

        /// <summary>
        /// The six rows Relay 1 to 6 Active High, in order. RelayHL_10_AmpOutputOptionChanged walks
        /// them by position with a fixed bound of 6, so the list size and that bound must stay in
        /// step.
        /// </summary>
        private ObservableCollection<ActiveRelayHL> _relayHL_10_AmpOutputList;
        public ObservableCollection<ActiveRelayHL> RelayHL_10_AmpOutputList
        {
            get
            {
                return _relayHL_10_AmpOutputList;
            }
            set
            {
                _relayHL_10_AmpOutputList = value;
                RaisePropertyChanged("RelayHL_10_AmpOutputList");
            }
        }

        /// <summary>
        /// Builds the three row lists. Their OptionName strings double as tree node names: the row
        /// handlers compare them with the tree children's Name and build Session.TreeChildData in
        /// the same "Relay n Active High" form. A row renamed here would therefore no longer find
        /// its node.
        /// </summary>
        public RelaySSP2000ViewModel()
        {
            RelayHL_10_AmpOutputList = new ObservableCollection<ActiveRelayHL>
            {
                new ActiveRelayHL
                {
                    OptionName = "Relay 1 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 2 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 3 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 4 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 5 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 6 Active High"
                }
            };

            // Relays 11 to 14 get their own list. RelayH_3_AmpOutputOptionChanged indexes it 0 to
            // 3 and adds 11 to the index to name the relay.
            RelayH_2_AmpOutputList = new ObservableCollection<ActiveRelayHL>
            {
                new ActiveRelayHL
                {
                    OptionName = "Relay 11 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 12 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 13 Active High"
                },
                new ActiveRelayHL
                {
                    OptionName = "Relay 14 Active High"
                }
            };

            // Relay 10 is the only relay whose active level is chosen, and it sits alone in this
            // one-item list. ActiveHiLowOptionChanged always reads index 0.
            RelayActiveHLList = new ObservableCollection<ActiveRelayHL>()
            {
                new ActiveRelayHL
                {
                    OptionName = "Relay 10 Active H/L"
                }
            };
        }

        /// <summary>
        /// Enables the Relay 10 list. Only a new Relay 10 entry turns it off. ResetUI, the Relay 10
        /// OverLoadBTN branch and the SSP2000 branch of RelayNodeTree turn it on; the SSP3000
        /// branch leaves it alone.
        /// </summary>
        private bool _listActiveHL_Enabled;
        public bool ListActiveHL_Enabled
        {
            get { return _listActiveHL_Enabled; }
            set
            {
                _listActiveHL_Enabled = value;
                RaisePropertyChanged("ListActiveHL_Enabled");
            }
        }

        private Visibility _listActiveHL_Visible;
        public Visibility ListActiveHL_Visible
        {
            get
            {
                return _listActiveHL_Visible;
            }
            set
            {
                _listActiveHL_Visible = value;
                RaisePropertyChanged("ListActiveHL_Visible");
            }
        }

        private ObservableCollection<ActiveRelayHL> _relayActiveHLList;
        public ObservableCollection<ActiveRelayHL> RelayActiveHLList
        {
            get
            {
                return _relayActiveHLList;
            }
            set
            {
                _relayActiveHLList = value;
                RaisePropertyChanged("RelayActiveHLList");
            }
        }

        /// <summary>
        /// Enables the Relay 11 to 14 list. A new entry from any of the three lists turns it off,
        /// and it is reopened in the same places as the Relay 1 to 6 list.
        /// </summary>
        private bool _listH_2_AmpOutputEnabled;
        public bool ListH_2_AmpOutputEnabled
        {
            get { return _listH_2_AmpOutputEnabled; }
            set
            {
                _listH_2_AmpOutputEnabled = value;
                RaisePropertyChanged("ListH_2_AmpOutputEnabled");
            }
        }

        private Visibility _listH_2_AmpOutputVisible;
        public Visibility ListH_2_AmpOutputVisible
        {
            get
            {
                return _listH_2_AmpOutputVisible;
            }
            set
            {
                _listH_2_AmpOutputVisible = value;
                RaisePropertyChanged("ListH_2_AmpOutputVisible");
            }
        }

        private ObservableCollection<ActiveRelayHL> _relayH_2_AmpOutputList;
        public ObservableCollection<ActiveRelayHL> RelayH_2_AmpOutputList
        {
            get
            {
                return _relayH_2_AmpOutputList;
            }
            set
            {
                _relayH_2_AmpOutputList = value;
                RaisePropertyChanged("RelayH_2_AmpOutputList");
            }
        }

        /// <summary>
        /// Raised whenever a new entry starts, from any list, and also by the Relay 10 "Yes" path
        /// and the Relay 11 to 14 "No" path. CheckRelayComplete clears it once a function has been
        /// picked under either rule, and ResetUI clears it too.
        /// </summary>
        private bool _isRelayFunctionError;
        public bool IsRelayFunctionError
        {
            get { return _isRelayFunctionError; }
            set
            {
                _isRelayFunctionError = value;
                RaisePropertyChanged("IsRelayFunctionError");
            }
        }

        private Visibility _grpRelayFunctionVisible;
        public Visibility GrpRelayFunctionVisible
        {
            get
            {
                return _grpRelayFunctionVisible;
            }
            set
            {
                _grpRelayFunctionVisible = value;
                RaisePropertyChanged("GrpRelayFunctionVisible");
            }
        }
        /// <summary>
        /// Opened at the start of every row click and closed again when the edit prompt is answered
        /// "No". ResetUI also closes it. It is the only option group a row click opens.
        /// </summary>
        private bool _grpRelayFunctionEnabled;
        public bool GrpRelayFunctionEnabled
        {
            get { return _grpRelayFunctionEnabled; }
            set
            {
                _grpRelayFunctionEnabled = value;
                RaisePropertyChanged("GrpRelayFunctionEnabled");
            }
        }

        /// <summary>
        /// The per-button enable flags start true and no code here changes them. All enabling and
        /// disabling in this class goes through the four group flags instead.
        /// </summary>
        private bool _rfSteadyOnEnabled = true;
        public bool RFSteadyOnEnabled
        {
            get { return _rfSteadyOnEnabled; }
            set
            {
                _rfSteadyOnEnabled = value;
                RaisePropertyChanged("RFSteadyOnEnabled");
            }
        }

        /// <summary>
        /// Steady On is the only function pick that sets its own checked flag. The flashing rates
        /// rely on the radio button's own IsChecked, and all twelve checked flags are cleared
        /// together by ResetSubOptions.
        /// </summary>
        private bool _rfSteadyOnChecked;
        public bool RFSteadyOnChecked
        {
            get { return _rfSteadyOnChecked; }
            set
            {
                _rfSteadyOnChecked = value;
                RaisePropertyChanged("RFSteadyOnChecked");
            }
        }

        private Visibility _rfSteadyOnVisible;
        public Visibility RFSteadyOnVisible
        {
            get
            {
                return _rfSteadyOnVisible;
            }
            set
            {
                _rfSteadyOnVisible = value;
                RaisePropertyChanged("RFSteadyOnVisible");
            }
        }

        private bool _rfFlashing_75_Enabled = true;
        public bool RFFlashing_75_Enabled
        {
            get { return _rfFlashing_75_Enabled; }
            set
            {
                _rfFlashing_75_Enabled = value;
                RaisePropertyChanged("RFFlashing_75_Enabled");
            }
        }

        /// <summary>
        /// Only TickPick and ResetSubOptions write this flag, as with the other flashing rates.
        /// </summary>
        private bool _rfFlashing_75_Checked;
        public bool RFFlashing_75_Checked
        {
            get { return _rfFlashing_75_Checked; }
            set
            {
                _rfFlashing_75_Checked = value;
                RaisePropertyChanged("RFFlashing_75_Checked");
            }
        }

        private Visibility _rfFlashing_75_Visible;
        public Visibility RFFlashing_75_Visible
        {
            get
            {
                return _rfFlashing_75_Visible;
            }
            set
            {
                _rfFlashing_75_Visible = value;
                RaisePropertyChanged("RFFlashing_75_Visible");
            }
        }

        private bool _rfFlashing_90_Enabled = true;
        public bool RFFlashing_90_Enabled
        {
            get { return _rfFlashing_90_Enabled; }
            set
            {
                _rfFlashing_90_Enabled = value;
                RaisePropertyChanged("RFFlashing_90_Enabled");
            }
        }

        private bool _rfFlashing_90_Checked;
        public bool RFFlashing_90_Checked
        {
            get { return _rfFlashing_90_Checked; }
            set
            {
                _rfFlashing_90_Checked = value;
                RaisePropertyChanged("RFFlashing_90_Checked");
            }
        }

        private Visibility _rfFlashing_90_Visible;
        public Visibility RFFlashing_90_Visible
        {
            get
            {
                return _rfFlashing_90_Visible;
            }
            set
            {
                _rfFlashing_90_Visible = value;
                RaisePropertyChanged("RFFlashing_90_Visible");
            }
        }

        private bool _rfFlashing_120_Enabled = true;
        public bool RFFlashing_120_Enabled
        {
            get { return _rfFlashing_120_Enabled; }
            set
            {
                _rfFlashing_120_Enabled = value;
                RaisePropertyChanged("RFFlashing_120_Enabled");
            }
        }

        private bool _rfFlashing_120_Checked;
        public bool RFFlashing_120_Checked
        {
            get { return _rfFlashing_120_Checked; }
            set
            {
                _rfFlashing_120_Checked = value;
                RaisePropertyChanged("RFFlashing_120_Checked");
            }
        }

        private Visibility _rfFlashing_120_Visible;
        public Visibility RFFlashing_120_Visible
        {
            get
            {
                return _rfFlashing_120_Visible;
            }
            set
            {
                _rfFlashing_120_Visible = value;
                RaisePropertyChanged("RFFlashing_120_Visible");
            }
        }

        private bool _rfFlashing_200_Enabled = true;
        public bool RFFlashing_200_Enabled
        {
            get { return _rfFlashing_200_Enabled; }
            set
            {
                _rfFlashing_200_Enabled = value;
                RaisePropertyChanged("RFFlashing_200_Enabled");
            }
        }
        private bool _rfFlashing_200_Checked;
        public bool RFFlashing_200_Checked
        {
            get { return _rfFlashing_200_Checked; }
            set
            {
                _rfFlashing_200_Checked = value;
                RaisePropertyChanged("RFFlashing_200_Checked");
            }
        }
        private Visibility _rfFlashing_200_Visible;
        public Visibility RFFlashing_200_Visible
        {
            get
            {
                return _rfFlashing_200_Visible;
            }
            set
            {
                _rfFlashing_200_Visible = value;
                RaisePropertyChanged("RFFlashing_200_Visible");
            }
        }
        private bool _rfFlashing_300_Enabled = true;
        public bool RFFlashing_300_Enabled
        {
            get { return _rfFlashing_300_Enabled; }
            set
            {
                _rfFlashing_300_Enabled = value;
                RaisePropertyChanged("RFFlashing_300_Enabled");
            }
        }
        private bool _rfFlashing_300_Checked;
        public bool RFFlashing_300_Checked
        {
            get { return _rfFlashing_300_Checked; }
            set
            {
                _rfFlashing_300_Checked = value;
                RaisePropertyChanged("RFFlashing_300_Checked");
            }
        }
        private Visibility _rfFlashing_300_Visible;
        public Visibility RFFlashing_300_Visible
        {
            get
            {
                return _rfFlashing_300_Visible;
            }
            set
            {
                _rfFlashing_300_Visible = value;
                RaisePropertyChanged("RFFlashing_300_Visible");
            }
        }

        /// <summary>
        /// Raised by CheckRelayComplete when a Relay 10 entry still lacks an active level. It is
        /// cleared by picking Active High or Low, by Steady On on a Relay 1 to 6 or 11 to 14 entry,
        /// and by ResetUI.
        /// </summary>
        private bool _isActiveHLError;
        public bool IsActiveHLError
        {
            get { return _isActiveHLError; }
            set
            {
                _isActiveHLError = value;
                RaisePropertyChanged("IsActiveHLError");
            }
        }

        private Visibility _grpActiveHighLowVisible;
        public Visibility GrpActiveHighLowVisible
        {
            get
            {
                return _grpActiveHighLowVisible;
            }
            set
            {
                _grpActiveHighLowVisible = value;
                RaisePropertyChanged("GrpActiveHighLowVisible");
            }
        }
        /// <summary>
        /// A function pick opens this group only when RelayHiLowEnable is false, which is the Relay
        /// 10 case; every row click closes it. TickPick applies the same rule.
        /// </summary>
        private bool _grpActiveHighLowEnabled;
        public bool GrpActiveHighLowEnabled
        {
            get { return _grpActiveHighLowEnabled; }
            set
            {
                _grpActiveHighLowEnabled = value;
                RaisePropertyChanged("GrpActiveHighLowEnabled");
            }
        }

        private bool _aHLHiEnabled = true;
        public bool AHLHiEnabled
        {
            get { return _aHLHiEnabled; }
            set
            {
                _aHLHiEnabled = value;
                RaisePropertyChanged("AHLHiEnabled");
            }
        }
        /// <summary>
        /// The radio button reads "Active Hi", while the option stored in the tree is "Active
        /// High"; ActiveHighLowOptionChanged maps one to the other.
        /// </summary>
        private bool _aHLHiChecked;
        public bool AHLHiChecked
        {
            get { return _aHLHiChecked; }
            set
            {
                _aHLHiChecked = value;
                RaisePropertyChanged("AHLHiChecked");
            }
        }

        private Visibility _aHLHiVisible;
        public Visibility AHLHiVisible
        {
            get
            {
                return _aHLHiVisible;
            }
            set
            {
                _aHLHiVisible = value;
                RaisePropertyChanged("AHLHiVisible");
            }
        }

        private bool _aHLLowEnabled = true;
        public bool AHLLowEnabled
        {
            get { return _aHLLowEnabled; }
            set
            {
                _aHLLowEnabled = value;
                RaisePropertyChanged("AHLLowEnabled");
            }
        }
        private bool _aHLLowChecked;
        public bool AHLLowChecked
        {
            get { return _aHLLowChecked; }
            set
            {
                _aHLLowChecked = value;
                RaisePropertyChanged("AHLLowChecked");
            }
        }

        private Visibility _aHLLowVisible;
        public Visibility AHLLowVisible
        {
            get
            {
                return _aHLLowVisible;
            }
            set
            {
                _aHLLowVisible = value;
                RaisePropertyChanged("AHLLowVisible");
            }
        }

        /// <summary>
        /// Raised when a flashing function still lacks a phase. It is cleared by a phase pick, by
        /// Steady On (which also removes the phase child) and by ResetUI.
        /// </summary>
        private bool _isPhaseABError;
        public bool IsPhaseABError
        {
            get { return _isPhaseABError; }
            set
            {
                _isPhaseABError = value;
                RaisePropertyChanged("IsPhaseABError");
            }
        }

        private Visibility _grpPhaseABVisible;
        public Visibility GrpPhaseABVisible
        {
            get
            {
                return _grpPhaseABVisible;
            }
            set
            {
                _grpPhaseABVisible = value;
                RaisePropertyChanged("GrpPhaseABVisible");
            }
        }
        /// <summary>
        /// Opened only by a flashing pick, or by TickPick of one, and closed by Steady On and row
        /// clicks. RelayNodeTree reads this flag, treating a closed phase group as "no phase
        /// needed".
        /// </summary>
        private bool _grpPhaseABEnabled;
        public bool GrpPhaseABEnabled
        {
            get { return _grpPhaseABEnabled; }
            set
            {
                _grpPhaseABEnabled = value;
                RaisePropertyChanged("GrpPhaseABEnabled");
            }
        }

        private bool _phaseAEnabled = true;
        public bool PhaseAEnabled
        {
            get { return _phaseAEnabled; }
            set
            {
                _phaseAEnabled = value;
                RaisePropertyChanged("PhaseAEnabled");
            }
        }
        private bool _phaseAChecked;
        public bool PhaseAChecked
        {
            get { return _phaseAChecked; }
            set
            {
                _phaseAChecked = value;
                RaisePropertyChanged("PhaseAChecked");
            }
        }
        private Visibility _phaseAVisible;
        public Visibility PhaseAVisible
        {
            get
            {
                return _phaseAVisible;
            }
            set
            {
                _phaseAVisible = value;
                RaisePropertyChanged("PhaseAVisible");
            }
        }

        private bool _phaseBEnabled = true;
        public bool PhaseBEnabled
        {
            get { return _phaseBEnabled; }
            set
            {
                _phaseBEnabled = value;
                RaisePropertyChanged("PhaseBEnabled");
            }
        }
        private bool _phaseBChecked;
        public bool PhaseBChecked
        {
            get { return _phaseBChecked; }
            set
            {
                _phaseBChecked = value;
                RaisePropertyChanged("PhaseBChecked");
            }
        }

        private Visibility _phaseBVisible;
        public Visibility PhaseBVisible
        {
            get
            {
                return _phaseBVisible;
            }
            set
            {
                _phaseBVisible = value;
                RaisePropertyChanged("PhaseBVisible");
            }
        }

        /// <summary>
        /// Raised by CheckRelayComplete for a Relay 10 entry with no off state yet, and cleared by
        /// an off-state pick or ResetUI.
        /// </summary>
        private bool _isOffStateError;
        public bool IsOffStateError
        {
            get { return _isOffStateError; }
            set
            {
                _isOffStateError = value;
                RaisePropertyChanged("IsOffStateError");
            }
        }

        private Visibility _grpOffStateVisible;
        public Visibility GrpOffStateVisible
        {
            get
            {
                return _grpOffStateVisible;
            }
            set
            {
                _grpOffStateVisible = value;
                RaisePropertyChanged("GrpOffStateVisible");
            }
        }
        /// <summary>
        /// Follows the same opening rule as the active level group: a function pick opens it only
        /// for Relay 10.
        /// </summary>
        private bool _grpOffStateEnabled;
        public bool GrpOffStateEnabled
        {
            get { return _grpOffStateEnabled; }
            set
            {
                _grpOffStateEnabled = value;
                RaisePropertyChanged("GrpOffStateEnabled");
            }
        }

        private bool _osOpenOffEnabled = true;
        public bool OSOpenOffEnabled
        {
            get { return _osOpenOffEnabled; }
            set
            {
                _osOpenOffEnabled = value;
                RaisePropertyChanged("OSOpenOffEnabled");
            }
        }
        private bool _osOpenOffChecked;
        public bool OSOpenOffChecked
        {
            get { return _osOpenOffChecked; }
            set
            {
                _osOpenOffChecked = value;
                RaisePropertyChanged("OSOpenOffChecked");
            }
        }

        private Visibility _osOpenOffVisible;
        public Visibility OSOpenOffVisible
        {
            get
            {
                return _osOpenOffVisible;
            }
            set
            {
                _osOpenOffVisible = value;
                RaisePropertyChanged("OSOpenOffVisible");
            }
        }

        private bool _osInverseOffEnabled = true;
        public bool OSInverseOffEnabled
        {
            get { return _osInverseOffEnabled; }
            set
            {
                _osInverseOffEnabled = value;
                RaisePropertyChanged("OSInverseOffEnabled");
            }
        }
        private bool _osInverseOffChecked;
        public bool OSInverseOffChecked
        {
            get { return _osInverseOffChecked; }
            set
            {
                _osInverseOffChecked = value;
                RaisePropertyChanged("OSInverseOffChecked");
            }
        }

        private Visibility _osInverseOffVisible;
        public Visibility OSInverseOffVisible
        {
            get
            {
                return _osInverseOffVisible;
            }
            set
            {
                _osInverseOffVisible = value;
                RaisePropertyChanged("OSInverseOffVisible");
            }
        }

        /// <summary>
        /// Runs ActiveHiLowOptionChanged, the handler for the Relay 10 row; the Active Hi/Low radio
        /// buttons use ActiveHighLowCommand instead. Like every command here, it is built on first
        /// read and reused, and the false argument is MvvmLight's keepTargetAlive.
        /// </summary>
        private RelayCommand<object> _active10HLCommand;
        public RelayCommand<object> Active10HLCommand
        {
            get
            {
                return _active10HLCommand
                    ?? (_active10HLCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        ActiveHiLowOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Runs the Relay 1 to 6 row handler. Its parameter must be the row's ActiveRelayHL item;
        /// any other parameter leaves the option groups unchanged.
        /// </summary>
        private RelayCommand<object> _relayHL_10_AmpOutputCommand;
        public RelayCommand<object> RelayHL_10_AmpOutputCommand
        {
            get
            {
                return _relayHL_10_AmpOutputCommand
                    ?? (_relayHL_10_AmpOutputCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        RelayHL_10_AmpOutputOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Runs the Relay 11 to 14 row handler, which works on RelayH_2_AmpOutputList.
        /// </summary>
        private RelayCommand<object> _relayH_3_AmpOutputCommand;
        public RelayCommand<object> RelayH_3_AmpOutputCommand
        {
            get
            {
                return _relayH_3_AmpOutputCommand
                    ?? (_relayH_3_AmpOutputCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        RelayH_3_AmpOutputOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Its parameter must be the RadioButton itself, because the handler reads the button's
        /// Content and IsChecked.
        /// </summary>
        private RelayCommand<object> _relayFunctionCommand;
        public RelayCommand<object> RelayFunctionCommand
        {
            get
            {
                return _relayFunctionCommand
                    ?? (_relayFunctionCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        RelayFunctionOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Handles the Active Hi and Active Low radio buttons, not the Relay 10 row.
        /// </summary>
        private RelayCommand<object> _activeHighLowCommand;
        public RelayCommand<object> ActiveHighLowCommand
        {
            get
            {
                return _activeHighLowCommand
                    ?? (_activeHighLowCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        ActiveHighLowOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Handles the Phase A and Phase B radio buttons.
        /// </summary>
        private RelayCommand<object> _phaseABCommand;
        public RelayCommand<object> PhaseABCommand
        {
            get
            {
                return _phaseABCommand
                    ?? (_phaseABCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        PhaseABOptionChanged(obj);
                    },
                    false));
            }
        }

        /// <summary>
        /// Handles the Open Off and Inverse Off radio buttons.
        /// </summary>
        private RelayCommand<object> _offStateCommand;
        public RelayCommand<object> OffStateCommand
        {
            get
            {
                return _offStateCommand
                    ?? (_offStateCommand = new RelayCommand<object>(
                    (obj) =>
                    {
                        OffStateOptionChanged(obj);
                    },
                    false));
            }
        }


        /// <summary>
        /// Handles a click on one of the Relay 1 to 6 rows. It first opens the function group and
        /// closes the other three, then finds the row by name. A row whose IsSelected is false
        /// leads to an edit prompt; otherwise a new entry is started for that relay. Exceptions are
        /// logged and swallowed, so any state changed before the failure stays changed.
        /// </summary>
        private void RelayHL_10_AmpOutputOptionChanged(object clickedItem)
        {
            try
            {
                var relay = clickedItem as ActiveRelayHL;
                if (relay != null)
                {
                    string valueText = relay.OptionName;
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = false;
                    GrpPhaseABEnabled = false;
                    GrpOffStateEnabled = false;
                    // Also closes the relay group of RelaySSP3000ViewModelInstance; the Relay 11
                    // to 14 handler does not.
                    ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;
                    // Rows are matched by position, and i plus one is the relay number used to
                    // build the tree node name in the new-entry branch.
                    for (int i = 0; i < 6; i++)
                    {
                        // Runs when the matching row is unselected at the moment the command
                        // executes. The prompt chooses between pointing RelayPos at the relay's
                        // existing node ("Yes") and searching the tree for it ("No").
                        if (valueText.Equals(RelayHL_10_AmpOutputList[i].OptionName) && RelayHL_10_AmpOutputList[i].IsSelected == false)
                        {
                            string message = "Want To Edit Relay Function";
                            string caption = "Edit Relay Function";
                            MessageBoxResult result = System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.YesNo);
                            if (result == System.Windows.MessageBoxResult.Yes)
                            {
                                // On "Yes" the option ticks are cleared, but the progress flags
                                // keep their values.
                                ResetSubOptions();

                                int n = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count;
                                // An empty relay root ends the click here, with RelayPos unchanged
                                // and the row still unselected.
                                if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count < 1)
                                    return;
                                // Takes the first child of the relay root whose Name equals the
                                // row's text and makes it current, setting RelayPos one past its
                                // index. For example, a match at j = 2 gives RelayPos 3, so later
                                // picks edit Children[2]. The row is then marked selected.
                                for (int j = 0; j <= n; j++)
                                {
                                    if (n == 0)
                                        return;
                                    if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j] != null)
                                    {
                                        var data = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j];
                                        if (data.Name == valueText)
                                        {
                                            RelayPos = j + 1;
                                            RelayHL_10_AmpOutputList[i].IsSelected = true;
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // On "No" the ticks are cleared, RelayPos is stepped down by one,
                                // MainViewModel's tree search runs with the row's name, and all
                                // four option groups are closed.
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
                        else if (valueText == RelayHL_10_AmpOutputList[i].OptionName)
                        {
                            // The row is already selected, so a new entry starts: all four
                            // progress flags are cleared and the relay counts as having no picks
                            // yet.
                            relayFlag = phaseFlag = activeFlag = offStateFlag = false;
                            ResetSubOptions();
                            // Session receives the root index and the node name, and both are also
                            // passed to FunctArrayIndex. For i = 2 the name is "Relay 3 Active
                            // High".
                            Session.TreePosition = CBRelay;
                            Session.TreeChildData = "Relay " + (i + 1) + " Active High";
                            MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");

                            // RelayPos is read after FunctArrayIndex as the root's child count, so
                            // the relay edited from now on is the root's last child. With four
                            // children, RelayPos becomes 4 and picks go to Children[3].
                            TreeItems newFunctSelection = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                            RelayPos = newFunctSelection.Children.Count;

                            // Both row lists close here and stay closed until RelayNodeTree finds
                            // the entry complete.
                            ListH_2_AmpOutputEnabled = false;
                            // Relays 1 to 6 are playback relays of DataControl.RelayPid, as Relays
                            // 11 to 14 are, so they are asked only for a function and a phase.
                            RelayHiLowEnable = true;
                            ListHL_10_AmpOutputEnabled = false;
                            // LBHRelayFlag selects the function-and-phase rule in RelayNodeTree
                            // and CheckRelayComplete, and clearing LBHLRelayFlag keeps the Relay
                            // 10 rule from applying.
                            LBHRelayFlag = true;
                            LBHLRelayFlag = false;
                            // With OverLoadBTN set, the lists stay open, the row is left
                            // unselected and LBHRelayFlag is cleared. Because LBHLRelayFlag is
                            // false as well, neither completeness rule in RelayNodeTree or
                            // CheckRelayComplete applies to this entry.
                            if (MainViewModel.Instance.OverLoadBTN)
                            {
                                ListH_2_AmpOutputEnabled = true;
                                ListHL_10_AmpOutputEnabled = true;
                                LBHRelayFlag = false;
                                RelayHL_10_AmpOutputList[i].IsSelected = false;
                            }
                            // The main buttons stay off and the function marker shows until
                            // CheckRelayComplete finds the entry complete.
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsRelayFunctionError = true;
                            // The scan stops at the first name match; the edit branch returns
                            // instead of breaking.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from any tree lookup end up here and are only logged.
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// Handles a click on one of Relay 11 to 14. It follows the same flow as the Relay 1 to 6
        /// handler, and like it sets LBHRelayFlag and RelayHiLowEnable so that only a function (and
        /// a phase when flashing) is required.
        /// </summary>
        private void RelayH_3_AmpOutputOptionChanged(object clickedItem)
        {
            try
            {
                var relay = clickedItem as ActiveRelayHL;
                if (relay != null)
                {
                    string valueText = relay.OptionName;
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = false;
                    GrpPhaseABEnabled = false;
                    GrpOffStateEnabled = false;
                    for (int i = 0; i < 4; i++)
                    {
                        // Turns the list index into the relay number: i = 0 is Relay 11 and i = 3
                        // is Relay 14.
                        int relayNum = i + 11;
                        // Same test as in the Relay 1 to 6 handler: an unselected row leads to the
                        // edit prompt.
                        if (valueText.Equals(RelayH_2_AmpOutputList[i].OptionName) && RelayH_2_AmpOutputList[i].IsSelected == false)
                        {
                            string message = "Want To Edit Relay Function";
                            string caption = "Button Function Overload";
                            MessageBoxResult result = System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.YesNo);
                            if (result == System.Windows.MessageBoxResult.Yes)
                            {
                                ResetSubOptions();

                                // The "Yes" path searches the children the same way, making the
                                // first node named like the row current and setting RelayPos one
                                // past its index.
                                int n = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count;
                                if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count < 1)
                                    return;
                                for (int j = 0; j <= n; j++)
                                {
                                    if (n == 0)
                                        return;
                                    if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j] != null)
                                    {
                                        var data = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j];
                                        if (data.Name == valueText)
                                        {
                                            RelayPos = j + 1;
                                            RelayH_2_AmpOutputList[i].IsSelected = true;
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The "No" path matches the Relay 1 to 6 one, except that it also
                                // raises the function error marker.
                                ResetSubOptions();

                                RelayPos--;
                                MainViewModel.Instance.SearchSet = true;
                                MainViewModel.Instance.FindString = RelayH_2_AmpOutputList[i].OptionName;
                                MainViewModel.Instance.SearchTree();
                                GrpRelayFunctionEnabled = false;
                                GrpActiveHighLowEnabled = false;
                                GrpPhaseABEnabled = false;
                                GrpOffStateEnabled = false;
                                IsRelayFunctionError = true;
                                return;
                            }
                        }
                        else if (valueText == RelayH_2_AmpOutputList[i].OptionName)
                        {
                            // Starts a new entry for the relay named from relayNum, and RelayPos
                            // again becomes the root's child count.
                            relayFlag = phaseFlag = offStateFlag = false;
                            Session.TreePosition = CBRelay;
                            Session.TreeChildData = "Relay " + relayNum + " Active High";
                            MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");

                            TreeItems newFunctSelection = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                            RelayPos = newFunctSelection.Children.Count;

                            LBHLRelayFlag = false;
                            ListH_2_AmpOutputEnabled = false;
                            ListHL_10_AmpOutputEnabled = false;
                            RelayHiLowEnable = true;
                            LBHRelayFlag = true;
                            // With OverLoadBTN set the lists stay open, and the cleared
                            // LBHRelayFlag leaves this entry outside both completeness rules.
                            if (MainViewModel.Instance.OverLoadBTN)
                            {
                                ListH_2_AmpOutputEnabled = true;
                                ListHL_10_AmpOutputEnabled = true;
                                LBHRelayFlag = false;
                                RelayH_2_AmpOutputList[i].IsSelected = false;
                            }
                            // Here the ticks are cleared after the tree call, whereas the Relay 1
                            // to 6 handler clears them before it.
                            ResetSubOptions();
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsRelayFunctionError = true;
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
        /// Handles a click on the Relay 10 row. It follows the same two-branch flow as the Relay 1
        /// to 6 handler, but on the single item of RelayActiveHLList, and it closes the Relay 10
        /// list as well. It sets up the Relay 10 rule: LBHLRelayFlag on and RelayHiLowEnable off,
        /// so a later function pick also opens the active level and off state groups.
        /// </summary>
        private void ActiveHiLowOptionChanged(object clickedItem)
        {
            try
            {
                var relay = clickedItem as ActiveRelayHL;
                if (relay != null)
                {
                    string valueText = relay.OptionName;
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = false;
                    GrpPhaseABEnabled = false;
                    GrpOffStateEnabled = false;
                    ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.GrpRelayEnabled = false;

                    // Index 0 is the only row, and an unselected row leads to the edit prompt.
                    if (valueText.Equals(RelayActiveHLList[0].OptionName) && RelayActiveHLList[0].IsSelected == false)
                    {
                        string message = "Want To Edit Relay Function";
                        string caption = "Button Function Overload";
                        MessageBoxResult result = System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.YesNo);
                        if (result == System.Windows.MessageBoxResult.Yes)
                        {
                            ResetSubOptions();

                            int n = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count;
                            if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children.Count < 1)
                                return;
                            for (int j = 0; j <= n; j++)
                            {
                                if (n == 0)
                                    return;
                                if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j] != null)
                                {
                                    var data = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[j];
                                    if (data.Name == valueText)
                                    {
                                        // Besides making the matched node current, this "Yes" path
                                        // also raises the function error marker.
                                        RelayPos = j + 1;
                                        RelayActiveHLList[0].IsSelected = true;
                                        IsRelayFunctionError = true;
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // "No" searches the tree for the fixed Relay 10 name. Only the
                            // function group needs closing here, because the other three were
                            // closed on entry.
                            ResetSubOptions();

                            RelayPos--;
                            MainViewModel.Instance.SearchSet = true;
                            MainViewModel.Instance.FindString = "Relay 10 Active H/L";
                            MainViewModel.Instance.SearchTree();
                            GrpRelayFunctionEnabled = false;
                            return;
                        }
                    }
                    else if (valueText.Equals(RelayActiveHLList[0].OptionName))
                    {
                        // A new Relay 10 entry clears all four progress flags and the ticks before
                        // the node is added.
                        relayFlag = phaseFlag = activeFlag = offStateFlag = false;
                        ResetSubOptions();
                        Session.TreePosition = CBRelay;
                        Session.TreeChildData = "Relay 10 Active H/L";
                        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, "", -1, "", "");

                        TreeItems newFunctSelection = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                        RelayPos = newFunctSelection.Children.Count;

                        LBHRelayFlag = false;
                        ListHL_10_AmpOutputEnabled = false;
                        ListActiveHL_Enabled = false;
                        // RelayHiLowEnable set to false is what lets the function handlers open
                        // the active level and off state groups for Relay 10.
                        RelayHiLowEnable = false;
                        ListH_2_AmpOutputEnabled = false;
                        LBHLRelayFlag = true;
                        // OverLoadBTN also reopens the Relay 10 list and clears LBHLRelayFlag, so
                        // again neither completeness rule applies.
                        if (MainViewModel.Instance.OverLoadBTN)
                        {
                            ListHL_10_AmpOutputEnabled = true;
                            ListActiveHL_Enabled = true;
                            ListH_2_AmpOutputEnabled = true;
                            LBHLRelayFlag = false;
                            RelayActiveHLList[0].IsSelected = false;
                        }
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                        IsRelayFunctionError = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// Handles a function radio button. The button's Content text picks the case, so the button
        /// texts must match these strings exactly. Convert.ToBoolean turns a null IsChecked into
        /// false, so an indeterminate button changes nothing. Steady On is handled inline because
        /// it also drops the phase, while each flashing rate goes through RelayFunctionOperation.
        /// </summary>
        private void RelayFunctionOptionChanged(object clickedItem)
        {
            try
            {
                RadioButton rdbtn = clickedItem as RadioButton;
                if (rdbtn != null)
                {
                    // Content is converted to text, so a button whose content is not one of the
                    // six names falls through the switch untouched.
                    string valueText = Convert.ToString(rdbtn.Content);
                    switch (valueText)
                    {
                        case "Steady On":
                            if (Convert.ToBoolean(rdbtn.IsChecked))
                            {
                                relayFlag = true;
                                // When RelayHiLowEnable is set (Relays 1-6, 11-14), active high/low
                                // and off state stay disabled; otherwise they become available.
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
                                // Steady On needs no phase, so the phase group is closed and
                                // unticked. With it closed, RelayNodeTree and CheckRelayComplete
                                // stop asking for a phase.
                                GrpPhaseABEnabled = false;
                                PhaseAChecked = false; PhaseBChecked = false;
                                // With no current relay only the group states change; nothing is
                                // written to the tree.
                                if (RelayPos >= 1)
                                {
                                    // Two removal passes are needed because each RelayNodeTree
                                    // call removes at most one child. The first drops the old
                                    // function, and the second, whose one-space phase string
                                    // counts as non-empty, drops the old phase. For example,
                                    // [Flashing (90 FPM), Phase A] becomes [Phase A], then [],
                                    // then [Steady On].
                                    RelayNodeTree("Steady On", "", "", "");
                                    RelayNodeTree("", " ", "", "");
                                    if (Convert.ToBoolean(rdbtn.IsChecked))
                                    {
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = "Steady On" });
                                        // Steady On replaces the relay's function and drops its phase.
                                        KeepOption("Steady On", RelayFunctions.Concat(new[] { "Phase A", "Phase B" }).ToArray());
                                        // phaseFlag is cleared because the phase child has just
                                        // been removed.
                                        RFSteadyOnChecked = true;
                                        phaseFlag = false;
                                        relayState = "Steady On";

                                        CheckRelayComplete();
                                    }
                                }
                            }
                            break;
                        case "Flashing (75 FPM)":
                            RelayFunctionOperation(Convert.ToBoolean(rdbtn.IsChecked), "Flashing (75 FPM)", "Flashing");
                            break;
                        case "Flashing (90 FPM)":
                            RelayFunctionOperation(Convert.ToBoolean(rdbtn.IsChecked), "Flashing (90 FPM)", "Flashing");
                            break;
                        case "Flashing (120 FPM)":
                            RelayFunctionOperation(Convert.ToBoolean(rdbtn.IsChecked), "Flashing (120 FPM)", "Flashing");
                            break;
                        case "Flashing (200 FPM)":
                            RelayFunctionOperation(Convert.ToBoolean(rdbtn.IsChecked), "Flashing (200 FPM)", "Flashing");
                            break;
                        case "Flashing (300 FPM)":
                            RelayFunctionOperation(Convert.ToBoolean(rdbtn.IsChecked), "Flashing (300 FPM)", "Flashing");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Applies a flashing rate; an unchecked call does nothing at all. It marks a function as
        /// picked and opens the phase group, plus the active level and off state groups when
        /// RelayHiLowEnable is false. Unlike Steady On, it removes only the old function child, so
        /// an existing phase stays and phaseFlag keeps its value. For example, [Flashing (75 FPM),
        /// Phase B] becomes [Phase B, Flashing (120 FPM)].
        /// </summary>
        private void RelayFunctionOperation(bool isChecked, string valueText, string relaystate)
        {
            if (isChecked)
            {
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
                // The phase group opens before RelayNodeTree runs, so its completeness test now
                // also requires phaseFlag.
                GrpPhaseABEnabled = true;

                if (RelayPos >= 1)
                {
                    // Only the function kind is removed, and the new rate is appended at the end
                    // of the node's children.
                    RelayNodeTree(valueText, "", "", "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = valueText });
                        // KeepOption receives only the six function names, so a kept phase
                        // survives a change of rate.
                        KeepOption(valueText, RelayFunctions);
                        // relayState stores "Flashing" rather than the rate, because
                        // CheckRelayComplete only distinguishes Steady On from flashing.
                        relayState = relaystate;

                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the button texts "Active Hi" and "Active Low" to the option names "Active High" and
        /// "Active Low" used in the tree and by RelayNodeTree; any other text is ignored.
        /// </summary>
        private void ActiveHighLowOptionChanged(object clickedItem)
        {
            try
            {
                RadioButton rdbtn = clickedItem as RadioButton;
                if (rdbtn != null)
                {
                    string valueText = Convert.ToString(rdbtn.Content);
                    switch (valueText)
                    {
                        case "Active Hi":
                            ActiveHighLowOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Active High");
                            break;
                        case "Active Low":
                            ActiveHighLowOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Active Low");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Records the active level for the current relay. activeFlag is set before RelayNodeTree
        /// so its completeness test counts this pick. The previous Active High/Low child is then
        /// removed, the new one appended and kept, and the group's marker cleared before
        /// CheckRelayComplete re-evaluates.
        /// </summary>
        private void ActiveHighLowOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string activeOptions = null;
                activeFlag = true;
                activeOptions = valueText;
                if (RelayPos >= 1)
                {
                    // Only ActiveStr is non-empty, so only an existing Active High or Active Low
                    // child is removed.
                    RelayNodeTree("", "", activeOptions, "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = activeOptions });
                        KeepOption(activeOptions, "Active High", "Active Low");
                        IsActiveHLError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards Phase A and Phase B clicks with the same text they carry; any other text is
        /// ignored.
        /// </summary>
        private void PhaseABOptionChanged(object clickedItem)
        {
            try
            {
                RadioButton rdbtn = clickedItem as RadioButton;
                if (rdbtn != null)
                {
                    string valueText = Convert.ToString(rdbtn.Content);
                    switch (valueText)
                    {
                        case "Phase A":
                            PhaseABOptionChangedOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Phase A");
                            break;
                        case "Phase B":
                            PhaseABOptionChangedOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Phase B");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
        /// <summary>
        /// Records the phase, in the same order as the active level: flag first, then removal,
        /// append, keep, clear the marker, check. For Relay 3 on Flashing (90 FPM), picking Phase A
        /// lets RelayNodeTree reopen the lists and CheckRelayComplete enable the main buttons.
        /// </summary>
        private void PhaseABOptionChangedOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string phaseOptions = null;
                phaseFlag = true;
                phaseOptions = valueText;
                if (RelayPos >= 1)
                {
                    // Removes only an existing Phase A or Phase B child, so the function stays.
                    RelayNodeTree("", phaseOptions, "", "");
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = phaseOptions });
                        KeepOption(phaseOptions, "Phase A", "Phase B");
                        IsPhaseABError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards Open Off and Inverse Off clicks; any other text is ignored.
        /// </summary>
        private void OffStateOptionChanged(object clickedItem)
        {
            try
            {
                RadioButton rdbtn = clickedItem as RadioButton;
                if (rdbtn != null)
                {
                    string valueText = Convert.ToString(rdbtn.Content);
                    switch (valueText)
                    {
                        case "Open Off":
                            OffStateOptionChangedOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Open Off");
                            break;
                        case "Inverse Off":
                            OffStateOptionChangedOptionOperations(Convert.ToBoolean(rdbtn.IsChecked), "Inverse Off");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Records the off state in the same order as the other option pickers. It completes an
        /// entry only under the Relay 10 rule, the only rule that asks for an off state.
        /// </summary>
        private void OffStateOptionChangedOptionOperations(bool isChecked, string valueText)
        {
            if (isChecked)
            {
                string offStateOptions = null;
                offStateFlag = true;
                offStateOptions = valueText;
                if (RelayPos >= 1)
                {
                    // Removes only an existing Open Off or Inverse Off child.
                    RelayNodeTree("", "", "", offStateOptions);
                    if (isChecked)
                    {
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Add(new TreeItems { Name = offStateOptions });
                        KeepOption(offStateOptions, "Open Off", "Inverse Off");
                        IsOffStateError = false;
                        CheckRelayComplete();
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the option picked for the relay being edited with the input, in place of the
        /// relay's kept pick named in same, and writes the input's record again.
        /// </summary>
        private void KeepOption(string name, params string[] same)
        {
            // The relay is identified by the Name of the current node, so RelayPos must be 1 or
            // more; every caller here checks that before calling.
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
                // tri is the relay root, and row is the first row in any of the three lists whose
                // name matches exactly. Together with parent, row decides which branch runs; a
                // name with no parent that is not a row is treated as an option.
                var tri = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay];
                ActiveRelayHL row = RelayHL_10_AmpOutputList.Concat(RelayActiveHLList).Concat(RelayH_2_AmpOutputList).FirstOrDefault(x => x.OptionName == name);
                if (string.IsNullOrEmpty(parent) && row != null)
                {
                    row.IsSelected = true;
                    // RelayPos becomes one past the index of the first child with this name, so
                    // Children[1] gives 2. With no matching child and no null entry, IndexOf
                    // returns -1 and RelayPos becomes 0, which makes later picks skip the tree.
                    RelayPos = tri.Children.IndexOf(tri.Children.FirstOrDefault(x => x.Name == name)) + 1;
                    // Rows from the Relay 1 to 6 and 11 to 14 lists get the LBH rule and keep the
                    // active level and off state groups closed. The Relay 10 row gets the LBHL
                    // rule; for example, "Relay 10 Active H/L" gives LBHRelayFlag false,
                    // RelayHiLowEnable false and LBHLRelayFlag true.
                    LBHRelayFlag = RelayHiLowEnable = !RelayActiveHLList.Contains(row);
                    LBHLRelayFlag = !LBHRelayFlag;
                    // Flags and ticks are cleared here, so a relay row must be ticked before its
                    // options; ticking it afterwards would wipe them.
                    relayFlag = phaseFlag = activeFlag = offStateFlag = false;
                    ResetSubOptions();
                    // Only the function group opens, as after a row click. There is no prompt, no
                    // tree write, and the lists are left as they are.
                    GrpRelayFunctionEnabled = true;
                    GrpActiveHighLowEnabled = GrpPhaseABEnabled = GrpOffStateEnabled = false;
                    return;
                }
                // Each entry ticks the matching property; for the active level, phase and off
                // state, the chained assignment also sets the progress flag. No tree write,
                // KeepOption or CheckRelayComplete follows, so markers and main buttons are not
                // updated by a tick.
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
                // Names missing from the table, such as a relay name given with a parent, tick
                // nothing.
                if (ticks.ContainsKey(name))
                {
                    ticks[name]();
                }
                // A function name also sets relayFlag and relayState and opens groups as a click
                // would: the active level and off state groups only when RelayHiLowEnable is
                // false, and the phase group only for a flashing rate. For example, "Flashing (200
                // FPM)" gives relayState "Flashing" and an open phase group.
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

        /// <summary>
        /// Returns the tab to its idle state: ticks and markers cleared, option groups closed,
        /// lists and the relay group enabled, and no row selected. RelayPos, the progress flags,
        /// relayState and the LBH flags keep their values until the next row click or TickPick sets
        /// them.
        /// </summary>
        public void ResetUI()
        {
            ResetSubOptions();
            IsRelayFunctionError = IsActiveHLError = IsOffStateError = IsPhaseABError = false;
            GrpRelayFunctionEnabled = GrpActiveHighLowEnabled = GrpPhaseABEnabled = GrpOffStateEnabled = false;
            // All three lists reopen, so any relay can be picked next, even if the last entry was
            // left incomplete.
            GrpRelayEnabled = ListHL_10_AmpOutputEnabled = ListH_2_AmpOutputEnabled = ListActiveHL_Enabled = true;
            foreach (ActiveRelayHL item in RelayHL_10_AmpOutputList)
            {
                item.IsSelected = false;
            }
            foreach (var item in RelayActiveHLList)
            {
                item.IsSelected = false;
            }
            foreach (var item in RelayH_2_AmpOutputList)
            {
                item.IsSelected = false;
            }
        }
        /// <summary>
        /// Unticks all twelve option properties. Flags, group states and the tree are untouched, so
        /// this changes only what is shown.
        /// </summary>
        private void ResetSubOptions()
        {
            RFSteadyOnChecked = RFFlashing_75_Checked = RFFlashing_120_Checked = RFFlashing_200_Checked = RFFlashing_300_Checked = RFFlashing_90_Checked = false;
            AHLHiChecked = AHLLowChecked = false;
            PhaseAChecked = PhaseBChecked = false;
            OSOpenOffChecked = OSInverseOffChecked = false;
        }

        /// <summary>
        /// Runs before each option child is appended and does two things. First it reopens the
        /// relay lists if the current relay now meets its rule. Then it removes one existing child
        /// of the kind being replaced, chosen by whichever argument is non-empty (RelayStr for a
        /// function, then PhaseStr, ActiveStr or OffStr). The argument's text is never compared
        /// with anything; only its emptiness matters.
        /// </summary>
        private void RelayNodeTree(string RelayStr, string PhaseStr, string ActiveStr, string OffStr)
        {
            int i;
            int n;
            // items groups the option names by kind, leaving index 0 null: 1 to 6 are functions, 7
            // and 8 phases, 9 and 10 active levels, 11 and 12 off states. The removal loops scan
            // these index ranges.
            string[] items = new string[13];
            items[1] = "Steady On";
            items[2] = "Flashing (75 FPM)";
            items[3] = "Flashing (90 FPM)";
            items[4] = "Flashing (120 FPM)";
            items[5] = "Flashing (200 FPM)";
            items[6] = "Flashing (300 FPM)";
            items[7] = "Phase A";
            items[8] = "Phase B";
            items[9] = "Active High";
            items[10] = "Active Low";
            items[11] = "Open Off";
            items[12] = "Inverse Off";
            // The flags are read after the caller has set its own flag, so the pick being made
            // counts toward completeness.
            if (RelayPos >= 1)
            {
                // MainViewModel's controller-version flags choose the branch, and with neither set
                // the lists are not reopened here. The SSP3000 branch leaves the Relay 10 list
                // closed, while the SSP2000 branch reopens it too.
                if (MainViewModel.Instance.CtrlHDVerSSP3000Flag)
                {
                    if (relayFlag)
                    {
                        // Relay 10 rule: a function, a phase unless the phase group is closed, an
                        // active level and an off state. For example, Steady On closes the phase
                        // group, so Steady On with Active High and Open Off is enough.
                        if (((phaseFlag) || (!GrpPhaseABEnabled)) && (activeFlag) && (offStateFlag) && LBHLRelayFlag)
                        {
                            ListHL_10_AmpOutputEnabled = true;
                            ListH_2_AmpOutputEnabled = true;
                        }
                    }
                    if (relayFlag)
                    {
                        // Relays 1 to 6 and 11 to 14 need only a function, plus a phase while the
                        // phase group is open.
                        if (((phaseFlag) || (!GrpPhaseABEnabled)) && LBHRelayFlag)
                        {
                            ListHL_10_AmpOutputEnabled = true;
                            ListH_2_AmpOutputEnabled = true;
                        }
                    }
                }
                else if (MainViewModel.Instance.CtrlHDVerSSP2000Flag)
                {
                    // The same two rules apply here, checked in nested form.
                    if (relayFlag)
                    {
                        if ((phaseFlag) || (!GrpPhaseABEnabled))
                        {
                            if ((activeFlag) && (offStateFlag) && LBHLRelayFlag)
                            {
                                ListHL_10_AmpOutputEnabled = true;
                                ListActiveHL_Enabled = true;
                                ListH_2_AmpOutputEnabled = true;
                            }
                        }
                    }
                    if (relayFlag)
                    {
                        if ((phaseFlag) || (!GrpPhaseABEnabled))
                        {
                            if (LBHRelayFlag)
                            {
                                ListHL_10_AmpOutputEnabled = true;
                                ListActiveHL_Enabled = true;
                                ListH_2_AmpOutputEnabled = true;
                            }
                        }
                    }
                }

                // Removal: the first child of the current relay node that belongs to the kind
                // being replaced is removed and the method returns at once. So one call removes at
                // most one child, and the index loop never runs on over the shortened collection.
                var functTree = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1];
                n = functTree.Children.Count;
                //Remove Function
                if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Count >= 1)
                    for (i = 0; i < n; i++)
                    {
                        if (n == 0)
                            return;
                        if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children[i] != null)
                        {
                            var node = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children[i];
                            for (int j = 1; j <= 6; j++)
                            {
                                string strChild = items[j];
                                if (node.Name == strChild)
                                {
                                    if (RelayStr != "")
                                    {
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(node);
                                        return;
                                    }
                                }
                            }

                            for (int j = 7; j <= 8; j++)
                            {
                                if (node.Name == items[j])
                                {
                                    if (PhaseStr != "")
                                    {
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(node);
                                        return;
                                    }
                                }
                            }

                            for (int j = 9; j <= 10; j++)
                            {
                                if (node.Name == items[j])
                                {
                                    if (ActiveStr != "")
                                    {
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(node);
                                        return;
                                    }
                                }
                            }

                            for (int j = 11; j <= 12; j++)
                            {
                                if (node.Name == items[j])
                                {
                                    if (OffStr != "")
                                    {
                                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBRelay].Children[RelayPos - 1].Children.Remove(node);
                                        return;
                                    }
                                }
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// Turns the progress flags into error markers and the enabled state of the main buttons on
        /// SSP3000ViewModelInstance. It acts only when MainViewModel's SSP2000 flag is set, and
        /// only for entries carrying LBHRelayFlag or LBHLRelayFlag. Missing picks raise their
        /// markers here, while the option handlers clear the markers of picks already made before
        /// calling it.
        /// </summary>
        private void CheckRelayComplete()
        {
            if (MainViewModel.Instance.CtrlHDVerSSP2000Flag)
            {
                // Under the LBH rule only the function and phase count; active level and off state
                // are never asked for.
                if (LBHRelayFlag)
                {
                    // For Relays 1-6 and 11-14, Steady On completes the setup at once. relayState is
                    // then cleared, so a later option click will not re-run this branch.
                    if (relayState == "Steady On")
                    {
                        relayState = "";
                        IsRelayFunctionError = false;
                        IsPhaseABError = false;
                        IsActiveHLError = false;
                        IsOffStateError = false;
                        ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                    }
                    else if (relayState == "Flashing")
                    {
                        // For Relays 1-6 and 11-14, a flashing function also needs a phase; without one,
                        // the main buttons stay disabled and the phase group shows an error.
                        if (phaseFlag)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                        }
                        else
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsRelayFunctionError = false;
                            IsPhaseABError = true;
                        }
                    }

                }
                else if (LBHLRelayFlag)
                {
                    // relayState is not cleared on this path, so every later pick for Relay 10
                    // runs the check again.
                    if (relayState == "Steady On")
                    {
                        IsRelayFunctionError = false;
                        // Steady On on an LBHL relay uses no phase, so the phase group shows no
                        // error. The main buttons are enabled only when both active level and off
                        // state are set.
                        IsPhaseABError = false;
                        // For example, after Steady On alone both markers go up and the buttons
                        // stay off. Picking Active High clears its marker in the handler, and here
                        // only the off-state marker is raised again; Open Off then enables the
                        // buttons. When just one pick is missing, the buttons are not changed
                        // here.
                        if (offStateFlag && activeFlag)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                        }
                        else if (!activeFlag && !offStateFlag)
                        {
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                            IsOffStateError = true;
                            IsActiveHLError = true;
                        }
                        else if (!offStateFlag)
                        {
                            IsOffStateError = true;
                        }
                        else if (!activeFlag)
                        {
                            IsActiveHLError = true;
                        }
                    }
                    else if (relayState == "Flashing")
                    {
                        // The function marker clears as soon as a flashing rate is in place.
                        IsRelayFunctionError = false;
                        // In the flashing branch, each error flag is set to true when its choice
                        // is missing. The main buttons are enabled only when all three choices are
                        // set.
                        if (!activeFlag)
                        { IsActiveHLError = true; }
                        if (!phaseFlag)
                        { IsPhaseABError = true; }
                        if (!offStateFlag)
                        { IsOffStateError = true; }
                        // For example, Flashing (90 FPM) with Phase A and Active Low but no off
                        // state leaves only IsOffStateError raised and the buttons off.
                        if (offStateFlag && activeFlag && phaseFlag)
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = true;
                        else
                            ViewModelLocator.Instance.SSP3000ViewModelInstance.GrpMainButtonsEnabled = false;
                    }
                }
            }
        }
    }
}
