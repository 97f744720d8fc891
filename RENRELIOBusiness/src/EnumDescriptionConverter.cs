namespace RENRELIO.Business
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;

    /// <summary>
    /// Gets the string value for a given enumerator value.
    /// </summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// Converts an enum display name.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be an enum; any other boxed type fails this cast with
            // InvalidCastException.
            return CommonHelpers.GetAttributeOfType<DescriptionAttribute>((Enum)value).Description;
        }

        /// <summary>
        /// Binding is one-way: editing the target never produces an enum value, only an empty
        /// string.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
