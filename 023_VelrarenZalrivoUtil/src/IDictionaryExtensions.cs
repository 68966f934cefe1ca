/*
 * Casts a non-generic dictionary entry to T; a stored value of another type throws
 * InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    public static class IDictionaryExtensions
    {
        public static T GetValue<T>(this IDictionary source, object key)
        {
            return (T)source[key];
        }
    }
}
