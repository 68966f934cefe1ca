/*
 * Small LINQ-style helpers over sequences: wrapping one in an ObservableCollection, finding a
 * position by predicate, bulk-adding to a HashSet, rendering a bracketed list and running an
 * action per item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace Velraren.Zalrivo.Util
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        /// <summary>
        /// Returns the zero-based position of the first item matching the predicate, or -1. For {
        /// 3, 5, 7 } and x &gt; 4 the loop stops at 5 and returns 1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source must not be null");
            }
            int i = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return i;

                i++;
            }
            return -1;
        }

        public static void AddRange<T>(this HashSet<T> source, IEnumerable<T> collection)
        {
            // HashSet doesn't have AddRange
            foreach (T t in collection)
            {
                source.Add(t);
            }
        }

        /// <summary>
        /// Joins each item's ToString with ", " inside parentheses: { 1, 2, 3 } gives "(1, 2, 3)"
        /// and an empty sequence gives "()".
        /// </summary>
        public static string ToDebugString<T>(this IEnumerable<T> source)
        {
            var builder = new StringBuilder();

            builder.Append("(");
            int i = 0;

            foreach (var t in source)
            {
                if (i != 0)
                {
                    builder.Append(", ");
                }

                builder.Append(t.ToString());
                i++;
            }

            builder.Append(")");

            return builder.ToString();
        }

        /// <summary>
        /// Runs the action on every item at once, not lazily, then returns the same source so calls
        /// can be chained.
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action.Invoke(item);
            }
            return source;
        }
    }
}
