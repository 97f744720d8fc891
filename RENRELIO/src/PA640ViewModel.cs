using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using RENRELIO.Business;
using RENRELIO.Business.DatabaseEntities;
using RENRELIO.Business.Entities;
using static RENRELIO.Business.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Button = System.Windows.Controls.Button;
using RadButton = Telerik.Windows.Controls.RadButton;

namespace RENRELIO
{
    /// <summary>
    /// Most members are bindable properties whose setters store the value and then call
    /// RaisePropertyChanged with a string name, without comparing old and new values, so every
    /// assignment notifies even when nothing changed. The string must equal the property name
    /// exactly, or the view will not refresh. Several methods reach this class through
    /// ViewModelLocator.Instance.PA640ViewModelInstance rather than through this, so they act on
    /// whatever instance the locator holds.
    /// </summary>
    public class PA640ViewModel : ExtendedViewModelBase
    {
        /// <summary>
        /// Slot i holds the priority of button i+1. That value is also the index into
        /// Session.AllData, and -1 marks a button that still needs a priority.
        /// </summary>
        public List<int> PA640ButtonList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

        /// <summary>
        /// The button index the priority popup is editing. It is set by ShowButtonConfigPopup and
        /// is -1 until then.
        /// </summary>
        public int PA640CurrentBtnIndex = -1;
        /// <summary>
        /// MID value written into every button row and colour/state row produced by this head.
        /// </summary>
        private const byte MIDControlHead = 0x94;
        /// <summary>
        /// Drives the popup's error display. PopupSubmitCommandExecute sets it true, together with
        /// PriorityMsg, when the entry is empty or already used by another button, and sets it
        /// false after an accepted entry.
        /// </summary>
        private bool _isDuplicatePriority;
        /// <summary>
        /// Error text of the popup, either the empty-entry message or the duplicate message. An
        /// accepted entry does not clear it; it is only hidden by setting IsDuplicatePriority to
        /// false.
        /// </summary>
        private string _priorityMsg;
        /// <summary>
        /// Priority text typed into the popup. PopupSubmitCommandExecute converts it with
        /// Convert.ToInt32, so it must hold an integer string when submitted, and it resets the
        /// text to empty after an accepted entry.
        /// </summary>
        private string _btnPriority;

        /// <summary>
        /// Starts true. DeviceOffComand flips it on every click and uses the value from before the
        /// flip to choose the button label.
        /// </summary>
        private bool _isDeviceOn = true;
        /// <summary>
        /// Starts collapsed, and no method in this class assigns GrpPA640ButtonVisible.
        /// </summary>
        private Visibility _grpPA640ButtonVisible = Visibility.Collapsed;
        public bool IsDeviceOn
        {
            get { return _isDeviceOn; }
            set
            {
                _isDeviceOn = value;
                RaisePropertyChanged("IsDeviceOn");
            }
        }
        public bool IsDuplicatePriority
        {
            get { return _isDuplicatePriority; }
            set
            {
                _isDuplicatePriority = value;
                RaisePropertyChanged("IsDuplicatePriority");
            }
        }
        public string PriorityMsg
        {
            get { return _priorityMsg; }
            set
            {
                _priorityMsg = value;
                RaisePropertyChanged("PriorityMsg");
            }
        }
        public string BtnPriority
        {
            get { return _btnPriority; }
            set
            {
                _btnPriority = value;
                RaisePropertyChanged("BtnPriority");
            }
        }
        public Visibility GrpPA640ButtonVisible
        {
            get { return _grpPA640ButtonVisible; }
            set
            {
                _grpPA640ButtonVisible = value;
                RaisePropertyChanged("GrpPA640ButtonVisible");
            }
        }
        /// <summary>
        /// Backing value of the slider. DeviceOffComand writes 0 to SliderValue on every click,
        /// whichever way the device toggles.
        /// </summary>
        private double _sliderValue;
        public double SliderValue
        {
            get
            {
                return _sliderValue;
            }
            set
            {
                _sliderValue = value;
                RaisePropertyChanged("SliderValue");
            }
        }

        /// <summary>
        /// Input labels start as the Description attribute of the matching SirenInputs member,
        /// resolved once per instance during construction. SetButtonContent later overwrites the
        /// Park, Horn, PTT, Ignition, Battery and Input labels with the edited ButtonName.
        /// </summary>
        private string _pa640ParkText = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Park).Description;

        private string _pa640HornText = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Horn).Description;
        /// <summary>
        /// The MIC label is initialised from SirenInputs.PTT, and SetButtonContent writes it when
        /// the PTT input is renamed.
        /// </summary>
        private string _pa640MICText = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.PTT).Description;
        private string _pa640IGNText = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Ignition).Description;
        private string _pa640BATTText = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Battery_V).Description;
        private string _pa640IN1Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_1).Description;
        private string _pa640IN2Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_2).Description;
        private string _pa640IN3Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_3).Description;
        private string _pa640IN4Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_4).Description;
        /// <summary>
        /// CAN labels also start from their Description attributes, but SetButtonContent has no CAN
        /// cases, so a rename of a CAN input does not reach these labels.
        /// </summary>
        private string _pa640CAN1Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_1).Description;
        private string _pa640CAN2Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_2).Description;
        private string _pa640CAN3Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_3).Description;
        private string _pa640CAN4Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_4).Description;
        private string _pa640CAN5Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_5).Description;
        private string _pa640CAN6Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_6).Description;
        private string _pa640CAN7Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_7).Description;
        private string _pa640CAN8Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_8).Description;
        private string _pa640CAN9Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_9).Description;
        private string _pa640CAN10Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_10).Description;
        private string _pa640CAN11Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_11).Description;
        private string _pa640CAN12Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_12).Description;
        private string _pa640CAN13Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_13).Description;
        private string _pa640CAN14Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_14).Description;
        private string _pa640CAN15Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_15).Description;
        private string _pa640CAN16Text = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_16).Description;

        /// <summary>
        /// Bound label of the Park input. Like the other label properties, it raises its own name
        /// on every set.
        /// </summary>
        public string PA640ParkText
        {
            get { return _pa640ParkText; }
            set
            {
                _pa640ParkText = value;
                RaisePropertyChanged("PA640ParkText");
            }
        }
        public string PA640HornText
        {
            get { return _pa640HornText; }
            set
            {
                _pa640HornText = value;
                RaisePropertyChanged("PA640HornText");
            }
        }
        /// <summary>
        /// Label property of the PTT input despite its MIC name; SetButtonContent assigns it for
        /// SirenInputs.PTT.
        /// </summary>
        public string PA640MICText
        {
            get { return _pa640MICText; }
            set
            {
                _pa640MICText = value;
                RaisePropertyChanged("PA640MICText");
            }
        }
        /// <summary>
        /// Label property of the Ignition input, written by SetButtonContent for
        /// SirenInputs.Ignition.
        /// </summary>
        public string PA640IGNText
        {
            get { return _pa640IGNText; }
            set
            {
                _pa640IGNText = value;
                RaisePropertyChanged("PA640IGNText");
            }
        }
        /// <summary>
        /// Label property of the Battery_V input, written by SetButtonContent for
        /// SirenInputs.Battery_V.
        /// </summary>
        public string PA640BATTText
        {
            get { return _pa640BATTText; }
            set
            {
                _pa640BATTText = value;
                RaisePropertyChanged("PA640BATTText");
            }
        }
        public string PA640IN1Text
        {
            get { return _pa640IN1Text; }
            set
            {
                _pa640IN1Text = value;
                RaisePropertyChanged("PA640IN1Text");
            }
        }
        public string PA640IN2Text
        {
            get { return _pa640IN2Text; }
            set
            {
                _pa640IN2Text = value;
                RaisePropertyChanged("PA640IN2Text");
            }
        }
        public string PA640IN3Text
        {
            get { return _pa640IN3Text; }
            set
            {
                _pa640IN3Text = value;
                RaisePropertyChanged("PA640IN3Text");
            }
        }
        public string PA640IN4Text
        {
            get { return _pa640IN4Text; }
            set
            {
                _pa640IN4Text = value;
                RaisePropertyChanged("PA640IN4Text");
            }
        }
        /// <summary>
        /// CAN label properties follow the same store-then-notify pattern as the other labels.
        /// </summary>
        public string PA640CAN1Text
        {
            get { return _pa640CAN1Text; }
            set
            {
                _pa640CAN1Text = value;
                RaisePropertyChanged("PA640CAN1Text");
            }
        }
        public string PA640CAN2Text
        {
            get { return _pa640CAN2Text; }
            set
            {
                _pa640CAN2Text = value;
                RaisePropertyChanged("PA640CAN2Text");
            }
        }

        public string PA640CAN3Text
        {
            get { return _pa640CAN3Text; }
            set
            {
                _pa640CAN3Text = value;
                RaisePropertyChanged("PA640CAN3Text");
            }
        }

        public string PA640CAN4Text
        {
            get { return _pa640CAN4Text; }
            set
            {
                _pa640CAN4Text = value;
                RaisePropertyChanged("PA640CAN4Text");
            }
        }
        public string PA640CAN5Text
        {
            get { return _pa640CAN5Text; }
            set
            {
                _pa640CAN5Text = value;
                RaisePropertyChanged("PA640CAN5Text");
            }
        }
        public string PA640CAN6Text
        {
            get { return _pa640CAN6Text; }
            set
            {
                _pa640CAN6Text = value;
                RaisePropertyChanged("PA640CAN6Text");
            }
        }
        public string PA640CAN7Text
        {
            get { return _pa640CAN7Text; }
            set
            {
                _pa640CAN7Text = value;
                RaisePropertyChanged("PA640CAN7Text");
            }
        }
        public string PA640CAN8Text
        {
            get { return _pa640CAN8Text; }
            set
            {
                _pa640CAN8Text = value;
                RaisePropertyChanged("PA640CAN8Text");
            }
        }
        public string PA640CAN9Text
        {
            get { return _pa640CAN9Text; }
            set
            {
                _pa640CAN9Text = value;
                RaisePropertyChanged("PA640CAN9Text");
            }
        }
        public string PA640CAN10Text
        {
            get { return _pa640CAN10Text; }
            set
            {
                _pa640CAN10Text = value;
                RaisePropertyChanged("PA640CAN10Text");
            }
        }

        public string PA640CAN11Text
        {
            get { return _pa640CAN11Text; }
            set
            {
                _pa640CAN11Text = value;
                RaisePropertyChanged("PA640CAN11Text");
            }
        }
        public string PA640CAN12Text
        {
            get { return _pa640CAN12Text; }
            set
            {
                _pa640CAN12Text = value;
                RaisePropertyChanged("PA640CAN12Text");
            }
        }

        public string PA640CAN13Text
        {
            get { return _pa640CAN13Text; }
            set
            {
                _pa640CAN13Text = value;
                RaisePropertyChanged("PA640CAN13Text");
            }
        }

        public string PA640CAN14Text
        {
            get { return _pa640CAN14Text; }
            set
            {
                _pa640CAN14Text = value;
                RaisePropertyChanged("PA640CAN14Text");
            }
        }
        public string PA640CAN15Text
        {
            get { return _pa640CAN15Text; }
            set
            {
                _pa640CAN15Text = value;
                RaisePropertyChanged("PA640CAN15Text");
            }
        }
        public string PA640CAN16Text
        {
            get { return _pa640CAN16Text; }
            set
            {
                _pa640CAN16Text = value;
                RaisePropertyChanged("PA640CAN16Text");
            }
        }


        /// <summary>
        /// Button labels start as B1 to B10. SetButtonContent replaces them with the edited
        /// ButtonName, and each PA640ButtonNClick passes the current label to ShowButtonConfigPopup
        /// as the popup title.
        /// </summary>
        private string _pa640Button1Text = "B1";
        private string _pa640Button2Text = "B2";
        private string _pa640Button3Text = "B3";
        private string _pa640Button4Text = "B4";
        private string _pa640Button5Text = "B5";
        private string _pa640Button6Text = "B6";
        private string _pa640Button7Text = "B7";
        private string _pa640Button8Text = "B8";
        private string _pa640Button9Text = "B9";
        private string _pa640Button10Text = "B10";

        /// <summary>
        /// Label of button 1. PA640Button1Click reads it when it opens the priority popup, and
        /// SetButtonContent writes it for SirenInputs.Button1.
        /// </summary>
        public string PA640Button1Text
        {
            get { return _pa640Button1Text; }
            set
            {
                _pa640Button1Text = value;
                RaisePropertyChanged("PA640Button1Text");
            }
        }
        public string PA640Button2Text
        {
            get { return _pa640Button2Text; }
            set
            {
                _pa640Button2Text = value;
                RaisePropertyChanged("PA640Button2Text");
            }
        }
        public string PA640Button3Text
        {
            get { return _pa640Button3Text; }
            set
            {
                _pa640Button3Text = value;
                RaisePropertyChanged("PA640Button3Text");
            }
        }
        public string PA640Button4Text
        {
            get { return _pa640Button4Text; }
            set
            {
                _pa640Button4Text = value;
                RaisePropertyChanged("PA640Button4Text");
            }
        }

        public string PA640Button5Text
        {
            get { return _pa640Button5Text; }
            set
            {
                _pa640Button5Text = value;
                RaisePropertyChanged("PA640Button5Text");
            }
        }

        public string PA640Button6Text
        {
            get { return _pa640Button6Text; }
            set
            {
                _pa640Button6Text = value;
                RaisePropertyChanged("PA640Button6Text");
            }
        }

        public string PA640Button7Text
        {
            get { return _pa640Button7Text; }
            set
            {
                _pa640Button7Text = value;
                RaisePropertyChanged("PA640Button7Text");
            }
        }

        public string PA640Button8Text
        {
            get { return _pa640Button8Text; }
            set
            {
                _pa640Button8Text = value;
                RaisePropertyChanged("PA640Button8Text");
            }
        }

        public string PA640Button9Text
        {
            get { return _pa640Button9Text; }
            set
            {
                _pa640Button9Text = value;
                RaisePropertyChanged("PA640Button9Text");
            }
        }

        /// <summary>
        /// Label of button 10, with the same read and write paths as the other nine.
        /// </summary>
        public string PA640Button10Text
        {
            get { return _pa640Button10Text; }
            set
            {
                _pa640Button10Text = value;
                RaisePropertyChanged("PA640Button10Text");
            }
        }

        /// <summary>
        /// The default of 4 matches the initial images, where SS3 uses the On handle. Every set
        /// redraws the switch through ConfigSlideSwitch.
        /// </summary>
        private int _pa640SlideSwitchStep = Constants.DEFAULT_PA640_SLIDESWITCH_STEP;
        /// <summary>
        /// The redraw runs after the change notification, so a binding to the step count sees the
        /// new number before ConfigSlideSwitch adjusts handle visibilities, images and the mode
        /// options.
        /// </summary>
        public int PA640SlideSwitchStep
        {
            get
            {
                return _pa640SlideSwitchStep;
            }
            set
            {
                _pa640SlideSwitchStep = value;
                RaisePropertyChanged("PA640SlideSwitchStep");
                ConfigSlideSwitch();
            }
        }

        /// <summary>
        /// Flag of the dial's TWO position. SetRotatoryDailButtonStatus sets it for
        /// SirenInputs.TWO, and SetButtonStatus then sends the status to PA640RadioRotatoryStatus.
        /// </summary>
        private bool _pa640RadioSelected;
        public bool PA640RadioSelected
        {
            get
            {
                return _pa640RadioSelected;
            }
            set
            {
                _pa640RadioSelected = value;
                RaisePropertyChanged("PA640RadioSelected");
            }
        }

        /// <summary>
        /// Dial position flags are set only by SetRotatoryDailButtonStatus, one at a time after
        /// DeselectAllControls has cleared all of them, and each one routes SetButtonStatus to its
        /// own rotary status property.
        /// </summary>
        private bool _pa640ManualSelected;
        public bool PA640ManualSelected
        {
            get
            {
                return _pa640ManualSelected;
            }
            set
            {
                _pa640ManualSelected = value;
                RaisePropertyChanged("PA640ManualSelected");
            }
        }

        private bool _pa640WailSelected;

        public bool PA640WailSelected
        {
            get
            {
                return _pa640WailSelected;
            }
            set
            {
                _pa640WailSelected = value;
                RaisePropertyChanged("PA640WailSelected");
            }
        }

        private bool _pa640YelpSelected;
        public bool PA640YelpSelected
        {
            get
            {
                return _pa640YelpSelected;
            }
            set
            {
                _pa640YelpSelected = value;
                RaisePropertyChanged("PA640YelpSelected");
            }
        }

        private bool _pa640HFSelected;
        public bool PA640HFSelected
        {
            get
            {
                return _pa640HFSelected;
            }
            set
            {
                _pa640HFSelected = value;
                RaisePropertyChanged("PA640HFSelected");
            }
        }

        private bool _pa640Tone1Selected;
        public bool PA640Tone1Selected
        {
            get
            {
                return _pa640Tone1Selected;
            }
            set
            {
                _pa640Tone1Selected = value;
                RaisePropertyChanged("PA640Tone1Selected");
            }
        }

        private bool _pa640Tone2Selected;
        public bool PA640Tone2Selected
        {
            get
            {
                return _pa640Tone2Selected;
            }
            set
            {
                _pa640Tone2Selected = value;
                RaisePropertyChanged("PA640Tone2Selected");
            }
        }

        /// <summary>
        /// No case in SetRotatoryDailButtonStatus sets the Tone3 dial flag, so in this class it is
        /// only cleared, but SetButtonStatus still tests it right after Tone2.
        /// </summary>
        private bool _pa640Tone3Selected;
        public bool PA640Tone3Selected
        {
            get
            {
                return _pa640Tone3Selected;
            }
            set
            {
                _pa640Tone3Selected = value;
                RaisePropertyChanged("PA640Tone3Selected");
            }
        }

        /// <summary>
        /// Set for the dial's SirenInputs.OFF tag. It is the last dial flag SetButtonStatus tests
        /// before the slide-switch flags.
        /// </summary>
        private bool _pa640OffSelected;
        public bool PA640OffSelected
        {
            get
            {
                return _pa640OffSelected;
            }
            set
            {
                _pa640OffSelected = value;
                RaisePropertyChanged("PA640OffSelected");
            }
        }

        /// <summary>
        /// Starts true because no slide-switch step is chosen. DeselectAllControls sets it true
        /// again, and PA640SlideSwitchFunctions sets it false whenever a step other than OFF is
        /// picked.
        /// </summary>
        private bool _pa640SSOff = true;
        public bool PA640SSOff
        {
            get
            {
                return _pa640SSOff;
            }
            set
            {
                _pa640SSOff = value;
                RaisePropertyChanged("PA640SSOff");
            }
        }

        /// <summary>
        /// Slide-switch step flags. PA640SlideSwitchFunctions sets SS1, SS2 or SS3 for the Tone1,
        /// Tone2 or Tone3 tags, and SetButtonStatus routes each to its PA640SliderSwitchNStatus.
        /// </summary>
        private bool _pa640SS1;
        public bool PA640SS1
        {
            get
            {
                return _pa640SS1;
            }
            set
            {
                _pa640SS1 = value;
                RaisePropertyChanged("PA640SS1");
            }
        }

        private bool _pa640SS2;
        public bool PA640SS2
        {
            get
            {
                return _pa640SS2;
            }
            set
            {
                _pa640SS2 = value;
                RaisePropertyChanged("PA640SS2");
            }
        }

        private bool _pa640SS3;
        public bool PA640SS3
        {
            get
            {
                return _pa640SS3;
            }
            set
            {
                _pa640SS3 = value;
                RaisePropertyChanged("PA640SS3");
            }
        }

        private bool _pa640SS4;
        public bool PA640SS4
        {
            get
            {
                return _pa640SS4;
            }
            set
            {
                _pa640SS4 = value;
                RaisePropertyChanged("PA640SS4");
            }
        }

        private bool _pa640SS5;
        public bool PA640SS5
        {
            get
            {
                return _pa640SS5;
            }
            set
            {
                _pa640SS5 = value;
                RaisePropertyChanged("PA640SS5");
            }
        }

        private bool _pa640SS6;
        public bool PA640SS6
        {
            get
            {
                return _pa640SS6;
            }
            set
            {
                _pa640SS6 = value;
                RaisePropertyChanged("PA640SS6");
            }
        }

        private bool _pa640SS7;
        public bool PA640SS7
        {
            get
            {
                return _pa640SS7;
            }
            set
            {
                _pa640SS7 = value;
                RaisePropertyChanged("PA640SS7");
            }
        }

        private bool _pa640SS8;
        public bool PA640SS8
        {
            get
            {
                return _pa640SS8;
            }
            set
            {
                _pa640SS8 = value;
                RaisePropertyChanged("PA640SS8");
            }
        }
        /// <summary>
        /// Horn ring flag. The Horn case of ConfigurationBtnClick and the Input_2 case of
        /// HorRingCommand both set it, so both routes land on PA640HornRingStatus, and
        /// HorRingCommand also reads it to keep its checkbox checked.
        /// </summary>
        private bool _pA640HornRing;
        public bool PA640HornRing
        {
            get
            {
                return _pA640HornRing;
            }
            set
            {
                _pA640HornRing = value;
                RaisePropertyChanged("PA640HornRing");
            }
        }


        /// <summary>
        /// The detect flags do not raise change notifications, so the view is not told when they
        /// change.
        /// </summary>
        private bool _pA640ParkDetect;
        public bool PA640ParkDetect
        {
            get
            {
                return _pA640ParkDetect;
            }
            set
            {
                _pA640ParkDetect = value;

            }
        }

        /// <summary>
        /// Set by ConfigurationBtnClick for the PTT tag; SetButtonStatus tests it right after the
        /// horn ring flag.
        /// </summary>
        private bool _pA640PTTDetect;
        public bool PA640PTTDetect
        {
            get
            {
                return _pA640PTTDetect;
            }
            set
            {
                _pA640PTTDetect = value;

            }
        }
        /// <summary>
        /// Set by ConfigurationBtnClick for the Ignition tag. ButtonStatusConfiguration reads it to
        /// collapse the siren shutdown delay for ON and show it for OFF, and SetButtonStatus tests
        /// it last in its flag chain.
        /// </summary>
        private bool _pA640IgnitionDetect;
        public bool PA640IgnitionDetect
        {
            get
            {
                return _pA640IgnitionDetect;
            }
            set
            {
                _pA640IgnitionDetect = value;

            }
        }
        /// <summary>
        /// Input detect flags are set by ConfigurationBtnClick for Input_1 to Input_4 and route
        /// SetButtonStatus to PA640Input1Status to PA640Input4Status.
        /// </summary>
        private bool _pA640Input1Detect;
        public bool PA640Input1Detect
        {
            get
            {
                return _pA640Input1Detect;
            }
            set
            {
                _pA640Input1Detect = value;

            }
        }
        private bool _pA640Input2Detect;
        public bool PA640Input2Detect
        {
            get
            {
                return _pA640Input2Detect;
            }
            set
            {
                _pA640Input2Detect = value;

            }
        }
        private bool _pA640Input3Detect;
        public bool PA640Input3Detect
        {
            get
            {
                return _pA640Input3Detect;
            }
            set
            {
                _pA640Input3Detect = value;

            }
        }
        private bool _pA640Input4Detect;
        public bool PA640Input4Detect
        {
            get
            {
                return _pA640Input4Detect;
            }
            set
            {
                _pA640Input4Detect = value;

            }
        }
        /// <summary>
        /// Set by ConfigurationBtnClick for Battery_V; routes SetButtonStatus to
        /// PA640BatteryVoltageStatus.
        /// </summary>
        private bool _pA640BatteryVDetect;
        public bool PA640BatteryVDetect
        {
            get
            {
                return _pA640BatteryVDetect;
            }
            set
            {
                _pA640BatteryVDetect = value;

            }
        }

        /// <summary>
        /// -125 is the TWO position of the dial, and the same value is used as the reset angle
        /// elsewhere.
        /// </summary>
        private double _rotaryAngle = -125;

        /// <summary>
        /// Dial needle angle in degrees. RotaryDialCommand sets it per position, while
        /// ConfigurationBtnClick and PA640SlideSwitchFunctions put it back to -125 whenever another
        /// kind of control is opened.
        /// </summary>
        public double RotaryAngle
        {
            get
            {
                return _rotaryAngle;
            }
            set
            {
                _rotaryAngle = value;
                RaisePropertyChanged("RotaryAngle");
            }
        }
        /// <summary>
        /// Toggle style swapped between the ToggleDefaultStyle and ToggleButtonStatusOnStyle
        /// resources. Both are fetched with Application.Current.FindResource, which throws when a
        /// key cannot be found.
        /// </summary>
        private Style _buttonDynamicStyle;
        public Style ButtonDynamicStyle
        {
            get
            {
                return _buttonDynamicStyle;
            }
            set
            {
                _buttonDynamicStyle = value;
                RaisePropertyChanged("ButtonDynamicStyle");
            }
        }

        /// <summary>
        /// Displayed text of the control last opened through ConfigurationBtnClick or
        /// SetRotatoryDailButtonStatus, or empty. SetButtonStatus compares it with CAN1 to CAN16,
        /// so a CAN button must show exactly that text to receive its status.
        /// </summary>
        private string _btn_Selected;
        public string Btn_Selected
        {
            get { return _btn_Selected; }
            set
            {
                _btn_Selected = value;
                RaisePropertyChanged("Btn_Selected");
            }
        }

        /// <summary>
        /// Button selection flags. SetButtonStatus tests Btn_1_Selected to Btn_10_Selected first,
        /// in that order, ahead of all dial, slide and input flags.
        /// </summary>
        private bool _btn_1_Selected;
        public bool Btn_1_Selected
        {
            get { return _btn_1_Selected; }
            set
            {
                _btn_1_Selected = value;
                RaisePropertyChanged("Btn_1_Selected");
            }
        }


        private bool _btn_2_Selected;
        public bool Btn_2_Selected
        {
            get { return _btn_2_Selected; }
            set
            {
                _btn_2_Selected = value;
                RaisePropertyChanged("Btn_2_Selected");
            }
        }


        private bool _btn_3_Selected;
        public bool Btn_3_Selected
        {
            get { return _btn_3_Selected; }
            set
            {
                _btn_3_Selected = value;
                RaisePropertyChanged("Btn_3_Selected");
            }
        }

        private bool _btn_4_Selected;
        public bool Btn_4_Selected
        {
            get { return _btn_4_Selected; }
            set
            {
                _btn_4_Selected = value;
                RaisePropertyChanged("Btn_4_Selected");
            }
        }

        private bool _btn_5_Selected;
        public bool Btn_5_Selected
        {
            get { return _btn_5_Selected; }
            set
            {
                _btn_5_Selected = value;
                RaisePropertyChanged("Btn_5_Selected");
            }
        }

        private bool _btn_6_Selected;
        public bool Btn_6_Selected
        {
            get { return _btn_6_Selected; }
            set
            {
                _btn_6_Selected = value;
                RaisePropertyChanged("Btn_6_Selected");
            }
        }

        private bool _btn_7_Selected;
        public bool Btn_7_Selected
        {
            get { return _btn_7_Selected; }
            set
            {
                _btn_7_Selected = value;
                RaisePropertyChanged("Btn_7_Selected");
            }
        }

        private bool _btn_8_Selected;
        public bool Btn_8_Selected
        {
            get { return _btn_8_Selected; }
            set
            {
                _btn_8_Selected = value;
                RaisePropertyChanged("Btn_8_Selected");
            }
        }

        private bool _btn_9_Selected;
        public bool Btn_9_Selected
        {
            get { return _btn_9_Selected; }
            set
            {
                _btn_9_Selected = value;
                RaisePropertyChanged("Btn_9_Selected");
            }
        }

        /// <summary>
        /// Button 10 flag. DeselectAllControls clears it, while RemoveButtonSelection works on the
        /// Button1 to Button9 flags.
        /// </summary>
        private bool _btn_10_Selected;
        public bool Btn_10_Selected
        {
            get { return _btn_10_Selected; }
            set
            {
                _btn_10_Selected = value;
                RaisePropertyChanged("Btn_10_Selected");
            }
        }

        /// <summary>
        /// The OFF, SS1, SS2 and SS3 visibilities default to Visibility.Visible, the enum's zero
        /// value, while SS4 to SS8 start collapsed. ConfigSlideSwitch never changes the OFF
        /// handle's visibility.
        /// </summary>
        private Visibility _pa640SSOffVisibility;
        public Visibility PA640SSOffVisibility
        {
            get
            {
                return _pa640SSOffVisibility;
            }
            set
            {
                _pa640SSOffVisibility = value;
                RaisePropertyChanged("PA640SSOffVisibility");
            }
        }

        private Visibility _pa640SS1Visibility;
        public Visibility PA640SS1Visibility
        {
            get
            {
                return _pa640SS1Visibility;
            }
            set
            {
                _pa640SS1Visibility = value;
                RaisePropertyChanged("PA640SS1Visibility");
            }
        }

        private Visibility _pa640SS2Visibility;
        public Visibility PA640SS2Visibility
        {
            get
            {
                return _pa640SS2Visibility;
            }
            set
            {
                _pa640SS2Visibility = value;
                RaisePropertyChanged("PA640SS2Visibility");
            }
        }

        private Visibility _pa640SS3Visibility;
        public Visibility PA640SS3Visibility
        {
            get
            {
                return _pa640SS3Visibility;
            }
            set
            {
                _pa640SS3Visibility = value;
                RaisePropertyChanged("PA640SS3Visibility");
            }
        }

        /// <summary>
        /// With SS1 to SS3 visible and SS4 to SS8 collapsed, the starting layout equals the one
        /// ConfigSlideSwitch draws for a step count of 4.
        /// </summary>
        private Visibility _pa640SS4Visibility = Visibility.Collapsed;
        public Visibility PA640SS4Visibility
        {
            get
            {
                return _pa640SS4Visibility;
            }
            set
            {
                _pa640SS4Visibility = value;
                RaisePropertyChanged("PA640SS4Visibility");
            }
        }

        private Visibility _pa640SS5Visibility = Visibility.Collapsed;
        public Visibility PA640SS5Visibility
        {
            get
            {
                return _pa640SS5Visibility;
            }
            set
            {
                _pa640SS5Visibility = value;
                RaisePropertyChanged("PA640SS5Visibility");
            }
        }

        private Visibility _pa640SS6Visibility = Visibility.Collapsed;
        public Visibility PA640SS6Visibility
        {
            get
            {
                return _pa640SS6Visibility;
            }
            set
            {
                _pa640SS6Visibility = value;
                RaisePropertyChanged("PA640SS6Visibility");
            }
        }

        private Visibility _pa640SS7Visibility = Visibility.Collapsed;
        public Visibility PA640SS7Visibility
        {
            get
            {
                return _pa640SS7Visibility;
            }
            set
            {
                _pa640SS7Visibility = value;
                RaisePropertyChanged("PA640SS7Visibility");
            }
        }

        private Visibility _pa640SS8Visibility = Visibility.Collapsed;
        public Visibility PA640SS8Visibility
        {
            get
            {
                return _pa640SS8Visibility;
            }
            set
            {
                _pa640SS8Visibility = value;
                RaisePropertyChanged("PA640SS8Visibility");
            }
        }


        private string _pa640SS1Img = Constants.SLIDESWITCH_SELECTED_IMG;

        public string PA640SS1Img
        {
            get { return _pa640SS1Img; }
            set
            {
                _pa640SS1Img = value;
                RaisePropertyChanged("PA640SS1Img");
            }
        }
        private string _pa640SS2Img = Constants.SLIDESWITCH_SELECTED_IMG;
        public string PA640SS2Img
        {
            get { return _pa640SS2Img; }
            set
            {
                _pa640SS2Img = value;
                RaisePropertyChanged("PA640SS2Img");
            }
        }
        private string _pa640SS3Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
        public string PA640SS3Img
        {
            get { return _pa640SS3Img; }
            set
            {
                _pa640SS3Img = value;
                RaisePropertyChanged("PA640SS3Img");
            }
        }
        /// <summary>
        /// SS4 to SS8 images start null and receive an image the first time ConfigSlideSwitch runs,
        /// since it assigns all eight before applying the step count.
        /// </summary>
        private string _pa640SS4Img;
        public string PA640SS4Img
        {
            get { return _pa640SS4Img; }
            set
            {
                _pa640SS4Img = value;
                RaisePropertyChanged("PA640SS4Img");
            }
        }
        private string _pa640SS5Img;
        public string PA640SS5Img
        {
            get { return _pa640SS5Img; }
            set
            {
                _pa640SS5Img = value;
                RaisePropertyChanged("PA640SS5Img");
            }
        }
        private string _pa640SS6Img;
        public string PA640SS6Img
        {
            get { return _pa640SS6Img; }
            set
            {
                _pa640SS6Img = value;
                RaisePropertyChanged("PA640SS6Img");
            }
        }
        private string _pa640SS7Img;
        public string PA640SS7Img
        {
            get { return _pa640SS7Img; }
            set
            {
                _pa640SS7Img = value;
                RaisePropertyChanged("PA640SS7Img");
            }
        }
        private string _pa640SS8Img;
        public string PA640SS8Img
        {
            get { return _pa640SS8Img; }
            set
            {
                _pa640SS8Img = value;
                RaisePropertyChanged("PA640SS8Img");
            }
        }

        /// <summary>
        /// Set true by ShowButtonConfigPopup and false only by an accepted
        /// PopupSubmitCommandExecute, so a rejected entry keeps the popup open.
        /// </summary>
        private bool _isBtnConfigPopupOpen;
        public bool IsBtnConfigPopupOpen
        {
            get { return _isBtnConfigPopupOpen; }
            set
            {
                _isBtnConfigPopupOpen = value;
                RaisePropertyChanged("IsBtnConfigPopupOpen");
            }
        }

        /// <summary>
        /// Popup heading, taken from the button label that ShowButtonConfigPopup receives.
        /// </summary>
        private string _btnConfigTitle;
        public string BtnConfigTitle
        {
            get { return _btnConfigTitle; }
            set
            {
                _btnConfigTitle = value;
                RaisePropertyChanged("BtnConfigTitle");
            }
        }
        private bool speakerLeftSelected;
        public bool SpeakerLeftSelected
        {
            get
            {
                return speakerLeftSelected;
            }
            set
            {
                speakerLeftSelected = value;
                RaisePropertyChanged("SpeakerLeftSelected");
            }
        }
        private bool speakerRightSelected;
        public bool SpeakerRightSelected
        {
            get
            {
                return speakerRightSelected;
            }
            set
            {
                speakerRightSelected = value;
                RaisePropertyChanged("SpeakerRightSelected");
            }
        }

        /// <summary>
        /// Per-control status shown by the view. SetButtonStatus writes at most one of the
        /// flag-driven statuses per call, plus a CAN status matched by text, and
        /// DeselectAllControls resets them all to None.
        /// </summary>
        private PA640ButtonStatus _pa640Button1Status;
        public PA640ButtonStatus PA640Button1Status
        {
            get { return _pa640Button1Status; }
            set
            {
                _pa640Button1Status = value;
                RaisePropertyChanged("PA640Button1Status");
            }
        }

        private PA640ButtonStatus _pa640Button2Status;
        public PA640ButtonStatus PA640Button2Status
        {
            get { return _pa640Button2Status; }
            set
            {
                _pa640Button2Status = value;
                RaisePropertyChanged("PA640Button2Status");
            }
        }

        private PA640ButtonStatus _pa640Button3Status;
        public PA640ButtonStatus PA640Button3Status
        {
            get { return _pa640Button3Status; }
            set
            {
                _pa640Button3Status = value;
                RaisePropertyChanged("PA640Button3Status");
            }
        }

        private PA640ButtonStatus _pa640Button4Status;
        public PA640ButtonStatus PA640Button4Status
        {
            get { return _pa640Button4Status; }
            set
            {
                _pa640Button4Status = value;
                RaisePropertyChanged("PA640Button4Status");
            }
        }

        private PA640ButtonStatus _pa640Button5Status;
        public PA640ButtonStatus PA640Button5Status
        {
            get { return _pa640Button5Status; }
            set
            {
                _pa640Button5Status = value;
                RaisePropertyChanged("PA640Button5Status");
            }
        }

        private PA640ButtonStatus _pa640Button6Status;
        public PA640ButtonStatus PA640Button6Status
        {
            get { return _pa640Button6Status; }
            set
            {
                _pa640Button6Status = value;
                RaisePropertyChanged("PA640Button6Status");
            }
        }

        private PA640ButtonStatus _pa640Button7Status;
        public PA640ButtonStatus PA640Button7Status
        {
            get { return _pa640Button7Status; }
            set
            {
                _pa640Button7Status = value;
                RaisePropertyChanged("PA640Button7Status");
            }
        }

        private PA640ButtonStatus _pa640Button8Status;
        public PA640ButtonStatus PA640Button8Status
        {
            get { return _pa640Button8Status; }
            set
            {
                _pa640Button8Status = value;
                RaisePropertyChanged("PA640Button8Status");
            }
        }

        private PA640ButtonStatus _pa640Button9Status;
        public PA640ButtonStatus PA640Button9Status
        {
            get { return _pa640Button9Status; }
            set
            {
                _pa640Button9Status = value;
                RaisePropertyChanged("PA640Button9Status");
            }
        }

        private PA640ButtonStatus _pa640Button10Status;
        public PA640ButtonStatus PA640Button10Status
        {
            get { return _pa640Button10Status; }
            set
            {
                _pa640Button10Status = value;
                RaisePropertyChanged("PA640Button10Status");
            }
        }

        /// <summary>
        /// Dial position statuses, one per dial flag, written by SetButtonStatus and reset to None
        /// by DeselectAllControls.
        /// </summary>
        private PA640ButtonStatus _pa640HFRotatoryStatus;
        public PA640ButtonStatus PA640HFRotatoryStatus
        {
            get { return _pa640HFRotatoryStatus; }
            set
            {
                _pa640HFRotatoryStatus = value;
                RaisePropertyChanged("PA640HFRotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640YELPRotatoryStatus;
        public PA640ButtonStatus PA640YELPRotatoryStatus
        {
            get { return _pa640YELPRotatoryStatus; }
            set
            {
                _pa640YELPRotatoryStatus = value;
                RaisePropertyChanged("PA640YELPRotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640WAILRotatoryStatus;
        public PA640ButtonStatus PA640WAILRotatoryStatus
        {
            get { return _pa640WAILRotatoryStatus; }
            set
            {
                _pa640WAILRotatoryStatus = value;
                RaisePropertyChanged("PA640WAILRotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640MANUALRotatoryStatus;
        public PA640ButtonStatus PA640MANUALRotatoryStatus
        {
            get { return _pa640MANUALRotatoryStatus; }
            set
            {
                _pa640MANUALRotatoryStatus = value;
                RaisePropertyChanged("PA640MANUALRotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640RadioRotatoryStatus;
        public PA640ButtonStatus PA640RadioRotatoryStatus
        {
            get { return _pa640RadioRotatoryStatus; }
            set
            {
                _pa640RadioRotatoryStatus = value;
                RaisePropertyChanged("PA640RadioRotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640Tone_1RotatoryStatus;
        public PA640ButtonStatus PA640Tone_1RotatoryStatus
        {
            get { return _pa640Tone_1RotatoryStatus; }
            set
            {
                _pa640Tone_1RotatoryStatus = value;
                RaisePropertyChanged("PA640Tone_1RotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640Tone_2RotatoryStatus;
        public PA640ButtonStatus PA640Tone_2RotatoryStatus
        {
            get { return _pa640Tone_2RotatoryStatus; }
            set
            {
                _pa640Tone_2RotatoryStatus = value;
                RaisePropertyChanged("PA640Tone_2RotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640Tone_3RotatoryStatus;
        public PA640ButtonStatus PA640Tone_3RotatoryStatus
        {
            get { return _pa640Tone_3RotatoryStatus; }
            set
            {
                _pa640Tone_3RotatoryStatus = value;
                RaisePropertyChanged("PA640Tone_3RotatoryStatus");
            }
        }

        private PA640ButtonStatus _pa640OFFRotatoryStatus;
        public PA640ButtonStatus PA640OFFRotatoryStatus
        {
            get { return _pa640OFFRotatoryStatus; }
            set
            {
                _pa640OFFRotatoryStatus = value;
                RaisePropertyChanged("PA640OFFRotatoryStatus");
            }
        }

        /// <summary>
        /// Status of the OFF slide position. Neither SetButtonStatus nor DeselectAllControls writes
        /// it, since PA640SSOff is not part of the status chain.
        /// </summary>
        private PA640ButtonStatus _pa640SSOFFStatus;
        public PA640ButtonStatus PA640SSOFFStatus
        {
            get { return _pa640SSOFFStatus; }
            set
            {
                _pa640SSOFFStatus = value;
                RaisePropertyChanged("PA640SSOFFStatus");
            }
        }

        /// <summary>
        /// Slide-switch step statuses, reached through PA640SS1 to PA640SS3 in SetButtonStatus.
        /// </summary>
        private PA640ButtonStatus _pa640SliderSwitch1Status;
        public PA640ButtonStatus PA640SliderSwitch1Status
        {
            get { return _pa640SliderSwitch1Status; }
            set
            {
                _pa640SliderSwitch1Status = value;
                RaisePropertyChanged("PA640SliderSwitch1Status");
            }
        }

        private PA640ButtonStatus _pa640SliderSwitch2Status;
        public PA640ButtonStatus PA640SliderSwitch2Status
        {
            get { return _pa640SliderSwitch2Status; }
            set
            {
                _pa640SliderSwitch2Status = value;
                RaisePropertyChanged("PA640SliderSwitch2Status");
            }
        }

        private PA640ButtonStatus _pa640SliderSwitch3Status;
        public PA640ButtonStatus PA640SliderSwitch3Status
        {
            get { return _pa640SliderSwitch3Status; }
            set
            {
                _pa640SliderSwitch3Status = value;
                RaisePropertyChanged("PA640SliderSwitch3Status");
            }
        }

        /// <summary>
        /// Status of the horn ring, shared by the Horn button and the Input_2 checkbox route.
        /// </summary>
        private PA640ButtonStatus _pa640HornRingStatus;
        public PA640ButtonStatus PA640HornRingStatus
        {
            get { return _pa640HornRingStatus; }
            set
            {
                _pa640HornRingStatus = value;
                RaisePropertyChanged("PA640HornRingStatus");
            }
        }

        /// <summary>
        /// Wired input statuses, each reached through its detect flag in SetButtonStatus and reset
        /// by DeselectAllControls.
        /// </summary>
        private PA640ButtonStatus _pa640ParkDetectStatus;
        public PA640ButtonStatus PA640ParkDetectStatus
        {
            get { return _pa640ParkDetectStatus; }
            set
            {
                _pa640ParkDetectStatus = value;
                RaisePropertyChanged("PA640ParkDetectStatus");
            }
        }

        private PA640ButtonStatus _pa640PTTDetectStatus;
        public PA640ButtonStatus PA640PTTDetectStatus
        {
            get { return _pa640PTTDetectStatus; }
            set
            {
                _pa640PTTDetectStatus = value;
                RaisePropertyChanged("PA640PTTDetectStatus");
            }
        }
        private PA640ButtonStatus _pa640IgnitionDetectStatus;
        public PA640ButtonStatus PA640IgnitionDetectStatus
        {
            get { return _pa640IgnitionDetectStatus; }
            set
            {
                _pa640IgnitionDetectStatus = value;
                RaisePropertyChanged("PA640IgnitionDetectStatus");
            }
        }
        private PA640ButtonStatus _pa640Input1Status;
        public PA640ButtonStatus PA640Input1Status
        {
            get { return _pa640Input1Status; }
            set
            {
                _pa640Input1Status = value;
                RaisePropertyChanged("PA640Input1Status");
            }
        }
        private PA640ButtonStatus _pa640Input2Status;
        public PA640ButtonStatus PA640Input2Status
        {
            get { return _pa640Input2Status; }
            set
            {
                _pa640Input2Status = value;
                RaisePropertyChanged("PA640Input2Status");
            }
        }
        private PA640ButtonStatus _pa640Input3Status;
        public PA640ButtonStatus PA640Input3Status
        {
            get { return _pa640Input3Status; }
            set
            {
                _pa640Input3Status = value;
                RaisePropertyChanged("PA640Input3Status");
            }
        }
        private PA640ButtonStatus _pa640Input4Status;
        public PA640ButtonStatus PA640Input4Status
        {
            get { return _pa640Input4Status; }
            set
            {
                _pa640Input4Status = value;
                RaisePropertyChanged("PA640Input4Status");
            }
        }
        private PA640ButtonStatus _pa640BatteryVoltageStatus;
        public PA640ButtonStatus PA640BatteryVoltageStatus
        {
            get { return _pa640BatteryVoltageStatus; }
            set
            {
                _pa640BatteryVoltageStatus = value;
                RaisePropertyChanged("PA640BatteryVoltageStatus");
            }
        }
        /// <summary>
        /// CAN input statuses. SetButtonStatus sets them by matching Btn_Selected against CAN1 to
        /// CAN16, outside the flag chain, and DeselectAllControls resets all sixteen.
        /// </summary>
        private PA640ButtonStatus _pa640Can1Status;
        public PA640ButtonStatus PA640Can1Status
        {
            get { return _pa640Can1Status; }
            set
            {
                _pa640Can1Status = value;
                RaisePropertyChanged("PA640Can1Status");
            }
        }
        private PA640ButtonStatus _pa640Can2Status;
        public PA640ButtonStatus PA640Can2Status
        {
            get { return _pa640Can2Status; }
            set
            {
                _pa640Can2Status = value;
                RaisePropertyChanged("PA640Can2Status");
            }
        }
        private PA640ButtonStatus _pa640Can3Status;
        public PA640ButtonStatus PA640Can3Status
        {
            get { return _pa640Can3Status; }
            set
            {
                _pa640Can3Status = value;
                RaisePropertyChanged("PA640Can3Status");
            }
        }
        private PA640ButtonStatus _pa640Can4Status;
        public PA640ButtonStatus PA640Can4Status
        {
            get { return _pa640Can4Status; }
            set
            {
                _pa640Can4Status = value;
                RaisePropertyChanged("PA640Can4Status");
            }
        }
        private PA640ButtonStatus _pa640Can5Status;
        public PA640ButtonStatus PA640Can5Status
        {
            get { return _pa640Can5Status; }
            set
            {
                _pa640Can5Status = value;
                RaisePropertyChanged("PA640Can5Status");
            }
        }
        private PA640ButtonStatus _pa640Can6Status;
        public PA640ButtonStatus PA640Can6Status
        {
            get { return _pa640Can6Status; }
            set
            {
                _pa640Can6Status = value;
                RaisePropertyChanged("PA640Can6Status");
            }
        }
        private PA640ButtonStatus _pa640Can7Status;
        public PA640ButtonStatus PA640Can7Status
        {
            get { return _pa640Can7Status; }
            set
            {
                _pa640Can7Status = value;
                RaisePropertyChanged("PA640Can7Status");
            }
        }
        private PA640ButtonStatus _pa640Can8Status;
        public PA640ButtonStatus PA640Can8Status
        {
            get { return _pa640Can8Status; }
            set
            {
                _pa640Can8Status = value;
                RaisePropertyChanged("PA640Can8Status");
            }
        }
        private PA640ButtonStatus _pa640Can9Status;
        public PA640ButtonStatus PA640Can9Status
        {
            get { return _pa640Can9Status; }
            set
            {
                _pa640Can9Status = value;
                RaisePropertyChanged("PA640Can9Status");
            }
        }
        private PA640ButtonStatus _pa640Can10Status;
        public PA640ButtonStatus PA640Can10Status
        {
            get { return _pa640Can10Status; }
            set
            {
                _pa640Can10Status = value;
                RaisePropertyChanged("PA640Can10Status");
            }
        }
        private PA640ButtonStatus _pa640Can11Status;
        public PA640ButtonStatus PA640Can11Status
        {
            get { return _pa640Can11Status; }
            set
            {
                _pa640Can11Status = value;
                RaisePropertyChanged("PA640Can11Status");
            }
        }
        private PA640ButtonStatus _pa640Can12Status;
        public PA640ButtonStatus PA640Can12Status
        {
            get { return _pa640Can12Status; }
            set
            {
                _pa640Can12Status = value;
                RaisePropertyChanged("PA640Can12Status");
            }
        }
        private PA640ButtonStatus _pa640Can13Status;
        public PA640ButtonStatus PA640Can13Status
        {
            get { return _pa640Can13Status; }
            set
            {
                _pa640Can13Status = value;
                RaisePropertyChanged("PA640Can13Status");
            }
        }
        private PA640ButtonStatus _pa640Can14Status;
        public PA640ButtonStatus PA640Can14Status
        {
            get { return _pa640Can14Status; }
            set
            {
                _pa640Can14Status = value;
                RaisePropertyChanged("PA640Can14Status");
            }
        }
        private PA640ButtonStatus _pa640Can15Status;
        public PA640ButtonStatus PA640Can15Status
        {
            get { return _pa640Can15Status; }
            set
            {
                _pa640Can15Status = value;
                RaisePropertyChanged("PA640Can15Status");
            }
        }
        private PA640ButtonStatus _pa640Can16Status;
        public PA640ButtonStatus PA640Can16Status
        {
            get { return _pa640Can16Status; }
            set
            {
                _pa640Can16Status = value;
                RaisePropertyChanged("PA640Can16Status");
            }
        }

        /// <summary>
        /// True while a CAN input is open. ConfigurationBtnClick sets it in every case it handles,
        /// so an unmatched tag leaves the previous value, and the expander choice after OpenSlider
        /// follows that older value.
        /// </summary>
        private bool _IsCANInputs;
        public bool IsCANInputs
        {
            get
            {
                return _IsCANInputs;
            }
            set
            {
                _IsCANInputs = value;
                RaisePropertyChanged("IsCANInputs");
            }
        }

        /// <summary>
        /// The expander flags are read by the open and close helpers to decide whether a toggle
        /// command is needed.
        /// </summary>
        private bool _IsGlobalSettingsExpander = false;
        public bool IsGlobalSettingsExpander
        {
            get { return _IsGlobalSettingsExpander; }
            set
            {
                _IsGlobalSettingsExpander = value;
                RaisePropertyChanged("IsGlobalSettingsExpander");
            }
        }

        private bool _IsDependenciesExpander = false;
        public bool IsDependenciesExpander
        {
            get { return _IsDependenciesExpander; }
            set
            {
                _IsDependenciesExpander = value;
                RaisePropertyChanged("IsDependenciesExpander");
            }
        }

        private bool _IsPropertiesExpander = false;
        public bool IsPropertiesExpander
        {
            get { return _IsPropertiesExpander; }
            set
            {
                _IsPropertiesExpander = value;
                RaisePropertyChanged("IsPropertiesExpander");
            }
        }

        /// <summary>
        /// Enable flags of the sixteen CAN buttons. DisableCANPort clears all of them and
        /// CANButtonsVisibility writes them one at a time.
        /// </summary>
        private bool _pa640Can1Enable;
        public bool PA640Can1Enable
        {
            get
            {
                return _pa640Can1Enable;
            }
            set
            {
                _pa640Can1Enable = value;
                RaisePropertyChanged("PA640Can1Enable");
            }
        }

        private bool _pa640Can2Enable;
        public bool PA640Can2Enable
        {
            get
            {
                return _pa640Can2Enable;
            }
            set
            {
                _pa640Can2Enable = value;
                RaisePropertyChanged("PA640Can2Enable");
            }
        }

        private bool _pa640Can3Enable;
        public bool PA640Can3Enable
        {
            get
            {
                return _pa640Can3Enable;
            }
            set
            {
                _pa640Can3Enable = value;
                RaisePropertyChanged("PA640Can3Enable");
            }
        }

        private bool _pa640Can4Enable;
        public bool PA640Can4Enable
        {
            get
            {
                return _pa640Can4Enable;
            }
            set
            {
                _pa640Can4Enable = value;
                RaisePropertyChanged("PA640Can4Enable");
            }
        }

        private bool _pa640Can5Enable;
        public bool PA640Can5Enable
        {
            get
            {
                return _pa640Can5Enable;
            }
            set
            {
                _pa640Can5Enable = value;
                RaisePropertyChanged("PA640Can5Enable");
            }
        }

        private bool _pa640Can6Enable;
        public bool PA640Can6Enable
        {
            get
            {
                return _pa640Can6Enable;
            }
            set
            {
                _pa640Can6Enable = value;
                RaisePropertyChanged("PA640Can6Enable");
            }
        }

        private bool _pa640Can7Enable;
        public bool PA640Can7Enable
        {
            get
            {
                return _pa640Can7Enable;
            }
            set
            {
                _pa640Can7Enable = value;
                RaisePropertyChanged("PA640Can7Enable");
            }
        }
        private bool _pa640Can8Enable;
        public bool PA640Can8Enable
        {
            get
            {
                return _pa640Can8Enable;
            }
            set
            {
                _pa640Can8Enable = value;
                RaisePropertyChanged("PA640Can8Enable");
            }
        }

        private bool _pa640Can9Enable;
        public bool PA640Can9Enable
        {
            get
            {
                return _pa640Can9Enable;
            }
            set
            {
                _pa640Can9Enable = value;
                RaisePropertyChanged("PA640Can9Enable");
            }
        }
        private bool _pa640Can10Enable;
        public bool PA640Can10Enable
        {
            get
            {
                return _pa640Can10Enable;
            }
            set
            {
                _pa640Can10Enable = value;
                RaisePropertyChanged("PA640Can10Enable");
            }
        }
        private bool _pa640Can11Enable;
        public bool PA640Can11Enable
        {
            get
            {
                return _pa640Can11Enable;
            }
            set
            {
                _pa640Can11Enable = value;
                RaisePropertyChanged("PA640Can11Enable");
            }
        }
        private bool _pa640Can12Enable;
        public bool PA640Can12Enable
        {
            get
            {
                return _pa640Can12Enable;
            }
            set
            {
                _pa640Can12Enable = value;
                RaisePropertyChanged("PA640Can12Enable");
            }
        }
        private bool _pa640Can13Enable;
        public bool PA640Can13Enable
        {
            get
            {
                return _pa640Can13Enable;
            }
            set
            {
                _pa640Can13Enable = value;
                RaisePropertyChanged("PA640Can13Enable");
            }
        }
        private bool _pa640Can14Enable = false;
        public bool PA640Can14Enable
        {
            get
            {
                return _pa640Can14Enable;
            }
            set
            {
                _pa640Can14Enable = value;
                RaisePropertyChanged("PA640Can14Enable");
            }
        }

        private bool _pa640Can15Enable = false;
        public bool PA640Can15Enable
        {
            get
            {
                return _pa640Can15Enable;
            }
            set
            {
                _pa640Can15Enable = value;
                RaisePropertyChanged("PA640Can15Enable");
            }
        }

        private bool _pa640Can16Enable = false;
        public bool PA640Can16Enable
        {
            get
            {
                return _pa640Can16Enable;
            }
            set
            {
                _pa640Can16Enable = value;
                RaisePropertyChanged("PA640Can16Enable");
            }
        }

        /// <summary>
        /// Holds the step last chosen through SelectedStepIndex.
        /// </summary>
        public CommonModel SelectedStep { get; set; }

        public TypeModel SelectedType { get; set; }

        /// <summary>
        /// Cached command instance, created on the first read of StepChangeCommond and reused
        /// afterwards.
        /// </summary>
        private RelayCommand<object> _stepChangeCommond;

        /// <summary>
        /// The command parameter reaches StepChange, which ignores it and works from
        /// SelectedStepIndex.
        /// </summary>
        public RelayCommand<object> StepChangeCommond
        {
            get
            {
                return _stepChangeCommond ?? (_stepChangeCommond = new RelayCommand<object>(
                                              obj =>
                                              {
                                                  StepChange(obj);
                                              }));
            }
        }

        /// <summary>
        /// Replaced as a whole by SetSteps, which hands the same collection to
        /// SirenViewModelInstance, so both view models list identical step objects.
        /// </summary>
        private ObservableCollection<CommonModel> _stepList;
        public ObservableCollection<CommonModel> StepList
        {
            get { return _stepList; }
            set
            {
                _stepList = value;
                RaisePropertyChanged("StepList");
            }
        }

        /// <summary>
        /// -1 means nothing is selected, and StepChange does nothing while the index is -1.
        /// </summary>
        private int _selectedStepIndex = -1;
        public int SelectedStepIndex
        {
            get
            {
                return _selectedStepIndex;
            }
            set
            {
                _selectedStepIndex = value;
                RaisePropertyChanged("SelectedStepIndex");
                // Values of -1 or below only update the index and leave the previously selected
                // step in place. The index must be within StepList, because it is used without a
                // bounds check.
                if (_selectedStepIndex > -1)
                {
                    // With a null or empty list the index is stored but SelectedStep is not
                    // touched; with a non-empty list any index from 0 to Count - 1 works.
                    if (StepList != null && StepList.Count > 0)
                    {
                        SelectedStep = StepList[_selectedStepIndex];
                    }
                }
            }
        }

        /// <summary>
        /// SetSteps runs during construction and writes to
        /// ViewModelLocator.Instance.SirenViewModelInstance, so that view model must be resolvable
        /// when this one is created.
        /// </summary>
        public PA640ViewModel()
        {
            // A new input has two steps (PropertiesConfigurationViewModel.NumberOfSteps starts at 2,
            // the first PropertySteps entry).
            SetSteps(2);
        }

        /// <summary>
        /// Fills StepList, and the siren tab's StepList, with the steps of an input that has the given
        /// number of steps: Ids 1 to n titled "STEP 1" ... "STEP n-1" and, for the last, "STEP OFF", as
        /// SetColorStateProperty names the function rows of the steps. The first step is selected.
        /// </summary>
        public void SetSteps(int numberOfSteps)
        {
            // Example: numberOfSteps 3 gives Ids 1, 2 and 3 titled STEP 1, STEP 2 and STEP OFF; 1
            // gives a single STEP OFF; 0 gives an empty list, and a negative count makes
            // Enumerable.Range throw.
            StepList = new ObservableCollection<CommonModel>(Enumerable.Range(1, numberOfSteps).Select(i => new CommonModel { Id = i, Title = i == numberOfSteps ? "STEP OFF" : "STEP " + i }));
            // Selecting index 0 after the list is assigned makes the setter pick StepList[0] as
            // SelectedStep; for an empty list the index becomes 0 while SelectedStep keeps its
            // previous value.
            SelectedStepIndex = 0;
            // The siren tab gets the very same collection, so step Ids read there and in
            // StepChange here always agree.
            ViewModelLocator.Instance.SirenViewModelInstance.StepList = StepList;
            ViewModelLocator.Instance.SirenViewModelInstance.SelectedStepIndex = 0;
        }

        private RelayCommand<object> _buttonStatusConfigurationClickCommand;
        /// <summary>
        /// The parameter must be a RadButton whose Tag is a PA640ButtonStatus, as
        /// ButtonStatusConfiguration casts it.
        /// </summary>
        public RelayCommand<object> ButtonStatusConfigurationClickCommand
        {
            get
            {
                return _buttonStatusConfigurationClickCommand ?? (_buttonStatusConfigurationClickCommand = new RelayCommand<object>(
                       obj =>
                       {
                           ButtonStatusConfiguration(obj);
                       }));
            }
        }

        private RelayCommand<object> _configurationBtnClickCommand;
        /// <summary>
        /// The parameter should be a RadButton tagged with an int SirenInputs value;
        /// ConfigurationBtnClick does nothing for other types.
        /// </summary>
        public RelayCommand<object> ConfigurationBtnClickCommand
        {
            get
            {
                return _configurationBtnClickCommand ?? (_configurationBtnClickCommand = new RelayCommand<object>(
                       obj =>
                       {
                           ConfigurationBtnClick(obj);
                       }));
            }
        }

        private RelayCommand<object> _pa640RotaryDialCommand;
        /// <summary>
        /// The parameter should be a Button whose Content is one of the RotaryDialType
        /// descriptions.
        /// </summary>
        public RelayCommand<object> PA640RotaryDialCommand
        {
            get
            {
                return _pa640RotaryDialCommand ?? (_pa640RotaryDialCommand = new RelayCommand<object>(
                       obj =>
                       {
                           PA640RotaryDialFunctions(obj);
                       }));
            }
        }

        private RelayCommand<object> _pa640SlideSwitchCommand;
        /// <summary>
        /// The parameter should be a Button tagged with the Tone1, Tone2, Tone3 or Off member of
        /// SirenInputs.
        /// </summary>
        public RelayCommand<object> PA640SlideSwitchCommand
        {
            get
            {
                return _pa640SlideSwitchCommand ?? (_pa640SlideSwitchCommand = new RelayCommand<object>(
                       obj =>
                       {
                           PA640SlideSwitchFunctions(obj);
                       }));
            }
        }

        private RelayCommand<object> _deviceOffComand;
        /// <summary>
        /// Toggles the device between on and off on each click and rewrites the clicked button's
        /// label.
        /// </summary>
        public RelayCommand<object> DeviceOffComand
        {
            get
            {
                return _deviceOffComand ?? (_deviceOffComand = new RelayCommand<object>(
                       obj =>
                       {
                           // The parameter must be a RadButton, because its Content is written
                           // without a null check.
                           var btn = obj as RadButton;

                           // The label is chosen from the state before it is toggled. The slider
                           // is always reset to 0 on both transitions.
                           if (!IsDeviceOn)
                           {
                               btn.Content = RotaryDialType.OFF;
                           }
                           else
                           {
                               btn.Content = "ON";
                           }
                           // The toggle and the slider reset follow the label write, so bindings
                           // see the label change first.
                           IsDeviceOn = !IsDeviceOn;
                           SliderValue = 0;
                       }));
            }
        }

        private RelayCommand<object> _rotaryDialCommand;
        public RelayCommand<object> RotaryDialCommand
        {
            get
            {
                return _rotaryDialCommand ?? (_rotaryDialCommand = new RelayCommand<object>(
                       obj =>
                       {
                           // The current button's configuration is stored before the dial moves,
                           // so edits made to the previous control are not lost.
                           MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig, false);
                           // type stays 0 for a tag with no case, such as the dial's OFF;
                           // DefaultColorStateBinding then treats 0 like a button and shows colour
                           // and state, while RotaryAngle keeps its last value.
                           var type = 0;
                           var btn = obj as RadButton;

                           switch ((int)btn.Tag)
                           {
                               // These are the dial needle angles in degrees for each position.
                               // -125 is also the initial angle and the value other controls reset
                               // to, so TWO is the rest position.
                               case (int)SirenInputs.HF:
                                   // Example: HF sets 0 and TONE2 sets 80, so moving from HF to
                                   // TONE2 turns the needle through 80 degrees, and any move back
                                   // to TWO returns it to -125.
                                   RotaryAngle = 0;
                                   type = (int)SirenInputs.HF;
                                   break;
                               case (int)SirenInputs.YELP:
                                   RotaryAngle = -45;
                                   type = (int)SirenInputs.YELP;
                                   break;
                               case (int)SirenInputs.WAIL:
                                   RotaryAngle = -70;
                                   type = (int)SirenInputs.WAIL;
                                   break;
                               case (int)SirenInputs.MANUAL:
                                   RotaryAngle = -100;
                                   type = (int)SirenInputs.MANUAL;
                                   break;
                               case (int)SirenInputs.TWO:
                                   RotaryAngle = -125;
                                   type = (int)SirenInputs.TWO;
                                   break;
                               case (int)SirenInputs.TONE1:
                                   RotaryAngle = 45;
                                   type = (int)SirenInputs.TONE1;
                                   break;
                               case (int)SirenInputs.TONE2:
                                   RotaryAngle = 80;
                                   type = (int)SirenInputs.TONE2;
                                   break;
                           }
                           // The tree header shows the button's own text, not the enum description
                           // ConfigurationBtnClick uses as a title.
                           ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = Convert.ToString(btn.Content);

                           // DeselectAllControls runs inside this call, so the dial flag it sets
                           // is the only flag SetButtonStatus can find.
                           SetRotatoryDailButtonStatus(btn);

                           // DefaultColorStateBinding runs after OpenSlider, so it sets the
                           // colour/state panel of the newly opened input.
                           ViewModelLocator.Instance.MainViewModelInstance.OpenSlider((int)btn.Tag, btn.Content.ToString(), type);
                           // type is the dial position's SirenInputs value, so the numeric ranges
                           // in DefaultColorStateBinding decide whether colour, state or neither
                           // is shown.
                           DefaultColorStateBinding(type);
                           // As for non-CAN inputs in ConfigurationBtnClick, the vehicle
                           // integration expander is closed and the properties expander opened.
                           CloseFSVehicleExpander();
                           OpenPropertiesExpander();
                           // The control-items tree is reloaded after the new input is open, so it
                           // lists that input's items.
                           MainViewModel.Instance.LoadButtonControlITemsTree();
                           // OFF is bound last, after the tree and defaults are in place, so the
                           // tabs show the OFF picks of the dial position just opened.
                           BindOpenInput(PA640ButtonStatus.OFF);
                       }));
            }
        }

        /// <summary>
        /// Set when the volume control is released and never cleared in this class.
        /// </summary>
        public bool IsPressed { get; set; }

        private RelayCommand _volumeMouseLeftButtonUpCommand;
        public RelayCommand VolumeMouseLeftButtonUpCommand
        {
            get
            {
                return _volumeMouseLeftButtonUpCommand ?? (_volumeMouseLeftButtonUpCommand = new RelayCommand(() =>
                {
                    IsPressed = true;
                }));
            }
        }

        private RelayCommand _volumeMouseMoveButtonUpCommand;
        public RelayCommand VolumeMouseMoveCommand
        {
            get
            {
                return _volumeMouseMoveButtonUpCommand ?? (_volumeMouseMoveButtonUpCommand = new RelayCommand(() =>
                {
                }));
            }
        }

        /// <summary>
        /// Public auto-property that caches HorRingCommand; the getter below creates the command
        /// only while this is null.
        /// </summary>
        public RelayCommand<object> _horRingCommand { get; set; }
        public RelayCommand<object> HorRingCommand
        {
            get
            {
                // The parameter is expected to be a CheckBox tagged with an int SirenInputs value.
                return _horRingCommand ?? (_horRingCommand = new RelayCommand<object>(
                                              obj =>
                                              {
                                                  var checkitem = obj as CheckBox;
                                                  // When the horn ring input is already open, the
                                                  // box is forced back to checked and nothing else
                                                  // happens. This stops the checkbox from unchecking
                                                  // itself.
                                                  if (PA640HornRing && checkitem != null && MainViewModel.Instance.ButtonConfig?.Id == (int)checkitem.Tag)
                                                  {
                                                      // Example: with the horn ring open and
                                                      // ButtonConfig.Id equal to the tag, a click that
                                                      // unchecks the box is reverted here and nothing is
                                                      // saved or reopened.
                                                      checkitem.IsChecked = true;
                                                      return;
                                                  }
                                                  var type = 0;
                                                  if (checkitem != null)
                                                  {
                                                      // Only Input_2 tags change state here. Any other tag
                                                      // opens the slider with type 0.
                                                      switch ((int)checkitem.Tag)
                                                      {
                                                          case (int)SirenInputs.Input_2:
                                                              // Input_2 passes SIREN_MAX_FUNCTIONS as the
                                                              // OpenSlider type rather than its own enum value,
                                                              // and marks PA640HornRing rather than
                                                              // PA640Input2Detect.
                                                              type = Session.SIREN_MAX_FUNCTIONS;
                                                              ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                                                              ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                                                              DeselectAllControls();
                                                              PA640HornRing = true;
                                                              break;
                                                      }
                                                      // For any tag other than Input_2,
                                                      // DeselectAllControls has not run, so
                                                      // SetButtonStatus inside BindOpenInput still sees
                                                      // the flags of the previously selected control.
                                                      MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig, false);
                                                      // checkitem.Content must be non-null, since ToString
                                                      // is called on it.
                                                      ViewModelLocator.Instance.MainViewModelInstance.OpenSlider((int)checkitem.Tag, checkitem.Content.ToString(), type);
                                                      MainViewModel.Instance.LoadButtonControlITemsTree();
                                                      BindOpenInput(PA640ButtonStatus.OFF);
                                                  }
                                              }));
            }
        }

        #region Bind Primary Values

        /// <summary>
        /// Loads the values of a vehicle CAN event into the open input's properties and restores
        /// its stored primary value. A null event changes nothing.
        /// </summary>
        private void PrimarValueBindings(VehicleEvents obj)
        {
            if (obj != null)
            {
                // This reads the selected vehicle by index, so a vehicle must be selected before a
                // CAN input is opened.
                int vehicleID = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleList[ViewModelLocator.Instance.VehicleViewModelInstance.SelectedVehicleIndex].Id;
                // The selected signal text is the event title followed by a space, a colon and a
                // space; a null title leaves only that separator.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SelectedCANSignal = Convert.ToString(obj.Title) + @" : ";

                // Values are fetched for this event id and the selected vehicle's id, then copied
                // into a new collection that becomes the picker's source.
                var eventValueList = new ObservableCollection<CANEventValues>(LazyInstance<Business.Tasks.VehicleTask>.Instance.GetVehicleEventValues(obj.Id, vehicleID));
                if (eventValueList != null && eventValueList.Count > 0)
                {

                    // A stored primary value is restored only when it is non-null and not
                    // negative, and only if that exact value exists in the event's list.
                    if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue != null && ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue >= 0)
                    {
                        // Matching uses exact equality with PrimaryValue; without a match,
                        // SelectedVehicleEventValue keeps whatever it already held.
                        var canEventVal = eventValueList.Where(x => x.Value == ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.PrimaryValue).FirstOrDefault();
                        if (canEventVal != null)
                            ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SelectedVehicleEventValue = canEventVal;
                    }

                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.CanEventValueSelection = eventValueList;
                    // The value picker is shown only when the event has at least one value, and is
                    // hidden otherwise.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANEventValueSelectionVisible = true;
                }
                else
                {
                    // With no values only the visibility changes, so CanEventValueSelection keeps
                    // the previous event's list.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANEventValueSelectionVisible = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens the input behind a clicked RadButton. After clearing selections and storing the
        /// current configuration, it marks the clicked control in a per-tag switch, opens it
        /// through OpenSlider, arranges the expanders, reloads the data tree, sets colour/state
        /// defaults, loads CAN event values for CAN tags and finally binds the OFF state. A null or
        /// non-RadButton argument does nothing.
        /// </summary>
        private void ConfigurationBtnClick(object clickedItem)
        {
            string title = string.Empty;
            var type = 0;
            var btn = clickedItem as RadButton;
            if (btn != null)
            {
                // The order here matters: the current data is saved and the configuration is
                // stored before the selection is cleared and the new input is opened.
                MainViewModel.Instance.MaxParentNode = 3;
                // DeselectAllControls also sets the modules tab index back to 0, before anything
                // is saved.
                DeselectAllControls();
                // The dial returns to its rest angle whenever a button or input is opened here.
                RotaryAngle = -125;
                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = Convert.ToString(btn.Content);
                // Re-enables the button-control group for every input opened through this handler.
                ViewModelLocator.Instance.MainViewModelInstance.GrpButtonControlEnabled = true;
                ViewModelLocator.Instance.MainViewModelInstance.SaveData(true);
                MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig, false);

                // Cleared first so that a button with empty Content leaves no CAN text from an
                // earlier click for SetButtonStatus to match.
                Btn_Selected = string.Empty;

                if (btn.Content != null && !string.IsNullOrEmpty(Convert.ToString(btn.Content)))
                {
                    Btn_Selected = Convert.ToString(btn.Content);
                }

                // Buttons 1 to 10 go through their click handler. Other inputs set the function
                // count, reset the position to 0 and mark their own flag. IsCANInputs then chooses
                // which expander is opened.
                switch ((int)btn.Tag)
                {
                    // Button cases take their title from the Description attribute and hand the
                    // rest to PA640ButtonNClick, which marks the flag, sets OFF and points Session
                    // at the button's AllData slot.
                    case (int)SirenInputs.Button1:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button1).Description;
                        type = (int)SirenInputs.Button1;
                        PA640Button1Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button2:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button2).Description;
                        type = (int)SirenInputs.Button2;
                        PA640Button2Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button3:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button3).Description;
                        type = (int)SirenInputs.Button3;
                        PA640Button3Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button4:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button4).Description;
                        type = (int)SirenInputs.Button4;
                        PA640Button4Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button5:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button5).Description;
                        type = (int)SirenInputs.Button5;
                        PA640Button5Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button6:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button6).Description;
                        type = (int)SirenInputs.Button6;
                        PA640Button6Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button7:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button7).Description;
                        type = (int)SirenInputs.Button7;
                        PA640Button7Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button8:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button8).Description;
                        type = (int)SirenInputs.Button8;
                        PA640Button8Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button9:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button9).Description;
                        type = (int)SirenInputs.Button9;
                        PA640Button9Click();
                        IsCANInputs = false;
                        break;
                    case (int)SirenInputs.Button10:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Button10).Description;
                        type = (int)SirenInputs.Button10;
                        PA640Button10Click();
                        IsCANInputs = false;
                        break;
                    // Horn marks PA640HornRing, the same flag HorRingCommand sets for Input_2, so
                    // both routes share PA640HornRingStatus. The DeselectAllControls in each
                    // non-button case repeats the one done at the start.
                    case (int)SirenInputs.Horn:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Horn).Description;
                        type = (int)SirenInputs.Horn;
                        // FunctionQty and FunctPosition are set before OpenSlider, which runs
                        // after the switch, for every non-button input.
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640HornRing = true;
                        break;
                    case (int)SirenInputs.Park:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Park).Description;
                        type = (int)SirenInputs.Park;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640ParkDetect = true;
                        break;
                    case (int)SirenInputs.PTT:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.PTT).Description;
                        type = (int)SirenInputs.PTT;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640PTTDetect = true;
                        break;
                    // Marking ignition detect is what later lets ButtonStatusConfiguration show
                    // the shutdown delay when OFF is chosen.
                    case (int)SirenInputs.Ignition:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Ignition).Description;
                        type = (int)SirenInputs.Ignition;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640IgnitionDetect = true;
                        break;
                    case (int)SirenInputs.Input_1:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_1).Description;
                        type = (int)SirenInputs.Input_1;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640Input1Detect = true;
                        break;
                    // Opened from this button, Input_2 marks its own detect flag; opened from the
                    // HorRingCommand checkbox it marks the horn ring instead.
                    case (int)SirenInputs.Input_2:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_2).Description;
                        type = (int)SirenInputs.Input_2;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640Input2Detect = true;
                        break;
                    case (int)SirenInputs.Input_3:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_3).Description;
                        type = (int)SirenInputs.Input_3;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640Input3Detect = true;
                        break;
                    case (int)SirenInputs.Input_4:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Input_4).Description;
                        type = (int)SirenInputs.Input_4;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640Input4Detect = true;
                        break;
                    case (int)SirenInputs.Battery_V:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.Battery_V).Description;
                        type = (int)SirenInputs.Battery_V;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = false;
                        PA640BatteryVDetect = true;
                        break;
                    // CAN cases mark no flag; their status reaches PA640CanNStatus only when
                    // Btn_Selected equals CAN1 to CAN16.
                    case (int)SirenInputs.CAN_1:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_1).Description;
                        type = (int)SirenInputs.CAN_1;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_2:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_2).Description;
                        type = (int)SirenInputs.CAN_2;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_3:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_3).Description;
                        type = (int)SirenInputs.CAN_3;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_4:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_4).Description;
                        type = (int)SirenInputs.CAN_4;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_5:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_5).Description;
                        type = (int)SirenInputs.CAN_5;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_6:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_6).Description;
                        type = (int)SirenInputs.CAN_6;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_7:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_7).Description;
                        type = (int)SirenInputs.CAN_7;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_8:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_8).Description;
                        type = (int)SirenInputs.CAN_8;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_9:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_9).Description;
                        type = (int)SirenInputs.CAN_9;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        // CAN_9 is a CAN input, so it sets IsCANInputs like the other CAN cases.
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_10:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_10).Description;
                        type = (int)SirenInputs.CAN_10;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_11:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_11).Description;
                        type = (int)SirenInputs.CAN_11;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_12:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_12).Description;
                        type = (int)SirenInputs.CAN_12;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_13:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_13).Description;
                        type = (int)SirenInputs.CAN_13;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_14:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_14).Description;
                        type = (int)SirenInputs.CAN_14;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_15:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_15).Description;
                        type = (int)SirenInputs.CAN_15;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                    case (int)SirenInputs.CAN_16:
                        title = RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(SirenInputs.CAN_16).Description;
                        type = (int)SirenInputs.CAN_16;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                        ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                        DeselectAllControls();
                        IsCANInputs = true;
                        break;
                }

                // If the tag matches no case, title stays empty and type stays 0.
                ViewModelLocator.Instance.MainViewModelInstance.OpenSlider((int)btn.Tag, title, type);

                // The vehicle integration expander is opened for CAN inputs and closed otherwise,
                // and the properties expander is opened only in the latter case.
                if (!IsCANInputs)
                {
                    CloseFSVehicleExpander();
                    OpenPropertiesExpander();
                }
                else
                {
                    OpenFSVehicleExpander();
                }

                // Collapsed after every open, including buttons 1 to 10, whose click handlers had
                // just made it visible.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Collapsed;

                PA640DataTree.LoadTree();

                // type carries the tag's SirenInputs value, so the ranges in
                // DefaultColorStateBinding decide the colour/state panel per input.
                DefaultColorStateBinding(type);

                // for vehicle integration / CAN inputs properties binding
                if ((int)btn.Tag >= (int)SirenInputs.CAN_1 && (int)btn.Tag <= (int)SirenInputs.CAN_8
                    || ((int)btn.Tag >= (int)SirenInputs.CAN_9 && (int)btn.Tag <= (int)SirenInputs.CAN_13)
                    || ((int)btn.Tag >= (int)SirenInputs.CAN_14 && (int)btn.Tag <= (int)SirenInputs.CAN_16))
                {
                    // The three ranges together cover CAN_1 to CAN_16 as long as each group is
                    // contiguous in SirenInputs. CAN inputs show the CAN properties even when no
                    // configuration entry matches.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANPropertiesVisible = true;
                    var vehicleCANConfigList = ViewModelLocator.Instance.VehicleViewModelInstance.VehicleCANConfigList;

                    if (vehicleCANConfigList != null && vehicleCANConfigList.Count > 0)
                    {
                        // A CAN configuration entry is matched by using the button tag as its Id.
                        // Without a chosen vehicle event, the value list is left as it was.
                        var selectedItem = vehicleCANConfigList.Where(x => x.Id == (int)btn.Tag).FirstOrDefault();
                        if (selectedItem != null && selectedItem.SelectedVehicleEvent != null)
                        {
                            PrimarValueBindings(selectedItem.SelectedVehicleEvent);
                        }
                    }
                }
                else
                {
                    // Non-CAN inputs hide the CAN properties, so a previously opened CAN input's
                    // section does not stay on screen.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsCANPropertiesVisible = false;
                }

                // Every input opens in its OFF state, and its tabs and dependency rows show its own picks.
                BindOpenInput(PA640ButtonStatus.OFF);
            }
        }

        /// <summary>
        /// This depends on the numeric ranges of the input type: 0 to 8 show colour and state, 9 to
        /// 11 show state only, and anything else hides the panel. The default rows are rewritten
        /// only when the panel is visible.
        /// </summary>
        private void DefaultColorStateBinding(int ButtonId)
        {
            // Example: type 9 shows the panel with state only, type 12 hides it and skips
            // rewriting the defaults, and SetDefaultColorStateValues runs in every case.
            if (ButtonId >= 0 && ButtonId <= 8)
            {
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible = true;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible = true;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonStateVisible = true;
            }
            else if (ButtonId >= 9 && ButtonId <= 11)
            {
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible = true;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible = false;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonStateVisible = true;
            }
            else
            {
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonStateVisible = false;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible = false;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible = false;
            }

            // Default rows are fetched and written only when some part of the panel is shown,
            // because SetColorStateProperty writes nothing for an input with the panel hidden.
            if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible)
            {
                /*1. For All Buttons Get Default Configuration for Color And State from Database*/
                var temp = GetColorStateSettings();

                /*2. For All Buttons Store Default Color and State Values (Used For Transmitting TO Controller)*/
                SetColorStateGlobalSettings(temp, PA640ButtonStatus.None);
            }

            /*3. For Selected Button Bind Default Values on Screen*/
            ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SetDefaultColorStateValues();
        }

        /// <summary>
        /// The expander command toggles, so these guards check the current state first and only
        /// flip it in the intended direction.
        /// </summary>
        private void OpenPropertiesExpander()
        {
            if (!IsPropertiesExpander)
            {
                // The properties pane is also left alone when it is already enabled, even if the
                // expander flag is false.
                if (!ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsEnabled)
                {
                    ViewModelLocator.Instance.MainViewModelInstance.PropertiesExpanderCommandExecute();
                }
            }
        }

        /// <summary>
        /// Opens the vehicle integration expander through its toggle command only when
        /// IsDependenciesExpander says it is closed.
        /// </summary>
        private void OpenFSVehicleExpander()
        {
            if (!IsDependenciesExpander)
            {
                ViewModelLocator.Instance.MainViewModelInstance.VehicleIntegrationExpanderCommandExecute();
            }
        }

        /// <summary>
        /// Closes the vehicle integration expander through the same toggle, only when
        /// IsDependenciesExpander says it is open.
        /// </summary>
        private void CloseFSVehicleExpander()
        {
            if (IsDependenciesExpander)
            {
                ViewModelLocator.Instance.MainViewModelInstance.VehicleIntegrationExpanderCommandExecute();
            }
        }

        /// <summary>
        /// Closes the properties expander through its toggle when IsPropertiesExpander is true; in
        /// this class only the OFF slide position calls it.
        /// </summary>
        private void ClosePropertiesExpander()
        {
            if (IsPropertiesExpander)
            {
                ViewModelLocator.Instance.MainViewModelInstance.PropertiesExpanderCommandExecute();
            }
        }

        /// <summary>
        /// Copies the edited name back to the on-screen label of the matching input. Tags that are
        /// not listed, such as the CAN inputs, keep their label.
        /// </summary>
        public void SetButtonContent(int tag)
        {
            // ButtonName is copied as it is, including null or empty text.
            switch (tag)
            {
                case (int)SirenInputs.Button1:
                    PA640Button1Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button2:
                    PA640Button2Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button3:
                    PA640Button3Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button4:
                    PA640Button4Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button5:
                    PA640Button5Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button6:
                    PA640Button6Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button7:
                    PA640Button7Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button8:
                    PA640Button8Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button9:
                    PA640Button9Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Button10:
                    PA640Button10Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Park:
                    PA640ParkText = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Horn:
                    PA640HornText = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                // The PTT tag updates the MIC label.
                case (int)SirenInputs.PTT:
                    PA640MICText = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Ignition:
                    PA640IGNText = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Battery_V:
                    PA640BATTText = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Input_1:
                    PA640IN1Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Input_2:
                    PA640IN2Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Input_3:
                    PA640IN3Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
                case (int)SirenInputs.Input_4:
                    PA640IN4Text = MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.ButtonName;
                    break;
            }
        }

        // Function For Status Label
        public void ButtonStatusConfiguration(object clickedItem, bool isOpening = false)
        {
            // eagleEyeVm is the main view model, and its ButtonConfig is the input currently open.
            var eagleEyeVm = ViewModelLocator.Instance.MainViewModelInstance;

            try
            {
                var btn = clickedItem as RadButton;
                if (btn != null)
                {
                    // Only ON and OFF tags change a control's status through SetButtonStatus; a
                    // None tag goes straight to the fields below.
                    switch ((PA640ButtonStatus)btn.Tag)
                    {
                        case PA640ButtonStatus.ON:
                            SetButtonStatus(PA640ButtonStatus.ON);
                            break;

                        case PA640ButtonStatus.OFF:
                            SetButtonStatus(PA640ButtonStatus.OFF);
                            break;
                    }
                }


                // This reads btn.Tag again after the null check above, so the clicked item must be
                // a RadButton.
                if ((PA640ButtonStatus)btn.Tag == PA640ButtonStatus.ON)
                {
                    // With ignition detect set, ON collapses the shutdown delay; without it the
                    // visibility is left as it was.
                    if (ViewModelLocator.Instance.PA640ViewModelInstance.PA640IgnitionDetect)
                    {
                        ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SirenShutdownVisibility = Visibility.Collapsed;
                    }
                    // BtnStatusOn and BtnStatusOff act as a pair where one holds its status and
                    // the other None, so the view's ON and OFF toggles show the chosen side. A
                    // None tag changes neither.
                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOn = PA640ButtonStatus.ON;
                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOff = PA640ButtonStatus.None;
                }
                else if ((PA640ButtonStatus)btn.Tag == PA640ButtonStatus.OFF)
                {
                    if (ViewModelLocator.Instance.PA640ViewModelInstance.PA640IgnitionDetect)
                    {
                        // With ignition detect on, OFF reveals the shutdown delay (forced to 0 below
                        // when the re-bind finds none).
                        ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SirenShutdownVisibility = Visibility.Visible;
                    }

                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOn = PA640ButtonStatus.None;
                    ViewModelLocator.Instance.PA640ViewModelInstance.BtnStatusOff = PA640ButtonStatus.OFF;
                }
                // Stores the enum name, so ButtonState becomes the text ON, OFF or None.
                eagleEyeVm.ButtonConfig.PropertiesConfiguration.ButtonState = Convert.ToString((PA640ButtonStatus)btn.Tag);


                // All_Driver inputs skip re-binding the tabs, because their rows are addressed per
                // step and not by ON/OFF.
                if (MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.All_Driver)
                {
                    // Each of these seven tabs re-binds its picks for the open input and the
                    // chosen status; they are the same seven tab types StepChange rebuilds per
                    // step.
                    ViewModelLocator.Instance.NewLightbarViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.SignalMasterViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.ILSSystemTabViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.PA640SirenViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.ExternalRelayViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.RelayPA640ViewModelInstance.BindExistingItem();
                    ViewModelLocator.Instance.CNSignalMasterViewModelInstance.BindExistingItems();
                }
                // On a click on OFF, a shutdown delay below 1 after the re-bind (none stored) is
                // forced to 0, which stores 0. Opening an input (isOpening) leaves the value the
                // re-bind shows, so it stores nothing.
                if (!isOpening && (PA640ButtonStatus)btn.Tag == PA640ButtonStatus.OFF && PA640IgnitionDetect && eagleEyeVm.ButtonConfig.PropertiesConfiguration.SirenShutDownValue < 1)
                {
                    // Example: clicking OFF with ignition detect on and a re-bound delay of 0 or
                    // less writes 0; a delay of 5 is left as it is.
                    eagleEyeVm.ButtonConfig.PropertiesConfiguration.SirenShutDownValue = 0;
                }
                // Colour and state defaults are shown again after the re-bind and the delay
                // adjustment.
                eagleEyeVm.ButtonConfig.PropertiesConfiguration.SetDefaultColorStateValues();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so BindOpenInput carries on with its
                // step and dependency parts after a failure here.
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Makes status the edited and lit state of the open input, as a click on ON or OFF does, and
        /// re-binds the function tabs to the input's picks: of that state, or for a step input (whose
        /// tabs the ON/OFF click leaves alone) of the step the step selector shows, as closing it does.
        /// The dependency rows show their value pickers again. Re-binding is no edit, so the
        /// configuration stays marked changed only as it was.
        /// </summary>
        public void BindOpenInput(PA640ButtonStatus status)
        {
            // configChange is captured before any re-binding and written back in the finally
            // block, so it is restored even when a step throws.
            bool changed = MainViewModel.Instance.configChange;
            try
            {
                // A new RadButton carries the status as its Tag, so the click path can be reused
                // without a real control; being a WPF control, it has to be created on the UI
                // thread.
                ButtonStatusConfiguration(new RadButton { Tag = status }, true);
                if (MainViewModel.Instance.ButtonConfig.PropertiesConfiguration.Type == SirenPropertyType_t.STEP)
                {
                    // Step inputs are rebuilt from SelectedStepIndex, so the step list must
                    // already describe this input.
                    StepChange(null);
                }
                // Runs for every input type, after the tabs have been bound.
                MainViewModel.Instance.ButtonConfig.DisplayDependencySelections();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                MainViewModel.Instance.configChange = changed;
            }
        }

        #region Button Configuration

        /// <summary>
        /// Each ButtonN handler follows the same pattern. It marks the button and sets its status
        /// to OFF, opens the priority popup when its list entry is -1, and then points the session
        /// at that entry's slot in AllData.
        /// </summary>
        public void PA640Button1Click()
        {
            // Example: with PA640ButtonList unchanged, slot 0 holds 1, so ArrayPosition becomes 1
            // and Session.AllData[1] receives the MID constant and PIDBtnNum 1.
            try
            {
                // Marked before SetButtonStatus, which writes to the first marked flag; the caller
                // has already cleared the other flags.
                Btn_1_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                // PA640ButtonList starts as 1 to 10, so the popup only opens for an entry that has
                // been set to -1 elsewhere.
                if (PA640ButtonList[0] == -1)
                {
                    ShowButtonConfigPopup(0, PA640Button1Text);
                }

                // The priority value is used directly as the index into Session.AllData, so it
                // must be a valid slot. A -1 that is still pending from the popup would be used as
                // is.
                Session.ArrayPosition = PA640ButtonList[0];
                // FunctionQty is set to the siren maximum before the panels below are shown.
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                // Every button row is tagged with the control-head MID constant so that the data
                // sent later is addressed to this head.
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                // Shown here, but ConfigurationBtnClick collapses ButtonControlVisibility again
                // after OpenSlider.
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                // The function count and the OFF offset are reset for the newly opened button.
                Session.TotalAssignedFunctionCount = 0;
                Session.DataOffPosition = 10;
                // PIDBtnNum is the 1-based physical button number, which is independent of the
                // priority stored in PA640ButtonList.
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 1;
                // The siren function group is hidden, while the standby, sweep and power-up siren
                // controls below are shown and manual sweep is hidden.
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                // RelaySiren is called after the sweep group is made visible and before the
                // power-up and manual sweep settings.
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                // The CB timer option is shown for every button.
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                // An exception, such as an index outside Session.AllData, is logged and the rest
                // of the method is skipped.
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence as PA640Button1Click for list slot 1, with PIDBtnNum 2.
        /// </summary>
        public void PA640Button2Click()
        {
            try
            {
                Btn_2_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[1] == -1)
                {
                    ShowButtonConfigPopup(1, PA640Button2Text);
                }

                // With the list unchanged, slot 1 holds 2, so Session.AllData[2] is this button's
                // row.
                Session.ArrayPosition = PA640ButtonList[1];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.TotalAssignedFunctionCount = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 2;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 2, with PIDBtnNum 3.
        /// </summary>
        public void PA640Button3Click()
        {
            try
            {
                Btn_3_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[2] == -1)
                {
                    ShowButtonConfigPopup(2, PA640Button3Text);
                }

                // With the list unchanged, slot 2 holds 3, so Session.AllData[3] is used.
                Session.ArrayPosition = PA640ButtonList[2];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 3;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 3, with PIDBtnNum 4.
        /// </summary>
        public void PA640Button4Click()
        {
            try
            {
                Btn_4_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[3] == -1)
                {
                    ShowButtonConfigPopup(3, PA640Button4Text);
                }

                Session.ArrayPosition = PA640ButtonList[3];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 4;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 4, with PIDBtnNum 5.
        /// </summary>
        public void PA640Button5Click()
        {
            try
            {
                Btn_5_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[4] == -1)
                {
                    ShowButtonConfigPopup(4, PA640Button5Text);
                }

                Session.ArrayPosition = PA640ButtonList[4];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 5;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 5, with PIDBtnNum 6.
        /// </summary>
        public void PA640Button6Click()
        {
            try
            {
                Btn_6_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[5] == -1)
                {
                    ShowButtonConfigPopup(5, PA640Button6Text);
                }

                Session.ArrayPosition = PA640ButtonList[5];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 6;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 6, with PIDBtnNum 7.
        /// </summary>
        public void PA640Button7Click()
        {
            try
            {
                Btn_7_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[6] == -1)
                {
                    ShowButtonConfigPopup(6, PA640Button7Text);
                }

                Session.ArrayPosition = PA640ButtonList[6];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 7;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 7, with PIDBtnNum 8 and extra timer visibility changes.
        /// </summary>
        public void PA640Button8Click()
        {
            try
            {
                Btn_8_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[7] == -1)
                {
                    ShowButtonConfigPopup(7, PA640Button8Text);
                }

                Session.ArrayPosition = PA640ButtonList[7];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 8;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                // Button 8 collapses the timer options here, but CBTimerVisibility is set back to
                // Visible at the end of this method.
                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;

                // After the timer options, button 8 continues with the same siren settings as the
                // other buttons.
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 8, with PIDBtnNum 9.
        /// </summary>
        public void PA640Button9Click()
        {
            try
            {
                Btn_9_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[8] == -1)
                {
                    ShowButtonConfigPopup(8, PA640Button9Text);
                }

                Session.ArrayPosition = PA640ButtonList[8];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 9;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Same sequence for list slot 9, with PIDBtnNum 10.
        /// </summary>
        public void PA640Button10Click()
        {
            try
            {
                Btn_10_Selected = true;
                SetButtonStatus(PA640ButtonStatus.OFF);

                if (PA640ButtonList[9] == -1)
                {
                    ShowButtonConfigPopup(9, PA640Button10Text);
                }

                // With the list unchanged, slot 9 holds 10, so Session.AllData needs at least 11
                // rows for button 10.
                Session.ArrayPosition = PA640ButtonList[9];
                ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                Session.AllData[Session.ArrayPosition].MIDhd = MIDControlHead;
                ViewModelLocator.Instance.MainViewModelInstance.ButtonControlVisibility = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
                Session.DataOffPosition = 10;
                Session.AllData[Session.ArrayPosition].PIDBtnNum = 10;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.ActivateButtonsVisibility = Visibility.Hidden;
                ViewModelLocator.Instance.MainViewModelInstance.Pattern_Inter(@"Button");
                ViewModelLocator.Instance.SirenViewModelInstance.SSCStandbyVisible = Visibility.Visible;
                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.RelaySiren();
                ViewModelLocator.Instance.SirenViewModelInstance.SSCOnPowerUpVisible = Visibility.Visible;
                ViewModelLocator.Instance.SirenViewModelInstance.SSCManualSweepVisible = Visibility.Collapsed;
                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Visible;
            }
            catch (Exception LException)
            {
                Logger.Log(LException);
            }
        }

        public void PA640HornRingClick()
        {

        }
        #endregion

        /// <summary>
        /// Adjusts the mode options for a clicked dial position by comparing its text with
        /// RotaryDialType descriptions, then binds the OFF state of the open input.
        /// </summary>
        public void PA640RotaryDialFunctions(object clickeditem)
        {
            try
            {
                Button btn = clickeditem as Button;
                // Content is read before the null check, so a non-Button argument fails here and
                // is logged by the catch.
                ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = Convert.ToString(btn.Content);
                if (btn != null)
                {
                    // Marks the dial flag first, so SetButtonStatus and BindOpenInput act on this
                    // position.
                    SetRotatoryDailButtonStatus(btn);
                    // result is the button's displayed text; string.Equals is ordinal and
                    // case-sensitive, so labels must equal the descriptions exactly.
                    var result = Convert.ToString(btn.Content);
                    // Every dial position gets the siren maximum function count.
                    ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
                    // Baseline for every position: these six mode options are collapsed and the
                    // siren groups below are shown; the branches further down only adjust from
                    // this.
                    ViewModelLocator.Instance.MainViewModelInstance.RBAdvancedModeVisibility =
                        ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility =
                        ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility =
                        ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility =
                        ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility =
                        ViewModelLocator.Instance.MainViewModelInstance.RBPushOnOffVisibility = Visibility.Collapsed;

                    ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenControlVisible =
                        ViewModelLocator.Instance.SirenViewModelInstance.GrpInputControlVisible =
                        ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenSweepControlVisible =
                        ViewModelLocator.Instance.SirenViewModelInstance.GrpPlatinumSirenVisible =
                        ViewModelLocator.Instance.SirenViewModelInstance.GrpHornControlVisible = Visibility.Visible;

                    // Momentary is selected for every position; only OFF switches to push on/off
                    // afterwards.
                    ViewModelLocator.Instance.MainViewModelInstance.RadioMomentary = true;

                    // Manual, Wail and Yelp keep the defaults set above. Tone1 hides all mode
                    // options, Tone2 shows the siren function group, OFF allows push on/off only,
                    // and the Traditional positions change nothing further.
                    if (!result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Manual).Description) &&
                        !result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.WAIL).Description) &&
                        !result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.YELP).Description))
                    {
                        // Tone1 also hides the step and CB timer options that the baseline leaves
                        // alone.
                        if (result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Tone1).Description))
                        {
                            ViewModelLocator.Instance.MainViewModelInstance.RBStepVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBPushOnOffVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.RBAdvancedModeVisibility =
                                ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                        }
                        else if (result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Tone2).Description))
                        {
                            // Tone2 only adds the siren function group to the baseline.
                            ViewModelLocator.Instance.SirenViewModelInstance.GrpSirenFuncVisible = Visibility.Visible;
                        }
                        else if (!result.Equals(
                            RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Traditional_1).Description) &&
                            !result.Equals(
                                RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Traditional_2).Description) &&
                            !result.Equals(
                                RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.Traditional_3).Description))
                        {
                            // Text that matches none of the named positions changes nothing beyond
                            // the baseline.
                            if (result.Equals(RENRELIO.Business.CommonHelpers.GetAttributeOfType<DescriptionAttribute>(RotaryDialType.OFF).Description))
                            {
                                // OFF selects push on/off, shows that option and hides all others,
                                // momentary included.
                                ViewModelLocator.Instance.MainViewModelInstance.RadioPushOnOff = true;
                                ViewModelLocator.Instance.MainViewModelInstance.RBPushOnOffVisibility = Visibility.Visible;
                                ViewModelLocator.Instance.MainViewModelInstance.RBStepVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBMomentoryVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.RBAdvancedModeVisibility =
                                    ViewModelLocator.Instance.MainViewModelInstance.CBTimerVisibility = Visibility.Collapsed;
                            }
                        }
                    }
                    // SetRotatoryDailButtonStatus made OFF the edited state of the open input: OFF
                    // is lit and the tabs show its OFF picks.
                    BindOpenInput(PA640ButtonStatus.OFF);
                }
            }
            catch (Exception LException)
            {
                // Any exception is logged and the rest of the method, including BindOpenInput, is
                // skipped.
                Logger.Log(LException);
            }
        }

        /// <summary>
        /// Clears all selections, marks the dial position named by the tag and sets its status to
        /// OFF. The tag must be an int-backed SirenInputs value.
        /// </summary>
        public void SetRotatoryDailButtonStatus(object buttonType)
        {
            // DeselectAllControls resets every status to None first, so only the position marked
            // below ends up OFF.
            DeselectAllControls();

            // Callers pass the clicked Button; its Tag picks the flag and its Content becomes
            // Btn_Selected.
            Button btn = buttonType as Button;
            // A tag with no case leaves every dial flag false, so SetButtonStatus below changes no
            // flag-driven status.
            switch ((int)btn.Tag)
            {
                case (int)SirenInputs.HF:
                    PA640HFSelected = true;
                    break;
                case (int)SirenInputs.YELP:
                    PA640YelpSelected = true;
                    break;
                case (int)SirenInputs.WAIL:
                    PA640WailSelected = true;
                    break;
                case (int)SirenInputs.MANUAL:
                    PA640ManualSelected = true;
                    break;
                case (int)SirenInputs.TWO:
                    PA640RadioSelected = true;
                    break;
                case (int)SirenInputs.TONE1:
                    PA640Tone1Selected = true;
                    break;
                case (int)SirenInputs.TONE2:
                    PA640Tone2Selected = true;
                    break;
                case (int)SirenInputs.OFF:
                    PA640OffSelected = true;
                    break;
            }

            // Cleared first so that an empty Content does not leave the previous control's text in
            // place.
            Btn_Selected = string.Empty;

            if (btn.Content != null && !string.IsNullOrEmpty(Convert.ToString(btn.Content)))
            {
                Btn_Selected = Convert.ToString(btn.Content);
            }
            // OFF goes to the flag just set, and also to a CAN status if the text matched a CAN
            // name.
            SetButtonStatus(PA640ButtonStatus.OFF);
        }

        /// <summary>
        /// Opens a slide-switch position: it stores the current configuration, resets the dial,
        /// marks the chosen step, opens it, shows state-only defaults for steps 1 to 3, opens a
        /// step a second time with its title as header, and finally binds OFF.
        /// </summary>
        public void PA640SlideSwitchFunctions(object clickedItem)
        {
            // Btn_Selected is cleared and not set again here, so SetButtonStatus finds no CAN
            // match on this path.
            Btn_Selected = string.Empty;
            string title = string.Empty;
            var type = 0;
            ViewModelLocator.Instance.MainViewModelInstance.FunctionQty = Session.SIREN_MAX_FUNCTIONS;
            ViewModelLocator.Instance.MainViewModelInstance.FunctPosition = 0;
            // These resets and the configuration store happen before clickedItem is checked, so
            // they run even for a non-Button argument.
            MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig, false);
            // The dial returns to its rest angle whenever a slide-switch position is chosen.
            RotaryAngle = -125;
            var btn = clickedItem as Button;

            if (btn != null)
            {
                // Clearing all flags also sets PA640SSOff true; the step cases below set their own
                // flag.
                DeselectAllControls();
                switch ((int)btn.Tag)
                {
                    // Slide tags use the Tone1, Tone2, Tone3 and Off members, which are separate
                    // from the dial's TONE1 and TONE2 members.
                    case (int)SirenInputs.Tone1:
                        title = "SS1";
                        type = (int)SirenInputs.Tone1;
                        PA640SS1 = true;
                        break;
                    case (int)SirenInputs.Tone2:
                        title = "SS2";
                        type = (int)SirenInputs.Tone2;
                        PA640SS2 = true;
                        break;
                    case (int)SirenInputs.Tone3:
                        title = "SS3";
                        type = (int)SirenInputs.Tone3;
                        PA640SS3 = true;
                        break;
                    // OFF is opened as type Off_1, not Off, and is the only position that skips
                    // the ON/OFF re-binding below.
                    case (int)SirenInputs.Off:
                        title = "OFF";
                        type = (int)SirenInputs.Off_1;
                        PA640SSOff = true;
                        ClosePropertiesExpander();
                        break;
                }

                // For an unmatched tag, title stays empty and type stays 0, so the slider opens
                // untitled and the colour/state block is skipped.
                ViewModelLocator.Instance.MainViewModelInstance.OpenSlider((int)btn.Tag, title, type);
                CloseFSVehicleExpander();
                // OpenPropertiesExpander also runs for OFF, straight after ClosePropertiesExpander
                // in that case.
                OpenPropertiesExpander();

                // Slide-switch steps support state but not colour, matching the 9 to 11 branch of
                // DefaultColorStateBinding.
                if (type >= (int)SirenInputs.Tone1 && type <= (int)SirenInputs.Tone3)
                {
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible = true;
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible = false;
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsButtonStateVisible = true;

                    if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.IsColorStateVisible)
                    {
                        /*1. For All Buttons Get Default Configuration for Color And State from Database*/
                        var temp = GetColorStateSettings();

                        /*2. For All Buttons Store Default Color and State Values (Used For Transmitting TO Controller)*/
                        SetColorStateGlobalSettings(temp, PA640ButtonStatus.None);
                    }

                    /*3. For Selected Button Bind Default Values on Screen*/
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.SetDefaultColorStateValues();
                }

                if (title != "OFF")
                {
                    // A step choice clears the OFF flag that DeselectAllControls left true.
                    PA640SSOff = false;
                    ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeHeader = title;

                    // Selecting a non-OFF step stores the configuration and opens the slider a
                    // second time, now with the step title as the tree header.
                    MainViewModel.Instance.AddConfiguration(MainViewModel.Instance.ButtonConfig, false);
                    MainViewModel.Instance.OpenSlider((int)btn.Tag, title, type);
                    // BtnStatusOff is set here directly, and BindOpenInput below sets it again
                    // through ButtonStatusConfiguration.
                    BtnStatusOff = PA640ButtonStatus.OFF;
                    SetButtonStatus(PA640ButtonStatus.OFF);
                    MainViewModel.Instance.LoadButtonControlITemsTree();
                }
                // For OFF, SetButtonStatus inside BindOpenInput finds no flag in its chain and
                // Btn_Selected is empty, so only Session.ButtonStatus and the ON/OFF toggles
                // change.
                BindOpenInput(PA640ButtonStatus.OFF);
            }
        }

        /// <summary>
        /// For selecting Hand moment in pull down switch
        /// </summary>
        private void ConfigSlideSwitch()
        {
            // Every handle is first made visible with the plain image, and then the step count
            // hides the handles beyond it and marks one handle as On.
            PA640SS1Visibility =
            PA640SS2Visibility =
            PA640SS3Visibility =
            PA640SS4Visibility =
            PA640SS5Visibility =
            PA640SS6Visibility =
            PA640SS7Visibility =
            PA640SS8Visibility = Visibility.Visible;

            // The mode options are collapsed on every redraw, even when only the step count
            // changed; the OFF handle's visibility is not part of the redraw.
            ViewModelLocator.Instance.MainViewModelInstance.RBExclusiveVisibility =
            ViewModelLocator.Instance.MainViewModelInstance.RBSecurityTimerVisibility =
            ViewModelLocator.Instance.MainViewModelInstance.RBTimerVisibility =
            ViewModelLocator.Instance.MainViewModelInstance.RBIgnitionTimerVisibility =
            ViewModelLocator.Instance.MainViewModelInstance.RBPushOnOffVisibility = Visibility.Collapsed;

            PA640SS1Img = PA640SS2Img = PA640SS3Img =
                PA640SS4Img = PA640SS5Img = PA640SS6Img =
                    PA640SS7Img = PA640SS8Img = Constants.SLIDESWITCH_SELECTED_IMG;

            switch (PA640SlideSwitchStep)
            {
                // Counts 1 and 2 give the same layout, only SS1 with SS1 marked On. From 3
                // onwards, a count of N shows SS1 to SS(N-1) and marks SS(N-1). A count of 9 shows
                // all eight. Any other value leaves all eight visible with none marked.
                case 1:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility =
                    PA640SS5Visibility =
                    PA640SS4Visibility =
                    PA640SS3Visibility =
                    PA640SS2Visibility = Visibility.Collapsed;
                    PA640SS1Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 2:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility =
                    PA640SS5Visibility =
                    PA640SS4Visibility =
                    PA640SS3Visibility =
                    PA640SS2Visibility = Visibility.Collapsed;
                    PA640SS1Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 3:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility =
                    PA640SS5Visibility =
                    PA640SS4Visibility =
                    PA640SS3Visibility = Visibility.Collapsed;
                    PA640SS2Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 4:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility =
                    PA640SS5Visibility =
                    PA640SS4Visibility = Visibility.Collapsed;
                    PA640SS3Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 5:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility =
                    PA640SS5Visibility = Visibility.Collapsed;
                    PA640SS4Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 6:
                    PA640SS8Visibility =
                    PA640SS7Visibility =
                    PA640SS6Visibility = Visibility.Collapsed;
                    PA640SS5Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 7:
                    PA640SS8Visibility =
                    PA640SS7Visibility = Visibility.Collapsed;
                    PA640SS6Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 8:
                    PA640SS8Visibility = Visibility.Collapsed;
                    PA640SS7Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
                case 9:
                    PA640SS8Img = Constants.SLIDESWITCH_SELECTED_ON_IMG;
                    break;
            }
        }

        /// <summary>
        /// The flags are tested in a fixed priority order and only the first selected flag receives
        /// the status. Callers clear the flags through DeselectAllControls before setting one, so
        /// normally only one flag is true.
        /// </summary>
        public void SetButtonStatus(PA640ButtonStatus status)
        {
            // Example: with Btn_3_Selected and PA640SS1 both true, only PA640Button3Status
            // changes, because the chain stops at the first match.
            if (Btn_1_Selected) PA640Button1Status = status;
            else if (Btn_2_Selected) PA640Button2Status = status;
            else if (Btn_3_Selected) PA640Button3Status = status;
            else if (Btn_4_Selected) PA640Button4Status = status;
            else if (Btn_5_Selected) PA640Button5Status = status;
            else if (Btn_6_Selected) PA640Button6Status = status;
            else if (Btn_7_Selected) PA640Button7Status = status;
            else if (Btn_8_Selected) PA640Button8Status = status;
            else if (Btn_9_Selected) PA640Button9Status = status;
            else if (Btn_10_Selected) PA640Button10Status = status;

            else if (PA640HFSelected) PA640HFRotatoryStatus = status;
            else if (PA640YelpSelected) PA640YELPRotatoryStatus = status;
            else if (PA640WailSelected) PA640WAILRotatoryStatus = status;
            else if (PA640ManualSelected) PA640MANUALRotatoryStatus = status;
            else if (PA640RadioSelected) PA640RadioRotatoryStatus = status;
            else if (PA640Tone1Selected) PA640Tone_1RotatoryStatus = status;
            else if (PA640Tone2Selected) PA640Tone_2RotatoryStatus = status;
            else if (PA640Tone3Selected) PA640Tone_3RotatoryStatus = status;
            else if (PA640OffSelected) PA640OFFRotatoryStatus = status;

            else if (PA640SS1) PA640SliderSwitch1Status = status;
            else if (PA640SS2) PA640SliderSwitch2Status = status;
            else if (PA640SS3) PA640SliderSwitch3Status = status;

            else if (PA640HornRing) PA640HornRingStatus = status;
            else if (PA640PTTDetect) PA640PTTDetectStatus = status;
            else if (PA640ParkDetect) PA640ParkDetectStatus = status;
            else if (PA640Input1Detect) PA640Input1Status = status;
            else if (PA640Input2Detect) PA640Input2Status = status;
            else if (PA640Input3Detect) PA640Input3Status = status;
            else if (PA640Input4Detect) PA640Input4Status = status;
            else if (PA640BatteryVDetect) PA640BatteryVoltageStatus = status;
            else if (PA640IgnitionDetect) PA640IgnitionDetectStatus = status;
            // CAN inputs have no selection flag and are matched by the displayed button text
            // instead. This runs independently of the chain above, so a CAN status can be set
            // alongside it.
            if (Btn_Selected != null && !string.IsNullOrEmpty(Btn_Selected))
            {
                // Matching is by exact, case-sensitive text, so CAN1 matches while a label with
                // extra spaces or different case does not.
                switch (Btn_Selected)
                {
                    case @"CAN1":
                        PA640Can1Status = status;
                        break;
                    case @"CAN2":
                        PA640Can2Status = status;
                        break;
                    case @"CAN3":
                        PA640Can3Status = status;
                        break;
                    case @"CAN4":
                        PA640Can4Status = status;
                        break;
                    case @"CAN5":
                        PA640Can5Status = status;
                        break;
                    case @"CAN6":
                        PA640Can6Status = status;
                        break;
                    case @"CAN7":
                        PA640Can7Status = status;
                        break;
                    case @"CAN8":
                        PA640Can8Status = status;
                        break;
                    case @"CAN9":
                        PA640Can9Status = status;
                        break;
                    case @"CAN10":
                        PA640Can10Status = status;
                        break;
                    case @"CAN11":
                        PA640Can11Status = status;
                        break;
                    case @"CAN12":
                        PA640Can12Status = status;
                        break;
                    case @"CAN13":
                        PA640Can13Status = status;
                        break;
                    case @"CAN14":
                        PA640Can14Status = status;
                        break;
                    case @"CAN15":
                        PA640Can15Status = status;
                        break;
                    case @"CAN16":
                        PA640Can16Status = status;
                        break;

                }
            }
            // The last status applied is always mirrored into the session, even when no control
            // matched.
            Session.ButtonStatus = status;
        }

        /// <summary>
        /// Clears every selection flag and resets every per-control status to None. Callers run
        /// this before marking the newly chosen control, otherwise SetButtonStatus could hit an old
        /// flag first.
        /// </summary>
        public void DeselectAllControls()
        {
            // Every flag is written even when already false, and each write raises a change
            // notification.
            Btn_9_Selected = Btn_10_Selected =
            Btn_8_Selected = Btn_7_Selected =
            Btn_6_Selected = Btn_5_Selected =
            Btn_4_Selected = Btn_3_Selected =
            Btn_2_Selected = Btn_1_Selected = false;

            PA640OffSelected = PA640Tone3Selected =
            PA640Tone2Selected = PA640Tone1Selected =
            PA640RadioSelected = PA640ManualSelected =
            PA640WailSelected = PA640YelpSelected = PA640HFSelected = false;

            PA640SS3 = PA640SS2 = PA640SS1 = false;

            // After the line above, both assignments copy false, which leaves PA640SSOff true
            // below. The slide switch therefore always shows OFF when nothing is selected.
            PA640SS2 = PA640SS3;
            PA640SS1 = PA640SS2;
            // because for OFF we need at least one value to be true.
            PA640SSOff = (!PA640SS1);

            PA640HornRing = false;
            PA640Input4Detect =
            PA640Input3Detect =
            PA640Input2Detect =
            PA640Input1Detect =
            PA640BatteryVDetect =
            PA640IgnitionDetect =
            PA640PTTDetect =
            PA640ParkDetect = false;


                // Statuses are reset in the same pass; PA640SSOFFStatus is not among them.
                PA640Button9Status =
                PA640Button10Status =
                PA640Button8Status =
                PA640Button7Status =
                PA640Button6Status =
                PA640Button5Status =
                PA640Button4Status =
                PA640Button3Status =
                PA640Button2Status =
                PA640Button1Status = PA640ButtonStatus.None;

                PA640OFFRotatoryStatus =
                PA640Tone_3RotatoryStatus =
                PA640Tone_2RotatoryStatus =
                PA640Tone_1RotatoryStatus =
                PA640RadioRotatoryStatus =
                PA640MANUALRotatoryStatus =
                PA640WAILRotatoryStatus =
                PA640YELPRotatoryStatus =
                PA640HFRotatoryStatus = PA640ButtonStatus.None;

                PA640SliderSwitch3Status =
                PA640SliderSwitch2Status =
                PA640SliderSwitch1Status = PA640ButtonStatus.None;

                PA640BatteryVoltageStatus =
                PA640Input4Status =
                PA640Input3Status =
                PA640Input2Status =
                PA640Input1Status =
                PA640HornRingStatus =
                PA640ParkDetectStatus =
                PA640PTTDetectStatus =
                PA640IgnitionDetectStatus = PA640ButtonStatus.None;

                PA640Can15Status =
                PA640Can16Status =
                PA640Can14Status =
                PA640Can13Status =
                PA640Can12Status =
                PA640Can11Status =
                PA640Can10Status =
                PA640Can9Status =
                PA640Can8Status =
                PA640Can7Status =
                PA640Can6Status =
                PA640Can5Status =
                PA640Can4Status =
                PA640Can3Status =
                PA640Can2Status =
                PA640Can1Status = PA640ButtonStatus.None;
            // Deselecting also returns the modules tab strip to its first tab.
            ViewModelLocator.Instance.ModulesTabViewModelInstance.SelectedTabIndex = 0;
        }

        /// <summary>
        /// for disabling CAN port initially
        /// </summary>
        public void DisableCANPort()
        {
            // All sixteen flags are set false in one chained assignment; CANButtonsVisibility then
            // turns individual ones on or off.
            PA640Can15Enable =
            PA640Can16Enable =
            PA640Can14Enable =
            PA640Can13Enable =
            PA640Can12Enable =
            PA640Can11Enable =
            PA640Can10Enable =
            PA640Can9Enable =
            PA640Can8Enable =
            PA640Can7Enable =
            PA640Can6Enable =
            PA640Can5Enable =
            PA640Can4Enable =
            PA640Can3Enable =
            PA640Can2Enable =
            PA640Can1Enable = false;
        }

        /// <summary>
        /// method for setting enable and disable in CAN port button visibilities.
        /// </summary>
        /// <param name="Inputs"></param>
        /// <param name="IsEnabled"></param>
        public void CANButtonsVisibility(SirenInputs Inputs, bool IsEnabled)
        {
            // Writes through the locator rather than this, so it changes whatever instance the
            // locator holds; inputs other than CAN_1 to CAN_16 change nothing.
            switch (Inputs)
            {
                case SirenInputs.CAN_1:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can1Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_2:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can2Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_3:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can3Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_4:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can4Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_5:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can5Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_6:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can6Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_7:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can7Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_8:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can8Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_9:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can9Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_10:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can10Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_11:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can11Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_12:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can12Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_13:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can13Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_14:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can14Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_15:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can15Enable = IsEnabled;
                    break;
                case SirenInputs.CAN_16:
                    ViewModelLocator.Instance.PA640ViewModelInstance.PA640Can16Enable = IsEnabled;
                    break;
            }
        }

        /// <summary>
        /// Builds one data byte from the state's DAT followed by either the colour's DAT or six
        /// zero bytes when InputColorId is 0. GetColorStateSettings splits the byte back using the
        /// same 2 + 6 layout.
        /// </summary>
        public byte DATValueFromColorState(int InputStateId, int InputColorId = 0)
        {
            // Entries are gathered in a list because a missing state or colour leaves the array
            // shorter than eight entries.
            var temparrray = new List<byte>();
            var state = StaticDataProvider.ButtonStateList().FirstOrDefault(i => i.Id == InputStateId);
            // If the state id is unknown, nothing is added for the state, which shortens the array
            // that is passed to the converter.
            if (state != null)
            {
                // The state's DAT entries come first, so they occupy the two leading positions
                // that GetColorStateSettings reads as state.
                temparrray.AddRange(state.DAT);
            }

            // A colour id of 0 means no colour, so six zero bytes keep the state in the same two
            // leading positions as a coloured entry.
            if (InputColorId == 0)
            {
                var arry = new byte[6];
                temparrray.AddRange(arry);
            }
            else
            {
                // An unknown non-zero colour id adds nothing, so the array then holds only the
                // state entries.
                var color = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == InputColorId);
                if (color != null)
                {
                    temparrray.AddRange(color.DAT);
                }
            }

            // CommonHelpers.ConvertByteArraytoByte packs the entries into the single byte stored
            // as FunctData.
            return CommonHelpers.ConvertByteArraytoByte(temparrray.ToArray());
        }

        //*** Get Default Configuration for Color And State from Database ***//
        public List<Tuple<DefaultButtonColor, DefaultButtonState>> GetColorStateSettings()
        {
            // eagleEyeVm here is the PropertiesConfiguration of the open input; its
            // IsButtonColorVisible decides both the row title and whether colour is decoded.
            var eagleEyeVm = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration;
            // Global settings are read on every call.
            var items = LazyInstance<Business.Tasks.GlobalSettingsTask>.Instance.GetGlobalSettings();

            // These are fallbacks used when neither the global settings nor any stored step supply
            // a value. Values from the database override them, and stored step data overrides
            // both.
            string onColor = "blue", offColor = "red", on = "on", off = "off";
            // Only the ON_COLOR, OFF_COLOR, ON_STATE and OFF_STATE keys are used, compared with
            // the enum names as text; other keys are ignored and a repeated key keeps its last
            // value.
            foreach (var item in items)
            {
                if (item.Key == Convert.ToString(GlobalSettingType.ON_COLOR))
                {
                    // Values are lowercased so the later lookups in GetSelectedColorItem and
                    // GetSelectedStateItem compare the same case as the call sites, which
                    // lowercase again.
                    onColor = item.Description.ToLower();
                }
                else if (item.Key == Convert.ToString(GlobalSettingType.OFF_COLOR))
                {
                    offColor = item.Description.ToLower();
                }
                else if (item.Key == Convert.ToString(GlobalSettingType.ON_STATE))
                {
                    on = item.Description.ToLower();
                }
                else if (item.Key == Convert.ToString(GlobalSettingType.OFF_STATE))
                {
                    off = item.Description.ToLower();
                }
            }

            var GlobalSettings = new GlobalSettingsViewModel();
            // The colour and state lists serve both for decoding stored rows and for building the
            // default lists further down.
            var inputColorList = StaticDataProvider.InputColorList();
            var inputStateList = StaticDataProvider.ButtonStateList();

            //***Stores the value in Global Variable to transmit to controller***//
            var tempData = new List<Tuple<DefaultButtonColor, DefaultButtonState>>(); // global settings collection

            // Works on a copy of FunctionStepList, so filtering does not change the open input's
            // rows.
            var stepsList = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.ToList();
            var ojbParentTitle = "Color and State";
            // The parent title picks which stored rows are read back. It must match the titles
            // SetColorStateProperty writes: "Color and State" when colour is visible, "Button
            // State" otherwise.
            if (!eagleEyeVm.IsButtonColorVisible)
            {
                ojbParentTitle = "Button State";
            }
            // Rows with a null parent title never match, so empty rows are skipped.
            stepsList = stepsList.Where(x => x.ParentTitle == ojbParentTitle).ToList();

            if (stepsList != null && stepsList.Count > 0)
            {
                // Later matching rows overwrite earlier ones, so the last ON row and the last OFF
                // row in list order decide the result.
                foreach (var originalItem in stepsList)
                {
                    // FunctData is turned into a binary string with no leading zeros, so the
                    // padding below always widens it to exactly eight characters before positions
                    // 0 to 7 are read. For example, 69 becomes "1000101" and then "01000101",
                    // which gives state bits {0,1} and colour bits {0,0,0,1,0,1}.
                    var tempArray = Convert.ToString(originalItem.FunctData, 2);

                    // A zero value gives "0", which is padded to "00000000" and yields all-zero
                    // state and colour arrays. A string already eight characters long is left as
                    // it is.
                    if (!String.IsNullOrEmpty(tempArray) && tempArray.Length > 0)
                    {
                        if (tempArray.Length == 1)
                        {
                            tempArray = "0000000" + tempArray;
                        }

                        if (tempArray.Length == 2)
                        {
                            tempArray = "000000" + tempArray;
                        }

                        if (tempArray.Length == 3)
                        {
                            tempArray = "00000" + tempArray;
                        }

                        if (tempArray.Length == 4)
                        {
                            tempArray = "0000" + tempArray;
                        }

                        if (tempArray.Length == 5)
                        {
                            tempArray = "000" + tempArray;
                        }

                        if (tempArray.Length == 6)
                        {
                            tempArray = "00" + tempArray;
                        }

                        if (tempArray.Length == 7)
                        {
                            tempArray = "0" + tempArray;
                        }

                        // The two leading characters are the state part, in the same order
                        // DATValueFromColorState writes a state's DAT. A state only matches if its
                        // DAT is exactly these two bytes.
                        var stateArray = new byte[2];

                        if (Convert.ToString(tempArray[0]) == "1")
                        {
                            stateArray[0] = 1;
                        }

                        if (Convert.ToString(tempArray[1]) == "1")
                        {
                            stateArray[1] = 1;
                        }

                        // The remaining six characters are the colour part, matching the six bytes
                        // DATValueFromColorState appends, either a colour's DAT or six zeros.
                        var colorArray = new byte[6];
                        if (Convert.ToString(tempArray[2]) == "1")
                        {
                            colorArray[0] = 1;
                        }

                        if (Convert.ToString(tempArray[3]) == "1")
                        {
                            colorArray[1] = 1;
                        }

                        if (Convert.ToString(tempArray[4]) == "1")
                        {
                            colorArray[2] = 1;
                        }

                        if (Convert.ToString(tempArray[5]) == "1")
                        {
                            colorArray[3] = 1;
                        }

                        if (Convert.ToString(tempArray[6]) == "1")
                        {
                            colorArray[4] = 1;
                        }

                        if (Convert.ToString(tempArray[7]) == "1")
                        {
                            colorArray[5] = 1;
                        }

                        // OFF rows may be stored as "OFF" (non-All_Driver layout) or "STEP OFF"
                        // (All_Driver layout), and both feed the same off values.
                        if (originalItem.Step == "OFF" || originalItem.Step == "STEP OFF")
                        {
                            // The first state whose DAT equals stateArray entry by entry wins;
                            // without a match, off keeps its global or fallback value.
                            foreach (var state in inputStateList)
                            {
                                if (CommonHelpers.ByteArrayCompare(state.DAT, stateArray))
                                {
                                    off = state.Title;
                                    break;
                                }
                            }

                            // Colour is only decoded when the colour picker is shown. With
                            // state-only rows the six colour bits are zeros and must not overwrite
                            // the configured colour.
                            if (eagleEyeVm.IsButtonColorVisible)
                            {
                                foreach (var color in inputColorList)
                                {
                                    if (CommonHelpers.ByteArrayCompare(color.DAT, colorArray))
                                    {
                                        offColor = color.ColorText;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (originalItem.Step == "ON" || originalItem.Step == "STEP 1")
                        {
                            // ON rows are ON in the non-All_Driver layout and STEP 1 in
                            // All_Driver; other step rows, such as STEP 2, are not read here.
                            foreach (var state in inputStateList)
                            {
                                if (CommonHelpers.ByteArrayCompare(state.DAT, stateArray))
                                {
                                    on = state.Title;
                                    break;
                                }
                            }

                            if (eagleEyeVm.IsButtonColorVisible)
                            {
                                foreach (var color in inputColorList)
                                {
                                    if (CommonHelpers.ByteArrayCompare(color.DAT, colorArray))
                                    {
                                        onColor = color.ColorText;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /* Retrieve Items from Global Settings Dropdown */
            var localinputColorList = StaticDataProvider.DefaultColorList(inputColorList, "ON Color");
            var localinputStateList = StaticDataProvider.DefaultStateList(inputStateList, "OFF State");

            // Values decoded from stored rows came straight from ColorText and Title, so this is
            // the only lowercasing they get before the lookup.
            var onDefaultButtonColor = StaticDataProvider.GetSelectedColorItem(localinputColorList, onColor.ToLower());
            var onDefaultButtonState = StaticDataProvider.GetSelectedStateItem(localinputStateList, on.ToLower());

            var offDefaultButtonColor = StaticDataProvider.GetSelectedColorItem(localinputColorList, offColor.ToLower());
            var offDefaultButtonState = StaticDataProvider.GetSelectedStateItem(localinputStateList, off.ToLower());

            // The order matters to callers: index 0 is the ON pair and index 1 is the OFF pair,
            // and SetColorStateGlobalSettings relies on that position.
            tempData.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(onDefaultButtonColor, onDefaultButtonState));
            tempData.Add(new Tuple<DefaultButtonColor, DefaultButtonState>(offDefaultButtonColor, offDefaultButtonState));

            return tempData;
        }

        //*** Stores the value in LHS Tree View Collection  required to transmit to controller ***//
        public void SetColorStateProperty(DefaultButtonColor ButtonColor,
                                          DefaultButtonState ButtonState,
                                          PA640ButtonStatus btnStatus,
                                          int Step = -1)
        {
            // The name eagleEyeVm here refers to this view model instance as resolved through the
            // locator.
            var mainVm = ViewModelLocator.Instance.MainViewModelInstance;
            var eagleEyeVm = ViewModelLocator.Instance.PA640ViewModelInstance;

            // Nothing is written unless the colour/state panel is visible for the current input.
            // DefaultColorStateBinding and the slide-switch path set that flag first.
            if (mainVm.ButtonConfig.PropertiesConfiguration.IsColorStateVisible)
            {
                // steps is the live FunctionStepList, so rows replaced below change the open
                // input's stored configuration directly.
                var steps = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList;

                if (steps != null && steps.Count > 0)
                {
                    var dataOne = (byte)0;
                    string mySelectedParentTitle = "", mySelectedTitle = "";
                    // The colour flag chooses both the packed value and the parent title, matching
                    // the titles GetColorStateSettings filters on.
                    if (mainVm.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible)
                    {
                        // ButtonState.InputState and ButtonColor.InputColor must be set, as their
                        // Ids and text are read directly.
                        dataOne = DATValueFromColorState(ButtonState.InputState.Id, ButtonColor.InputColor.Id);
                        // Example: a state titled On with fore colour Red gives the title On State
                        // and Red Color.
                        mySelectedTitle = ButtonState.InputState.Title + " State and " + ButtonColor.InputColor.ForeColor + " Color";
                        mySelectedParentTitle = "Color and State";
                    }
                    else
                    {
                        // A colour id of 0 makes DATValueFromColorState append six zeros after the
                        // state.
                        dataOne = DATValueFromColorState(ButtonState.InputState.Id, 0);
                        mySelectedTitle = ButtonState.InputState.Title + " State";
                        mySelectedParentTitle = "Button State";
                    }

                    // ButtonConfig.Id must have a value here; .Value is read without a check and
                    // is used to look up the PID stored on each row.
                    int buttonId = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.Id.Value;

                    CommonModel obj = new CommonModel();

                    //*** Input is not Button -> Push button - need to change ui accordingly //
                    if (mainVm.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.All_Driver)
                    {
                        // This only gates the write. At least one existing row must already carry
                        // this ON/OFF status, or nothing is stored.
                        var getList = steps.Where(x => x.ButtonState == btnStatus)
                            .ToList();

                        // first and second bound the scan window at the start and the end of the
                        // list.
                        int first = 0, second = 0;
                        // The row label is ON unless the status is OFF; a None status also gets ON
                        // but is never written.
                        var Step1 = "ON";

                        if (btnStatus == PA640ButtonStatus.OFF)
                        {
                            Step1 = "OFF";
                        }

                        string inputColor = string.Empty;

                        if (mainVm.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible)
                        {
                            // The colour id must exist in InputColorList, because ColorText is
                            // read from the FirstOrDefault result without a check.
                            inputColor = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == ButtonColor.InputColor.Id).ColorText;
                        }

                        // The new row carries the ON/OFF label, the packed byte, the status, both
                        // titles, the head's MID constant and the PID looked up from
                        // ButtonConfig.Id.
                        obj = new CommonModel
                        {
                            Step = Step1,
                            FunctData = dataOne,
                            ButtonState = btnStatus,
                            ParentTitle = mySelectedParentTitle,
                            Title = mySelectedTitle,
                            FunctMID = MIDControlHead,
                            FunctPID = StaticDataProvider.StaticButtonPID(buttonId)
                        };

                        // Exactly one of first and second becomes non-zero. A status of None
                        // leaves both at 0, and the save condition below then skips the write.
                        if (btnStatus == PA640ButtonStatus.ON)
                        {
                            // Example: with 20 rows and a constant of 10, ON scans rows 0 to 9
                            // because second trims the last 10, and OFF scans rows 10 to 19
                            // because first skips the first 10.
                            second = Session.SIREN_MAX_ON_OFF_FUNCTIONS;
                            if (!(string.IsNullOrEmpty(inputColor)))
                            {
                                // The chosen colour is also pushed to the app-wide ON/OFF button
                                // brush so the on-screen control previews it. ColorText must be a
                                // name or code that WPF's ColorConverter accepts.
                                mainVm.OnButtonColorSetResource((Color)ColorConverter.ConvertFromString(inputColor));
                            }
                        }
                        else if (btnStatus == PA640ButtonStatus.OFF)
                        {
                            // The OFF colour goes to the OFF button brush, mirroring the ON
                            // branch.
                            first = Session.SIREN_MAX_ON_OFF_FUNCTIONS;
                            if (!(string.IsNullOrEmpty(inputColor)))
                            {
                                mainVm.OFFButtonColorSetResource((Color)ColorConverter.ConvertFromString(inputColor));
                            }
                        }

                        //*** Save into the Collection ***//
                        if (obj != null &&
                            !string.IsNullOrEmpty(obj.Title) && getList.Count > 0 && (first > 0 || second > 0))
                        {
                            int counter = 0;
                            // Within the window, the first row that is empty or already holds this
                            // parent title is replaced by the new row. The loop then stops, so
                            // each call replaces at most one row.
                            for (var z = first; z < (steps.Count - second); z++)
                            {
                                if (counter <= 1)
                                {
                                    var step = steps[z];

                                    if (string.IsNullOrEmpty(step.ParentTitle) || (step.ParentTitle != null && step.ParentTitle == ""))
                                    {
                                        // The whole CommonModel is replaced rather than edited, so
                                        // any other fields on the old row are lost.
                                        step = obj;
                                        // Writing back into steps[z] is what replaces the list
                                        // entry; assigning to the local step alone would not
                                        // change the list.
                                        steps[z] = step;
                                        counter++;
                                    }
                                    else if (step.ParentTitle == obj.ParentTitle)
                                    {
                                        step = obj;
                                        steps[z] = step;
                                        counter++;
                                    }
                                }

                                if (counter == 1)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else // if type is push button
                    {
                        // For All_Driver inputs, rows are addressed by step Id. The OFF state is
                        // redirected to the last step (NumberOfSteps) and labelled "STEP OFF", and
                        // ON keeps the step passed in.
                        int stepId = Step;
                        // For ON the label is STEP followed by the number passed in; callers in
                        // this class always pass one for this branch.
                        var step1 = "STEP " + Convert.ToString(stepId);
                        var inputColor = string.Empty;

                        if (mainVm.ButtonConfig.PropertiesConfiguration.IsButtonColorVisible)
                        {
                            inputColor = StaticDataProvider.InputColorList().FirstOrDefault(i => i.Id == ButtonColor.InputColor.Id).ColorText;
                        }

                        if (btnStatus == PA640ButtonStatus.OFF) /*For OFF state*/
                        {
                            // Without a positive NumberOfSteps, OFF keeps the step passed in and
                            // its STEP label.
                            if (mainVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                            {
                                if (mainVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                {
                                    stepId = mainVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value;
                                    step1 = "STEP OFF";
                                }
                            }

                            if (!(string.IsNullOrEmpty(inputColor)))
                            {
                                mainVm.OFFButtonColorSetResource((Color)ColorConverter.ConvertFromString(inputColor));
                            }
                        }
                        else if (btnStatus == PA640ButtonStatus.ON) /*For ON state*/
                        {
                            if (!(string.IsNullOrEmpty(inputColor)))
                            {
                                mainVm.OnButtonColorSetResource((Color)ColorConverter.ConvertFromString(inputColor));
                            }
                        }

                        var eagleEyeBtnConfig = ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig;
                        // Only the first row with this Id that is empty or already holds this
                        // parent title is overwritten, after which the method returns. Rows under
                        // other parents with the same Id are left alone.
                        var getList = eagleEyeBtnConfig.FunctionStepList.Where(x => x.Id == stepId).ToList();
                        foreach (var item in getList)
                        {
                            // An empty row also receives its parent title here. A matching row
                            // already has it, which is why the second branch does not set it.
                            if (string.IsNullOrEmpty(item.ParentTitle))
                            {
                                // Rows filled here are marked as ButtomControl rows, a tab type
                                // StepChange leaves out of its tree building.
                                item.Id = stepId;
                                item.Step = step1;
                                item.TabType = TabTypes.ButtomControl;
                                item.FunctMID = MIDControlHead;
                                item.FunctPID = StaticDataProvider.StaticButtonPID(buttonId);
                                item.FunctData = dataOne;
                                item.Title = mySelectedTitle;
                                item.CommonMainFunctionId = -1;
                                item.ParentTitle = mySelectedParentTitle;
                                item.ParentId = -1;
                                return;
                            }
                            else if (!string.IsNullOrEmpty(item.ParentTitle) && item.ParentTitle == mySelectedParentTitle)
                            {
                                item.Id = stepId;
                                item.Step = step1;
                                item.TabType = TabTypes.ButtomControl;
                                item.FunctMID = MIDControlHead;
                                item.FunctPID = StaticDataProvider.StaticButtonPID(buttonId);
                                item.FunctData = dataOne;
                                item.CommonMainFunctionId = -1;
                                item.Title = mySelectedTitle;
                                item.ParentId = -1;
                                return;
                            }
                        }
                    }
                }
            }
        }

        // All-Driver (modern type) have two buttons (left & right); (blue - toggling off & red - toggling on)
        public void SetColorStateGlobalSettings(List<Tuple<DefaultButtonColor, DefaultButtonState>> temp, PA640ButtonStatus btnStatus)
        {
            // eagleEyeVm here is the main view model, whose ButtonConfig is the open input.
            var eagleEyeVm = ViewModelLocator.Instance.MainViewModelInstance; // button selected

            if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.Type != SirenPropertyType_t.All_Driver)
            {
                // The loop assumes the list order from GetColorStateSettings: the first entry is
                // ON and every later entry is OFF.
                for (int i = 0; i < temp.Count; i++)
                {
                    if (i == 0)
                    {
                        SetColorStateProperty(temp[i].Item1, temp[i].Item2, PA640ButtonStatus.ON, -1);
                    }
                    else
                    {
                        SetColorStateProperty(temp[i].Item1, temp[i].Item2, PA640ButtonStatus.OFF, -1);
                    }
                }
            }
            else // All-Driver push button (modern)
            {
                // Example: with PropertyStep.ID = 4 and NumberOfSteps = 4, ON is written to steps
                // 1, 2 and 3, and OFF to step 4. If NumberOfSteps is null or 0, every step gets ON
                // and no OFF is written.
                for (int i = 0; i < temp.Count; i++) // 2 (for blue & red toggle colors)
                {
                    // Example with NumberOfSteps 3 and PropertyStep.ID 3: the first entry writes
                    // ON to steps 1 and 2 and skips 3; the second entry writes OFF to step 3 only.
                    if (i == 0)
                    {
                        // PropertyStep must be set; its ID is the highest step number visited.
                        for (int a = 1; a <= eagleEyeVm.ButtonConfig.PropertiesConfiguration.PropertyStep.ID; a++)
                        {
                            if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                            {
                                if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                {
                                     if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value == a)
                                     {
                                        // The last step is left for the OFF pass.
                                        continue;
                                     }
                                }
                            }

                            SetColorStateProperty(temp[i].Item1, temp[i].Item2, PA640ButtonStatus.ON, a);
                        }
                    }
                    else
                    {
                        for (int a = 1; a <= eagleEyeVm.ButtonConfig.PropertiesConfiguration.PropertyStep.ID; a++)
                        {
                            if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.HasValue)
                            {
                                if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value > 0)
                                {
                                    if (eagleEyeVm.ButtonConfig.PropertiesConfiguration.NumberOfSteps.Value == a)
                                    {
                                        // Only the step equal to NumberOfSteps gets OFF, and
                                        // SetColorStateProperty labels it STEP OFF.
                                        SetColorStateProperty(temp[i].Item1, temp[i].Item2, PA640ButtonStatus.OFF, a);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dims the main window to 0.2 while the popup is open. PopupSubmitCommandExecute restores
        /// it to 1.0.
        /// </summary>
        private void ShowButtonConfigPopup(int index, string title)
        {
            // Records the title and the list slot that the next accepted submit writes.
            BtnConfigTitle = title;
            PA640CurrentBtnIndex = index;
            ViewModelLocator.Instance.MainViewModelInstance.Opacity = 0.2;
            IsBtnConfigPopupOpen = true;
        }

        /// <summary>
        /// Rejects an empty priority or one already used by another button. Re-entering the same
        /// button's own priority is accepted.
        /// </summary>
        private void PopupSubmitCommandExecute()
        {
            // CommonHelpers.IsEmpty decides what counts as empty; this check runs before any
            // number conversion.
            if (CommonHelpers.IsEmpty(BtnPriority))
            {
                PriorityMsg = "Please enter priority.";
                IsDuplicatePriority = true;
                return;
            }

            // Example with the starting list 1 to 10: editing slot 0 with 1 is accepted since
            // IndexOf(1) is 0; entering 2 is rejected since IndexOf(2) is 1; entering 11 is
            // accepted and slot 0 becomes 11.
            if (PA640ButtonList.Contains(Convert.ToInt32(BtnPriority)) && PA640ButtonList.IndexOf(Convert.ToInt32(BtnPriority)) != PA640CurrentBtnIndex)
            {
                PriorityMsg = "Priority already exists.";
                IsDuplicatePriority = true;
                return;
            }

            // On success the priority replaces the slot, the popup closes, the overlay dim is
            // removed, and the input and error are cleared.
            PA640ButtonList[PA640CurrentBtnIndex] = Convert.ToInt32(BtnPriority);
            // After 11 is stored in slot 0, PA640Button1Click uses Session.AllData[11], so a new
            // priority must be a valid AllData index.
            IsBtnConfigPopupOpen = false;
            ViewModelLocator.Instance.MainViewModelInstance.Opacity = 1.0;
            BtnPriority = string.Empty;
            IsDuplicatePriority = false;
        }

        /// <summary>
        /// Applies a toggle click to the Button1 to Button9 flags and the toggle style; without a
        /// button it only clears those flags.
        /// </summary>
        private void RemoveButtonSelection(ToggleButton btn = null)
        {
            if (btn != null)
            {
                // The checked state is read before the flags are cleared, and only the clicked
                // button's flag is restored from it. An unchecked click leaves nothing selected.
                var res = btn.IsChecked.Value;
                Btn_1_Selected = Btn_2_Selected = Btn_3_Selected = Btn_4_Selected = Btn_5_Selected = Btn_6_Selected = Btn_7_Selected = Btn_8_Selected = Btn_9_Selected = false;
                //setting toggle status style.
                ButtonDynamicStyle = (Style)Application.Current.FindResource("ToggleDefaultStyle");
                // Tag is cast to Buttons, a different enum from the SirenInputs values used
                // elsewhere; a tag with no case leaves all nine flags false.
                switch ((Buttons)btn.Tag)
                {
                    case Buttons.Button1:
                        Btn_1_Selected = res;
                        break;
                    case Buttons.Button2:
                        Btn_2_Selected = res;
                        break;
                    case Buttons.Button3:
                        Btn_3_Selected = res;
                        break;
                    case Buttons.Button4:
                        Btn_4_Selected = res;
                        break;
                    case Buttons.Button5:
                        Btn_5_Selected = res;
                        break;
                    case Buttons.Button6:
                        Btn_6_Selected = res;
                        break;
                    case Buttons.Button7:
                        Btn_7_Selected = res;
                        break;
                    case Buttons.Button8:
                        Btn_8_Selected = res;
                        break;
                    case Buttons.Button9:
                        Btn_9_Selected = res;
                        break;
                }
                // ButtonOnStatusChange then replaces the ToggleDefaultStyle set above with the ON
                // style.
                ButtonOnStatusChange();
            }
            else
            {
                // Without a button, style and statuses are left as they are.
                Btn_1_Selected = Btn_2_Selected = Btn_3_Selected = Btn_4_Selected = Btn_5_Selected = Btn_6_Selected = Btn_7_Selected = Btn_8_Selected = Btn_9_Selected = false;
            }
        }

        /// <summary>
        /// After a selection change, the status toggle switches to the ON style, with the OFF
        /// status set and ON cleared.
        /// </summary>
        private void ButtonOnStatusChange()
        {
            //selecting on status on when selection is changed.
            BtnStatusOn = PA640ButtonStatus.None;
            ButtonDynamicStyle = (Style)Application.Current.FindResource("ToggleButtonStatusOnStyle");
            BtnStatusOff = PA640ButtonStatus.OFF;
        }

        /// <summary>
        /// Starts collapsed; the setter clears NumberOfOffSteps whenever it is set to collapsed,
        /// including when it already was.
        /// </summary>
        private Visibility _numberOfStepVisibility = Visibility.Collapsed;

        public Visibility NumberOfStepVisibility
        {
            get
            {
                return _numberOfStepVisibility;
            }
            set
            {
                _numberOfStepVisibility = value;
                // Hiding the step count also clears the stored number of OFF steps, so a hidden
                // value is not kept.
                if (_numberOfStepVisibility == Visibility.Collapsed)
                {
                    // Runs before RaisePropertyChanged, so listeners see the cleared step count as
                    // soon as they are notified.
                    ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.NumberOfOffSteps = null;
                }
                RaisePropertyChanged("NumberOfStepVisibility");
            }
        }

        /// <summary>
        /// ON/OFF toggle state pair; ButtonStatusConfiguration sets one side to its status and the
        /// other to None.
        /// </summary>
        private PA640ButtonStatus _btnStatusOff;
        public PA640ButtonStatus BtnStatusOff
        {
            get
            {
                return _btnStatusOff;
            }
            set
            {
                _btnStatusOff = value;
                RaisePropertyChanged("BtnStatusOff");
            }
        }

        private PA640ButtonStatus _btnStatusOn;
        public PA640ButtonStatus BtnStatusOn
        {
            get
            {
                return _btnStatusOn;
            }
            set
            {
                _btnStatusOn = value;
                RaisePropertyChanged("BtnStatusOn");
            }
        }

        private Visibility _PA640OnOffButtonVisibility = Visibility.Visible;
        public Visibility PA640OnOffButtonVisibility
        {
            get
            {
                return _PA640OnOffButtonVisibility;
            }
            set
            {
                _PA640OnOffButtonVisibility = value;
                RaisePropertyChanged("PA640OnOffButtonVisibility");
            }
        }

        /// <summary>
        /// Rebuilds every function tab for the chosen step. All tabs are cleared first so that
        /// functions from the previous step do not remain checked.
        /// </summary>
        private void StepChange(object objItem)
        {
            // Nothing happens while no step is chosen, and the parameter is never read.
            if (SelectedStepIndex > -1)
            {
                // selectedStep supplies the Id that rows must carry to be bound into the tabs.
                var selectedStep = StepList[SelectedStepIndex];
                // Every tab is cleared before any row is bound; clearing after binding would wipe
                // the selected step's picks.
                ViewModelLocator.Instance.PA640SirenViewModelInstance.ClearCheckBox();
                ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.PropertiesConfiguration.ClearCheckBox();

                //*** Clear CN Signal Master treeview items ***//
                ViewModelLocator.Instance.CNSignalMasterViewModelInstance.ClearTreeItems();

                //*** Clear Signal Master effects ***//
                ViewModelLocator.Instance.SignalMasterViewModelInstance.Clear();

                //*** Clear Light Bar effects ***//
                ViewModelLocator.Instance.NewLightbarViewModelInstance.ClearItems();

                //*** Reset ILS System effects ***//
                ViewModelLocator.Instance.ILSSystemTabViewModelInstance.ClearAllTabItems();

                //*** Clear External Relay effects ***//
                ViewModelLocator.Instance.ExternalRelayViewModelInstance.ResetExternalRelayLists();

                //*** Clear PA640 Relay effects ***//
                ViewModelLocator.Instance.RelayPA640ViewModelInstance.ClearAllTabItems();

                //*** Reset CN Signal Master List ***//
                ViewModelLocator.Instance.CNSignalMasterViewModelInstance.ResetSMOptionList(false);

                // With no row that has a parent title, the tabs simply stay cleared.
                if (ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.Any(x => !String.IsNullOrEmpty(x.ParentTitle)))
                {
                    // Loops over a copy, so the loop stays valid if binding or FunctArrayIndex
                    // changes FunctionStepList.
                    foreach (var item in ViewModelLocator.Instance.MainViewModelInstance.ButtonConfig.FunctionStepList.ToList())
                    {
                        var parentTitle = item.ParentTitle;
                        // Rows whose Id matches the selected step are bound back into the tab that
                        // owns them, chosen by TabType.
                        if (!String.IsNullOrEmpty(item.ParentTitle) && item.Id == selectedStep.Id)
                        {
                            // Only the seven tab types listed here are bound; other rows of the
                            // selected step, such as ButtomControl rows, are not.
                            if (item.TabType == TabTypes.PA640_Siren)
                            {
                                ViewModelLocator.Instance.PA640SirenViewModelInstance.BindExistingFunctions(item);
                            }
                            else if (item.TabType == TabTypes.SignalMaster)
                            {
                                ViewModelLocator.Instance.SignalMasterViewModelInstance.BindExistingFunctions(item);
                            }
                            else if (item.TabType == TabTypes.LightBars)
                            {
                                ViewModelLocator.Instance.NewLightbarViewModelInstance.BindExistingFunctions(item);
                            }
                            else if (item.TabType == TabTypes.CN_SignalMaster_Options)
                            {
                                ViewModelLocator.Instance.CNSignalMasterViewModelInstance.BindSMOptionFunctions(item);
                            }
                            else if (item.TabType == TabTypes.ILS_System)
                            {
                                ViewModelLocator.Instance.ILSSystemTabViewModelInstance.BindExistingFunctions(item);
                            }
                            else if (item.TabType == TabTypes.ExternalRelay)
                            {
                                ViewModelLocator.Instance.ExternalRelayViewModelInstance.BindRelayFunctions(item);
                            }
                            else if (item.TabType == TabTypes.PA640_Relay)
                            {
                                ViewModelLocator.Instance.RelayPA640ViewModelInstance.BindExistingFunctions(item);
                            }
                        }
                        else if (item.TabType == TabTypes.ExternalRelay
                                 || item.TabType == TabTypes.LightBars
                                 || item.TabType == TabTypes.PA640_Relay
                                 || item.TabType == TabTypes.CN_SignalMaster_Options
                                 || item.TabType == TabTypes.ILS_System
                                 || item.TabType == TabTypes.SignalMaster
                                 )
                        {
                            // Rows of other steps for these tabs are still registered in the tree
                            // through FunctArrayIndex, while only the selected step's rows are
                            // bound into the tabs.
                            var treeItemList = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList;

                            // IndexOf returns -1 when no tree item has this tab id, and that -1 is
                            // passed on as the index.
                            int StepIndex = treeItemList.IndexOf(treeItemList.Where(x => x.TabId == (int)item.TabType).FirstOrDefault());

                            ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(StepIndex, item.Title, "", -1, item.Step, parentTitle);
                        }

                        // For the remaining tab types, a tree node is added only if the same step
                        // / parent / title path is not already present. Running this again does
                        // not duplicate nodes.
                        if (!String.IsNullOrEmpty(item.Title) && !String.IsNullOrEmpty(parentTitle) &&
                            item.TabType != TabTypes.ExternalRelay
                            && item.TabType != TabTypes.PA640_Relay
                            && item.TabType != TabTypes.ButtomControl
                            && item.TabType != TabTypes.LightBars
                            )
                        {
                            // Set when a tab node already has a child with this row's step name,
                            // then its parent title, then its title.
                            bool isChildrenItemExists = false;

                            if (item.TabType == TabTypes.PA640_Siren
                                || item.TabType == TabTypes.ILS_System
                                || item.TabType == TabTypes.CN_SignalMaster_Options
                                || item.TabType == TabTypes.SignalMaster)
                            {
                                // Several tree items may share a tab id, and every one of them is
                                // searched.
                                var treeItemList = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList.Where(x => x.TabId == (int)item.TabType).ToList();
                                foreach (var treeItem in treeItemList)
                                {
                                    var stepItem = treeItem.Children.Where(x => x.Name == item.Step).ToList();

                                    foreach (var stepItemChild in stepItem)
                                    {
                                        var parentItem = stepItemChild.Children.Where(x => x.Name == parentTitle).FirstOrDefault();
                                        if (parentItem != null && parentItem.Children != null)
                                        {
                                            var childItem = parentItem.Children.Where(x => x.Name == item.Title).FirstOrDefault();
                                            if (childItem != null)
                                            {
                                                isChildrenItemExists = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Tab types outside the four checked above never set the flag, so
                            // their rows always add a node.
                            if (!isChildrenItemExists)
                            {
                                var treeItemList = ViewModelLocator.Instance.ConfigTreeViewModelInstance.TreeItemsList;

                                int StepIndex = treeItemList.IndexOf(treeItemList.Where(x => x.TabId == (int)item.TabType).FirstOrDefault());

                                ViewModelLocator.Instance.MainViewModelInstance.FunctArrayIndex(StepIndex, item.Title, "", -1, item.Step, parentTitle);
                            }
                        }
                    }
                }
            }
        }
    }
}
