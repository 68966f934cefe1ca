using System;
using System.Globalization;
using System.Linq;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Reads the console's texts from the Strings resources: by key, or for an enum value through
    /// the Localization key on its member.
    /// </summary>
    public static class ResourceMapper
    {
        private static readonly object _lock = new object();
        private static Type[] _localizedEnums;

        public static string GetString(string key)
        {
            return Strings.Strings.ResourceManager.GetString(key, Strings.Strings.Culture);
        }

        /// <summary>
        /// The enum is found by its type name among the localized enums loaded. A value whose
        /// member has no text falls back to the member's name, and a value of no known member to
        /// its number.
        /// </summary>
        public static string GetLocalizedEnum(string enumTypeName, int value)
        {
            var enumType = FindLocalizedEnum(enumTypeName);
            if (enumType == null)
                return value.ToString(CultureInfo.InvariantCulture);

            // Read each time in the current culture, so a change of language shows at once.
            var texts = EnumHelper.GetLocalizedDictionary(enumType, Strings.Strings.ResourceManager,
                                                          Strings.Strings.Culture ?? CultureInfo.CurrentUICulture);
            string text;
            if (texts != null && texts.TryGetValue(value, out text) && !string.IsNullOrEmpty(text))
                return text;

            return Enum.GetName(enumType, value) ?? value.ToString(CultureInfo.InvariantCulture);
        }

        private static Type FindLocalizedEnum(string enumTypeName)
        {
            lock (_lock)
            {
                // The library's loader reads the program's folder once, as the server does for
                // its GetLocalizedEnum; only enums with Localization keys count, so a framework
                // enum of the same name (TaskStatus) is not taken.
                if (_localizedEnums == null)
                    _localizedEnums = new LocalizedEnumLoader(null).MatchingTypes;
                return _localizedEnums.FirstOrDefault(type => type.Name == enumTypeName);
            }
        }
    }
}
