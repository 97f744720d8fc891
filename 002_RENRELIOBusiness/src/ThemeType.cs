using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// Numbering starts at 1, so default(ThemeType), which is 0, matches no named member.
    /// None names that unset 0; Light and Dark are the names TopMenuViewModel uses.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ThemeType
    {
        [Description("White Mode")]
        LIGHT = 1,
        [Description("Dark Mode")]
        DARK = 2,
        None = 0,
        [Description("White Mode")]
        Light = LIGHT,
        [Description("Dark Mode")]
        Dark = DARK
    };
}
