#region Using Directives

using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Node Equality Comparer
	/// </summary>
	public class NodeEqualityComparer : EqualityComparer<Node>, IEqualityComparer<Node>
	{
		#region IEqualityComparer<Node> Members

		/// <summary>
		/// adds: if both x and y are null, return true.
		/// if one is null and the other isn't return false.
		/// if node.id isn't empty, node ids are checked for equality
		/// if not, names are.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override bool Equals(Node x, Node y)
		{
			if (x == null && y == null)
				return true;


			if (x == null && y != null || x != null && y == null)
				return false;

			// If either id is set, the ids decide. A node with an id never equals a name-only
			// node, even if the names match.
			if (x.NodeId != Guid.Empty || y.NodeId != Guid.Empty) //we never know what method will be called with node containing empty guid and filled name.
				return x.NodeId == y.NodeId;

			return x.Name == y.Name;
		}

		#region Hashcode

		/// <summary>
		/// Get hash code off the Node uses node id or name.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override int GetHashCode(Node obj)
		{
			// A null node throws here, although Equals accepts null.
			if (obj == null)
				throw new ArgumentNullException("obj");

			// Follows the Equals rule: the id hash when an id is set, otherwise the name hash. A
			// null name hashes to 0.
			if (obj.NodeId != Guid.Empty)
				return obj.NodeId.GetHashCode();

			return obj.Name == null ? 0 : obj.Name.GetHashCode();
		}

		#endregion

		#endregion
	}
}
