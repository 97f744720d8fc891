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
            ACTIVATE_BUTTONS = 4,

            /// <summary>
            /// The lightbar pattern nodes, as LightbarViewModel names them.
            /// </summary>
            Pattern = LIGHTBAR_PATTERNS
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
            GLOBAL_SETTINGS = 16,

            /// <summary>
            /// The names the view models give these tabs. Each stands for the member it equals, so
            /// rows saved under one name are found under the others; each carries that member's
            /// caption, because GetDescription may pick any name of a value.
            /// </summary>
            [Description("Button Control")]
            ButtomControl = BUTTONCONTROL,
            [Description("Control Head")]
            ControlHead = CONTROLHEAD,
            [Description("Lightbar")]
            Lightbar = LIGHTBAR,
            [Description("Lightbar")]
            LightBar = LIGHTBAR,
            [Description("Lightbar")]
            LightBars = LIGHTBAR,
            [Description("Lightbar")]
            LightbarDynamic = LIGHTBAR,
            /// <summary>
            /// Marks the polarity rows of the global settings (CommonMainFunctionId, which the
            /// file import re-binds when it is 2); 2 is also LIGHTBAR, hence its caption.
            /// </summary>
            [Description("Lightbar")]
            SirenBinding = (int)MainSiren.POLARITY,
            [Description("Signal Master")]
            SignalMaster = SIGNALMASTER,
            [Description("External Relay")]
            ExternalRelay = EXTERNALRELAY,
            [Description("Relay SSP3000")]
            RelaySSP3000 = RELAYSSP3000,
            [Description("ILS System")]
            ILS = ILSSYSTEM,
            [Description("ILS System")]
            ILSSystem = ILSSYSTEM,
            [Description("ILS System")]
            ILS_System = ILSSYSTEM,
            [Description("ILS System")]
            ILS_SYSTEM = ILSSYSTEM,
            [Description("ILS System")]
            ILSSystemTab = ILSSYSTEM,
            [Description("ILS System")]
            Norvinor = ILSSYSTEM,
            [Description("CN SignalMaster")]
            CNSignalMaster = CNSIGNALMASTER,
            [Description("CN SignalMaster")]
            SMOptions = CNSIGNALMASTER,
            [Description("CN SignalMaster")]
            CN_SignalMaster_Options = CNSIGNALMASTER,
            [Description("Relay SSP2000")]
            RelaySSP2000 = RELAYSSP2000,
            [Description("Path Finder Relay")]
            RelayPA640 = RELAYPA640,
            [Description("Path Finder Relay")]
            Relay = RELAYPA640,
            [Description("Path Finder Relay")]
            ActiveRelayHL = RELAYPA640,
            [Description("Path Finder Relay")]
            PA640_Relay = RELAYPA640,
            /// <summary>
            /// The PA640 siren-functions tab; the tones popup and the siren shutdown save under
            /// Siren, so Siren is this tab too.
            /// </summary>
            [Description("Siren Functions")]
            SirenFunction = SIREN_1,
            [Description("Siren Functions")]
            SirenFunctions = SIREN_1,
            [Description("Siren Functions")]
            PA640 = SIREN_1,
            [Description("Siren Functions")]
            PA640_Siren = SIREN_1,
            [Description("Siren Functions")]
            Siren = SIREN_1,
            [Description("Global Settings")]
            GlobalConfiguration = GLOBAL_SETTINGS,
            /// <summary>
            /// Title of the global lightbar type entry in the global settings tree.
            /// </summary>
            [Description("Lightbar Type")]
            NewLightbarType = 17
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
            Lightbar_Option = 3,

            /// <summary>
            /// NewLightbarViewModel marks its option rows DefaultSelect and its flash pattern row
            /// OptionalSelect (as the main function id), and tells them apart by it.
            /// </summary>
            DefaultSelect = Lightbar_Option,
            OptionalSelect = Flash_Patterns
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
            TONE_3 = 8,

            /// <summary>
            /// The names PA640ViewModel compares the dial button text with.
            /// </summary>
            [Description("MANUAL")]
            Manual = MANUAL,
            [Description("TONE 1")]
            Tone1 = TONE_1,
            [Description("TONE 2")]
            Tone2 = TONE_2,

            /// <summary>
            /// Traditional dial positions, which change no button-control option.
            /// </summary>
            [Description("TRADITIONAL 1")]
            Traditional_1 = 9,
            [Description("TRADITIONAL 2")]
            Traditional_2 = 10,
            [Description("TRADITIONAL 3")]
            Traditional_3 = 11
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
            BOTH = 3,

            /// <summary>
            /// The names the siren-functions tab uses; the Description is the row's parent title.
            /// </summary>
            [Description("Channel 1")]
            Channel1 = CHANNEL1,
            [Description("Channel 2")]
            Channel2 = CHANNEL2,
            [Description("Channel All")]
            Channel1_AND_2 = BOTH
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
            MF = 8,

            /// <summary>
            /// The names of the siren-functions tab and its popups. The popup title is the Display
            /// name, so HORNRING's names carry one.
            /// </summary>
            [Display(Name = "Tones")]
            Tone = TONES,
            [Display(Name = "Polarity")]
            Polarity = POLARITY,
            [Display(Name = "Horn Ring")]
            [Description("Horn Ring")]
            HornRing = HORNRING,
            [Display(Name = "Horn Ring")]
            [Description("Horn Ring")]
            HornOrRing = HORNRING,
            [Display(Name = "Amplifier Diagnostics")]
            ADRadio = AD,
            [Display(Name = "Radio")]
            Radio = RADIO,
            [Display(Name = "Radio")]
            RA1 = RADIO,
            [Display(Name = "Remote Audio")]
            RemoteAudio = RA,
            [Display(Name = "Remote Audio")]
            RA2 = RA,
            [Display(Name = "Miscellaneous Functions")]
            Misc_Functions = MF,
            [Display(Name = "Miscellaneous Functions")]
            MISC = MF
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
            MT = 14,

            /// <summary>
            /// The names of the miscellaneous popup; the Display name is the saved function name.
            /// </summary>
            [Display(Name = "Battery threshold")]
            BatteryThreshold = BT,
            [Display(Name = "Factory reset")]
            FactoryResetON = FR,
            [Display(Name = "Siren shutdown")]
            SirenShutdown = SS,
            [Display(Name = "Siren reset")]
            SirenReset = SR,
            [Display(Name = "Beep on init")]
            [Description("Beep on init")]
            SirenBeepOnInitialize = SBI,
            [Display(Name = "Mute tone")]
            SirenMuteTone = MT,

            /// <summary>
            /// The ignition shutdown delay of the properties panel (its own PID, 0xD6), not the
            /// siren shutdown switch SS.
            /// </summary>
            [Display(Name = "Siren shutdown threshold")]
            Siren_Shutdown_Threshold = 15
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
        /// On and Off are the same values; Off is declared before OFF so that the name .NET gives
        /// each value (the one its binary search over the sorted names finds) is ON and OFF.
        /// </summary>
        public enum ONOFF
        {
            /// <summary>
            /// On
            /// </summary>
            ON=1,
            Off = OFF,
            /// <summary>
            /// Off
            /// </summary>
            OFF=0,
            On = ON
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
            STEP = 8,

            /// <summary>
            /// The names DataControl and PA640DataControl give the modes, by the control byte they
            /// write: 0x01 momentary, 0x02 push on/off, 0x82 exclusive, 0x04 timer, 0x10 security
            /// timer, 0x40 ignition timer (PA640DataTree reads them back under these captions).
            /// </summary>
            [Description("Momentory")]
            Stop = MOMENTORY,
            [Description("Momentory")]
            HavePattern = MOMENTORY,
            [Description("Push On/Off")]
            Start = PUSH_ON_OFF,
            [Description("Push On/Off")]
            Solid = PUSH_ON_OFF,
            [Description("Exclusive")]
            StopMoment = EXCLUSIVE,
            [Description("Exclusive")]
            Flash = EXCLUSIVE,
            [Description("Timer")]
            StopToggle = TIMER,
            [Description("Timer")]
            TalkPress = TIMER,
            [Description("Security Timer")]
            StartMoment = SECURITY_TIMER,
            [Description("Security Timer")]
            HoldSwitch = SECURITY_TIMER,
            [Description("Ignition Timer")]
            StartCancel = IGNITION_TIMER,
            [Description("Ignition Timer")]
            HoldTalkPress = IGNITION_TIMER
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
            REMOVE = 4,

            /// <summary>
            /// The names the siren and lightbar tabs pass to MainViewModel.FunctionOperations:
            /// adding an option or function, and removing it.
            /// </summary>
            EditOptions = ADD,
            UpdateData = ADD,
            NotEditOptions = REMOVE,
            Delete = REMOVE
        }

        /// <summary>
        /// PA640 button status
        /// </summary>
        public enum PA640ButtonStatus
        {
            /// <summary>
            /// The other names are the same states: None, Normal and Released no status (the
            /// released look of the status buttons), On, Set_State_as_ON and Continuous ON, Off and
            /// Set_State_as_OFF OFF. The status's name is the step title ("ON", "OFF"): .NET names
            /// a value by a binary search over the names sorted by value, and this order makes
            /// that DEFAULT, ON and OFF.
            /// </summary>
            None = DEFAULT,
            Normal = DEFAULT,
            
            /// <summary>
            /// DEFAULT is 0, so an unset PA640ButtonStatus reads as DEFAULT, not ON or OFF.
            /// </summary>
            DEFAULT = 0,
            Released = DEFAULT,
            
            On = ON,
            ON = 1,
            Set_State_as_ON = ON,
            Continuous = ON,

            OFF = 2,
            Off = OFF,
            Set_State_as_OFF = OFF,

            /// <summary>
            /// Both states, as the button-control tree loads them.
            /// </summary>
            OnAndOff = 3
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
            PA640_BUTTON9 = 39,

            /// <summary>
            /// The PA640 buttons, as PA640ViewModel names them.
            /// </summary>
            Button1 = PA640_BUTTON1,
            Button2 = PA640_BUTTON2,
            Button3 = PA640_BUTTON3,
            Button4 = PA640_BUTTON4,
            Button5 = PA640_BUTTON5,
            Button6 = PA640_BUTTON6,
            Button7 = PA640_BUTTON7,
            Button8 = PA640_BUTTON8,
            Button9 = PA640_BUTTON9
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
            PA640 = 4,

            /// <summary>
            /// The names ModulesTabViewModel gives the devices when it picks their tabs: the
            /// SSP3000 has the SSP3000 relays, the PA300CN no relay tab, the SSP2000 the SSP2000
            /// relays and the PA640 its siren-functions and relay tabs.
            /// </summary>
            TORDALOR50KV = SSP3000,
            TORDALOR150KVA = PA300CN,
            LX181 = SSP2000,
            IND80 = PA640,

            /// <summary>
            /// A head whose lightbar options go through MainViewModel.FunctionOperations; none of
            /// the menu's devices is one.
            /// </summary>
            FreeCSU = 5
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

            ApplicationSettings = 12,

            /// <summary>
            /// The names of the top menu and of the start-up (PA640 loads the PA640 default).
            /// </summary>
            PA640 = PA640_DEFAULT,
            Default_PA640 = PA640_DEFAULT,
            Default_SSP3000 = SSP3000_DEFAULT,
            Default_PA300CN = PA300CN_DEFAULT,
            Default_SSP2000 = SSP2000_DEFAULT,
            Blank_SSP3000 = SSP3000_BLANK,
            Blank_PA300CN = PA300CN_BLANK,
            Blank_SSP2000 = SSP2000_BLANK,
            Blank_PA640 = PA640_BLANK,
            ControlHead = GlobalSettings,
            AppSettings = ApplicationSettings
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

            /// <summary>
            /// The names of the ILS tab and its three views (the selected tab index is saved, so
            /// the values stay 0-2).
            /// </summary>
            [Description("Norvinor Front ILS/SIFZ/SIFM")]
            NorvinorFront = NORVINOR_FRONT_ILS_SIFZ,
            [Description("Norvinor Front ILS/SIFZ/SIFM")]
            FrontILS = NORVINOR_FRONT_ILS_SIFZ,
            [Description("Norvinor Rear Lower ILS")]
            NorvinorRearLower = NORVINOR_REAR_LOWER_ILS,
            [Description("Norvinor Rear Lower ILS")]
            Norvinoroption = NORVINOR_REAR_LOWER_ILS,
            [Description("Norvinor Rear Upper ILS")]
            NorvinorRearUpper = NORVINOR_REAR_UPPER_ILS,
            [Description("Norvinor Rear Upper ILS")]
            REAR_UPPER_ILS_SYSTEM = NORVINOR_REAR_UPPER_ILS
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
            Rear_Upper_ILS = 2,

            /// <summary>
            /// The names of the rear ILS views; the Description is their function name.
            /// </summary>
            [Description("Rear Lower ILS")]
            RearLowerILS = Rear_Lower_ILS,
            [Description("Rear Upper ILS")]
            NorviNor_Rear_Upper = Rear_Upper_ILS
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
           Front_SIFZ=1,

            /// <summary>
            /// The names of the front ILS view: the ILS mode is saved under NorvinorFrontSPM and
            /// read back as ILS, so both are Front_ILS.
            /// </summary>
            [Description("Front ILS")]
            ILS = Front_ILS,
            [Description("Front ILS")]
            NorvinorFrontSPM = Front_ILS,
            [Description("Front SIFZ")]
            NorvinorFrontSIFZ = Front_SIFZ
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
            CAN_FILE_TYPE = 2,

            /// <summary>
            /// The Type word XMLControl writes in the headers of 200_PathFinderConfig.fscfg and
            /// 201_PathFinderCan.fscfg.
            /// </summary>
            CONFIGURATOR = CONFIG_FILE_TYPE,
            CAN_CONFIGURATOR = CAN_FILE_TYPE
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
            /// The other names are the same keys as the app spells them (Default*, *_COLOR/STATE,
            /// Button_*). Keys are stored as Convert.ToString of the value, and .NET names a value
            /// by a binary search over the names sorted by value; this order makes that the first
            /// name of each key (BacklightLevel, ONInputColor, ...), which the tasks query.
            /// </summary>
            BacklightLevel = 0,
            BackLightLevel = BacklightLevel,
            DefaultContinuousColor = ONInputColor,
            ON_COLOR = ONInputColor,
            Button_Color_ON = ONInputColor,
            ONInputColor = 1,
            DefaultContinuousState = ONInputState,
            ON_STATE = ONInputState,
            ONInputState = 2,
            Button_State_ON = ONInputState,
            DefaultOtherColor = OFFInputColor,
            OFF_COLOR = OFFInputColor,
            OFFInputColor = 3,
            Button_Color_OFF = OFFInputColor,
            DefaultOtherState = OFFInputState,
            OFFInputState = 4,
            OFF_STATE = OFFInputState,
            Button_State_OFF = OFFInputState,
            RelayCommand = 5,
            FontFamily = 6,
            LabelFontSize = 7,
            DropDownFontSize = 8,
            TextBoxFontSize = 9,
            [Description("Beep on init")]
            SBI = 10,
            [Description("Beep on init")]
            SirenBeepOnInitialize = SBI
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

        /// <summary>
        /// Row status of the database tables; the tasks read the rows with Status 1.
        /// </summary>
        public enum Status
        {
            Active = 1
        }
        #endregion DatabaseService

        #region Device values

        /// <summary>
        /// MID (Modbus function) of the siren functions, M_CAR = 115.
        /// </summary>
        public enum ModbusFunctions_t
        {
            MFT_SIREN_FUNCTION = 0x73
        }

        /// <summary>
        /// MID of the siren shutdown threshold, the siren MID (M_CAR).
        /// </summary>
        public enum Blocks
        {
            Serial_Launch = (int)ModbusFunctions_t.MFT_SIREN_FUNCTION
        }

        /// <summary>
        /// PIDs of the siren settings (MID M_CAR). Horn ring, battery threshold, factory reset and
        /// beep on init are the PIDs the siren tab sends; the other three have no PID elsewhere in
        /// the code and take free PIDs of that range.
        /// </summary>
        public enum Settings_t
        {
            HORN_RING = 0x84,
            SIREN_BATTERY_THRESHOLD = 0xC9,
            SIREN_FACTORY_RESET = 0xD3,
            SIREN_SOUND_SHUTDOWN = 0xD7,
            START_SIREN_WITH_BEEP = 0xD8,
            SIREN_SOUND_RESET = 0xD9,
            MUTE_TONE = 0xDA
        }

        /// <summary>
        /// Data byte of a siren setting that is switched off or on.
        /// </summary>
        public enum SirenOFFON_t
        {
            SIREN_OFF = 0,
            SIREN_ON = 1
        }

        /// <summary>
        /// Battery threshold codes, one per quarter volt from 10.00 V to 12.00 V.
        /// </summary>
        public enum BatteryThreshold
        {
            BATTERY_10V = 0,
            BATTERY_10v25 = 1,
            BATTERY_10v5 = 2,
            BATTERY_10v75 = 3,
            BATTERY_11V = 4,
            BATTERY_11v25 = 5,
            BATTERY_11v5 = 6,
            BATTERY_11v75 = 7,
            BATTERY_12V = 8
        }

        /// <summary>
        /// PID of an ILS flash pattern (the flash PID of the lightbars and signal masters).
        /// </summary>
        public enum ILSSystemPID
        {
            FlashCode = 0x21
        }

        /// <summary>
        /// Pattern byte of the external relay flasher: the function number (1-11, the order of
        /// ExternalRelayViewModel.AddRelayFunctions and RelayFlasherCommands) in the low nibble,
        /// and bit 5 set for the alternate (A/B) flash. 0 is off.
        /// </summary>
        public enum FresherData
        {
            fpf75 = 0x01,
            fpf75Alt = 0x21,
            qf75 = 0x02,
            qf75Alt = 0x22,
            df150 = 0x03,
            df150Alt = 0x23,
            af = 0x04,
            afAlt = 0x24,
            hf = 0x05,
            hfAlt = 0x25,
            spf70 = 0x06,
            spf70Alt = 0x26,
            pf75 = 0x07,
            pf75Alt = 0x27,
            pf90 = 0x08,
            pf90Alt = 0x28,
            pf120 = 0x09,
            pf120Alt = 0x29,
            pf200 = 0x0A,
            pf200Alt = 0x2A,
            pf300 = 0x0B,
            pf300Alt = 0x2B
        }

        #endregion Device values

        #region Function ids

        /// <summary>
        /// The external relay's manual ON state: the PA640 ON status.
        /// </summary>
        public enum ButtonStatus
        {
            ManualOn = (int)PA640ButtonStatus.ON
        }

        /// <summary>
        /// Siren kind whose rows are addressed by the PA640 step (the step property type).
        /// </summary>
        public enum SirenType
        {
            ButtonPanel = (int)SirenPropertyType_t.STEP
        }

        /// <summary>
        /// Main function id of the input settings (siren shutdown) saved with the miscellaneous
        /// functions, which the siren-functions tab hands to the properties panel.
        /// </summary>
        public enum MainSirenFunctionId
        {
            Inputs = (int)MainSiren.MF
        }

        /// <summary>
        /// Tab (TabId) the siren shutdown threshold is saved in: the siren-functions tab.
        /// </summary>
        public enum FunctionBlockId
        {
            Siren_Shutdown = (int)TabTypes.SIREN_1
        }

        /// <summary>
        /// Ids of the step nodes under the button's properties node, as written with ConfigId 4
        /// and 5 (TreeItem.NumberOfSteps and NumberOfOffSteps).
        /// </summary>
        public enum TreeItemPositions
        {
            TYPE_Child_StepCount = (int)TreeItem.NumberOfSteps,
            TYPE_Child_StepOFFS = (int)TreeItem.NumberOfOffSteps
        }

        /// <summary>
        /// Polarity inputs of the global settings; the Description is the entry name.
        /// </summary>
        public enum SirenGlobalItemId
        {
            [Description("Siren On")]
            SirenOn = 1,
            [Description("Siren Off")]
            SirenOff = 2,
            [Description("Takedown On")]
            TakedownOn = 3,
            [Description("Takedown Off")]
            TakedownOff = 4,
            [Description("Rear Light")]
            RearLight = 5,
            [Description("Quarter Light")]
            QuarterLight = 6,
            [Description("Master Siren On")]
            MasterSirenOn = 7,
            [Description("Master Siren Off")]
            MasterSirenOff = 8
        }

        /// <summary>
        /// Channel choices of the AD/radio/remote audio/PA popup, the SirenChannelType values.
        /// </summary>
        public enum Channel1
        {
            Channel1 = (int)SirenChannelType.CHANNEL1
        }

        public enum Channel2
        {
            Channel2 = (int)SirenChannelType.CHANNEL2
        }

        public enum Both
        {
            BOTH = (int)SirenChannelType.BOTH
        }

        /// <summary>
        /// Popup kinds the content popup opens (PopupType's values).
        /// </summary>
        public enum FunctionsList
        {
            Siren = (int)PopupType.SIREN_FUNCTION
        }

        #endregion Function ids
    }
}
