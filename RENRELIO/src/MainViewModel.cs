using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using RENRELIO.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using static RENRELIO.Business.Enums;

namespace RENRELIO
{
    /// <summary>
    /// Main screen model: the configuration tree, the configuration being edited, the device view,
    /// the button-control panel and the device status of the TCP and USB transfers. SimpleIoc
    /// creates the single instance (ViewModelLocator); Instance hands out that same object. The
    /// constructor resolves no other view model that resolves this one (TopMenuViewModel does),
    /// so the two can be created in either order.
    /// </summary>
    public class MainViewModel : ExtendedViewModelBase
    {
        #region Construction

        /// <summary>
        /// Ticks of the countdown timer; timerPop, ProgressTimer and connectTimer drop by one per tick.
        /// </summary>
        private const int CountdownInterval = 100;

        /// <summary>
        /// Ticks of the USB reconnect wait (100 ms each) before the wait gives up: 60 seconds.
        /// </summary>
        private const int ReconnectTimeoutTicks = 600;

        private readonly System.Timers.Timer _countdownTimer = new System.Timers.Timer(CountdownInterval);

        /// <summary>
        /// True while the tree is rebuilt from stored data (file load, input switch); those node
        /// changes are not edits, so configChange and the SSP3000 data table stay untouched.
        /// </summary>
        private bool _isRebuilding;

        private int _reconnectTicks;
        private int _reconnectBusy;

        /// <summary>
        /// The tree gets its root nodes here, so view models built later (tab views, CN signal
        /// master) find them. The countdown timer runs on a pool thread, so the TCP waits end even
        /// while TCPControl.TCPFunction loops.
        /// </summary>
        public MainViewModel()
        {
            _buttonConfig = new ButtonConfigViewModel();
            _countdownTimer.Elapsed += CountdownTimer_Elapsed;
            BuildTree();
        }

        /// <summary>
        /// The instance SimpleIoc hands out, so both ways of reaching the main view model meet on one
        /// object.
        /// </summary>
        public static MainViewModel Instance
        {
            get { return ViewModelLocator.Instance.MainViewModelInstance; }
        }

        #endregion

        #region Configuration tree

        private static ObservableCollection<TreeItems> Roots
        {
            get { return ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList; }
        }

        /// <summary>
        /// One root node per tab value from Button Control (0) to Global Settings (16), aliases
        /// counted once, in value order, with TabId and TabType the value (values above 16 are
        /// captions, not tabs). The values have no gaps, so a root's index equals its TabId: the
        /// fixed indexes of the callers (lightbar 2, siren 4, ILS 7) and the TabId
        /// look-ups find the same nodes.
        /// </summary>
        private static void BuildTree()
        {
            var roots = new ObservableCollection<TreeItems>();
            foreach (TabTypes tab in Enum.GetValues(typeof(TabTypes)).Cast<TabTypes>().Where(x => x <= TabTypes.GLOBAL_SETTINGS).Distinct().OrderBy(x => (int)x))
            {
                roots.Add(new TreeItems(Enums.GetDescription(tab)) { TabId = (int)tab, TabType = tab, IsExpanded = true });
            }
            ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList = roots;
        }

        private static int RootIndex(TabTypes tabType)
        {
            var roots = Roots;
            return roots == null ? -1 : roots.IndexOf(roots.FirstOrDefault(x => x.TabId == (int)tabType));
        }

        /// <summary>
        /// Index of the Button Control root: the button's properties and its control mode.
        /// </summary>
        public int CBButton_Control
        {
            get { return RootIndex(TabTypes.BUTTONCONTROL); }
        }

        /// <summary>
        /// Index of the Control Head root (SSP3000 activate-button functions).
        /// </summary>
        public int CBControl_Head
        {
            get { return RootIndex(TabTypes.CONTROLHEAD); }
        }

        /// <summary>
        /// Tree index of the parent of the item being picked: the tree position the caller set
        /// before adding it.
        /// </summary>
        public int ParentNode
        {
            get { return Session.TreePosition; }
        }

        /// <summary>
        /// Set when the last add was refused because the function slots of the input are full.
        /// </summary>
        public bool OverLoadBTN { get; set; }

        /// <summary>
        /// Arms SearchTree; the search runs once and disarms it.
        /// </summary>
        public bool SearchSet { get; set; }

        /// <summary>
        /// Name of the node SearchTree removes.
        /// </summary>
        public string FindString { get; set; }

        /// <summary>
        /// Depth of parent nodes the selected input uses (3 for PA640 inputs).
        /// </summary>
        public int MaxParentNode { get; set; }

        /// <summary>
        /// Adds a function node under the root at treeIndex: under the step node and then the
        /// parent node when they are given (both made if missing), and under a node named title
        /// when sub is given (sub is then the function). A configId of 0 or more replaces the node
        /// with that Id there. For the SSP3000-style heads a pick without step is also written into
        /// Session.AllData (DataControl.FunctionLookUp), and is refused with OverLoadBTN when
        /// FunctPosition has reached FunctionQty and it takes a slot.
        /// </summary>
        public void FunctArrayIndex(int treeIndex, string title, string sub, int configId, string step = "", string parentTitle = "")
        {
            FunctArrayIndexAnyState(Convert.ToString(Session.ButtonStatus), treeIndex, title, sub, configId, step, parentTitle);
        }

        /// <summary>
        /// FunctArrayIndex for a given button state: the new nodes carry buttonState instead of
        /// the session's current state.
        /// </summary>
        public void FunctArrayIndexAnyState(string buttonState, int treeIndex, string title, string sub, int configId, string step = "", string parentTitle = "")
        {
            try
            {
                var roots = Roots;
                if (roots == null || treeIndex < 0 || treeIndex >= roots.Count || string.IsNullOrEmpty(title))
                {
                    return;
                }
                bool writeData = !_isRebuilding && Session.CurrentDevice != DeviceType.PA640 && string.IsNullOrEmpty(step) && treeIndex != CBButton_Control;
                if (writeData)
                {
                    SkipBaseSlots();
                }
                bool full = writeData && FunctionQty > 0 && FunctPosition >= FunctionQty;
                OverLoadBTN = false;

                TreeItems root = roots[treeIndex];
                TreeItems container = root;
                if (!string.IsNullOrEmpty(step))
                {
                    container = GetOrAddChild(container, step, root, buttonState, step);
                }
                if (!string.IsNullOrEmpty(parentTitle))
                {
                    container = GetOrAddChild(container, parentTitle, root, buttonState, step);
                }
                string name = title;
                if (!string.IsNullOrEmpty(sub))
                {
                    container = GetOrAddChild(container, title, root, buttonState, step);
                    name = sub;
                }
                if (configId >= 0)
                {
                    container.Children.Remove(container.Children.FirstOrDefault(x => x.Id == configId));
                }
                if (container.Children.Any(x => x.Name == name))
                {
                    return;
                }
                TreeItems node = NewNode(name, root, buttonState, step, configId >= 0 ? configId : 0);
                container.Children.Add(node);
                if (writeData)
                {
                    DataControl.LastOnPosition = FunctPosition;
                    DataControl.FunctionLookUp(name);
                    // A full input still takes a pick that writes no slot (a header option); one
                    // that wrote a slot is refused, and the record is written again without it.
                    if (full && DataControl.LastOnPosition >= 0)
                    {
                        container.Children.Remove(node);
                        OverLoadBTN = true;
                        WriteDataPicks();
                        return;
                    }
                    KeepPick(root, name, string.IsNullOrEmpty(sub) ? parentTitle : title, DataControl.LastOnPosition);
                    CalcRecordCkSum();
                }
                MarkChanged();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Adds (ADD) or removes (REMOVE, REMOVE_SINGLE: the node named title; REMOVE_ALL: every
        /// node) functions of the tab under the step node. An add is refused (false) when the
        /// input already holds FunctionQty functions in that step.
        /// </summary>
        public bool FunctionOperations(TabTypes tabType, string title, string sub, FunctionOperation operation, string step)
        {
            try
            {
                int index = RootIndex(tabType);
                if (index < 0)
                {
                    return false;
                }
                if (operation == FunctionOperation.ADD)
                {
                    if (FunctionQty > 0 && CountFunctions(step) >= FunctionQty)
                    {
                        return false;
                    }
                    FunctArrayIndex(index, title, sub, -1, step, "");
                    return !OverLoadBTN;
                }
                TreeItems container = string.IsNullOrEmpty(step) ? Roots[index] : Roots[index].Children.FirstOrDefault(x => x.Name == step);
                if (container == null)
                {
                    return false;
                }
                if (operation == FunctionOperation.REMOVE_ALL)
                {
                    container.Children.Clear();
                    MarkChanged();
                    return true;
                }
                return RemoveNode(container, title);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes the first node named FindString when SearchSet is armed: first under the root of
        /// the current tree position, then anywhere in the tree. Root nodes are never removed.
        /// </summary>
        public void SearchTree()
        {
            try
            {
                var roots = Roots;
                if (!SearchSet || roots == null || string.IsNullOrEmpty(FindString))
                {
                    return;
                }
                SearchSet = false;
                var ordered = roots.OrderBy(x => roots.IndexOf(x) == Session.TreePosition ? 0 : 1);
                foreach (TreeItems root in ordered.ToList())
                {
                    if (RemoveNode(root, FindString))
                    {
                        ReleasePick(FindString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Counts the functions of the input in the tree again after a removal and clears or sets
        /// OverLoadBTN to match FunctionQty.
        /// </summary>
        public void ButtonFuctionScan()
        {
            OverLoadBTN = FunctionQty > 0 && CountFunctions(null) >= FunctionQty;
        }

        /// <summary>
        /// The nodes in ascending Name order, as a new collection; each node keeps its children.
        /// </summary>
        public ObservableCollection<TreeItems> TreeItemsInOrder(ObservableCollection<TreeItems> items)
        {
            return items == null ? new ObservableCollection<TreeItems>() : new ObservableCollection<TreeItems>(items.OrderBy(x => x.Name));
        }

        /// <summary>
        /// Rebuilds the Button Control root for the input being edited: the property and mode
        /// nodes (those without a step) give way to its enabled state, priority, type, numbers of
        /// steps and OFF steps, beep, beep reminder, delay ON/OFF timers and primary operator and
        /// value, named as the property setters name them; its colour/state functions (under step
        /// nodes) stay. The control mode is added after it by ButonControl.
        /// </summary>
        public void LoadButtonControlITemsTree()
        {
            try
            {
                int index = CBButton_Control;
                if (index < 0)
                {
                    return;
                }
                TreeItems root = Roots[index];
                foreach (TreeItems node in root.Children.Where(x => string.IsNullOrEmpty(x.Step)).ToList())
                {
                    root.Children.Remove(node);
                }
                var properties = ButtonConfig == null ? null : ButtonConfig.PropertiesConfiguration;
                if (properties == null || string.IsNullOrEmpty(properties.ButtonName))
                {
                    return;
                }
                string state = Convert.ToString(Session.ButtonStatus);
                int position = 0;
                root.Children.Insert(position++, NewNode(properties.ButtonName + (properties.IsEnabled ? " : Enabled" : " : Disabled"), root, state, "", (int)TreeItem.IsEnabled));
                if (properties.Priority.HasValue)
                {
                    root.Children.Insert(position++, NewNode("Priority " + properties.Priority.Value, root, state, "", (int)TreeItem.Priority));
                }
                root.Children.Insert(position++, NewNode("Type: " + DescriptionToEnum.GetDescription(properties.Type), root, state, "", (int)TreeItem.Type));
                if (properties.Type == SirenPropertyType_t.STEP && properties.NumberOfSteps.HasValue)
                {
                    root.Children.Insert(position++, NewNode("Number of Steps " + properties.NumberOfSteps.Value, root, state, "", (int)TreeItem.NumberOfSteps));
                    root.Children.Insert(position++, NewNode("Number of OFF Steps " + properties.NumberOfOffSteps.GetValueOrDefault(), root, state, "", (int)TreeItem.NumberOfOffSteps));
                }
                // The primary value reads as its last setter writes it: the typed CAN value after
                // the CAN signal, the battery option, the CAN signal and event value, or the number.
                string primaryValue = properties.PrimaryValue.HasValue ? Convert.ToString(properties.PrimaryValue.Value) : null;
                if (primaryValue != null && properties.IsCANPropertiesVisible && !string.IsNullOrEmpty(properties.CanEventValueTextValue))
                {
                    primaryValue = properties.SelectedCANSignal + properties.CanEventValueTextValue;
                }
                else if (primaryValue != null && ViewModelLocator.Instance.PA640ViewModelInstance.PA640BatteryVDetect && properties.SelectedBatteryVoltagePrimaryValue != null && !string.IsNullOrEmpty(properties.SelectedBatteryVoltagePrimaryValue.Description))
                {
                    primaryValue = properties.SelectedBatteryVoltagePrimaryValue.Description;
                }
                else if (primaryValue != null && properties.SelectedVehicleEventValue != null && !string.IsNullOrEmpty(properties.SelectedCANSignal))
                {
                    primaryValue = properties.SelectedCANSignal + properties.SelectedVehicleEventValue.Description;
                }
                var operatorModel = properties.PrimaryOperator;
                var items = new[]
                {
                    new { Id = TreeItem.BeepEnabled, Name = properties.BeepEnabled.HasValue ? $"Beep Enabled {properties.BeepEnabled} Seconds" : null },
                    new { Id = TreeItem.BeepReminder, Name = properties.BeepReminder.HasValue ? $"Beep reminder {properties.BeepReminder} Seconds" : null },
                    new { Id = TreeItem.DelayOnTimer, Name = properties.DelayOnTimer.HasValue ? $"Delay ON timer {properties.DelayOnTimer} Seconds" : null },
                    new { Id = TreeItem.DelayOffTimer, Name = properties.DelayOffTimer.HasValue ? $"Delay OFF timer {properties.DelayOffTimer} Seconds" : null },
                    new { Id = TreeItem.PrimaryOper, Name = operatorModel == null ? null : "Primary Operator : " + (string.IsNullOrEmpty(operatorModel.Description) ? operatorModel.ToString() : operatorModel.Description) },
                    new { Id = TreeItem.PrimaryValue, Name = primaryValue == null ? null : "Primary Value : " + primaryValue }
                };
                foreach (var item in items.Where(x => x.Name != null))
                {
                    root.Children.Insert(position++, NewNode(item.Name, root, state, "", (int)item.Id));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Puts the control mode (e.g. "Push On/Off", "Timer") under the root at treeIndex, in place
        /// of the previous mode; the node carries exactly that Name.
        /// </summary>
        public void ButonControl(int treeIndex, string title)
        {
            var roots = Roots;
            if (roots == null || treeIndex < 0 || treeIndex >= roots.Count || string.IsNullOrEmpty(title))
            {
                return;
            }
            TreeItems root = roots[treeIndex];
            foreach (TreeItems mode in root.Children.Where(x => x.TreeValueType == TreeValueType.BUTTON_CONTROLS).ToList())
            {
                root.Children.Remove(mode);
            }
            TreeItems node = NewNode(title, root, Convert.ToString(Session.ButtonStatus), "", 0);
            node.TreeValueType = TreeValueType.BUTTON_CONTROLS;
            root.Children.Add(node);
        }

        /// <summary>
        /// Shows TimerList[timerIndex] as the only child of the Timer or Security Timer mode node; an
        /// index outside the list leaves the mode without a timer. On the SSP-style heads the timer
        /// is written into the record (DataControl.FunctionLookUp) and kept with the input under its
        /// mode, in place of the one before.
        /// </summary>
        public void AddRemoveTimerInTreeView(int timerIndex)
        {
            int index = CBButton_Control;
            if (index < 0)
            {
                return;
            }
            string timer = Enums.GetDescription(ButtonControlType.TIMER);
            string securityTimer = Enums.GetDescription(ButtonControlType.SECURITY_TIMER);
            TreeItems root = Roots[index];
            TreeItems mode = root.Children.FirstOrDefault(x => x.TreeValueType == TreeValueType.BUTTON_CONTROLS && (x.Name == timer || x.Name == securityTimer));
            if (mode == null)
            {
                return;
            }
            mode.Children.Clear();
            bool writeData = !_isRebuilding && Session.CurrentDevice != DeviceType.PA640;
            CommonModel kept = ButtonConfig.FunctionStepList.FirstOrDefault(x => IsDataPick(x) && x.ParentTitle == mode.Name);
            if (writeData && kept != null)
            {
                ReleasePick(kept.Title);
            }
            if (TimerList != null && timerIndex >= 0 && timerIndex < TimerList.Count)
            {
                mode.Children.Add(NewNode(TimerList[timerIndex], root, Convert.ToString(Session.ButtonStatus), "", 0));
                if (writeData)
                {
                    DataControl.FunctionLookUp(TimerList[timerIndex]);
                    KeepPick(root, TimerList[timerIndex], mode.Name, -1);
                    CalcRecordCkSum();
                    MarkChanged();
                }
            }
        }

        private static TreeItems NewNode(string name, TreeItems root, string buttonState, string step, int id)
        {
            return new TreeItems(name) { TabId = root.TabId, TabType = root.TabType, ButtonState = buttonState, Step = step, Id = id, IsExpanded = true };
        }

        /// <summary>
        /// A pick of an SSP-style input that went through DataControl.FunctionLookUp: a kept
        /// function with a title and no step (PA640 and popup functions are kept under a step).
        /// </summary>
        public static bool IsDataPick(CommonModel function)
        {
            return !string.IsNullOrEmpty(function.Title) && string.IsNullOrEmpty(function.Step);
        }

        /// <summary>
        /// Keeps a pick of an SSP-style input in the first free ON slot of the open input: its
        /// name, parent node, tab and the MID/PID/data FunctionLookUp wrote at slot of the input's
        /// record, so the input's tree, file and record can be made again from it. ParentId keeps
        /// the RelayDataFlag the lookup saw, which WriteDataPicks gives it again. A slot of -1 (a
        /// mode, which FunctionLookUp writes into the record's CTRLBtn) keeps the bytes of a blank slot.
        /// </summary>
        private void KeepPick(TreeItems root, string name, string parentTitle, int slot)
        {
            CommonModel function = FreeOnSlot();
            FunctionData data = slot < 0 ? new FunctionData() : Session.AllData[Session.ArrayPosition].StrData[slot];
            function.Title = name;
            function.ParentTitle = parentTitle;
            function.TabType = root.TabType;
            function.Step = string.Empty;
            function.FunctMID = data.FunctMID;
            function.FunctPID = data.FunctPID;
            function.FunctData = data.FunctData;
            function.ParentId = RelayDataFlag;
        }

        /// <summary>
        /// The first free ON slot of the open input, where a pick is kept. With none left (picks that
        /// take no record slot, such as relay options and header options, use slots too) a new one
        /// is added.
        /// </summary>
        private CommonModel FreeOnSlot()
        {
            CommonModel function = ButtonConfig.FunctionStepList.FirstOrDefault(x => string.IsNullOrEmpty(x.Title) && x.ButtonState == PA640ButtonStatus.ON);
            if (function == null)
            {
                function = new CommonModel { Id = (int)PA640ButtonStatus.ON, ButtonState = PA640ButtonStatus.ON };
                ButtonConfig.FunctionStepList.Add(function);
            }
            return function;
        }

        /// <summary>
        /// Keeps an option of a relay of the SSP3000/SSP2000 relay tab with the open input: in place
        /// of the relay's kept option named in same (a changed option replaces the old one; any
        /// other kept option of the relay named in same is freed), else in a free ON slot right
        /// after the relay's picks, so that DataControl.RelayPid adds it to the value the relay's
        /// row started. The input's record is then written again (WriteDataPicks) and the option
        /// keeps the bytes of its relay's slot.
        /// </summary>
        public void KeepRelayOption(string relay, string name, params string[] same)
        {
            try
            {
                List<CommonModel> functions = ButtonConfig.FunctionStepList;
                CommonModel row = functions.FirstOrDefault(x => IsDataPick(x) && x.Title == relay && string.IsNullOrEmpty(x.ParentTitle));
                List<CommonModel> old = functions.Where(x => IsDataPick(x) && x.ParentTitle == relay && same.Contains(x.Title)).ToList();
                if (row == null)
                {
                    return;
                }
                CommonModel function = old.FirstOrDefault() ?? FreeOnSlot();
                foreach (CommonModel freed in old.Skip(1))
                {
                    functions.Remove(freed);
                    functions.Add(FreeSlot(freed));
                }
                if (old.Count == 0)
                {
                    functions.Remove(function);
                    functions.Insert(functions.FindLastIndex(x => IsDataPick(x) && (x.Title == relay || x.ParentTitle == relay)) + 1, function);
                }
                function.Title = name;
                function.ParentTitle = relay;
                function.TabType = row.TabType;
                function.Step = string.Empty;
                function.ParentId = row.ParentId;
                WriteDataPicks();
                FunctionData data = Session.AllData[Session.ArrayPosition].StrData.Take(FunctionQty).LastOrDefault(x => x.FunctMID == row.FunctMID && x.FunctPID == row.FunctPID) ?? new FunctionData();
                function.FunctMID = data.FunctMID;
                function.FunctPID = data.FunctPID;
                function.FunctData = data.FunctData;
                MarkChanged();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// On the SSP-style heads, frees the kept pick named name of the open input and the picks
        /// under it (a blank slot of their state goes to the end of the list, as freed slots do) and
        /// writes the input's record, and the shared record 19, again without them.
        /// </summary>
        private void ReleasePick(string name)
        {
            List<CommonModel> functions = Session.CurrentDevice == DeviceType.PA640 ? new List<CommonModel>() : ButtonConfig.FunctionStepList.Where(x => IsDataPick(x) && (x.Title == name || x.ParentTitle == name)).ToList();
            if (functions.Count == 0)
            {
                return;
            }
            foreach (CommonModel function in functions)
            {
                ButtonConfig.FunctionStepList.Remove(function);
                ButtonConfig.FunctionStepList.Add(FreeSlot(function));
            }
            WriteDataPicks();
            WriteSharedTimers();
        }

        /// <summary>
        /// Record 19's TMRBtn holds the security timer of every input, and Button 14's own mode,
        /// timer and options: it is written again as Open writes it, from its base and, input by
        /// input in the order of their buttons, the picks each keeps that take no slot (modes,
        /// timers and header options, which write their own record again as it stands).
        /// </summary>
        private void WriteSharedTimers()
        {
            int open = Session.ArrayPosition;
            Session.AllData[19].TMRBtn = _baseData[19].TMRBtn;
            foreach (ButtonConfigViewModel config in Session.ButtonConfiguration.Union(new[] { ButtonConfig }).Where(x => x.Id >= 1 && x.Id <= 26).OrderBy(x => x.Id))
            {
                Session.ArrayPosition = config.Id.Value;
                foreach (CommonModel function in config.FunctionStepList.Where(x => IsDataPick(x) && x.FunctMID == 0).OrderBy(x => x.TabType != TabTypes.BUTTONCONTROL))
                {
                    DataControl.FunctionLookUp(function.Title);
                }
            }
            Session.ArrayPosition = open;
        }

        /// <summary>
        /// A blank function slot of the state of function, in its place.
        /// </summary>
        private static CommonModel FreeSlot(CommonModel function)
        {
            return new CommonModel { Id = function.Id, Step = Convert.ToString(function.ButtonState), ButtonState = function.ButtonState };
        }

        /// <summary>
        /// The Siren tab's check boxes, by the name their picks are kept under: each is ticked and,
        /// where another pick's lockout can grey it, enabled, with the options a tick of it disables
        /// (as a click and PA640DataTree.LoadTree disable them).
        /// </summary>
        private static readonly Dictionary<string, Action<SirenViewModel>> sirenTicks = new Dictionary<string, Action<SirenViewModel>>
        {
            { SirenViewModel.SF_Wail, x => { x.SFWailChecked = x.SFWailEnabled = true; x.PSWailCDEnabled = false; } },
            { SirenViewModel.PS_UnitrolWail, x => { x.PSUWailChecked = x.PSUWailEnabled = true; x.PSWailCDEnabled = false; } },
            { SirenViewModel.SF_Yelp, x => { x.SFYelpChecked = x.SFYelpEnabled = true; x.PSYelpCDEnabled = false; } },
            { SirenViewModel.PS_UnitrolYelp, x => { x.PSUYelpChecked = x.PSUYelpEnabled = true; x.PSYelpCDEnabled = false; } },
            { SirenViewModel.SF_Priority, x => x.SFPriorityChecked = x.SFPriorityEnabled = true },
            { SirenViewModel.SF_Manual, x => x.SFManualChecked = x.SFManualEnabled = true },
            { SirenViewModel.SF_AirHorn, x => x.SFAirHornChecked = x.SFAirHornEnabled = true },
            { SirenViewModel.PS_UnitrolAirHorn, x => x.PSUAirHornChecked = x.PSUAirHornEnabled = true },
            { "HiLow", x => x.PSHiLowChecked = x.PSHiLowEnabled = true },
            { SirenViewModel.PS_UnitrolHiLow, x => x.PSUHiLowChecked = x.PSUHiLowEnabled = true },
            { SirenViewModel.PS_UnitrolUltraHiLow, x => x.PSUUHiLowChecked = x.PSUUHiLowEnabled = true },
            { SirenViewModel.PS_UnitrolHetro, x => x.PSUHetroChecked = x.PSUHetroEnabled = true },
            { SirenViewModel.PS_UnitrolFutura, x => x.PSUFuturaChecked = x.PSUFuturaEnabled = true },
            { SirenViewModel.SC_StandBy, x => x.SSCStandbyChecked = x.SSCStandbyEnabled = true },
            { SirenViewModel.PS_ManualCoastDown, x => x.PSManualCDChecked = x.PSManualCDEnabled = true },
            { "HiLow Coast Down", x => x.PSHiLowCDChecked = x.PSHiLowCDEnabled = true },
            { SirenViewModel.PS_YelpCoastDown, x => { x.PSYelpCDChecked = x.PSYelpCDEnabled = true; x.SFYelpEnabled = x.PSUYelpEnabled = false; } },
            { SirenViewModel.PS_WailCoastDown, x => { x.PSWailCDChecked = x.PSWailCDEnabled = true; x.SFWailEnabled = x.PSUWailEnabled = false; } },
            { SirenViewModel.PS_PriorityCoastDown, x => x.PSPriorityCDChecked = x.PSPriorityCDEnabled = true },
            { SirenViewModel.SF_Radio, x => x.SFRadioChecked = x.SFRadioEnabled = true },
            { SirenViewModel.HC_HornRingTransfer, x => x.SCHornRingTransferChecked = true },
            { SirenViewModel.SC_AutoSweep, x => x.SSCAutoSweepChecked = x.SSCAutoSweepEnabled = true },
            { SirenViewModel.SC_ManualSweep, x => x.SSCManualSweepChecked = x.SSCManualSweepEnabled = true },
            { SirenViewModel.IC_SirenMute, x => x.ICSirenMuteChecked = true },
            { SirenViewModel.IC_Alarm, x => x.ICAlarmChecked = true },
            { "White Light Cutoff", x => x.ICLBWhiteLCChecked = true },
            { SirenViewModel.SC_OnPowerUp, x => x.SSCOnPowerUpChecked = true },
            { SirenViewModel.SC_SirenDependentDisable, x => x.SSCDepDisabledChecked = true },
            { SirenViewModel.HC_HRManual, x => x.HCHRManualChecked = true },
            { SirenViewModel.HC_HRAirHorn, x => x.HCHRAirHornChecked = true },
            { SirenViewModel.HC_HornRingOnPowerUp, x => x.SCHROnPowerUpChecked = true },
            { SirenViewModel.HC_TAPIIHornRing, x => x.HCTapIIHornRingChecked = true },
            { SirenViewModel.HC_HandsFree, x => x.HCHandsFreeChecked = true },
            { SirenViewModel.HC_UnitrolSweep, x => x.TickUnitrol(SirenViewModel.HC_UnitrolSweep) },
            { SirenViewModel.HC_UnitrolIntersection, x => x.TickUnitrol(SirenViewModel.HC_UnitrolIntersection) }
        };

        /// <summary>
        /// Writes the open input's record of Session.AllData again from its kept picks: the record
        /// (and record 27, which holds the OFF functions of record 3) gets back its function slots
        /// and timer byte as Open, a head load or a download left them (_baseData), then each kept
        /// pick goes through DataControl.FunctionLookUp again, in the slots the base leaves free
        /// (SkipBaseSlots), in the order it was picked, with the tree position, relay tab and
        /// rear-lower ILS state it was picked in (the caller's are given back); then the checksums
        /// are made.
        /// </summary>
        private void WriteDataPicks()
        {
            foreach (int record in OpenRecords())
            {
                // Record 19's TMRBtn holds the security timers of other inputs, so it stays (as
                // DataControl.ClearAllData keeps it).
                CopyRecord(_baseData[record], Session.AllData[record], record != 19);
            }
            FunctPosition = 0;
            var ils = ViewModelLocator.Instance.ILSSystemViewModelInstance;
            bool rearLower = ils.SRI_RearLowerILSChecked;
            int treePosition = Session.TreePosition;
            // The mode (and its timer) goes first: Exclusive and Security Timer set the whole
            // TMRBtn, which the other picks' bits (On Power Up) are added to.
            foreach (CommonModel function in ButtonConfig.FunctionStepList.Where(IsDataPick).OrderBy(x => x.TabType != TabTypes.BUTTONCONTROL).ToList())
            {
                Session.TreePosition = RootIndex(function.TabType);
                _keptRelayDataFlag = function.ParentId;
                ils.SRI_RearLowerILSChecked = function.ParentTitle == "Rear Lower ILS";
                SkipBaseSlots();
                DataControl.FunctionLookUp(function.Title);
            }
            SkipBaseSlots();
            _keptRelayDataFlag = null;
            ils.SRI_RearLowerILSChecked = rearLower;
            Session.TreePosition = treePosition;
            CalcRecordCkSum();
        }

        /// <summary>
        /// Moves the write cursor past the ON slots the open record's base holds (a download's
        /// functions no reader decodes, and those left between the slots of picks it read), so a
        /// pick that starts a slot never writes over them; not while ReadPicks writes the picks it
        /// reads over the slots they are read from.
        /// </summary>
        private void SkipBaseSlots()
        {
            while (!_isReading && FunctPosition < FunctionQty && _baseData[Session.ArrayPosition].StrData[FunctPosition].FunctMID != 0xFF)
            {
                FunctPosition++;
            }
        }

        /// <summary>
        /// True while ReadPicks reads a record through PA640DataTree.LoadTree.
        /// </summary>
        private bool _isReading;

        /// <summary>
        /// Each record of Session.AllData as Open, a head load (InitializeDataArray) or a download
        /// (TakeDownloadedData) left it: the base WriteDataPicks writes an input's picks over.
        /// </summary>
        private ButtonConfiguration[] _baseData;

        /// <summary>
        /// Copies the function slots, and with timer the TMRBtn, of record from into record to.
        /// </summary>
        private static ButtonConfiguration CopyRecord(ButtonConfiguration from, ButtonConfiguration to, bool timer)
        {
            if (timer)
            {
                to.TMRBtn = from.TMRBtn;
            }
            for (int i = 0; i < Session.ChildArraySize; i++)
            {
                to.StrData[i].FunctMID = from.StrData[i].FunctMID;
                to.StrData[i].FunctPID = from.StrData[i].FunctPID;
                to.StrData[i].FunctData = from.StrData[i].FunctData;
                to.StrData[i].FunctckSum = from.StrData[i].FunctckSum;
            }
            return to;
        }

        /// <summary>
        /// The records as they now stand become the base of WriteDataPicks.
        /// </summary>
        private void TakeBaseData()
        {
            _baseData = Session.AllData.Select(x => CopyRecord(x, new ButtonConfiguration(), true)).ToArray();
        }

        /// <summary>
        /// After a download the records hold the head's table: it becomes the base an opened input's
        /// picks are written over, the inputs' kept picks, which describe the table it replaced,
        /// are freed, and every input then keeps what its record holds (ReadPicks).
        /// </summary>
        public void TakeDownloadedData()
        {
            TakeBaseData();
            foreach (ButtonConfigViewModel config in Session.ButtonConfiguration)
            {
                config.FunctionStepList = config.FunctionStepList.Select(x => IsDataPick(x) ? FreeSlot(x) : x).ToList();
            }
            ViewModelLocator.Instance.SSP3000ViewModelInstance.WriteLoadedPicks(true);
        }

        /// <summary>
        /// Reads the open input's record into its kept picks through PA640DataTree.LoadTree, as if
        /// the user had picked them: in the state that covers all of the record's slots, each read
        /// function is written from the first slot on (over slots already read) and kept, and the
        /// mode LoadTree shows is kept before its timer, as a mode click keeps it. What was read
        /// then leaves the base: the slots of the kept functions, and the header options, which
        /// LoadTree reads whether set or not, as the base of a fresh record has them
        /// (InitializeDataArray); the record is written again from the base and the picks.
        /// </summary>
        public void ReadPicks()
        {
            int position = Session.ArrayPosition;
            Session.ButtonStatus = PA640ButtonStatus.OnAndOff;
            FunctPosition = 0;
            _isReading = true;
            PA640DataTree.LoadTree();
            _isReading = false;
            Session.ButtonStatus = PA640ButtonStatus.ON;
            TreeItems mode = Roots[CBButton_Control].Children.FirstOrDefault(x => x.TreeValueType == TreeValueType.BUTTON_CONTROLS);
            if (mode != null)
            {
                KeepPick(Roots[CBButton_Control], mode.Name, string.Empty, -1);
                // The time of a timer read from record 19 (a security timer's, or Button 14's own)
                // leaves record 19's base.
                if (mode.Name == Enums.GetDescription(ButtonControlType.SECURITY_TIMER) || (mode.Name == Enums.GetDescription(ButtonControlType.TIMER) && position == 19))
                {
                    _baseData[19].TMRBtn &= 0xF8;
                }
            }
            List<CommonModel> functions = ButtonConfig.FunctionStepList = ButtonConfig.FunctionStepList.OrderBy(x => !(IsDataPick(x) && x.TabType == TabTypes.BUTTONCONTROL && string.IsNullOrEmpty(x.ParentTitle))).ToList();
            ButtonConfiguration record = _baseData[position];
            foreach (CommonModel function in functions.Where(x => IsDataPick(x) && x.FunctMID != 0))
            {
                int slot = Array.FindIndex(record.StrData, 0, FunctionQty, x => x.FunctMID == function.FunctMID && x.FunctPID == function.FunctPID && x.FunctData == function.FunctData);
                if (slot >= 0)
                {
                    foreach (FunctionData free in new[] { record.StrData[slot], _baseData[OpenRecords().Last()].StrData[slot + Session.DataOffPosition] })
                    {
                        free.FunctMID = free.FunctPID = free.FunctData = 0xFF;
                        free.FunctckSum = 0xFF;
                    }
                }
            }
            ClearHeaderOptions(record, position);
            if (position == 25 && functions.Exists(x => x.Title == SirenViewModel.HC_UnitrolSweep || x.Title == SirenViewModel.HC_UnitrolIntersection))
            {
                record.TMRBtn |= 0x07;
            }
            WriteDataPicks();
        }

        /// <summary>
        /// In the base an input's picks are written over, the header options are off, as their
        /// unticked boxes show: On Power Up (TMRBtn 0x10) and, on the horn ring's record 25, Horn
        /// Ring On Power Up (0x08) and HR AirHorn (0x20, clear for HR Manual). Their picks alone set
        /// them.
        /// </summary>
        private static void ClearHeaderOptions(ButtonConfiguration record, int position)
        {
            record.TMRBtn &= (byte)(position == 25 ? 0xC7 : 0xEF);
        }

        /// <summary>
        /// The records of Session.AllData the open input writes: its own, and record 27, which holds
        /// the OFF functions of record 3.
        /// </summary>
        private static int[] OpenRecords()
        {
            return Session.ArrayPosition == 3 ? new[] { 3, 27 } : new[] { Session.ArrayPosition };
        }

        /// <summary>
        /// Computes the header checksum (DataControl.TotalCalcCkSum) of each of the open input's
        /// records (OpenRecords).
        /// </summary>
        private static void CalcRecordCkSum()
        {
            int open = Session.ArrayPosition;
            foreach (int record in OpenRecords())
            {
                Session.ArrayPosition = record;
                DataControl.TotalCalcCkSum();
            }
            Session.ArrayPosition = open;
        }

        private static TreeItems GetOrAddChild(TreeItems parent, string name, TreeItems root, string buttonState, string step)
        {
            TreeItems node = parent.Children.FirstOrDefault(x => x.Name == name);
            if (node == null)
            {
                node = NewNode(name, root, buttonState, step, 0);
                parent.Children.Add(node);
            }
            return node;
        }

        /// <summary>
        /// Removes the first node named name below parent (depth first).
        /// </summary>
        private bool RemoveNode(TreeItems parent, string name)
        {
            TreeItems node = parent.Children.FirstOrDefault(x => x.Name == name);
            if (node != null)
            {
                parent.Children.Remove(node);
                MarkChanged();
                return true;
            }
            return parent.Children.ToList().Any(child => RemoveNode(child, name));
        }

        /// <summary>
        /// Function nodes (leaves) of the input, in the step node named step when one is given;
        /// the Button Control and Global Settings roots do not count.
        /// </summary>
        private static int CountFunctions(string step)
        {
            var roots = Roots;
            if (roots == null)
            {
                return 0;
            }
            int count = 0;
            foreach (TreeItems root in roots.Where(x => x.TabType != TabTypes.BUTTONCONTROL && x.TabType != TabTypes.GLOBAL_SETTINGS))
            {
                var nodes = string.IsNullOrEmpty(step) ? root.Children : root.Children.Where(x => x.Name == step).SelectMany(x => x.Children);
                count += nodes.Sum(x => CountLeaves(x));
            }
            return count;
        }

        private static int CountLeaves(TreeItems node)
        {
            return node.Children.Count == 0 ? 1 : node.Children.Sum(x => CountLeaves(x));
        }

        /// <summary>
        /// Empties every root except Global Settings (the settings of the whole configuration).
        /// </summary>
        private static void ClearFunctionNodes()
        {
            var roots = Roots;
            if (roots == null)
            {
                return;
            }
            foreach (TreeItems root in roots.Where(x => x.TabType != TabTypes.GLOBAL_SETTINGS))
            {
                root.Children.Clear();
            }
        }

        private void MarkChanged()
        {
            if (!_isRebuilding)
            {
                configChange = true;
            }
        }

        #endregion

        #region Configuration being edited

        private ButtonConfigViewModel _buttonConfig;
        /// <summary>
        /// Configuration of the input being edited (properties, dependencies, function slots).
        /// </summary>
        public ButtonConfigViewModel ButtonConfig
        {
            get { return _buttonConfig; }
            set { _buttonConfig = value; RaisePropertyChanged("ButtonConfig"); }
        }

        private string _filePath;
        /// <summary>
        /// Path of the configuration file; FileName follows it.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                FileName = string.IsNullOrEmpty(value) ? string.Empty : Path.GetFileName(value);
                RaisePropertyChanged("FilePath");
            }
        }

        private string _fileName;
        /// <summary>
        /// Name of the configuration file, also sent to and read from the control head over TCP.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; RaisePropertyChanged("FileName"); }
        }

        /// <summary>
        /// Set before SaveData to make it load the file at FilePath instead of storing the input.
        /// </summary>
        public bool OpenFlag { get; set; }

        /// <summary>
        /// True when the configuration was edited after it was loaded or saved.
        /// </summary>
        public bool configChange { get; set; }

        /// <summary>
        /// Stores the configuration in Session.ButtonConfiguration, in place of the entry with the
        /// same object or Id (so entry positions, e.g. the global settings at 59, stay), else at
        /// the end; the blank configuration of no input is not stored. isSave marks the store made
        /// right before writing the file, which makes the configuration count as unchanged.
        /// </summary>
        public void AddConfiguration(ButtonConfigViewModel buttonConfig, bool isSave = true)
        {
            if (buttonConfig == null)
            {
                return;
            }
            var list = Session.ButtonConfiguration;
            int position = list.IndexOf(buttonConfig);
            if (position < 0 && buttonConfig.Id != null)
            {
                position = list.FindIndex(x => x.Id == buttonConfig.Id);
            }
            if (position >= 0)
            {
                list[position] = buttonConfig;
            }
            else if (buttonConfig.Id != null || buttonConfig != ButtonConfig)
            {
                list.Add(buttonConfig);
            }
            if (isSave)
            {
                configChange = false;
            }
        }

        /// <summary>
        /// With OpenFlag set it loads the configuration file at FilePath (XMLControl.PA640JSONRead);
        /// otherwise it stores the input being edited and empties its function nodes, so the next
        /// input starts with its own. isSilent keeps a failed load out of a message box.
        /// </summary>
        public void SaveData(bool isSilent = false)
        {
            try
            {
                if (OpenFlag)
                {
                    OpenFlag = false;
                    LoadConfigurationFile(isSilent);
                    return;
                }
                AddConfiguration(ButtonConfig, false);
                ClearFunctionNodes();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Replaces the configuration with the file's: empty list and tree, then the file's inputs,
        /// CAN selections and global settings. The property nodes the read leaves in the Button
        /// Control root belong to no input and are removed.
        /// </summary>
        private void LoadConfigurationFile(bool isSilent)
        {
            _isRebuilding = true;
            try
            {
                Session.ButtonConfiguration = new List<ButtonConfigViewModel>();
                ButtonConfig = new ButtonConfigViewModel();
                foreach (TreeItems root in Roots)
                {
                    root.Children.Clear();
                }
                if (File.Exists(FilePath))
                {
                    XMLControl.PA640JSONRead();
                }
                else if (!isSilent)
                {
                    MessageBox.Show("Configuration file not found: " + FilePath, "Load Configuration", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                if (!isSilent)
                {
                    MessageBox.Show("The configuration file could not be read: " + FilePath, "Load Configuration", MessageBoxButton.OK);
                }
            }
            finally
            {
                _isRebuilding = false;
                int index = CBButton_Control;
                if (index >= 0)
                {
                    Roots[index].Children.Clear();
                }
            }
        }

        /// <summary>
        /// Gives Session.AllData new button records (StrData of 60 slots each). The SSP3000-style
        /// heads then get DataControl.ClearAllData's 0xFF "free" marks, the base the picks are
        /// written over (TakeBaseData), and every input's record as its click writes it, with the
        /// picks the loaded inputs keep; the PA640 keeps zeros, which PA640DataTree reads as
        /// "nothing set".
        /// </summary>
        public void InitializeDataArray()
        {
            try
            {
                for (int i = 0; i < Session.AllData.Length; i++)
                {
                    Session.AllData[i] = new ButtonConfiguration();
                }
                if (Session.CurrentDevice != DeviceType.PA640)
                {
                    DataControl.ClearAllData();
                    TakeBaseData();
                    for (int i = 0; i < _baseData.Length; i++)
                    {
                        ClearHeaderOptions(_baseData[i], i);
                    }
                    ViewModelLocator.Instance.SSP3000ViewModelInstance.WriteLoadedPicks();
                    // The Siren tab marks the tones the loaded inputs already take.
                    DataTree.LoadSirenState();
                    ViewModelLocator.Instance.SirenViewModelInstance.SirenState();
                }
                FunctPosition = 0;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Opens input tag for editing: its stored configuration, or a new one named title. The
        /// steps of a step input are set on PA640ViewModel, missing function slots are added, and
        /// the tree is rebuilt from the configuration's functions.
        /// </summary>
        public void OpenSlider(int tag, string title, int type)
        {
            _isRebuilding = true;
            try
            {
                ButtonConfigViewModel config = Session.ButtonConfiguration.FirstOrDefault(x => x.Id == tag);
                if (config == null)
                {
                    config = new ButtonConfigViewModel { Id = tag };
                    config.PropertiesConfiguration.Tag = tag;
                }
                if (string.IsNullOrEmpty(config.PropertiesConfiguration.ButtonName))
                {
                    config.PropertiesConfiguration.ButtonName = title;
                }
                ButtonConfig = config;
                // The step selector (with double press) and the ON/OFF buttons show as the Type
                // setter shows them for the opened input's type; the ON/OFF buttons mark the state
                // being edited.
                var pa640 = ViewModelLocator.Instance.PA640ViewModelInstance;
                bool isStep = config.PropertiesConfiguration.Type == SirenPropertyType_t.STEP;
                pa640.NumberOfStepVisibility = config.PropertiesConfiguration.NumberOfStepVisibility = config.PropertiesConfiguration.IsDoublePressVisibility = isStep ? Visibility.Visible : Visibility.Collapsed;
                pa640.PA640OnOffButtonVisibility = isStep ? Visibility.Hidden : Visibility.Visible;
                pa640.BtnStatusOn = Session.ButtonStatus == PA640ButtonStatus.ON ? PA640ButtonStatus.ON : PA640ButtonStatus.None;
                pa640.BtnStatusOff = Session.ButtonStatus == PA640ButtonStatus.OFF ? PA640ButtonStatus.OFF : PA640ButtonStatus.None;
                // A button is open for editing, so its function tabs can be used.
                ViewModelLocator.Instance.ModulesTabViewModelInstance.TabBarEnabled = true;
                AddFunctionSlots(config);
                bool isDataHead = Session.CurrentDevice != DeviceType.PA640;
                if (isDataHead)
                {
                    if (!isStep)
                    {
                        SetSingleSirenStep();
                    }
                    // The mode radios and the timer drop-down show this input's kept mode and timer
                    // (ticked below), or none.
                    SetModeRadios(null);
                    SetTimerDropDown();
                    // The Siren tab and its function popups show this input's ticks.
                    ViewModelLocator.Instance.SirenViewModelInstance.ButtonStatusChange();
                }
                ClearFunctionNodes();
                LoadButtonControlITemsTree();
                foreach (CommonModel function in config.FunctionStepList.Where(x => !string.IsNullOrEmpty(x.Title)).ToList())
                {
                    int index = RootIndex(function.TabType);
                    if (index >= 0)
                    {
                        FunctArrayIndexAnyState(Convert.ToString(function.ButtonState), index, function.Title, "", -1, function.Step, function.ParentTitle);
                    }
                }
                if (isDataHead)
                {
                    // The record the click selected holds this input's picks over its base, and the
                    // next pick goes after them.
                    WriteDataPicks();
                    // The Siren, Lightbar and ILS tabs tick this input's picks, each free to untick, as
                    // a click on it does, and the kept mode is the mode node a new mode replaces.
                    var siren = ViewModelLocator.Instance.SirenViewModelInstance;
                    foreach (CommonModel function in config.FunctionStepList.Where(IsDataPick).ToList())
                    {
                        if (function.TabType == TabTypes.LIGHTBAR)
                        {
                            ViewModelLocator.Instance.LightbarViewModelInstance.TickPick(function.Title);
                        }
                        else if (function.TabType == TabTypes.ILSSYSTEM)
                        {
                            ViewModelLocator.Instance.ILSSystemViewModelInstance.TickPick(function.Title, function.ParentTitle);
                        }
                        else if (function.TabType == TabTypes.RELAYSSP3000)
                        {
                            ViewModelLocator.Instance.RelaySSP3000ViewModelInstance.TickPick(function.Title, function.ParentTitle);
                        }
                        else if (function.TabType == TabTypes.RELAYSSP2000)
                        {
                            ViewModelLocator.Instance.RelaySSP2000ViewModelInstance.TickPick(function.Title, function.ParentTitle);
                        }
                        else if (function.TabType == TabTypes.BUTTONCONTROL && !string.IsNullOrEmpty(function.ParentTitle))
                        {
                            SelectedTimerIndex = TimerList.IndexOf(function.Title);
                        }
                        else if (function.TabType == TabTypes.BUTTONCONTROL)
                        {
                            Roots[CBButton_Control].Children.First(x => x.Name == function.Title).TreeValueType = TreeValueType.BUTTON_CONTROLS;
                            SetModeRadios(DescriptionToEnum.GetValueFromDescription<ButtonControlType>(function.Title));
                            SetTimerDropDown();
                        }
                        else if (sirenTicks.ContainsKey(function.Title))
                        {
                            siren.CheckBoxEnable(function.Title);
                        }
                    }
                    // The ticks follow every pick's lockout, so each option the input keeps is
                    // enabled, free to untick, but for a tone kept with its Coast Down: Wail or
                    // Unitrol Wail with Wail Coast Down, or Yelp or Unitrol Yelp with Yelp Coast
                    // Down, where the later tick greys the other.
                    foreach (CommonModel function in config.FunctionStepList.Where(x => IsDataPick(x) && sirenTicks.ContainsKey(x.Title)))
                    {
                        sirenTicks[function.Title](siren);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                _isRebuilding = false;
            }
        }

        /// <summary>
        /// The SSP-style heads have no steps: their siren tab files its options under one unnamed
        /// step with the Id of the ON slots (PA640 inputs, and STEP inputs, get theirs from SetSteps).
        /// </summary>
        private static void SetSingleSirenStep()
        {
            ViewModelLocator.Instance.SirenViewModelInstance.StepList = new ObservableCollection<CommonModel> { new CommonModel { Id = (int)PA640ButtonStatus.ON, Title = string.Empty } };
            ViewModelLocator.Instance.SirenViewModelInstance.SelectedStepIndex = 0;
        }

        /// <summary>
        /// Tops up the free function slots (empty Title) that FunctionConfiguration fills: for a
        /// step input SIREN_MAX_FUNCTIONS / steps per PA640 step (Id and Step of the step), else
        /// SIREN_MAX_ON_OFF_FUNCTIONS for ON and for OFF.
        /// </summary>
        private static void AddFunctionSlots(ButtonConfigViewModel config)
        {
            var properties = config.PropertiesConfiguration;
            if (properties.Type == SirenPropertyType_t.STEP)
            {
                var pa640 = ViewModelLocator.Instance.PA640ViewModelInstance;
                int steps = properties.NumberOfSteps.HasValue && properties.NumberOfSteps.Value > 0 ? properties.NumberOfSteps.Value : 2;
                pa640.SetSteps(steps);
                foreach (CommonModel step in pa640.StepList)
                {
                    for (int n = config.FunctionStepList.Count(x => x.Id == step.Id); n < Session.SIREN_MAX_FUNCTIONS / steps; n++)
                    {
                        config.FunctionStepList.Add(new CommonModel { Id = step.Id, Step = step.Title });
                    }
                }
                return;
            }
            foreach (PA640ButtonStatus state in new[] { PA640ButtonStatus.ON, PA640ButtonStatus.OFF })
            {
                for (int n = config.FunctionStepList.Count(x => x.ButtonState == state); n < Session.SIREN_MAX_ON_OFF_FUNCTIONS; n++)
                {
                    config.FunctionStepList.Add(new CommonModel { Id = (int)state, Step = Convert.ToString(state), ButtonState = state });
                }
            }
        }

        /// <summary>
        /// A new property type drops the input's functions: the function nodes are emptied and the
        /// slots made again for the type. The property and mode nodes of the Button Control root
        /// (those without a step) stay.
        /// </summary>
        public void CleanTreeandFunctions(SirenPropertyType_t propertyType)
        {
            try
            {
                int index = CBButton_Control;
                var properties = index < 0 ? new List<TreeItems>() : Roots[index].Children.Where(x => string.IsNullOrEmpty(x.Step)).ToList();
                ClearFunctionNodes();
                properties.ForEach(x => Roots[index].Children.Add(x));
                ButtonConfig.FunctionStepList = new List<CommonModel>();
                AddFunctionSlots(ButtonConfig);
                MarkChanged();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// A new number of steps of a step input makes its PA640 steps and their function slots
        /// again; the functions of the old steps are dropped. Other inputs are left as they are.
        /// </summary>
        public void AddPA640SirenFunctionSteps()
        {
            if (ButtonConfig == null || ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.STEP)
            {
                return;
            }
            CleanTreeandFunctions(SirenPropertyType_t.STEP);
        }

        #endregion

        #region Device view

        private object _deviceView;
        /// <summary>
        /// Control-head view of the device, shown by DashboardPage's DeviceComponentContainer.
        /// </summary>
        public object DeviceView
        {
            get { return _deviceView; }
            set { _deviceView = value; RaisePropertyChanged("DeviceView"); }
        }

        /// <summary>
        /// Shows the device's control-head view (PA640View for the PA640, SSP3000View for the
        /// SSP3000, SSP2000 and PA300-CN heads) and makes the device the control head type.
        /// </summary>
        public void LoadDeviceView(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.PA640:
                    DeviceView = new Views.PA640View();
                    ControlHeadType = "PA640";
                    break;
                case DeviceType.SSP3000:
                    DeviceView = new Views.SSP3000View();
                    ControlHeadType = "SSP3000";
                    break;
                case DeviceType.SSP2000:
                    DeviceView = new Views.SSP3000View();
                    ControlHeadType = "SSP2000";
                    break;
                case DeviceType.PA300CN:
                    DeviceView = new Views.SSP3000View();
                    ControlHeadType = "PA300-CN";
                    break;
                default:
                    DeviceView = null;
                    break;
            }
            if (deviceType != DeviceType.PA640)
            {
                SetSingleSirenStep();
                // Their inputs have no ON/OFF states to switch between (the PA640's ON/OFF buttons).
                ViewModelLocator.Instance.SirenViewModelInstance.PA640OnOffButtonVisibility = Visibility.Collapsed;
            }
            ControlHeadVer(ControlHeadType);
        }

        /// <summary>
        /// Loads the default configuration of the model ("SSP3000", "SSP2000", "PA300-CN", "PA640")
        /// through the device menu, on the UI thread (TCPControl calls it from its own).
        /// </summary>
        public void LoadDefaults(string controlHeadType)
        {
            DeviceMenuId id = DeviceMenuId.Default_PA640;
            if (controlHeadType == "SSP3000")
            {
                id = DeviceMenuId.Default_SSP3000;
            }
            else if (controlHeadType == "SSP2000")
            {
                id = DeviceMenuId.Default_SSP2000;
            }
            else if (controlHeadType == "PA300-CN")
            {
                id = DeviceMenuId.Default_PA300CN;
            }
            Application.Current.Dispatcher.Invoke(new Action(() => ViewModelLocator.Instance.TopMenuViewModelInstance.LoadConfigCommandExecute((int)id)));
        }

        /// <summary>
        /// Makes the CtrlHDVer flag of the model true and the others false.
        /// </summary>
        public void ControlHeadVer(string controlHeadType)
        {
            CtrlHDVerSSP3000Flag = controlHeadType == "SSP3000";
            CtrlHDVerSSP2000Flag = controlHeadType == "SSP2000";
            CtrlHDVerPA300CNFlag = controlHeadType == "PA300-CN";
            CtrlHDVerPA640Flag = controlHeadType == "PA640";
        }

        /// <summary>
        /// Control head type of the configuration: "SSP3000", "SSP2000", "PA300-CN" or "PA640".
        /// </summary>
        public string ControlHeadType { get; set; }

        /// <summary>
        /// Control head type the TCP revision read reported.
        /// </summary>
        public string connectionControlHDType { get; set; }

        /// <summary>
        /// The configuration is for an SSP3000 head.
        /// </summary>
        public bool CtrlHDVerSSP3000Flag { get; set; }

        /// <summary>
        /// The configuration is for an SSP2000 head.
        /// </summary>
        public bool CtrlHDVerSSP2000Flag { get; set; }

        /// <summary>
        /// The configuration is for a PA300-CN head.
        /// </summary>
        public bool CtrlHDVerPA300CNFlag { get; set; }

        /// <summary>
        /// The configuration is for a PA640 head.
        /// </summary>
        public bool CtrlHDVerPA640Flag { get; set; }

        #endregion

        #region Button and panel state

        /// <summary>
        /// Maximum number of functions of the selected input.
        /// </summary>
        public int FunctionQty { get; set; }

        /// <summary>
        /// Next function slot of the selected record in Session.AllData.
        /// </summary>
        public int FunctPosition { get; set; }

        /// <summary>
        /// Running relay data of the relay pick being written.
        /// </summary>
        public int PidData { get; set; }

        /// <summary>
        /// Relay child node being filled by DataTree.
        /// </summary>
        public int RelayChildArray { get; set; }

        /// <summary>
        /// The RelayDataFlag kept with the pick WriteDataPicks writes again; null otherwise.
        /// </summary>
        private int? _keptRelayDataFlag;

        /// <summary>
        /// 1 when the relay tab of the head (SSP3000/SSP2000 relays) is open, 2 for the external
        /// relay tab, 0 otherwise: which relay table DataControl writes. While WriteDataPicks
        /// writes a kept pick again, the value kept with it.
        /// </summary>
        public int RelayDataFlag
        {
            get
            {
                if (_keptRelayDataFlag.HasValue)
                {
                    return _keptRelayDataFlag.Value;
                }
                var modules = ViewModelLocator.Instance.ModulesTabViewModelInstance;
                if (modules.Tabs == null || modules.SelectedTabIndex < 0 || modules.SelectedTabIndex >= modules.Tabs.Count)
                {
                    return 0;
                }
                TabTypes tab = modules.Tabs[modules.SelectedTabIndex].TabType;
                if (tab == TabTypes.RELAYSSP3000 || tab == TabTypes.RELAYSSP2000)
                {
                    return 1;
                }
                return tab == TabTypes.EXTERNALRELAY ? 2 : 0;
            }
        }

        /// <summary>
        /// Set by DataControl when the pick was a relay option.
        /// </summary>
        public int RelayFuncFlag { get; set; }

        /// <summary>
        /// Set by DataControl when the pick was an external relay option.
        /// </summary>
        public int ExtRelayFuncFlag { get; set; }

        /// <summary>
        /// Number of relay writes allowed for the relay pick.
        /// </summary>
        public int RelayPIDFlag { get; set; }

        /// <summary>
        /// Number of relay writes made for the relay pick.
        /// </summary>
        public int RelayPIDFunc { get; set; }

        /// <summary>
        /// Step positions of the SSP3000 LCRO steps.
        /// </summary>
        public int LCROStepPosition1 { get; set; }
        /// <summary>LCRO step 2 position.</summary>
        public int LCROStepPosition2 { get; set; }
        /// <summary>LCRO step 3 position.</summary>
        public int LCROStepPosition3 { get; set; }
        /// <summary>LCRO step 4 position.</summary>
        public int LCROStepPosition4 { get; set; }

        /// <summary>
        /// Step positions and flags of the SSP3000 signal master steps.
        /// </summary>
        public int SigStepPosition1 { get; set; }
        /// <summary>Signal master step 2 position.</summary>
        public int SigStepPosition2 { get; set; }
        /// <summary>Signal master step 3 position.</summary>
        public int SigStepPosition3 { get; set; }
        /// <summary>Signal master step 4 position.</summary>
        public int SigStepPosition4 { get; set; }
        /// <summary>Signal master step 1 flag.</summary>
        public int SigStepFlag1 { get; set; }
        /// <summary>Signal master step 2 flag.</summary>
        public int SigStepFlag2 { get; set; }
        /// <summary>Signal master step 3 flag.</summary>
        public int SigStepFlag3 { get; set; }
        /// <summary>Signal master step 4 flag.</summary>
        public int SigStepFlag4 { get; set; }

        /// <summary>
        /// Number of the lightbar pattern selected on the lightbar tab; 0 while the lightbar view
        /// model is still being created (none selected yet).
        /// </summary>
        public int Position
        {
            get { return GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.ContainsCreated<LightbarViewModel>() ? ViewModelLocator.Instance.LightbarViewModelInstance.SelectedLightbarTypePatternIndex : 0; }
        }

        /// <summary>
        /// Pattern list of the lightbar tab for the input kind: "Slide" (slide switch positions)
        /// gets the lightbar patterns, "Button" the intersection patterns.
        /// </summary>
        public void Pattern_Inter(string type)
        {
            ViewModelLocator.Instance.LightbarViewModelInstance.LBPatternText = type == "Slide" ? "Select Lightbar Pattern:" : "Select Intersection Pattern:";
        }

        private RelayCommand<object> _buttonControlRadioSelectionChangedCommand;
        /// <summary>
        /// Control mode chosen on the Button Control panel (a ButtonControlType or its description).
        /// </summary>
        public RelayCommand<object> ButtonControlRadioSelectionChangedCommand
        {
            get
            {
                return _buttonControlRadioSelectionChangedCommand
                    ?? (_buttonControlRadioSelectionChangedCommand = new RelayCommand<object>(ButtonControlRadioSelectionChangedCommandExecute));
            }
        }

        /// <summary>
        /// Sets the mode's radio, puts the mode into the Button Control root, offers the 4-20
        /// second timers for Timer and Security Timer, and writes the mode into the input's record
        /// of Session.AllData.
        /// </summary>
        public void ButtonControlRadioSelectionChangedCommandExecute(object value)
        {
            try
            {
                ButtonControlType type = value is ButtonControlType ? (ButtonControlType)value : DescriptionToEnum.GetValueFromDescription<ButtonControlType>(value);
                string text = Enums.GetDescription(type);
                SetModeRadios(type);
                ButonControl(CBButton_Control, text);
                SetTimerDropDown();

                if (Session.AllData[Session.ArrayPosition] != null)
                {
                    if (Session.CurrentDevice == DeviceType.PA640)
                    {
                        PA640DataControl.FunctionLookUp(text);
                    }
                    else
                    {
                        // The input keeps its mode as a pick, in place of the one before, so its
                        // record gets the mode again on reopening and after Open.
                        CommonModel mode = ButtonConfig.FunctionStepList.FirstOrDefault(x => IsDataPick(x) && x.TabType == TabTypes.BUTTONCONTROL);
                        if (mode != null)
                        {
                            ReleasePick(mode.Title);
                        }
                        // The record is written again with the mode first, as on reopening.
                        KeepPick(Roots[CBButton_Control], text, string.Empty, -1);
                        WriteDataPicks();
                    }
                }
                MarkChanged();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Offers the 4-20 second timers, none chosen, enabled and shown when the Timer or Security
        /// Timer radio is ticked, and hides them otherwise.
        /// </summary>
        private void SetTimerDropDown()
        {
            SelectedTimerIndex = -1;
            bool isTimer = RadioTimer || RadioSecurityTimer;
            if (isTimer)
            {
                TimerList = new ObservableCollection<string>(Enumerable.Range(1, 5).Select(i => (i * 4) + " Seconds"));
            }
            DDTimerEnabled = isTimer;
            CBTimerVisibility = isTimer ? Visibility.Visible : Visibility.Collapsed;
            ButtonConfig.PropertiesConfiguration.TimerVisiblity = CBTimerVisibility;
        }

        /// <summary>
        /// Ticks the radio of the mode type, or none for null.
        /// </summary>
        private void SetModeRadios(ButtonControlType? type)
        {
            RadioMomentary = type == ButtonControlType.MOMENTORY;
            RadioPushOnOff = type == ButtonControlType.PUSH_ON_OFF;
            RadioExclusive = type == ButtonControlType.EXCLUSIVE;
            RadioTimer = type == ButtonControlType.TIMER;
            RadioSecurityTimer = type == ButtonControlType.SECURITY_TIMER;
        }

        private bool _radioMomentary;
        /// <summary>Momentary mode chosen.</summary>
        public bool RadioMomentary
        {
            get { return _radioMomentary; }
            set { _radioMomentary = value; RaisePropertyChanged("RadioMomentary"); }
        }

        private bool _radioPushOnOff;
        /// <summary>Push On/Off mode chosen.</summary>
        public bool RadioPushOnOff
        {
            get { return _radioPushOnOff; }
            set { _radioPushOnOff = value; RaisePropertyChanged("RadioPushOnOff"); }
        }

        private bool _radioExclusive;
        /// <summary>Exclusive mode chosen.</summary>
        public bool RadioExclusive
        {
            get { return _radioExclusive; }
            set { _radioExclusive = value; RaisePropertyChanged("RadioExclusive"); }
        }

        private bool _radioTimer;
        /// <summary>Timer mode chosen.</summary>
        public bool RadioTimer
        {
            get { return _radioTimer; }
            set { _radioTimer = value; RaisePropertyChanged("RadioTimer"); }
        }

        private bool _radioSecurityTimer;
        /// <summary>Security Timer mode chosen.</summary>
        public bool RadioSecurityTimer
        {
            get { return _radioSecurityTimer; }
            set { _radioSecurityTimer = value; RaisePropertyChanged("RadioSecurityTimer"); }
        }

        private bool _grpButtonControlEnabled;
        /// <summary>The Button Control panel can be used.</summary>
        public bool GrpButtonControlEnabled
        {
            get { return _grpButtonControlEnabled; }
            set { _grpButtonControlEnabled = value; RaisePropertyChanged("GrpButtonControlEnabled"); }
        }

        private Visibility _buttonControlVisibility;
        /// <summary>Visibility of the Button Control panel.</summary>
        public Visibility ButtonControlVisibility
        {
            get { return _buttonControlVisibility; }
            set { _buttonControlVisibility = value; RaisePropertyChanged("ButtonControlVisibility"); }
        }

        private Visibility _activateButtonsVisibility;
        /// <summary>Visibility of the activate-buttons choices.</summary>
        public Visibility ActivateButtonsVisibility
        {
            get { return _activateButtonsVisibility; }
            set { _activateButtonsVisibility = value; RaisePropertyChanged("ActivateButtonsVisibility"); }
        }

        private Visibility _activateSlideSwitchVisibility;
        /// <summary>Visibility of the activate-slide-switch choices.</summary>
        public Visibility ActivateSlideSwitchVisibility
        {
            get { return _activateSlideSwitchVisibility; }
            set { _activateSlideSwitchVisibility = value; RaisePropertyChanged("ActivateSlideSwitchVisibility"); }
        }

        private Visibility _lblIgnitionTimerVisibility;
        /// <summary>Visibility of the ignition timer label.</summary>
        public Visibility LblIgnitionTimerVisibility
        {
            get { return _lblIgnitionTimerVisibility; }
            set { _lblIgnitionTimerVisibility = value; RaisePropertyChanged("LblIgnitionTimerVisibility"); }
        }

        private Visibility _rbMomentoryVisibility;
        /// <summary>Visibility of the Momentory radio.</summary>
        public Visibility RBMomentoryVisibility
        {
            get { return _rbMomentoryVisibility; }
            set { _rbMomentoryVisibility = value; RaisePropertyChanged("RBMomentoryVisibility"); }
        }

        private Visibility _rbPushOnOffVisibility;
        /// <summary>Visibility of the Push On/Off radio.</summary>
        public Visibility RBPushOnOffVisibility
        {
            get { return _rbPushOnOffVisibility; }
            set { _rbPushOnOffVisibility = value; RaisePropertyChanged("RBPushOnOffVisibility"); }
        }

        private Visibility _rbExclusiveVisibility;
        /// <summary>Visibility of the Exclusive radio.</summary>
        public Visibility RBExclusiveVisibility
        {
            get { return _rbExclusiveVisibility; }
            set { _rbExclusiveVisibility = value; RaisePropertyChanged("RBExclusiveVisibility"); }
        }

        private Visibility _rbTimerVisibility;
        /// <summary>Visibility of the Timer radio.</summary>
        public Visibility RBTimerVisibility
        {
            get { return _rbTimerVisibility; }
            set { _rbTimerVisibility = value; RaisePropertyChanged("RBTimerVisibility"); }
        }

        private Visibility _rbSecurityTimerVisibility;
        /// <summary>Visibility of the Security Timer radio.</summary>
        public Visibility RBSecurityTimerVisibility
        {
            get { return _rbSecurityTimerVisibility; }
            set { _rbSecurityTimerVisibility = value; RaisePropertyChanged("RBSecurityTimerVisibility"); }
        }

        private Visibility _rbIgnitionTimerVisibility;
        /// <summary>Visibility of the Ignition Timer radio.</summary>
        public Visibility RBIgnitionTimerVisibility
        {
            get { return _rbIgnitionTimerVisibility; }
            set { _rbIgnitionTimerVisibility = value; RaisePropertyChanged("RBIgnitionTimerVisibility"); }
        }

        private Visibility _rbAdvancedModeVisibility;
        /// <summary>Visibility of the Advanced Mode radio.</summary>
        public Visibility RBAdvancedModeVisibility
        {
            get { return _rbAdvancedModeVisibility; }
            set { _rbAdvancedModeVisibility = value; RaisePropertyChanged("RBAdvancedModeVisibility"); }
        }

        private Visibility _rbStepVisibility;
        /// <summary>Visibility of the Step radio.</summary>
        public Visibility RBStepVisibility
        {
            get { return _rbStepVisibility; }
            set { _rbStepVisibility = value; RaisePropertyChanged("RBStepVisibility"); }
        }

        private double _opacity = 1.0;
        /// <summary>
        /// Opacity of the main window (dimmed while a popup is open).
        /// </summary>
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.Opacity = value;
                }
                RaisePropertyChanged("Opacity");
            }
        }

        private bool _isPropertiesExpander;
        /// <summary>
        /// Properties expander open; PA640ViewModel's copy, which its open/close guards read,
        /// follows it.
        /// </summary>
        public bool IsPropertiesExpander
        {
            get { return _isPropertiesExpander; }
            set
            {
                _isPropertiesExpander = value;
                ViewModelLocator.Instance.PA640ViewModelInstance.IsPropertiesExpander = value;
                RaisePropertyChanged("IsPropertiesExpander");
            }
        }

        private bool _isDependenciesExpander;
        /// <summary>Dependencies expander open.</summary>
        public bool IsDependenciesExpander
        {
            get { return _isDependenciesExpander; }
            set { _isDependenciesExpander = value; RaisePropertyChanged("IsDependenciesExpander"); }
        }

        private bool _isVehicleIntegrationExpander;
        /// <summary>
        /// Vehicle Integration expander open; PA640ViewModel guards this expander with its
        /// IsDependenciesExpander, which follows it.
        /// </summary>
        public bool IsVehicleIntegrationExpander
        {
            get { return _isVehicleIntegrationExpander; }
            set
            {
                _isVehicleIntegrationExpander = value;
                ViewModelLocator.Instance.PA640ViewModelInstance.IsDependenciesExpander = value;
                RaisePropertyChanged("IsVehicleIntegrationExpander");
            }
        }

        private bool _isGlobalSettingsExpander;
        /// <summary>Global Settings expander open.</summary>
        public bool IsGlobalSettingsExpander
        {
            get { return _isGlobalSettingsExpander; }
            set { _isGlobalSettingsExpander = value; RaisePropertyChanged("IsGlobalSettingsExpander"); }
        }

        /// <summary>
        /// Opens or closes the Properties expander.
        /// </summary>
        public void PropertiesExpanderCommandExecute()
        {
            IsPropertiesExpander = !IsPropertiesExpander;
        }

        /// <summary>
        /// Opens or closes the Vehicle Integration expander.
        /// </summary>
        public void VehicleIntegrationExpanderCommandExecute()
        {
            IsVehicleIntegrationExpander = !IsVehicleIntegrationExpander;
        }

        /// <summary>
        /// Applies the saved global settings to the colour/state rows of the input being edited.
        /// The Global Settings view model keeps what the user set, so it is not reset here.
        /// </summary>
        public void InitGlobalSettings()
        {
            try
            {
                if (ButtonConfig.Id != null && ButtonConfig.PropertiesConfiguration.IsColorStateVisible)
                {
                    var pa640 = ViewModelLocator.Instance.PA640ViewModelInstance;
                    pa640.SetColorStateGlobalSettings(pa640.GetColorStateSettings(), PA640ButtonStatus.None);
                    ButtonConfig.PropertiesConfiguration.SetDefaultColorStateValues();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Colour picked for the ON state: the application's ON button brush, with which the lit ON
        /// status button of the PA640 panel draws.
        /// </summary>
        public void OnButtonColorSetResource(Color color)
        {
            Application.Current.Resources["OnButtonBrush"] = new SolidColorBrush(color);
        }

        /// <summary>
        /// Colour picked for the OFF state: the application's OFF button brush, with which the lit
        /// OFF status button of the PA640 panel draws.
        /// </summary>
        public void OFFButtonColorSetResource(Color color)
        {
            Application.Current.Resources["OFFButtonBrush"] = new SolidColorBrush(color);
        }

        #endregion

        #region Device status (TCP and USB)

        private string _connectionStatus;
        /// <summary>Progress text of the device transfer.</summary>
        public string ConnectionStatus
        {
            get { return _connectionStatus; }
            set { _connectionStatus = value; RaisePropertyChanged("ConnectionStatus"); }
        }

        private string _controlHeadStatus;
        /// <summary>Status of the connected control head.</summary>
        public string ControlHeadStatus
        {
            get { return _controlHeadStatus; }
            set { _controlHeadStatus = value; RaisePropertyChanged("ControlHeadStatus"); }
        }

        private string _controlHead2Status;
        /// <summary>When the control head was last programmed.</summary>
        public string ControlHead2Status
        {
            get { return _controlHead2Status; }
            set { _controlHead2Status = value; RaisePropertyChanged("ControlHead2Status"); }
        }

        private int _pbValue;
        /// <summary>Progress bar value (0-100) of the device transfer.</summary>
        public int PBValue
        {
            get { return _pbValue; }
            set { _pbValue = value; RaisePropertyChanged("PBValue"); }
        }

        private bool _menuStripEnabled = true;
        /// <summary>The menu can be used (false while a TCP transfer runs).</summary>
        public bool MenuStripEnabled
        {
            get { return _menuStripEnabled; }
            set { _menuStripEnabled = value; RaisePropertyChanged("MenuStripEnabled"); }
        }

        private bool _isBusy;
        /// <summary>A device transfer is running.</summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged("IsBusy"); }
        }

        /// <summary>Set when the last revision read ended.</summary>
        public bool ErrorFlag { get; set; }

        /// <summary>The connected head runs 1.0 firmware.</summary>
        public bool VersionOneFlag { get; set; }

        /// <summary>The connected control head is a 1.0 head.</summary>
        public bool VersionOneCHFlag { get; set; }

        /// <summary>Firmware revision of the connected head ("" when unknown or incompatible).</summary>
        public string chRevision { get; set; }

        /// <summary>Firmware version text of the connected head.</summary>
        public string chString { get; set; }

        /// <summary>Last reply of the control head.</summary>
        public string responseData { get; set; }

        private int _timerPop;
        /// <summary>Countdown (100 ms ticks) of the TCP connect wait.</summary>
        public int timerPop
        {
            get { return Volatile.Read(ref _timerPop); }
            set { Volatile.Write(ref _timerPop, value); _countdownTimer.Start(); }
        }

        private int _progressTimer;
        /// <summary>Countdown (100 ms ticks) of the TCP transfer pauses and reply wait.</summary>
        public int ProgressTimer
        {
            get { return Volatile.Read(ref _progressTimer); }
            set { Volatile.Write(ref _progressTimer, value); _countdownTimer.Start(); }
        }

        private int _connectTimer;
        /// <summary>Countdown (100 ms ticks) of the TCP revision read.</summary>
        public int connectTimer
        {
            get { return Volatile.Read(ref _connectTimer); }
            set { Volatile.Write(ref _connectTimer, value); _countdownTimer.Start(); }
        }

        /// <summary>
        /// Counts the three countdowns down on a pool thread, and stops once all reach 0.
        /// </summary>
        private void CountdownTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Volatile.Read(ref _timerPop) > 0)
            {
                Interlocked.Decrement(ref _timerPop);
            }
            if (Volatile.Read(ref _progressTimer) > 0)
            {
                Interlocked.Decrement(ref _progressTimer);
            }
            if (Volatile.Read(ref _connectTimer) > 0)
            {
                Interlocked.Decrement(ref _connectTimer);
            }
            if (timerPop <= 0 && ProgressTimer <= 0 && connectTimer <= 0)
            {
                _countdownTimer.Stop();
                // A countdown set between the test and Stop (its Start was then a no-op) restarts it.
                if (timerPop > 0 || ProgressTimer > 0 || connectTimer > 0)
                {
                    _countdownTimer.Start();
                }
            }
        }

        private RelayCommand _uploadTCPCommand;
        /// <summary>
        /// Sends the configuration and its file name to the control head over TCP.
        /// </summary>
        public RelayCommand UploadTCPCommand
        {
            get { return _uploadTCPCommand ?? (_uploadTCPCommand = new RelayCommand(UploadTCPCommandExecute)); }
        }

        /// <summary>
        /// TCPControl "Send_TCP" then "Send_FileName".
        /// </summary>
        public void UploadTCPCommandExecute()
        {
            RunTCP("Send_TCP", "Send_FileName");
        }

        private RelayCommand _downloadTCPCommand;
        /// <summary>
        /// Reads the configuration and its file name from the control head over TCP.
        /// </summary>
        public RelayCommand DownloadTCPCommand
        {
            get { return _downloadTCPCommand ?? (_downloadTCPCommand = new RelayCommand(DownloadTCPCommandExecute)); }
        }

        /// <summary>
        /// TCPControl "Receive_TCP" then "Receive_Filname".
        /// </summary>
        public void DownloadTCPCommandExecute()
        {
            RunTCP("Receive_TCP", "Receive_Filname");
        }

        private RelayCommand _revisionTCPCommand;
        /// <summary>
        /// Reads the firmware revision and model of the control head over TCP.
        /// </summary>
        public RelayCommand RevisionTCPCommand
        {
            get { return _revisionTCPCommand ?? (_revisionTCPCommand = new RelayCommand(RevisionTCPCommandExecute)); }
        }

        /// <summary>
        /// TCPControl "Receive_Revision".
        /// </summary>
        public void RevisionTCPCommandExecute()
        {
            RunTCP("Receive_Revision");
        }

        /// <summary>
        /// Runs the TCPControl steps in order on a background STA thread (their waits loop, and
        /// they may open the save dialog); the menu is disabled until they end.
        /// </summary>
        private void RunTCP(params string[] steps)
        {
            if (!MenuStripEnabled)
            {
                return;
            }
            MenuStripEnabled = false;
            IsBusy = true;
            var thread = new Thread(() =>
            {
                try
                {
                    foreach (string step in steps)
                    {
                        TCPControl.Instance.TCPFunction(step);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
                finally
                {
                    IsBusy = false;
                    MenuStripEnabled = true;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Tick of the USB reconnect wait after the PA640 was flashed and reset: stops its timer
        /// once the device is back, or after a minute without it.
        /// </summary>
        public void timerConectionWizard_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Interlocked.Exchange(ref _reconnectBusy, 1) == 1)
            {
                return;
            }
            try
            {
                var timer = sender as System.Timers.Timer;
                if (DeviceHelper.IsDeviceConnected())
                {
                    timer?.Stop();
                    _reconnectTicks = 0;
                    IsBusy = false;
                    ConnectionStatus = "PA640 connected.";
                }
                else if (++_reconnectTicks >= ReconnectTimeoutTicks)
                {
                    timer?.Stop();
                    _reconnectTicks = 0;
                    IsBusy = false;
                    ConnectionStatus = "PA640 not found. Please check the USB connection.";
                }
                else
                {
                    IsBusy = true;
                    ConnectionStatus = "Waiting for the PA640 to reconnect...";
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                Interlocked.Exchange(ref _reconnectBusy, 0);
            }
        }

        #endregion
    }
}
