namespace RENRELIO.Business
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;

    /// <summary>
    /// Add enums here
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Gets the description attribute of an enum value.
        /// </summary>
        /// <typeparam name="T">The enum type</typeparam>
        /// <param name="e">The enum value.</param>
        /// <returns>The description, or null when there is none</returns>
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            // Stays null when e is not an enum, when no member has e's value, or when the matching
            // member has no DescriptionAttribute.
            string description = null;

            // The IConvertible constraint also admits int, string and other primitives, so
            // non-enums are filtered out here rather than by the compiler.
            if (e is Enum)
            {
                var type = e.GetType();
                // Each boxed value is unboxed straight to int, so this only works for enums whose
                // underlying type is int, as every enum in this class is.
                foreach (int value in Enum.GetValues(type))
                {
                    // The comparison is numeric, so a value not declared in the enum (for example
                    // (SMType)0) matches nothing and the result is null.
                    if (value == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        // Only DescriptionAttribute is read; members marked only with Display(Name
                        // = ...) give null here, as most of MainSiren and TonePlayItems do.
                        var attributes = type.GetMember(type.GetEnumName(value))[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                        if (attributes.Length > 0)
                        {
                            description = ((DescriptionAttribute)attributes[0]).Description;
                        }

                        // The search stops at the first member with this value, so no later member
                        // with the same value is consulted.
                        break;
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// None = 0 is also the default(TreeItem), so an unset field reads as None.
        /// </summary>
        public enum TreeItem
        {
            None = 0,

            IsEnabled = 1,

            Priority = 2,

            Type =3,

            NumberOfSteps = 4,

            NumberOfOffSteps = 5,

            BeepEnabled = 6,

            BeepReminder = 7,

            DelayOnTimer = 8,

            DelayOffTimer = 9,

            PrimaryOper =10,

            PrimaryValue = 11,

            BtnStatus = 12,

            DeviceConnected = 13
        }

        /// <summary>
        /// Type Item
        /// </summary>
        public enum TreeValueType
        {
            /// <summary>
            /// Lightbar_Options
            /// </summary>
            LIGHTBAR_OPTIONS = 1,

            /// <summary>
            /// Lightbar_Patterns
            /// </summary>
            LIGHTBAR_PATTERNS = 2,

            /// <summary>
            /// Button_Controls
            /// </summary>
            BUTTON_CONTROLS = 3,

            /// <summary>
            /// Acitvate_Buttons
            /// </summary>
            ACTIVATE_BUTTONS = 4
        }
        
        #region TabControl

        /// <summary>
        /// The Description strings are the tab captions and differ from the member names.
        /// RELAYPA640 shows as "Path Finder Relay", and DescriptionToEnum maps that caption back.
        /// </summary>
        public enum TabTypes
        {
            [Description("Button Control")]
            BUTTONCONTROL = 0,
            [Description("Control Head")]
            CONTROLHEAD = 1,
            [Description("Lightbar")]
            LIGHTBAR = 2,
            [Description("Signal Master")]
            SIGNALMASTER = 3,
            [Description("Siren")]
            SIREN = 4,
            [Description("External Relay")]
            EXTERNALRELAY = 5,
            [Description("Relay SSP3000")]
            RELAYSSP3000 = 6,
            [Description("ILS System")]
            ILSSYSTEM = 7,
            [Description("CN SignalMaster")]
            CNSIGNALMASTER = 8,
            [Description("Relay SSP2000")]
            RELAYSSP2000 = 9,
            [Description("Path Finder Relay")]
            RELAYPA640 = 10,
            [Description("Volume")]
            VOLUME = 11,
            [Description("Dependencies")]
            DEPENDENCIES = 12,
            [Description("Properties")]
            PROPERTIES = 13,
            /// <summary>
            /// SIREN_1 is captioned "Siren Functions"; only the Description, not the member name,
            /// reaches the caption.
            /// </summary>
            [Description("Siren Functions")]
            SIREN_1 = 14,
            [Description("FS Vehicle Integration")]
            CAN_VEHICLE_INTEGRATION = 15,
            /// <summary>
            /// Global settings
            /// </summary>
            [Description("Global Settings")]
            GLOBAL_SETTINGS = 16
        }

        /// <summary>
        /// OFF is 0, so default(BeepEnabledStatus) and an unset value both read as OFF.
        /// </summary>
        public enum BeepEnabledStatus
        {
            ON=1,
            OFF=0
        }

        #endregion

        #region LightBar
        /// <summary>
        /// Lightbar option type
        /// </summary>
        public enum LightbarOptionType
        {
            /// <summary>
            /// There is no member with value 0, so default(LightbarOptionType) is not a named
            /// option.
            /// </summary>
            Flash_Patterns = 1,
            Intersection_Patterns = 2,
            Lightbar_Option = 3
        }

        #endregion LightBar

        #region Relay

        /// <summary>
        /// External relay commands
        /// </summary>
        public enum ExternalRelayCommands
        {
            /// <summary>
            /// Numbering starts at 1; a zero value has no description and GetDescription returns
            /// null for it.
            /// </summary>
            [Description("Relay 1")]
            Relay1 = 1,
            [Description("Relay 2")]
            Relay2 = 2,
            [Description("Relay 3")]
            Relay3 = 3,
            [Description("Relay 4")]
            Relay4 = 4,
            [Description("Relay Flasher")]
            Relay_Flasher = 5,
            [Description("Alternate Relay 3 and 4")]
            Alternate_Relay_3_4 = 6
        }

        /// <summary>
        /// Relay Popup Flasher commands
        /// </summary>
        public enum RelayFlasherCommands
        {
            /// <summary>
            /// Relay Off
            /// </summary>
            OFF = 0,
            
            /// <summary>
            /// Relay Regenerative FL
            /// </summary>
            FedPulse75 = 1,
            
            /// <summary>
            /// Relay Regenerative - Quad Flash
            /// </summary>
            QuadFlash75 = 2,

            /// <summary>
            /// Relay Regenerative - Double Flash
            /// </summary>
            DoubleFlash150 = 3,

            /// <summary>
            /// Relay Regenerative - Action Flash
            /// </summary>
            ActionFlash = 4,

            /// <summary>
            /// Relay Regenerative - Vari Flash
            /// </summary>
            VariFlash = 5,

            /// <summary>
            /// Relay Solid State - Steady Pulse
            /// </summary>
            SteadyPulse75 = 6,

            /// <summary>
            /// Relay Solid State - Single FPM
            /// </summary>
            FPM75 = 7,

            /// <summary>
            /// Relay Solid State - Single FPM
            /// </summary>
            FPM90 = 8,

            /// <summary>
            /// Relay Solid State - Single FPM
            /// </summary>
            FPM120 = 9,

            /// <summary>
            /// Relay Solid State - Single FPM
            /// </summary>
            FPM200 = 10,

            /// <summary>
            /// Relay Solid State - Single FPM
            /// </summary>
            FPM300 = 11,

            /// <summary>
            /// Relay Solid State - Random Flash Reserved
            /// </summary>
            Random_Flash_Reserved_1 = 12,

            /// <summary>
            /// Relay Solid State - Random Flash Reserved
            /// </summary>
            Random_Flash_Reserved_2 = 13
        }

        /// <summary>
        /// Rotary dial types
        /// </summary>
        public enum RotaryDialType
        {
            /// <summary>
            /// OFF
            /// </summary>
            [Description("OFF")]
            OFF = 0,

            /// <summary>
            /// HF
            /// </summary>
            [Description("HF")]
            HF = 1,

            /// <summary>
            /// YELP
            /// </summary>
            [Description("YELP")]
            YELP = 2,

            /// <summary>
            /// WAIL
            /// </summary>
            [Description("WAIL")]
            WAIL = 3,

            /// <summary>
            /// MANUAL
            /// </summary>
            [Description("MANUAL")]
            MANUAL = 4,

            /// <summary>
            /// RADIO
            /// </summary>
            [Description("RADIO")]
            RADIO = 5,

            /// <summary>
            /// TONE1
            /// </summary>
            [Description("TONE 1")]
            TONE_1 = 6,

            /// <summary>
            /// TONE2
            /// </summary>
            [Description("TONE 2")]
            TONE_2 = 7,

            /// <summary>
            /// TONE3
            /// </summary>
            [Description("TONE 3")]
            TONE_3 = 8

        }

        #endregion

        #region Signal Master

        /// <summary>
        /// Signal master types
        /// </summary>
        public enum SMType
        {
            /// <summary>
            /// Front signal master
            /// </summary>
            [Description("Front SM")]
            Front_SM = 1,
            /// <summary>
            /// Rear signal master
            /// </summary>
            [Description("Rear SM")]
            Rear_SM = 2
        }

        /// <summary>
        /// Signal master views
        /// </summary>
        public enum SignalMasterViewType
        {
            /// <summary>
            /// Relay input button view
            /// </summary>
            RELAY_INPUT_BUTTON = 1,
            /// <summary>
            /// Warm button view
            /// </summary>
            WARN_BUTTON = 2,
            /// <summary>
            /// Signal master button view
            /// </summary>
            SIGNAL_MASTER_BUTTON = 3,
            /// <summary>
            /// Horn and park button view
            /// </summary>
            HORN_PARK_BUTTON = 4
        }

        #endregion Signal Master

        #region Siren

        /// <summary>
        /// Siren channel
        /// </summary>
        public enum SirenChannelType
        {
            /// <summary>
            /// Channel 1
            /// </summary>
            [Description("Channel 1")]
            CHANNEL1 = 1,

            /// <summary>
            /// Channel 2
            /// </summary>
            [Description("Channel 2")]
            CHANNEL2 = 2,

            /// <summary>
            /// Channel All
            /// </summary>
            [Description("Channel All")]
            BOTH = 3
        }

        /// <summary>
        /// Main sirens
        /// </summary>
        public enum MainSiren
        {
            /// <summary>
            /// Tones
            /// </summary>
            [Display(Name = "Tones")]
            TONES = 1,

            /// <summary>
            /// Polarity
            /// </summary>
            [Display(Name = "Polarity")]
            POLARITY = 2,

            /// <summary>
            /// Horn Ring
            /// </summary>
            [Description("Horn Ring")]
            HORNRING = 3,

            /// <summary>
            /// Amplifier Diagnostics
            /// </summary>
            [Display(Name = "Amplifier Diagnostics")]
            AD = 4,

            /// <summary>
            /// Radio
            /// </summary>
            [Display(Name = "Radio")]
            RADIO = 5,

            /// <summary>
            /// Remote Audio
            /// </summary>
            [Display(Name = "Remote Audio")]
            RA = 6,

            /// <summary>
            /// PA - Public Announcement
            /// </summary>
            [Display(Name = "PA - Public Announcement")]
            PA = 7,

            /// <summary>
            /// Miscellaneous functions
            /// </summary>
            [Display(Name = "Miscellaneous Functions")]
            MF = 8
        }

        /// <summary>
        /// Miscellaneous functions
        /// </summary>
        public enum MiscellaneousFunctions
        {
            /// <summary>
            /// BT
            /// </summary>
            [Display(Name = "Battery threshold")]
            BT = 9,
            /// <summary>
            /// FR
            /// </summary>
            [Display(Name = "Factory reset")]
            FR = 10,
            /// <summary>
            /// SS
            /// </summary>
            [Display(Name = "Siren shutdown")]
            SS = 11,
            /// <summary>
            /// SR
            /// </summary>
            [Display(Name = "Siren reset")]
            SR = 12,
            /// <summary>
            /// SBI
            /// </summary>
            [Description("Beep on init")]
            SBI = 13,
            /// <summary>
            /// MT
            /// </summary>
            [Display(Name = "Mute tone")]
            MT = 14
        }

        /// <summary>
        /// Siren and lightbar function types
        /// </summary>
        public enum FunctionType
        {
            /// <summary>
            /// These first three members have no Description, so GetDescription returns null for
            /// them, while DescriptionToEnum matches them by member name instead.
            /// </summary>
            LIGHTBAR = 1,
            INTERSECTION_PATTERN = 2,
            ACTIVATE_BUTTONS = 3,
            /// <summary>
            /// The SF_, PS_, SC_, IC_ and HC_ prefixes appear only in the names. The captions are
            /// the Description strings, e.g. SF_AirHorn shows as "Air Horn".
            /// </summary>
            [Description("Wail")]
            SF_Wail = 4,
            [Description("Manual")]
            SF_Manual = 5,
            [Description("Radio")]
            SF_Radio = 6,
            [Description("Yelp")]
            SF_Yelp = 7,
            [Description("Priority")]
            SF_Priority = 8,
            [Description("Air Horn")]
            SF_AirHorn = 9,
            [Description("Wail Coast Down")]
            PS_WailCoastDown = 10,
            [Description("Yelp Coast Down")]
            PS_YelpCoastDown = 11,
            [Description("Manual Coast Down")]
            PS_ManualCoastDown = 12,
            [Description("Hi/Low")]
            PS_HiLow = 13,
            [Description("Hi/Low Coast Down")]
            PS_HiLowCoastDown = 14,
            [Description("Priority Coast Down")]
            PS_PriorityCoastDown = 15,
            [Description("Unitrol Wail")]
            PS_UnitrolWail = 16,
            [Description("Unitrol Yelp")]
            PS_UnitrolYelp = 17,
            [Description("Unitrol Futura")]
            PS_UnitrolFutura = 18,
            [Description("Unitrol Hi/Low")]
            PS_UnitrolHiLow = 19,
            [Description("Unitrol Ultra Hi/Low")]
            PS_UnitrolUltraHiLow = 20,
            [Description("Unitrol Air Horn")]
            PS_UnitrolAirHorn = 21,
            [Description("Unitrol Hetro")]
            PS_UnitrolHetro = 22,
            [Description("Auto Sweep")]
            SC_AutoSweep = 23,
            [Description("On Power Up")]
            SC_OnPowerUp = 24,
            [Description("Siren Dependent Disable")]
            SC_SirenDependentDisable = 25,
            [Description("Manual Sweep")]
            SC_ManualSweep = 26,
            [Description("Standby")]
            SC_StandBy = 27,
            [Description("Alarm")]
            IC_Alarm = 28,
            [Description("Siren Mute")]
            IC_SirenMute = 29,
            [Description("Lightbar White Light Cutoff")]
            IC_LBWhiteLightCutOff = 30,
            [Description("HR Manual")]
            HC_HRManual = 31,
            [Description("HR AirHorn")]
            HC_HRAirHorn = 32,
            [Description("TAP II Horn Ring")]
            HC_TAPIIHornRing = 33,
            [Description("Unitrol Sweep")]
            HC_UnitrolSweep = 34,
            [Description("Unitrol Intersection")]
            HC_UnitrolIntersection = 35,
            [Description("Hands Free")]
            HC_HandsFree = 36,
            [Description("Siren Dependent Enabled")]
            HC_SirenDependentEnabled = 37,
            [Description("Horn Ring On Power Up")]
            HC_HornRingOnPowerUp = 38,
            [Description("Horn Ring Transfer")]
            HC_HornRingTransfer = 39
        }

        /// <summary>
        /// Popup window type
        /// </summary>
        public enum PopupType
        {
            /// <summary>
            /// General popup window
            /// </summary>
            GENERAL = 0,
            /// <summary>
            /// Siren function popup window
            /// </summary>
            SIREN_FUNCTION = 1
        }

        /// <summary>
        /// Time play items
        /// </summary>
        public enum TonePlayItems
        {
            /// <summary>
            /// Continuous
            /// </summary>
            [Display(Name = "Continuous")]
            CONTINUOUS = 0,

            /// <summary>
            /// Coast
            /// </summary>
            [Display(Name = "Coast")]
            COAST = 1,

            /// <summary>
            /// One shot
            /// </summary>
            [Display(Name = "One shot")]
            ONE_SHOT = 2,

            /// <summary>
            /// Peak Hold
            /// </summary>
            [Display(Name = "Peak Hold")]
            PEAK = 3
        }

        /// <summary>
        /// Tone popup items
        /// </summary>
        public enum TonePopupItems
        {
            /// <summary>
            /// Phase
            /// </summary>
            [Display(Name = "Phase")]
            Phase = 4,

            /// <summary>
            /// RD
            /// </summary>
            [Display(Name = "Repeat Delay")]
            RD = 5,

            /// <summary>
            /// FPT
            /// </summary>
            [Display(Name = "Force Play Timer")]
            FPT = 6
        }

        #endregion Siren

        #region HeadHead

        /// <summary>
        /// On-Off
        /// </summary>
        public enum ONOFF
        {
            /// <summary>
            /// On
            /// </summary>
            ON=1,
            /// <summary>
            /// Off
            /// </summary>
            OFF=0
        }

        /// <summary>
        /// slider switch
        /// </summary>
        public enum SliderSwitch
        {
            /// <summary>
            /// Values are explicit and not in declaration order; OFF is 42, not 0, so
            /// default(SliderSwitch) is not a named member.
            /// </summary>
            OFF = 42,
            SS1 = 9,
            SS2 = 10,
            SS3 = 11
        }

        /// <summary>
        /// Activate buttons
        /// </summary>
        public enum ActivateButton
        {
            /// <summary>
            /// These numbers differ from Buttons for the same names, e.g. ActivateButton.BUTTON1 is
            /// 1 but Buttons.BUTTON1 is 4. Casting the integer from one enum to the other therefore
            /// lands on a different button.
            /// </summary>
            BUTTON1 = 1,
            BUTTON2 = 2,
            BUTTON3 = 3,
            BUTTON4 = 4,
            BUTTON5 = 5,
            BUTTON14 = 6,
            BUTTON15 = 7,
            SLIDESWITCH1 = 8,
            SLIDESWITCH2 = 9,
            SLIDESWITCH3 = 10
        }

        /// <summary>
        /// Button active style
        /// </summary>
        public enum ButtonActiveStyle
        {
            /// <summary>
            /// Starts at 1, so default(ButtonActiveStyle) is 0 and is not Default.
            /// </summary>
            Default = 1,
            On = 2,
            Off = 3
        }

        /// <summary>
        /// control type of buttons
        /// </summary>
        public enum ButtonControlType
        {
            /// <summary>
            /// None
            /// </summary>
            [Description("None")]
            NONE = 0,
            /// <summary>
            /// Momentory
            /// </summary>
            [Description("Momentory")]
            MOMENTORY = 1,
            /// <summary>
            /// Push_On_Off
            /// </summary>
            [Description("Push On/Off")]
            PUSH_ON_OFF = 2,
            /// <summary>
            /// Exclusive
            /// </summary>
            [Description("Exclusive")]
            EXCLUSIVE = 3,
            /// <summary>
            /// Security Timer
            /// </summary>
            [Description("Security Timer")]
            SECURITY_TIMER = 4,
            /// <summary>
            /// Timer
            /// </summary>
            [Description("Timer")]
            TIMER = 5,
            /// <summary>
            /// Ignition Timer
            /// </summary>
            [Description("Ignition Timer")]
            IGNITION_TIMER = 6,
            /// <summary>
            /// Advanced Mode
            /// </summary>
            [Description("Advanced Mode")]
            ADVANCED_MODE = 7,
            /// <summary>
            /// Step
            /// </summary>
            [Description("Step")]
            STEP = 7
        }

        /// <summary>
        /// There is no 0 member, so an unassigned FunctionOperation matches none of these cases.
        /// </summary>
        public enum FunctionOperation
        {
            /// <summary>
            /// Remove single
            /// </summary>
            REMOVE_SINGLE = 1,
            /// <summary>
            /// Remove all
            /// </summary>
            REMOVE_ALL = 2,
            /// <summary>
            /// Add
            /// </summary>
            ADD = 3,
            /// <summary>
            /// Remove
            /// </summary>
            REMOVE = 4
        }

        /// <summary>
        /// PA640 button status
        /// </summary>
        public enum PA640ButtonStatus
        {
            
            /// <summary>
            /// DEFAULT is 0, so an unset PA640ButtonStatus reads as DEFAULT, not ON or OFF.
            /// </summary>
            DEFAULT = 0,
            
            ON = 1,

            OFF = 2
        }
        
        /// <summary>
        /// Buttons enum
        /// </summary>
        public enum Buttons
        {
            /// <summary>
            /// Slide switches take 1–3 and front buttons start at 4; BUTTON14 and BUTTON15 come
            /// after WARN at 19 and 20, so the numeric order is not the button order.
            /// </summary>
            SLIDESWITCH1 = 1,
            SLIDESWITCH2 = 2,
            SLIDESWITCH3 = 3,
            BUTTON1 = 4,
            BUTTON2 = 5,
            BUTTON3 = 6,
            BUTTON4 = 7,
            BUTTON5 = 8,
            BUTTON6 = 9,
            BUTTON7 = 10,
            BUTTON8 = 11,
            BUTTON9 = 12,
            BUTTON10 = 13,
            BUTTON11 = 14,
            BUTTON12 = 15,
            BUTTON13 = 16,
            SIGNALMASTER = 17,
            WARN = 18,
            BUTTON14 = 19,
            BUTTON15 = 20,
            AMP_IN_1_ING_TIMER = 21,
            AMP_IN_2_ING_TIMER = 22,
            AMP_IN_3_ING_TIMER = 23,
            AMP_IN_4_ING_TIMER = 24,
            HORN_RING = 25,
            PARK_DETECT = 26,

            /// <summary>
            /// The control head inputs take 27–30 and PA640 buttons 31–39, each as one contiguous
            /// block.
            /// </summary>
            CTRL_HEAD_INPUT_1 = 27,
            CTRL_HEAD_INPUT_2 = 28,
            CTRL_HEAD_INPUT_3 = 29,
            CTRL_HEAD_INPUT_4 = 30,

            PA640_BUTTON1 = 31,
            PA640_BUTTON2 = 32,
            PA640_BUTTON3 = 33,
            PA640_BUTTON4 = 34,
            PA640_BUTTON5 = 35,
            PA640_BUTTON6 = 36,
            PA640_BUTTON7 = 37,
            PA640_BUTTON8 = 38,
            PA640_BUTTON9 = 39

        }

        #endregion HeadHead

        #region Device
        
        /// <summary>
        /// Device types
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// SSP3000
            /// </summary>
            SSP3000 = 1,

            /// <summary>
            /// PA300CN
            /// </summary>
            PA300CN = 2,

            /// <summary>
            /// SSP2000
            /// </summary>
            SSP2000 = 3,

            /// <summary>
            /// PA640
            /// </summary>
            PA640 = 4
        }

        /// <summary>
        /// Menu IDs
        /// </summary>
        public enum DeviceMenuId
        {
            /// <summary>
            /// There is no member with value 5, and none with 0.
            /// </summary>
            PA640_DEFAULT = 1,

            SSP3000_DEFAULT = 2,

            PA300CN_DEFAULT = 3,

            SSP2000_DEFAULT = 4,

            Empty = 6,

            SSP3000_BLANK = 7,

            PA300CN_BLANK = 8,

            SSP2000_BLANK = 9,

            PA640_BLANK = 10,

            GlobalSettings = 11,

            ApplicationSettings = 12
        }
        #endregion Device

        #region ILSSystem

        /// <summary>
        /// ILS System type
        /// </summary>
        public enum ILSSystemTabTypes
        {
            /// <summary>
            /// This enum has the same values 0–2 as NorvinorILSSystemType but different
            /// Description text, so converting by description needs the matching enum type.
            /// </summary>
            [Description("Norvinor Front ILS/SIFZ/SIFM")]
            NORVINOR_FRONT_ILS_SIFZ= 0,
            [Description("Norvinor Rear Lower ILS")]
            NORVINOR_REAR_LOWER_ILS = 1,
            [Description("Norvinor Rear Upper ILS")]
            NORVINOR_REAR_UPPER_ILS = 2,
        }

        /// <summary>
        /// Norvinor ILS system type
        /// </summary>
        public enum NorvinorILSSystemType
        {
            /// <summary>
            /// Norvinor Front ILS and SIFZ
            /// </summary>
            [Description("Norvinor Front ILS SIFZ")]
            Norvinor_Front_ILS_SIFZ = 0,
            /// <summary>
            /// Rear Lower ILS
            /// </summary>
            [Description("Rear Lower ILS")]
            Rear_Lower_ILS = 1,
            /// <summary>
            /// Rear upper ILS
            /// </summary>
            [Description("Rear Upper ILS")]
            Rear_Upper_ILS = 2
        }

        /// <summary>
        /// Norvinor Front ILS and SIFZ
        /// </summary>
        public enum NorvinorFrontType
        {
            ///<summary>
            ///Front ILS is selected
            /// </summary>
            [Description("Front ILS")]
           Front_ILS=0,
           /// <summary>
           /// Front SIFZ is selected
           /// </summary>
           [Description("Front SIFZ")]
           Front_SIFZ=1           
        }
        #endregion

        #region CAN

        /// <summary>
        /// Can frame format
        /// </summary>
        public enum CanFrameFormat_t
        {
            /// <summary>
            /// STANDARD is 0, so default(CanFrameFormat_t) is a standard frame.
            /// </summary>
            CAN_STANDARD_FRAME = 0,
            CAN_EXTENDED_FRAME = 1
        }

        #endregion CAN

        #region PopupType

        /// <summary>
        /// File types
        /// </summary>
        public enum FileType
        {
            /// <summary>
            /// Wave file
            /// </summary>
            WAVE_FILE_TYPE = 0,
            /// <summary>
            /// Configuration file
            /// </summary>
            CONFIG_FILE_TYPE = 1,
            /// <summary>
            /// CAN file
            /// </summary>
            CAN_FILE_TYPE = 2
        }

        #endregion

        #region DatabaseService
        
        /// <summary>
        /// Database type
        /// </summary>
        public enum DBType
        {
            /// <summary>
            /// Master DB
            /// </summary>
            MASTERDB = 0,
            /// <summary>
            /// User DB
            /// </summary>
            USERDB = 1
        }

        /// <summary>
        /// General settings type
        /// </summary>
        public enum GlobalSettingType
        {
            /// <summary>
            /// BacklightLevel is 0 and also the default. Only SBI carries a Description, so
            /// GetDescription returns null for the rest.
            /// </summary>
            BacklightLevel = 0,
            ONInputColor = 1,
            ONInputState = 2,
            OFFInputColor = 3,
            OFFInputState = 4,
            RelayCommand = 5,
            FontFamily = 6,
            LabelFontSize = 7,
            DropDownFontSize = 8,
            TextBoxFontSize = 9,
            [Description("Beep on init")]
            SBI = 10
            

        }

        /// <summary>
        /// Type of combined global settings
        /// </summary>
        public enum CombinedGlobalSettingsType
        {
            /// <summary>
            /// BacklightLevel keeps value 0 here as in GlobalSettingType, while the ON and OFF
            /// colour/state pairs are folded into single members 1 and 2.
            /// </summary>
            BacklightLevel = 0,
            ONInputColorState = 1,
            OFFInputColorState = 2
        }

        /// <summary>
        /// False is 0, so default(HigLight) is False.
        /// </summary>
        public enum HigLight
        {
            False = 0,

            True = 1
        }
        #endregion DatabaseService
    }
}
