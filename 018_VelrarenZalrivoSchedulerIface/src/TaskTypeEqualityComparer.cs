using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Task type comparer for LINQ
    /// </summary>
    public class TaskTypeEqualityComparer: EqualityComparer<TaskType>
    {
        /// <summary>
        /// Determines whether the specified <see cref="TaskType"/> are equal.
        /// </summary>
        /// <param name="x">First instance.</param>
        /// <param name="y">Second instance.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public override bool Equals(TaskType x, TaskType y)
        {
            if (null == x || null == y)
                return false;

            // Equality rests on Id alone, so distinct instances with the same Id are treated as
            // the same type.
            return x.Id == y.Id;
        }
        /// <summary>
        /// Returns a hash code for this <see cref="TaskType"/>.
        /// </summary>
        /// <param name="obj">Object for hash identification.</param>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode(TaskType obj)
        {
            // The hash depends only on Id, so types that Equals treats as equal share a hash code.
            return obj.Id.GetHashCode() << 8;
        }
    }
}
