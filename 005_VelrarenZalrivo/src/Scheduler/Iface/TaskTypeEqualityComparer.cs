/*
 * Compares task types by Id only.
 */
using Velraren.Zalrivo.Model;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public class TaskTypeEqualityComparer : EqualityComparer<TaskType>
    {
        #region IEqualityComparer<TaskType> Members

        public override bool Equals(TaskType x, TaskType y)
        {
            // A null argument never compares equal, not even to another null.
            return x != null && y != null && x.Id == y.Id;
        }

        public override int GetHashCode(TaskType obj)
        {
            // The shift keeps the hash a function of Id alone, so equal task types hash alike.
            return obj.Id.GetHashCode() << 8;
        }
        #endregion
    }
}
