/*
 * Models one relay output on the active relay tab as a bindable object, and writes the user's
 * choices for it into the shared function configuration. Changing OptionName or IsSelected on a
 * selected option, a pattern or phase choice on a selected option, or switching cruise or low
 * power on, builds a SirenFunctions/SubItems pair. That pair is passed to
 * RelayPA640ViewModelInstance.RemoveExistingItems and then to FunctionConfiguration.SaveFunction,
 * with the value 1 for pattern/phase entries and 2 for cruise/low-power entries. Deselecting runs
 * the reverse path, removing those entries and the option's node from the configuration tree. The
 * pattern/phase entry's Data byte comes from GetRelayFunctionDATValue, which spreads the two
 * option indexes over eight flag slots.
 */
using GalaSoft.MvvmLight.Ioc;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Common;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace RENRELIO
{
    /// <summary>
    /// Bindable state for a single relay option. PID, PWMPID, PWMCruiseValue and PWMLowPowerValue
    /// are plain properties set from outside; the saves copy them into each SubItems they build.
    /// Most setters here do configuration work as a side effect of assignment, so the order in
    /// which properties are assigned changes what gets saved.
    /// </summary>
    public class ActiveRelayHL : INotifyPropertyChanged
    {
        /// <summary>
        /// Raises PropertyChanged for the given name. Every caller passes a literal string, so
        /// renaming a property also means changing the string passed here.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used as both the function Id and the item ParentID in every save, and as the key passed
        /// to each RemoveExistingItems call, so changing it while selected leaves earlier entries
        /// under the old ID.
        /// </summary>
        public int PathFinderRelayID { get; set; }
        string _optionName;
        public string OptionName
        {
            get
            {  
                return _optionName;
            }
            set
            {
                // The old name is kept because the tree node to remove is still labelled with it;
                // the new name is stored before the re-save so SetSelectionRelayFunction saves
                // under it.
                var oldname = _optionName;
                _optionName = value;
                // Only a selected option has saved entries and a tree node, so for an unselected
                // option the new name is just stored and announced.
                if ((IsSelected))
                {
                    // Finds the position of the active-relay tab in the configuration tree; the
                    // index check below skips the tree cleanup when no such tab is found.
                    var relayTabIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ActiveRelayHL).FirstOrDefault());
                    if (relayTabIndex >= 0)
                    {
                        // Only child groups whose Name equals the current Session.ButtonStatus as
                        // text are searched, so nodes under other button states keep the old name.
                        foreach (var tree in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[relayTabIndex].Children.Where(x => x.Name == Convert.ToString(Session.ButtonStatus)).ToList())
                        {
                            var item = tree.Children.Where(x => x.Name == oldname).FirstOrDefault();
                            if (item != null)
                            {
                                tree.Children.Remove(item);
                            }
                        }
                    }
                    // Saves all entries again under the new name. The boolean result is ignored
                    // here, unlike in the IsSelected setter.
                    this.SetSelectionRelayFunction();
                }
                NotifyPropertyChanged("OptionName");
            }
        }        
        public string GroupName { get; set; }
        public byte MID { get; set; }
        public byte PID { get; set; }
        public byte PWMPID { get; set; }
        public byte PWMCruiseValue { get; set; }
        public byte PWMLowPowerValue { get; set; }
        bool _phaseEnabled;
        public bool PhaseEnabled
        {
            get
            {
                return _phaseEnabled;
            }
            set
            {
                _phaseEnabled = value;
                NotifyPropertyChanged("PhaseEnabled");
            }
        }
        bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // Selecting saves the option straight away; if that save fails the selection is
                // rolled back.
                if (_isSelected)
                {
                    if (!SetSelectionRelayFunction())
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // The field is reset directly rather than through the property, so the
                        // deselect cleanup in the else branch does not run. The notification at
                        // the end still fires, so a bound checkbox can show the unchecked state.
                        _isSelected = false;
                    }
                }
                else if (!_isSelected)
                {
                    // These removals must happen here: _isSelected is already false, so the
                    // IsCruise and IsLowPower setters called below skip their own removal, which
                    // needs IsSelected to be true.
                    if (IsCruise)
                    {
                        ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, "Cruise");
                    }
                    if (IsLowPower)
                    {
                        ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, "Low Power");
                    }
                    // Setting the flags to false does not save anything, since both setters only
                    // save when the new value is true.
                    IsCruise = false;
                    IsLowPower = false;
                    PhaseEnabled = false;
                    SubItems aItem = new SubItems();
                    // Rebuilds the name the pattern/phase entry was saved under. For example,
                    // "Triple 90" with "Phase 45" gives "Triple 90-Phase 45", and a phase with no
                    // pattern gives "-Phase 45".
                    string functionName = "";
                    if (SelectedPatternOption != null)
                    {
                        functionName = SelectedPatternOption.Name;
                    }
                    if (SelectedPhaseOption != null)
                    {
                        functionName += "-" + SelectedPhaseOption.Name;                        
                    }
                    // With neither option chosen the name stays empty and no removal by name is
                    // attempted.
                    if(functionName != "-" && functionName != "")
                    {
                        aItem.Name = functionName;
                        // The same name is removed with both group values, 1 and 2.
                        ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(1, OptionName, PathFinderRelayID, aItem.Name);
                        ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, aItem.Name);
                        // Clearing the choices after the removal is safe from re-saving: with
                        // IsSelected false, both setters only store null and notify.
                        SelectedPhaseOption = null;
                        SelectedPatternOption = null;                        
                    }
                    var relayTabIndex = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.IndexOf(ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)TabTypes.ActiveRelayHL).FirstOrDefault());
                    if (relayTabIndex >= 0)
                    {
                        foreach (var tree in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[relayTabIndex].Children.Where(x => x.Name == Convert.ToString(Session.ButtonStatus)).ToList())
                        {
                            // Removes the option's tree node by its current name from each group
                            // matching the current button status.
                            var item = tree.Children.Where(x => x.Name == OptionName).FirstOrDefault();
                            if (item != null)
                            {
                                tree.Children.Remove(item);
                            }
                        }
                    }
                }
                NotifyPropertyChanged("IsSelected");
            }
        }
        SubItems _selectedPhaseOption;
        public SubItems SelectedPhaseOption
        {
            get
            {
                return _selectedPhaseOption;
            }
            set
            {
                _selectedPhaseOption = value;
               
                // Saves only for a non-null value on a selected option. The null assignments made
                // during deselect just store the value.
                if (value != null && IsSelected)
                {
                    // The function carries the option name and relay ID; the item carries the
                    // combined name and the computed Data byte for group 1.
                    SirenFunctions function = new SirenFunctions();
                    SubItems aItem = new SubItems();
                    aItem.MID = Constants.PathFinder_RelayMID;
                    aItem.ParentID = this.PathFinderRelayID;                    
                    function.Name = OptionName;
                    function.Id = this.PathFinderRelayID;
                    aItem.IsChecked = true;
                    aItem.PID = PID;
                    string functionName = "";
                    if (SelectedPatternOption != null)
                    {
                        functionName = SelectedPatternOption.Name;
                    }
                    // The dash is always added here, even without a pattern. For example, "Random"
                    // with "Phase 180" gives "Random-Phase 180", and no pattern gives "-Phase
                    // 180".
                    aItem.Name = functionName + "-" + value.Name;
                    aItem.ParentID = PathFinderRelayID;
                    // Data is computed from both choices; with no pattern chosen,
                    // GetRelayFunctionDATValue returns the byte for eight zero slots whatever the
                    // phase.
                    aItem.Data = GetRelayFunctionDATValue(SelectedPatternOption, value);
                    // Removal with the same group value and name comes before the save; every save
                    // in this class follows this pattern.
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(1, OptionName, PathFinderRelayID, aItem.Name);
                    if (!FunctionConfiguration.Instance.SaveFunction(function, aItem, Convert.ToInt32(TabTypes.ActiveRelayHL), 1, false, 1))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // On failure the setter returns before notifying, but the new value has
                        // already been stored in the field.
                        return;
                    }
                }
                NotifyPropertyChanged("SelectedPhaseOption");
            }
        }
        ObservableCollection<SubItems> _phaseOptions;
        public ObservableCollection<SubItems> PhaseOptions
        {
            get
            {

                // Fills the list on first read, or again whenever it is empty, so assigning an
                // empty collection through the setter means the next read restores these eight
                // entries.
                if (_phaseOptions == null || (_phaseOptions != null && _phaseOptions.Count == 0))
                {
                    _phaseOptions = new ObservableCollection<SubItems>();
                    // ParentID is what GetRelayFunctionDATValue reads, so it must stay 0..7 in
                    // 45-degree steps. MID is the same PathFinder_RelayMID used for saves.
                    _phaseOptions.Add(new SubItems() { Name = "Phase 0", ParentID = 0, Data = 0, MID=Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 45", ParentID = 1, Data = 1, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 90", ParentID = 2, Data = 2, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 135", ParentID = 3, Data = 3, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 180", ParentID = 4, Data = 4, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 225", ParentID = 5, Data = 5, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 270", ParentID = 6, Data = 6, MID = Constants.PathFinder_RelayMID });
                    _phaseOptions.Add(new SubItems() { Name = "Phase 315", ParentID = 7, Data = 7, MID = Constants.PathFinder_RelayMID });
                }
                return _phaseOptions;
            }
            set
            {
                _phaseOptions = value;
                this.NotifyPropertyChanged("PhaseOptions");
            }
        }

        SubItems _selectedPatternOption;
        public SubItems SelectedPatternOption
        {
            get
            {
                return _selectedPatternOption;
            }
            set
            {
                _selectedPatternOption = value;
                if (value != null && IsSelected)
                {
                    // OFF and ON take no phase, so the phase picker is disabled and the phase is
                    // forced to "Phase 0".
                    if (value.Name == "OFF" || value.Name == "ON")
                    {
                        PhaseEnabled = false;
                        // Both branches choose "Phase 0"; when it is already selected nothing is
                        // reassigned.
                        if (this.SelectedPhaseOption != null && this.SelectedPhaseOption.Name != "Phase 0")
                        {
                            // Assigning through the property runs the phase setter. Because
                            // IsSelected is true and _selectedPatternOption already holds the new
                            // value, that setter saves "OFF-Phase 0" (or "ON-Phase 0") itself, and
                            // the code below then removes and saves the same name again.
                            this.SelectedPhaseOption = this.PhaseOptions.Where(x => x.Name == "Phase 0").FirstOrDefault();
                        }
                        else if (this.SelectedPhaseOption == null)
                        {
                            this.SelectedPhaseOption = this.PhaseOptions.Where(x => x.Name == "Phase 0").FirstOrDefault();
                        }
                    }
                    else
                    {
                        // Every other pattern allows a phase choice.
                        PhaseEnabled = true;
                    }                    
                    SirenFunctions function = new SirenFunctions();
                    SubItems aItem = new SubItems();
                    aItem.MID = Constants.PathFinder_RelayMID;                  
                    function.Name = OptionName;
                    function.Id = this.PathFinderRelayID;
                    aItem.IsChecked = true;
                    aItem.PID = PID;                  
                    // The name is the pattern alone, or pattern and phase joined by a dash. For
                    // example, "Single 122" with "Phase 270" gives "Single 122-Phase 270".
                    string functionName = value.Name;                    
                    if (SelectedPhaseOption != null)
                    {
                        functionName = functionName + "-" + SelectedPhaseOption.Name;                     
                    }
                    aItem.Name = functionName;
                    aItem.ParentID = PathFinderRelayID;
                    // The pattern is passed first; GetRelayFunctionDATValue reads its ParentID
                    // into the five low-order slots.
                    aItem.Data = GetRelayFunctionDATValue(value, SelectedPhaseOption);
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(1, OptionName, PathFinderRelayID, aItem.Name);
                    if (!FunctionConfiguration.Instance.SaveFunction(function, aItem, Convert.ToInt32(TabTypes.ActiveRelayHL), 1, false, 1))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        return;
                    }
                }
                NotifyPropertyChanged("SelectedPatternOption");
            }
        }
        ObservableCollection<SubItems> _patternOptions;
        public ObservableCollection<SubItems> PatternOptions
        {
            get
            {

                // Same lazy fill as PhaseOptions. The 25 patterns use ParentID 0..24, which fits
                // the five slots GetRelayFunctionDATValue writes for the pattern.
                if (_patternOptions == null || (_patternOptions != null && _patternOptions.Count == 0))
                {
                    _patternOptions = new ObservableCollection<SubItems>();
                    _patternOptions.Add(new SubItems() { Name = "OFF", ParentID = 0, Data = 0, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "ON", ParentID = 1, Data = 1, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Triple 92.3", ParentID = 2, Data = 2, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Triple 90", ParentID = 3, Data = 3, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Single 122", ParentID = 4, Data = 4, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Single 75", ParentID = 5, Data = 5, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Single 90", ParentID = 6, Data = 6, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Single 113", ParentID = 7, Data = 7, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Random", ParentID = 8, Data = 8, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Single 75", ParentID = 9, Data = 9, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Single 120", ParentID = 10, Data = 10, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Double 80", ParentID = 11, Data = 11, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Double 120", ParentID = 12, Data = 12, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Triple 80", ParentID = 13, Data = 13, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Triple 120", ParentID = 14, Data = 14, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Quad 60", ParentID = 15, Data = 15, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Quad 75", ParentID = 16, Data = 16, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Quad 95", ParentID = 17, Data = 17, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Federal Pulse Quad 75", ParentID = 18, Data = 18, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Quint 75", ParentID = 19, Data = 19, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common 7x", ParentID = 20, Data = 20, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Single Quad", ParentID = 21, Data = 21, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Decelerating", ParentID = 22, Data = 22, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Common Accelerating", ParentID = 23, Data = 23, MID = Constants.PathFinder_RelayMID });
                    _patternOptions.Add(new SubItems() { Name = "Cruise Flicker", ParentID = 24, Data = 24, MID = Constants.PathFinder_RelayMID });
                }
                return _patternOptions;
            }
            set
            {
                _patternOptions = value;
                this.NotifyPropertyChanged("PatternOptions");
            }
        }

        bool _isCruise;
        public bool IsCruise
        {
            get
            {
                return _isCruise;
            }
            set
            {
                // Removes the saved "Cruise" entry only when cruise goes from on to off on a
                // selected option.
                if(this.IsCruise == true && this.IsSelected == true && value == false)
                {
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, "Cruise");
                }
                _isCruise = value;
                if (_isCruise)
                {
                    // Cruise and low power exclude each other. Turning low power off through its
                    // property removes its entry when selected, and does not recurse back here,
                    // because its save branch only runs for true.
                    if (IsLowPower)
                    {
                        IsLowPower = false;
                    }
                    // Unlike the setters above, this save runs whether or not the option is
                    // selected.
                    SirenFunctions function = new SirenFunctions();
                    SubItems aItem = new SubItems();
                    aItem.MID = Constants.PathFinder_RelayMID;
                    aItem.ParentID = this.PathFinderRelayID;
                    // Cruise is stored as its own entry with the PWM PID and the cruise duty
                    // value, not the pattern PID and packed byte.
                    aItem.PID = this.PWMPID;
                    aItem.Data = this.PWMCruiseValue;
                    function.Name = OptionName;
                    function.Id = this.PathFinderRelayID;
                    aItem.IsChecked = true;
                    aItem.Name = "Cruise";
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, aItem.Name);
                    // Saved with the value 2, which keeps it apart from the pattern/phase entry
                    // saved with 1.
                    if (!FunctionConfiguration.Instance.SaveFunction(function, aItem, Convert.ToInt32(TabTypes.ActiveRelayHL), 2, false, 2))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        // On failure the flag is reverted through the field and no notification is
                        // raised, so a bound control is not told of the revert.
                        _isCruise = false;
                        return;
                    }
                }
                NotifyPropertyChanged("IsCruise");
            }
        }
        bool _isLowPower;
        public bool IsLowPower
        {
            // Mirrors IsCruise: clearing removes the "Low Power" entry when selected, and setting
            // clears cruise and saves with PWMPID and PWMLowPowerValue.
            get
            {
                return _isLowPower;
            }
            set
            {
                if (this.IsLowPower == true && this.IsSelected == true && value == false)
                {
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, "Low Power");
                }
                _isLowPower = value;
                if (_isLowPower)
                {
                    if (IsCruise)
                    {
                        IsCruise = false;
                    }
                    SirenFunctions function = new SirenFunctions();
                    SubItems aItem = new SubItems();
                    aItem.MID = Constants.PathFinder_RelayMID;
                    aItem.ParentID = this.PathFinderRelayID;
                    function.Name = OptionName;
                    function.Id = this.PathFinderRelayID;
                    aItem.IsChecked = true;
                    aItem.ParentID = PathFinderRelayID;
                    aItem.PID = PWMPID;
                    aItem.Data = PWMLowPowerValue;
                    aItem.Name = "Low Power";
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, aItem.Name);
                    if (!FunctionConfiguration.Instance.SaveFunction(function, aItem, Convert.ToInt32(TabTypes.ActiveRelayHL), 2, false, 2))
                    {
                        FunctionConfiguration.Instance.ShowErrorMessage();
                        _isLowPower = false;
                        return;
                    }
                }
                NotifyPropertyChanged("IsLowPower");
            }
        }
        /// <summary>
        /// Saves every entry this option needs: first the pattern/phase entry with 1, then the
        /// cruise or low-power entry with 2. It returns false at the first failed save, and true
        /// when each attempted save succeeds. It is called when the option is selected or renamed
        /// while selected.
        /// </summary>
        public bool SetSelectionRelayFunction()
        {
            bool results = false;
            SirenFunctions aFunction = new SirenFunctions();
            SubItems item = new SubItems();
            item.MID = Constants.PathFinder_RelayMID;
            item.ParentID = this.PathFinderRelayID;
            aFunction.Name = this.OptionName;
            aFunction.Id = this.PathFinderRelayID;
            item.IsChecked = true;
            item.ParentID = this.PathFinderRelayID;
            // The item starts with an empty name, so an option with no pattern or phase still gets
            // a group-1 entry named "".
            item.Name = "";
            item.PID = PID;
            string functionName = "";
            if (SelectedPatternOption != null)
            {
                functionName = SelectedPatternOption.Name;
                // Applies the same phase-enable rule as the pattern setter, but does not force
                // "Phase 0".
                if (SelectedPatternOption.Name == "OFF" || SelectedPatternOption.Name == "ON")
                {
                    PhaseEnabled = false;
                }
                else
                {
                    PhaseEnabled = true;
                }
            }
            
            if(SelectedPhaseOption != null)
            {
                // Unlike the phase setter, a phase with no pattern gives just "Phase 45", with no
                // leading dash.
                if (functionName != "")
                    functionName = functionName + "-" + SelectedPhaseOption.Name;
                else
                    functionName = SelectedPhaseOption.Name;
            }
            if (functionName != "")
            {
                item.PID = PID;
                item.Name = functionName;                
                // The phase and pattern are read from the properties and passed to the method's
                // same-named parameters.
                item.Data = GetRelayFunctionDATValue(SelectedPatternOption, SelectedPhaseOption);
                ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(1, OptionName, PathFinderRelayID, item.Name);
                results = FunctionConfiguration.Instance.SaveFunction(aFunction, item, Convert.ToInt32(TabTypes.ActiveRelayHL), 1, false, 1);
            }
            else
            {
                // With no choices made, the empty-named entry is removed and saved, leaving Data
                // as set on the new item.
                ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(1, OptionName, PathFinderRelayID, item.Name);
                results = FunctionConfiguration.Instance.SaveFunction(aFunction, item, Convert.ToInt32(TabTypes.ActiveRelayHL), 1, false, 1);
            }
            if (!results)
                return false;
            // The same item object is changed in place for the second save: name, PID and Data are
            // overwritten, while MID, ParentID and IsChecked carry over. Only one of cruise and
            // low power is saved, with cruise checked first.
            if (IsCruise)
            {
                item.Name = "Cruise";
                item.PID = PWMPID;                
                item.Data = PWMCruiseValue;
                ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, item.Name);
                results = FunctionConfiguration.Instance.SaveFunction(aFunction, item, Convert.ToInt32(TabTypes.ActiveRelayHL), 2, false, 2);
            }
            else if(IsLowPower)
            {
                item.Name = "Low Power";
                item.PID = PWMPID;
                item.Data = PWMLowPowerValue;
                ViewModelLocator.Instance.RelayPA640ViewModelInstance.RemoveExistingItems(2, OptionName, PathFinderRelayID, item.Name);
                results = FunctionConfiguration.Instance.SaveFunction(aFunction, item, Convert.ToInt32(TabTypes.ActiveRelayHL), 2, false, 2);
            }
            if (!results)
                return false;
            return results;
        }
        /// <summary>
        /// Packs the pattern and phase choices into eight 0/1 slots, then turns them into one byte
        /// through CommonHelpers.ConvertByteArraytoByte. Both choices are read by ParentID, not
        /// Data. The parameters shadow the properties of the same names, so callers decide which
        /// options are used.
        /// </summary>
        public Byte GetRelayFunctionDATValue(SubItems SelectedPatternOption, SubItems SelectedPhaseOption)
        {
            // Each slot holds 0 or 1; slots 0–2 hold the phase index and slots 3–7 the pattern
            // index, most significant slot first.
            byte[] result = new byte[8];
            // With no pattern the phase is ignored too, and all eight slots stay 0.
            if(SelectedPatternOption != null)
            {
                if(SelectedPhaseOption != null)
                {
                    // Writes the phase index 0..7 as three binary digits in slots 0–2. For
                    // example, Phase 225 has ParentID 5 = 101, so slots 0 and 2 are set. Index 0,
                    // or any value outside 1..7, matches no case and leaves the slots at 0.
                    switch (SelectedPhaseOption.ParentID)
                    {
                        case 1:
                           result[2] = 1;
                            break;
                        case 2:
                            result[1] = 1; break;
                        case 3:
                            result[1] = result[2] = 1; break;
                        case 4:
                            result[0] = 1; break;
                        case 5:
                            result[0] = result[2] = 1; break;
                        case 6:
                            result[0] = result[1] = 1; break;
                        case 7:
                            result[0] = result[1] = result[2] = 1; break;
                    }
                }
                // Writes the pattern index 0..24 as five binary digits in slots 3–7. For example,
                // "Single 75" has ParentID 5 = 00101, so slots 5 and 7 are set, and "Cruise
                // Flicker" has 24 = 11000, so slots 3 and 4 are set. Together with Phase 90
                // (ParentID 2, slot 1) the array becomes {0,1,0,0,0,1,0,1}.
                switch (SelectedPatternOption.ParentID)
                {
                    case 1:
                        result[7] = 1; break;
                    case 2:
                        result[6] = 1; break;
                    case 3:
                        result[6] = result[7] = 1; break;
                    case 4:
                        result[5] = 1; break;
                    case 5:
                        result[5] = result[7] = 1; break;
                    case 6:
                        result[5] = result[6] = 1; break;
                    case 7:
                        result[5] = result[6] = result[7] = 1; break;
                    case 8:
                        result[4] = 1; break;
                    case 9:
                        result[4] = result[7] = 1; break;
                    case 10:
                        result[4] = result[6] = 1; break;
                    case 11:
                        result[4] = result[6] = result[7] = 1; break;
                    case 12:
                        result[4] = result[5] = 1; break;
                    case 13:
                        result[4] = result[5] = result[7] = 1; break;
                    case 14:
                        result[4] = result[5] = result[6] = 1; break;
                    case 15:
                        result[4] = result[5] = result[6] = result[7] = 1; break;
                    case 16:
                        result[3] = 1; break;
                    case 17:
                        result[3] = result[7] = 1; break;
                    case 18:
                        result[3] = result[6] = 1; break;
                    case 19:
                        result[3] = result[6] = result[7] = 1; break;
                    case 20:
                        result[3] = result[5] = 1; break;
                    case 21:
                        result[3] = result[5] = result[7] = 1; break;
                    case 22:
                        result[3] = result[5] = result[6] = 1; break;
                    case 23:
                        result[3] = result[5] = result[6] = result[7] = 1; break;
                    case 24:
                        result[3] = result[4] = 1; break;
                }
            }
            
            // The slot array is handed to the shared helper, which produces the byte stored as the
            // item's Data.
            return CommonHelpers.ConvertByteArraytoByte(result);
        }
    }
}
