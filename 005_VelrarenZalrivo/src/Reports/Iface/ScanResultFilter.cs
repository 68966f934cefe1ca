/*
 * Substring predicates over scan results for report views that match the computer name, virus or
 * path name against a search text. An empty text lets every result pass, and a result whose field
 * is null or empty fails any non-empty text.
 */
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.Reports.Iface
{
    public class ScanResultFilter : Filter<ScanResult>
    {
        public bool ByComputerName(ScanResult scanResultToFilter, string computerName, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, computerName, caseSensitive, target => target.Node.Name);
        }

        public bool ByVirus(ScanResult scanResultToFilter, string virusName, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, virusName, caseSensitive, target => target.Virus);
        }

        public bool ByPath(ScanResult scanResultToFilter, string path, bool caseSensitive)
        {
            return BySearchPattern(scanResultToFilter, path, caseSensitive, target => target.Path.Name);
        }
    }
}
