/*
 * Predicates over provider results for report views. Computer name, virus and path use the base
 * substring search, so an empty search text lets every result pass and a result whose field is
 * null or empty fails any non-empty text. ByShields tests whether the result's single shield is in
 * the given set, applying Included or Excluded.
 */
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.Reports.Iface
{
    public class ProviderResultFilter : Filter<ProviderResult>
    {
        public bool ByComputerName(ProviderResult providerResultToFilter, string computerName, bool caseSensitive)
        {
            return BySearchPattern(providerResultToFilter, computerName, caseSensitive, target => target.Node.Name);
        }

        public bool ByVirus(ProviderResult providerResultToFilter, string virusName, bool caseSensitive)
        {
            return BySearchPattern(providerResultToFilter, virusName, caseSensitive, target => target.Virus);
        }

        public bool ByPath(ProviderResult providerResultToFilter, string path, bool caseSensitive)
        {
            // Only the Name of the path object is searched, not the path object itself.
            return BySearchPattern(providerResultToFilter, path, caseSensitive, target => target.Path.Name);
        }

        public bool ByShields(ProviderResult providerResultToFilter, IEnumerable<Shield> shields, FilterOption option)
        {
            return ByItem(providerResultToFilter, shields, x => x.Shield, option);
        }
    }
}
