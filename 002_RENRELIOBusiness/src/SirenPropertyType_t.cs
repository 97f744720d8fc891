using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// Implicit values: TOGGLE 0, STEP 1, MOMENTARY 2. Reordering the members changes them.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SirenPropertyType_t
    {
        [Description("Push ON/OFF")]
        TOGGLE,
        [Description("Step")]
        STEP,
        [Description("Momentary")]
        MOMENTARY
    };
}
