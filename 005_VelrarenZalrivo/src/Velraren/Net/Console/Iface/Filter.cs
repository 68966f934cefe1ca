/*
 * Base class for list filters in which each protected helper decides whether a single item passes
 * one criterion, with a selector from the derived filter picking the field to test. An empty
 * search pattern or an empty filtering collection means no restriction and returns true. The
 * collection tests feed a membership flag into SatisfyCondition, which applies FilterOption
 * Included or Excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Net.Console.Iface
{
    public class Filter<T> where T: class
    {
        protected bool BySearchPattern(T itemToFilter, string searchPattern, bool isCaseSensitive, Func<T, string> target)
        {
            if (string.IsNullOrEmpty(searchPattern))
                return true;

            // Both comparisons are ordinal, so ignoring case folds characters without culture
            // rules. For example, "ABC" matches the pattern "b" only when case is ignored.
            StringComparison op = (isCaseSensitive) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string targetValue = target(itemToFilter);

            if (!string.IsNullOrEmpty(targetValue))
            {
                var index = targetValue.IndexOf(searchPattern, op);
                if (index < 0)
                    return false;
                else
                    return true;
            }

            return false;
        }

        protected bool ByItem<TType>(T itemToFilter, IEnumerable<TType> filteringCollection, Func<T, TType> filteredItem, FilterOption option)
        {
            if (filteringCollection.Count() == 0)
                return true;
            var filtered = filteredItem(itemToFilter);
            bool isInFilteringCollection = filteringCollection.Contains(filtered);

            return SatisfyCondition(itemToFilter, isInFilteringCollection, option);
        }

        protected bool ByCollection<TType>(T itemToFilter, IEnumerable<TType> filteringCollection, Func<T, IEnumerable<TType>> filteredCollection, FilterOption option)
        {
            if(filteringCollection.Count() == 0)
                return true;
            var filtered = filteredCollection(itemToFilter);
            // The item passes if any of its values is in the filtering set. An item whose
            // collection is empty counts as not in it.
            bool isInFilteringCollection = filtered.Any(x => filteringCollection.Contains(x));

            return SatisfyCondition(itemToFilter, isInFilteringCollection, option);
        }

        private static bool SatisfyCondition(T item, bool isInFilteringCollection, FilterOption option)
        {
            // Only two cases reject: a member when excluding, and a non-member when including. Any
            // other option value passes.
            if (isInFilteringCollection && option == FilterOption.Excluded || 
                !isInFilteringCollection && option == FilterOption.Included)
            {
                return false;
            }
            else 
                return true;
        }
    }
}
