using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace Velraren.Zalrivo.Util
{
    public static class StringExtensions
    {
        /// <summary>
        /// Formats the value of the current string instance using the specified replacement string.
        /// </summary>
        /// <param name="format">String to replace</param>
        /// <param name="source">Replace of all "{0}" with provided string</param>
        /// <returns>Copy of format in which the format items
        /// have been replaced by the format objects.</returns>
        /// <remarks>This method formats the string using the passed
        /// object. See <a href="javascript:CallStaticFunction('Microsoft.Help.Runtime.HelpRuntime','LoadKeywordPage', 'System.IFormattable.ToString','list','overloadlist');">System.IFormattable.ToString</a>
        /// for more information about how this method
        /// replaces the format items with the object's formatted
        /// values.</remarks>
        public static string FormatWith(this string format, object source)
        {
            return FormatWith(format, null, source);
        }

        /// <summary>
        /// Formats the value of the current string instance using the specified provider and
        /// replacement string.
        /// </summary>
        /// <param name="format">String to replace</param>
        /// <param name="provider">Describe Format Provider</param>
        /// <param name="source">Replace of all "{0}" with provided string</param>
        /// <returns>Copy of format in which the format items
        /// have been replaced by the format objects.</returns>
        /// <remarks>This method formats the string using the passed
        /// object. See <a href="javascript:CallStaticFunction('Microsoft.Help.Runtime.HelpRuntime','LoadKeywordPage', 'System.IFormattable.ToString','list','overloadlist');">System.IFormattable.ToString</a>
        /// for more information about how this method
        /// replaces the format items with the object's formatted
        /// values.</remarks>
        public static string FormatWith(this string format, IFormatProvider provider, object source)
        {
            if (format == null)
                throw new ArgumentNullException("format");

            // Example: "{Name:d} {{0}}" matches both placeholders. Escaped double braces are still
            // evaluated and then kept doubled, so string.Format prints them literally.
            var r = new Regex(@"(?<start>\{)+(?<property>[\w\.\[\]]+)(?<format>:[^}]+)?(?<end>\})+",
                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

            var values = new List<object>();
            string rewrittenFormat = r.Replace(format, delegate(Match m)
            {
                Group startGroup = m.Groups["start"];
                Group propertyGroup = m.Groups["property"];
                Group formatGroup = m.Groups["format"];
                Group endGroup = m.Groups["end"];

                // "0" refers to the source itself; any other name is a property path resolved
                // through DataBinder.Eval, e.g. "Address.City" or "Items[0]".
                values.Add((propertyGroup.Value == "0") ? source : DataBinder.Eval(source, propertyGroup.Value));

                // The placeholder is renumbered to its position in values, and its braces and
                // format suffix are kept, so "{Name:x}" becomes "{0:x}".
                return new string('{', startGroup.Captures.Count) + (values.Count - 1) + formatGroup.Value
                    + new string('}', endGroup.Captures.Count);
            });

            // A null provider makes string.Format use the current culture.
            return string.Format(provider, rewrittenFormat, values.ToArray());
        }

        /// <summary>
        /// Combines with specified string that will be prepended to this string
        /// </summary>
        /// <param name="source">source string</param>
        /// <param name="prefix">string to be prended</param>
        /// <returns></returns>
        public static string PrependWith(this string source, string prefix)
        {
            return prefix + source;
        }

        /// <summary>
        /// Creates a base-64 string representation of the string
        /// </summary>
        /// <param name="source">source string</param>
        /// <returns>base-64 encoded string</returns>
        public static string ToBase64String(this string source)
        {
            var data = Encoding.UTF8.GetBytes(source);
            // UrlTokenEncode produces URL-safe base64 with a trailing padding-count digit, not
            // standard base64, so only FromBase64String here can decode it.
            return HttpServerUtility.UrlTokenEncode(data);
        }

        /// <summary>
        /// Creates a string from base-64 encoded string
        /// </summary>
        /// <param name="source">source string to decode</param>
        /// <returns>string that contains decoded data</returns>
        public static string FromBase64String(this string source)
        {
            // Invalid input makes UrlTokenDecode fail or return null; a null result would make
            // GetString throw.
            var data = HttpServerUtility.UrlTokenDecode(source);
            return Encoding.UTF8.GetString(data);
        }
    }
}
