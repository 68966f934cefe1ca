/*
 * Predicates for narrowing provider results. Each method gives the inherited BySearchPattern or
 * ByItem a selector for one field of the result, and that base method does the comparison.
 * Computer name, virus and path use text matching with an optional case-sensitive flag. Shields
 * are checked against a set of values under a FilterOption.
 */
using System.Collections.Generic;

using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;


namespace Velraren.Zalrivo.Reports.Iface
{
    public class ProviderResultFilter : Filter<ProviderResult>
    {
        public bool ByComputerName(ProviderResult providerResultToFilter, string computerName, bool caseSensitive)
        {
            return BySearchPattern(providerResultToFilter, computerName, caseSensitive,
                target => target.Node.Name);
        }

        public bool ByVirus(ProviderResult providerResultToFilter, string virusName, bool caseSensitive)
        {
            return BySearchPattern(providerResultToFilter, virusName, caseSensitive,
                target => target.Virus);
        }

        public bool ByPath(ProviderResult providerResultToFilter, string path, bool caseSensitive)
        {
            return BySearchPattern(providerResultToFilter, path, caseSensitive,
                target => target.Path.Name);
        }

        public bool ByShields(ProviderResult providerResultToFilter, IEnumerable<Shield> shields, FilterOption option)
        {
            return ByItem<Shield>(providerResultToFilter, shields, x => x.Shield, option);
        }
    }
}
