/*
 * Treats operating systems as equal exactly when their OsId values match, ignoring every other
 * property, and hashes that same OsId so equal instances share a hash.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Compares OSs
	/// </summary>
	public class OperatingSystemEqualityComparer : EqualityComparer<OperatingSystem>
	{
		#region Overrides

		public override bool Equals(OperatingSystem x, OperatingSystem y)
		{
			if (x == null && y == null)
				return true;


			if (x == null || y == null)
				return false;

			return x.OsId == y.OsId;
		}

		#endregion

		/// <summary>
		/// Hashes the OsId, which Equals compares.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override int GetHashCode(OperatingSystem obj)
		{
			// Unlike Equals, which accepts nulls, hashing a null throws ArgumentNullException.
			if (obj == null)
				throw new ArgumentNullException("obj");


			return obj.OsId.GetHashCode();
		}
	}
}
