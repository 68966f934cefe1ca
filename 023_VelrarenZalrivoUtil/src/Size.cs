/*
 * Parses human-readable sizes such as "12 GB" or "1.5mb" into byte counts, using binary multiples
 * (KB = 1024). The pattern template is built once; each call fills in the culture's decimal
 * separator. The result is null when the text does not match, the number fails to parse, or the
 * unit is not in the table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace Velraren.Zalrivo.Util
{
    public static class Size
    {
        //examples: 
        //    12 GB
        //    10 KB
        //    1.5mb
        private static string _pattern;

        private static IDictionary<string, long> _sizeMappings;

        static Size()
        {
            // {0} becomes the escaped decimal separator and {{1,2}} becomes {1,2} after
            // String.Format; for the invariant culture the number class becomes [\d\.]+.
            _pattern = @"^\s*(?<size>[\d{0}]+)\s*(?<token>[BKMGTP]{{1,2}})\s*$";
            InitSizeMappings();
        }

        /// <summary>
        /// Tries to Parse the specified string.
        /// </summary>
        /// <param name="size">the size</param>
        /// <param name="culture">the culture</param>
        /// <returns></returns>
        public static long? TryParse(string size, CultureInfo culture)
        {
            // The thread's culture is swapped for the duration of the parse and put back at the
            // end.
            var prevCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;

            var pattern = String.Format(_pattern, Regex.Escape(culture.NumberFormat.NumberDecimalSeparator));

            var regex = new Regex(pattern, RegexOptions.IgnoreCase);

            long? result = null;

            var match = regex.Match(size);

            if (match.Success)
            {
                var groups = match.Groups;

                double n;
                if (Double.TryParse(groups["size"].Value, NumberStyles.Any, culture, out n))
                {
                    // The pattern also accepts pairs such as "BK"; they are missing from the table
                    // and yield null.
                    var token = groups["token"].Value.ToUpper();

                    if (_sizeMappings.ContainsKey(token))
                    {
                        // For example, "1.5mb" gives 1.5 × 1048576 = 1572864, and "12 GB" gives 12
                        // × 2^30 = 12884901888.
                        result = (long)Math.Round(n*_sizeMappings[token]);
                    }
                }
            }

            Thread.CurrentThread.CurrentCulture = prevCulture;

            return result;
        }

        /// <summary>
        /// Tries to Parse the specified string.
        /// </summary>
        /// <param name="size">the size.</param>
        /// <returns></returns>
        public static long? TryParse(string size)
        {
            var culture = Thread.CurrentThread.CurrentCulture;

            return TryParse(size, culture);
        }

        private static void InitSizeMappings()
        {
            _sizeMappings = new Dictionary<string, long>();

            _sizeMappings["B"] = 1L;
            _sizeMappings["KB"] = 1L << 10;
            _sizeMappings["MB"] = 1L << 20;
            _sizeMappings["GB"] = 1L << 30;
            _sizeMappings["TB"] = 1L << 40;
            _sizeMappings["PB"] = 1L << 50;
        }
    }
}
