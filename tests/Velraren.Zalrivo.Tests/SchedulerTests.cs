/*
 * These tests check schedule execution rules and how jobs are built from task types. ScheduleItem
 * decides whether it is due inside its start-plus-span window and moves missed windows forward;
 * day and month flag sets count the steps to their next match. Jobs turn their first active
 * schedule item into engine properties. Separate factories create client tasks and server plugins
 * from task type ids and defining type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Core;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Core.Helper;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class SchedulerTests
    {
        [Theory]
        [InlineData(ReoccurencePattern.Once)]
        [InlineData(ReoccurencePattern.Daily)]
        [InlineData(ReoccurencePattern.Weekly)]
        [InlineData(ReoccurencePattern.Monthly)]
        public void ItemIsDueInsideItsWindowUntilItHasRunThere(ReoccurencePattern pattern)
        {
            // The start lies ten minutes in the past with a one-hour span, so now is inside the
            // window, and the last run a day earlier lies outside it.
            var start = DateTime.UtcNow.AddMinutes(-10);
            var item = new ScheduleItem
            {
                Reoccurence = pattern,
                StartTime = start,
                Span = TimeSpan.FromHours(1),
                LastExecution = start.AddDays(-1),
                Days = DaysOfWeek.All,
                Months = MonthsEnum.All,
            };

            Assert.True(item.CanExecute());
            item.UpdateLastExecution(DateTime.UtcNow);
            // A run recorded inside the window makes it not due again, and for every pattern the
            // start time stays where it was.
            Assert.False(item.CanExecute());
            Assert.Equal(start, item.StartTime);
        }

        [Fact]
        public void OneOffOutsideItsWindowWaitsAndOnlyAMissedUnrunOneMovesToNowOnSave()
        {
            var now = DateTime.UtcNow;
            var future = new ScheduleItem { Reoccurence = ReoccurencePattern.Once, StartTime = now.AddHours(1), Span = TimeSpan.FromHours(1) };
            var missed = new ScheduleItem { Reoccurence = ReoccurencePattern.Once, StartTime = now.AddHours(-3), Span = TimeSpan.FromHours(1), LastExecution = null };
            var ran = new ScheduleItem { Reoccurence = ReoccurencePattern.Once, StartTime = now.AddHours(-3), Span = TimeSpan.FromHours(1), LastExecution = now.AddHours(-2.5) };
            var daily = new ScheduleItem { Reoccurence = ReoccurencePattern.Daily, StartTime = now.AddHours(-3), Span = TimeSpan.FromHours(1) };

            Assert.False(future.CanExecute());
            // This window ended two hours ago and the item never ran, yet a one-off is not run
            // late and CanExecute leaves its start alone.
            Assert.False(missed.CanExecute());
            Assert.Equal(now.AddHours(-3), missed.StartTime);

            var before = DateTime.UtcNow;
            foreach (var item in new[] { future, missed, ran, daily })
            {
                // Only the missed, never-run one-off is moved to now; future, already-run and
                // recurring items keep their start times.
                item.FixStartupTime();
            }
            Assert.InRange(missed.StartTime, before, DateTime.UtcNow);
            Assert.Equal(now.AddHours(1), future.StartTime);
            Assert.Equal(now.AddHours(-3), ran.StartTime);
            Assert.Equal(now.AddHours(-3), daily.StartTime);

            var local = new ScheduleItem { Reoccurence = ReoccurencePattern.Once, StartTime = new DateTime(2030, 6, 1, 12, 0, 0, DateTimeKind.Local), Span = TimeSpan.FromHours(1) };
            local.FixStartupTime();
            // A start given in local time is converted to UTC.
            Assert.Equal(new DateTime(2030, 6, 1, 12, 0, 0, DateTimeKind.Local).ToUniversalTime(), local.StartTime);
        }

        [Fact]
        public void MissedDailyAndMonthlyWindowsMoveToTheirNextPeriod()
        {
            var dailyStart = DateTime.UtcNow.AddHours(-3);
            var daily = new ScheduleItem { Reoccurence = ReoccurencePattern.Daily, StartTime = dailyStart, Span = TimeSpan.FromHours(1) };

            // The daily window ended two hours ago, so CanExecute returns false and moves the
            // start to the same time the next day.
            Assert.False(daily.CanExecute());
            Assert.Equal(dailyStart.AddHours(24), daily.StartTime);

            // A two-second-old, one-second window, so the start lies in the current month.
            var monthlyStart = DateTime.UtcNow.AddSeconds(-2);
            var monthly = new ScheduleItem
            {
                Reoccurence = ReoccurencePattern.Monthly,
                StartTime = monthlyStart,
                Span = TimeSpan.FromSeconds(1),
                Months = MonthAhead(2) | MonthAhead(5),
            };

            Assert.False(monthly.CanExecute());
            // Months two and five ahead are selected, so the start moves to the nearer one, two
            // months on.
            Assert.Equal(monthlyStart.AddMonths(2), monthly.StartTime);
        }

        [Fact]
        public void DaysAndMonthsAreCountedForwardFromTodayAcrossTheWeekAndYearEnd()
        {
            // The nearest selected day decides: two days ahead beats five.
            Assert.Equal(2, (DayAhead(2) | DayAhead(5)).TillNext());
            Assert.Equal(6, DayAhead(6).TillNext());
            // Today's own flag counts as a full week away, 7 days, not 0.
            Assert.Equal(7, DayAhead(0).TillNext());
            // Next is the flag for the month after the current one, one step ahead.
            Assert.Equal(1, MonthsUtil.Next.TillNext());
            Assert.Equal(MonthAhead(1), MonthsUtil.Next);
            Assert.Equal(3, (MonthAhead(3) | MonthAhead(7)).TillNext());
            Assert.Equal(11, MonthAhead(11).TillNext());
        }

        [Fact]
        public void ImmediateItemRunsAtOnceThenBecomesOneOffAndSystemOnesAreDeleted()
        {
            // An immediate item is due at once, even though its start lies five days ahead.
            var user = new ScheduleItem { Reoccurence = ReoccurencePattern.Immediatelly, StartTime = DateTime.UtcNow.AddDays(5) };
            var system = new ScheduleItem { Reoccurence = ReoccurencePattern.Immediatelly, IsSystemManaged = true };

            Assert.True(user.CanExecute());
            Assert.True(system.CanExecute());

            var ranAt = DateTime.UtcNow;
            user.UpdateLastExecution(ranAt);
            system.UpdateLastExecution(ranAt);

            // After running, a user's immediate item becomes a one-off at the run time, so it is
            // not due again and is not deleted.
            Assert.Equal(ReoccurencePattern.Once, user.Reoccurence);
            Assert.Equal(ranAt, user.StartTime);
            Assert.NotEqual(true, user.Deleted);
            Assert.False(user.CanExecute());
            // A system-managed immediate item is deleted after it runs instead of being kept.
            Assert.True(system.Deleted);
            Assert.False(system.CanExecute());
        }

        [Fact]
        public void EngineScheduleSettingsFollowTheFirstActiveItem()
        {
            var once = Settings(new ScheduleItem { Reoccurence = ReoccurencePattern.Once, StartTime = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc) });
            // Days "127" sets all seven day bits, and the time is the start's whole seconds since
            // the Unix epoch.
            Assert.Equal(new[] { "Once", "127", "1577934245" }, once);

            var daily = Settings(new ScheduleItem
            {
                Reoccurence = ReoccurencePattern.Daily,
                StartTime = new DateTime(2020, 1, 2, 2, 30, 15, DateTimeKind.Utc),
                Days = DaysOfWeek.Monday | DaysOfWeek.Friday,
            });
            // Monday is bit value 1 and Friday 16, giving 17; 2 h 30 min 15 s past midnight gives
            // 7200 + 1800 + 15 = 9015 seconds.
            Assert.Equal(new[] { "Daily", "17", "9015" }, daily);

            // Weekly times count from the last local Sunday midnight, monthly ones from the
            // midnight that ends the previous month.
            var sunday = DateTime.Today;
            // The loop steps back to the most recent Sunday, which is today if today is Sunday.
            while (sunday.DayOfWeek != DayOfWeek.Sunday)
                sunday = sunday.AddDays(-1);
            var weekly = Settings(new ScheduleItem { Reoccurence = ReoccurencePattern.Weekly, StartTime = sunday.AddDays(2).AddHours(10) });
            // Tuesday 10:00 is 2 days and 10 hours after Sunday midnight: 58 hours, or 208800
            // seconds.
            Assert.Equal(new[] { "Weekly", "127", "208800" }, weekly);

            var firstOfMonth = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            var monthly = Settings(new ScheduleItem { Reoccurence = ReoccurencePattern.Monthly, StartTime = firstOfMonth.AddHours(8) });
            // 115200 seconds is 32 hours: the first day of the month adds a whole 24 hours to the
            // 8 hours after its midnight.
            Assert.Equal(new[] { "Monthly", "127", "115200" }, monthly);

            var job = new Job { DoNotStartOnBatteries = true, EnableScheduler = true };
            job.ScheduleItems.Add(new ScheduleItem { Reoccurence = ReoccurencePattern.Weekly, Deleted = true });
            job.ScheduleItems.Add(new ScheduleItem { Reoccurence = ReoccurencePattern.Daily });
            job.ScheduleItems.Add(new ScheduleItem { Reoccurence = ReoccurencePattern.Monthly });
            // The deleted weekly item is skipped, so the first active item, the daily one, sets
            // the schedule type.
            var properties = job.CreateScheduleNativeProperties();
            Assert.Equal("Daily", Value(properties, "SchedType"));
            Assert.Equal("1", Value(properties, "SchedulerEnabled"));
            Assert.Equal("1", Value(properties, "DoNotStartOnBatteries"));

            var unscheduled = new Job { PauseOnBatteries = true };
            unscheduled.ScheduleItems.Add(new ScheduleItem { Reoccurence = ReoccurencePattern.Daily, Deleted = true });
            // With every item deleted, only the two battery flags are written, and no schedule
            // type, days or time.
            Assert.Equal(
                new[] { "DoNotStartOnBatteries=0", "PauseOnBatteries=1" },
                unscheduled.CreateScheduleNativeProperties().Select(p => p.PropertyPath.Split('/').Last() + "=" + p.PropertyValue));
        }

        [Fact]
        public void ClientFactoryPicksTheClientTaskOfEachClientTaskTypeAndRefusesOthers()
        {
            // The factory is internal to the library, so it is reached the way the scheduler
            // builds it, through its parameterless constructor.
            var factoryType = typeof(ServerExecutableJobFactory).Assembly.GetType("Velraren.Zalrivo.Scheduler.Core.Helper.ClientExecutableJobFactory", true);
            var factory = Activator.CreateInstance(factoryType, true);
            var create = factoryType.GetMethod("CreateExecutableJob");
            Func<Guid, ITask> createFor = taskTypeId =>
            {
                try
                {
                    // No engines and no nodes are passed in, so only the task type id decides
                    // which task comes back.
                    return (ITask)create.Invoke(factory, new object[] { new NoEngines(), new Node[0], new Job { TaskTypeId = taskTypeId } });
                }
                catch (TargetInvocationException e)
                {
                    // Rethrowing the inner exception lets Assert.Throws see the factory's own
                    // exception type instead of TargetInvocationException. The plain throw after
                    // it is still required because Throw is not known to end the lambda.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            };

            // Each client task type id yields a task whose description carries that same id and is
            // not server side.
            foreach (var taskTypeId in new[] { VelrarenTaskTypes.ScanJob, VelrarenTaskTypes.UninstallJob, VelrarenTaskTypes.UpdateVps, VelrarenTaskTypes.UpdateProgramVersion })
            {
                var task = createFor(taskTypeId);
                var description = task.GetType().GetCustomAttribute<TaskDescriptionAttribute>(false);
                Assert.Equal(taskTypeId, description.Id);
                Assert.False(description.ServerSide);
            }
            // A server task type id and an unknown id are both refused.
            Assert.Throws<NotImplementedException>(() => createFor(VelrarenTaskTypes.LogCleanup));
            Assert.Throws<NotImplementedException>(() => createFor(Guid.NewGuid()));
        }

        [Fact]
        public void ServerFactoryCreatesEachServerPluginFromItsDefiningTypeAndNothingForAnUnknownOne()
        {
            var library = typeof(ServerExecutableJobFactory).Assembly;
            // The loader scans the library's own file and leaves out the listed excludes.
            var factory = new ServerExecutableJobFactory(new PluginLoader<ITaskDescription>(library.Location, PluginLoaderExcludes.Excludes));
            var serverTasks = library.GetTypes()
                .Select(t => new { Type = t, Description = t.GetCustomAttribute<TaskDescriptionAttribute>(false) })
                .Where(t => t.Description != null && t.Description.ServerSide)
                .ToList();
            // Every server-side task type found by its attribute is collected, and the three named
            // plugins must all be among them.
            Assert.Subset(
                new HashSet<Type>(serverTasks.Select(t => t.Type)),
                new HashSet<Type> { typeof(LogCleanerPlugin), typeof(DatabaseCleanupPlugin), typeof(ReportsPlugin) });

            foreach (var serverTask in serverTasks)
            {
                var job = new Job { TaskType = new TaskType { DefiningType = serverTask.Description.DefiningType } };
                // The factory picks the plugin from the defining type name alone.
                Assert.IsType(serverTask.Type, factory.CreateServerExecutableJob(job));
            }
            Assert.Null(factory.CreateServerExecutableJob(new Job { TaskType = new TaskType { DefiningType = "NoSuchPlugin" } }));
        }

        /// <summary>
        /// DayOfWeek numbers Sunday as 0, and adding 6 modulo 7 moves Monday to bit 0 and Sunday to
        /// bit 6. From a Wednesday (3), two days ahead gives (3 + 6 + 2) % 7 = 4, which is Friday.
        /// </summary>
        static DaysOfWeek DayAhead(int days)
        {
            // Monday is the lowest bit and Sunday the highest.
            return (DaysOfWeek)(1 << (((int)DateTime.UtcNow.DayOfWeek + 6 + days) % 7));
        }

        /// <summary>
        /// January is bit 0, so from November (11), three months ahead gives (10 + 3) % 12 = 1,
        /// which is February.
        /// </summary>
        static MonthsEnum MonthAhead(int months)
        {
            return (MonthsEnum)(1 << ((DateTime.UtcNow.Month - 1 + months) % 12));
        }

        /// <summary>
        /// A job with this single item is built, and its type, days and time properties are
        /// returned in that order.
        /// </summary>
        static string[] Settings(ScheduleItem item)
        {
            var job = new Job();
            job.ScheduleItems.Add(item);
            var properties = job.CreateScheduleNativeProperties();
            return new[] { Value(properties, "SchedType"), Value(properties, "SchedDays"), Value(properties, "SchedTime") };
        }

        /// <summary>
        /// Properties are matched by the last segment of their path; Single throws if the name is
        /// missing or repeated.
        /// </summary>
        static string Value(IList<NativeProperty> properties, string name)
        {
            return properties.Single(p => p.PropertyPath.EndsWith("/" + name)).PropertyValue;
        }

        /// <summary>
        /// The locator knows no engines, so the factory under test gets nothing back from any
        /// lookup.
        /// </summary>
        class NoEngines : IEngineLocator
        {
            public IEnumerable<IContextZalrivoEngine> FindEnginesForNodes(IEnumerable<Node> nodes) { return new IContextZalrivoEngine[0]; }
            public IContextZalrivoEngine FindEngineForNode(Node node) { return null; }
            public int EngineCount { get { return 0; } }
            public IEnumerable<IContextZalrivoEngine> GetEngines() { return new IContextZalrivoEngine[0]; }
        }
    }
}
