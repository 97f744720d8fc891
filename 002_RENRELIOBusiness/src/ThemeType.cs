using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// Numbering starts at 1, so default(ThemeType), which is 0, matches no named member.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ThemeType
    {
        [Description("White Mode")]
        LIGHT = 1,
        [Description("Dark Mode")]
        DARK = 2
    };
}
