using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Class that compares two ScheduleDataItem objects.
    /// </summary>
    public class ScheduleDataItemEqualityComparer : EqualityComparer<ScheduleItem>
    {
        /// <summary>
        /// Determines whether the specified <see cref="ScheduleItem"/> are equal.
        /// </summary>
        /// <param name="x">First instance.</param>
        /// <param name="y">Second instance.</param>
        public override bool Equals(ScheduleItem x, ScheduleItem y)
        {
            // A null on only one side makes the pair unequal, and two nulls count as equal.
            if (null == x && null != y || null == y && null != x)
                return false;

            if (null == x && null == y)
                return true;

            // Items that both lack an id are compared by DayOfMonth. Otherwise the ids decide, so
            // an item with an id never equals one without.
            if (x.ItemId == Guid.Empty && y.ItemId == Guid.Empty)
                return x.DayOfMonth == y.DayOfMonth;
            else
                return x.ItemId == y.ItemId;
        }

        /// <summary>
        /// Gets the hash code for specified object.
        /// </summary>
        /// <param name="obj">ScheduleDataItem.</param>
        /// <returns>Has code of the specified object.</returns>
        /// <exception cref="System.ArgumentNullException">If given object is NULL.</exception>
        public override int GetHashCode(ScheduleItem obj)
        {
            // A null item throws here rather than hashing to a fixed value.
            if(null == obj)
                throw new ArgumentNullException();


            return obj.GetHashCode();
        }
    }
}
