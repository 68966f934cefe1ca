/*
 * Base class of reusable checks that decide whether one item passes a filter. One check is a
 * free-text search over chosen string properties; the others are inclusion or exclusion tests
 * against a set of values. Subclasses combine these protected checks, and an empty search pattern
 * or an empty value set lets the item through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velraren.Zalrivo.Util
{
    public class Filter<T> where T : class
    {
        protected bool BySearchPattern(T itemToFilter, string searchPattern, bool isCaseSensitive, params Func<T, string>[] targets)
        {
            if (string.IsNullOrEmpty(searchPattern))
            {
                // filter can't fail (there is nothing to filter)
                return true;
            }
            var stringComparison = isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var sb = new StringBuilder();
            foreach (var value in targets)
            {
                // Each value is followed by "##" so a pattern cannot match across neighbouring
                // values. "Alice" and "Admin" give "Alice##Admin##", in which "ceAd" finds
                // nothing.
                sb.Append(value.Invoke(itemToFilter) + "##");
            }
            var subStringFilterGroup = sb.ToString();
            if (string.IsNullOrEmpty(subStringFilterGroup) == false)
            {
                // get filter parts delimited by comma
                var filterParts = searchPattern.Split(',');
                // remove blank strings
                var filteringPatterns = filterParts.Where(part => !string.IsNullOrWhiteSpace(part));
                // search whether any pattern is in the concatenated values
                return filteringPatterns.Any(part => subStringFilterGroup.IndexOf(part, stringComparison) != -1);
            }
            // Reached only when no target selectors were passed.
            return false;
        }

        protected bool ByItem<TType>(T itemToFilter, IEnumerable<TType> filteringCollection, Func<T, TType> filteredItem, FilterOption option)
        {
            if (filteringCollection.Count() == 0)
            {
                return true;
            }
            var item = filteredItem(itemToFilter);
            var isInFilteringCollection = filteringCollection.Contains(item);
            return SatisfyCondition(itemToFilter, isInFilteringCollection, option);
        }

        protected bool ByCollection<TType>(T itemToFilter, IEnumerable<TType> filteringCollection, Func<T, IEnumerable<TType>> filteredCollection, FilterOption option)
        {
            if (filteringCollection.Count() == 0)
            {
                return true;
            }
            var collection = filteredCollection(itemToFilter);
            // Passes the membership test when any element of the item's own collection appears
            // among the filtering values.
            var isInFilteringCollection = collection.Any(x => filteringCollection.Contains(x));
            return SatisfyCondition(itemToFilter, isInFilteringCollection, option);
        }

        /// <summary>
        /// Excluded rejects members and Included rejects non-members. Any other option accepts the
        /// item whatever its membership.
        /// </summary>
        private static bool SatisfyCondition(T item, bool isInFilteringCollection, FilterOption option)
        {
            if (isInFilteringCollection && option == FilterOption.Excluded)
            {
                return false;
            }
            if (isInFilteringCollection == false && option == FilterOption.Included)
            {
                return false;
            }
            return true;
        }
    }
}
