/*
 * Compares system messages by MessageId alone, so instances sharing an id count as equal in hashed
 * collections and LINQ set operations.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    public class SystemMessageEqualityComparer : IEqualityComparer<SystemMessage>
    {
        public bool Equals(SystemMessage x, SystemMessage y)
        {
            // Two nulls are equal; exactly one null is unequal to anything.
            if (ReferenceEquals(x, null) && (ReferenceEquals(y, null)))
                return true;
            if (ReferenceEquals(x, null) || (ReferenceEquals(y, null)))
                return false;
            return x.MessageId == y.MessageId;
        }

        public int GetHashCode(SystemMessage obj)
        {
            // Unlike Equals, a null argument is rejected here.
            if (ReferenceEquals(obj, null))
                throw new ArgumentNullException("obj");
            return obj.MessageId.GetHashCode();
        }
    }
}
