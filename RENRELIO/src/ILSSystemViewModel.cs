/*
 * Drives the screen that builds the ILS branch of a configuration tree from three sections: a
 * front section in either Front ILS or Front SIFZ mode, a rear lower section and a rear upper
 * section. Checkbox commands and drop-down index setters turn each click into a tree change.
 * Adding goes through MainViewModel.Instance.FunctArrayIndex with the parent and child names
 * staged in ILSParent and Session. Removing arms SearchSet, sets FindString and calls SearchTree.
 * OverLoadBTN is read after every add; when it is set, the click is undone in the bound checked
 * flag or the tracking flag. CheckBoxEnable holds the shared resets and SIFZ locks, ResetUI
 * returns the screen to its start state, and TickPick restores ticks and picks for an opened input
 * without calling FunctArrayIndex.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;

namespace RENRELIO
{
    /// <summary>
    /// Every bound property raises RaisePropertyChanged with a string literal of its own name, so a
    /// renamed property needs its literal renamed too, or the view stops updating. No setter
    /// compares the old and new values. Assigning the same value still notifies and, for the index
    /// properties, still runs their tree handlers.
    /// </summary>
    public class ILSSystemViewModel : ExtendedViewModelBase
    {
        #region Fields

        private string _grp_SFI_FrontText;
        /// <summary>
        /// Starts true. The front mode commands set it true on a tick and false on an untick,
        /// TickPick sets it true for a front parent, and ResetUI sets it false.
        /// </summary>
        private bool _grp_SFI_FrontEnabled = true;
        /// <summary>
        /// Unlike most Enabled fields here it has no initializer, so it starts false. The SIFZ
        /// command sets it true when SIFZ is unticked, and ResetUI sets it true.
        /// </summary>
        private bool _sFI_FrontILSEnabled;
        private bool _sFI_FrontILSChecked;
        /// <summary>
        /// Also starts false. It is set true by the untick branch of the Front ILS command and by
        /// ResetUI.
        /// </summary>
        private bool _sFI_FrontSIFZEnabled;
        private bool _sFI_FrontSIFZChecked;
        private Visibility _sFI_Cmb_ILSFrontPatterVisible;

        /// <summary>
        /// Entry 0 is "None", so entry N reads "ILS Front Pattern N". The change handlers build the
        /// tree name from the index alone and rely on this order.
        /// </summary>
        private ObservableCollection<string> _sFI_FrontPatterList = new ObservableCollection<string>
        {
            "None",
            "ILS Front Pattern 1",
            "ILS Front Pattern 2",
            "ILS Front Pattern 3",
            "ILS Front Pattern 4",
            "ILS Front Pattern 5",
            "ILS Front Pattern 6",
            "ILS Front Pattern 7",
            "ILS Front Pattern 8",
            "ILS Front Pattern 9",
            "ILS Front Pattern 10",
            "ILS Front Pattern 11",
            "ILS Front Pattern 12",
            "ILS Front Pattern 13",
            "ILS Front Pattern 14",
            "ILS Front Pattern 15",
            "ILS Front Pattern 16",
            "ILS Front Pattern 17",
            "ILS Front Pattern 18",
            "ILS Front Pattern 19",
            "ILS Front Pattern 20",
            "ILS Front Pattern 21",
            "ILS Front Pattern 22",
            "ILS Front Pattern 23",
            "ILS Front Pattern 24",
            "ILS Front Pattern 25",
            "ILS Front Pattern 26",
            "ILS Front Pattern 27",
            "ILS Front Pattern 28"
        };

        /// <summary>
        /// Backing index of the front pattern drop-down. TickPick writes it directly, so no
        /// add/remove cycle runs. Every other write in this class goes through the property.
        /// </summary>
        private int _sFI_ILSFrontPatterSelectedIndex;

        private Visibility _sFI_Cmb_ILSFrontIntersectionPatterVisible;

        /// <summary>
        /// Same layout as the front pattern list: entry 0 is "None" and entry N reads "ILS Front
        /// Intersection N", which is how the intersection handler rebuilds the name from the index.
        /// With 31 entries, the indexes run from 0 to 30.
        /// </summary>
        private ObservableCollection<string> _sFI_FrontPatterIntersectionList = new ObservableCollection<string>
        {
            "None",
            "ILS Front Intersection 1",
            "ILS Front Intersection 2",
            "ILS Front Intersection 3",
            "ILS Front Intersection 4",
            "ILS Front Intersection 5",
            "ILS Front Intersection 6",
            "ILS Front Intersection 7",
            "ILS Front Intersection 8",
            "ILS Front Intersection 9",
            "ILS Front Intersection 10",
            "ILS Front Intersection 11",
            "ILS Front Intersection 12",
            "ILS Front Intersection 13",
            "ILS Front Intersection 14",
            "ILS Front Intersection 15",
            "ILS Front Intersection 16",
            "ILS Front Intersection 17",
            "ILS Front Intersection 18",
            "ILS Front Intersection 19",
            "ILS Front Intersection 20",
            "ILS Front Intersection 21",
            "ILS Front Intersection 22",
            "ILS Front Intersection 23",
            "ILS Front Intersection 24",
            "ILS Front Intersection 25",
            "ILS Front Intersection 26",
            "ILS Front Intersection 27",
            "ILS Front Intersection 28",
            "ILS Front Intersection 29",
            "ILS Front Intersection 30"
        };

        /// <summary>
        /// Backing index of the front intersection drop-down. As with the pattern index, only
        /// TickPick writes it outside the property.
        /// </summary>
        private int _sFI_ILSFrontPatterIntersectionSelectedIndex;
        /// <summary>
        /// Each front option has an Enabled flag that starts true and a Checked flag that starts
        /// false. The Enabled flags are what a SIFZ lock in CheckBoxEnable turns off and what "SIFZ
        /// drop down" turns back on. The Checked flags receive the results of the option handlers,
        /// so an add that sets OverLoadBTN shows up as an unticked box.
        /// </summary>
        private bool _sFI_DimmingEnabled = true;
        private bool _sFI_DimmingChecked;
        private bool _sFI_FlashTakedownEnabled = true;
        private bool _sFI_FlashTakedownChecked;
        private bool _sFI_FrontLCEnabled = true;
        private bool _sFI_FrontLCChecked;
        private bool _sFI_WhiteLCEnabled = true;
        private bool _sFI_WhiteLCChecked;
        private bool _sFI_SceneLightEnabled = true;
        private bool _sFI_SceneLightChecked;
        private bool _sFI_SceneLeftEnabled = true;
        private bool _sFI_SceneLeftChecked;
        private bool _sFI_SceneRightEnabled = true;
        private bool _sFI_SceneRightChecked;

        /// <summary>
        /// Together with the three scene options, takedown, steady burn and cruise light are the
        /// six front options that get a drop-down in SIFZ mode.
        /// </summary>
        private bool _sFI_TakedownEnabled = true;
        private bool _sFI_TakedownChecked;
        private bool _sFI_SteadyBurnEnabled = true;
        private bool _sFI_SteadyBurnChecked;
        private bool _sFI_CruiseLightEnabled = true;
        private bool _sFI_CruiseLightChecked;
        /// <summary>
        /// The six SIFZ drop-down visibilities start at the default Visibility value, which is
        /// Visible. ResetUI and the "Front SIFZ" case of CheckBoxEnable set them to Hidden.
        /// SFIOptionChanged shows one again when its option is ticked in SIFZ mode, and the lock
        /// cases hide the other five.
        /// </summary>
        private Visibility _sFI_Cmb_SceneLightVisible;
        private Visibility _sFI_Cmb_SceneLeftVisible;
        private Visibility _sFI_Cmb_SceneRightVisible;
        private Visibility _sFI_Cmb_TakedownVisible;
        private Visibility _sFI_Cmb_SteadyBurnVisible;
        private Visibility _sFI_Cmb_CruiseLightVisible;
        /// <summary>
        /// Entry 0 must be the "OFF" placeholder. ClearcbILS and SFISelectedIndexChanged skip the
        /// first entry, and the remaining names are the tree entries.
        /// </summary>
        private ObservableCollection<string> _sFI_SceneLightList = new ObservableCollection<string>
        {
            "OFF",
            "Scene Light 1",
            "Scene Light 2",
            "Scene Light 3"
        };

        /// <summary>
        /// The scene left and scene right lists follow the scene light list: "OFF" first, then
        /// three names that become tree entries when picked in SIFZ mode.
        /// </summary>
        private ObservableCollection<string> _sFI_SceneLeftList = new ObservableCollection<string>
        {
            "OFF",
            "Scene Left 1",
            "Scene Left 2",
            "Scene Left 3"
        };

        private ObservableCollection<string> _sFI_SceneRightList = new ObservableCollection<string>
        {
            "OFF",
            "Scene Right 1",
            "Scene Right 2",
            "Scene Right 3"
        };

        /// <summary>
        /// SFISelectedIndexChanged adds list[selectedIndex] exactly as written, so the text of each
        /// entry here is the tree entry name the removal search has to match.
        /// </summary>
        private ObservableCollection<string> _sFI_TakedownList = new ObservableCollection<string>
        {
            "OFF",
            "Takedown 1",
            "Takedown 2",
            "Takedown 3"
        };

        /// <summary>
        /// Steady burn offers two picks after "OFF", so its drop-down indexes run from 0 to 2.
        /// </summary>
        private ObservableCollection<string> _sFI_SteadyBurnList = new ObservableCollection<string>
        {
            "OFF",
            "SteadyBurn 1",
            "SteadyBurn 2"
        };

        /// <summary>
        /// Cruise light offers four picks after "OFF", the most of any SIFZ list. Clearing it
        /// searches for all four names.
        /// </summary>
        private ObservableCollection<string> _sFI_CruiseLightList = new ObservableCollection<string>
        {
            "OFF",
            "Cruise Light 1",
            "Cruise Light 2",
            "Cruise Light 3",
            "Cruise Light 4"
        };

        /// <summary>
        /// Backing indexes of the six SIFZ drop-downs. The setters pass them to
        /// SFISelectedIndexChanged. TickPick writes them directly, so no tree change happens.
        /// </summary>
        private int _sFI_SceneLightSelectedIndex;
        private int _sFI_SceneLeftSelectedIndex;
        private int _sFI_SceneRightSelectedIndex;
        private int _sFI_TakedownSelectedIndex;
        private int _sFI_SteadyBurnSelectedIndex;
        private int _sFI_CruiseLightSelectedIndex;

        /// <summary>
        /// Rear lower section state. Its box starts enabled and unticked, and ticking it is handled
        /// by SRI_RearLowerILSCommand.
        /// </summary>
        private bool _sRI_RearLowerILSEnabled = true;
        private bool _sRI_RearLowerILSChecked;
        /// <summary>
        /// Starts true. The rear lower command sets it to match the section tick, TickPick sets it
        /// true for a rear lower parent, and ResetUI sets it false.
        /// </summary>
        private bool _grp_SRI_RearLowerILSEnabled = true;
        private Visibility _sRI_Cmb_RLPatternTextVisible;
        private Visibility _sRI_Cmb_RLIPTextVisible;
        private Visibility _sRI_Cmb_ILSRLPatternVisible;

        /// <summary>
        /// Rear lower pattern list: "None" plus patterns 1 to 30, for 31 entries. The handler
        /// builds "ILS Rear Lower Pattern N" from the index, so the entries must stay in numeric
        /// order with "None" first.
        /// </summary>
        private ObservableCollection<string> _sRI_RLPatternList = new ObservableCollection<string>
        {
            "None",
            "ILS Rear Lower Pattern 1",
            "ILS Rear Lower Pattern 2",
            "ILS Rear Lower Pattern 3",
            "ILS Rear Lower Pattern 4",
            "ILS Rear Lower Pattern 5",
            "ILS Rear Lower Pattern 6",
            "ILS Rear Lower Pattern 7",
            "ILS Rear Lower Pattern 8",
            "ILS Rear Lower Pattern 9",
            "ILS Rear Lower Pattern 10",
            "ILS Rear Lower Pattern 11",
            "ILS Rear Lower Pattern 12",
            "ILS Rear Lower Pattern 13",
            "ILS Rear Lower Pattern 14",
            "ILS Rear Lower Pattern 15",
            "ILS Rear Lower Pattern 16",
            "ILS Rear Lower Pattern 17",
            "ILS Rear Lower Pattern 18",
            "ILS Rear Lower Pattern 19",
            "ILS Rear Lower Pattern 20",
            "ILS Rear Lower Pattern 21",
            "ILS Rear Lower Pattern 22",
            "ILS Rear Lower Pattern 23",
            "ILS Rear Lower Pattern 24",
            "ILS Rear Lower Pattern 25",
            "ILS Rear Lower Pattern 26",
            "ILS Rear Lower Pattern 27",
            "ILS Rear Lower Pattern 28",
            "ILS Rear Lower Pattern 29",
            "ILS Rear Lower Pattern 30"
        };

        /// <summary>
        /// Backing index of the rear lower pattern drop-down. TickPick is its only direct writer
        /// besides the property.
        /// </summary>
        private int _sRI_ILSRLPatternSelectedIndex;

        private Visibility _sRI_Cmb_ILSRLIPatternVisible;

        /// <summary>
        /// Rear lower intersection list: "None" plus intersections 1 to 28, read by index in the
        /// same way as the pattern list.
        /// </summary>
        private ObservableCollection<string> _sRI_RLIPatternList = new ObservableCollection<string>
        {
            "None",
            "ILS Rear Lower Intersection 1",
            "ILS Rear Lower Intersection 2",
            "ILS Rear Lower Intersection 3",
            "ILS Rear Lower Intersection 4",
            "ILS Rear Lower Intersection 5",
            "ILS Rear Lower Intersection 6",
            "ILS Rear Lower Intersection 7",
            "ILS Rear Lower Intersection 8",
            "ILS Rear Lower Intersection 9",
            "ILS Rear Lower Intersection 10",
            "ILS Rear Lower Intersection 11",
            "ILS Rear Lower Intersection 12",
            "ILS Rear Lower Intersection 13",
            "ILS Rear Lower Intersection 14",
            "ILS Rear Lower Intersection 15",
            "ILS Rear Lower Intersection 16",
            "ILS Rear Lower Intersection 17",
            "ILS Rear Lower Intersection 18",
            "ILS Rear Lower Intersection 19",
            "ILS Rear Lower Intersection 20",
            "ILS Rear Lower Intersection 21",
            "ILS Rear Lower Intersection 22",
            "ILS Rear Lower Intersection 23",
            "ILS Rear Lower Intersection 24",
            "ILS Rear Lower Intersection 25",
            "ILS Rear Lower Intersection 26",
            "ILS Rear Lower Intersection 27",
            "ILS Rear Lower Intersection 28"
        };

        /// <summary>
        /// Backing index of the rear lower intersection drop-down. The option pairs after it have
        /// Enabled flags that no code in this class turns off; only the front options take part in
        /// the SIFZ lock.
        /// </summary>
        private int _sRI_ILSRLIPatternSelectedIndex;
        private bool _sRI_RLDimmingEnabled = true;
        private bool _sRI_RLDimmingChecked;
        private bool _sRI_RLRearLCEnabled = true;
        private bool _sRI_RLRearLCChecked;
        private bool _sRI_RLWorkLightEnabled = true;
        private bool _sRI_RLWorkLightChecked;
        private bool _sRI_RLCruiseLightEnabled = true;
        private bool _sRI_RLCruiseLightChecked;

        /// <summary>
        /// The rear upper section mirrors rear lower field for field, with its own lists, indexes
        /// and flags.
        /// </summary>
        private bool _sRU_RearUpperILSEnabled = true;
        private bool _sRU_RearUpperILSChecked;
        private bool _grp_SRU_RearUpperILSEnabled = true;
        private Visibility _sRU_Cmb_RUPatternTextVisible;
        private Visibility _sRU_Cmb_RUIPTextVisible;
        private Visibility _sRU_Cmb_ILSRUPatternVisible;

        /// <summary>
        /// Rear upper pattern list: "None" plus patterns 1 to 30, read as "ILS Rear Upper Pattern
        /// N" by index.
        /// </summary>
        private ObservableCollection<string> _sRU_RUPatternList = new ObservableCollection<string>
        {
            "None",
            "ILS Rear Upper Pattern 1",
            "ILS Rear Upper Pattern 2",
            "ILS Rear Upper Pattern 3",
            "ILS Rear Upper Pattern 4",
            "ILS Rear Upper Pattern 5",
            "ILS Rear Upper Pattern 6",
            "ILS Rear Upper Pattern 7",
            "ILS Rear Upper Pattern 8",
            "ILS Rear Upper Pattern 9",
            "ILS Rear Upper Pattern 10",
            "ILS Rear Upper Pattern 11",
            "ILS Rear Upper Pattern 12",
            "ILS Rear Upper Pattern 13",
            "ILS Rear Upper Pattern 14",
            "ILS Rear Upper Pattern 15",
            "ILS Rear Upper Pattern 16",
            "ILS Rear Upper Pattern 17",
            "ILS Rear Upper Pattern 18",
            "ILS Rear Upper Pattern 19",
            "ILS Rear Upper Pattern 20",
            "ILS Rear Upper Pattern 21",
            "ILS Rear Upper Pattern 22",
            "ILS Rear Upper Pattern 23",
            "ILS Rear Upper Pattern 24",
            "ILS Rear Upper Pattern 25",
            "ILS Rear Upper Pattern 26",
            "ILS Rear Upper Pattern 27",
            "ILS Rear Upper Pattern 28",
            "ILS Rear Upper Pattern 29",
            "ILS Rear Upper Pattern 30"
        };

        /// <summary>
        /// Backing index of the rear upper pattern drop-down. Apart from the property, only
        /// TickPick writes it.
        /// </summary>
        private int _sRU_ILSRUPatternSelectedIndex;
        private Visibility _sRU_Cmb_ILSRUIPatternVisible;

        /// <summary>
        /// Rear upper intersection list: "None" plus intersections 1 to 28.
        /// </summary>
        private ObservableCollection<string> _sRU_RUIPatternList = new ObservableCollection<string>
        {
            "None",
            "ILS Rear Upper Intersection 1",
            "ILS Rear Upper Intersection 2",
            "ILS Rear Upper Intersection 3",
            "ILS Rear Upper Intersection 4",
            "ILS Rear Upper Intersection 5",
            "ILS Rear Upper Intersection 6",
            "ILS Rear Upper Intersection 7",
            "ILS Rear Upper Intersection 8",
            "ILS Rear Upper Intersection 9",
            "ILS Rear Upper Intersection 10",
            "ILS Rear Upper Intersection 11",
            "ILS Rear Upper Intersection 12",
            "ILS Rear Upper Intersection 13",
            "ILS Rear Upper Intersection 14",
            "ILS Rear Upper Intersection 15",
            "ILS Rear Upper Intersection 16",
            "ILS Rear Upper Intersection 17",
            "ILS Rear Upper Intersection 18",
            "ILS Rear Upper Intersection 19",
            "ILS Rear Upper Intersection 20",
            "ILS Rear Upper Intersection 21",
            "ILS Rear Upper Intersection 22",
            "ILS Rear Upper Intersection 23",
            "ILS Rear Upper Intersection 24",
            "ILS Rear Upper Intersection 25",
            "ILS Rear Upper Intersection 26",
            "ILS Rear Upper Intersection 27",
            "ILS Rear Upper Intersection 28"
        };

        /// <summary>
        /// Backing index of the rear upper intersection drop-down. It follows the same rules as the
        /// other pattern indexes.
        /// </summary>
        private int _sRU_ILSRUIPatternSelectedIndex;
        private bool _sRU_RUDimmingEnabled = true;
        private bool _sRU_RUDimmingChecked;
        private bool _sRU_RURearLCEnabled = true;
        private bool _sRU_RURearLCChecked;
        private bool _sRU_RUWorkLightEnabled = true;
        private bool _sRU_RUWorkLightChecked;
        private bool _sRU_RUCruiseLightEnabled = true;
        private bool _sRU_RUCruiseLightChecked;

        /// <summary>
        /// Index of the ILS node in the config tree's top-level items. Every add in this class goes
        /// under TreeItemsList at this index, and it is also written into Session.TreePosition.
        /// </summary>
        public int CBILS_System = (int)Enums.TabTypes.ILSSystem;

        /// <summary>
        /// Command backing fields. Each is created the first time its property is read and is
        /// reused after that.
        /// </summary>
        private RelayCommand<object> _sFI_FrontILSCommand;

        private RelayCommand<object> _sFI_FrontSIFZCommand;

        private RelayCommand<object> _sFIOptionChangedCommand;

        private RelayCommand<object> _sRI_RearLowerILSCommand;

        private RelayCommand<object> _sRI_RLOptionChangedCommand;

        private RelayCommand<object> _sRU_RearUpperILSCommand;

        private RelayCommand<object> _sRU_RUOptionChangedCommand;

        /// <summary>
        /// The previous and current pattern indexes per section. They let the last added entry be
        /// found by name and removed before a new pick is added.
        /// </summary>
        public int ilsfPrePosition;

        /// <summary>
        /// ilsRLPrePosition and ilsRUPrePosition are written by both the pattern handler and the
        /// intersection handler of their section. Each holds whichever position that handler is
        /// about to search for, so its value only matters inside a single handler call.
        /// </summary>
        public int ilsRLPrePosition;
        public int ilsRUPrePosition;
        /// <summary>
        /// These hold the index of the last pattern handed to FunctArrayIndex, set even when that
        /// add raises OverLoadBTN. The matching flag decides whether that name is ever searched
        /// for.
        /// </summary>
        public int ilsfPosition;
        public int ilsRLPosition;
        public int ilsRUPosition;
        /// <summary>
        /// The values set in this class are "Front ILS", "Front SIFZ" and the empty string. Only
        /// the exact text "Front SIFZ" turns on SIFZ handling in the front option paths.
        /// </summary>
        public string ILSType;
        /// <summary>
        /// Parent name staged for the next FunctArrayIndex call. Each add path sets it just before
        /// its call, because other paths leave it pointing at their own section.
        /// </summary>
        public string ILSParent;
        /// <summary>
        /// True only while a pattern entry added by this section is in the tree and was accepted
        /// without overload.
        /// </summary>
        public bool ilsFFlag = false;
        /// <summary>
        /// ilsRLFlag and ilsRUFlag play the same role for the rear pattern drop-downs.
        /// </summary>
        public bool ilsRLFlag = false;
        public bool ilsRUFlag = false;
        /// <summary>
        /// Positions of the last intersection picks handed to FunctArrayIndex, one for each
        /// section.
        /// </summary>
        private int ilsfIPosition;
        private int ilsRLIPosition;
        private int ilsRUIPosition;
        /// <summary>
        /// Tracking flags for the intersection drop-downs. TickPick sets them true so that a
        /// restored pick is searched out on the next change.
        /// </summary>
        private bool ilsFIFlag = false;
        private bool ilsRLIFlag = false;
        private bool ilsRUIFlag = false;

        #endregion Fields

        #region Properties

        public string Grp_SFI_FrontText
        {
            get { return _grp_SFI_FrontText; }
            set
            {
                _grp_SFI_FrontText = value;
                RaisePropertyChanged("Grp_SFI_FrontText");
            }
        }

        /// <summary>
        /// Bound enable state of the front options group, tied by the front commands to whether the
        /// mode box just clicked is ticked.
        /// </summary>
        public bool Grp_SFI_FrontEnabled
        {
            get { return _grp_SFI_FrontEnabled; }
            set
            {
                _grp_SFI_FrontEnabled = value;
                RaisePropertyChanged("Grp_SFI_FrontEnabled");
            }
        }

        public bool SFI_FrontILSEnabled
        {
            get { return _sFI_FrontILSEnabled; }
            set
            {
                _sFI_FrontILSEnabled = value;
                RaisePropertyChanged("SFI_FrontILSEnabled");
            }
        }

        /// <summary>
        /// A plain flag. Setting it from code, as SFI_FrontSIFZCommand and TickPick do, only
        /// updates the box: it does not run SFI_FrontILSCommand and adds no node.
        /// </summary>
        public bool SFI_FrontILSChecked
        {
            get { return _sFI_FrontILSChecked; }
            set
            {
                _sFI_FrontILSChecked = value;
                RaisePropertyChanged("SFI_FrontILSChecked");
            }
        }

        public bool SFI_FrontSIFZEnabled
        {
            get { return _sFI_FrontSIFZEnabled; }
            set
            {
                _sFI_FrontSIFZEnabled = value;
                RaisePropertyChanged("SFI_FrontSIFZEnabled");
            }
        }

        /// <summary>
        /// Like the Front ILS flag, assigning this runs no command and changes no tree entries.
        /// </summary>
        public bool SFI_FrontSIFZChecked
        {
            get { return _sFI_FrontSIFZChecked; }
            set
            {
                _sFI_FrontSIFZChecked = value;
                RaisePropertyChanged("SFI_FrontSIFZChecked");
            }
        }

        public Visibility SFI_Cmb_ILSFrontPatterVisible
        {
            get { return _sFI_Cmb_ILSFrontPatterVisible; }
            set
            {
                _sFI_Cmb_ILSFrontPatterVisible = value;
                RaisePropertyChanged("SFI_Cmb_ILSFrontPatterVisible");
            }
        }

        /// <summary>
        /// SFI_ILSPatterSelectedIndexChanges builds names from the index alone and never reads this
        /// list. A replacement list therefore has to keep "None" at 0 and pattern N at index N.
        /// TickPick does read it, through IndexOf.
        /// </summary>
        public ObservableCollection<string> SFI_FrontPatterList
        {
            get { return _sFI_FrontPatterList; }
            set
            {
                _sFI_FrontPatterList = value;
                RaisePropertyChanged("SFI_FrontPatterList");
            }
        }

        public int SFI_ILSFrontPatterSelectedIndex
        {
            get { return _sFI_ILSFrontPatterSelectedIndex; }
            set
            {
                // The value is stored before the handler runs, because
                // SFI_ILSPatterSelectedIndexChanges reads the property back to decide what to add.
                _sFI_ILSFrontPatterSelectedIndex = value;
                RaisePropertyChanged("SFI_ILSFrontPatterSelectedIndex");
                // Every assignment runs the add/remove cycle, including the reset to 0 made by
                // CheckBoxEnable. That reset is what removes a stale pattern entry.
                SFI_ILSPatterSelectedIndexChanges();
            }
        }

        public Visibility SFI_Cmb_ILSFrontIntersectionPatterVisible
        {
            get { return _sFI_Cmb_ILSFrontIntersectionPatterVisible; }
            set
            {
                _sFI_Cmb_ILSFrontIntersectionPatterVisible = value;
                RaisePropertyChanged("SFI_Cmb_ILSFrontIntersectionPatterVisible");
            }
        }

        public ObservableCollection<string> SFI_FrontPatterIntersectionList
        {
            get { return _sFI_FrontPatterIntersectionList; }
            set
            {
                _sFI_FrontPatterIntersectionList = value;
                RaisePropertyChanged("SFI_FrontPatterIntersectionList");
            }
        }

        public int SFI_ILSFrontPatterIntersectionSelectedIndex
        {
            get { return _sFI_ILSFrontPatterIntersectionSelectedIndex; }
            set
            {
                // Stored before the handler, which reads it back. As with the pattern setter, the
                // reset to 0 from CheckBoxEnable searches out the tracked intersection entry.
                _sFI_ILSFrontPatterIntersectionSelectedIndex = value;
                RaisePropertyChanged("SFI_ILSFrontPatterIntersectionSelectedIndex");
                SFI_ILSIntersectionPatterSelectedIndexChanges();
            }
        }

        public bool SFI_DimmingEnabled
        {
            get { return _sFI_DimmingEnabled; }
            set
            {
                _sFI_DimmingEnabled = value;
                RaisePropertyChanged("SFI_DimmingEnabled");
            }
        }

        /// <summary>
        /// Dimming and the other option Checked properties are plain flags. The tree work happens
        /// in SFIOptionChanged, which writes its result back here.
        /// </summary>
        public bool SFI_DimmingChecked
        {
            get { return _sFI_DimmingChecked; }
            set
            {
                _sFI_DimmingChecked = value;
                RaisePropertyChanged("SFI_DimmingChecked");
            }
        }

        public bool SFI_FlashTakedownEnabled
        {
            get { return _sFI_FlashTakedownEnabled; }
            set
            {
                _sFI_FlashTakedownEnabled = value;
                RaisePropertyChanged("SFI_FlashTakedownEnabled");
            }
        }

        public bool SFI_FlashTakedownChecked
        {
            get { return _sFI_FlashTakedownChecked; }
            set
            {
                _sFI_FlashTakedownChecked = value;
                RaisePropertyChanged("SFI_FlashTakedownChecked");
            }
        }

        public bool SFI_FrontLCEnabled
        {
            get { return _sFI_FrontLCEnabled; }
            set
            {
                _sFI_FrontLCEnabled = value;
                RaisePropertyChanged("SFI_FrontLCEnabled");
            }
        }

        public bool SFI_FrontLCChecked
        {
            get { return _sFI_FrontLCChecked; }
            set
            {
                _sFI_FrontLCChecked = value;
                RaisePropertyChanged("SFI_FrontLCChecked");
            }
        }

        public bool SFI_WhiteLCEnabled
        {
            get { return _sFI_WhiteLCEnabled; }
            set
            {
                _sFI_WhiteLCEnabled = value;
                RaisePropertyChanged("SFI_WhiteLCEnabled");
            }
        }

        public bool SFI_WhiteLCChecked
        {
            get { return _sFI_WhiteLCChecked; }
            set
            {
                _sFI_WhiteLCChecked = value;
                RaisePropertyChanged("SFI_WhiteLCChecked");
            }
        }

        public bool SFI_SceneLightEnabled
        {
            get { return _sFI_SceneLightEnabled; }
            set
            {
                _sFI_SceneLightEnabled = value;
                RaisePropertyChanged("SFI_SceneLightEnabled");
            }
        }

        public bool SFI_SceneLightChecked
        {
            get { return _sFI_SceneLightChecked; }
            set
            {
                _sFI_SceneLightChecked = value;
                RaisePropertyChanged("SFI_SceneLightChecked");
            }
        }

        public bool SFI_SceneLeftEnabled
        {
            get { return _sFI_SceneLeftEnabled; }
            set
            {
                _sFI_SceneLeftEnabled = value;
                RaisePropertyChanged("SFI_SceneLeftEnabled");
            }
        }

        public bool SFI_SceneLeftChecked
        {
            get { return _sFI_SceneLeftChecked; }
            set
            {
                _sFI_SceneLeftChecked = value;
                RaisePropertyChanged("SFI_SceneLeftChecked");
            }
        }

        public bool SFI_SceneRightEnabled
        {
            get { return _sFI_SceneRightEnabled; }
            set
            {
                _sFI_SceneRightEnabled = value;
                RaisePropertyChanged("SFI_SceneRightEnabled");
            }
        }

        public bool SFI_SceneRightChecked
        {
            get { return _sFI_SceneRightChecked; }
            set
            {
                _sFI_SceneRightChecked = value;
                RaisePropertyChanged("SFI_SceneRightChecked");
            }
        }

        public bool SFI_TakedownEnabled
        {
            get { return _sFI_TakedownEnabled; }
            set
            {
                _sFI_TakedownEnabled = value;
                RaisePropertyChanged("SFI_TakedownEnabled");
            }
        }

        public bool SFI_TakedownChecked
        {
            get { return _sFI_TakedownChecked; }
            set
            {
                _sFI_TakedownChecked = value;
                RaisePropertyChanged("SFI_TakedownChecked");
            }
        }

        public bool SFI_SteadyBurnEnabled
        {
            get { return _sFI_SteadyBurnEnabled; }
            set
            {
                _sFI_SteadyBurnEnabled = value;
                RaisePropertyChanged("SFI_SteadyBurnEnabled");
            }
        }

        public bool SFI_SteadyBurnChecked
        {
            get { return _sFI_SteadyBurnChecked; }
            set
            {
                _sFI_SteadyBurnChecked = value;
                RaisePropertyChanged("SFI_SteadyBurnChecked");
            }
        }

        public bool SFI_CruiseLightEnabled
        {
            get { return _sFI_CruiseLightEnabled; }
            set
            {
                _sFI_CruiseLightEnabled = value;
                RaisePropertyChanged("SFI_CruiseLightEnabled");
            }
        }

        public bool SFI_CruiseLightChecked
        {
            get { return _sFI_CruiseLightChecked; }
            set
            {
                _sFI_CruiseLightChecked = value;
                RaisePropertyChanged("SFI_CruiseLightChecked");
            }
        }

        /// <summary>
        /// SFIOptionChanged shows or hides each SIFZ drop-down. Any lock case of CheckBoxEnable
        /// hides the five that do not belong to the locking option.
        /// </summary>
        public Visibility SFI_Cmb_SceneLightVisible
        {
            get { return _sFI_Cmb_SceneLightVisible; }
            set
            {
                _sFI_Cmb_SceneLightVisible = value;
                RaisePropertyChanged("SFI_Cmb_SceneLightVisible");
            }
        }

        public Visibility SFI_Cmb_SceneLeftVisible
        {
            get { return _sFI_Cmb_SceneLeftVisible; }
            set
            {
                _sFI_Cmb_SceneLeftVisible = value;
                RaisePropertyChanged("SFI_Cmb_SceneLeftVisible");
            }
        }

        public Visibility SFI_Cmb_SceneRightVisible
        {
            get { return _sFI_Cmb_SceneRightVisible; }
            set
            {
                _sFI_Cmb_SceneRightVisible = value;
                RaisePropertyChanged("SFI_Cmb_SceneRightVisible");
            }
        }

        public Visibility SFI_Cmb_TakedownVisible
        {
            get { return _sFI_Cmb_TakedownVisible; }
            set
            {
                _sFI_Cmb_TakedownVisible = value;
                RaisePropertyChanged("SFI_Cmb_TakedownVisible");
            }
        }

        public Visibility SFI_Cmb_SteadyBurnVisible
        {
            get { return _sFI_Cmb_SteadyBurnVisible; }
            set
            {
                _sFI_Cmb_SteadyBurnVisible = value;
                RaisePropertyChanged("SFI_Cmb_SteadyBurnVisible");
            }
        }

        public Visibility SFI_Cmb_CruiseLightVisible
        {
            get { return _sFI_Cmb_CruiseLightVisible; }
            set
            {
                _sFI_Cmb_CruiseLightVisible = value;
                RaisePropertyChanged("SFI_Cmb_CruiseLightVisible");
            }
        }

        /// <summary>
        /// Each SIFZ list is passed to SFISelectedIndexChanged and ClearcbILS as a copy made by
        /// ToList, so those methods cannot change the bound collection.
        /// </summary>
        public ObservableCollection<string> SFI_SceneLightList
        {
            get { return _sFI_SceneLightList; }
            set
            {
                _sFI_SceneLightList = value;
                RaisePropertyChanged("SFI_SceneLightList");
            }
        }

        public ObservableCollection<string> SFI_SceneLeftList
        {
            get { return _sFI_SceneLeftList; }
            set
            {
                _sFI_SceneLeftList = value;
                RaisePropertyChanged("SFI_SceneLeftList");
            }
        }

        public ObservableCollection<string> SFI_SceneRightList
        {
            get { return _sFI_SceneRightList; }
            set
            {
                _sFI_SceneRightList = value;
                RaisePropertyChanged("SFI_SceneRightList");
            }
        }

        public ObservableCollection<string> SFI_TakedownList
        {
            get { return _sFI_TakedownList; }
            set
            {
                _sFI_TakedownList = value;
                RaisePropertyChanged("SFI_TakedownList");
            }
        }

        public ObservableCollection<string> SFI_SteadyBurnList
        {
            get { return _sFI_SteadyBurnList; }
            set
            {
                _sFI_SteadyBurnList = value;
                RaisePropertyChanged("SFI_SteadyBurnList");
            }
        }

        public ObservableCollection<string> SFI_CruiseLightList
        {
            get { return _sFI_CruiseLightList; }
            set
            {
                _sFI_CruiseLightList = value;
                RaisePropertyChanged("SFI_CruiseLightList");
            }
        }

        public int SFI_SceneLightSelectedIndex
        {
            get { return _sFI_SceneLightSelectedIndex; }
            set
            {
                // The new index is stored first. The handler's return value then becomes
                // SFI_SceneLightChecked, so a pick can tick or untick the scene light box.
                _sFI_SceneLightSelectedIndex = value;
                RaisePropertyChanged("SFI_SceneLightSelectedIndex");
                // WPF sets SelectedIndex to -1 when a ComboBox loses its selection. The guard
                // keeps that value out of SFISelectedIndexChanged, which would otherwise index the
                // list at -1.
                if (_sFI_SceneLightSelectedIndex > -1)
                    SFI_SceneLightChecked = SFISelectedIndexChanged(SFI_SceneLightSelectedIndex, SFI_SceneLightList.ToList(), SFI_SceneLightChecked);
            }
        }

        public int SFI_SceneLeftSelectedIndex
        {
            get { return _sFI_SceneLeftSelectedIndex; }
            set
            {
                // Same guard and write-back as the scene light index, for the scene left drop-down
                // and its box.
                _sFI_SceneLeftSelectedIndex = value;
                RaisePropertyChanged("SFI_SceneLeftSelectedIndex");
                if (_sFI_SceneLeftSelectedIndex > -1)
                    SFI_SceneLeftChecked = SFISelectedIndexChanged(SFI_SceneLeftSelectedIndex, SFI_SceneLeftList.ToList(), SFI_SceneLeftChecked);
            }
        }

        public int SFI_SceneRightSelectedIndex
        {
            get { return _sFI_SceneRightSelectedIndex; }
            set
            {
                _sFI_SceneRightSelectedIndex = value;
                RaisePropertyChanged("SFI_SceneRightSelectedIndex");
                if (_sFI_SceneRightSelectedIndex > -1)
                    SFI_SceneRightChecked = SFISelectedIndexChanged(SFI_SceneRightSelectedIndex, SFI_SceneRightList.ToList(), SFI_SceneRightChecked);
            }
        }

        public int SFI_TakedownSelectedIndex
        {
            get { return _sFI_TakedownSelectedIndex; }
            set
            {
                // Takedown picks map to "Takedown 1" to "Takedown 3", and index 0 is "OFF". The
                // result is written into SFI_TakedownChecked.
                _sFI_TakedownSelectedIndex = value;
                RaisePropertyChanged("SFI_TakedownSelectedIndex");
                if (_sFI_TakedownSelectedIndex > -1)
                    SFI_TakedownChecked = SFISelectedIndexChanged(SFI_TakedownSelectedIndex, SFI_TakedownList.ToList(), SFI_TakedownChecked);
            }
        }

        public int SFI_SteadyBurnSelectedIndex
        {
            get { return _sFI_SteadyBurnSelectedIndex; }
            set
            {
                // Steady burn indexes run from 0 to 2, so a pick of 2 adds "SteadyBurn 2".
                _sFI_SteadyBurnSelectedIndex = value;
                RaisePropertyChanged("SFI_SteadyBurnSelectedIndex");
                if (_sFI_SteadyBurnSelectedIndex > -1)
                    SFI_SteadyBurnChecked = SFISelectedIndexChanged(SFI_SteadyBurnSelectedIndex, SFI_SteadyBurnList.ToList(), SFI_SteadyBurnChecked);
            }
        }

        public int SFI_CruiseLightSelectedIndex
        {
            get { return _sFI_CruiseLightSelectedIndex; }
            set
            {
                // Cruise light indexes run from 0 to 4. For example, a pick of 4 clears all four
                // cruise light names and then adds "Cruise Light 4".
                _sFI_CruiseLightSelectedIndex = value;
                RaisePropertyChanged("SFI_CruiseLightSelectedIndex");
                if (_sFI_CruiseLightSelectedIndex > -1)
                    SFI_CruiseLightChecked = SFISelectedIndexChanged(SFI_CruiseLightSelectedIndex, SFI_CruiseLightList.ToList(), SFI_CruiseLightChecked);
            }
        }

        public bool SRI_RearLowerILSEnabled
        {
            get { return _sRI_RearLowerILSEnabled; }
            set
            {
                _sRI_RearLowerILSEnabled = value;
                RaisePropertyChanged("SRI_RearLowerILSEnabled");
            }
        }

        /// <summary>
        /// A plain flag. The node is added by SRI_RearLowerILSCommand, and TickPick sets this flag
        /// without adding anything.
        /// </summary>
        public bool SRI_RearLowerILSChecked
        {
            get { return _sRI_RearLowerILSChecked; }
            set
            {
                _sRI_RearLowerILSChecked = value;
                RaisePropertyChanged("SRI_RearLowerILSChecked");
            }
        }

        public bool Grp_SRI_RearLowerILSEnabled
        {
            get { return _grp_SRI_RearLowerILSEnabled; }
            set
            {
                _grp_SRI_RearLowerILSEnabled = value;
                RaisePropertyChanged("Grp_SRI_RearLowerILSEnabled");
            }
        }

        public Visibility SRI_Cmb_RLPatternTextVisible
        {
            get { return _sRI_Cmb_RLPatternTextVisible; }
            set
            {
                _sRI_Cmb_RLPatternTextVisible = value;
                RaisePropertyChanged("SRI_Cmb_RLPatternTextVisible");
            }
        }

        public Visibility SRI_Cmb_RLIPTextVisible
        {
            get { return _sRI_Cmb_RLIPTextVisible; }
            set
            {
                _sRI_Cmb_RLIPTextVisible = value;
                RaisePropertyChanged("SRI_Cmb_RLIPTextVisible");
            }
        }

        public Visibility SRI_Cmb_ILSRLPatternVisible
        {
            get { return _sRI_Cmb_ILSRLPatternVisible; }
            set
            {
                _sRI_Cmb_ILSRLPatternVisible = value;
                RaisePropertyChanged("SRI_Cmb_ILSRLPatternVisible");
            }
        }

        public ObservableCollection<string> SRI_RLPatternList
        {
            get { return _sRI_RLPatternList; }
            set
            {
                _sRI_RLPatternList = value;
                RaisePropertyChanged("SRI_RLPatternList");
            }
        }

        public int SRI_ILSRLPatternSelectedIndex
        {
            get { return _sRI_ILSRLPatternSelectedIndex; }
            set
            {
                // Stored before SRI_ILSRearLowerPatternSelectedIndexChanged runs, because that
                // handler reads the property to build the new name.
                _sRI_ILSRLPatternSelectedIndex = value;
                RaisePropertyChanged("SRI_ILSRLPatternSelectedIndex");
                // Assigning 0 from CheckBoxEnable removes the current rear-lower entry through
                // this call.
                SRI_ILSRearLowerPatternSelectedIndexChanged();
            }
        }

        public Visibility SRI_Cmb_ILSRLIPatternVisible
        {
            get { return _sRI_Cmb_ILSRLIPatternVisible; }
            set
            {
                _sRI_Cmb_ILSRLIPatternVisible = value;
                RaisePropertyChanged("SRI_Cmb_ILSRLIPatternVisible");
            }
        }

        public ObservableCollection<string> SRI_RLIPatternList
        {
            get { return _sRI_RLIPatternList; }
            set
            {
                _sRI_RLIPatternList = value;
                RaisePropertyChanged("SRI_RLIPatternList");
            }
        }

        public int SRI_ILSRLIPatternSelectedIndex
        {
            get { return _sRI_ILSRLIPatternSelectedIndex; }
            set
            {
                // Like the pattern index, this runs its handler on every assignment, including the
                // 0 written by CheckBoxEnable.
                _sRI_ILSRLIPatternSelectedIndex = value;
                RaisePropertyChanged("SRI_ILSRLIPatternSelectedIndex");
                SRI_ILSRearLowerIntersectionPatternSelectedIndexChanged();
            }
        }

        public bool SRI_RLDimmingEnabled
        {
            get { return _sRI_RLDimmingEnabled; }
            set
            {
                _sRI_RLDimmingEnabled = value;
                RaisePropertyChanged("SRI_RLDimmingEnabled");
            }
        }

        /// <summary>
        /// The rear lower option flags are written back from SRI_RLOptionChanged and end up false
        /// after an add that set OverLoadBTN.
        /// </summary>
        public bool SRI_RLDimmingChecked
        {
            get { return _sRI_RLDimmingChecked; }
            set
            {
                _sRI_RLDimmingChecked = value;
                RaisePropertyChanged("SRI_RLDimmingChecked");
            }
        }

        public bool SRI_RLRearLCEnabled
        {
            get { return _sRI_RLRearLCEnabled; }
            set
            {
                _sRI_RLRearLCEnabled = value;
                RaisePropertyChanged("SRI_RLRearLCEnabled");
            }
        }

        public bool SRI_RLRearLCChecked
        {
            get { return _sRI_RLRearLCChecked; }
            set
            {
                _sRI_RLRearLCChecked = value;
                RaisePropertyChanged("SRI_RLRearLCChecked");
            }
        }

        public bool SRI_RLWorkLightEnabled
        {
            get { return _sRI_RLWorkLightEnabled; }
            set
            {
                _sRI_RLWorkLightEnabled = value;
                RaisePropertyChanged("SRI_RLWorkLightEnabled");
            }
        }

        public bool SRI_RLWorkLightChecked
        {
            get { return _sRI_RLWorkLightChecked; }
            set
            {
                _sRI_RLWorkLightChecked = value;
                RaisePropertyChanged("SRI_RLWorkLightChecked");
            }
        }

        public bool SRI_RLCruiseLightEnabled
        {
            get { return _sRI_RLCruiseLightEnabled; }
            set
            {
                _sRI_RLCruiseLightEnabled = value;
                RaisePropertyChanged("SRI_RLCruiseLightEnabled");
            }
        }

        public bool SRI_RLCruiseLightChecked
        {
            get { return _sRI_RLCruiseLightChecked; }
            set
            {
                _sRI_RLCruiseLightChecked = value;
                RaisePropertyChanged("SRI_RLCruiseLightChecked");
            }
        }

        public bool SRU_RearUpperILSEnabled
        {
            get { return _sRU_RearUpperILSEnabled; }
            set
            {
                _sRU_RearUpperILSEnabled = value;
                RaisePropertyChanged("SRU_RearUpperILSEnabled");
            }
        }

        /// <summary>
        /// The rear upper section tick is a plain flag, like the rear lower one. Only
        /// SRU_RearUpperILSCommand adds its node.
        /// </summary>
        public bool SRU_RearUpperILSChecked
        {
            get { return _sRU_RearUpperILSChecked; }
            set
            {
                _sRU_RearUpperILSChecked = value;
                RaisePropertyChanged("SRU_RearUpperILSChecked");
            }
        }

        public bool Grp_SRU_RearUpperILSEnabled
        {
            get { return _grp_SRU_RearUpperILSEnabled; }
            set
            {
                _grp_SRU_RearUpperILSEnabled = value;
                RaisePropertyChanged("Grp_SRU_RearUpperILSEnabled");
            }
        }

        public Visibility SRU_Cmb_RUPatternTextVisible
        {
            get { return _sRU_Cmb_RUPatternTextVisible; }
            set
            {
                _sRU_Cmb_RUPatternTextVisible = value;
                RaisePropertyChanged("SRU_Cmb_RUPatternTextVisible");
            }
        }

        public Visibility SRU_Cmb_RUIPTextVisible
        {
            get { return _sRU_Cmb_RUIPTextVisible; }
            set
            {
                _sRU_Cmb_RUIPTextVisible = value;
                RaisePropertyChanged("SRU_Cmb_RUIPTextVisible");
            }
        }

        public Visibility SRU_Cmb_ILSRUPatternVisible
        {
            get { return _sRU_Cmb_ILSRUPatternVisible; }
            set
            {
                _sRU_Cmb_ILSRUPatternVisible = value;
                RaisePropertyChanged("SRU_Cmb_ILSRUPatternVisible");
            }
        }

        public ObservableCollection<string> SRU_RUPatternList
        {
            get { return _sRU_RUPatternList; }
            set
            {
                _sRU_RUPatternList = value;
                RaisePropertyChanged("SRU_RUPatternList");
            }
        }

        public int SRU_ILSRUPatternSelectedIndex
        {
            get { return _sRU_ILSRUPatternSelectedIndex; }
            set
            {
                // Stored before the handler reads it back. A 0 from the rear upper reset searches
                // out the tracked rear upper pattern entry.
                _sRU_ILSRUPatternSelectedIndex = value;
                RaisePropertyChanged("SRU_ILSRUPatternSelectedIndex");
                SRU_ILSRearUpperPatternSelectedIndexChanged();
            }
        }

        public Visibility SRU_Cmb_ILSRUIPatternVisible
        {
            get { return _sRU_Cmb_ILSRUIPatternVisible; }
            set
            {
                _sRU_Cmb_ILSRUIPatternVisible = value;
                RaisePropertyChanged("SRU_Cmb_ILSRUIPatternVisible");
            }
        }

        public ObservableCollection<string> SRU_RUIPatternList
        {
            get { return _sRU_RUIPatternList; }
            set
            {
                _sRU_RUIPatternList = value;
                RaisePropertyChanged("SRU_RUIPatternList");
            }
        }

        public int SRU_ILSRUIPatternSelectedIndex
        {
            get { return _sRU_ILSRUIPatternSelectedIndex; }
            set
            {
                // Every assignment runs the rear upper intersection handler, including the reset
                // to 0.
                _sRU_ILSRUIPatternSelectedIndex = value;
                RaisePropertyChanged("SRU_ILSRUIPatternSelectedIndex");
                SRU_ILSRearUpperIntersectionPatternSelectedIndexChanged();
            }
        }

        public bool SRU_RUDimmingEnabled
        {
            get { return _sRU_RUDimmingEnabled; }
            set
            {
                _sRU_RUDimmingEnabled = value;
                RaisePropertyChanged("SRU_RUDimmingEnabled");
            }
        }

        public bool SRU_RUDimmingChecked
        {
            get { return _sRU_RUDimmingChecked; }
            set
            {
                _sRU_RUDimmingChecked = value;
                RaisePropertyChanged("SRU_RUDimmingChecked");
            }
        }

        public bool SRU_RURearLCEnabled
        {
            get { return _sRU_RURearLCEnabled; }
            set
            {
                _sRU_RURearLCEnabled = value;
                RaisePropertyChanged("SRU_RURearLCEnabled");
            }
        }

        public bool SRU_RURearLCChecked
        {
            get { return _sRU_RURearLCChecked; }
            set
            {
                _sRU_RURearLCChecked = value;
                RaisePropertyChanged("SRU_RURearLCChecked");
            }
        }

        public bool SRU_RUWorkLightEnabled
        {
            get { return _sRU_RUWorkLightEnabled; }
            set
            {
                _sRU_RUWorkLightEnabled = value;
                RaisePropertyChanged("SRU_RUWorkLightEnabled");
            }
        }

        public bool SRU_RUWorkLightChecked
        {
            get { return _sRU_RUWorkLightChecked; }
            set
            {
                _sRU_RUWorkLightChecked = value;
                RaisePropertyChanged("SRU_RUWorkLightChecked");
            }
        }

        public bool SRU_RUCruiseLightEnabled
        {
            get { return _sRU_RUCruiseLightEnabled; }
            set
            {
                _sRU_RUCruiseLightEnabled = value;
                RaisePropertyChanged("SRU_RUCruiseLightEnabled");
            }
        }

        public bool SRU_RUCruiseLightChecked
        {
            get { return _sRU_RUCruiseLightChecked; }
            set
            {
                _sRU_RUCruiseLightChecked = value;
                RaisePropertyChanged("SRU_RUCruiseLightChecked");
            }
        }

        #endregion Properties

        #region Events and Commands

        /// <summary>
        /// Front ILS and Front SIFZ exclude each other. Ticking one unticks the other, and the
        /// other's tree entry is searched for so it is taken off. Unticking resets every front
        /// option through CheckBoxEnable, then removes the "Front ILS" entry.
        /// </summary>
        public RelayCommand<object> SFI_FrontILSCommand => _sFI_FrontILSCommand ?? (_sFI_FrontILSCommand = new RelayCommand<object>(obj =>
        {
            // Any exception from the tree calls is logged and not rethrown, so the checkbox keeps
            // whatever state the view gave it.
            try
            {
                // The command parameter is expected to be the clicked CheckBox. Any other
                // parameter leaves everything untouched.
                if (obj is CheckBox)
                {
                    // Every front entry hangs under the config tree node at index CBILS_System.
                    // TreePosition must point there before any search or add.
                    Session.TreePosition = CBILS_System;
                    // Both names are set before the branch, so the untick path also runs its
                    // resets with Front ILS as the mode. That path then clears ILSType at its end.
                    ILSType = "Front ILS";
                    ILSParent = "Front ILS";
                    // The checkbox state is cleared before the branch, so SIFZ is unticked even
                    // when Front ILS is being turned off.
                    SFI_FrontSIFZChecked = false;
                    // The branch reads the bound flag, so it depends on the binding having already
                    // stored the new tick.
                    if (SFI_FrontILSChecked)
                    {
                        Grp_SFI_FrontEnabled = true;
                        // The parent node is added straight to the children of the ILS node,
                        // without FunctArrayIndex, so OverLoadBTN is not read for it.
                        TreeItems cbILS = new TreeItems("Front ILS");
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBILS_System].Children.Add(cbILS);
                        // SearchSet together with FindString and SearchTree is the step this class
                        // uses to take an entry off the tree. The unticked branches below rely on
                        // the same sequence.
                        MainViewModel.Instance.SearchSet = true;
                        // FindString names the other mode, so ticking Front ILS takes any "Front
                        // SIFZ" node off the tree.
                        MainViewModel.Instance.FindString = "Front SIFZ";
                        MainViewModel.Instance.SearchTree();
                        // Resets the SIFZ options, including the six drop-down visibilities and
                        // both front pattern indexes. Resetting the indexes runs their setters,
                        // which remove any pattern or intersection entry still tracked by ilsFFlag
                        // or ilsFIFlag.
                        CheckBoxEnable("Front SIFZ");
                    }
                    else
                    {
                        // Unticking disables the front options group and makes the SIFZ box
                        // available again.
                        Grp_SFI_FrontEnabled = false;
                        SFI_FrontSIFZEnabled = true;
                        // CheckBoxEnable runs before the tree search, so option and pattern
                        // entries are removed while their flags still describe them. After that
                        // the parent node is removed.
                        CheckBoxEnable("Front ILS");
                        MainViewModel.Instance.SearchSet = true;
                        MainViewModel.Instance.FindString = "Front ILS";
                        MainViewModel.Instance.SearchTree();
                        // ButtonFuctionScan is called only on an untick, after the parent node's
                        // removal search.
                        MainViewModel.Instance.ButtonFuctionScan();
                        // An empty ILSType makes the option handlers treat later clicks as Front
                        // ILS mode, not SIFZ mode.
                        ILSType = "";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }, false));

        /// <summary>
        /// Mirror of SFI_FrontILSCommand for SIFZ. In SIFZ mode the scene, takedown, steady burn
        /// and cruise options gain drop-downs, and only one of them may be in use at a time.
        /// </summary>
        public RelayCommand<object> SFI_FrontSIFZCommand => _sFI_FrontSIFZCommand ?? (_sFI_FrontSIFZCommand = new RelayCommand<object>(obj =>
        {
            try
            {
                if (obj is CheckBox)
                {
                    // Same staging as the Front ILS command: the ILS node index is set, and both
                    // mode names point at SIFZ before the branch.
                    Session.TreePosition = CBILS_System;
                    ILSType = "Front SIFZ";
                    ILSParent = "Front SIFZ";
                    // Unticks Front ILS whatever the new SIFZ state is, so the two mode boxes are
                    // never both ticked after this command.
                    SFI_FrontILSChecked = false;
                    if (SFI_FrontSIFZChecked)
                    {
                        Grp_SFI_FrontEnabled = true;
                        // Adds the SIFZ parent node straight under the ILS node. OverLoadBTN is
                        // not read for this add.
                        TreeItems cbILS = new TreeItems("Front SIFZ");
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBILS_System].Children.Add(cbILS);
                        MainViewModel.Instance.SearchSet = true;
                        MainViewModel.Instance.FindString = "Front ILS";
                        MainViewModel.Instance.SearchTree();
                        // Unticks the front options and zeroes both front pattern indexes, whose
                        // setters search out tracked entries. Unlike the SIFZ reset, this case
                        // does not hide the SIFZ drop-downs or call the unlock.
                        CheckBoxEnable("Front ILS");
                    }
                    else
                    {
                        Grp_SFI_FrontEnabled = false;
                        SFI_FrontILSEnabled = true;
                        // Resets the SIFZ options, hides their drop-downs and lifts any lock
                        // before the SIFZ node is searched out.
                        CheckBoxEnable("Front SIFZ");
                        MainViewModel.Instance.SearchSet = true;
                        MainViewModel.Instance.FindString = "Front SIFZ";
                        MainViewModel.Instance.SearchTree();
                        MainViewModel.Instance.ButtonFuctionScan();
                        // Clearing ILSType sends the option handlers back to the non-SIFZ path
                        // until a mode is ticked again.
                        ILSType = "";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }, false));

        /// <summary>
        /// A thin wrapper. The handler does its own CheckBox test and exception logging.
        /// </summary>
        public RelayCommand<object> SFIOptionChangedCommand => _sFIOptionChangedCommand ?? (_sFIOptionChangedCommand = new RelayCommand<object>(obj =>
        {
            SFIOptionChanged(obj);
        }, false));

        /// <summary>
        /// Rear lower has no counterpart to exclude, so checking it only adds its parent node. The
        /// options and pattern drop-downs add their own children later.
        /// </summary>
        public RelayCommand<object> SRI_RearLowerILSCommand => _sRI_RearLowerILSCommand ?? (_sRI_RearLowerILSCommand = new RelayCommand<object>(obj =>
        {
            try
            {
                // No TreePosition or ILSParent is staged here. The node goes straight into
                // TreeItemsList at CBILS_System, and the option and pattern handlers stage their
                // own values later.
                if (obj is CheckBox)
                {
                    if (SRI_RearLowerILSChecked)
                    {
                        Grp_SRI_RearLowerILSEnabled = true;
                        // Ticking again after an untick adds a new "Rear Lower ILS" node; no
                        // search for an existing one runs first.
                        TreeItems cbILS = new TreeItems("Rear Lower ILS");
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBILS_System].Children.Add(cbILS);
                    }
                    else
                    {
                        Grp_SRI_RearLowerILSEnabled = false;
                        // Resetting the options and drop-downs before the parent search means
                        // every child entry is removed first.
                        CheckBoxEnable("Rear Lower ILS");
                        MainViewModel.Instance.SearchSet = true;
                        MainViewModel.Instance.FindString = "Rear Lower ILS";
                        MainViewModel.Instance.SearchTree();
                        MainViewModel.Instance.ButtonFuctionScan();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }, false));

        public RelayCommand<object> SRI_RLOptionChangedCommand => _sRI_RLOptionChangedCommand ?? (_sRI_RLOptionChangedCommand = new RelayCommand<object>(obj =>
        {
            SRI_RLOptionChanged(obj);
        }, false));

        /// <summary>
        /// Same flow as the rear lower command, for the "Rear Upper ILS" node.
        /// </summary>
        public RelayCommand<object> SRU_RearUpperILSCommand => _sRU_RearUpperILSCommand ?? (_sRU_RearUpperILSCommand = new RelayCommand<object>(obj =>
        {
            try
            {
                if (obj is CheckBox)
                {
                    if (SRU_RearUpperILSChecked)
                    {
                        Grp_SRU_RearUpperILSEnabled = true;
                        TreeItems cbILS = new TreeItems("Rear Upper ILS");
                        // Adds a "Rear Upper ILS" node straight under the ILS node, without
                        // reading OverLoadBTN.
                        ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBILS_System].Children.Add(cbILS);
                    }
                    else
                    {
                        Grp_SRU_RearUpperILSEnabled = false;
                        // The rear upper reset unticks its four options and zeroes both
                        // drop-downs, whose setters search out their tracked entries, before the
                        // parent is searched out.
                        CheckBoxEnable("Rear Upper ILS");
                        MainViewModel.Instance.SearchSet = true;
                        MainViewModel.Instance.FindString = "Rear Upper ILS";
                        MainViewModel.Instance.SearchTree();
                        MainViewModel.Instance.ButtonFuctionScan();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }, false));

        /// <summary>
        /// A thin wrapper around SRU_RUOptionChanged.
        /// </summary>
        public RelayCommand<object> SRU_RUOptionChangedCommand => _sRU_RUOptionChangedCommand ?? (_sRU_RUOptionChangedCommand = new RelayCommand<object>(obj =>
        {
            SRU_RUOptionChanged(obj);
        }, false));

        #endregion Events and Commands

        #region Methods

        /// <summary>
        /// Empty constructor. All state comes from field initializers, and the commands are built
        /// lazily on first use.
        /// </summary>
        public ILSSystemViewModel()
        {
        }

        /// <summary>
        /// Dispatches a front option click by the checkbox caption. Each case stores the result of
        /// the operation back into the bound checked flag. That flag ends up false when
        /// FunctArrayIndex reports overload, so the box unticks itself. Captions not listed here
        /// are ignored.
        /// </summary>
        private void SFIOptionChanged(object clickedItem)
        {
            try
            {
                CheckBox chkbox;
                // as yields null for a null parameter or anything that is not a CheckBox, and the
                // null test then skips the whole switch.
                chkbox = clickedItem as CheckBox;
                if (chkbox != null)
                {
                    // Convert.ToString turns null content into an empty string, which matches no
                    // case, so a box without content is ignored.
                    switch (Convert.ToString(chkbox.Content))
                    {
                        case "Dimming":
                            // Convert.ToBoolean on the boxed bool? maps null, the indeterminate
                            // state, to false, so an indeterminate box is handled as unchecked.
                            // The two-argument overload adds this entry at once in either mode.
                            SFI_DimmingChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Front Dimming");
                            break;

                        case "Flashing Takedown":
                            // Flashing takedown, front light cutoff and white light cutoff also
                            // use the two-argument overload. They have no drop-down of their own,
                            // but a SIFZ drop-down option can still lock them.
                            SFI_FlashTakedownChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Flashing Takedown");
                            break;

                        case "Front Light Cutoff":
                            SFI_FrontLCChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Front Light Cutoff");
                            break;

                        case "White Light Cutoff":
                            SFI_WhiteLCChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS White Light Cutoff");
                            break;

                        case "Scene Light":
                            // In SIFZ mode a checked scene option shows its drop-down and resets
                            // it to "OFF". The order matters: the visibility is set first, and the
                            // index reset then runs the setter, which clears any earlier pick of
                            // this list.
                            SFI_SceneLightChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Scene Light", "SceneLight", SFI_SceneLightList.ToList());
                            // Trace in SIFZ mode: ticking Scene Light returns true and leaves
                            // TreeChildData as "". The reset to index 0 below then finds no match
                            // in structList, so it only runs ClearcbILS, and the box stays
                            // checked.
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_SceneLightChecked)
                                {
                                    SFI_Cmb_SceneLightVisible = Visibility.Visible;
                                    // Setting the index to 0 runs SFISelectedIndexChanged. The
                                    // list entries are cleared and, if this list owned the last
                                    // pick, the other options are unlocked again.
                                    SFI_SceneLightSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                            }
                            break;

                        case "Scene Left":
                            // Scene left follows the scene light steps. Its checkboxString
                            // "SceneLeft" is the CheckBoxEnable case that locks every other front
                            // option.
                            SFI_SceneLeftChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Scene Left", "SceneLeft", SFI_SceneLeftList.ToList());
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_SceneLeftChecked)
                                {
                                    SFI_Cmb_SceneLeftVisible = Visibility.Visible;
                                    SFI_SceneLeftSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                            }
                            break;

                        case "Scene Right":
                            // Scene right locks through "SceneRight" and clears the three "Scene
                            // Right N" names when reset.
                            SFI_SceneRightChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Scene Right", "SceneRight", SFI_SceneRightList.ToList());
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_SceneRightChecked)
                                {
                                    SFI_Cmb_SceneRightVisible = Visibility.Visible;
                                    SFI_SceneRightSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                            }
                            break;

                        case "Takedown":
                            // The lock name for takedown is "TakeDown" with a capital D, which
                            // matches its CheckBoxEnable case exactly. Case labels are compared as
                            // exact text.
                            SFI_TakedownChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Takedown", "TakeDown", SFI_TakedownList.ToList());
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_TakedownChecked)
                                {
                                    SFI_Cmb_TakedownVisible = Visibility.Visible;
                                    SFI_TakedownSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                            }
                            break;

                        case "Steady Burn":
                            // Steady burn locks through "SteadyBurn". The find string "ILS
                            // SteadyBurn" has no space either, and it matches the key TickPick
                            // uses.
                            SFI_SteadyBurnChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS SteadyBurn", "SteadyBurn", SFI_SteadyBurnList.ToList());
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_SteadyBurnChecked)
                                {
                                    SFI_Cmb_SteadyBurnVisible = Visibility.Visible;
                                    SFI_SteadyBurnSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                            }
                            break;

                        case "Cruise Light":
                            // The checkboxString here is "Cruise Light" with a space. That is the
                            // spelling CheckBoxEnable matches for this option, unlike the joined
                            // names used by the other cases.
                            SFI_CruiseLightChecked = SFIOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS Cruise Light", "Cruise Light", SFI_CruiseLightList.ToList());
                            if (ILSType == "Front SIFZ")
                            {
                                if (SFI_CruiseLightChecked)
                                {
                                    SFI_Cmb_CruiseLightVisible = Visibility.Visible;
                                    // The reset to 0 clears all four cruise light names from the
                                    // tree before any new pick.
                                    SFI_CruiseLightSelectedIndex = 0;
                                }
                                else
                                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any case is logged. The checked flag of that case then keeps
                // the value the view gave it, because the write-back never happens.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Adds or removes a front option with no drop-down. Unchecking only runs the removal
        /// search. Checking adds findString under the front parent of the current mode and
        /// returns false when FunctArrayIndex sets OverLoadBTN, so the caller unticks the box.
        /// </summary>
        private bool SFIOptionOperations(bool isChecked, string findString)
        {
            Session.TreePosition = CBILS_System;
            // Unchecking never reads OverLoadBTN and always returns false.
            if (isChecked == false)
            {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = findString;
                MainViewModel.Instance.SearchTree();
            }
            else
            {
                // An empty ILSType files the option under "Front ILS".
                ILSParent = ILSType == "Front SIFZ" ? "Front SIFZ" : "Front ILS";
                // TreeChildData is also read later by SFISelectedIndexChanged to decide which
                // drop-down holds the lock.
                Session.TreeChildData = findString;
                // Example: ticking Dimming in SIFZ mode calls FunctArrayIndex(CBILS_System, "Front
                // SIFZ", "ILS Front Dimming", -1, "", "").
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                // OverLoadBTN is read right after the add. When it is true, false is sent back and
                // the bound box unticks.
                if (MainViewModel.Instance.OverLoadBTN)
                {
                    isChecked = false;
                    return (isChecked);
                }
                else
                    return (isChecked);
            }

            return (isChecked);
        }

        /// <summary>
        /// Overload for the options that own a drop-down. In Front ILS mode it behaves like the
        /// two-argument overload and adds the entry at once. In Front SIFZ mode it never touches
        /// the tree when checking. It only locks the sibling options through checkboxString, and
        /// the tree entry is added later, when a drop-down index above 0 is picked in
        /// SFISelectedIndexChanged. When unchecking in SIFZ mode, every entry of the list except
        /// its first ("OFF") is searched for, and all options are unlocked again.
        /// </summary>
        private bool SFIOptionOperations(bool isChecked, string findString, string checkboxString, List<string> list)
        {
            Session.TreePosition = CBILS_System;
            // Any ILSType other than "Front SIFZ", including the empty string, takes the path that
            // adds or removes at once.
            if (ILSType != "Front SIFZ")
            {
                if (isChecked == false)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = findString;
                    MainViewModel.Instance.SearchTree();
                }
                else
                {
                    // ILSParent is forced back to "Front ILS" here because SFISelectedIndexChanged
                    // sets it to "Front SIFZ". Without this, an entry added after a SIFZ session
                    // would be filed under the wrong parent.
                    ILSParent = "Front ILS";
                    Session.TreeChildData = findString;
                    // Example: ticking Takedown in ILS mode adds "ILS Takedown" under "Front ILS"
                    // straight away.
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        isChecked = false;
                        return (isChecked);
                    }
                    else
                        return (isChecked);
                }
            }
            else
            {
                // In SIFZ mode findString is not used. Removal works from the drop-down names in
                // list instead.
                if (isChecked == false)
                {
                    isChecked = false;
                    // ClearcbILS searches out every name of this drop-down, whichever one was
                    // picked, so no pick is left after the untick.
                    ClearcbILS(list);
                    CheckBoxEnable("SIFZ drop down");
                }
                else
                {
                    isChecked = true;
                    // Example: checkboxString "SceneLeft" disables the other nine front options
                    // and hides the other five drop-downs.
                    CheckBoxEnable(checkboxString);
                    // No pick has been made from this list yet.
                    Session.TreeChildData = "";
                }
            }

            return (isChecked);
        }

        /// <summary>
        /// Handles a pick in one of the SIFZ drop-downs and returns the new checked state of the
        /// matching checkbox. Index 0 is the "OFF" entry. Any other index first clears every entry
        /// of this list, so at most one entry per list is ever in the tree, and then adds
        /// list[selectedIndex]. Example: on SFI_TakedownList, index 2 first searches for "Takedown
        /// 1", "Takedown 2" and "Takedown 3", then adds "Takedown 2".
        /// </summary>
        private bool SFISelectedIndexChanged(int selectedIndex, List<string> list, bool selected)
        {
            // flag starts as the box's current state, so an exception caught below returns that
            // state, unless a step has already reassigned it.
            bool flag = selected;
            try
            {
                Session.TreePosition = CBILS_System;
                // Drop-down entries only exist in SIFZ mode, so the parent is fixed.
                ILSParent = "Front SIFZ";
                // The list without its first ("OFF") entry. For the four-entry scene lists that
                // leaves three names. It is used only to tell whether the last child added came
                // from this list.
                List<string> structList = list.Skip(1).ToList();

                if (selectedIndex == 0)
                {
                    // Session.TreeChildData holds the last child handed to FunctArrayIndex. When
                    // it belongs to this list, this drop-down owned the lock on the other options,
                    // so the lock is released and the checkbox is reported unchecked. When it does
                    // not belong to this list, another option holds the lock, and only this list's
                    // entries are cleared.
                    if (structList.Contains(Session.TreeChildData))
                    {
                        // The lock is released before the entries are searched out. flag false
                        // then unticks the box through the setter that called this method.
                        // Example: with "Takedown 2" as the last child, an "OFF" pick on the
                        // takedown list unlocks the options, clears the three takedown names and
                        // returns false.
                        CheckBoxEnable("SIFZ drop down");
                        ClearcbILS(list);
                        flag = false;
                    }
                    else
                        ClearcbILS(list);
                }
                else
                {
                    // Because the list is cleared first, a change from "Takedown 1" to "Takedown
                    // 3" leaves only "Takedown 3", whichever name was in the tree before.
                    ClearcbILS(list);
                    // TreeChildData is set to the new pick before the add. A later "OFF" pick
                    // compares it against structList.
                    Session.TreeChildData = list[selectedIndex];
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                    // flag is set true before the overload test, so both outcomes report a ticked
                    // box. After an add without overload, the other front options are unlocked
                    // again, so the lock taken at the tick only stays while this drop-down is on
                    // "OFF" or its add has set OverLoadBTN.
                    flag = true;
                    // On overload the method returns true without unlocking the other options. The
                    // checkbox stays checked and the lock set when it was checked stays in place.
                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        return (flag);
                    }
                    else
                        CheckBoxEnable("SIFZ drop down");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            // Reached after a handled exception, or after either index branch finishes without
            // overload.
            return (flag);
        }

        /// <summary>
        /// Keeps one front pattern entry in the tree. The previous pick is removed before the new
        /// one is added. Because list entry 0 is "None", the selected index equals the number in
        /// the entry name. Example: going from index 5 to index 9 searches for "ILS Front Pattern
        /// 5", then adds "ILS Front Pattern 9".
        /// </summary>
        private void SFI_ILSPatterSelectedIndexChanges()
        {
            try
            {
                // ilsfPosition and ilsFFlag describe this drop-down only. The front intersection
                // drop-down keeps its own position and flag.
                ilsfPrePosition = ilsfPosition;
                // The flag is true only when the previous add went through without overload. So a
                // pick that overloaded is never searched for on the next change.
                if (ilsFFlag)
                {
                    // Example: with ilsfPosition 5 and ilsFFlag true, this searches for "ILS Front
                    // Pattern 5" and then clears the flag.
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Front Pattern " + Convert.ToString(ilsfPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsFFlag = false;
                }

                // Picking "None" only removes the previous entry; nothing is added.
                if (SFI_ILSFrontPatterSelectedIndex == 0)
                {
                    // Index 0 leaves ilsfPosition at its old value and ilsFFlag false, so the next
                    // change searches for nothing.
                    return;
                }

                // The flag was cleared just above, so this branch always runs once index 0 has
                // been ruled out.
                if (!ilsFFlag)
                {
                    Session.TreePosition = CBILS_System;
                    // The position is recorded before the add, so it changes even when the add
                    // sets OverLoadBTN.
                    ilsfPosition = SFI_ILSFrontPatterSelectedIndex;
                    Session.TreeChildData = "ILS Front Pattern " + Convert.ToString(ilsfPosition);
                    // The entry goes under the front parent of the current mode.
                    ILSParent = ILSType == "Front SIFZ" ? "Front SIFZ" : "Front ILS";
                    // The parent is chosen from the current mode at add time, while removal
                    // searches by name only.
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                    // On overload the flag stays false, so this position is not removed on the
                    // next change.
                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        return;
                    }

                    // Set only after an add without overload, so the next change knows there is an
                    // entry to search for.
                    ilsFFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Same add/remove cycle as the front pattern drop-down, using "ILS Front Intersection N"
        /// names. It keeps its own position and flag.
        /// </summary>
        private void SFI_ILSIntersectionPatterSelectedIndexChanges()
        {
            try
            {
                // ilsfPrePosition is shared with the front pattern handler. Here it carries
                // ilsfIPosition into the removal name.
                ilsfPrePosition = ilsfIPosition;
                if (ilsFIFlag)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Front Intersection " + Convert.ToString(ilsfPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsFIFlag = false;
                }

                // Picking "None" does only the removal above.
                if (SFI_ILSFrontPatterIntersectionSelectedIndex == 0)
                {
                    return;
                }

                if (!ilsFIFlag)
                {
                    Session.TreePosition = CBILS_System;
                    // Example: picking index 12 records 12 and adds "ILS Front Intersection 12"
                    // under the parent of the current mode.
                    ilsfIPosition = SFI_ILSFrontPatterIntersectionSelectedIndex;
                    Session.TreeChildData = "ILS Front Intersection " + Convert.ToString(ilsfIPosition);
                    ILSParent = ILSType == "Front SIFZ" ? "Front SIFZ" : "Front ILS";
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        return;
                    }

                    // Set only after an add without overload, as ilsFFlag is.
                    ilsFIFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Keeps one rear-lower pattern entry in the tree, under the "Rear Lower ILS" parent. The
        /// previous entry is removed before the new one is added. The index equals the number in
        /// the entry name because entry 0 is "None".
        /// </summary>
        private void SRI_ILSRearLowerPatternSelectedIndexChanged()
        {
            try
            {
                // ilsRLPosition and ilsRLFlag describe this drop-down only.
                ilsRLPrePosition = ilsRLPosition;
                // Example: moving from 3 to 7 searches for "ILS Rear Lower Pattern 3" and then
                // adds "ILS Rear Lower Pattern 7".
                if (ilsRLFlag)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Rear Lower Pattern " + Convert.ToString(ilsRLPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsRLFlag = false;
                }

                if (SRI_ILSRLPatternSelectedIndex == 0)
                {
                    return;
                }

                if (!ilsRLFlag)
                {
                    // Rear lower entries always go under "Rear Lower ILS", whatever the front
                    // mode.
                    ILSParent = "Rear Lower ILS";
                    Session.TreePosition = CBILS_System;
                    ilsRLPosition = SRI_ILSRLPatternSelectedIndex;
                    Session.TreeChildData = "ILS Rear Lower Pattern " + Convert.ToString(ilsRLPosition);
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");

                    // On overload ilsRLFlag stays false, so the next change does not search for
                    // this entry.
                    if (MainViewModel.Instance.OverLoadBTN)
                        return;

                    // Marks the entry as present, so the next change searches it out.
                    ilsRLFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Same cycle as the rear-lower pattern drop-down, using "ILS Rear Lower Intersection N"
        /// names and its own flag and position.
        /// </summary>
        private void SRI_ILSRearLowerIntersectionPatternSelectedIndexChanged()
        {
            try
            {
                // Uses the section's shared previous-position field to carry the intersection
                // position into the search name.
                ilsRLPrePosition = ilsRLIPosition;
                if (ilsRLIFlag)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Rear Lower Intersection " + Convert.ToString(ilsRLPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsRLIFlag = false;
                }

                if (SRI_ILSRLIPatternSelectedIndex == 0)
                {
                    return;
                }

                if (!ilsRLIFlag)
                {
                    // Rear lower intersections share the "Rear Lower ILS" parent with the rear
                    // lower patterns and options.
                    ILSParent = "Rear Lower ILS";
                    Session.TreePosition = CBILS_System;
                    ilsRLIPosition = SRI_ILSRLIPatternSelectedIndex;
                    Session.TreeChildData = "ILS Rear Lower Intersection " + Convert.ToString(ilsRLIPosition);
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");

                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        return;
                    }

                    // Set only when OverLoadBTN stayed clear, so an intersection that overloaded
                    // is never searched for.
                    ilsRLIFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Dispatches a rear lower option click by caption. It works like SFIOptionChanged, but
        /// there are no drop-downs and no mode: each option is added or removed at once, and the
        /// result is written back into its Checked flag.
        /// </summary>
        private void SRI_RLOptionChanged(object clickedItem)
        {
            try
            {
                CheckBox chkbox;
                chkbox = clickedItem as CheckBox;
                if (chkbox != null)
                {
                    // Captions are matched as exact text. The tree names differ from the front and
                    // rear upper names by their "RearL" part, which is what each removal search
                    // matches.
                    switch (Convert.ToString(chkbox.Content))
                    {
                        case "Dimming":
                            SRI_RLDimmingChecked = SRI_RLOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearL Dimming");
                            break;

                        case "Rear Light Cutoff":
                            SRI_RLRearLCChecked = SRI_RLOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearL Light Cutoff");
                            break;

                        case "Work Light":
                            SRI_RLWorkLightChecked = SRI_RLOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearL Work Light");
                            break;

                        case "Cruise Light":
                            SRI_RLCruiseLightChecked = SRI_RLOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearL Cruise Light");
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
        /// Rear lower options always go under "Rear Lower ILS". The box comes back unchecked when
        /// FunctArrayIndex reports overload. Unchecking only runs the removal search.
        /// </summary>
        private bool SRI_RLOptionOperations(bool isChecked, string findString)
        {
            // Unchecking stages no TreePosition or ILSParent. Only SearchSet and FindString are
            // set before the search.
            if (isChecked == false)
            {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = findString;
                MainViewModel.Instance.SearchTree();
            }
            else
            {
                Session.TreePosition = CBILS_System;
                ILSParent = "Rear Lower ILS";
                Session.TreeChildData = findString;
                // Example: ticking Work Light adds "ILS RearL Work Light" under "Rear Lower ILS"
                // at the ILS node.
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                if (MainViewModel.Instance.OverLoadBTN)
                {
                    isChecked = false;
                    return (isChecked);
                }
                else
                    return (isChecked);
            }

            return (isChecked);
        }

        /// <summary>
        /// Keeps one rear-upper pattern entry in the tree, under the "Rear Upper ILS" parent. It
        /// uses the same remove-then-add cycle, and the index equals the number in the name.
        /// </summary>
        private void SRU_ILSRearUpperPatternSelectedIndexChanged()
        {
            try
            {
                // ilsRUPosition and ilsRUFlag describe this drop-down only.
                ilsRUPrePosition = ilsRUPosition;
                // Example: with ilsRUPosition 30 and ilsRUFlag true, a pick of "None" searches for
                // "ILS Rear Upper Pattern 30" and adds nothing.
                if (ilsRUFlag)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Rear Upper Pattern " + Convert.ToString(ilsRUPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsRUFlag = false;
                }

                if (SRU_ILSRUPatternSelectedIndex == 0)
                {
                    return;
                }

                if (!ilsRUFlag)
                {
                    // Rear upper entries always go under "Rear Upper ILS".
                    ILSParent = "Rear Upper ILS";
                    Session.TreePosition = CBILS_System;
                    ilsRUPosition = SRU_ILSRUPatternSelectedIndex;
                    Session.TreeChildData = "ILS Rear Upper Pattern " + Convert.ToString(ilsRUPosition);
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");

                    if (MainViewModel.Instance.OverLoadBTN)
                        return;

                    // Set only after an add without overload, ready for the next change to search
                    // it out.
                    ilsRUFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Same cycle as the rear-upper pattern drop-down, using "ILS Rear Upper Intersection N"
        /// names.
        /// </summary>
        private void SRU_ILSRearUpperIntersectionPatternSelectedIndexChanged()
        {
            try
            {
                // Shares ilsRUPrePosition with the rear upper pattern handler and carries
                // ilsRUIPosition into the search name.
                ilsRUPrePosition = ilsRUIPosition;
                if (ilsRUIFlag)
                {
                    MainViewModel.Instance.SearchSet = true;
                    MainViewModel.Instance.FindString = "ILS Rear Upper Intersection " + Convert.ToString(ilsRUPrePosition);
                    MainViewModel.Instance.SearchTree();
                    ilsRUIFlag = false;
                }

                if (SRU_ILSRUIPatternSelectedIndex == 0)
                {
                    return;
                }

                if (!ilsRUIFlag)
                {
                    // Example: picking index 28, the last, adds "ILS Rear Upper Intersection 28".
                    ILSParent = "Rear Upper ILS";
                    Session.TreePosition = CBILS_System;
                    ilsRUIPosition = SRU_ILSRUIPatternSelectedIndex;
                    Session.TreeChildData = "ILS Rear Upper Intersection " + Convert.ToString(ilsRUIPosition);
                    MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                    if (MainViewModel.Instance.OverLoadBTN)
                    {
                        return;
                    }

                    // Set only after an add without overload, like the other tracking flags.
                    ilsRUIFlag = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Rear upper counterpart of SRI_RLOptionChanged. It matches the same four captions and
        /// writes the results into the SRU flags.
        /// </summary>
        private void SRU_RUOptionChanged(object clickedItem)
        {
            try
            {
                CheckBox chkbox;
                chkbox = clickedItem as CheckBox;
                if (chkbox != null)
                {
                    switch (Convert.ToString(chkbox.Content))
                    {
                        case "Dimming":
                            SRU_RUDimmingChecked = SRU_RUOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearU Dimming");
                            break;

                        case "Rear Light Cutoff":
                            // This find string reads "URear" while the other rear-upper options
                            // use "RearU". Removal searches for this exact text.
                            SRU_RURearLCChecked = SRU_RUOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS URear Light Cutoff");
                            break;

                        case "Work Light":
                            SRU_RUWorkLightChecked = SRU_RUOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearU Work Light");
                            break;

                        case "Cruise Light":
                            SRU_RUCruiseLightChecked = SRU_RUOptionOperations(Convert.ToBoolean(chkbox.IsChecked), "ILS RearU Cruise Light");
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
        /// Rear upper options always go under "Rear Upper ILS". It returns false on overload, and
        /// unchecking only runs the removal search.
        /// </summary>
        private bool SRU_RUOptionOperations(bool isChecked, string findString)
        {
            // Unchecking runs only the removal search and returns false.
            if (isChecked == false)
            {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = findString;
                MainViewModel.Instance.SearchTree();
            }
            else
            {
                Session.TreePosition = CBILS_System;
                ILSParent = "Rear Upper ILS";
                Session.TreeChildData = findString;
                // Example: ticking Dimming here adds "ILS RearU Dimming" under "Rear Upper ILS".
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, ILSParent, Session.TreeChildData, -1, "", "");
                if (MainViewModel.Instance.OverLoadBTN)
                {
                    isChecked = false;
                    return (isChecked);
                }
                else
                    return (isChecked);
            }

            return (isChecked);
        }

        #region ClearComboboxs

        private void ClearcbILSScene()
        {
            MainViewModel.Instance.SearchSet = true;
            MainViewModel.Instance.FindString = "Scene Light 1";
            MainViewModel.Instance.SearchTree();

            MainViewModel.Instance.FindString = "Scene Light 2";
            MainViewModel.Instance.SearchTree();

            MainViewModel.Instance.FindString = "Scene Light 3";
            MainViewModel.Instance.SearchTree();
        }

        /// <summary>
        /// Runs the removal search for every entry but the first, which is the "OFF" placeholder.
        /// For a list of three entries such as SFI_SteadyBurnList, that is two searches, each armed
        /// (SearchTree disarms after every call). The parameter is reassigned locally, so the
        /// caller's list is not changed.
        /// </summary>
        private void ClearcbILS(List<string> list)
        {
            // Skip(1) on a list with one entry or none yields nothing, so no search runs.
            list = list.Skip(1).ToList();
            foreach (var item in list)
            {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = item;
                MainViewModel.Instance.SearchTree();
            }
        }

        #endregion ClearComboboxs

        /// <summary>
        /// Puts the whole screen back to its start state. CheckBoxEnable runs first, so the pattern
        /// indexes return to 0 and their entries are removed through the setters. The checked and
        /// enabled flags and the drop-down visibilities are reset after that.
        /// </summary>
        public void ResetUI()
        {
            CheckBoxEnable("Front ILS");
            CheckBoxEnable("Rear Lower ILS");
            CheckBoxEnable("Rear Upper ILS");
            CheckBoxEnable("SIFZ drop down");
            // These assignments only update the bound boxes. None of them runs a command, so no
            // parent node is searched out here.
            SFI_FrontILSChecked = false;
            SRI_RearLowerILSChecked = false;
            SRU_RearUpperILSChecked = false;
            Grp_SFI_FrontEnabled = false;
            Grp_SRI_RearLowerILSEnabled = false;
            Grp_SRU_RearUpperILSEnabled = false;
            SFI_WhiteLCChecked = false;
            SFI_DimmingChecked = false;
            SFI_TakedownChecked = false;
            SFI_FlashTakedownChecked = false;
            SFI_SteadyBurnChecked = false;
            SFI_FrontLCChecked = false;
            SRI_RLRearLCChecked = false;
            SFI_FrontILSChecked = false;
            SFI_FrontSIFZChecked = false;
            SRI_RearLowerILSChecked = false;
            SRU_RearUpperILSChecked = false;
            SFI_CruiseLightChecked = false;
            SFI_SceneRightChecked = false;
            SFI_SceneLeftChecked = false;
            SFI_SceneLightChecked = false;
            // Both front mode boxes and both rear section boxes become clickable again.
            SFI_FrontILSEnabled = true;
            SFI_FrontSIFZEnabled = true;
            SRI_RearLowerILSEnabled = true;
            SRU_RearUpperILSEnabled = true;
            // Hides all six SIFZ drop-downs, the same set the "Front SIFZ" reset hides.
            SFI_Cmb_SceneLightVisible = Visibility.Hidden;
            SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
            SFI_Cmb_SceneRightVisible = Visibility.Hidden;
            SFI_Cmb_TakedownVisible = Visibility.Hidden;
            SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
            SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
        }

        /// <summary>
        /// Ticks a kept pick of the input being opened (name, filed under the section parent) and
        /// its section, as the clicks that made it do; a pattern or SIFZ drop-down pick selects its
        /// entry, on the field with the state its pick left (the setters search the entries out).
        /// </summary>
        public void TickPick(string name, string parent)
        {
            // ILSParent takes the given parent whatever it is. A parent that matches no case ticks
            // no section.
            ILSParent = parent;
            switch (parent)
            {
                case "Front ILS":
                case "Front SIFZ":
                    // ILSType follows the front mode, so later option clicks take the matching
                    // path.
                    ILSType = parent;
                    // Both flags are assigned, so exactly one front mode box ends up ticked. As
                    // plain property sets, they add no nodes.
                    SFI_FrontILSChecked = parent == "Front ILS";
                    SFI_FrontSIFZChecked = parent == "Front SIFZ";
                    Grp_SFI_FrontEnabled = true;
                    break;

                case "Rear Lower ILS":
                    // The chained assignment sets the group flag true first and then sets the
                    // section box to that same value.
                    SRI_RearLowerILSChecked = Grp_SRI_RearLowerILSEnabled = true;
                    break;

                case "Rear Upper ILS":
                    SRU_RearUpperILSChecked = Grp_SRU_RearUpperILSEnabled = true;
                    break;
            }
            // Maps option names to their Checked flags. Setting a flag this way neither adds nor
            // searches, because only the option handlers touch the tree.
            var ticks = new Dictionary<string, Action>
            {
                { "ILS Front Dimming", () => SFI_DimmingChecked = true },
                { "ILS Flashing Takedown", () => SFI_FlashTakedownChecked = true },
                { "ILS Front Light Cutoff", () => SFI_FrontLCChecked = true },
                { "ILS White Light Cutoff", () => SFI_WhiteLCChecked = true },
                { "ILS Scene Light", () => SFI_SceneLightChecked = true },
                { "ILS Scene Left", () => SFI_SceneLeftChecked = true },
                { "ILS Scene Right", () => SFI_SceneRightChecked = true },
                { "ILS Takedown", () => SFI_TakedownChecked = true },
                { "ILS SteadyBurn", () => SFI_SteadyBurnChecked = true },
                { "ILS Cruise Light", () => SFI_CruiseLightChecked = true },
                { "ILS RearL Dimming", () => SRI_RLDimmingChecked = true },
                { "ILS RearL Light Cutoff", () => SRI_RLRearLCChecked = true },
                { "ILS RearL Work Light", () => SRI_RLWorkLightChecked = true },
                { "ILS RearL Cruise Light", () => SRI_RLCruiseLightChecked = true },
                { "ILS RearU Dimming", () => SRU_RUDimmingChecked = true },
                { "ILS URear Light Cutoff", () => SRU_RURearLCChecked = true },
                { "ILS RearU Work Light", () => SRU_RUWorkLightChecked = true },
                { "ILS RearU Cruise Light", () => SRU_RUCruiseLightChecked = true }
            };
            // Maps each drop-down list to an action that writes the backing index directly,
            // skipping the setter so nothing is removed or added. The pattern actions also record
            // the position and set the tracking flag, so the next change searches out the restored
            // entry. The SIFZ actions tick and show their drop-down.
            var lists = new Dictionary<ObservableCollection<string>, Action<int>>
            {
                { SFI_FrontPatterList, x => { _sFI_ILSFrontPatterSelectedIndex = ilsfPosition = x; ilsFFlag = true; RaisePropertyChanged("SFI_ILSFrontPatterSelectedIndex"); } },
                { SFI_FrontPatterIntersectionList, x => { _sFI_ILSFrontPatterIntersectionSelectedIndex = ilsfIPosition = x; ilsFIFlag = true; RaisePropertyChanged("SFI_ILSFrontPatterIntersectionSelectedIndex"); } },
                { SRI_RLPatternList, x => { _sRI_ILSRLPatternSelectedIndex = ilsRLPosition = x; ilsRLFlag = true; RaisePropertyChanged("SRI_ILSRLPatternSelectedIndex"); } },
                { SRI_RLIPatternList, x => { _sRI_ILSRLIPatternSelectedIndex = ilsRLIPosition = x; ilsRLIFlag = true; RaisePropertyChanged("SRI_ILSRLIPatternSelectedIndex"); } },
                { SRU_RUPatternList, x => { _sRU_ILSRUPatternSelectedIndex = ilsRUPosition = x; ilsRUFlag = true; RaisePropertyChanged("SRU_ILSRUPatternSelectedIndex"); } },
                { SRU_RUIPatternList, x => { _sRU_ILSRUIPatternSelectedIndex = ilsRUIPosition = x; ilsRUIFlag = true; RaisePropertyChanged("SRU_ILSRUIPatternSelectedIndex"); } },
                { SFI_SceneLightList, x => { _sFI_SceneLightSelectedIndex = x; RaisePropertyChanged("SFI_SceneLightSelectedIndex"); SFI_SceneLightChecked = true; SFI_Cmb_SceneLightVisible = Visibility.Visible; } },
                { SFI_SceneLeftList, x => { _sFI_SceneLeftSelectedIndex = x; RaisePropertyChanged("SFI_SceneLeftSelectedIndex"); SFI_SceneLeftChecked = true; SFI_Cmb_SceneLeftVisible = Visibility.Visible; } },
                { SFI_SceneRightList, x => { _sFI_SceneRightSelectedIndex = x; RaisePropertyChanged("SFI_SceneRightSelectedIndex"); SFI_SceneRightChecked = true; SFI_Cmb_SceneRightVisible = Visibility.Visible; } },
                { SFI_TakedownList, x => { _sFI_TakedownSelectedIndex = x; RaisePropertyChanged("SFI_TakedownSelectedIndex"); SFI_TakedownChecked = true; SFI_Cmb_TakedownVisible = Visibility.Visible; } },
                { SFI_SteadyBurnList, x => { _sFI_SteadyBurnSelectedIndex = x; RaisePropertyChanged("SFI_SteadyBurnSelectedIndex"); SFI_SteadyBurnChecked = true; SFI_Cmb_SteadyBurnVisible = Visibility.Visible; } },
                { SFI_CruiseLightList, x => { _sFI_CruiseLightSelectedIndex = x; RaisePropertyChanged("SFI_CruiseLightSelectedIndex"); SFI_CruiseLightChecked = true; SFI_Cmb_CruiseLightVisible = Visibility.Visible; } }
            };
            // Example: TickPick("ILS White Light Cutoff", "Front ILS") ticks Front ILS and the
            // white light cutoff box, and matches no list.
            if (ticks.ContainsKey(name))
            {
                ticks[name]();
            }
            // Contains compares whole entries. Example: "ILS Front Pattern 9" is only in
            // SFI_FrontPatterList, at index 9. The front pattern index becomes 9, ilsfPosition 9
            // and ilsFFlag true, so a later pick of 0 searches for that name.
            foreach (var list in lists.Where(x => x.Key.Contains(name)))
            {
                // The last child handed on, as the drop-down's own pick leaves it.
                Session.TreeChildData = name;
                // Example: "Takedown 2" restores the takedown index to 2. With TreeChildData set
                // to that name, a later "OFF" pick on that list finds it in structList, unlocks
                // the options and unticks the box.
                list.Value(list.Key.IndexOf(name));
            }
        }

        /// <summary>
        /// Central reset and lock table keyed by name. "Front ILS", "Front SIFZ", "Rear Lower ILS"
        /// and "Rear Upper ILS" untick a section's options and zero its pattern indexes. Those
        /// index setters remove tracked pattern entries. A SIFZ drop-down name disables every other
        /// front option and hides the other drop-downs, so only one is active. "SIFZ drop down"
        /// enables them all again. Unknown names do nothing.
        /// </summary>
        public void CheckBoxEnable(string value)
        {
            // Cases are matched by exact text, so the lock names passed from SFIOptionChanged must
            // match these labels character for character.
            switch (value)
            {
                case "Front ILS":
                    // The Checked flags are plain properties. Unticking them here removes nothing
                    // from the tree; within this case, only the index assignments below do.
                    SFI_DimmingChecked = false;
                    SFI_TakedownChecked = false;
                    SFI_FlashTakedownChecked = false;
                    SFI_FrontLCChecked = false;
                    SFI_WhiteLCChecked = false;
                    SFI_SceneLightChecked = false;
                    SFI_SceneRightChecked = false;
                    SFI_SceneLeftChecked = false;
                    SFI_SteadyBurnChecked = false;
                    SFI_CruiseLightChecked = false;
                    // These assignments go through the setters and start the remove cycle, so they
                    // must stay property assignments and not writes to the backing fields.
                    SFI_ILSFrontPatterSelectedIndex = 0;
                    SFI_ILSFrontPatterIntersectionSelectedIndex = 0;
                    break;

                case "Front SIFZ":
                    // The SIFZ reset unticks the same ten options as the Front ILS reset, hides
                    // the six drop-downs and unlocks before zeroing the indexes.
                    SFI_SceneLightChecked = false;
                    SFI_SceneLeftChecked = false;
                    SFI_SceneRightChecked = false;
                    SFI_TakedownChecked = false;
                    SFI_SteadyBurnChecked = false;
                    SFI_CruiseLightChecked = false;
                    SFI_DimmingChecked = false;
                    SFI_FlashTakedownChecked = false;
                    SFI_FrontLCChecked = false;
                    SFI_WhiteLCChecked = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    // A nested call into the "SIFZ drop down" case, which turns all ten front
                    // options back on.
                    CheckBoxEnable("SIFZ drop down");
                    SFI_ILSFrontPatterSelectedIndex = 0;
                    SFI_ILSFrontPatterIntersectionSelectedIndex = 0;
                    break;

                // Its own checkbox and drop-down are left untouched, so the installer can still
                // change or clear the chosen option.
                case "SceneLight":
                    // Lock for scene light: the other nine front options are disabled and the
                    // other five drop-downs hidden.
                    SFI_SceneLeftEnabled = false;
                    SFI_SceneRightEnabled = false;
                    SFI_TakedownEnabled = false;
                    SFI_SteadyBurnEnabled = false;
                    SFI_CruiseLightEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    break;

                // SceneLeft, SceneRight, TakeDown, SteadyBurn and Cruise Light follow the same
                // pattern. Each leaves out only its own box and drop-down.
                case "SceneLeft":
                    SFI_SceneLightEnabled = false;
                    SFI_SceneRightEnabled = false;
                    SFI_TakedownEnabled = false;
                    SFI_SteadyBurnEnabled = false;
                    SFI_CruiseLightEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    break;

                case "SceneRight":
                    SFI_SceneLightEnabled = false;
                    SFI_SceneLeftEnabled = false;
                    SFI_TakedownEnabled = false;
                    SFI_SteadyBurnEnabled = false;
                    SFI_CruiseLightEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    break;

                case "TakeDown":
                    SFI_SceneLightEnabled = false;
                    SFI_SceneLeftEnabled = false;
                    SFI_SceneRightEnabled = false;
                    SFI_SteadyBurnEnabled = false;
                    SFI_CruiseLightEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    break;

                case "SteadyBurn":
                    SFI_SceneLightEnabled = false;
                    SFI_SceneLeftEnabled = false;
                    SFI_SceneRightEnabled = false;
                    SFI_TakedownEnabled = false;
                    SFI_CruiseLightEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_CruiseLightVisible = Visibility.Hidden;
                    break;

                case "SIFZ drop down":
                    // The unlock sets every front option's Enabled flag back on but does not touch
                    // visibility. Drop-downs hidden by a lock stay hidden until their option is
                    // ticked again in SIFZ mode.
                    SFI_SceneLightEnabled = true;
                    SFI_SceneLeftEnabled = true;
                    SFI_SceneRightEnabled = true;
                    SFI_TakedownEnabled = true;
                    SFI_SteadyBurnEnabled = true;
                    SFI_CruiseLightEnabled = true;
                    SFI_DimmingEnabled = true;
                    SFI_FlashTakedownEnabled = true;
                    SFI_FrontLCEnabled = true;
                    SFI_WhiteLCEnabled = true;
                    break;

                case "Cruise Light":
                    SFI_SceneLightEnabled = false;
                    SFI_SceneLeftEnabled = false;
                    SFI_SceneRightEnabled = false;
                    SFI_TakedownEnabled = false;
                    SFI_SteadyBurnEnabled = false;
                    SFI_DimmingEnabled = false;
                    SFI_FlashTakedownEnabled = false;
                    SFI_FrontLCEnabled = false;
                    SFI_WhiteLCEnabled = false;
                    SFI_Cmb_SceneLightVisible = Visibility.Hidden;
                    SFI_Cmb_SceneLeftVisible = Visibility.Hidden;
                    SFI_Cmb_SceneRightVisible = Visibility.Hidden;
                    SFI_Cmb_TakedownVisible = Visibility.Hidden;
                    SFI_Cmb_SteadyBurnVisible = Visibility.Hidden;
                    break;

                case "Rear Lower ILS":
                    // Rear lower reset: unticks its four options, then zeroes both drop-downs,
                    // whose setters search out the tracked rear lower entries.
                    SRI_RLDimmingChecked = false;
                    SRI_RLRearLCChecked = false;
                    SRI_RLWorkLightChecked = false;
                    SRI_RLCruiseLightChecked = false;
                    SRI_ILSRLPatternSelectedIndex = 0;
                    SRI_ILSRLIPatternSelectedIndex = 0;
                    break;

                case "Rear Upper ILS":
                    // Rear upper reset, the same as rear lower. The rear Enabled flags are left
                    // alone, since no case locks them.
                    SRU_RUDimmingChecked = false;
                    SRU_RURearLCChecked = false;
                    SRU_RUWorkLightChecked = false;
                    SRU_RUCruiseLightChecked = false;
                    SRU_ILSRUPatternSelectedIndex = 0;
                    SRU_ILSRUIPatternSelectedIndex = 0;
                    break;
            }
        }

        #endregion Methods
    }
}
