/*
 * Backs the lightbar settings tab. The constructor loads the lightbar types with a "None" entry at
 * index 0. Choosing a type fetches that type's options and runs FixPatternRange, which may prompt
 * the user and adds or removes patterns 29 and 30. The pattern list is one of two shared
 * collections, picked by whether LBPatternText contains "Intersection". Option clicks and pattern
 * picks set Session fields and call MainViewModel to add or search configuration tree entries.
 * Position and LBFlag carry the last pushed pattern from one PatternChanged call to the next.
 */
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using static RENRELIO.Business.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RENRELIO
{
/// <summary>
/// View model for the lightbar tab; its selection setters drive data loading and tree updates as
/// side effects.
/// </summary>
public class LightbarViewModel : ExtendedViewModelBase
{
#region Declarations
/// <summary>
/// Index of the pattern last pushed to the tree by PatternChanged; it starts at 0.
/// </summary>
public int Position =new int();
/// <summary>
/// Set once PatternChanged has pushed a pattern; the next PatternChanged then searches the tree for
/// the pattern at Position and clears the flag.
/// </summary>
public bool LBFlag =new bool();
/// <summary>
/// ResetUI checks this with CommonHelpers.IsEmpty when LightBarType is "None".
/// </summary>
public string DefaultLBarType;
/// <summary>
/// ResetUI and FixPatternRange treat "None" and "empty" as special values; any other non-empty
/// value is a concrete type.
/// </summary>
public string LightBarType;
/// <summary>
/// Matched against tree item TabId and stored in Session.TreePosition when lightbar entries are
/// pushed.
/// </summary>
public int CBLightbar =Convert.ToInt32(TabTypes.Lightbar);

private bool _isLightbarError;
/// <summary>
/// The default text contains "Intersection", so the intersection list is shown until this text
/// changes.
/// </summary>
private string _lbPatternText = "Select Intersection Pattern:";
private bool _cmLBControlEnabled ;
private bool _cmLBPatternEnabled ;
private bool _lbLBOptionEnabled ;
private bool _isEnabledLBControls;
private int _selectedLightbarTypeIndex;
private ObservableCollection<LightbarType> _lightBarTypeList = new ObservableCollection<LightbarType>();
/// <summary>
/// 29 entries: "None" at index 0, then patterns 1 to 28, so each index equals its pattern number.
/// AddPatterns can append 29 and 30 to this same instance.
/// </summary>
public ObservableCollection<LightbarXPatterns> ListLightbarPatterns = new ObservableCollection<LightbarXPatterns> {
	new LightbarXPatterns("None"),
	new LightbarXPatterns("Lightbar Pattern 1"),
	new LightbarXPatterns("Lightbar Pattern 2"),
	new LightbarXPatterns("Lightbar Pattern 3"),
	new LightbarXPatterns("Lightbar Pattern 4"),
	new LightbarXPatterns("Lightbar Pattern 5"),
	new LightbarXPatterns("Lightbar Pattern 6"),
	new LightbarXPatterns("Lightbar Pattern 7"),
	new LightbarXPatterns("Lightbar Pattern 8"),
	new LightbarXPatterns("Lightbar Pattern 9"),
	new LightbarXPatterns("Lightbar Pattern 10"),
	new LightbarXPatterns("Lightbar Pattern 11"),
	new LightbarXPatterns("Lightbar Pattern 12"),
	new LightbarXPatterns("Lightbar Pattern 13"),
	new LightbarXPatterns("Lightbar Pattern 14"),
	new LightbarXPatterns("Lightbar Pattern 15"),
	new LightbarXPatterns("Lightbar Pattern 16"),
	new LightbarXPatterns("Lightbar Pattern 17"),
	new LightbarXPatterns("Lightbar Pattern 18"),
	new LightbarXPatterns("Lightbar Pattern 19"),
	new LightbarXPatterns("Lightbar Pattern 20"),
	new LightbarXPatterns("Lightbar Pattern 21"),
	new LightbarXPatterns("Lightbar Pattern 22"),
	new LightbarXPatterns("Lightbar Pattern 23"),
	new LightbarXPatterns("Lightbar Pattern 24"),
	new LightbarXPatterns("Lightbar Pattern 25"),
	new LightbarXPatterns("Lightbar Pattern 26"),
	new LightbarXPatterns("Lightbar Pattern 27"),
	new LightbarXPatterns("Lightbar Pattern 28")
};
/// <summary>
/// Same layout as ListLightbarPatterns: "None" at index 0 and the index equals the pattern number.
/// </summary>
public ObservableCollection<LightbarXPatterns> ListIntersectionPatterns = new ObservableCollection<LightbarXPatterns> {
	new LightbarXPatterns("None"),
	new LightbarXPatterns("Intersection Pattern 1"),
	new LightbarXPatterns("Intersection Pattern 2"),
	new LightbarXPatterns("Intersection Pattern 3"),
	new LightbarXPatterns("Intersection Pattern 4"),
	new LightbarXPatterns("Intersection Pattern 5"),
	new LightbarXPatterns("Intersection Pattern 6"),
	new LightbarXPatterns("Intersection Pattern 7"),
	new LightbarXPatterns("Intersection Pattern 8"),
	new LightbarXPatterns("Intersection Pattern 9"),
	new LightbarXPatterns("Intersection Pattern 10"),
	new LightbarXPatterns("Intersection Pattern 11"),
	new LightbarXPatterns("Intersection Pattern 12"),
	new LightbarXPatterns("Intersection Pattern 13"),
	new LightbarXPatterns("Intersection Pattern 14"),
	new LightbarXPatterns("Intersection Pattern 15"),
	new LightbarXPatterns("Intersection Pattern 16"),
	new LightbarXPatterns("Intersection Pattern 17"),
	new LightbarXPatterns("Intersection Pattern 18"),
	new LightbarXPatterns("Intersection Pattern 19"),
	new LightbarXPatterns("Intersection Pattern 20"),
	new LightbarXPatterns("Intersection Pattern 21"),
	new LightbarXPatterns("Intersection Pattern 22"),
	new LightbarXPatterns("Intersection Pattern 23"),
	new LightbarXPatterns("Intersection Pattern 24"),
	new LightbarXPatterns("Intersection Pattern 25"),
	new LightbarXPatterns("Intersection Pattern 26"),
	new LightbarXPatterns("Intersection Pattern 27"),
	new LightbarXPatterns("Intersection Pattern 28")
};
private int _selectedLightbarTypePatternIndex;
private ObservableCollection<LightbarXPatterns> _lightBarTypePatternList;
private ObservableCollection<LightbarXOptionsAlias> _lightBarOptionsList;

#endregion

/// <summary>
/// Selecting index 0 through the setter also loads the options, runs FixPatternRange and sets
/// IsLightbarError.
/// </summary>
public LightbarViewModel() {
this.BindLightbarType ();
}

#region Properties
public bool IsLightbarError {
	get {
		return _isLightbarError;
	}

	set {
		_isLightbarError = value;
		RaisePropertyChanged ("IsLightbarError");
	}
}

public string LBPatternText {
	get {
		return _lbPatternText;
	}

	set {
		_lbPatternText = value;
		// The list choice follows the text, e.g. "Select Intersection Pattern:" gives
		// ListIntersectionPatterns.
		if (_lbPatternText.Contains ("Intersection")) {
			LightBarTypePatternList = ListIntersectionPatterns;
		} else {
			LightBarTypePatternList = ListLightbarPatterns;
		}
		RaisePropertyChanged ("LBPatternText");
	}
}

public bool CMLBControlEnabled {
	get {
		return _cmLBControlEnabled;
	}

	set {
		_cmLBControlEnabled = value;
		RaisePropertyChanged ("CMLBControlEnabled");
	}
}
	
public bool CMLBPatternEnabled {
	get {
		return _cmLBPatternEnabled;
	}

	set {
		_cmLBPatternEnabled = value;
		RaisePropertyChanged ("CMLBPatternEnabled");
	}
}

public bool LBLBOptionEnabled {
	get {
		return _lbLBOptionEnabled;
	}

	set {
		_lbLBOptionEnabled = value;
		RaisePropertyChanged ("LBLBOptionEnabled");
	}
}

public bool IsEnabledLBControls {
	get {
		return _isEnabledLBControls;
	}

	set {
		_isEnabledLBControls = value;
		RaisePropertyChanged ("IsEnabledLBControls");
	}
}

/// <summary>
/// Set only by the SelectedLightbarTypeIndex setter; its Id picks which options
/// BindLightbarPatternAndOptions loads.
/// </summary>
public LightbarType _selectedLightbarType { get; set; }

public ObservableCollection<LightbarType> LightBarTypeList {
	get {
		return _lightBarTypeList;
	}

	set {
		_lightBarTypeList = value;
		RaisePropertyChanged ("LightBarTypeList");
	}
}

public int SelectedLightbarTypeIndex {
	get { return _selectedLightbarTypeIndex; }
	set {
		_selectedLightbarTypeIndex = value;
		RaisePropertyChanged ("SelectedLightbarTypeIndex");
		// An index of -1 skips the lookup. Index 0 ("None") still loads options for Id 0 and runs
		// FixPatternRange.
		if (_selectedLightbarTypeIndex > -1) {
			_selectedLightbarType = LightBarTypeList [_selectedLightbarTypeIndex];
			Logger.WriteLine ("BindLightbarPatternAndOptions Start");
			BindLightbarPatternAndOptions ();
			Logger.WriteLine ("FixPatternRange Start");
			FixPatternRange ();
			Logger.WriteLine ("FixPatternRange End");
		}
		// Only a concrete type clears the error, e.g. index 0 gives true and index 3 gives false.
		if (_selectedLightbarTypeIndex > 0) {
			IsLightbarError = false;
		} else {
			IsLightbarError = true;
		}
	}
}

private LightbarXPatterns _selectedLightbarTypePattern { get; set; }

public ObservableCollection<LightbarXPatterns> LightBarTypePatternList {
	get {
		// Falls back to a list chosen by _lbPatternText when nothing has been assigned yet.
		if (_lightBarTypePatternList == null) {
			if (_lbPatternText.Contains ("Intersection")) {
				_lightBarTypePatternList = ListIntersectionPatterns;
			} else {
				_lightBarTypePatternList = ListLightbarPatterns;
			}
		}
		return _lightBarTypePatternList;
	}

	set {
		_lightBarTypePatternList = value;
		RaisePropertyChanged ("LightBarTypePatternList");
	}
}

public int SelectedLightbarTypePatternIndex {
	get { return _selectedLightbarTypePatternIndex; }
	set {
		// Setting the current index again does nothing, so picking the same pattern twice never
		// pushes it to the tree twice.
		if (_selectedLightbarTypePatternIndex == value) return;
		_selectedLightbarTypePatternIndex = value;
		RaisePropertyChanged ("SelectedLightbarTypePatternIndex");
		if (_selectedLightbarTypePatternIndex > -1) {
			PatternChanged ();
		}
	}
}

public ObservableCollection<LightbarXOptionsAlias> LightBarOptionsList {
	get {
		return _lightBarOptionsList;
	}
	set {
		_lightBarOptionsList = value;
		RaisePropertyChanged ("LightBarOptionsList");
	}
}

private RelayCommand<object> _lightBarOptionCommand;

public RelayCommand<object> LightBarOptionCommand {
	get {
		// The command is built once and cached. No can-execute predicate is given, so it can
		// always run.
		return _lightBarOptionCommand ?? (_lightBarOptionCommand = new RelayCommand<object>
			(obj => { 
				LightbarOptionSelectionChanged(obj); 
			}, false));
	}
}

#endregion

#region Methods

/// <summary>
/// Always clears the pattern and the option ticks, then sets the enabled and error flags from
/// LightBarType: "None" depends on whether DefaultLBarType is set, "empty" always flags an error.
/// </summary>
public void ResetUI()
{
	// This goes through the setter, so if the index was nonzero, PatternChanged runs and may
	// search the tree for the pattern at Position.
	SelectedLightbarTypePatternIndex = 0;
	foreach (var option in LightBarOptionsList) {
		option.IsChecked = null;
	}
	CMLBPatternEnabled = true;
	if (this.LightBarType == "None") {
		if (CommonHelpers.IsEmpty (this.DefaultLBarType)) {
			LBLBOptionEnabled = false;
			IsLightbarError = true;
		}
		else
		{
			LBLBOptionEnabled = true;
			CMLBControlEnabled = true;
		}
	} else if (this.LightBarType == "empty") {
		LBLBOptionEnabled = false;
		IsLightbarError = true;
	} else if (!CommonHelpers.IsEmpty(this.LightBarType)) {
		LBLBOptionEnabled = true;
	}
}
/// <summary>
/// Ticks the option, or selects the pattern, that a kept pick of the input being opened names, as a
/// click on it does (IsChecked null, as ResetUI leaves it, ticks on true).
/// </summary>
public void TickPick (string name)
{
	// Every option with the matching name is ticked, not just the first.
	foreach (var option in LightBarOptionsList.Where (x => x.OptionName == name)) {
		option.IsChecked = true;
	}
	// Only the first matching pattern is used. Selecting it through the setter runs
	// PatternChanged, which pushes it to the tree.
	LightbarXPatterns pattern = LightBarTypePatternList.FirstOrDefault (x => x.PatternName == name);
	if (pattern != null) {
		SelectedLightbarTypePatternIndex = LightBarTypePatternList.IndexOf (pattern);
	}
}
/// <summary>
/// The type list is fetched only while it is null or empty. The inserted "None" entry with Id 0
/// shifts each fetched type up by one index. If an exception is logged, the selection of index 0 is
/// not reached.
/// </summary>
internal void BindLightbarType ()
{
	try {
		if (LightBarTypeList == null || !LightBarTypeList.Any ()) {
			LightBarTypeList = new ObservableCollection<LightbarType> (LazyInstance<LightbarTypeTasks>.Instance.GetActiveList(1));
			if (LightBarTypeList == null) {
				LightBarTypeList = new ObservableCollection<LightbarType> ();
			}

			LightBarTypeList.Insert (0, new LightbarType () { Id = 0, Name = "None" });
		}
		SelectedLightbarTypeIndex = 0;
	} catch (Exception ex) {
		Logger.Log (ex);
	}
}

/// <summary>
/// Clears the children of the first tree item whose TabId equals CBLightbar and stops there. If the
/// tree list is null, it returns without changing anything.
/// </summary>
private void AddRemoveLightbarChildrensInTreeView () //Removes All Child Nodes
{
	if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList == null) {
		return;
	}
	foreach (var treeItem in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList) {
		if (treeItem.TabId.Equals (CBLightbar)) { // Lightbar Id is: 2
			if (treeItem.Children != null)
				treeItem.Children.Clear ();
			break;
		}
	}
}

/// <summary>
/// Enables the option and pattern controls first. If the fetch throws, the exception is logged and
/// LightBarOptionsList keeps its previous value.
/// </summary>
private void BindLightbarPatternAndOptions ()
{
	try {
		LBLBOptionEnabled = true;
		CMLBPatternEnabled = true;
		LightBarOptionsList = new ObservableCollection<LightbarXOptionsAlias> (LazyInstance<LightbarXOptionsTasks>.Instance.GetLightbarTypeWiseList (
			_selectedLightbarType.Id));
	} catch (Exception ex) {
		Logger.Log (ex);
	}
}
/// <summary>
/// Handles a click on an option checkbox. Any parameter that is not a CheckBox is ignored. A
/// checked box adds the option to the tree, and an unchecked one removes or searches for it. The
/// FreeCSU device uses FunctionOperations for both; other devices use FunctArrayIndex or
/// SearchTree.
/// </summary>
private void LightbarOptionSelectionChanged (object clickedItem)
{
	try {
		var checkbox = clickedItem as CheckBox;
		if (checkbox != null) {
			// The clicked option (LightbarView: Content = OptionName) is the tree entry to add or remove.
			Session.TreeChildData = MainViewModel.Instance.FindString = Convert.ToString (checkbox.Content);
			MainViewModel.Instance.SearchSet = true;
			// Convert.ToBoolean turns a null IsChecked into false, so an indeterminate box follows
			// the unchecked path.
			if (Convert.ToBoolean (checkbox.IsChecked)) {
				Session.TreePosition = CBLightbar;
				if (Session.CurrentDevice == DeviceType.FreeCSU) {
					// OverLoadBTN is set to the negation of the FunctionOperations result.
					MainViewModel.Instance.OverLoadBTN = !MainViewModel.Instance.FunctionOperations (TabTypes.Lightbar, Session.TreeChildData, string.Empty, FunctionOperation.EditOptions, "");
				} else {
					// The other path searches by FindString, which was set just above to the
					// option's name.
					MainViewModel.Instance.FunctArrayIndex (Session.TreePosition, Session.TreeChildData, "", -1);
				}
			} else {
				if (Session.CurrentDevice == DeviceType.FreeCSU) {
					MainViewModel.Instance.FunctionOperations (TabTypes.Lightbar, MainViewModel.Instance.FindString, string.Empty, FunctionOperation.NotEditOptions, "");
				} else
					MainViewModel.Instance.SearchTree ();
			}
		}
	} catch (Exception ex) {
		Logger.Log (ex);
	}
}

/// <summary>
/// Replaces the Pattern child of the lightbar tree item. The first existing Pattern child is
/// removed, and the selected pattern is added only when its index is above 0, so index 0 only
/// removes.
/// </summary>
private void AddRemovePatternInTreeView () //Updates All Child Nodes
{
	try {
		LightbarXPatterns lightbarTypePattern = null;
		if (SelectedLightbarTypePatternIndex > 0) {
			lightbarTypePattern = LightBarTypePatternList [SelectedLightbarTypePatternIndex];
		}
		foreach (var treeItem in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList) {
			if (treeItem.TabId.Equals (CBLightbar)) {
				if (treeItem.Children == null) {
					treeItem.Children = new ObservableCollection<TreeItems> ();
				}
				var deletePattern = treeItem.Children.FirstOrDefault (x => x.TreeValueType == TreeValueType.Pattern);
				if (deletePattern != null) {
					treeItem.Children.Remove (deletePattern);
				}
				if (lightbarTypePattern != null) {
					// The new child takes the pattern's Id as its TabId, not CBLightbar.
					treeItem.Children.Add (new TreeItems () { TabId = lightbarTypePattern.Id, Name = lightbarTypePattern.PatternName, TreeValueType = TreeValueType.Pattern, IsExpanded = true });
				}
				treeItem.IsExpanded = true;
				break;
			}
		}
	} catch (Exception ex) {
		Logger.Log (ex);
	}
}
/// <summary>
/// Selects the first type whose Name equals lightbarTypeName exactly (case-sensitive). An empty
/// name or a name with no match leaves the selection as it was.
/// </summary>
public void InitializeTabLightBar (string lightbarTypeName,string additionalValue="")
{
	if (CommonHelpers.IsEmpty(lightbarTypeName)) {
		return;
	}
	if (LightBarTypeList != null && LightBarTypeList.Any ()) {
		LightbarType lttype = LightBarTypeList.FirstOrDefault (x => x.Name.Equals (lightbarTypeName));
		if (lttype != null) {
			SelectedLightbarTypeIndex = LightBarTypeList.IndexOf (lttype);
		}
	}

}

/// <summary>
/// Runs in two phases. Example: pick 3, so "… Pattern 3" is pushed, Position becomes 3 and LBFlag
/// is set. Pick 5: the tree is searched for pattern 3, LBFlag is cleared, pattern 5 is pushed and
/// Position becomes 5. Pick 0: the tree is searched for pattern 5 and the method returns.
/// </summary>
private void PatternChanged ()
{
	try {
		// Guards Position against a shorter list. For example, Position 30 with a 29-entry list
		// skips the whole method, leaving LBFlag as it was.
		if (LightBarTypePatternList != null && LightBarTypePatternList.Count > Position) {
			if (LBFlag) {
				MainViewModel.Instance.SearchSet = true;
				MainViewModel.Instance.FindString = LightBarTypePatternList [Position].PatternName;
				MainViewModel.Instance.SearchTree ();
				LBFlag = false;
			}
			if (SelectedLightbarTypePatternIndex == 0)
				return;
			
			// LBFlag is always false at this point, because the block above clears it.
			if (!LBFlag) {
				Session.TreePosition = CBLightbar;
				Session.TreeChildData = LightBarTypePatternList [SelectedLightbarTypePatternIndex].PatternName;
				Position = SelectedLightbarTypePatternIndex;
				MainViewModel.Instance.FunctArrayIndex (Session.TreePosition, Session.TreeChildData, "", -1);
				// When FunctArrayIndex leaves OverLoadBTN true, LBFlag stays false, so the next
				// change will not search the tree for this pattern.
				if (MainViewModel.Instance.OverLoadBTN) {
					return;
				}
				LBFlag = true;
			}
		}
	} catch (Exception ex) {
		Logger.Log (ex);
	}
}


/// <summary>
/// Keeps patterns 29 and 30 in line with the chosen type. Selecting one of them prompts OK/Cancel;
/// Cancel deletes them and resets the pattern, while OK resets the pattern and selects type index
/// 6. Finally it adds the two patterns for "None" at type index 6, or for "empty", when the list
/// holds exactly 29; every other case deletes them.
/// </summary>
public void FixPatternRange()
{
	string alrtPattern = ""; 
	MessageBoxResult result = MessageBoxResult.None;
	string caption = "Unavailable Features !!!";
	int patternCount = LightBarTypePatternList.Count;

	// patternCount keeps this original count for the checks below, even after a deletion here.
	if (patternCount > 31) {
		DeletePatterns ();
	}
	// Index 29 or 30 means pattern 29 or 30 is selected, because the index equals the pattern
	// number.
	if (SelectedLightbarTypePatternIndex > 28) {
		if (LBPatternText.Contains ("Intersection"))
			alrtPattern = "Intersection Pattern";
		else 
			alrtPattern = "LightBar Pattern";
	}
	// The message shows MainViewModel's Position, not this class's Position field.
	int alrtPatternIndex = MainViewModel.Instance.Position;
	var message = string.Format ("You have {0}: {1} selected not available in {2} ", alrtPattern, alrtPatternIndex, LightBarType);
	//if selected pattern more than 28
	if (!string.IsNullOrEmpty (alrtPattern)) {
		result = MessageBox.Show (message, caption, MessageBoxButton.OKCancel);
	}
	// With no prompt, result stays None and neither branch runs.
	if (result == MessageBoxResult.Cancel) {
		DeletePatterns ();
		SelectedLightbarTypePatternIndex = 0;
	} else if (result == MessageBoxResult.OK) {
		if (alrtPattern == "Intersection Pattern") {
			SelectedLightbarTypePatternIndex = 0;
		}
		if (alrtPattern == "LightBar Pattern") {
			SelectedLightbarTypePatternIndex = 0;
		}
		// This re-enters the SelectedLightbarTypeIndex setter and so FixPatternRange. The pattern
		// index is 0 by then, so that nested call does not prompt.
		SelectedLightbarTypeIndex = 6;
	} 
	//Finally Lightbar Type Selection logic
	if (LightBarType == "None") {
		if (SelectedLightbarTypeIndex == 6) {
			// Exactly 29 entries means 29 and 30 are absent, so they are added once. With 31
			// entries the check fails, even if they were deleted earlier in this call.
			if (patternCount == 29) {
				AddPatterns ();
			}
		} else {
			DeletePatterns ();
		}
	} else if (LightBarType == "empty") {
		if (patternCount == 29) {
			AddPatterns ();
		}
	} else {
		DeletePatterns ();
	}
}

/// <summary>
/// Appends to whichever shared list instance is current, so the additions stay in it when
/// LBPatternText later switches lists.
/// </summary>
private void AddPatterns()
{
	if (LBPatternText.Contains ("Intersection")) {
		LightBarTypePatternList.Add (new LightbarXPatterns ("Intersection Pattern 29"));
		LightBarTypePatternList.Add (new LightbarXPatterns ("Intersection Pattern 30"));
	} else {
		LightBarTypePatternList.Add (new LightbarXPatterns ("Lightbar Pattern 29"));
		LightBarTypePatternList.Add (new LightbarXPatterns ("Lightbar Pattern 30"));
	}
}

/// <summary>
/// Removes patterns 29 and 30 of both families by exact name from the current list. Names that are
/// absent are skipped, so calling it again changes nothing.
/// </summary>
private void DeletePatterns()
{
	LightbarXPatterns removeDelete = LightBarTypePatternList.FirstOrDefault (x => x.PatternName.Equals("Intersection Pattern 29"));
	if (removeDelete != null) {
		LightBarTypePatternList.Remove (removeDelete);
	}
	removeDelete = LightBarTypePatternList.FirstOrDefault (x => x.PatternName.Equals("Intersection Pattern 30"));
	if (removeDelete != null) {
		LightBarTypePatternList.Remove (removeDelete);
	}
	removeDelete = LightBarTypePatternList.FirstOrDefault (x => x.PatternName.Equals("Lightbar Pattern 29"));
	if (removeDelete != null) {
		LightBarTypePatternList.Remove (removeDelete);
	}
	removeDelete = LightBarTypePatternList.FirstOrDefault (x => x.PatternName.Equals("Lightbar Pattern 30"));
	if (removeDelete != null) {
		LightBarTypePatternList.Remove (removeDelete);
	}
}

#endregion
}
}
