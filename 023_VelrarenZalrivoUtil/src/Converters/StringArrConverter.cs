/*
 * A TypeConverter that turns comma-separated text into a trimmed string array and joins an array
 * back with commas. For example " a, b ,c" gives ["a","b","c"], and an empty string gives one
 * empty element. ConvertTo joins without spaces, so ["a","b"] gives "a,b".
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Globalization;

namespace Velraren.Zalrivo.Util.Converters
{
    public class StringArrConverter : TypeConverter
    {
        public const string SEPARATOR = ",";

        /// <summary>
        /// Any source type other than string is left to the base converter's answer.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (typeof(string).IsAssignableFrom(sourceType))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // value.GetType() throws NullReferenceException for a null value.
            if (typeof(string).IsAssignableFrom(value.GetType()))
            {
                string list = (string)value;
                string[] components = list.Split(new[] { SEPARATOR }, StringSplitOptions.None);
                return components.Select(x => x.Trim()).ToArray();
            }

            // Non-string input raises NotSupportedException here instead of going to the base
            // class.
            throw new NotSupportedException("Conversion not supported!");
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (typeof(string).IsAssignableFrom(destinationType))
            {
                // Throws InvalidCastException unless value is a string array. An element holding a
                // comma reads back as two elements.
                string[] list = (string[])value;

                return string.Join(SEPARATOR, list);
            }

            throw new NotSupportedException("Destination type not supported!");
        }
    }
}
