using Velraren.Zalrivo.Model;
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    /// <summary>
    /// Equality rests on NodeId unless both ids are Guid.Empty, as in AD collections; only then
    /// does Name decide, so a node with an id never equals one without.
    /// </summary>
    public class NodeEqualityComparer : EqualityComparer<Node>
    {
        /// <summary>
        /// Node is considered equal to another node if the Ids same. Otherwise the node name is checked. This compression is designed for AD collections, because it has NodeId = Guid.Empty for all nodes
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override bool Equals(Node x, Node y)
        {
            if (x == null && y == null)
                return true;
            else if (x == null && y != null || x != null && y == null)
                return false;
            else if (x.NodeId != default(System.Guid) || y.NodeId != default(System.Guid))
                return x.NodeId == y.NodeId;
            else
                return x.Name == y.Name;
        }

        public override int GetHashCode(Node obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // Nodes with an id hash by id alone, matching Equals, which then ignores Name.
            if (obj.NodeId != default(System.Guid))
                return obj.NodeId.GetHashCode();
            // Both ids are empty here, so the OR with Guid.Empty's hash is the same for every node
            // and Name is what spreads them.
            return obj.NodeId.GetHashCode() | obj.Name.GetHashCode();
        }
    }
}
