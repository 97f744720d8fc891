using System.ComponentModel;

namespace RENRELIO.Business
{
    /// <summary>
    /// The themes are numbered from 1; default(ThemeType), which is 0, is None, the unset theme.
    /// Light and Dark are the names TopMenuViewModel uses.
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
