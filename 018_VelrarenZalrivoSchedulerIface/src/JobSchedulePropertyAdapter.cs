/*
 * Turns a Job's battery flags and its first active schedule item into a list of NativeProperty
 * values, each pairing a fixed GUID with a path string and a text value. The two battery
 * properties are always emitted, and four more follow only when an active schedule item exists.
 * Booleans are written as "1" or "0", and schedule-item problems are only logged as warnings,
 * never thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using System.Reflection;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Static class for extension methods.
    /// </summary>
    public static class JobSchedulePropertyAdapter
    {
        /// <summary>
        /// Class logger.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Scheudle properties constants
        /// </summary>
        private const string FalseString = "0";
        /// <summary>
        /// Boolean job flags become TrueString or FalseString in every PropertyValue.
        /// </summary>
        private const string TrueString = "1";
        /// <summary>
        /// Unix epoch in UTC; only the Once case measures from it.
        /// </summary>
        private static DateTime _utcBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Each GUID below is the PropertyId of one schedule property and pairs with the path that
        /// has the same suffix.
        /// </summary>
        private static Guid _guidDoNotStartOnBatteries = new Guid("6AA70EE7-B8AA-4C55-8E98-0E5F85BA5613");
        private static Guid _guidPauseOnBatteries = new Guid("40875E30-5485-4058-BE0E-7DC5F6864EB7");
        private static Guid _guidSchedulerEnabled = new Guid("1A467C34-CC3D-440C-A8B6-B76052BAB745");
        private static Guid _guidSchedType = new Guid("7DF22010-3B27-4077-958F-9C9E19FC3535");
        private static Guid _guidSchedDays = new Guid("61D9F536-9746-4136-B50A-46D84F8E69E9");
        private static Guid _guidSchedTime = new Guid("EA0CC790-73B3-4C8E-88E6-9B19BFB0C820");

        /// <summary>
        /// Holds the same six paths as the properties built below, in the order they are added to
        /// the result.
        /// </summary>
        internal static List<string> SplitProperties = new List<string>
        {
            "avastcfg://velraren5/***TaskGUID***/DoNotStartOnBatteries",
            "avastcfg://velraren5/***TaskGUID***/PauseOnBatteries",
            "avastcfg://velraren5/***TaskGUID***/SchedulerEnabled",
            "avastcfg://velraren5/***TaskGUID***/SchedType",
            "avastcfg://velraren5/***TaskGUID***/SchedDays",
            "avastcfg://velraren5/***TaskGUID***/SchedTime",
        };

        /// <summary>
        /// Creates list of schedule NativeProperties from given job.
        /// </summary>
        /// <param name="job">Job to create NativeProperties from.</param>
        /// <returns>List of created properties from given job.</returns>
        /// <exception cref="System.ArgumentNullException">If job is null value.</exception>
        public static IList<NativeProperty> CreateScheduleNativeProperties(this Job job)
        {
            if (job == null)
                throw new ArgumentNullException();

            var result = new List<NativeProperty>
			{
                new NativeProperty{PropertyId = _guidDoNotStartOnBatteries, PropertyPath = "avastcfg://velraren5/***TaskGUID***/DoNotStartOnBatteries", PropertyValue = job.DoNotStartOnBatteries ? TrueString : FalseString},
                new NativeProperty{PropertyId = _guidPauseOnBatteries, PropertyPath = "avastcfg://velraren5/***TaskGUID***/PauseOnBatteries", PropertyValue = job.PauseOnBatteries ? TrueString : FalseString}
			};

            // Only items whose Deleted is not true count as active; the deferred query is re-run
            // by each Count and First call below.
            var scheduleItems = job.ScheduleItems.Where(si => si.Deleted != true);

            if (scheduleItems.Count() == 0)
            {
                _log.Warn("No active schedule items!");
            }
            else
            {
                // Extra active items are ignored; only the first one drives the schedule.
                if (scheduleItems.Count() > 1)
                {
                    _log.Warn("Too many active schedule items for scan! Will only use the first one.");

                }

                // SchedulerEnabled is added only when a schedule exists, so a job with no active
                // items yields two properties and otherwise six.
                result.Add(new NativeProperty { PropertyId = _guidSchedulerEnabled, PropertyPath = "avastcfg://velraren5/***TaskGUID***/SchedulerEnabled", PropertyValue = job.EnableScheduler ? TrueString : FalseString });
                var schedType = new NativeProperty { PropertyId = _guidSchedType, PropertyPath = "avastcfg://velraren5/***TaskGUID***/SchedType" };
                var schedDays = new NativeProperty { PropertyId = _guidSchedDays, PropertyPath = "avastcfg://velraren5/***TaskGUID***/SchedDays" };
                var schedTime = new NativeProperty { PropertyId = _guidSchedTime, PropertyPath = "avastcfg://velraren5/***TaskGUID***/SchedTime" };

                var si = scheduleItems.First();

                // Any pattern not listed falls to default, which leaves the three values unset
                // while the properties are still added after the switch.
                switch (si.Reoccurence)
                {
                    case ReoccurencePattern.Once:
                        schedType.PropertyValue = "Once";
                        schedDays.PropertyValue = ((int)(0x7f)).ToString();
                        // Seconds from the epoch to the start time in UTC; for example, an item
                        // starting at 00:01:00 UTC on 1 January 1970 gives 60.
                        schedTime.PropertyValue = (si.StartTime.ToUniversalTime() - _utcBase).TotalSeconds.ToString();
                        break;
                    case ReoccurencePattern.Daily:
                        schedType.PropertyValue = "Daily";
                        schedDays.PropertyValue = ((int)(si.Days)).ToString();
                        // Seconds since midnight of the start time; for example, 14:30:15 gives
                        // (14*60+30)*60+15 = 52215.
                        schedTime.PropertyValue = ((si.StartTime.Hour * 60 + si.StartTime.Minute) * 60 + si.StartTime.Second).ToString();
                        break;
                    case ReoccurencePattern.Weekly:
                        schedType.PropertyValue = "Weekly";
                        schedDays.PropertyValue = ((int)(0x7f)).ToString();
                        // Walks back from today to the most recent Sunday, today included; for
                        // example, a Wednesday steps back three days.
                        var sunday = DateTime.Today;
                        while (sunday.DayOfWeek != DayOfWeek.Sunday)
                            sunday = sunday.AddDays(-1);
                        // Offset in seconds from that Sunday's midnight to the item's full start
                        // date and time.
                        schedTime.PropertyValue = ((si.StartTime - sunday).TotalSeconds).ToString();
                        break;
                    case ReoccurencePattern.Monthly:
                        schedType.PropertyValue = "Monthly";
                        schedDays.PropertyValue = ((int)(0x7f)).ToString();
                        var firstInMonth = DateTime.Today;
                        // Subtracting Day days lands on midnight of the previous month's last day;
                        // for example, 15 March gives the last day of February.
                        firstInMonth = firstInMonth.AddDays(-firstInMonth.Day);
                        schedTime.PropertyValue = ((si.StartTime - firstInMonth).TotalSeconds).ToString();
                        break;
                    default:
                        break;
                }

                result.Add(schedType);
                result.Add(schedDays);
                result.Add(schedTime);
            }

            return result;
        }


    }
}
