using System;
using System.Globalization;
using System.Windows.Data;

namespace RENRELIO.Converters
{
    /// <summary>
    /// Shows a bool? that is still null as an unticked box, so the first click ticks it; the box's
    /// value goes back unchanged, false included.
    /// </summary>
    public class NullAsFalseConverter : IValueConverter
    {
        /// <summary>
        /// True ticks the box; false and null leave it unticked.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value);
        }

        /// <summary>
        /// The box's value, unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
