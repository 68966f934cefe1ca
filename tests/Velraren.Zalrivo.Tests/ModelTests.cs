/*
 * These tests check the domain model's helpers. Node, user and job filters match text patterns and
 * group membership, and equality comparers decide identity by ids and names. A schedule item
 * constructor splits a combined day and month mask, and validation reports the property that is
 * missing.
 */
using System;
using System.Linq;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Validation;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Util;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class ModelTests
    {
        [Fact]
        public void FiltersMatchNodesUsersAndJobs()
        {
            var office = new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = "Office" };
            var lab = new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = "Lab" };
            var node = new Node { NodeId = Guid.NewGuid(), Name = "Reception-PC" };
            office.Nodes.Add(node);
            var nodes = new NodeFilter();

            // Comma-separated patterns, any one matching; case only matters when asked.
            Assert.True(nodes.BySearchPattern(node, "xyz,recep", false));
            // The search is case sensitive here, so lower-case "recep" does not match
            // "Reception-PC".
            Assert.False(nodes.BySearchPattern(node, "recep", true));
            Assert.True(nodes.ByNodeGroups(node, new[] { office }, FilterOption.Included));
            Assert.False(nodes.ByNodeGroups(node, new[] { office }, FilterOption.Excluded));
            Assert.False(nodes.ByNodeGroups(node, new[] { lab }, FilterOption.Included));
            // An empty group list does not restrict anything, so the node still matches.
            Assert.True(nodes.ByNodeGroups(node, new NodeGroup[0], FilterOption.Included));

            var user = new User { UserId = Guid.NewGuid(), UserName = "admin", Email = "admin@example.com" };
            Assert.True(new UserFilter().BySearchPatternEmail(user, "example", false));
            // Username and email are searched separately, so text that appears only in the email
            // fails the username search.
            Assert.False(new UserFilter().BySearchPatternUsername(user, "example", false));

            // Resource names are looked up before matching, so "@L0851" matches as its text.
            var job = new Job("@L0851", string.Empty, Guid.NewGuid()) { TaskType = new TaskType { Name = "Scan", Family = "@L1008" } };
            var jobs = new JobFilter();
            Assert.True(jobs.BySearchPatternName(job, "L0851", true));
            // The raw "@" prefix is not part of the looked-up text, so searching for it finds
            // nothing.
            Assert.False(jobs.BySearchPatternName(job, "@", true));
            Assert.True(jobs.BySearchPatternFamily(job, "L1008", true));
            Assert.True(jobs.BySearchPatternTaskType(job, "scan", false));
        }

        [Fact]
        public void ComparersMatchByIdentity()
        {
            var id = Guid.NewGuid();
            var nodes = new NodeEqualityComparer();
            // Equal ids decide even when the names differ.
            Assert.True(nodes.Equals(new Node { NodeId = id, Name = "a" }, new Node { NodeId = id, Name = "b" }));
            // Without ids the names decide; with one id set the ids decide.
            Assert.True(nodes.Equals(new Node { NodeId = Guid.Empty, Name = "a" }, new Node { NodeId = Guid.Empty, Name = "a" }));
            Assert.False(nodes.Equals(new Node { NodeId = id, Name = "a" }, new Node { NodeId = Guid.Empty, Name = "a" }));

            var shields = new[]
            {
                new Shield { ShieldID = id, ShieldName = "File" },
                new Shield { ShieldID = id, ShieldName = "File" },
                new Shield { ShieldID = id, ShieldName = "Mail" },
            };
            // Identical id and name collapse into one entry, but the same id with a different name
            // stays separate, so this comparer also weighs the name.
            Assert.Equal(2, shields.Distinct(new ShieldEqualityComparer()).Count());

            var users = new UserEqualityComparer();
            Assert.True(users.Equals(new User { UserId = id, UserName = "a" }, new User { UserId = id, UserName = "b" }));
            Assert.False(users.Equals(new User { UserId = id }, null));
            Assert.False(new TaskTypeEqualityComparer().Equals(null, null));
        }

        [Fact]
        public void ScheduleItemTakesDaysMonthsAndTimePreferenceFromItsArguments()
        {
            // The day flags and the month flag are packed into one long, which the constructor
            // splits back into Days and Months.
            long mask = MaskUtil.JoinMonths(MaskUtil.JoinDaysOfWeek(DaysOfWeek.Monday | DaysOfWeek.Friday), MonthsEnum.March);
            var item = new ScheduleItem(new Job(), Guid.NewGuid(), DateTime.UtcNow, TimeSpan.FromHours(1), DateTime.MinValue, ReoccurencePattern.Weekly, true, mask);

            Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Friday, item.Days);
            Assert.Equal(MonthsEnum.March, item.Months);
            // After construction the preference reads System, and it can still be changed through
            // the property.
            Assert.Equal(TimePreference.System, item.TimePreference);
            item.TimePreference = TimePreference.Server;
            Assert.Equal(TimePreference.Server, item.TimePreference);
        }

        [Fact]
        public void SystemMessageWithoutSourceFailsValidationOnThatProperty()
        {
            var message = new SystemMessage { MessageText = "text" };

            var error = Assert.Throws<CustomValidationException>(() => message.Validate());

            // Validation throws, listing exactly one failing item, and that item is the Source
            // property.
            Assert.Equal("Source", error.ValidationItems.Single().PropertyName);
        }
    }
}
