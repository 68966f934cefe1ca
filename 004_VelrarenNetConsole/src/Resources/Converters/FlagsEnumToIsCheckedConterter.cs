using System;
using System.Windows.Data;

namespace Velraren.Net.Console.Resources.Converters
{
    /// <summary>
    /// Converts a Flags enum to a boolean used for radio buttons and checkboxes
    /// </summary>
    public class FlagsEnumToIsCheckedConterter : IValueConverter
    {
        private int _targetValue;

        /// <summary>
        /// Converts Enum to bool
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter names an enum member of the bound value's type; a null value or
            // parameter throws.
            int compareTo = (int)Enum.Parse(value.GetType(), parameter.ToString(), false);
            // The last converted value is remembered so ConvertBack can toggle against it; one
            // instance shared by several bindings mixes their values.
            _targetValue = (int)value;
            // True if any bit of the parameter is set, e.g. value 5 with parameter 4 gives true.
            return ((compareTo & _targetValue) != 0);
        }

        /// <summary>
        /// Converts bool to Enum (Only used for radio buttons, which sets its binding two-way - HACK: no error checking)
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // XOR toggles the parameter's bits regardless of the incoming bool, e.g. 5 ^ 4 gives
            // 1.
            _targetValue = _targetValue ^ (int)Enum.Parse(targetType, parameter.ToString(), false);
            return Enum.Parse(targetType, _targetValue.ToString(), true);
        }
    }
}
