/*
 * Runs the project's database classes against a fresh Compact file for each test. The constructor
 * makes a folder of the test's own, creates db.sdf in it, builds the schema by upgrading that
 * empty file, and then connects and initializes the database that the tests use. Dispose closes
 * that database and deletes the folder. xUnit creates a new instance for each test, so no test
 * sees another test's rows or files.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;
using Path = System.IO.Path;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>The project's database classes on a new SQL Server Compact file (the SQLite stand-in).</summary>
    public class CompactDatabaseTests : IDisposable
    {
        /// <summary>
        /// The GUID in N format (32 hex digits, no hyphens) keeps every instance's folder apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "zalrivo-" + Guid.NewGuid().ToString("N"));
        private readonly string _connectionString;
        private readonly IZalrivoDatabase _database;

        public CompactDatabaseTests()
        {
            _connectionString = ConnectionString(_folder);
            _database = NewDatabase(_connectionString);
        }

        /// <summary>The connection string of the Compact file db.sdf in a new folder of the test's own.</summary>
        public static string ConnectionString(string folder)
        {
            Directory.CreateDirectory(folder);
            // The path is quoted so that it stays a single value even if the temp path holds
            // spaces.
            return "Data Source=\"" + Path.Combine(folder, "db.sdf") + "\";Default Lock Timeout=30000";
        }

        /// <summary>A new Compact database, created and upgraded as the installer does, then connected and initialized.</summary>
        public static IZalrivoDatabase NewDatabase(string connectionString)
        {
            // ProductPaths is static state shared across the process; it is set only when no
            // earlier test has set it.
            if (ProductPaths.Instance == null)
            {
                ProductPaths.Initialize(new ZalrivoPaths());
            }
            // CreateDatabase needs the folder to exist, which ConnectionString ensured; it makes
            // an empty file that the upgrade below fills.
            new SqlCeEngine(connectionString).CreateDatabase();
            var create = new ZalrivoDatabaseFactory(new IniStreamData { ConnectionString = connectionString }).CreateZalrivoDatabaseFactoryMethod();
            // create is a factory method, so each call gives a new database object; the upgrade's
            // object is disposed before the one the tests use is created.
            using (var upgrade = create())
            {
                upgrade.ConnectForUpgrade(connectionString);
                upgrade.RunUpgrade();
            }
            var database = create();
            database.Connect(connectionString);
            database.Initialize(false);
            return database;
        }

        public void Dispose()
        {
            _database.Dispose();
            // The recursive delete removes db.sdf and any backup copy a test left in the folder;
            // it runs after the database has been disposed.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void NewDatabaseIsUpgradedToTheRequiredVersion()
        {
            _database.CheckVersion();
            // CheckVersion runs first, so the test fails if it throws; the number is the version
            // the upgrade must reach.
            Assert.Equal(1450, _database.GetDatabaseVersion());
        }

        [Fact]
        public void AdministratorRowIsFoundAndChecksItsPasswordHash()
        {
            var users = _database.UsersDatabase;
            // The upgrade leaves an admin row, which is found by name and must carry the fixed
            // AdminUserId.
            var admin = users.GetUser("admin");
            Assert.Equal(User.AdminUserId, admin.UserId);

            // Tracking starts before the hash is set, so the change is on the entity's tracker
            // when UpdateUser saves it.
            admin.StartTracking();
            admin.PasswordHash = "5f933566e6a228758725650790720349";
            Assert.True(users.UpdateUser(admin));

            Assert.True(users.IsValid("admin", "5f933566e6a228758725650790720349"));
            // A different hash of the same length must be rejected, so IsValid compares the stored
            // hash rather than only checking that the user exists.
            Assert.False(users.IsValid("admin", "00000000000000000000000000000000"));
        }

        [Fact]
        public void NodeGroupAndNodeComeBackWithTheirRelation()
        {
            var catalog = _database.ComputerCatalogDatabase;
            var group = new NodeGroup("Office");
            // The group is saved first, so the node's OwnerGroupId points at a stored row when
            // AddNode runs.
            catalog.MergeNodeGroup(group);
            var node = new Node("PC1", "pc1.example.local") { OwnerGroupId = group.NodeGroupId };
            catalog.AddNode(node);
            // SaveComputerOs returns the id of the operating-system row it stores for the node;
            // the checks below reach that row through the node.
            var osId = catalog.SaveComputerOs(node.NodeId, 6, 1, 7601, 2, "Service Pack 1", 1, 0, 0, 1);

            var loaded = catalog.GetNodeWithOperatingSystemAndGroup(node.NodeId);

            Assert.Equal("Office", loaded.NodeGroup.Name);
            Assert.Equal(osId, loaded.OperatingSystem.OsId);
            // The group lists exactly one node, found by the group's id.
            Assert.Equal(new[] { "PC1" }, catalog.GetNodesByGroup(group.NodeGroupId, null).Select(n => n.Name));
        }

        [Fact]
        public void JobWithScheduleItemComesBackWhole()
        {
            var scheduler = _database.SchedulerDatabase;
            // The job carries a new task type, which the save stores with it, as the loaded
            // TaskType.Name shows.
            var job = new Job("Scan", "weekly", Guid.NewGuid()) { TaskType = new TaskType { Id = Guid.NewGuid(), Name = "Scan task" } };
            var start = new DateTime(2026, 3, 2, 18, 30, 0);
            // A span of 30 hours is longer than a day, so the check below shows that spans above
            // 24 hours come back whole.
            var item = new ScheduleItem(job, start, ReoccurencePattern.Weekly) { Span = TimeSpan.FromHours(30) };
            job.ScheduleItems.Add(item);
            scheduler.SaveJobWithSchedules(job);

            var loaded = scheduler.LoadJobWithSheduleItemsById(job.JobId);

            Assert.Equal("Scan task", loaded.TaskType.Name);
            var loadedItem = Assert.Single(loaded.ScheduleItems);
            Assert.Equal(item.ItemId, loadedItem.ItemId);
            // The start time is built with no DateTimeKind and must come back with the same ticks.
            Assert.Equal(start, loadedItem.StartTime);
            Assert.Equal(TimeSpan.FromHours(30), loadedItem.Span);
            Assert.Equal(ReoccurencePattern.Weekly, loadedItem.Reoccurence);
        }

        [Fact]
        public void SystemMessagesAreReadPageByPage()
        {
            var events = _database.Events;
            // Five messages one hour apart (Message 0 to Message 4), each with one argument that
            // holds its index i.
            for (int i = 0; i < 5; i++)
            {
                var message = new SystemMessage
                {
                    MessageId = Guid.NewGuid(), MessageSubject = "Message " + i, MessageText = "Text " + i, Source = SystemMessageSource.Scheduler,
                    StartDateTime = new DateTime(2026, 1, 1).AddHours(i), EndDateTime = new DateTime(2026, 1, 1).AddHours(i)
                };
                message.SystemMessageArguments.Add(new SystemMessageArgument { ArgumentId = Guid.NewGuid(), Value = new GenericType { LongValue = i } });
                events.StoreMessage(message);
            }
            // Both numbers are 2; with the messages sorted by end time, the expected rows show the
            // page skips two and takes two.
            var query = new RemoteQuery
            {
                PagingInfo = new PagingInfo(2, 2),
                EditableExpression = new RemoteQueryable<SystemMessage>().OrderBy(m => m.EndDateTime).Expression.ToEditableExpression()
            };

            RemoteQueryResult result;
            var page = events.LoadMessages(query, out result);

            Assert.Equal(new[] { "Message 2", "Message 3" }, page.Select(m => m.MessageSubject));
            // page[1] is Message 3, whose argument holds 3, so each message's arguments are loaded
            // with it.
            Assert.Equal(3L, page[1].SystemMessageArguments.Single().Value.LongValue);
            // The total counts all five stored messages, not only the two on the page.
            Assert.Equal(5, result.TotalCount);
        }

        [Fact]
        public void ConfigurationValueIsSavedAndRead()
        {
            _database.ConfigurationDatabase.SaveConfiguration(new DatabaseConfiguration { SizeLimit = 1234 });

            Assert.Equal(1234, _database.ConfigurationDatabase.LoadConfiguration<DatabaseConfiguration>().SizeLimit);
        }

        [Fact]
        public void EnumAndStringArrayConfigurationValuesAreSavedAndRead()
        {
            // An enum and a string array must both survive storage; the array is compared element
            // by element, in order.
            _database.ConfigurationDatabase.SaveConfiguration(new Velraren.Zalrivo.Service.Core.ZalrivoServerConfiguration
            {
                NetworkType = ManagedNetworkType.Specified,
                TroubleshootEntityNames = new[] { "Node", "Job" }
            });

            var loaded = _database.ConfigurationDatabase.LoadConfiguration<Velraren.Zalrivo.Service.Core.ZalrivoServerConfiguration>();
            Assert.Equal(ManagedNetworkType.Specified, loaded.NetworkType);
            Assert.Equal(new[] { "Node", "Job" }, loaded.TroubleshootEntityNames);
        }

        [Fact]
        public void BackupIsRestoredOverLaterChanges()
        {
            var database = new MsSqlCeDatabase();
            var file = Path.Combine(_folder, "db.sdf");
            _database.ConfigurationDatabase.SaveConfiguration(new DatabaseConfiguration { SizeLimit = 1000 });
            string backup;
            using (var connection = new SqlCeConnection(_connectionString))
            {
                connection.Open();
                // Backup works from the open connection, the file and a copy name, and returns the
                // full path of the copy, which the check below expects to be in the same folder.
                backup = database.Backup(connection, file, "copy.sdf", null);
            }
            // The value saved after the backup (2000) is what the restore must undo; the working
            // database is closed before the restore.
            _database.ConfigurationDatabase.SaveConfiguration(new DatabaseConfiguration { SizeLimit = 2000 });
            _database.Close();

            // Restore gets no connection and works from the two file paths.
            database.Restore((IDbConnection)null, file, backup, null);

            Assert.Equal(Path.Combine(_folder, "copy.sdf"), backup);
            using (var restored = new ZalrivoDatabaseFactory(new IniStreamData { ConnectionString = _connectionString }).CreateZalrivoDatabaseFactoryMethod()())
            {
                restored.Connect(_connectionString);
                // A new database object reads 1000, so the file now holds the backup's contents,
                // not the later 2000.
                Assert.Equal(1000, restored.ConfigurationDatabase.LoadConfiguration<DatabaseConfiguration>().SizeLimit);
            }
        }

        [Fact]
        public void DeleteOfOldAuditTrailsKeepsTheRecentRows()
        {
            var users = _database.UsersDatabase;
            // The rows go in through the entity context directly, with attempt times set 40 and 20
            // days back from now.
            using (var context = new ZalrivoEntities(_database.EntityConnectionString))
            {
                context.LoginAuditTrails.AddObject(new LoginAuditTrail { UserName = "old", AttemptDateTime = DateTime.UtcNow.AddDays(-40) });
                context.LoginAuditTrails.AddObject(new LoginAuditTrail { UserName = "recent", AttemptDateTime = DateTime.UtcNow.AddDays(-20) });
                context.SaveChanges();
            }

            // With a 30-day limit, the 40-day-old row is older than the limit and goes, while the
            // 20-day-old row stays.
            users.DeleteOldUserAuditTrail(TimeSpan.FromDays(30), null);

            using (var context = new ZalrivoEntities(_database.EntityConnectionString))
            {
                // A new context reads the table after the delete, so it sees only the stored rows.
                Assert.Equal(new[] { "recent" }, context.LoginAuditTrails.Select(x => x.UserName).ToArray());
            }
        }
    }
}
