/*
 * Adapts the generic Filter to Node objects so that each method is a predicate returning true when
 * a node passes one criterion, and callers can chain several of them over a node list. Name
 * matching is a substring search. Group, operating system and status are tested by membership of a
 * single value. Shields match when any of the node's current provider statuses carries a listed
 * shield.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    public class NodeFilter: Filter<Node>
    {
        public bool BySearchPattern(Node nodeToFilter, string searchPattern, bool caseSensitive)
        {
            return BySearchPattern(nodeToFilter, searchPattern, caseSensitive, target => target.Name);
        }

        public bool ByAutoDiscoveryEnabled(Node nodeToFilter, bool? autoDiscoveryEnabled)
        {
            // A null setting means no auto-discovery criterion, so every node passes.
            if (autoDiscoveryEnabled.HasValue)
                return nodeToFilter.AutoDiscoveryEnabled == autoDiscoveryEnabled;
            else
                return true;
        }

        public bool ByNodeGroups(Node nodeToFilter, IEnumerable<NodeGroup> groups, FilterOption option)
        {
            return ByItem(nodeToFilter, groups, node => node.NodeGroup, option);
        }

        public bool ByOperatingSystems(Node nodeToFilter, IEnumerable<OperatingSystem> systems, FilterOption option)
        {
            return ByItem(nodeToFilter, systems, node => node.OperatingSystem, option);
        }

        public bool ByShields(Node nodeToFilter, IEnumerable<Shield> shields, FilterOption option)
        {
            // A node with no current provider statuses yields an empty sequence and counts as not
            // having any listed shield.
            return ByCollection(nodeToFilter, shields, x => x.CurrentProviderStatuses.Select(z => z.Shield), option);
        }

        public bool ByStatus(Node nodeToFilter, IEnumerable<NodeStatusEnum> nodeStatuses, FilterOption option)
        {
            return ByItem(nodeToFilter, nodeStatuses, node => node.NodeStatusEnum, option);
        }
    }
}
