using System;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    /// <summary>
    /// Builds the REG_MULTI_SZ form that the remote installation engine takes for its lists: each
    /// item ends with a NUL and one more NUL ends the list, so "a" and "b" give "a\0b\0\0".
    /// </summary>
    internal static class MultiSz
    {
        public static string AsMultiSz(string item)
        {
            return AsMultiSz(new[] { item });
        }

        /// <summary>
        /// A null item is written as an empty one, which the engine reads as the end of the list.
        /// </summary>
        public static string AsMultiSz(IEnumerable<string> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            return string.Concat(items.Select(item => item + '\0')) + '\0';
        }
    }
}
