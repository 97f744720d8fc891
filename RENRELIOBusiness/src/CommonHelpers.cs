using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace RENRELIO.Business
{
    /// <summary>
    /// Helpers shared by the app and the business library.
    /// </summary>
    public static class CommonHelpers
    {
        /// <summary>
        /// Gets the attribute of type T on an enum member, or null when no member of that value has
        /// it. Where several names share the value, the first of them that carries the attribute
        /// gives it.
        /// </summary>
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => Equals(field.GetValue(null), enumVal))
                .Select(field => field.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault())
                .FirstOrDefault(attribute => attribute != null);
        }

        /// <summary>
        /// True when the text is null or empty.
        /// </summary>
        public static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Packs bits (0 or 1 each) into a byte, element 0 being the most significant bit.
        /// </summary>
        public static byte ConvertByteArraytoByte(byte[] bits)
        {
            int result = 0;
            foreach (byte bit in bits)
            {
                result = (result << 1) | (bit & 1);
            }
            return (byte)result;
        }

        /// <summary>
        /// Compares two byte arrays element by element.
        /// </summary>
        public static bool ByteArrayCompare(byte[] first, byte[] second)
        {
            return first.SequenceEqual(second);
        }

        /// <summary>
        /// Copies a sequence into a new ObservableCollection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }

    /// <summary>
    /// Boolean constants the view models compare against.
    /// </summary>
    public static class ConvergenceConstants
    {
        public const bool TRUE = true;
        public const bool FALSE = false;
    }
}
