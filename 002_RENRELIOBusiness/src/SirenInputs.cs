using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// Every value is implicit and follows the order of declaration. For example, BTN_1 through
    /// BTN_9 are 0 to 8, SSW_1 is 9 and CAN_1 is 29. Inserting or moving a member shifts every
    /// value after it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SirenInputs
    {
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
        /// The rotary positions are declared out of number order: RSW_5 is 12, RSW_4 is 13 and
        /// RSW_1 is 16, followed by RSW_6 at 17.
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
        /// SIREN_MAX_INPUTS is 47, so members declared after it hold higher numbers than it.
        /// </summary>
        [Description("Max Inputs")]
        SIREN_MAX_INPUTS,
        [Description("None")]
        SIREN_INPUT_NONE,
        [Description("Initialization")]
        SIREN_INITIALIZATION_INPUT,
        /// <summary>
        /// BTN_10 comes after SIREN_INITIALIZATION_INPUT (49), so its value is 50, not 9.
        /// </summary>
        [Description("B10")]
        BTN_10,
    }
}
