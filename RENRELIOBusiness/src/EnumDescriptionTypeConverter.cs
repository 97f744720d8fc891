using System;
using System.ComponentModel;
using System.Globalization;

namespace RENRELIO.Business
{
    /// <summary>
    /// Shows an enum value as its Description, or its name when it has none.
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        /// <summary>
        /// Converts an enum value to its Description for display.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
            {
                var attribute = CommonHelpers.GetAttributeOfType<DescriptionAttribute>((Enum)value);
                return attribute != null ? attribute.Description : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
