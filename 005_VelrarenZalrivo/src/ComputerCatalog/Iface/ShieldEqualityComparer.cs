/*
 * Treats two shields as the same when both name and ID match, for use in hashed collections and
 * LINQ lookups.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    public class ShieldEqualityComparer : EqualityComparer<Shield>
    {
        /// <summary>
        /// Shields are considered equal if both shield name and shield id are equal.
        /// </summary>
        public override bool Equals(Shield x, Shield y)
        {
            if(x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;
            return x.ShieldName == y.ShieldName && x.ShieldID == y.ShieldID;
        }

        public override int GetHashCode(Shield obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // The name hash is shifted left by the name length mod 8 before the ID hash is OR-ed
            // in, so a 10-character name shifts by 2 bits. Both parts depend only on compared
            // fields, so equal shields hash alike.
            return obj.ShieldName.GetHashCode() << (obj.ShieldName.Length % 8) | obj.ShieldID.GetHashCode();
        }
    }
}
