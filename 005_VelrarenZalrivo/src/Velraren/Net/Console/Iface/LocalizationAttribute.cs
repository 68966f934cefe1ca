/*
 * Attaches a localization key to an enum field and reads that key back from an enum value by
 * reflection.
 */
using System;

namespace Velraren.Net.Console.Iface
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class LocalizationAttribute : Attribute
    {
        public string Key { get; private set; }

        public LocalizationAttribute(string key)
        {
            // A null key is rejected at construction, so Key is never null.
            if (key == null)
                throw new ArgumentNullException();
            Key = key;
        }

        public static string RetrieveKey(object value)
        {
            if (value == null)
                throw new ArgumentNullException();

            Type type = value.GetType();
            if (!type.IsEnum)
                throw new ArgumentException("Parsed value is not enum.");

            var memInfo = type.GetMember(value.ToString());
            var attributes = memInfo[0].GetCustomAttributes(true);
            // Only the first attribute returned is checked. If the member has no attributes or the
            // first is not a LocalizationAttribute, the result is an empty string.
            if (attributes.Length > 0 && attributes[0] is LocalizationAttribute)
                return ((LocalizationAttribute)attributes[0]).Key;

            return string.Empty;
        }
    }
}
