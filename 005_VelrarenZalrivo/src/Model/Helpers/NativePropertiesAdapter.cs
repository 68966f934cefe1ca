using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Model.Helpers
{
    /// <summary>
    /// Maps each NativeProperty by its PropertyPath, and converts between text values and bool or
    /// int. Booleans are written as "0" or "1".
    /// </summary>
    public class NativePropertiesAdapter
    {
        private readonly Dictionary<string, NativeProperty> _propertyMappings;

        /// <summary>
        /// Use native properties for current platform to map model upon them
        /// </summary>
        /// <param name="nativeProperties"></param>
        public NativePropertiesAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
                throw new ArgumentNullException("nativeProperties");

            this._propertyMappings = new Dictionary<string, NativeProperty>();
            foreach (var nativeProperty in nativeProperties)
            {
                // Dictionary.Add throws on a duplicate or null PropertyPath, so construction fails
                // instead of one mapping replacing another.
                _propertyMappings.Add(nativeProperty.PropertyPath, nativeProperty);
            }
        }

        public NativeProperty FindProperty(string propertyPath)
        {
            NativeProperty property;
            // A null propertyPath makes TryGetValue throw ArgumentNullException. A path that is
            // not mapped throws ArgumentException below.
            _propertyMappings.TryGetValue(propertyPath, out property);
            if (property == null)
            {
                throw new ArgumentException("There is no native property with path " + propertyPath);
            }
            return property;
        }

        /// <summary>
        /// Convenience method to convert property value to boolean. Throws an exception if
        /// value is something different than 0 or 1
        /// </summary>
        /// <param name="propertyValue">1 or 0</param>
        /// <returns>True is value is 1, False if value is 0</returns>
        public bool ConvertToBool(string propertyValue)
        {
            int intValue;
            // Null, non-numeric or out-of-range text fails TryParse and ends in
            // InvalidOperationException.
            if(int.TryParse(propertyValue, out intValue))
            {
                if(intValue > 1)
                {
                    throw new InvalidOperationException("Property value must be string with value 0 or 1. Input: " + propertyValue);
                }
                return intValue == 1;
            }
            throw new InvalidOperationException("Cannot convert input string, property value must be string with value 0 or 1. Input:" + propertyValue);
        }

        public int ConvertToInt(string propertyValue)
        {
            int value;
            // Null, non-numeric or out-of-range text, for example "2147483648", throws
            // InvalidOperationException.
            if (int.TryParse(propertyValue, out value))
            {
                return value;
            }
            throw new InvalidOperationException("Cannot convert input string to number: " + propertyValue);
        }

        /// <summary>
        /// Convenience method to convert bool value to string with service specific format
        /// </summary>
        /// <param name="value">Boolean value</param>
        /// <returns>Either "0" or "1"</returns>
        public string ConvertToString(bool value)
        {
            return value ? "1" : "0";
        }

        public string ConvertToString(int value)
        {
            // int.ToString and int.TryParse both use the current culture, so a value written here
            // parses back under the same culture.
            return value.ToString();
        }
    }
}
