/*
 * Matches node session rows for local filtering, either by node name against a search pattern or
 * by result against the selected results under a filter option.
 */
using System.Collections.Generic;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Jobs.ViewModels
{

	public class JobNodeSessionsFilter : Filter<JobNodeSessionDataItem>
	{
		public bool ByComputerName(JobNodeSessionDataItem item, string searchPattern, bool caseSensitive)
		{
			return BySearchPattern(item, searchPattern, caseSensitive, x => x.NodeName);
		}
		
		public bool ByJobResult(JobNodeSessionDataItem jobSession, IEnumerable<NodeSessionResult> selectedItems, FilterOption filterOption)
		{
			return ByItem(jobSession, selectedItems, x => x.Result, filterOption);
		}
	}
}
