using System;
using System.Globalization;
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    public static class StringExtensionsShared
    {
        /// <summary>
        /// Removes the prefix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        public static string RemovePrefix(this string source, string prefix, bool ignoreCase, CultureInfo cultureInfo)
        {
            // The comparison is culture-aware. When the prefix is absent a clone of the source is
            // returned.
            return source.StartsWith(prefix, ignoreCase, cultureInfo) ? source.RemovePrefix(prefix.Length) : (string)source.Clone();
        }

        /// <summary>
        /// Removes the prefix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="prefix">The prefix.</param>
        /// <returns></returns>
        public static string RemovePrefix(this string source, string prefix)
        {
            return RemovePrefix(source, prefix, false, Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Removes the prefix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public static string RemovePrefix(this string source, int count)
        {
            // Throws ArgumentOutOfRangeException if count is negative or exceeds the length.
            return source.Substring(count, source.Length - count);
        }

        /// <summary>
        /// Removes the suffix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public static string RemoveSuffix(this string source, int count)
        {
            // Throws ArgumentOutOfRangeException if count is negative or exceeds the length.
            return source.Substring(0, source.Length - count);
        }

        /// <summary>
        /// Removes the suffix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns></returns>
        public static string RemoveSuffix(this string source, string suffix)
        {
            return RemoveSuffix(source, suffix, false, Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Removes the suffix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="suffix">The suffix.</param>
        /// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        public static string RemoveSuffix(this string source, string suffix, bool ignoreCase, CultureInfo cultureInfo)
        {
            // Removes suffix.Length characters, which can differ from the matched text length
            // under culture-aware comparison.
            return source.EndsWith(suffix, ignoreCase, cultureInfo) ? source.RemoveSuffix(suffix.Length) : (string)source.Clone();
        }
    }
}
