/*
 * Filters nodes one at a time: each method answers whether a single node passes one criterion,
 * mostly by handing the base filter helpers a selector for the node's name, group, operating
 * system, status or reported shields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	public class NodeFilter : Filter<Node>
	{
		#region Overrides

		public bool BySearchPattern(Node nodeToFilter, string searchPattern, bool caseSensitive)
		{
			return base.BySearchPattern(nodeToFilter, searchPattern, caseSensitive, target => target.Name);
		}

		public bool ByAutoDiscoveryEnabled(Node nodeToFilter, bool? autoDiscoveryEnabled)
		{
			// A null setting means no restriction, so every node passes; otherwise the node's flag
			// must equal the given value.
			if (autoDiscoveryEnabled != null)
				return nodeToFilter.AutoDiscoveryEnabled == autoDiscoveryEnabled;

			return true;
		}

		public bool ByNodeGroups(Node nodeToFilter, IEnumerable<NodeGroup> groups, FilterOption option)
		{
			return base.ByItem(nodeToFilter, groups, node => node.NodeGroup, option);
		}

		public bool ByOperatingSystems(Node nodeToFilter, IEnumerable<OperatingSystem> systems, FilterOption option)
		{
			return base.ByItem(nodeToFilter, systems, node => node.OperatingSystem, option);
		}

		public bool ByShields(Node nodeToFilter, IEnumerable<Shield> shields, FilterOption option)
		{
			// The shields compared are those named in the node's current provider statuses, not
			// the shields configured for its group.
			return base.ByCollection<Shield>(nodeToFilter, shields, x => x.CurrentProviderStatuses.Select(z => z.Shield), option);
		}

		public bool ByStatus(Node nodeToFilter, IEnumerable<NodeStatusEnum> nodeStatuses, FilterOption option)
		{
			return base.ByItem(nodeToFilter, nodeStatuses, node => node.NodeStatusEnum, option);
		}

		#endregion
	}
}
