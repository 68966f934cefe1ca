using System.Globalization;
using Velraren.Net.Console.Strings;

namespace Velraren.Zalrivo.Service.Database
{
    public static class LocalizationExtensions
    {
        /// <summary>
        /// "@L0853" gives the invariant text of the resource L0853; any other text, and a key with
        /// no resource, is returned as it is.
        /// </summary>
        public static string TryLocalizeInvariant(this string value)
        {
            if (value == null || !value.StartsWith("@"))
            {
                return value;
            }
            return Strings.ResourceManager.GetString(value.Substring(1), CultureInfo.InvariantCulture) ?? value;
        }
    }
}
