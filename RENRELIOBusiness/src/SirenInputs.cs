/*
 * Numbers every input a siren rule can depend on, from keypad buttons and switches through CAN
 * slots to vehicle signals, and gives each a short Description label. A member without an explicit
 * value takes the previous value plus one, so BTN_1 is 0, SSW_1 is 9, CAN_1 is 29 and BTN_10 is
 * 50. Inserting or moving one of these members renumbers everything after it. The second half adds
 * aliases that reuse those numbers under other names, so two names can stand for one stored value.
 */
using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// The attribute makes TypeDescriptor.GetConverter return EnumDescriptionTypeConverter for this
    /// enum instead of the default EnumConverter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SirenInputs
    {
        /// <summary>
        /// BTN_1 to BTN_9 take 0 to 8; BTN_10 is not next to them and comes later, at 50.
        /// </summary>
        [Description("B1")]
        BTN_1,
        [Description("B2")]
        BTN_2,
        [Description("B3")]
        BTN_3,
        [Description("B4")]
        BTN_4,
        [Description("B5")]
        BTN_5,
        [Description("B6")]
        BTN_6,
        [Description("B7")]
        BTN_7,
        [Description("B8")]
        BTN_8,
        [Description("B9")]
        BTN_9,
        [Description("Slide Switch 1")]
        SSW_1,
        [Description("Slide Switch 2")]
        SSW_2,
        [Description("Slide Switch 3")]
        SSW_3,
        /// <summary>
        /// The rotary positions run backwards: RSW_5 is 12 and RSW_1 is 16, with RSW_6 and RSW_7
        /// following as 17 and 18.
        /// </summary>
        [Description("RADIO")]
        RSW_5,
        [Description("MANUAL")]
        RSW_4,
        [Description("WAIL")]
        RSW_3,
        [Description("YELP")]
        RSW_2,
        [Description("HF")]
        RSW_1,
        [Description("TONE 1")]
        RSW_6,
        [Description("TONE 2")]
        RSW_7,
        [Description("Volume")]
        VOLUME_SW,
        [Description("PARK")]
        PARK_DETECT,
        [Description("HORN")]
        HORN_PRESS_DETECT,
        [Description("MIC")]
        PTT_DETECT,
        [Description("IGN")]
        IGNITION_DETECT,
        [Description("IN1")]
        INPUT_1_DETECT,
        [Description("IN2")]
        INPUT_2_DETECT,
        [Description("IN3")]
        INPUT_3_DETECT,
        [Description("IN4")]
        INPUT_4_DETECT,
        [Description("BATT")]
        BATTERY_VOLTAGE_DETECT,
        /// <summary>
        /// The sixteen CAN slots take 29 through 44.
        /// </summary>
        [Description("CAN1")]
        CAN_1,
        [Description("CAN2")]
        CAN_2,
        [Description("CAN3")]
        CAN_3,
        [Description("CAN4")]
        CAN_4,
        [Description("CAN5")]
        CAN_5,
        [Description("CAN6")]
        CAN_6,
        [Description("CAN7")]
        CAN_7,
        [Description("CAN8")]
        CAN_8,
        [Description("CAN9")]
        CAN_9,
        [Description("CAN10")]
        CAN_10,
        [Description("CAN11")]
        CAN_11,
        [Description("CAN12")]
        CAN_12,
        [Description("CAN13")]
        CAN_13,
        [Description("CAN14")]
        CAN_14,
        [Description("CAN15")]
        CAN_15,
        [Description("CAN16")]
        CAN_16,
        [Description("Ambient light")]
        CONV_AMBIENT_LIGHT,
        [Description("Virtual")]
        SIREN_VIRTUAL_INPUT,
        /// <summary>
        /// SIREN_MAX_INPUTS is 47 by position; members declared after it, such as BTN_10 at 50, are
        /// numbered above it.
        /// </summary>
        [Description("Max Inputs")]
        SIREN_MAX_INPUTS,
        /// <summary>
        /// SIREN_INPUT_NONE is 48, not 0, so default(SirenInputs), which is 0, is BTN_1 rather than
        /// None.
        /// </summary>
        [Description("None")]
        SIREN_INPUT_NONE,
        [Description("Initialization")]
        SIREN_INITIALIZATION_INPUT,
        [Description("B10")]
        BTN_10,
        /// <summary>
        /// Vehicle signals offered as dependency inputs (51 on). VEH_EVENT_VALUE and
        /// CARBURATED_SPEED, next to each other, are the block that takes a number with the
        /// greater/less operators.
        /// </summary>
        [Description("Vehicle Event Value")]
        VEH_EVENT_VALUE,
        /// <summary>
        /// CARBURATED_SPEED is 52, one above VEH_EVENT_VALUE at 51; VEH_ENGINE_RUN through
        /// CAN_DEPENDENCY then take 53 to 69.
        /// </summary>
        [Description("Carburated Speed")]
        CARBURATED_SPEED,
        [Description("Engine Run")]
        VEH_ENGINE_RUN,
        [Description("Emergency On")]
        VEH_EMERGENCY_ON,
        [Description("Park Brake")]
        VEH_PARK_BRAKE,
        [Description("Right Turn")]
        VEH_RIGHT_TURN,
        [Description("Left Turn")]
        VEH_LEFT_TURN,
        [Description("Reverse")]
        VEH_REVERSE,
        [Description("Tail Lights")]
        VEH_TAIL_LIGHTS,
        [Description("Brake Lights")]
        VEH_BRAKE_LIGHTS,
        [Description("Work Lights")]
        VEH_WORK_LIGHTS,
        [Description("Fog Lights")]
        VEH_FOG_LIGHTS,
        [Description("Steady Burn Lights")]
        VEH_STEADY_BURN_LIGHTS,
        [Description("Marker Lights")]
        VEH_MARKER_LIGHTS,
        [Description("Amber Lights")]
        VEH_AMBER_LIGHTS,
        [Description("Vehicle Generic")]
        VEH_GENERIC,
        [Description("Indicator 1")]
        IND_1,
        [Description("Priority Input")]
        PRIORITY_INPUT,
        [Description("CAN Dependency")]
        CAN_DEPENDENCY,
        /// <summary>
        /// The OFF positions of the PA640 rotary dial (OFF) and slide switch (Off), which have
        /// no input of their own.
        /// </summary>
        [Description("OFF")]
        OFF,
        /// <summary>
        /// OFF is 70 and Off is 71: two separate values that differ only in case, both labelled
        /// OFF.
        /// </summary>
        [Description("OFF")]
        Off,
        /// <summary>
        /// The names the app gives the inputs above; each is the same input, with its
        /// Description.
        /// </summary>
        [Description("None")]
        UNDEFINED = SIREN_INPUT_NONE,
        /// <summary>
        /// Each alias below has an explicit value, so none of them advances the implicit numbering;
        /// INPUT_COUNT equals SIREN_MAX_INPUTS at 47.
        /// </summary>
        [Description("Max Inputs")]
        INPUT_COUNT = SIREN_MAX_INPUTS,
        [Description("B1")]
        Button1 = BTN_1,
        [Description("B2")]
        Button2 = BTN_2,
        [Description("B3")]
        Button3 = BTN_3,
        [Description("B4")]
        Button4 = BTN_4,
        [Description("B5")]
        Button5 = BTN_5,
        [Description("B6")]
        Button6 = BTN_6,
        [Description("B7")]
        Button7 = BTN_7,
        [Description("B8")]
        Button8 = BTN_8,
        [Description("B9")]
        Button9 = BTN_9,
        [Description("B10")]
        Button10 = BTN_10,
        /// <summary>
        /// Tone1 to Tone3 are the slide switches at 9 to 11, not the rotary tones; TONE1 and TONE2
        /// further down are RSW_6 and RSW_7, at 17 and 18.
        /// </summary>
        [Description("Slide Switch 1")]
        Tone1 = SSW_1,
        [Description("Slide Switch 2")]
        Tone2 = SSW_2,
        [Description("Slide Switch 3")]
        Tone3 = SSW_3,
        /// <summary>
        /// Off_1 is 71, the mixed-case Off, not OFF at 70.
        /// </summary>
        [Description("OFF")]
        Off_1 = Off,
        [Description("HF")]
        HF = RSW_1,
        [Description("YELP")]
        YELP = RSW_2,
        [Description("WAIL")]
        WAIL = RSW_3,
        [Description("MANUAL")]
        MANUAL = RSW_4,
        /// <summary>
        /// TWO names RSW_5, value 12, whose label is RADIO.
        /// </summary>
        [Description("RADIO")]
        TWO = RSW_5,
        [Description("TONE 1")]
        TONE1 = RSW_6,
        [Description("TONE 2")]
        TONE2 = RSW_7,
        [Description("PARK")]
        Park = PARK_DETECT,
        [Description("HORN")]
        Horn = HORN_PRESS_DETECT,
        [Description("MIC")]
        PTT = PTT_DETECT,
        /// <summary>
        /// Ignition and IGNITION both equal 23. Because several names share that value, ToString on
        /// 23 may give any of Ignition, IGNITION, Siren_Shutdown or IGNITION_DETECT.
        /// </summary>
        [Description("IGN")]
        Ignition = IGNITION_DETECT,
        [Description("IGN")]
        IGNITION = IGNITION_DETECT,
        /// <summary>
        /// The input whose OFF state shows the siren shutdown delay: the ignition.
        /// </summary>
        [Description("IGN")]
        Siren_Shutdown = IGNITION_DETECT,
        [Description("IN1")]
        Input_1 = INPUT_1_DETECT,
        [Description("IN2")]
        Input_2 = INPUT_2_DETECT,
        [Description("IN3")]
        Input_3 = INPUT_3_DETECT,
        [Description("IN4")]
        Input_4 = INPUT_4_DETECT,
        /// <summary>
        /// Battery_V closes the alias list at 28, the value of BATTERY_VOLTAGE_DETECT.
        /// </summary>
        [Description("BATT")]
        Battery_V = BATTERY_VOLTAGE_DETECT,
    }
}
