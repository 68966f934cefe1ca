#region Using Directives

using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Intelligent comparer for shields.
	/// </summary>
	public class ShieldEqualityComparer : EqualityComparer<Shield>
	{
		#region EqualityComparer<Shield> Members

		public override bool Equals(Shield x, Shield y)
		{
			if (x == null && y == null)
				return true;


			if (x == null || y == null)
				return false;

			// Both the name and the id must match.
			return (x.ShieldName == y.ShieldName) && (x.ShieldID == y.ShieldID); //shield names were sometimes different in DB and by clients
		}

		/// <summary>
		/// name->id. if only id is different, there still will be two entries.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override int GetHashCode(Shield obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			// The name hash is shifted left by 0–7 bits, depending on name length, and ORed with
			// the id hash. A null ShieldName throws here.
			return obj.ShieldName.GetHashCode() << obj.ShieldName.Length % 8 | obj.ShieldID.GetHashCode(); //bit shift name and or it with id
		}

		#endregion
	}
}
