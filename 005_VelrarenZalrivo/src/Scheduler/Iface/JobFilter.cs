/*
 * Search predicates over jobs that compare a pattern with the text returned by Lookup for the
 * job's name, its task type's family or its task type's name.
 */
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.Strings;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public class JobFilter: Filter<Job>
    {
        public bool BySearchPatternName(Job jobToFilter, string searchPattern, bool isCaseSensitive)
        {
            // The search runs on the Lookup result rather than on the raw Name, so only the string
            // Lookup returns decides the match.
            return BySearchPattern(jobToFilter, searchPattern, isCaseSensitive, job => job.Name.Lookup());
        }

        public bool BySearchPatternFamily(Job jobToFilter, string searchPattern, bool isCaseSensitive)
        {
            return BySearchPattern(jobToFilter, searchPattern, isCaseSensitive, job => job.TaskType.Family.Lookup());
        }

        public bool BySearchPatternTaskType(Job jobToFilter, string searchPattern, bool isCaseSensitive)
        {
            return BySearchPattern(jobToFilter, searchPattern, isCaseSensitive, job => job.TaskType.Name.Lookup());
        }
    }
}
