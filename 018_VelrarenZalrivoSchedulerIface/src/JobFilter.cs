/*
 * Specialises the generic Filter for jobs: each method passes the job, pattern and case flag to
 * the base BySearchPattern, together with a selector that picks which text of the job is matched.
 */
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Strings;


namespace Velraren.Zalrivo.Scheduler.Iface {
	/// <summary>
	/// Job filter class.
	/// </summary>
	public class JobFilter : Filter<Job>
	{
        /// <summary>
        /// Matches against the job's name, passed through Lookup.
        /// </summary>
        public bool BySearchPatternName(Job jobToFilter,
            string searchPattern,
            bool isCaseSensitive) {
                return base.BySearchPattern(jobToFilter,
            searchPattern,
            isCaseSensitive,
            job => job.Name.Lookup());
            }

        /// <summary>
        /// Matches against the family of the job's task type.
        /// </summary>
        public bool BySearchPatternFamily(Job jobToFilter,
            string searchPattern,
            bool isCaseSensitive) {
            return base.BySearchPattern(jobToFilter,
                                     searchPattern,
                                     isCaseSensitive,
                                     job => job.TaskType.Family.Lookup());
            }

        /// <summary>
        /// Matches against the name of the job's task type.
        /// </summary>
        public bool BySearchPatternTaskType(Job jobToFilter,
            string searchPattern,
            bool isCaseSensitive) {
            return base.BySearchPattern(jobToFilter,
                                     searchPattern,
                                     isCaseSensitive,
                                     job => job.TaskType.Name.Lookup());
            }
	}
}
