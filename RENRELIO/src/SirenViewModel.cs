/*
 * Backs the WPF siren configuration page. It provides the checkbox, combo box and popup bindings
 * for siren tones, sweep control, horn control, siren control and input control, plus the popups
 * for each step's functions. Each RelayCommand hands the clicked control to a handler. The handler
 * either adds the option to the configuration tree through MainViewModel.FunctArrayIndex, or
 * removes it by setting SearchSet and FindString and then calling SearchTree. After an add, most
 * handlers read MainViewModel.OverLoadBTN and stop if it is set. A successful add then locks out
 * conflicting options through CheckBoxEnable; unticking calls CheckBoxEnable("Siren") and
 * SirenState to reapply the Excl flags. Popup functions keep their values as slots in
 * ButtonConfig.FunctionStepList, keyed by step Id or by Session.ButtonStatus.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using RENRELIO.Business.Tasks;
using RENRELIO.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace RENRELIO
{
  /// <summary>
  /// Several methods reach this view model through ViewModelLocator.Instance.SirenViewModelInstance
  /// as well as through this, for example when they write ValueSlider, IsPopupOpen or
  /// SelectedSiren. The page is therefore expected to be bound to that locator instance. A second
  /// instance would see values that the handlers wrote onto the locator's copy, not onto itself.
  /// </summary>
  public class SirenViewModel : ExtendedViewModelBase
  {
    /// <summary>
    /// Each constant is compared exactly with a checkbox's Content in the switch statements, so it
    /// must equal the label text in the view character for character. A label that matches no case
    /// is ignored. Most of these values are also passed on as the tree child name and as the
    /// CheckBoxEnable key.
    /// </summary>
    public const string SF_Wail = "Wail";
    public const string SF_Manual = "Manual";
    public const string SF_Radio = "Radio";
    public const string SF_Yelp = "Yelp";
    public const string SF_Priority = "Priority";
    public const string SF_AirHorn = "Air Horn";

    /// <summary>
    /// PS_HiLow and PS_HiLowCoastDown are used only as labels. Their handlers pass "HiLow" and
    /// "HiLow Coast Down" to the tree and to CheckBoxEnable. Renaming either tone therefore means
    /// changing the label, the string in the handler and the CheckBoxEnable case together.
    /// </summary>
    public const string PS_WailCoastDown = "Wail Coast Down";
    public const string PS_YelpCoastDown = "Yelp Coast Down";
    public const string PS_ManualCoastDown = "Manual Coast Down";
    public const string PS_HiLow = "Hi/Low";
    public const string PS_HiLowCoastDown = "Hi/Low Coast Down";
    public const string PS_PriorityCoastDown = "Priority Coast Down";
    public const string PS_UnitrolWail = "Unitrol Wail";
    public const string PS_UnitrolYelp = "Unitrol Yelp";
    public const string PS_UnitrolFutura = "Futura";
    public const string PS_UnitrolHiLow = "Unitrol Hi/Low";
    public const string PS_UnitrolUltraHiLow = "Unitrol Ultra Hi/Low";
    public const string PS_UnitrolAirHorn = "Unitrol Air Horn";
    public const string PS_UnitrolHetro = "Unitrol Hetro";
    /// <summary>
    /// The SC_ values label the siren sweep control checkboxes and are also the tree child names
    /// that SirenSweepControlOption adds and searches for. CheckBoxEnable has cases for Auto Sweep,
    /// Manual Sweep and Standby, but none for On Power Up or Siren Dependent Disable.
    /// </summary>
    public const string SC_AutoSweep = "Auto Sweep";
    public const string SC_OnPowerUp = "On Power Up";
    public const string SC_SirenDependentDisable = "Siren Dependent Disable";
    public const string SC_ManualSweep = "Manual Sweep";
    public const string SC_StandBy = "Standby";
    /// <summary>
    /// IC_Alarm and IC_SirenMute also serve as tree child names. IC_LBWhiteLightCutOff is only the
    /// checkbox label; the tree uses the shorter "White Light Cutoff".
    /// </summary>
    public const string IC_Alarm = "Alarm";
    public const string IC_SirenMute = "Siren Mute";
    public const string IC_LBWhiteLightCutOff = "Lightbar White Light Cutoff";
    /// <summary>
    /// These values label both the horn control group and the siren control group (Siren Dependent
    /// Enabled, Horn Ring On Power Up, Horn Ring Transfer). Each one except
    /// HC_SirenDependentEnabled is also the tree child name its handler adds and searches for. For
    /// Siren Dependent Enabled, the tree and the CheckBoxEnable switch use "Siren Dependent".
    /// </summary>
    public const string HC_HRManual = "HR Manual";
    public const string HC_HRAirHorn = "HR AirHorn";
    public const string HC_TAPIIHornRing = "TAP II Horn Ring";
    public const string HC_UnitrolSweep = "Unitrol Sweep";
    public const string HC_UnitrolIntersection = "Unitrol Intersection";
    public const string HC_HandsFree = "Hands Free";
    public const string HC_SirenDependentEnabled = "Siren Dependent Enabled";
    public const string HC_HornRingOnPowerUp = "Horn Ring On Power Up";
    public const string HC_HornRingTransfer = "Horn Ring Transfer";

    /// <summary>
    /// The times of Unitrol Sweep and of Unitrol Intersection, as their click shows them, named as
    /// DataControl names them.
    /// </summary>
    private static readonly string[] UnitrolSweepTimes = { "1 Second", "2 Seconds", "3 Seconds", "4 Seconds", "5 Seconds", "6 Seconds", "7 Seconds" };
    /// <summary>
    /// Both arrays hold seven labels, so the timer combo box index runs from 0 to 6 for either
    /// option. For example, index 3 reads "4 Seconds" for Unitrol Sweep and "8 Seconds" for Unitrol
    /// Intersection.
    /// </summary>
    private static readonly string[] UnitrolIntersectionTimes = { "2 Seconds", "4 Seconds", "6 Seconds", "8 Seconds", "10 Seconds", "12 Seconds", "14 Seconds" };

    /// <summary>
    /// StepList starts empty while _selectedStepIndex starts at 0, so the step list must be filled
    /// before any checkbox that reads StepList[SelectedStepIndex] is used. HCCBTimerList stays null
    /// until ResetUI or TickUnitrol assigns it.
    /// </summary>
    public SirenViewModel()
    {
      StepList = new ObservableCollection<CommonModel>();
      GetTypeList();
    }

    /// <summary>
    /// Starts as an empty collection. BindSirenFunctions fills it only while it is empty, so
    /// replacing it with a new empty collection is how ClearCheckBox and TypeChange force a reload.
    /// </summary>
    private ObservableCollection<SirenFunction> _sirenFunctions = new ObservableCollection<SirenFunction>();

    /// <summary>
    /// The setter swaps the whole collection and announces the change, which is how a bound list
    /// comes to show a reloaded set. Items added to a collection after it has been swapped out no
    /// longer reach a binding that follows this property.
    /// </summary>
    public ObservableCollection<SirenFunction> SirenFunctions
    {
      get { return _sirenFunctions; }
      set
      {
        _sirenFunctions = value;
        RaisePropertyChanged("SirenFunctions");
      }
    }

    /// <summary>
    /// The Off state starts as Released. The On backing field below has no initializer, so it
    /// starts at the enum's zero value.
    /// </summary>
    private PA640ButtonStatus _btnStatusOff = PA640ButtonStatus.Released;

    public PA640ButtonStatus BtnStatusOff
    {
      get { return _btnStatusOff; }
      set
      {
        _btnStatusOff = value;
        RaisePropertyChanged("BtnStatusOff");
      }
    }


    private PA640ButtonStatus _btnStatusOn;

    public PA640ButtonStatus BtnStatusOn
    {
      get { return _btnStatusOn; }
      set
      {
        _btnStatusOn = value;
        RaisePropertyChanged("BtnStatusOn");
      }
    }

    private Visibility _numberOfStepVisibility = Visibility.Collapsed;

    public Visibility NumberOfStepVisibility
    {
      get { return _numberOfStepVisibility; }
      set
      {
        _numberOfStepVisibility = value;
        RaisePropertyChanged("NumberOfStepVisibility");
      }
    }

    private Visibility _PA640OnOffButtonVisibility;

    public Visibility PA640OnOffButtonVisibility
    {
      get { return _PA640OnOffButtonVisibility; }
      set
      {
        _PA640OnOffButtonVisibility = value;
        RaisePropertyChanged("PA640OnOffButtonVisibility");
      }
    }

    /// <summary>
    /// Public fields with no change notification, shared across tone families. ExclWail is written
    /// by Wail, Wail Coast Down and Unitrol Wail; ExclYelp by Yelp, Yelp Coast Down and Unitrol
    /// Yelp; ExclManual by Manual, Manual Coast Down and Hi/Low; ExclAirHorn by Air Horn and
    /// Unitrol Air Horn. SFOptionChanaged copies the option's Checked property into the flag before
    /// changing that property. SirenState turns a true flag into disabled options.
    /// </summary>
    public bool ExclWail, ExclYelp, ExclHiLow, ExclUHiLow, ExclUUHiLow, ExclFutura, ExclHetro, ExclAirHorn, ExclManual,
      ExclRadio, ExclStandBy, ExclPriority, ExclUHetro;

    private bool _grpSirenFuncEnabled;
    private Visibility _grpSirenFuncVisible;
    private Visibility _grpPlatinumSirenVisible;
    /// <summary>
    /// The Enabled fields start false. Before the page is used, ResetUI switches the tone and sweep
    /// options on through CheckBoxEnable("Siren"), its own assignments and SirenState.
    /// </summary>
    private bool _sFWailEnabled;
    private bool _sFManualEnabled;
    private bool _sFRadioEnabled;
    private bool _sFYelpEnabled;
    private bool _sFPriorityEnabled;
    private bool _sFAirHornEnabled;
    private bool _pSWailCDEnabled;
    private bool _pSYelpCDEnabled;
    private bool _pSManualCDEnabled;
    private bool _pSHiLowEnabled;
    private bool _pSHiLowCDEnabled;
    private bool _pSPriorityCDEnabled;
    private bool _pSUWailEnabled;
    private bool _pSUYelpEnabled;
    private bool _pSUFuturaEnabled;
    private bool _pSUHiLowEnabled;
    private bool _pSUUHiLowEnabled;
    private bool _pSUAirHornEnabled;
    private bool _pSUHetroEnabled;


    /// <summary>
    /// The Checked fields start false. The tone handlers overwrite them with what
    /// SFOptionOperations returns, and ResetUI sets every one of them back to false.
    /// </summary>
    private bool _sFWailChecked;
    private bool _sFManualChecked;
    private bool _sFRadioChecked;
    private bool _sFYelpChecked;
    private bool _sFPriorityChecked;
    private bool _sFAirHornChecked;
    private bool _pSWailCDChecked;
    private bool _pSYelpCDChecked;
    private bool _pSManualCDChecked;
    private bool _pSHiLowChecked;
    private bool _pSHiLowCDChecked;
    private bool _pSPriorityCDChecked;
    private bool _pSUWailChecked;
    private bool _pSUYelpChecked;
    private bool _pSUFuturaChecked;
    private bool _pSUHiLowChecked;
    private bool _pSUUHiLowChecked;
    private bool _pSUAirHornChecked;
    private bool _pSUHetroChecked;


    /// <summary>
    /// Every property in this class that has a backing field stores the value and raises the
    /// notification without an equality test. Writing the same value again still notifies the view.
    /// </summary>
    public bool GrpSirenFuncEnabled
    {
      get { return _grpSirenFuncEnabled; }
      set
      {
        _grpSirenFuncEnabled = value;
        RaisePropertyChanged("GrpSirenFuncEnabled");
      }
    }

    public Visibility GrpSirenFuncVisible
    {
      get { return _grpSirenFuncVisible; }
      set
      {
        _grpSirenFuncVisible = value;
        RaisePropertyChanged("GrpSirenFuncVisible");
      }
    }

    public Visibility GrpPlatinumSirenVisible
    {
      get { return _grpPlatinumSirenVisible; }
      set
      {
        _grpPlatinumSirenVisible = value;
        RaisePropertyChanged("GrpPlatinumSirenVisible");
      }
    }

    /// <summary>
    /// The SF and PS Enabled flags are written by CheckBoxEnable, by SirenState, and by a few
    /// handler lines that lock one extra option after CheckBoxEnable has run. Whichever writes last
    /// decides the state the view shows.
    /// </summary>
    public bool SFWailEnabled
    {
      get { return _sFWailEnabled; }
      set
      {
        _sFWailEnabled = value;
        RaisePropertyChanged("SFWailEnabled");
      }
    }

    public bool SFManualEnabled
    {
      get { return _sFManualEnabled; }
      set
      {
        _sFManualEnabled = value;
        RaisePropertyChanged("SFManualEnabled");
      }
    }

    public bool SFRadioEnabled
    {
      get { return _sFRadioEnabled; }
      set
      {
        _sFRadioEnabled = value;
        RaisePropertyChanged("SFRadioEnabled");
      }
    }

    public bool SFYelpEnabled
    {
      get { return _sFYelpEnabled; }
      set
      {
        _sFYelpEnabled = value;
        RaisePropertyChanged("SFYelpEnabled");
      }
    }

    public bool SFPriorityEnabled
    {
      get { return _sFPriorityEnabled; }
      set
      {
        _sFPriorityEnabled = value;
        RaisePropertyChanged("SFPriorityEnabled");
      }
    }

    public bool SFAirHornEnabled
    {
      get { return _sFAirHornEnabled; }
      set
      {
        _sFAirHornEnabled = value;
        RaisePropertyChanged("SFAirHornEnabled");
      }
    }

    public bool PSWailCDEnabled
    {
      get { return _pSWailCDEnabled; }
      set
      {
        _pSWailCDEnabled = value;
        RaisePropertyChanged("PSWailCDEnabled");
      }
    }

    public bool PSYelpCDEnabled
    {
      get { return _pSYelpCDEnabled; }
      set
      {
        _pSYelpCDEnabled = value;
        RaisePropertyChanged("PSYelpCDEnabled");
      }
    }

    public bool PSManualCDEnabled
    {
      get { return _pSManualCDEnabled; }
      set
      {
        _pSManualCDEnabled = value;
        RaisePropertyChanged("PSManualCDEnabled");
      }
    }

    public bool PSHiLowEnabled
    {
      get { return _pSHiLowEnabled; }
      set
      {
        _pSHiLowEnabled = value;
        RaisePropertyChanged("PSHiLowEnabled");
      }
    }

    public bool PSHiLowCDEnabled
    {
      get { return _pSHiLowCDEnabled; }
      set
      {
        _pSHiLowCDEnabled = value;
        RaisePropertyChanged("PSHiLowCDEnabled");
      }
    }

    public bool PSPriorityCDEnabled
    {
      get { return _pSPriorityCDEnabled; }
      set
      {
        _pSPriorityCDEnabled = value;
        RaisePropertyChanged("PSPriorityCDEnabled");
      }
    }

    public bool PSUWailEnabled
    {
      get { return _pSUWailEnabled; }
      set
      {
        _pSUWailEnabled = value;
        RaisePropertyChanged("PSUWailEnabled");
      }
    }

    public bool PSUYelpEnabled
    {
      get { return _pSUYelpEnabled; }
      set
      {
        _pSUYelpEnabled = value;
        RaisePropertyChanged("PSUYelpEnabled");
      }
    }

    public bool PSUFuturaEnabled
    {
      get { return _pSUFuturaEnabled; }
      set
      {
        _pSUFuturaEnabled = value;
        RaisePropertyChanged("PSUFuturaEnabled");
      }
    }

    public bool PSUHiLowEnabled
    {
      get { return _pSUHiLowEnabled; }
      set
      {
        _pSUHiLowEnabled = value;
        RaisePropertyChanged("PSUHiLowEnabled");
      }
    }

    public bool PSUUHiLowEnabled
    {
      get { return _pSUUHiLowEnabled; }
      set
      {
        _pSUUHiLowEnabled = value;
        RaisePropertyChanged("PSUUHiLowEnabled");
      }
    }

    public bool PSUAirHornEnabled
    {
      get { return _pSUAirHornEnabled; }
      set
      {
        _pSUAirHornEnabled = value;
        RaisePropertyChanged("PSUAirHornEnabled");
      }
    }

    public bool PSUHetroEnabled
    {
      get { return _pSUHetroEnabled; }
      set
      {
        _pSUHetroEnabled = value;
        RaisePropertyChanged("PSUHetroEnabled");
      }
    }

    public bool SFWailChecked
    {
      get { return _sFWailChecked; }
      set
      {
        _sFWailChecked = value;
        RaisePropertyChanged("SFWailChecked");
      }
    }

    public bool SFManualChecked
    {
      get { return _sFManualChecked; }
      set
      {
        _sFManualChecked = value;
        RaisePropertyChanged("SFManualChecked");
      }
    }

    public bool SFRadioChecked
    {
      get { return _sFRadioChecked; }
      set
      {
        _sFRadioChecked = value;
        RaisePropertyChanged("SFRadioChecked");
      }
    }

    public bool SFYelpChecked
    {
      get { return _sFYelpChecked; }
      set
      {
        _sFYelpChecked = value;
        RaisePropertyChanged("SFYelpChecked");
      }
    }

    public bool SFPriorityChecked
    {
      get { return _sFPriorityChecked; }
      set
      {
        _sFPriorityChecked = value;
        RaisePropertyChanged("SFPriorityChecked");
      }
    }

    public bool SFAirHornChecked
    {
      get { return _sFAirHornChecked; }
      set
      {
        _sFAirHornChecked = value;
        RaisePropertyChanged("SFAirHornChecked");
      }
    }

    public bool PSWailCDChecked
    {
      get { return _pSWailCDChecked; }
      set
      {
        _pSWailCDChecked = value;
        RaisePropertyChanged("PSWailCDChecked");
      }
    }

    public bool PSYelpCDChecked
    {
      get { return _pSYelpCDChecked; }
      set
      {
        _pSYelpCDChecked = value;
        RaisePropertyChanged("PSYelpCDChecked");
      }
    }

    public bool PSManualCDChecked
    {
      get { return _pSManualCDChecked; }
      set
      {
        _pSManualCDChecked = value;
        RaisePropertyChanged("PSManualCDChecked");
      }
    }

    public bool PSHiLowChecked
    {
      get { return _pSHiLowChecked; }
      set
      {
        _pSHiLowChecked = value;
        RaisePropertyChanged("PSHiLowChecked");
      }
    }

    public bool PSHiLowCDChecked
    {
      get { return _pSHiLowCDChecked; }
      set
      {
        _pSHiLowCDChecked = value;
        RaisePropertyChanged("PSHiLowCDChecked");
      }
    }

    public bool PSPriorityCDChecked
    {
      get { return _pSPriorityCDChecked; }
      set
      {
        _pSPriorityCDChecked = value;
        RaisePropertyChanged("PSPriorityCDChecked");
      }
    }

    public bool PSUWailChecked
    {
      get { return _pSUWailChecked; }
      set
      {
        _pSUWailChecked = value;
        RaisePropertyChanged("PSUWailChecked");
      }
    }

    public bool PSUYelpChecked
    {
      get { return _pSUYelpChecked; }
      set
      {
        _pSUYelpChecked = value;
        RaisePropertyChanged("PSUYelpChecked");
      }
    }

    public bool PSUFuturaChecked
    {
      get { return _pSUFuturaChecked; }
      set
      {
        _pSUFuturaChecked = value;
        RaisePropertyChanged("PSUFuturaChecked");
      }
    }

    public bool PSUHiLowChecked
    {
      get { return _pSUHiLowChecked; }
      set
      {
        _pSUHiLowChecked = value;
        RaisePropertyChanged("PSUHiLowChecked");
      }
    }

    public bool PSUUHiLowChecked
    {
      get { return _pSUUHiLowChecked; }
      set
      {
        _pSUUHiLowChecked = value;
        RaisePropertyChanged("PSUUHiLowChecked");
      }
    }

    public bool PSUAirHornChecked
    {
      get { return _pSUAirHornChecked; }
      set
      {
        _pSUAirHornChecked = value;
        RaisePropertyChanged("PSUAirHornChecked");
      }
    }

    public bool PSUHetroChecked
    {
      get { return _pSUHetroChecked; }
      set
      {
        _pSUHetroChecked = value;
        RaisePropertyChanged("PSUHetroChecked");
      }
    }

    //DropDown Starts
    public CommonModel SelectedStep { get; set; }
    /// <summary>
    /// SelectedStep and SelectedType are plain auto properties that only the index setters below
    /// assign, so the view is not told when they change.
    /// </summary>
    public TypeModel SelectedType { get; set; }
    private ObservableCollection<CommonModel> _stepList;
    private ObservableCollection<TypeModel> _typeList = new ObservableCollection<TypeModel>();
    /// <summary>
    /// Both indexes start at 0, not -1, even though neither list holds a selected entry yet.
    /// </summary>
    private int _selectedStepIndex, _selectedTypeIndex;

    public ObservableCollection<CommonModel> StepList
    {
      get { return _stepList; }
      set
      {
        _stepList = value;
        RaisePropertyChanged("StepList");
      }
    }

    public ObservableCollection<TypeModel> TypeList
    {
      get { return _typeList; }
      set
      {
        _typeList = value;
        RaisePropertyChanged("TypeList");
      }
    }

    /// <summary>
    /// Only -1 and a null or empty list are skipped. Any other index is read from StepList
    /// directly, so it must be below StepList.Count. An index of -1 leaves SelectedStep at the item
    /// it held before.
    /// </summary>
    public int SelectedStepIndex
    {
      get { return _selectedStepIndex; }
      set
      {
        _selectedStepIndex = value;
        RaisePropertyChanged("SelectedStepIndex");
        if (_selectedStepIndex > -1 && StepList != null && StepList.Count > 0)
        {
          SelectedStep = StepList[_selectedStepIndex];
        }
      }
    }

    /// <summary>
    /// TypeList holds the two entries that GetTypeList adds, so the valid indexes are 0 and 1.
    /// Unlike SelectedStepIndex, this setter does not test the list's count before indexing.
    /// </summary>
    public int SelectedTypeIndex
    {
      get { return _selectedTypeIndex; }
      set
      {
        _selectedTypeIndex = value;
        RaisePropertyChanged("SelectedTypeIndex");
        if (_selectedTypeIndex > -1)
        {
          SelectedType = TypeList[SelectedTypeIndex];
        }
      }
    }

    /// <summary>
    /// The position of the siren root in ConfigTreeViewModelInstance.TreeItemsList. The handlers
    /// use it both as the index into that list and as Session.TreePosition for their adds and
    /// searches. Because it is a public field, changing it moves every such call to another root.
    /// </summary>
    public int CBSiren = (int)TabTypes.SIREN;
    //DropDown Ends
    //SirenOption,HornOption,SetupoptionsInternalStart
    private bool _grpSirenSweepControlEnabled = true;
    private Visibility _grpSirenSweepControlVisible;
    private Visibility _sscOnPowerUpVisible;
    private bool _sscOnPowerUpEnabled;
    private bool _sscOnPowerUpChecked;
    private Visibility _sscStandbyVisible;
    private bool _sscStandbyEnabled;
    private bool _sscStandbyChecked;
    private Visibility _sscAutoSweepVisible = Visibility.Hidden;
    private bool _sscAutoSweepEnabled;
    private bool _sscAutoSweepChecked;
    private Visibility _sscDepDisabledVisible = Visibility.Hidden;
    private bool _sscDepDisabledEnabled;
    private bool _sscDepDisabledChecked;
    private Visibility _sscManualSweepVisible;
    private bool _sscManualSweepEnabled;
    private bool _sscManualSweepChecked;

    public bool GrpSirenSweepControlEnabled
    {
      get { return _grpSirenSweepControlEnabled; }
      set
      {
        _grpSirenSweepControlEnabled = value;
        RaisePropertyChanged("GrpSirenSweepControlEnabled");
      }
    }

    public Visibility GrpSirenSweepControlVisible
    {
      get { return _grpSirenSweepControlVisible; }
      set
      {
        _grpSirenSweepControlVisible = value;
        RaisePropertyChanged("GrpSirenSweepControlVisible");
      }
    }

    public Visibility SSCOnPowerUpVisible
    {
      get { return _sscOnPowerUpVisible; }
      set
      {
        _sscOnPowerUpVisible = value;
        RaisePropertyChanged("SSCOnPowerUpVisible");
      }
    }

    /// <summary>
    /// CheckBoxEnable never touches On Power Up's enabled state. Only the Manual Sweep branch turns
    /// it off and on again, and ResetUI turns it on.
    /// </summary>
    public bool SSCOnPowerUpEnabled
    {
      get { return _sscOnPowerUpEnabled; }
      set
      {
        _sscOnPowerUpEnabled = value;
        RaisePropertyChanged("SSCOnPowerUpEnabled");
      }
    }

    public bool SSCOnPowerUpChecked
    {
      get { return _sscOnPowerUpChecked; }
      set
      {
        _sscOnPowerUpChecked = value;
        RaisePropertyChanged("SSCOnPowerUpChecked");
      }
    }

    public Visibility SSCStandbyVisible
    {
      get { return _sscStandbyVisible; }
      set
      {
        _sscStandbyVisible = value;
        RaisePropertyChanged("SSCStandbyVisible");
      }
    }

    public bool SSCStandbyEnabled
    {
      get { return _sscStandbyEnabled; }
      set
      {
        _sscStandbyEnabled = value;
        RaisePropertyChanged("SSCStandbyEnabled");
      }
    }

    public bool SSCStandbyChecked
    {
      get { return _sscStandbyChecked; }
      set
      {
        _sscStandbyChecked = value;
        RaisePropertyChanged("SSCStandbyChecked");
      }
    }

    public Visibility SSCAutoSweepVisible
    {
      get { return _sscAutoSweepVisible; }
      set
      {
        _sscAutoSweepVisible = value;
        RaisePropertyChanged("SSCAutoSweepVisible");
      }
    }

    public bool SSCAutoSweepEnabled
    {
      get { return _sscAutoSweepEnabled; }
      set
      {
        _sscAutoSweepEnabled = value;
        RaisePropertyChanged("SSCAutoSweepEnabled");
      }
    }

    public bool SSCAutoSweepChecked
    {
      get { return _sscAutoSweepChecked; }
      set
      {
        _sscAutoSweepChecked = value;
        RaisePropertyChanged("SSCAutoSweepChecked");
      }
    }

    public Visibility SSCDepDisabledVisible
    {
      get { return _sscDepDisabledVisible; }
      set
      {
        _sscDepDisabledVisible = value;
        RaisePropertyChanged("SSCDepDisabledVisible");
      }
    }

    public bool SSCDepDisabledEnabled
    {
      get { return _sscDepDisabledEnabled; }
      set
      {
        _sscDepDisabledEnabled = value;
        RaisePropertyChanged("SSCDepDisabledEnabled");
      }
    }

    public bool SSCDepDisabledChecked
    {
      get { return _sscDepDisabledChecked; }
      set
      {
        _sscDepDisabledChecked = value;
        RaisePropertyChanged("SSCDepDisabledChecked");
      }
    }

    public Visibility SSCManualSweepVisible
    {
      get { return _sscManualSweepVisible; }
      set
      {
        _sscManualSweepVisible = value;
        RaisePropertyChanged("SSCManualSweepVisible");
      }
    }

    public bool SSCManualSweepEnabled
    {
      get { return _sscManualSweepEnabled; }
      set
      {
        _sscManualSweepEnabled = value;
        RaisePropertyChanged("SSCManualSweepEnabled");
      }
    }

    public bool SSCManualSweepChecked
    {
      get { return _sscManualSweepChecked; }
      set
      {
        _sscManualSweepChecked = value;
        RaisePropertyChanged("SSCManualSweepChecked");
      }
    }

    /// <summary>
    /// The horn control fields start false, and the Visibility ones start at Visible. ResetUI
    /// enables the options and collapses the group, the four timed or ring options and the timer
    /// box.
    /// </summary>
    private bool _grpHornControlEnabled;
    private Visibility _grpHornControlVisible;
    private Visibility _hcHRManualVisible;
    private bool _hcHRManualEnabled;
    private bool _hcHRManualChecked;
    private Visibility _hcHRAirHornVisible;
    private bool _hcHRAirHornEnabled;
    private bool _hcHRAirHornChecked;
    private Visibility _hcTapIIHornRingVisible;
    private bool _hcTapIIHornRingEnabled;
    private bool _hcTapIIHornRingChecked;
    private Visibility _hcUSweepVisible;
    private bool _hcUSweepEnabled;
    private bool _hcUSweepChecked;
    private Visibility _hcUIntersectionVisible;
    private bool _hcUIntersectionEnabled;
    private bool _hcUIntersectionChecked;
    private Visibility _hcHandsFreeVisible;
    private bool _hcHandsFreeEnabled;
    private bool _hcHandsFreeChecked;
    private Visibility _hcTextNoteVisible;
    private Visibility _hcCBTimerVisible;
    /// <summary>
    /// Null until ResetUI or TickUnitrol assigns a list. The Unitrol Sweep and Unitrol Intersection
    /// cases of HornControlOption call Clear on it, so one of those two methods must run first.
    /// </summary>
    private ObservableCollection<string> _hcCBTimerList;
    private int _hcCBTimerSelectedIndex;
    private bool _hcCBTimerEnabled;

    public bool GrpHornControlEnabled
    {
      get { return _grpHornControlEnabled; }
      set
      {
        _grpHornControlEnabled = value;
        RaisePropertyChanged("GrpHornControlEnabled");
      }
    }

    public Visibility GrpHornControlVisible
    {
      get { return _grpHornControlVisible; }
      set
      {
        _grpHornControlVisible = value;
        RaisePropertyChanged("GrpHornControlVisible");
      }
    }

    public Visibility HCHRManualVisible
    {
      get { return _hcHRManualVisible; }
      set
      {
        _hcHRManualVisible = value;
        RaisePropertyChanged("HCHRManualVisible");
      }
    }

    public bool HCHRManualEnabled
    {
      get { return _hcHRManualEnabled; }
      set
      {
        _hcHRManualEnabled = value;
        RaisePropertyChanged("HCHRManualEnabled");
      }
    }

    public bool HCHRManualChecked
    {
      get { return _hcHRManualChecked; }
      set
      {
        _hcHRManualChecked = value;
        RaisePropertyChanged("HCHRManualChecked");
      }
    }

    public Visibility HCHRAirHornVisible
    {
      get { return _hcHRAirHornVisible; }
      set
      {
        _hcHRAirHornVisible = value;
        RaisePropertyChanged("HCHRAirHornVisible");
      }
    }

    public bool HCHRAirHornEnabled
    {
      get { return _hcHRAirHornEnabled; }
      set
      {
        _hcHRAirHornEnabled = value;
        RaisePropertyChanged("HCHRAirHornEnabled");
      }
    }

    public bool HCHRAirHornChecked
    {
      get { return _hcHRAirHornChecked; }
      set
      {
        _hcHRAirHornChecked = value;
        RaisePropertyChanged("HCHRAirHornChecked");
      }
    }

    public Visibility HCTapIIHornRingVisible
    {
      get { return _hcTapIIHornRingVisible; }
      set
      {
        _hcTapIIHornRingVisible = value;
        RaisePropertyChanged("HCTapIIHornRingVisible");
      }
    }

    public bool HCTapIIHornRingEnabled
    {
      get { return _hcTapIIHornRingEnabled; }
      set
      {
        _hcTapIIHornRingEnabled = value;
        RaisePropertyChanged("HCTapIIHornRingEnabled");
      }
    }

    public bool HCTapIIHornRingChecked
    {
      get { return _hcTapIIHornRingChecked; }
      set
      {
        _hcTapIIHornRingChecked = value;
        RaisePropertyChanged("HCTapIIHornRingChecked");
      }
    }

    public Visibility HCUSweepVisible
    {
      get { return _hcUSweepVisible; }
      set
      {
        _hcUSweepVisible = value;
        RaisePropertyChanged("HCUSweepVisible");
      }
    }

    public bool HCUSweepEnabled
    {
      get { return _hcUSweepEnabled; }
      set
      {
        _hcUSweepEnabled = value;
        RaisePropertyChanged("HCUSweepEnabled");
      }
    }

    public bool HCUSweepChecked
    {
      get { return _hcUSweepChecked; }
      set
      {
        _hcUSweepChecked = value;
        RaisePropertyChanged("HCUSweepChecked");
      }
    }

    public Visibility HCUIntersectionVisible
    {
      get { return _hcUIntersectionVisible; }
      set
      {
        _hcUIntersectionVisible = value;
        RaisePropertyChanged("HCUIntersectionVisible");
      }
    }

    public bool HCUIntersectionEnabled
    {
      get { return _hcUIntersectionEnabled; }
      set
      {
        _hcUIntersectionEnabled = value;
        RaisePropertyChanged("HCUIntersectionEnabled");
      }
    }

    public bool HCUIntersectionChecked
    {
      get { return _hcUIntersectionChecked; }
      set
      {
        _hcUIntersectionChecked = value;
        RaisePropertyChanged("HCUIntersectionChecked");
      }
    }

    public Visibility HCHandsFreeVisible
    {
      get { return _hcHandsFreeVisible; }
      set
      {
        _hcHandsFreeVisible = value;
        RaisePropertyChanged("HCHandsFreeVisible");
      }
    }

    public bool HCHandsFreeEnabled
    {
      get { return _hcHandsFreeEnabled; }
      set
      {
        _hcHandsFreeEnabled = value;
        RaisePropertyChanged("HCHandsFreeEnabled");
      }
    }

    public bool HCHandsFreeChecked
    {
      get { return _hcHandsFreeChecked; }
      set
      {
        _hcHandsFreeChecked = value;
        RaisePropertyChanged("HCHandsFreeChecked");
      }
    }

    public Visibility HCTextNoteVisible
    {
      get { return _hcTextNoteVisible; }
      set
      {
        _hcTextNoteVisible = value;
        RaisePropertyChanged("HCTextNoteVisible");
      }
    }

    public Visibility HCCBTimerVisible
    {
      get { return _hcCBTimerVisible; }
      set
      {
        _hcCBTimerVisible = value;
        RaisePropertyChanged("HCCBTimerVisible");
      }
    }

    public ObservableCollection<string> HCCBTimerList
    {
      get { return _hcCBTimerList; }
      set
      {
        _hcCBTimerList = value;
        RaisePropertyChanged("HCCBTimerList");
      }
    }

    /// <summary>
    /// Every set, including a repeat of the same index, runs TimerIndexChanged after the
    /// notification. HornControlOption and TickUnitrol write a time into the tree by setting this
    /// property, not by calling TimerIndexChanged themselves.
    /// </summary>
    public int HCCBTimerSelectedIndex
    {
      get { return _hcCBTimerSelectedIndex; }
      set
      {
        _hcCBTimerSelectedIndex = value;
        RaisePropertyChanged("HCCBTimerSelectedIndex");
        TimerIndexChanged();
      }
    }

    public bool HCCBTimerEnabled
    {
      get { return _hcCBTimerEnabled; }
      set
      {
        _hcCBTimerEnabled = value;
        RaisePropertyChanged("HCCBTimerEnabled");
      }
    }

    /// <summary>
    /// The siren control group, Horn Ring Transfer and Siren Dependent Enabled start enabled. Horn
    /// Ring On Power Up starts disabled until ResetUI enables it.
    /// </summary>
    private bool _grpSirenControlEnabled = true;
    private Visibility _grpSirenControlVisible;
    private Visibility _scHornRingTransferVisible;
    private bool _scHornRingTransferChecked;
    private bool _scDepEnabledChecked;
    private Visibility _scDepEnabledVisible;
    private bool _scHornRingTransferEnabled = true;
    private bool _scDepEnabledEnabled = true;
    private bool _scHornRingOnPowerUpChecked;
    private bool _scHornRingOnPowerUpEnabled;
    private Visibility _scHornRingOnPowerUpVisible;

    public bool GrpSirenControlEnabled
    {
      get { return _grpSirenControlEnabled; }
      set
      {
        _grpSirenControlEnabled = value;
        RaisePropertyChanged("GrpSirenControlEnabled");
      }
    }

    public Visibility GrpSirenControlVisible
    {
      get { return _grpSirenControlVisible; }
      set
      {
        _grpSirenControlVisible = value;
        RaisePropertyChanged("GrpSirenControlVisible");
      }
    }

    public Visibility SCHornRingTransferVisible
    {
      get { return _scHornRingTransferVisible; }
      set
      {
        _scHornRingTransferVisible = value;
        RaisePropertyChanged("SCHornRingTransferVisible");
      }
    }

    public bool SCHornRingTransferChecked
    {
      get { return _scHornRingTransferChecked; }
      set
      {
        _scHornRingTransferChecked = value;
        RaisePropertyChanged("SCHornRingTransferChecked");
      }
    }

    public bool SCHornRingTransferEnabled
    {
      get { return _scHornRingTransferEnabled; }
      set
      {
        _scHornRingTransferEnabled = value;
        RaisePropertyChanged("SCHornRingTransferEnabled");
      }
    }

    public bool SCDepEnabledChecked
    {
      get { return _scDepEnabledChecked; }
      set
      {
        _scDepEnabledChecked = value;
        RaisePropertyChanged("SCDepEnabledChecked");
      }
    }

    /// <summary>
    /// The enabled state that CheckBoxEnable switches for the "Siren Dependent" key. Every
    /// CheckBoxEnable case other than "Siren" and "Siren Dependent" sets it to false.
    /// </summary>
    public bool SCDepEnabledEnabled
    {
      get { return _scDepEnabledEnabled; }
      set
      {
        _scDepEnabledEnabled = value;
        RaisePropertyChanged("SCDepEnabledEnabled");
      }
    }

    public Visibility SCDepEnabledVisible
    {
      get { return _scDepEnabledVisible; }
      set
      {
        _scDepEnabledVisible = value;
        RaisePropertyChanged("SCDepEnabledVisible");
      }
    }

    public bool SCHROnPowerUpChecked
    {
      get { return _scHornRingOnPowerUpChecked; }
      set
      {
        _scHornRingOnPowerUpChecked = value;
        RaisePropertyChanged("SCHROnPowerUpChecked");
      }
    }

    public bool SCHROnPowerUpEnabled
    {
      get { return _scHornRingOnPowerUpEnabled; }
      set
      {
        _scHornRingOnPowerUpEnabled = value;
        RaisePropertyChanged("SCHROnPowerUpEnabled");
      }
    }

    public Visibility SCHROnPowerUpVisible
    {
      get { return _scHornRingOnPowerUpVisible; }
      set
      {
        _scHornRingOnPowerUpVisible = value;
        RaisePropertyChanged("SCHROnPowerUpVisible");
      }
    }

    /// <summary>
    /// Input controls start enabled, except Alarm, which ResetUI enables. The two strings below are
    /// fixed help texts, each paired with its own Visibility property.
    /// </summary>
    private bool _grpInputControlEnabled = true;
    private Visibility _grpInputControlVisible;
    private bool _icAlarmEnabled;
    private bool _icAlarmChecked;
    private string _icTextSirenMute = "\"Siren Mute\" deactivates all siren tones except the Air Horn and Manual.";
    private string _icTextLightCutOff = "\"White Light Cutoff\" deactivates white light in park.";
    private bool _icSirenMuteChecked;
    private bool _icSirenMuteEnabled = true;
    private bool _icLBWhiteLCChecked;
    private bool _icLBWhiteLCEnabled = true;
    private Visibility _icAlarmVisible;
    private Visibility _icSirenMuteVisible;
    private Visibility _icLBWhiteLCVisible;
    private Visibility _icTextSirenMuteVisible;
    private Visibility _icTextLightCutOffVisible;

    public bool GrpInputControlEnabled
    {
      get { return _grpInputControlEnabled; }
      set
      {
        _grpInputControlEnabled = value;
        RaisePropertyChanged("GrpInputControlEnabled");
      }
    }

    public Visibility GrpInputControlVisible
    {
      get { return _grpInputControlVisible; }
      set
      {
        _grpInputControlVisible = value;
        RaisePropertyChanged("GrpInputControlVisible");
      }
    }

    public string ICTextSirenMute
    {
      get { return _icTextSirenMute; }
      set
      {
        _icTextSirenMute = value;
        RaisePropertyChanged("ICTextSirenMute");
      }
    }

    public string ICTextLightCutOff
    {
      get { return _icTextLightCutOff; }
      set
      {
        _icTextLightCutOff = value;
        RaisePropertyChanged("ICTextLightCutOff");
      }
    }

    public bool ICAlarmEnabled
    {
      get { return _icAlarmEnabled; }
      set
      {
        _icAlarmEnabled = value;
        RaisePropertyChanged("ICAlarmEnabled");
      }
    }

    public bool ICSirenMuteEnabled
    {
      get { return _icSirenMuteEnabled; }
      set
      {
        _icSirenMuteEnabled = value;
        RaisePropertyChanged("ICSirenMuteEnabled");
      }
    }

    public bool ICLBWhiteLCEnabled
    {
      get { return _icLBWhiteLCEnabled; }
      set
      {
        _icLBWhiteLCEnabled = value;
        RaisePropertyChanged("ICLBWhiteLCEnabled");
      }
    }

    public bool ICAlarmChecked
    {
      get { return _icAlarmChecked; }
      set
      {
        _icAlarmChecked = value;
        RaisePropertyChanged("ICAlarmChecked");
      }
    }

    public bool ICSirenMuteChecked
    {
      get { return _icSirenMuteChecked; }
      set
      {
        _icSirenMuteChecked = value;
        RaisePropertyChanged("ICSirenMuteChecked");
      }
    }

    public bool ICLBWhiteLCChecked
    {
      get { return _icLBWhiteLCChecked; }
      set
      {
        _icLBWhiteLCChecked = value;
        RaisePropertyChanged("ICLBWhiteLCChecked");
      }
    }

    public Visibility ICAlarmVisible
    {
      get { return _icAlarmVisible; }
      set
      {
        _icAlarmVisible = value;
        RaisePropertyChanged("ICAlarmVisible");
      }
    }

    public Visibility ICSirenMuteVisible
    {
      get { return _icSirenMuteVisible; }
      set
      {
        _icSirenMuteVisible = value;
        RaisePropertyChanged("ICSirenMuteVisible");
      }
    }

    public Visibility ICLBWhiteLCVisible
    {
      get { return _icLBWhiteLCVisible; }
      set
      {
        _icLBWhiteLCVisible = value;
        RaisePropertyChanged("ICLBWhiteLCVisible");
      }
    }

    public Visibility ICTextSirenMuteVisible
    {
      get { return _icTextSirenMuteVisible; }
      set
      {
        _icTextSirenMuteVisible = value;
        RaisePropertyChanged("ICTextSirenMuteVisible");
      }
    }

    public Visibility ICTextLightCutOffVisible
    {
      get { return _icTextLightCutOffVisible; }
      set
      {
        _icTextLightCutOffVisible = value;
        RaisePropertyChanged("ICTextLightCutOffVisible");
      }
    }

    /// <summary>
    /// Passes the click parameter unchanged to the PA640 view model's command of the same name.
    /// This view model does no handling of its own for it.
    /// </summary>
    private RelayCommand<object> _buttonStatusConfigurationClickCommand;

    public RelayCommand<object> ButtonStatusConfigurationClickCommand
    {
      get
      {
        return _buttonStatusConfigurationClickCommand ?? (_buttonStatusConfigurationClickCommand = new RelayCommand<object>(obj =>
        {
          ViewModelLocator.Instance.PA640ViewModelInstance.ButtonStatusConfigurationClickCommand.Execute(obj);
        }));
      }
    }

    /// <summary>
    /// Each command in this block is built on first read and then cached in its field. None passes
    /// a CanExecute delegate, so each can always run, and each handler checks its own
    /// preconditions, such as the step count.
    /// </summary>
    private RelayCommand<object> _sFOptionChnagedCommand;

    public RelayCommand<object> SFOptionChnagedCommand
    {
      get
      {
        return _sFOptionChnagedCommand ?? (_sFOptionChnagedCommand = new RelayCommand<object>(obj =>
        {
          SFOptionChanaged(obj);
        }));
      }
    }

    private RelayCommand<object> _sirenSweepControlOptionCommand;

    public RelayCommand<object> SirenSweepControlOptionCommand
    {
      get
      {
        return _sirenSweepControlOptionCommand ?? (_sirenSweepControlOptionCommand = new RelayCommand<object>(obj =>
        {
          SirenSweepControlOption(obj);
        }));
      }
    }

    private RelayCommand<object> _hornControlOptionCommand;

    public RelayCommand<object> HornControlOptionCommand
    {
      get
      {
        return _hornControlOptionCommand ?? (_hornControlOptionCommand = new RelayCommand<object>(obj =>
        {
          HornControlOption(obj);
        }));
      }
    }

    private RelayCommand<object> _sirenControlOptionCommand;

    public RelayCommand<object> SirenControlOptionCommand
    {
      get
      {
        return _sirenControlOptionCommand ?? (_sirenControlOptionCommand = new RelayCommand<object>(obj =>
        {
          SirenControlOption(obj);
        }));
      }
    }

    private RelayCommand<object> _inputControlOptionCommand;

    public RelayCommand<object> InputControlOptionCommand
    {
      get
      {
        return _inputControlOptionCommand ?? (_inputControlOptionCommand = new RelayCommand<object>(obj =>
        {
          InputControlOptionChanaged(obj);
        }));
      }
    }

    /// <summary>
    /// The parameter is passed on, but StepChange ignores it and works from SelectedStepIndex.
    /// </summary>
    private RelayCommand<object> _stepChangeCommond;

    public RelayCommand<object> StepChangeCommond
    {
      get
      {
        return _stepChangeCommond ?? (_stepChangeCommond = new RelayCommand<object>(obj =>
        {
          StepChange(obj);
        }));
      }
    }

    /// <summary>
    /// TypeChange uses the parameter only as a not-null test and reads the chosen type from
    /// SelectedTypeIndex.
    /// </summary>
    private RelayCommand<object> _typeChangeCommond;

    public RelayCommand<object> TypeChangeCommond
    {
      get
      {
        return _typeChangeCommond ?? (_typeChangeCommond = new RelayCommand<object>(obj =>
        {
          TypeChange(obj);
        }));
      }
    }

    /// <summary>
    /// The parameter must be the clicked Button. ShowPopup reads its Content for the popup title
    /// and its Tag for the function Id.
    /// </summary>
    private RelayCommand<object> _showPopupCommand;

    public RelayCommand<object> ShowPopupCommand
    {
      get
      {
        return _showPopupCommand ?? (_showPopupCommand = new RelayCommand<object>(obj =>
        {
          ShowPopup(obj);
        }));
      }
    }

    /// <summary>
    /// ShowPopup sets this when a function button is clicked. SliderSave, SubOptionsChanged,
    /// OnOffGrouping and the cancel command all read it without a null test.
    /// </summary>
    private SirenFunction _selectedSiren;

    public SirenFunction SelectedSiren
    {
      get { return _selectedSiren; }
      set
      {
        _selectedSiren = value;
        RaisePropertyChanged("SelectedSiren");
      }
    }

    private RelayCommand<object> _subOptionsChangedCommand;

    public RelayCommand<object> SubOptionsChangedCommand
    {
      get
      {
        return _subOptionsChangedCommand ?? (_subOptionsChangedCommand = new RelayCommand<object>(obj =>
        {
          SubOptionsChanged(obj);
        }));
      }
    }

    /// <summary>
    /// The parameter must be the open Popup, which SliderSave closes at the end of its normal path.
    /// </summary>
    private RelayCommand<object> _okPopupCommand;

    public RelayCommand<object> OkPopupCommand
    {
      get
      {
        return _okPopupCommand ?? (_okPopupCommand = new RelayCommand<object>(obj =>
        {
          SliderSave(obj);
        }));
      }
    }

    /// <summary>
    /// Cancel discards the slider value and restores the window. It leaves FunctionStepList and the
    /// function's selected marker as they were. Options ticked inside the popup have already stored
    /// their slots through SubOptionsChanged, so they stay stored after a cancel.
    /// </summary>
    private RelayCommand<object> _cancelPopupCommand;

    public RelayCommand<object> CancelPopupCommand
    {
      get
      {
        return _cancelPopupCommand ?? (_cancelPopupCommand = new RelayCommand<object>(obj =>
        {
          ValueSlider = 0;
          IsPopupOpen = false;
          Application.Current.MainWindow.Opacity = 1;
          Application.Current.MainWindow.IsEnabled = true;
          // Background is typed as a Color and Foreground as a Brush, so the two resets go through
          // ColorConverter and SolidColorBrush respectively. The function ends with a white
          // background and black text.
          SelectedSiren.Background = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
          SelectedSiren.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
          (obj as Popup).Close();
        }));
      }
    }

    /// <summary>
    /// An auto property with no notification, starting at 100. ShowPopup overwrites it with a
    /// function's nonzero Max and nothing sets it back. For example, after a function with Max 50,
    /// a function with Max 0 opens with a limit of 50.
    /// </summary>
    public int MaxValue { get; set; } = 100;

    /// <summary>
    /// The slider position as an int. SliderSave stores it as the slot's Title text and converts it
    /// into the FunctData byte; ShowPopup loads a stored byte back into it.
    /// </summary>
    private int _valueSlider;

    public int ValueSlider
    {
      get { return _valueSlider; }
      set
      {
        _valueSlider = value;
        RaisePropertyChanged("ValueSlider");
      }
    }

    /// <summary>
    /// Keeps ShowPopup from opening a second popup. SliderSave clears it only on the path that
    /// closes the popup. Its early returns, for a missing step count or a full step, leave it true
    /// and the main window disabled, with the popup still open so the user can cancel.
    /// </summary>
    private bool _isPopupOpen;

    public bool IsPopupOpen
    {
      get { return _isPopupOpen; }
      set
      {
        _isPopupOpen = value;
        RaisePropertyChanged("IsPopupOpen");
      }
    }

    private int _selectedParent;

    public int SelectedParent
    {
      get { return _selectedParent; }
      set
      {
        _selectedParent = value;
        RaisePropertyChanged("SelectedParent");
      }
    }

    /// <summary>
    /// Saves the popup result for the selected siren function. For a slider function it writes the
    /// value into the first empty FunctionStepList slot of the current step, rebuilds that
    /// function's branch in the configuration tree, and marks the function as selected. For an
    /// option function it only sets the selected marker from whether any option is checked. In
    /// every case that does not return early, it resets the slider, restores the colours and the
    /// main window, and closes the popup.
    /// </summary>
    private void SliderSave(object objItem)
    {
      #region Button Function Overload     

      // Slider functions need a step count, because the per-step limit message divides by
      // NumberOfSteps.
      if (SelectedSiren.SliderVisibility == Visibility.Visible)
      {
        if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.NumberOfSteps == null)
        {
          const string message = "Please enter number of steps.";
          const string caption = "Number of steps";
          MessageBox.Show(message, caption, MessageBoxButton.OK);
          return;
        }
        else
        {
          // Set when this function already had a slot for the step. It tells the tree step further
          // down to remove the old value node before the new one is added.
          var refreshProperties = false;
          // When the list is null or empty, no slot is written at all, yet the code after this
          // block still adds the tree node and shows the selected marker.
          if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList != null &&
              ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Count > 0)
          {
            // There is at most one slot per function per step. Matching on ParentTitle and step Id
            // lets the old value be found and replaced instead of taking a second slot.
            var existItemInner = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList
              .Where(x => x.ParentTitle == SelectedSiren.Name && x.Id == StepList[SelectedStepIndex].Id)
              .FirstOrDefault();
            if (existItemInner != null)
            {
              //Removing the old node
              ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Remove(existItemInner);
              // The old slot is not deleted but swapped for a blank one (no Title, zero
              // MID/PID/Data) with the same Id and Step. That way the step keeps its number of
              // slots, and the loop below can refill it.
              ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Add(new CommonModel()
              {
                Id = existItemInner.Id,
                Step = existItemInner.Step,
                FunctData = 0,
                FunctMID = 0,
                FunctPID = 0
              });
              // The slot was reused, so the old value's child node in the tree has to be cleared
              // before FunctArrayIndex adds the new one.
              refreshProperties = true;
            }

            // flag makes sure only the first empty slot for this step is filled. If it is still 0
            // after the loop, every slot is taken.
            var flag = 0;
            // Walks a copy of this step's slots, which includes the blank slot just added when an
            // old one was replaced. Only the first blank slot is filled. For example, if a step's
            // slots are titled "ON", "" and "", the value goes into the second.
            foreach (var _commonModel in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList
              .Where(x => x.Id == StepList[SelectedStepIndex].Id).ToList())
            {
              // A slot counts as free when its Title is null or empty. The Title holds the slider
              // value as text, so a stored value of 0 is saved as "0" and still counts as used.
              if (string.IsNullOrEmpty(_commonModel.Title) && flag == 0)
              {
                // Title keeps the value as text, so 45 becomes "45", while FunctData keeps it as a
                // byte. ShowPopup reads FunctData back, and BindCheckBoxStepWise only tests that
                // Title is not empty.
                _commonModel.Title =
                  ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider.ToString();
                _commonModel.Id = StepList[SelectedStepIndex].Id;
                // Step holds the step's Title, which is also the name of the step's node in the
                // tree that FunctArrayIndex fills below.
                _commonModel.Step = StepList[SelectedStepIndex].Title;
                _commonModel.TabType = TabTypes.SirenFunctions;
                // Function names are compared exactly, case included, with SirenFunction.Name as
                // BindSirenFunctions loads it. A name that matches none of these branches falls
                // through to the last else.
                if (SelectedSiren.Name == "Battery Threshold")
                {
                  // Every named slider function shares FunctMID 0x73. Only FunctPID tells them
                  // apart, and FunctData carries the slider value.
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xc9; //M_CAR_BATTTHRESHOLD = 201, // Battery Threshold
                  // Convert.ToByte throws OverflowException above 255. The slider tops out at
                  // MaxValue (100 by default, or the function's Max), so a Max above 255 would
                  // throw here.
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Volume Select All Channels")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xc3;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Volume Select Ch. 1")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xc4;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Volume Select Ch. 2")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xc5;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "AMP under current threshold")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xca;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "AMP over current threshold")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xcb;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Factory reset")
                {
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctPID = 0xd3;
                  // Factory reset ignores the slider and always sends 0x01 as its data.
                  _commonModel.FunctData = 0x01;
                }
                else if (SelectedSiren.Name == "Force Play Timer")
                {
                  // Zero and non-zero give the same byte either way. The branch only keeps zero
                  // explicit.
                  if (ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider == 0)
                  {
                    _commonModel.FunctData = 0;
                  }
                  else
                  {
                    _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                  }
                  // Force Play Timer is written with the same PID, 0xd3, as Factory reset. Only
                  // FunctData tells them apart.
                  _commonModel.FunctPID = 0xd3;
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                }
                else if (SelectedSiren.Name == "Amp Diag High Threshold")
                {
                  _commonModel.FunctPID = 0xd4;
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Amp Diag Low Threshold")
                {
                  _commonModel.FunctPID = 0xd5;
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                else if (SelectedSiren.Name == "Beep on Init")
                {
                  if (ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider == 0)
                  {
                    _commonModel.FunctData = 0;
                  }
                  else
                  {
                    // Going through a string gives the same byte as a direct Convert.ToByte for
                    // values 1 to 255.
                    _commonModel.FunctData = Convert.ToByte(Convert.ToString(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider));
                  }
                  _commonModel.FunctPID = 0xd8;
                  _commonModel.FunctMID = Constants.PA640_SirenFunction_MID;
                }
                else
                {
                  // A slider function with no match here is stored with MID and PID both 0, and
                  // only the raw slider value.
                  _commonModel.FunctMID = 0x00;
                  _commonModel.FunctPID = 0x00;
                  _commonModel.FunctData = Convert.ToByte(ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider);
                }
                // ParentTitle links the slot to its function. The replacement lookup at the top of
                // this method, ShowPopup and BindCheckBoxStepWise all find the slot through it.
                _commonModel.ParentTitle = SelectedSiren.Name;
                // The loop keeps running over the remaining slots, but this flag stops any further
                // one from being filled.
                flag = 1;
              }
            }

            if (flag == 0)
            {
              // This is the same "Button Function Overload" message that SubOptionsChanged shows.
              // It names the limit as SIREN_MAX_FUNCTIONS divided by the step count, using integer
              // division. For example, a limit of 20 with 3 steps shows 6.
              var message = "A Maximum of " + Session.SIREN_MAX_FUNCTIONS / ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value + " Functions allowed Per Step";
              const string caption = "Button Function Overload";
              MessageBox.Show(message, caption, MessageBoxButton.OK);
              return;
            }
          }

          // Siren functions will work only within sirens tab so directly calling uppdate tree which will save data in right index.
          if (refreshProperties)
          {
            // The siren branch of the tree sits at index CBSiren, where FunctArrayIndex below adds
            // the value (index 2 is the lightbar root).
            foreach (var _child in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children
              .Where(x => x.Name == StepList[SelectedStepIndex].Title.ToString()))
            {
              foreach (var _child_inner in _child.Children.Where(x => x.Name == SelectedSiren.Name.ToString()).ToList())
              {
                // Only the children of the function node, which hold the old value, are removed.
                // The step and function nodes stay, so FunctArrayIndex can add the new value
                // beneath them.
                _child_inner.Children.Clear();
              }
            }

          }
          // FunctArrayIndex gets the slider value as its title, and the step title plus the
          // function name, so the tree node is placed under step > function.
          MainViewModel.Instance.FunctArrayIndex(CBSiren, ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider.ToString(),
            string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), SelectedSiren.Name.ToString());
          // Shows the function's selected marker. BindCheckBoxStepWise sets the same marker when
          // the page is rebuilt from stored slots.
          SelectedSiren.SelectedImageVisibility = Visibility.Visible;
        }
      }
      else if (SelectedSiren.Options.Any(x => x.IsChecked))
      {
        // Option functions store their slots as each checkbox is clicked, so for them this method
        // only brings the marker in line with the options.
        SelectedSiren.SelectedImageVisibility = Visibility.Visible;
      }
      else
      {
        SelectedSiren.SelectedImageVisibility = Visibility.Collapsed;
      }

      #endregion

      // The slider is reset so the next popup does not start with this function's value. ShowPopup
      // loads a stored value again only when the function already has a slot.
      ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider = 0;
      SelectedSiren.Background = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
      SelectedSiren.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));
      // The parameter is cast with as, so any other type leaves popup null and the Close call
      // below throws.
      var popup = objItem as Popup;
      ViewModelLocator.Instance.SirenViewModelInstance.IsPopupOpen = false;
      Application.Current.MainWindow.Opacity = 1;
      Application.Current.MainWindow.IsEnabled = true;
      popup.Close();
    }

    /// <summary>
    /// Nothing in this class sets MinValue, so the slider's lower bound stays 0.
    /// </summary>
    public int MinValue { get; set; }

    /// <summary>
    /// Opens a modal-like popup for the button that was clicked. The button's Tag must hold a
    /// SirenFunction Id. While the popup is open the main window is disabled and dimmed. Both
    /// SliderSave and Cancel undo this, so every way of closing the popup must restore Opacity and
    /// IsEnabled too.
    /// </summary>
    private void ShowPopup(object obj)
    {
      // The IsPopupOpen guard stops a second click from opening a second popup over the first.
      if (!ViewModelLocator.Instance.SirenViewModelInstance.IsPopupOpen)
      {
        // The popup title comes from button.Content through ToString, so a button with no Content
        // makes this line throw.
        var button = obj as Button;
        var newPopup = new Popup { Title = button.Content.ToString() };

        // The clicked button is highlighted with the primary colour of the Telerik Material
        // palette and white text. These colours are set on the Button itself, not on
        // SelectedSiren.
        button.Background = new SolidColorBrush(MaterialPalette.Palette.PrimaryNormalColor);
        button.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        // Tag goes through Convert.ToInt32, so it must hold a number or a numeric string. It is
        // converted a second time for the lookup below.
        ViewModelLocator.Instance.SirenViewModelInstance.SelectedParent = Convert.ToInt32(button.Tag);
        // With duplicate Ids in SirenFunctions, FirstOrDefault takes the first match.
        var selectedSiren = SirenFunctions.Where(x => x.Id == Convert.ToInt32(button.Tag)).FirstOrDefault();
        ViewModelLocator.Instance.SirenViewModelInstance.SelectedSiren = selectedSiren;
        if (selectedSiren != null)
        {
          if (selectedSiren.SliderVisibility == Visibility.Visible)
          {
            // A Max of 0 means the function sets no upper bound, so MaxValue keeps its previous
            // value, which starts at 100. MaxValue is a plain auto property and raises no change
            // notification.
            if (selectedSiren.Max != 0)
              ViewModelLocator.Instance.SirenViewModelInstance.MaxValue = selectedSiren.Max;
          }
        }
        // selectedSiren is dereferenced here even when the lookup returned null.
        ViewModelLocator.Instance.SirenViewModelInstance.SelectedSiren.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        // The function's own Foreground and PopupStyle take the highlight colours. The save and
        // cancel paths reset Foreground and Background but leave PopupStyle as set here.
        ViewModelLocator.Instance.SirenViewModelInstance.SelectedSiren.PopupStyle = new SolidColorBrush(MaterialPalette.Palette.PrimaryNormalColor);

        if (selectedSiren.SliderVisibility == Visibility.Visible)
        {
          // If the function already has a slot for this step, the popup opens showing the stored
          // value instead of 0.
          var existItemInner = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList
              .Where(x => x.ParentTitle == SelectedSiren.Name && x.Id == StepList[SelectedStepIndex].Id).FirstOrDefault();

          if (existItemInner != null)
          {
            ViewModelLocator.Instance.SirenViewModelInstance.SelectedSiren.SelectedText = "Selected value: " + existItemInner.FunctData;
            // The stored byte widens to int for the slider. When no slot exists, ValueSlider keeps
            // the 0 that the last save or cancel left, and SelectedText keeps whatever it showed
            // before.
            ViewModelLocator.Instance.SirenViewModelInstance.ValueSlider = existItemInner.FunctData;

          }
        }
        // The flag is raised and the main window dimmed to 0.9 opacity before the popup is shown.
        // Owner ties the popup to the main window, and WindowStyle.None removes its title bar and
        // border.
        ViewModelLocator.Instance.SirenViewModelInstance.IsPopupOpen = true;
        Application.Current.MainWindow.Opacity = 0.9;
        newPopup.Owner = Application.Current.MainWindow;
        newPopup.WindowStyle = WindowStyle.None;
        //Disable Parent Window 
        Application.Current.MainWindow.IsEnabled = false;

        newPopup.Show();
      }
    }

    /// <summary>
    /// Handles a checkbox inside a function popup. If the option already has a slot, that slot is
    /// blanked and the click counts as toggling the option off. Otherwise the option claims a free
    /// slot. Non-simple types key slots by Session.ButtonStatus; SIREN_SIMPLE keys them by the
    /// selected step's Id.
    /// </summary>
    private void SubOptionsChanged(object clickedItem)
    {
      // Any parameter that is not a CheckBox makes the method do nothing.
      var checkbox = clickedItem as CheckBox;
      if (checkbox != null)
      {
        if (ViewModelLocator
              .Instance
              .MainViewModelInstance
              .ButtonConfig
              .PropertiesConfiguration
              .NumberOfSteps == null)
        {
          const string message = "Please enter number of steps.";
          const string caption = "Number of steps";
          MessageBox.Show(message, caption, MessageBoxButton.OK);
          // The tick is undone in the view because nothing was stored for it.
          checkbox.IsChecked = false;
          return;
        }
        // Options are matched to the checkbox by its Content text, so an option's Name must be the
        // same as its label.
        var _subItem = SelectedSiren.Options.Where(x => x.Name == checkbox.Content.ToString()).FirstOrDefault();
        // A false result means either that no free slot was found or that the per-state limit of
        // 20 was hit. ON and OFF are then handled by OnOffGrouping, which does not count against
        // the limit. Only other options get the overload message, and their checkbox is unticked.
        if (CheckNumberOfFunctions(checkbox.Content.ToString(), _subItem.MID, _subItem.PID, _subItem.Data, SelectedSiren.Name) == false)
        {
          // On/Off funcitions not included in 20 count, so if it is on / off it should update the grid view
          if (OnOffGrouping(checkbox, _subItem) == false)
          {
            var message = "A Maximum of " + Session.SIREN_MAX_FUNCTIONS / ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value + " Functions allowed Per Step";
            const string caption = "Button Function Overload";
            MessageBox.Show(message, caption, MessageBoxButton.OK);
            checkbox.IsChecked = false;
          }
          return;
        }
        else // Not the overload only for on / off 
        {
          // Even when a slot was taken or freed, ON/OFF still goes through OnOffGrouping. This
          // keeps the pair exclusive and rebuilds the tree; otherwise the generic FunctArrayIndex
          // call below would run.
          if ((checkbox.Content.ToString() == "ON" || checkbox.Content.ToString() == "OFF"))
          {
            OnOffGrouping(checkbox, _subItem);
            return;
          }
        }
        // Non-simple siren types place the tree node under the current button state. SIREN_SIMPLE
        // places it under the selected step's title.
        if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.SIREN_SIMPLE)
        {
          // This call runs for a tick and for an untick of an ordinary option alike.
          // CheckNumberOfFunctions returns true both when it fills a slot and when it blanks one.
          MainViewModel.Instance.FunctArrayIndex(CBSiren, checkbox.Content.ToString(), string.Empty, -1, Convert.ToString(Session.ButtonStatus), SelectedSiren.Name.ToString());
        }
        else
        {
          // The simple type uses the step title as the parent node, matching the Step text that
          // CheckNumberOfFunctions writes into the slot.
          MainViewModel.Instance.FunctArrayIndex(CBSiren, checkbox.Content.ToString(), string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), SelectedSiren.Name.ToString());
        }
      }
    }

    /// <summary>
    /// Makes the ON and OFF options of the selected function exclusive of each other. It rebuilds
    /// that function's tree branch, unchecks every other option, and blanks the slot of each option
    /// it unchecked. Returns true only when the checkbox was ON or OFF; for any other option it
    /// returns false and changes nothing.
    /// </summary>
    private bool OnOffGrouping(CheckBox checkbox, SubItems subItem)
    {
      var flag = false;
      // Example: OFF is stored and the user ticks ON. CheckNumberOfFunctions finds no ON slot and
      // fills a blank one with ON. This method then unticks OFF, blanks OFF's slot, clears the
      // function's tree children and adds ON back as the only node. Unticking ON blanks ON's slot
      // first, and this method then clears the children without adding anything.
      if ((checkbox.Content.ToString() == "ON" || checkbox.Content.ToString() == "OFF"))
      {
        // Non-simple types key the tree node and the slots by Session.ButtonStatus; the simple
        // type keys them by the selected step. The two branches differ only in that key.
        if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.SIREN_SIMPLE)
        {
          // The tree children are cleared before the rebuild, so only the option just chosen is
          // left showing under the function.
          foreach (var _child in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children
                          .Where(x => x.Name == Convert.ToString(Session.ButtonStatus)))
          {
            foreach (var _child_inner in _child.Children.Where(x => x.Name == SelectedSiren.Name.ToString()).ToList())
            {
              _child_inner.Children.Clear();
            }
          }
          #region Clearing Single ON and OFF data

          // SelectedSiren's name normally matches one function, so the outer loop runs once. The
          // options are changed on the model, and the view follows through their IsChecked
          // bindings.
          foreach (var sirenFunction in SirenFunctions.Where(x => x.Name == SelectedSiren.Name.ToString()))
          {
            foreach (var sub in sirenFunction.Options)
            {
              if (sub.Name != checkbox.Content.ToString())
              {
                sub.IsChecked = false;
                // The slot is found by function, option name and button state, the same key that
                // CheckNumberOfFunctions uses for non-simple types.
                var existItem = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.ParentTitle == SelectedSiren.Name.ToString() && x.Title == sub.Name && x.ButtonState == Session.ButtonStatus).FirstOrDefault();
                if (existItem != null)
                {
                  ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Remove(existItem);
                  // Freed slots keep their Step and ButtonState and get a blank Title, so the
                  // button state still has the same number of reusable slots.
                  ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Add(new CommonModel() { Id = Convert.ToInt32(Session.ButtonStatus), Step = existItem.Step, ButtonState = existItem.ButtonState, FunctData = 0, FunctMID = 0, FunctPID = 0 });
                }
              }
              else
              {
                // The clicked option's model state follows the checkbox. A null IsChecked compares
                // as not true, so it counts as unticked.
                sub.IsChecked = checkbox.IsChecked == true;
              }
            }
          }


          #endregion
          // Unticking ON or OFF leaves the function with no option, so no node is added again.
          if (checkbox.IsChecked == true)
          {
            MainViewModel.Instance.FunctArrayIndex(CBSiren, checkbox.Content.ToString(), string.Empty, -1, Convert.ToString(Session.ButtonStatus), SelectedSiren.Name.ToString());
          }
        }
        else
        {
          foreach (var _child in ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children
                          .Where(x => x.Name == StepList[SelectedStepIndex].Title.ToString()))
          {
            foreach (var _child_inner in _child.Children.Where(x => x.Name == SelectedSiren.Name.ToString()).ToList())
            {
              _child_inner.Children.Clear();
            }
          }
          #region Clearing Single ON and OFF data

          foreach (var sirenFunction in SirenFunctions.Where(x => x.Name == SelectedSiren.Name.ToString()))
          {
            foreach (var sub in sirenFunction.Options)
            {
              if (sub.Name != checkbox.Content.ToString())
              {
                sub.IsChecked = false;
                // Simple-type slots are keyed by the selected step's Id, so only this step's slot
                // of the option is blanked.
                var existItem = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.ParentTitle == SelectedSiren.Name.ToString() && x.Title == sub.Name && x.Id == StepList[SelectedStepIndex].Id).FirstOrDefault();
                if (existItem != null)
                {
                  ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Remove(existItem);
                  ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Add(new CommonModel() { Id = StepList[SelectedStepIndex].Id, Step = existItem.Step, FunctData = 0, FunctMID = 0, FunctPID = 0 });
                }
              }
              else
              {
                sub.IsChecked = checkbox.IsChecked == true;
              }
            }
          }


          #endregion
          // Unticking ON or OFF leaves the function with no option, so no node is added again.
          if (checkbox.IsChecked == true)
          {
            MainViewModel.Instance.FunctArrayIndex(CBSiren, checkbox.Content.ToString(), string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), SelectedSiren.Name.ToString());
          }
        }
        // True means the click was ON or OFF and has been fully handled here, whether it ticked or
        // unticked the box.
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Loads the active siren function list only when the collection is empty. ClearCheckBox and
    /// TypeChange replace it with an empty collection, so that a reload happens on the next bind.
    /// Errors are logged and swallowed, which leaves an empty list.
    /// </summary>
    public void BindSirenFunctions()
    {
      try
      {
        if (SirenFunctions == null || !SirenFunctions.Any())
        {
          // LazyInstance supplies a shared SirenFunctionTask. The returned sequence is copied into
          // a new collection, and the setter announces it to the view.
          SirenFunctions = new ObservableCollection<SirenFunction>(RENRELIO.Business.LazyInstance<SirenFunctionTask>.Instance.GetActiveSirenFunctionsList());
          if (SirenFunctions == null)
            SirenFunctions = new ObservableCollection<SirenFunction>();
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }

    /// <summary>
    /// Handles the siren tone and sweep checkboxes. Each case first records the option's previous
    /// checked state in its Excl flag, which SirenState later turns into the enabled states. It
    /// then stores the result of SFOptionOperations, which is false when the option was turned off
    /// or was refused by the function limit.
    /// </summary>
    private void SFOptionChanaged(object clickedItem)
    {
      try
      {
        var checkbox = clickedItem as CheckBox;
        if (checkbox != null)
        {
          if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.NumberOfSteps == null)
          {
            const string message = "Please enter number of steps.";
            const string caption = "Number of steps";
            MessageBox.Show(message, caption, MessageBoxButton.OK);
            checkbox.IsChecked = false;
            return;
          }

          // Convert.ToString returns an empty string for null Content. That matches no case, so
          // nothing happens.
          var value = Convert.ToString(checkbox.Content);
          // Cases that do not lock an extra option only record the flag and store the result. A
          // label without a case is ignored.
          switch (value)
          {
            case SF_Wail:
              ExclWail = SFWailChecked;
              // The checked value comes from what SFOptionOperations returns, not from the click.
              // An overload rejection therefore shows as unchecked.
              SFWailChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_Wail);
              // SFOptionOperations has already run CheckBoxEnable(SF_Wail), which leaves Wail
              // Coast Down enabled. This line disables it too, so after Wail is ticked, Wail is
              // the only tone left enabled.
              if (SFWailChecked)
              {
                PSWailCDEnabled = false;
              }
              break;
            case SF_Manual:
              ExclManual = SFManualChecked;
              SFManualChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_Manual);
              break;
            case SF_Radio:
              ExclRadio = SFRadioChecked;
              SFRadioChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_Radio);
              break;
            case SF_Yelp:
              ExclYelp = SFYelpChecked;
              SFYelpChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_Yelp);
              break;
            case SF_Priority:
              ExclPriority = SFPriorityChecked;
              SFPriorityChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_Priority);
              break;
            case SF_AirHorn:
              ExclAirHorn = SFAirHornChecked;
              SFAirHornChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), SF_AirHorn);
              break;

            case PS_WailCoastDown:
              ExclWail = PSWailCDChecked;
              PSWailCDChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_WailCoastDown);
              // CheckBoxEnable(PS_WailCoastDown) leaves both Wail and Wail Coast Down enabled.
              // Disabling Wail here leaves Wail Coast Down as the only enabled tone;
              // PSUWailEnabled was already false.
              if (PSWailCDChecked)
              {
                SFWailEnabled = PSUWailEnabled = false;
              }
              break;
            case PS_YelpCoastDown:
              ExclYelp = PSYelpCDChecked;
              PSYelpCDChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_YelpCoastDown);
              // The same pattern applies to Yelp. CheckBoxEnable(PS_YelpCoastDown) leaves Yelp and
              // Yelp Coast Down enabled, and Yelp is switched off here.
              if (PSYelpCDChecked)
              {
                SFYelpEnabled = PSUYelpEnabled = false;
              }
              break;
            case PS_ManualCoastDown:
              ExclManual = PSManualCDChecked;
              // CheckBoxEnable(PS_ManualCoastDown) already leaves only Manual Coast Down enabled,
              // so no extra lock follows.
              PSManualCDChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_ManualCoastDown);
              break;
            case PS_HiLow:
              // Hi/Low writes to ExclManual, not ExclHiLow, so turning Hi/Low off re-enables
              // Manual through SirenState.
              ExclManual = PSHiLowChecked;
              // "HiLow" is passed instead of PS_HiLow. That is the key CheckBoxEnable and the tree
              // search use for this tone.
              PSHiLowChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), "HiLow");
              break;
            case PS_HiLowCoastDown:
              // Hi/Low Coast Down and Priority Coast Down write no Excl flag, so after they are
              // turned off SirenState holds nothing disabled on their account.
              PSHiLowCDChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), "HiLow Coast Down");
              break;
            case PS_PriorityCoastDown:
              PSPriorityCDChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_PriorityCoastDown);
              break;
            case PS_UnitrolWail:
              ExclWail = PSUWailChecked;
              PSUWailChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolWail);
              break;
            case PS_UnitrolYelp:
              ExclYelp = PSUYelpChecked;
              PSUYelpChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolYelp);
              // CheckBoxEnable(PS_UnitrolYelp) leaves Yelp Coast Down and Unitrol Yelp enabled.
              // This line disables Yelp Coast Down, so only Unitrol Yelp stays enabled.
              if (PSUYelpChecked)
              {
                PSYelpCDEnabled = false;
              }
              break;
            case PS_UnitrolFutura:
              ExclFutura = PSUFuturaChecked;
              PSUFuturaChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolFutura);
              break;
            case PS_UnitrolHiLow:
              // ExclUHiLow and ExclUUHiLow, like ExclHiLow, take effect in SirenState only while
              // true, so clearing them re-enables nothing there. The CheckBoxEnable("Siren") call
              // on the untick path does the re-enabling instead.
              ExclUHiLow = PSUHiLowChecked;
              PSUHiLowChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolHiLow);
              break;
            case PS_UnitrolUltraHiLow:
              ExclUUHiLow = PSUUHiLowChecked;
              PSUUHiLowChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolUltraHiLow);
              break;
            case PS_UnitrolAirHorn:
              ExclAirHorn = PSUAirHornChecked;
              PSUAirHornChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolAirHorn);
              break;
            case PS_UnitrolHetro:
              ExclUHetro = PSUHetroChecked;
              PSUHetroChecked = SFOptionOperations(Convert.ToBoolean(checkbox.IsChecked), PS_UnitrolHetro);
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }

    /// <summary>
    /// Adds or removes one siren tone. When checked, it adds the tone to the tree (PA640 through
    /// FunctionOperations with the step title, other devices through FunctArrayIndex). It then
    /// locks out the conflicting options and returns true, or returns false if OverLoadBTN is set.
    /// When unchecked, it removes the tone, re-enables everything and reapplies the exclusion
    /// flags; it always returns false.
    /// </summary>
    private bool SFOptionOperations(bool isChecked, string childData)
    {
      // isChecked comes from Convert.ToBoolean applied to the nullable IsChecked. A null converts
      // to false and takes the untick path.
      if (isChecked)
      {
        // TreePosition and TreeChildData are shared Session state. They are set before the add,
        // and the calls below pass them on.
        Session.TreePosition = CBSiren;
        Session.TreeChildData = childData;
        if (Session.CurrentDevice == DeviceType.PA640)
        {
          // On PA640 the function quantity is reset to the siren maximum before each add.
          // OverLoadBTN is the inverse of whether FunctionOperations succeeded.
          MainViewModel.Instance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
          // On PA640 the tone is stored under the selected step's title through FunctionOperations
          // with UpdateData.
          MainViewModel.Instance.OverLoadBTN = !MainViewModel.Instance.FunctionOperations(TabTypes.SirenFunctions, Session.TreeChildData, string.Empty, FunctionOperation.UpdateData, StepList[SelectedStepIndex].Title);
        }
        else
        {
          // Other devices add the tone under the siren root with empty step and parent names.
          MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1,string.Empty,string.Empty);
        }
        // On non-PA640 devices OverLoadBTN is whatever FunctArrayIndex left there, so its value is
        // read after the call.
        if (MainViewModel.Instance.OverLoadBTN)
        {
          return false;
        }
        // childData is used as the CheckBoxEnable key, so each value passed in here needs a
        // matching case there for the lockout to take place.
        CheckBoxEnable(childData);
        return true;
      }
      else
      {
        // SearchTree takes no arguments, so SearchSet and FindString are set first to tell it what
        // to remove. The PA640 delete receives FindString directly as its argument.
        MainViewModel.Instance.SearchSet = true;
        MainViewModel.Instance.FindString = childData;
        if (Session.CurrentDevice == DeviceType.PA640)
        {
          MainViewModel.Instance.FunctionOperations(TabTypes.SirenFunctions, MainViewModel.Instance.FindString, string.Empty, FunctionOperation.Delete, StepList[SelectedStepIndex].Title);
        }
        else
        {
          MainViewModel.Instance.SearchTree();
        }
        // Enabling everything first and then calling SirenState means only the options blocked by
        // a still-set Excl flag remain disabled.
        CheckBoxEnable("Siren");
        SirenState();
      }
      // Unticking always returns false, so the caller's Checked property ends false.
      return false;
    }

    /// <summary>
    /// Handles the siren sweep control checkboxes for the selected step. An add that
    /// FunctArrayIndex rejects with OverLoadBTN returns before any enable-state change. Auto Sweep
    /// and Manual Sweep exclude each other, and Manual Sweep also locks On Power Up.
    /// </summary>
    private void SirenSweepControlOption(object clickedItem)
    {
      try
      {
        var checkbox = clickedItem as CheckBox;
        // SelectedStepIndex -1 is refused here because every branch below indexes StepList with
        // it. The null check on checkbox comes only after checkbox.IsChecked is used.
        if (ViewModelLocator
              .Instance
              .MainViewModelInstance
              .ButtonConfig
              .PropertiesConfiguration
              .NumberOfSteps == null || SelectedStepIndex == -1)
        {
          const string message = "Please enter number of steps.";
          const string caption = "Number of steps";
          MessageBox.Show(message, caption, MessageBoxButton.OK);
          checkbox.IsChecked = false;
          return;
        }
        if (checkbox != null)
        {
          var value = Convert.ToString(checkbox.Content);
          switch (value)
          {
            case SC_AutoSweep:
              // Auto Sweep is added under the selected step's title. If OverLoadBTN is set, the
              // method returns before any lockout and the enabled states stay as they were.
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = SC_AutoSweep;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1,StepList[SelectedStepIndex].Title.ToString(),string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }

                CheckBoxEnable(SC_AutoSweep);
                SSCManualSweepEnabled = false;
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = SC_AutoSweep;
                // Manual Sweep is re-enabled before the removal. CheckBoxEnable("Siren") then
                // enables the rest, and SirenState reapplies the Excl flags.
                SSCManualSweepEnabled = true;
                MainViewModel.Instance.SearchTree();
                CheckBoxEnable("Siren");
                SirenState();
              }
              break;
            case SC_OnPowerUp:
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = SC_OnPowerUp;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);

                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                // CheckBoxEnable has no case for On Power Up, so this call leaves every enabled
                // state as it was.
                CheckBoxEnable(SC_OnPowerUp);
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = SC_OnPowerUp;
                MainViewModel.Instance.SearchTree();
                // Turning On Power Up off clears bit 0x10 of TMRBtn for the current array
                // position.
                Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0xEF);
              }
              break;
            // Siren Dependent Disable does not call CheckBoxEnable("Siren") when unchecked, so
            // other options are not re-enabled here.
            case SC_SirenDependentDisable:
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = SC_SirenDependentDisable;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);

                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                // CheckBoxEnable has no case for Siren Dependent Disable either, so this call
                // changes nothing.
                CheckBoxEnable(SC_SirenDependentDisable);
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = SC_SirenDependentDisable;
                MainViewModel.Instance.SearchTree();
              }
              break;
            case SC_ManualSweep:
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = SC_ManualSweep;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);

                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                CheckBoxEnable(SC_ManualSweep);
                SSCAutoSweepEnabled = false;
                // On Power Up is in no CheckBoxEnable case, so this line is what locks it while
                // Manual Sweep is on. Unticking Manual Sweep turns it back on in the else branch.
                SSCOnPowerUpEnabled = false;
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = SC_ManualSweep;
                SSCAutoSweepEnabled = true;
                SSCOnPowerUpEnabled = true;
                MainViewModel.Instance.SearchTree();
                CheckBoxEnable("Siren");
                SirenState();
              }
              break;
            case SC_StandBy:
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                // ExclStandBy is set before the add, so it stays true even if the add is rejected
                // by the overload.
                ExclStandBy = true;
                Session.TreePosition = CBSiren;
                Session.TreeChildData = SC_StandBy;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);

                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                CheckBoxEnable(SC_StandBy);
              }
              else
              {
                // Clearing ExclStandBy before SirenState runs lets SirenState enable Standby
                // again.
                ExclStandBy = false;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = SC_StandBy;
                MainViewModel.Instance.SearchTree();
                CheckBoxEnable("Siren");
                SirenState();
              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }

    /// <summary>
    /// Handles the horn control checkboxes. HR Manual and HR AirHorn are treated as one pair. Tap
    /// II Horn Ring, Unitrol Sweep, Unitrol Intersection and Hands Free are exclusive: checking one
    /// removes the others from the tree and unchecks them before adding itself.
    /// </summary>
    private void HornControlOption(object clickedItem)
    {
      try
      {
        var checkbox = clickedItem as CheckBox;
        if (ViewModelLocator
              .Instance
              .MainViewModelInstance
              .ButtonConfig
              .PropertiesConfiguration
              .NumberOfSteps == null)
        {
          const string message = "Please enter number of steps.";
          const string caption = "Number of steps";
          MessageBox.Show(message, caption, MessageBoxButton.OK);
          checkbox.IsChecked = false;
          return;
        }
        if (checkbox != null)
        {
          var value = Convert.ToString(checkbox.Content);
          // An add refused through OverLoadBTN unticks that option's Checked property and returns.
          // Options that were removed before the add stay removed.
          switch (value)
          {
            case HC_HRManual:
              // The other horn-ring option is unchecked before either branch runs, so the test
              // below is always true.
              HCHRAirHornChecked = ConvergenceConstants.FALSE;
              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HRManual;
                MainViewModel.Instance.SearchTree();
              }
              // The command runs after the click has toggled the box, so a tick reads checked and
              // writes the option, as in the other handlers.
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                if (HCHRAirHornChecked == false)
                {
                  MainViewModel.Instance.SearchSet = true;
                  MainViewModel.Instance.FindString = HC_HRAirHorn;
                  MainViewModel.Instance.SearchTree();
                  HCHRAirHornChecked = false;
                }
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_HRManual;
                // HR Manual is added under the selected step's title. OverLoadBTN, as
                // FunctArrayIndex leaves it, decides whether the option stays ticked.
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCHRManualChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCHRManualChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                HCHRManualChecked = ConvergenceConstants.FALSE;
              }
              break;
            case HC_HRAirHorn:
              HCHRManualChecked = ConvergenceConstants.FALSE;
              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HRAirHorn;
                MainViewModel.Instance.SearchTree();
                // Unchecking HR AirHorn clears bit 0x20 of TMRBtn in entries 25, 1, 2 and 3 of
                // Session.AllData.
                Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xdf);
                Session.AllData[1].TMRBtn = (byte)(Session.AllData[1].TMRBtn & 0xdf);
                Session.AllData[2].TMRBtn = (byte)(Session.AllData[2].TMRBtn & 0xdf);
                Session.AllData[3].TMRBtn = (byte)(Session.AllData[3].TMRBtn & 0xdf);
              }
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                if (HCHRManualChecked == false)
                {
                  MainViewModel.Instance.SearchSet = true;
                  MainViewModel.Instance.FindString = HC_HRManual;
                  MainViewModel.Instance.SearchTree();
                  HCHRManualChecked = false;
                }
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_HRAirHorn;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCHRAirHornChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCHRAirHornChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                HCHRAirHornChecked = ConvergenceConstants.FALSE;
              }
              break;
            // The timer box is collapsed on every Tap II Horn Ring click, whether it ticks or
            // unticks.
            case HC_TAPIIHornRing:
              HCCBTimerVisible = Visibility.Collapsed;
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                // The other exclusive options are unticked in the model and removed from the tree
                // one at a time. Each SearchTree call removes only the name set in FindString just
                // before it.
                HCHandsFreeChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HandsFree;
                MainViewModel.Instance.SearchTree();
                HCUSweepChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolSweep;
                MainViewModel.Instance.SearchTree();
                HCUIntersectionChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolIntersection;
                MainViewModel.Instance.SearchTree();

                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_TAPIIHornRing;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCTapIIHornRingChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCTapIIHornRingChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_TAPIIHornRing;
                MainViewModel.Instance.SearchTree();
                HCTapIIHornRingChecked = ConvergenceConstants.FALSE;
              }
              break;
            case HC_UnitrolSweep:
              // The timer list is rebuilt on every click, with 1 to 7 seconds for Unitrol Sweep,
              // named as DataControl names the times. Setting the selected index to 0 below runs
              // TimerIndexChanged, which writes the first entry into the tree and the record.
              HCCBTimerList.Clear();
              foreach (string time in UnitrolSweepTimes)
              {
                HCCBTimerList.Add(time);
              }
              // The timer box is shown and enabled on an untick as well, because these lines run
              // before the checked test.
              HCCBTimerEnabled = true;
              HCCBTimerVisible = Visibility.Visible;

              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolSweep;
                MainViewModel.Instance.SearchTree();
                // Turning a timed horn option off sets Reserve1 of AllData[25] to 255.
                Session.AllData[25].Reserve1 = 255;
              }

              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                HCTapIIHornRingChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_TAPIIHornRing;
                MainViewModel.Instance.SearchTree();
                HCHandsFreeChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HandsFree;
                MainViewModel.Instance.SearchTree();
                HCUIntersectionChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolIntersection;
                MainViewModel.Instance.SearchTree();
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_UnitrolSweep;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                // The index is set to 0 before the overload check. The tree timer node is
                // therefore written even when the add is rejected.
                HCCBTimerSelectedIndex = 0;
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCUSweepChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCUSweepChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                HCUSweepChecked = ConvergenceConstants.FALSE;
              }
              break;
            case HC_UnitrolIntersection:
              HCCBTimerList.Clear();
              // Unitrol Intersection uses 2 to 14 seconds in steps of 2.
              foreach (string time in UnitrolIntersectionTimes)
              {
                HCCBTimerList.Add(time);
              }
              HCCBTimerEnabled = true;
              HCCBTimerVisible = Visibility.Visible;

              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolIntersection;
                MainViewModel.Instance.SearchTree();
                Session.AllData[25].Reserve1 = 255;
              }
              // This is the same exclusion as for Unitrol Sweep, with Unitrol Sweep removed in
              // place of Unitrol Intersection.
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                HCTapIIHornRingChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_TAPIIHornRing;
                MainViewModel.Instance.SearchTree();
                HCHandsFreeChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HandsFree;
                MainViewModel.Instance.SearchTree();
                HCUSweepChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolSweep;
                MainViewModel.Instance.SearchTree();
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_UnitrolIntersection;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                // As for Unitrol Sweep, the timer index is written before OverLoadBTN is read, so
                // the first time lands in the tree even when the add is refused.
                HCCBTimerSelectedIndex = 0;
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCUIntersectionChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCUIntersectionChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                HCUIntersectionChecked = ConvergenceConstants.FALSE;
              }
              break;
            case HC_HandsFree:
              // The timer box is collapsed for Hands Free. Unticking it also sets Reserve1 of
              // record 25 to 255, as the two Unitrol options do.
              HCCBTimerVisible = Visibility.Collapsed;
              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HandsFree;
                MainViewModel.Instance.SearchTree();
                Session.AllData[25].Reserve1 = 255;
              }
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                HCTapIIHornRingChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_TAPIIHornRing;
                MainViewModel.Instance.SearchTree();
                HCUSweepChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolSweep;
                MainViewModel.Instance.SearchTree();
                HCUIntersectionChecked = ConvergenceConstants.FALSE;
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_UnitrolIntersection;
                MainViewModel.Instance.SearchTree();
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_HandsFree;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  HCHandsFreeChecked = ConvergenceConstants.FALSE;
                  return;
                }
                HCHandsFreeChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                HCHandsFreeChecked = ConvergenceConstants.FALSE;
              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }

    /// <summary>
    /// Copies the chosen timer label into the Unitrol Sweep or Unitrol Intersection node as its
    /// only child. This runs on every HCCBTimerSelectedIndex set, so the list must already hold an
    /// entry at that index. An index of -1 from a cleared combo box would throw. On the older heads
    /// the time is a pick of the Unitrol option, kept with the input: the old time is released and
    /// the new one written into record 25's TMRBtn (DataControl.FunctionLookUp); a time the node
    /// already shows (an opened input) is left as it is.
    /// </summary>
    private void TimerIndexChanged()
    {
      string tempValue = null;
      // Reads the label at the chosen index. For example, index 2 gives "3 Seconds" for Unitrol
      // Sweep and "6 Seconds" for Unitrol Intersection.
      tempValue = HCCBTimerList[HCCBTimerSelectedIndex];
      if (Session.CurrentDevice != DeviceType.PA640)
      {
        // HornControlOption makes Unitrol Sweep and Unitrol Intersection exclude each other, so at
        // most one of them is expected among the root's children. The first match is used.
        TreeItems unitrol = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children.FirstOrDefault(x => x.Name == HC_UnitrolSweep || x.Name == HC_UnitrolIntersection);
        if (unitrol == null || unitrol.Children.Any(x => x.Name == tempValue))
        {
          return;
        }
        Session.TreePosition = CBSiren;
        // A copy is walked because each SearchTree call may remove a child from the collection
        // being iterated. Every old time under the node is removed before the new one is added.
        foreach (TreeItems time in unitrol.Children.ToList())
        {
          MainViewModel.Instance.SearchSet = true;
          MainViewModel.Instance.FindString = time.Name;
          MainViewModel.Instance.SearchTree();
        }
        // This four-argument FunctArrayIndex call passes the Unitrol node's name with the time as
        // the second text. Unlike the other calls, it gives no step or parent name.
        MainViewModel.Instance.FunctArrayIndex(CBSiren, unitrol.Name, tempValue, -1);
        return;
      }
      // On PA640 the tree is edited directly. Each Unitrol node's children are replaced by a
      // single node holding the time, and no record is written here.
      for (var i = 0; i < ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children.Count; i++)
      {
        if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Name == HC_UnitrolSweep)
        {
          ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Children.Clear();
          ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Children.Add(new TreeItems() { Name = tempValue });
        }
        else if (ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Name == HC_UnitrolIntersection)
        {
          ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Children.Clear();
          ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children[i].Children.Add(new TreeItems() { Name = tempValue });
        }
      }
    }

    /// <summary>
    /// Ticks the Unitrol option unitrol (Sweep or Intersection) of an opened input and shows its
    /// time list with the input's kept time chosen; that time is in the tree already, so
    /// TimerIndexChanged writes nothing.
    /// </summary>
    public void TickUnitrol(string unitrol)
    {
      bool sweep = unitrol == HC_UnitrolSweep;
      // The two options exclude each other, so ticking one in the model unticks the other.
      HCUSweepChecked = sweep;
      HCUIntersectionChecked = !sweep;
      // A new collection is assigned instead of clearing the old one, so the list is non-null even
      // if ResetUI has not run.
      HCCBTimerList = new ObservableCollection<string>(sweep ? UnitrolSweepTimes : UnitrolIntersectionTimes);
      HCCBTimerEnabled = true;
      HCCBTimerVisible = Visibility.Visible;
      // The first slot that MainViewModel.IsDataPick accepts and whose ParentTitle is this option
      // holds the kept time label.
      CommonModel time = MainViewModel.Instance.ButtonConfig.FunctionStepList.FirstOrDefault(x => MainViewModel.IsDataPick(x) && x.ParentTitle == unitrol);
      // A stored title that is not in the list leaves the index unchanged. For example, "1 Second"
      // is not in the Intersection list.
      if (time != null && HCCBTimerList.Contains(time.Title))
      {
        HCCBTimerSelectedIndex = HCCBTimerList.IndexOf(time.Title);
      }
    }

    /// <summary>
    /// Routes the three input control checkboxes by label to InputControlOptionOperations, passing
    /// White Light Cutoff under its shorter tree name. A missing step count unticks the box and
    /// stops.
    /// </summary>
    private void InputControlOptionChanaged(object clickedItem)
    {
      try
      {
        var checkbox = clickedItem as CheckBox;
        if (ViewModelLocator
              .Instance
              .MainViewModelInstance
              .ButtonConfig
              .PropertiesConfiguration
              .NumberOfSteps == null)
        {
          const string message = "Please enter number of steps.";
          const string caption = "Number of steps";
          MessageBox.Show(message, caption, MessageBoxButton.OK);
          checkbox.IsChecked = false;
          return;
        }
        if (checkbox != null)
        {
          var value = Convert.ToString(checkbox.Content);
          switch (value)
          {
            case IC_Alarm:
              InputControlOptionOperations(Convert.ToBoolean(checkbox.IsChecked), IC_Alarm);
              break;
            case IC_SirenMute:
              InputControlOptionOperations(Convert.ToBoolean(checkbox.IsChecked), IC_SirenMute);
              break;
            case IC_LBWhiteLightCutOff:
              // The tree key for White Light Cutoff is shorter than the checkbox label
              // IC_LBWhiteLightCutOff.
              InputControlOptionOperations(Convert.ToBoolean(checkbox.IsChecked), "White Light Cutoff");
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }

    /// <summary>
    /// Input controls skip the overload check and the enable locking. They only add the node for
    /// the selected step, or remove it by name.
    /// </summary>
    private void InputControlOptionOperations(bool isChecked, string childData)
    {
      if (isChecked)
      {
        Session.TreePosition = CBSiren;
        Session.TreeChildData = childData;
        // StepList[SelectedStepIndex] is read without a -1 test, so a step must be selected before
        // an input control is ticked.
        MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title, string.Empty);
      }
      else
      {
        MainViewModel.Instance.SearchSet = true;
        MainViewModel.Instance.FindString = childData;
        MainViewModel.Instance.SearchTree();
      }
    }

    /// <summary>
    /// Handles Siren Dependent Enabled, Horn Ring On Power Up and Horn Ring Transfer by label. Here
    /// the null test on the checkbox comes before the step-count check.
    /// </summary>
    private void SirenControlOption(object clickedItem)
    {
      try
      {
        var checkbox = clickedItem as CheckBox;
        if (checkbox != null)
        {
          if (ViewModelLocator
                .Instance
                .MainViewModelInstance
                .ButtonConfig
                .PropertiesConfiguration
                .NumberOfSteps == null)
          {
            const string message = "Please enter number of steps.";
            const string caption = "Number of steps";
            MessageBox.Show(message, caption, MessageBoxButton.OK);
            checkbox.IsChecked = false;
            return;
          }
          var value = Convert.ToString(checkbox.Content);
          switch (value)
          {
            case HC_SirenDependentEnabled:
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                // The tree and CheckBoxEnable key for this option is "Siren Dependent", not the
                // checkbox label. The removal at 2688 must use the same key.
                Session.TreeChildData = "Siren Dependent"; // This value is different from HC_SirenDependentEnabled
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                // CheckBoxEnable("Siren Dependent") disables every tone and sweep option it
                // manages and leaves only Siren Dependent Enabled itself enabled.
                CheckBoxEnable("Siren Dependent");
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = "Siren Dependent";
                MainViewModel.Instance.SearchTree();
                // CheckBoxEnable("Siren") runs here without a following SirenState. Options held
                // by an Excl flag therefore stay enabled until SirenState next runs.
                CheckBoxEnable("Siren");
                // Unchecking clears bit 0x80 of TMRBtn for the current array position.
                Session.AllData[Session.ArrayPosition].TMRBtn = (byte)(Session.AllData[Session.ArrayPosition].TMRBtn & 0x7f);
              }
              break;
            case HC_HornRingOnPowerUp:
              if (Convert.ToBoolean(checkbox.IsChecked) == false)
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HornRingOnPowerUp;
                MainViewModel.Instance.SearchTree();
                CheckBoxEnable("Siren");
                // Unchecking Horn Ring On Power Up clears bit 0x08 of AllData[25].TMRBtn.
                Session.AllData[25].TMRBtn = (byte)(Session.AllData[25].TMRBtn & 0xf7);
              }
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_HornRingOnPowerUp;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
                if (MainViewModel.Instance.OverLoadBTN)
                {
                  return;
                }
                // Horn Ring On Power Up has no lockout. If OverLoadBTN is set, the method returns
                // without writing SCHROnPowerUpChecked.
                SCHROnPowerUpChecked = ConvergenceConstants.TRUE;
              }
              else
              {
                SCHROnPowerUpChecked = ConvergenceConstants.FALSE;
              }
              break;
            case HC_HornRingTransfer:
              // Horn Ring Transfer neither reads OverLoadBTN nor writes SCHornRingTransferChecked,
              // so the checkbox keeps whatever state the click left.
              if (Convert.ToBoolean(checkbox.IsChecked))
              {
                Session.TreePosition = CBSiren;
                Session.TreeChildData = HC_HornRingTransfer;
                MainViewModel.Instance.FunctArrayIndex(Session.TreePosition, Session.TreeChildData, string.Empty, -1, StepList[SelectedStepIndex].Title.ToString(), string.Empty);
              }
              else
              {
                MainViewModel.Instance.SearchSet = true;
                MainViewModel.Instance.FindString = HC_HornRingTransfer;
                MainViewModel.Instance.SearchTree();
              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        RENRELIO.Business.Logger.Log(ex);
      }
    }


    /// <summary>
    /// Recomputes the enabled state of each tone from the Excl flags: an option is disabled while
    /// its tone family is flagged. Only the HiLow variants are updated conditionally, so a cleared
    /// HiLow flag does not re-enable them here; they rely on a preceding CheckBoxEnable("Siren").
    /// </summary>
    public void SirenState()
    {
      // Chained assignments run right to left: SFWailEnabled is set first and the others copy it.
      // With ExclWail true, all three Wail options end disabled; with it false, all three are
      // enabled.
      PSUWailEnabled = PSWailCDEnabled = SFWailEnabled = !ExclWail;
      PSUYelpEnabled = PSYelpCDEnabled = SFYelpEnabled = !ExclYelp;
      SFPriorityEnabled = !ExclPriority;
      if (ExclHiLow)
      {
        // Inside each if the flag is true, so these lines only ever write false.
        PSUHiLowEnabled = PSUUHiLowEnabled = PSHiLowEnabled = !ExclHiLow;
      }
      if (ExclUHiLow)
      {
        PSHiLowEnabled = PSUHiLowEnabled = !ExclUHiLow;
      }
      if (ExclUUHiLow)
      {
        PSHiLowEnabled = PSUUHiLowEnabled = !ExclUUHiLow;
      }

      PSUFuturaEnabled = !ExclFutura;
      PSUHetroEnabled = !ExclHetro;
      // Air Horn and Unitrol Air Horn share ExclAirHorn. Manual and Manual Coast Down share
      // ExclManual, which Hi/Low also writes.
      PSUAirHornEnabled = SFAirHornEnabled = !ExclAirHorn;
      PSManualCDEnabled = SFManualEnabled = !ExclManual;
      SFRadioEnabled = !ExclRadio;
      // Standby follows ExclStandBy, which only the Standby branch of SirenSweepControlOption
      // sets.
      SSCStandbyEnabled = !ExclStandBy;
    }

    /// <summary>
    /// Applies the lockout for one chosen option: everything in the siren, sweep and dependent
    /// groups is disabled except the option itself and its paired options. "Siren" re-enables all
    /// of them. Keys not listed leave the states unchanged. The keys must match the childData
    /// strings the callers pass, such as "HiLow" and "Siren Dependent".
    /// </summary>
    public void CheckBoxEnable(string value)
    {
      switch (value)
      {
        // Enables the tone, sweep and Siren Dependent options in the chain; SFWailEnabled appears
        // twice and is simply set twice. On Power Up, Dependent Disable, and the horn and input
        // options are left untouched.
        case "Siren":
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled =
          SFRadioEnabled = SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled =
          PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = true;
          break;
        // Wail leaves Wail Coast Down enabled alongside itself. SFOptionChanaged then disables
        // Wail Coast Down as well.
        case SF_Wail:
          SFWailEnabled = true;
          SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = PSUWailEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled =
          SFRadioEnabled = PSUYelpEnabled = SCDepEnabledEnabled = SFYelpEnabled = SSCStandbyEnabled = PSUAirHornEnabled =
          PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSYelpCDEnabled = false;
          PSWailCDEnabled = true;
          break;
        case SF_Manual:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled = SCDepEnabledEnabled =
          SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SFManualEnabled = true;
          break;
        case SF_Radio:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SCDepEnabledEnabled =
          SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SFRadioEnabled = true;
          break;
        case SF_Yelp:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          PSUWailEnabled = SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled =
          PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = false;
          SFYelpEnabled = PSYelpCDEnabled = true;
          break;
        // Priority is split into two chains with SFPriorityEnabled set true between them. The
        // second chain does not name it, so it stays enabled.
        case SF_Priority:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFRadioEnabled = PSUWailEnabled = PSPriorityCDEnabled = false;
          SFPriorityEnabled = true;
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          break;
        case SF_AirHorn:
          SFWailEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SFAirHornEnabled = true;
          break;
        case PS_WailCoastDown:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSYelpCDEnabled = SFYelpEnabled = false;
          // SFWailEnabled is set false in the list above and then true again here. The final
          // assignment is the one that takes effect.
          SFWailEnabled = PSWailCDEnabled = true;
          break;
        case PS_YelpCoastDown:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = false;
          SFYelpEnabled = PSYelpCDEnabled = true;
          break;
        case PS_ManualCoastDown:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled = SCDepEnabledEnabled =
          SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSManualCDEnabled = true;
          break;
        // This key comes from the Hi/Low branch of SFOptionChanaged, which passes "HiLow" rather
        // than PS_HiLow.
        case "HiLow":
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSHiLowEnabled = true;
          break;
        // Unitrol Wail leaves Wail Coast Down enabled alongside itself.
        case PS_UnitrolWail:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUYelpEnabled = SFWailEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSWailCDEnabled = PSUWailEnabled = true;
          break;
        case PS_UnitrolYelp:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSWailCDEnabled = SFYelpEnabled = false;
          PSYelpCDEnabled = PSUYelpEnabled = true;
          break;
        case PS_UnitrolFutura:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSUFuturaEnabled = true;
          break;
        case PS_UnitrolHiLow:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUUHiLowEnabled = PSUWailEnabled =
          PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSUHiLowEnabled = true;
          break;
        // Unitrol Ultra Hi/Low leaves Yelp Coast Down enabled alongside itself.
        case PS_UnitrolUltraHiLow:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUWailEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSUYelpEnabled = false;
          PSUUHiLowEnabled = PSYelpCDEnabled = true;
          break;
        case PS_UnitrolAirHorn:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled =
          PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSUAirHornEnabled = true;
          break;
        case PS_UnitrolHetro:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled =
          PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSUHetroEnabled = true;
          break;
        // Only Standby stays enabled. SirenState later sets this option's enabled state from
        // ExclStandBy.
        case SC_StandBy:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled = SCDepEnabledEnabled =
          PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SSCStandbyEnabled = true;
          break;
        // The key that SirenControlOption passes for Siren Dependent Enabled. Only
        // SCDepEnabledEnabled stays enabled.
        case "Siren Dependent":
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SCDepEnabledEnabled = true;
          break;
        // Auto Sweep and Manual Sweep each disable the other, and both disable Standby.
        case SC_AutoSweep:
          SFWailEnabled = SFAirHornEnabled = SSCStandbyEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled =
          PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SSCAutoSweepEnabled = true;
          break;
        case SC_ManualSweep:
          SFWailEnabled = SFAirHornEnabled = SSCStandbyEnabled = SSCAutoSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled =
          SFManualEnabled = PSManualCDEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled =
          PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          SSCManualSweepEnabled = true;
          break;
        // The key passed by the Hi/Low Coast Down branch of SFOptionChanaged.
        case "HiLow Coast Down":
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = PSPriorityCDEnabled = SFRadioEnabled =
          SCDepEnabledEnabled = SSCStandbyEnabled = PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled =
          PSUWailEnabled = PSUYelpEnabled = SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          PSHiLowCDEnabled = true;
          break;
        case PS_PriorityCoastDown:
          SFWailEnabled = SFAirHornEnabled = SSCAutoSweepEnabled = PSUFuturaEnabled = PSHiLowEnabled = PSHiLowCDEnabled =
          SFManualEnabled = PSManualCDEnabled = SSCManualSweepEnabled = SFPriorityEnabled = SFRadioEnabled = SCDepEnabledEnabled = SSCStandbyEnabled =
          PSUAirHornEnabled = PSUHetroEnabled = PSUHiLowEnabled = PSUUHiLowEnabled = PSUWailEnabled = PSUYelpEnabled =
          SFWailEnabled = PSWailCDEnabled = SFYelpEnabled = PSYelpCDEnabled = false;
          // Priority Coast Down leaves Hi/Low Coast Down enabled together with itself.
          PSHiLowCDEnabled = PSPriorityCDEnabled = true;
          break;
      }
    }

    /// <summary>
    /// Hides the siren function group; ResetUI makes it visible again.
    /// </summary>
    public void RelaySiren()
    {
      GrpSirenFuncVisible = Visibility.Collapsed;
    }

    /// <summary>
    /// Claims or releases a function slot for an option. Returns true when an existing slot was
    /// found and blanked (toggle off), when a free slot was filled, or when the list was empty and
    /// has just been created. Returns false when no free slot exists. For non-simple types it also
    /// returns false when the button state already has 20 titled slots.
    /// </summary>
    public bool CheckNumberOfFunctions(string tital, byte mid, byte pid, byte data, string parentTitle)
    {
      var flag = false;
      if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList != null && ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Count > 0)
      {
        var existItemInner = new CommonModel();
        // The lookup key depends on the siren type: non-simple types search the current button
        // state, and the simple type searches the selected step.
        if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.SIREN_SIMPLE)
        {
          existItemInner = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.Title == tital && x.ParentTitle == parentTitle && x.ButtonState == Session.ButtonStatus).FirstOrDefault();
        }
        else
        {
          existItemInner = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.Title == tital && x.ParentTitle == parentTitle && x.Id == StepList[SelectedStepIndex].Id).FirstOrDefault();
        }
        if (existItemInner != null)
        {
          //Removing the old node
          ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Remove(existItemInner);
          // The replacement blank slot keeps Id, Step and ButtonState, so the state's slot count
          // stays the same.
          ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Add(new CommonModel() { Id = existItemInner.Id, Step = existItemInner.Step, FunctData = 0, FunctMID = 0, FunctPID = 0, ButtonState = existItemInner.ButtonState });
          // True here means the option was switched off. SubOptionsChanged tests only for false,
          // so it treats this the same as a newly filled slot.
          return true;
        }
        else
        {

          #region Supporting Code For New Requirement
          if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.SIREN_SIMPLE)
          {
            // Here 20 is a fixed cap per button state, separate from SIREN_MAX_FUNCTIONS.
            if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.ButtonState == Session.ButtonStatus && !string.IsNullOrEmpty(x.Title)).Count() == 20)
            {
              return false;
            }
            // count records that a blank slot has been filled, so only the first blank slot in
            // this state is used. The cap test above counts only titled slots and checks for
            // exactly 20, so a state holding more than 20 goes on to this search.
            var count = 0;
            foreach (var _commonModel in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.ButtonState == Session.ButtonStatus).ToList())
            {
              if (string.IsNullOrEmpty(_commonModel.Title) && count == 0)
              {
                _commonModel.Title = tital;
                // Id takes the button state as a number, and Step its text. These, together with
                // ButtonState, are the keys that later lookups and the tree rebuild use.
                _commonModel.Id = Convert.ToInt32(Session.ButtonStatus);
                _commonModel.Step = Convert.ToString(Session.ButtonStatus);
                _commonModel.TabType = TabTypes.SirenFunctions;
                _commonModel.FunctMID = mid;
                _commonModel.FunctPID = pid;
                _commonModel.FunctData = data;
                _commonModel.ParentTitle = parentTitle;
                _commonModel.ButtonState = Session.ButtonStatus;
                count = 1;
                flag = true;
              }
            }
            if (count == 0)
            {
              flag = false;
            }
          }
          #endregion Supporting Code For New Requirement
          else
          {
            var count = 0;
            // For the simple type the slots are filtered by the selected step's Id. There is no
            // cap test here, only the search for a free slot.
            foreach (var _commonModel in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Where(x => x.Id == StepList[SelectedStepIndex].Id).ToList())
            {
              if (string.IsNullOrEmpty(_commonModel.Title) && count == 0)
              {
                _commonModel.Title = tital;
                _commonModel.Id = StepList[SelectedStepIndex].Id;
                _commonModel.Step = StepList[SelectedStepIndex].Title;
                _commonModel.TabType = TabTypes.SirenFunctions;
                _commonModel.FunctMID = mid;
                _commonModel.FunctPID = pid;
                _commonModel.FunctData = data;
                _commonModel.ParentTitle = parentTitle;
                count = 1;
                flag = true;
              }
            }
            if (count == 0)
            {
              flag = false;
            }
          }

        }
      }
      else
      {
        // With no slot list yet, an empty list is created and true is returned without storing the
        // option. Nothing is recorded for this first click.
        ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList = new List<CommonModel>();
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Rebinds the page for the current button state. The tree and function list are cleared and
    /// reloaded. The checkboxes are ticked only from slots of this state, but the tree is rebuilt
    /// from every titled slot.
    /// </summary>
    public void ButtonStatusChange()
    {
      // ClearCheckBox empties the function list, so BindSirenFunctions must reload it before
      // BindCheckBoxStepWise marks options on it. BindCheckBoxStepWise only walks the loaded list.
      ClearCheckBox();
      BindSirenFunctions();
      // FunctionStepList is walked without a null test, so it must already exist.
      // CheckNumberOfFunctions creates it when it is null or empty.
      foreach (var item in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList)
      {
        if (item.ButtonState == Session.ButtonStatus)
        {
          BindCheckBoxStepWise(item);
        }
        if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle))
        {
          ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(CBSiren, item.Title, string.Empty, -1, item.Step, item.ParentTitle);
        }
      }
    }

    /// <summary>
    /// Rebinds the page for the selected step, in the same way as ButtonStatusChange but keyed by
    /// step Id. With no step selected it only clears.
    /// </summary>
    private void StepChange(object objItem)
    {
      ClearCheckBox();
      // -1 means no step is selected. The tree and the function list stay cleared, and nothing is
      // reloaded.
      if (SelectedStepIndex >= 0)
      {
        BindSirenFunctions();
        var selectedItem = StepList[SelectedStepIndex];
        // When the step has no slot, the function list is loaded but no option is marked and the
        // tree is not rebuilt.
        if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Any(x => x.Id == selectedItem.Id))
        {
          foreach (var item in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList)
          {
            if (item.Id == selectedItem.Id)
            {
              BindCheckBoxStepWise(item);
            }
            if (!string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ParentTitle))
            {
              ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(4, item.Title, string.Empty, -1, item.Step, item.ParentTitle);
            }
          }
        }
      }
    }

    /// <summary>
    /// Restores the default checked, visible and enabled states for a fresh page.
    /// CheckBoxEnable("Siren") runs before SirenState so that the Excl flags get the last say.
    /// </summary>
    public void ResetUI()
    {
      // Every checkbox's Checked flag, across tones, sweep, horn, siren control and input control,
      // is set false by these two chained assignments.
      PSManualCDChecked = PSUFuturaChecked = PSUWailChecked = PSUYelpChecked = PSUHiLowChecked =
      PSUHetroChecked = PSUUHiLowChecked = HCTapIIHornRingChecked = HCUSweepChecked = HCUIntersectionChecked = HCHandsFreeChecked = SCHROnPowerUpChecked =
      SFWailChecked = SFYelpChecked = SFPriorityChecked = SFManualChecked = SFAirHornChecked = PSHiLowChecked = PSWailCDChecked = PSYelpCDChecked = SCDepEnabledChecked =
      SCHornRingTransferChecked = SFRadioChecked = SSCStandbyChecked = SSCOnPowerUpChecked
      = SSCDepDisabledChecked = ICSirenMuteChecked = HCHRManualChecked = HCHRAirHornChecked = ICAlarmChecked = PSUAirHornChecked = ConvergenceConstants.FALSE;
      PSHiLowCDChecked = PSPriorityCDChecked = SSCAutoSweepChecked = SSCManualSweepChecked = ICLBWhiteLCChecked = ConvergenceConstants.FALSE;
      // Horn Ring Transfer is collapsed here and made visible a few lines below; the later write
      // is the one that holds.
      SCHornRingTransferVisible = Visibility.Collapsed;

      // A new empty timer list gives HornControlOption a non-null list to clear.
      HCCBTimerList = new ObservableCollection<string>();

      GrpSirenFuncEnabled = ConvergenceConstants.TRUE;
      GrpHornControlVisible = Visibility.Collapsed;
      SCHornRingTransferVisible = Visibility.Visible;
      SCDepEnabledVisible = Visibility.Visible;
      SCHROnPowerUpVisible = Visibility.Collapsed;
      // Enables the tone and sweep options before the lines below collapse the groups. SirenState
      // at the end then disables any family that is still flagged.
      CheckBoxEnable("Siren");

      GrpSirenSweepControlVisible = Visibility.Collapsed;
      // The sweep options are enabled here, including On Power Up, which CheckBoxEnable does not
      // manage.
      SSCManualSweepEnabled = SSCAutoSweepEnabled = SSCOnPowerUpEnabled = ConvergenceConstants.TRUE;
      GrpHornControlEnabled = HCHRManualEnabled = HCHRAirHornEnabled = HCTapIIHornRingEnabled = HCUSweepEnabled =
      HCUIntersectionEnabled = HCHandsFreeEnabled = SCHROnPowerUpEnabled = ICAlarmEnabled = ConvergenceConstants.TRUE;

      GrpSirenControlVisible = Visibility.Collapsed;
      GrpHornControlVisible = Visibility.Collapsed;
      // Of the groups set in this method, only the siren function group ends visible.
      GrpInputControlVisible = Visibility.Collapsed;
      ICLBWhiteLCVisible = Visibility.Collapsed;
      ICTextLightCutOffVisible = Visibility.Collapsed;
      GrpSirenFuncVisible = Visibility.Visible;

      HCCBTimerVisible = HCTapIIHornRingVisible = HCUSweepVisible =
      HCUIntersectionVisible = HCHandsFreeVisible = SSCStandbyVisible = Visibility.Collapsed;

      SirenState();
    }

    /// <summary>
    /// The siren function list is replaced with an empty collection so that the next
    /// BindSirenFunctions reloads it from the task.
    /// </summary>
    public void ClearCheckBox()
    {
      // Only the siren branch of the tree is emptied. FunctionStepList keeps every stored slot, so
      // the page can be rebuilt from it.
      ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList[CBSiren].Children.Clear();
      SirenFunctions = new ObservableCollection<SirenFunction>();
    }

    /// <summary>
    /// Marks the function named by the slot's ParentTitle as selected. A slider function is marked
    /// whenever the slot has a value; an option function is marked only when an option whose Name
    /// equals the slot's Title is found, and that option is ticked.
    /// </summary>
    public void BindCheckBoxStepWise(CommonModel item)
    {
      foreach (var sirenFunction in SirenFunctions)
      {
        if (sirenFunction.Name == item.ParentTitle)
        {
          if (sirenFunction.SliderVisibility == Visibility.Visible)
          {
            // A slider slot counts when its Title, the value text, is not empty. A blank slot
            // leaves the marker as it is.
            if (!string.IsNullOrEmpty(item.Title))
            {
              sirenFunction.SelectedImageVisibility = Visibility.Visible;
            }
          }
          else
          {
            foreach (var sub in sirenFunction.Options)
            {
              // Every matching option is ticked. The marker is never cleared here, so
              // ClearCheckBox and a reload must come first to reset it.
              if (sub.Name == item.Title)
              {
                sub.IsChecked = true;
                sirenFunction.SelectedImageVisibility = Visibility.Visible;
              }
            }
          }
        }
      }
    }

    private void TypeChange(object objItem)
    {
      // Both types empty the function list. Only "Siren" rebinds it from the current step.
      if (objItem != null && SelectedTypeIndex >= 0)
      {
        if (TypeList[SelectedTypeIndex].Type == "Siren")
        {
          SirenFunctions = new ObservableCollection<SirenFunction>();
          // StepChange clears the tree and reloads the function list for the selected step,
          // rebuilding its markers and nodes.
          StepChange(null);
        }
        else
        {
          SirenFunctions = new ObservableCollection<SirenFunction>();
        }
      }
    }

    /// <summary>
    /// Called once from the constructor. It adds to the existing TypeList rather than replacing it,
    /// so a second call would leave four entries.
    /// </summary>
    private void GetTypeList()
    {
      // Both entries share Id 1, so callers tell them apart by Type.
      TypeList.Add(new TypeModel() { Id = 1, Type = "Siren" });
      TypeList.Add(new TypeModel() { Id = 1, Type = "Lightbar" });
    }
  }
}
