/*
 * Treats node groups as equal by Name alone; two nulls are equal and a null never equals a group.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// NodeGroup equality comparer.
	/// </summary>
	public class NodeGroupEqualityComparer : EqualityComparer<NodeGroup>
	{
		#region EqualityComparer<NodeGroup> Members

		public override bool Equals(NodeGroup x, NodeGroup y)
		{
			if (x == null && y == null)
				return true;


			if (x == null || y == null)
				return false;


			return x.Name == y.Name;
		}

		#region GetHashCode

		public override int GetHashCode(NodeGroup obj)
		{
			if (obj == null)
				throw new ArgumentNullException();


			// Hashing only the name keeps equal groups on equal hashes; a null name gives 0.
			return obj.Name == null ? 0 : obj.Name.GetHashCode();
		}

		#endregion

		#endregion
	}
}
