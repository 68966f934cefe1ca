/*
 * Identifies system messages by MessageId alone, so two instances that share an id count as one,
 * for example in Distinct or as dictionary keys.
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
            if (x == null && y == null)
                return true;
            else if (x == null || y == null)
                return false;
            else
                return x.MessageId == y.MessageId;
        }

        public int GetHashCode(SystemMessage obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // The hash depends only on MessageId, matching Equals, so equal messages always
            // produce the same hash.
            return obj.MessageId.GetHashCode();
        }
    }
}
