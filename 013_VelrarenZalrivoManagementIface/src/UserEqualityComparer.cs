/*
 * Treats users as equal when their UserId values match, ignoring every other field, for hashed
 * collections and LINQ set operations.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    public class UserEqualityComparer : IEqualityComparer<User>
    {
        public bool Equals(User x, User y)
        {
            // Two nulls are equal; exactly one null is unequal.
            if (ReferenceEquals(x, null) && (ReferenceEquals(y, null)))
                return true;
            if (ReferenceEquals(x, null) || (ReferenceEquals(y, null)))
                return false;
            return x.UserId == y.UserId;
        }

        public int GetHashCode(User obj)
        {
            // Unlike Equals, null throws here.
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException("obj");
            return obj.UserId.GetHashCode();
        }
    }
}
