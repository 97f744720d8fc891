using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// Implicit values: TOGGLE 0, STEP 1, MOMENTARY 2. Reordering the members changes them.
    /// The names after STEP are STEP as the view models name it (rows addressed by the PA640
    /// step); MOMENTARY follows them and stays 2. The name .NET gives value 1 (a binary search
    /// over the names sorted by value) is the eighth, TORDALOR_PROP_PA640_SIREN: upper case, so
    /// XMLControl's Enum.Parse of the upper-cased name finds it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SirenPropertyType_t
    {
        [Description("Push ON/OFF")]
        TOGGLE,
        [Description("Step")]
        STEP,
        [Description("Step")]
        All_Driver = STEP,
        [Description("Step")]
        IndividualOutput = STEP,
        [Description("Step")]
        LinearPatternPattenSelection = STEP,
        [Description("Step")]
        OutputStep = STEP,
        [Description("Step")]
        PA1000Siren_e = STEP,
        [Description("Step")]
        PA640 = STEP,
        [Description("Step")]
        TORDALOR_PROP_PA640_SIREN = STEP,
        [Description("Step")]
        PA640_TYPE = STEP,
        [Description("Step")]
        SG_Speaker_2 = STEP,
        [Description("Step")]
        SIREN_PROPERTY_ALLPRIMARY = STEP,
        [Description("Step")]
        SIREN_SIMPLE = STEP,
        [Description("Step")]
        Sequence = STEP,
        [Description("Step")]
        Siren_PT_PA640 = STEP,
        [Description("Step")]
        Stand_Alone = STEP,
        [Description("Momentary")]
        MOMENTARY
    };
}
