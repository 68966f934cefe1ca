using System;
using System.Globalization;
using System.Windows.Data;
using Velraren.Net.Console.Strings;

namespace Velraren.Net.Console.Resources.Converters
{
    /// <summary>
    /// Shows a name that may be a resource reference: "@" and a key gives the key's text from the
    /// Strings resources, any other name is shown as it is.
    /// </summary>
    public class ResourceLookupConverter : IValueConverter
    {
        public static string Convert(string value)
        {
            return value.Lookup();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string;
            return name != null ? Convert(name) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
