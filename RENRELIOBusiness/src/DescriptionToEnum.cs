namespace RENRELIO.Business
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Description to enum
    /// </summary>
    public static class DescriptionToEnum
    {
        /// <summary>
        /// Gets the value from description.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        public static T GetValueFromDescription<T>(object description)
        {
            //// if the given value is valid
            if (!CommonHelpers.IsEmpty(Convert.ToString(description)))
            {
                //// get the type
                var type = typeof(T);

                //// if the generic T, is not of enum then thrown an invalid exception
                if (!type.IsEnum)
                {
                    // The check runs only after the description is found non-empty, so an empty
                    // input returns default(T) even when T is not an enum.
                    throw new InvalidOperationException();
                }

                //// validate the fields
                foreach (var field in type.GetFields())
                {
                    //// get the description attribute in an enum
                    var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                    
                    //// if attribute is valid then
                    if (attribute != null)
                    {
                        //// compare the give description with attribute value 
                        //// if equal then return the value
                        if (attribute.Description == Convert.ToString(description))
                        {
                            // Members that have a Description match only by that text and never by
                            // their own name, e.g. RotaryDialType "TONE 1" gives TONE_1 but
                            // "TONE_1" gives default.
                            return (T)field.GetValue(null);
                        }
                    }
                    else
                    {
                        //// if the given name and the enum field name is same then return the enum value 
                        if (field.Name == Convert.ToString(description))
                        {
                            // Members without a Description match by exact, case-sensitive name,
                            // e.g. MainSiren "TONES" gives TONES. MainSiren "Tones" matches
                            // nothing, because Display names are not read.
                            return (T)field.GetValue(null);
                        }
                    }
                }
            }
            // No match and empty input both return default(T), which is the 0 value of the enum.
            // For enums such as SMType with no 0 member this is not a named value.
            return default(T);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="enumerationValue">The enumeration value.</param>
        /// <returns>
        /// The result of description
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// enumerationValue;String is expected
        /// </exception>
        public static string GetDescription(object enumerationValue)
        {
            // Null input throws NullReferenceException here before the enum check.
            var type = enumerationValue.GetType();

            if (!type.IsEnum)
            {
                // Non-enum input is rejected with ArgumentException rather than returning null.
                throw new ArgumentException(string.Format("{0} must be of Enum type", "enumerationValue"), "enumerationValue");
            }

            // For a value not declared in the enum, ToString gives the number, GetMember finds
            // nothing, and the number is returned as text.
            var memberInfo = type.GetMember(enumerationValue.ToString());
            if (memberInfo.Length > 0)
            {
                var attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes.Length > 0)
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            // Without a Description the member name is returned, e.g. MainSiren.TONES gives
            // "TONES", not its Display name "Tones".
            return enumerationValue.ToString();
        }
    }
}
