using System;
using System.Globalization;
using System.Windows.Data;

namespace RENRELIO.Converters
{
    /// <summary>
    /// Hands the bound values on as one object array, for the commands that take
    /// object[] { name, isChecked } as their parameter (signal master types and versions, external
    /// relays).
    /// </summary>
    public class CommandParameterConverter : IMultiValueConverter
    {
        /// <summary>
        /// A copy is returned, so the command keeps the values of the click it was raised for.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
