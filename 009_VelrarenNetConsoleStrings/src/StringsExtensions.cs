/*
 * Resolves resource text: Lookup treats a leading "@" as a key marker, and GetDebugString prefixes
 * a localized value with its key.
 */
using System;
using System.Linq;
using System.Resources;
using System.Text;
using System.Globalization;

namespace Velraren.Net.Console.Strings
{
    public static class StringsExtensions
    {
        public static string GetDebugString(this ResourceManager manager, string key, CultureInfo cultureInfo)
        {
            return string.Format("[{0}] {1}", key, manager.GetString(key, cultureInfo));
        }

        public static string Lookup(string value)
        {
            if (value.StartsWith("@"))
            {
                // Every leading "@" is removed, so "@@Name" looks up "Name".
                string key = value.TrimStart('@');

                if (string.IsNullOrEmpty(key))
                {
                    // A bare "@" or "@@" leaves no key, so the input comes back unchanged.
                    return value;
                }
                else
                {
                    return Strings.ResourceManager.GetString(key);
                }
            }
            else
            {
                return value;
            }
        }
    }
}
