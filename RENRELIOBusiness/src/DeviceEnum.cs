/*
 * CanBusId numbers bus A and bus B implicitly as 0 and 1; CanFrameFormat fixes standard 0 and
 * extended 1 explicitly, so reordering its members keeps those values.
 */
using System.ComponentModel;

namespace RENRELIO.Business
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CanBusId
    {
        [Description("Bus A")]
        CAN_BUS_A,
        [Description("Bus B")]
        CAN_BUS_B
    };

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CanFrameFormat
    {
        [Description("Standard Frame")]
        CAN_STANDARD_FRAME = 0,
        [Description("Extended Frame")]
        CAN_EXTENDED_FRAME = 1
    };
}
