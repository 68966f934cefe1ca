/*
 * Matches job session rows by job name against a search pattern, or by job result against the
 * selected statuses under a filter option.
 */
using System.Collections.Generic;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Jobs.ViewModels
{
	public class JobSessionFilter : Filter<JobSessionDataItem>
	{
		public bool ByJobName(JobSessionDataItem jobSession, string textPattern, bool matchCase)
		{
			// The match is made against JobName.Lookup() rather than against the raw JobName.
			return BySearchPattern(jobSession, textPattern, matchCase, s => s.JobName.Lookup());
		}

		public bool ByJobResult(JobSessionDataItem jobSession, IEnumerable<TaskResultStatus> selectedItems, FilterOption filterOption)
		{
			return ByItem(jobSession, selectedItems, x => x.JobResult, filterOption);
		}
	}
}
