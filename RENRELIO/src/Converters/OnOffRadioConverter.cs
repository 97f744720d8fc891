using System;
using System.Globalization;
using System.Windows.Data;

namespace RENRELIO.Converters
{
    /// <summary>
    /// Binds an ON/OFF pair of radio buttons to one bool? IsChecked: the ConverterParameter "True"
    /// marks the ON button, "False" the OFF button, and null leaves both unticked.
    /// </summary>
    public class OnOffRadioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value == System.Convert.ToBoolean(parameter);
        }

        /// <summary>
        /// Only the button that gets ticked writes its value; the one the group unticks writes
        /// nothing, so the option is set once per click.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? (object)System.Convert.ToBoolean(parameter) : Binding.DoNothing;
        }
    }
}
