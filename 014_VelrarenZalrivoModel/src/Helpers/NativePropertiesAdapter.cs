/*
 * Maps native properties by their path and converts property values between strings and bool or
 * int, with bools written as "1" and "0". The constructor indexes the given properties once, and
 * FindProperty looks them up afterwards, while the Convert methods do not use that map.
 */
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Model.Helpers
{
    public class NativePropertiesAdapter
    {
        readonly Dictionary<string, NativeProperty> _propertyMappings;

        public NativePropertiesAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
                throw new ArgumentNullException("nativeProperties");
            _propertyMappings = new Dictionary<string, NativeProperty>();

            // Add throws on a repeated PropertyPath, so each path must be unique across the input.
            foreach (NativeProperty nativeProperty in nativeProperties)
                _propertyMappings.Add(nativeProperty.PropertyPath, nativeProperty);
        }

        public NativeProperty FindProperty(string propertyPath)
        {
            NativeProperty nativeProperty;
            _propertyMappings.TryGetValue(propertyPath, out nativeProperty);

            // TryGetValue leaves the out value null when the path is absent, so a missing path
            // throws instead of returning null.
            if (nativeProperty == null)
                throw new ArgumentException("There is no native property with path " + propertyPath);

            return nativeProperty;
        }

        public bool ConvertToBool(string propertyValue)
        {
            int number;
            if (Int32.TryParse(propertyValue, out number))
            {
                // "1" gives true and "0" gives false, "5" throws here, and "abc" fails parsing and
                // throws below.
                if (number > 1)
                    throw new InvalidOperationException("Property value must be string with value 0 or 1. Input: " + propertyValue);
                return number == 1;
            }
            
            throw new InvalidOperationException("Cannot convert input string, property value must be string with value 0 or 1. Input:" + propertyValue);

        }

        public int ConvertToInt(string propertyValue)
        {
            int number;
            if (Int32.TryParse(propertyValue, out number))
                return number;
            
            throw new InvalidOperationException("Cannot convert input string to number: " + propertyValue);

        }

        public string ConvertToString(bool value)
        {
            return value ? "1" : "0";
        }

        public string ConvertToString(int value)
        {
            return value.ToString();
        }
    }
}
