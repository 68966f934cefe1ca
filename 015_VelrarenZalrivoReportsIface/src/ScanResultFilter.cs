/*
 * Text predicates for scan results that mirror ProviderResultFilter without the shield filter.
 * Each method passes the inherited BySearchPattern a selector for the node name, virus name or
 * path name, with an optional case-sensitive comparison.
 */
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;


namespace Velraren.Zalrivo.Reports.Iface
{
    public class ScanResultFilter : Filter<ScanResult>
    {
        public bool ByComputerName(ScanResult scanResultToFilter, string computerName, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, computerName, caseSensitive,
                target => target.Node.Name);
        }

        public bool ByVirus(ScanResult scanResultToFilter, string virusName, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, virusName, caseSensitive,
                target => target.Virus);
        }

        public bool ByPath(ScanResult scanResultToFilter, string path, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, path, caseSensitive,
                target => target.Path.Name);
        }
    }
}
