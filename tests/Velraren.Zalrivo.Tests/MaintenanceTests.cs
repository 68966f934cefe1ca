/*
 * Runs maintenance plugins directly, without the scheduler, against a new Compact database in a
 * temporary folder made for each test instance. The constructor creates the database and a system
 * message manager that writes to the database's events, and hands both to the plugins through a
 * small context. Jobs are built from a plugin's default properties, and their one property is
 * replaced where a test sets an aggression or level. Log cleaner runs swap the process-wide
 * ProductPaths for one whose logs folder is the test's own, and they put the old paths back in a
 * finally block. Dispose closes the database and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velraren.Net.Console.Strings;
using Velraren.Net.Util;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Core;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using SystemRestore;
using Xunit;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>The database cleanup with its size check, the log cleaner, and the system backup with its restore, run on a new Compact database.</summary>
    [Collection(MaintenanceTests.ProductPathsCollection)]
    public class MaintenanceTests : IDisposable
    {
        /// <summary>The log cleaner reads the process-wide ProductPaths, so these tests run apart from all others.</summary>
        public const string ProductPathsCollection = "ProductPaths";

        /// <summary>
        /// A new GUID per test instance keeps each test's database and files apart from every other
        /// test's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "zalrivo-" + Guid.NewGuid().ToString("N"));
        private readonly string _databaseFile;
        private readonly IZalrivoDatabase _database;
        private readonly IPluginContext _context;

        public MaintenanceTests()
        {
            _database = CompactDatabaseTests.NewDatabase(CompactDatabaseTests.ConnectionString(_folder));
            // The database file that the size tests measure; it is taken to sit in the same folder
            // that the connection string names.
            _databaseFile = Path.Combine(_folder, "db.sdf");
            // Messages are stored in the database's events, which is where the tests read warnings
            // back.
            var messages = new SystemMessageManager(_database.Events, new SystemManagerConfiguration { ResourceType = typeof(Strings) });
            _context = new Context { DatabaseContext = _database, SystemMessageManager = messages };
        }

        public void Dispose()
        {
            // The database is closed first, so its file is not held open when the folder is
            // deleted.
            _database.Dispose();
            Directory.Delete(_folder, true);
        }

        [Theory]
        [InlineData(DatabaseCleanupAgression.Low, "1h,5d,20d")]
        [InlineData(DatabaseCleanupAgression.Normal, "1h,5d")]
        [InlineData(DatabaseCleanupAgression.High, "1h")]
        public void DatabaseCleanupRemovesRecordsOlderThanItsAggressionAllows(DatabaseCleanupAgression agression, string kept)
        {
            // Four logins aged 1 hour and 5, 20 and 40 days: Low removes only the 40-day one,
            // Normal also the 20-day one, and High keeps only the hour-old one.
            AddAuditTrails();

            // The aggression is passed as the enum's integer, written as text, in the job's one
            // property.
            new DatabaseCleanupPlugin().Execute(CleanupJob(((int)agression).ToString()), _context);

            Assert.Equal(kept.Split(','), AuditTrails());
        }

        [Theory]
        [InlineData("3")]
        [InlineData("x")]
        public void DatabaseCleanupRefusesAnUnknownAggressionBeforeCleaningAnything(string agression)
        {
            AddAuditTrails();
            // A size limit of one would make the size check warn, so an empty message list
            // afterwards shows that the plugin threw before it reached that check.
            _database.ConfigurationDatabase.SaveConfiguration(new DatabaseConfiguration { SizeLimit = 1 });

            // Any exception type is accepted, because only the refusal matters here.
            Assert.ThrowsAny<Exception>(() => new DatabaseCleanupPlugin().Execute(CleanupJob(agression), _context));

            // Nothing was deleted: all four logins remain, newest first.
            Assert.Equal(new[] { "1h", "5d", "20d", "40d" }, AuditTrails());
            Assert.Empty(_database.Events.LoadAllMessages(TimeSpan.FromDays(1)));
        }

        [Theory]
        [InlineData(49, true)]
        [InlineData(50, false)]
        public void SizeCheckWarnsWhenTheDatabaseFillsMoreThanTheThresholdOfItsLimit(int threshold, bool warns)
        {
            long size = new FileInfo(_databaseFile).Length;
            // A limit of twice the file's size puts the database at exactly 50 percent full: a
            // threshold of 49 warns, while 50 does not, since the size must exceed the threshold.
            _database.ConfigurationDatabase.SaveConfiguration(new DatabaseConfiguration { SizeLimit = 2 * size, WarnThreshold = threshold });

            // The cleanup's default properties run the size check as part of the job.
            new DatabaseCleanupPlugin().Execute(Job(new DatabaseCleanupPlugin().GetDefaultProperties()), _context);

            var messages = _database.Events.LoadAllMessages(TimeSpan.FromDays(1));
            if (!warns)
            {
                Assert.Empty(messages);
                return;
            }
            var message = Assert.Single(messages);
            // The expected source, subject and text are resource keys compared as stored.
            Assert.Equal("@L0741", message.Source);
            Assert.Equal("@L1034", message.MessageSubject);
            Assert.Equal("@L1035", message.MessageText);
            Assert.Equal((int)SystemMessageLevel.Warning, message.MessageLevel);
            const double gibibyte = 1 << 30;
            var arguments = message.SystemMessageArguments.Select(a => (double)a.ArgumentValue).ToArray();
            Assert.Equal(3, arguments.Length);
            // The arguments are the threshold as a fraction (49 gives 0.49), then the limit and
            // the size, each in GiB (bytes divided by 2^30).
            Assert.Equal(0.49, arguments[0], 6);
            Assert.Equal(2 * size / gibibyte, arguments[1], 9);
            Assert.Equal(size / gibibyte, arguments[2], 9);
        }

        [Fact]
        public void SizeCheckJobDefaultsToEightyPercentWithAConsoleWarningAndNoRecipient()
        {
            var settings = new DatabaseSizeDataAdapter(new DatabaseSizeCheckPlugin().GetDefaultProperties());

            Assert.Equal(80, settings.WarningPercent);
            Assert.True(settings.WarnInConsole);
            // The default recipients value is empty, and it is read as one empty entry, not as an
            // empty list.
            Assert.Equal(new[] { string.Empty }, settings.Recipients);
        }

        [Theory]
        [InlineData(CleanupAgressionLevel.Low, "00,03,10,20,40")]
        [InlineData(CleanupAgressionLevel.Normal, "00,03,10")]
        [InlineData(CleanupAgressionLevel.High, "00")]
        public void LogCleanerDeletesOldFilesButKeepsTheNewestOldOneInBothFolders(CleanupAgressionLevel level, string keptDays)
        {
            var logs = Folder("logs");
            var reports = Folder("reports");
            // Each day count gives one file in each folder, so both folders start out the same.
            foreach (var days in new[] { 0, 3, 10, 20, 40, 50 })
            {
                Write(logs, days.ToString("00") + ".log", days);
                Write(reports, days.ToString("00") + ".zip", days);
            }

            RunLogCleaner(((int)level).ToString(), logs, reports);

            // Low removes only the 50-day files, Normal also those of 20 and 40 days, and High all
            // but today's, and each folder is cleaned the same way.
            Assert.Equal(keptDays.Split(',').Select(d => d + ".log"), Files(logs));
            Assert.Equal(keptDays.Split(',').Select(d => d + ".zip"), Files(reports));
        }

        [Fact]
        public void LogCleanerTreatsEachFileMaskApartAndLeavesOtherFiles()
        {
            var logs = Folder("logs");
            var reports = Folder("reports");
            Write(logs, "server.log", 5);
            Write(logs, "server.log.9", 5);
            Write(logs, "client.log.9", 6);
            Write(logs, "server.log.12", 5);
            Write(logs, "client.log.12", 6);
            Write(logs, "notes.txt", 5);
            Write(logs, "old.txt", 6);

            RunLogCleaner(((int)CleanupAgressionLevel.High).ToString(), logs, reports);

            // At High only client.log.9 is removed; the .txt files remain whatever their age, and
            // the other log files survive.
            Assert.Equal(new[] { "client.log.12", "notes.txt", "old.txt", "server.log", "server.log.12", "server.log.9" }, Files(logs));
        }

        [Theory]
        [InlineData("3")]
        [InlineData("x")]
        public void LogCleanerRefusesAnUnknownLevelBeforeDeletingAnything(string level)
        {
            var logs = Folder("logs");
            var reports = Folder("reports");
            Write(logs, "a.log", 20);
            Write(logs, "b.log", 30);

            // The 20- and 30-day files both remain, so the level is checked before any file is
            // touched.
            Assert.Throws<InvalidOperationException>(() => RunLogCleaner(level, logs, reports));

            Assert.Equal(new[] { "a.log", "b.log" }, Files(logs));
        }

        [Fact]
        public void SystemRestorePutsTheBackedUpLicenceWhereTheServerReadsItAndFailsOnTheDatabaseWithoutSqlServer()
        {
            using (var product = new TemporaryProduct())
            {
                var licence = Path.Combine(product.ProgramData, "license.avastlic");
                File.WriteAllText(licence, "licence");
                // The backup is written here, and the restore expects this folder to hold exactly
                // one file.
                var backups = Folder("backups");
                // The management configuration is the core's own, so it is reached by name as the console reaches it.
                var management = (IConfigurationClass)Activator.CreateInstance(typeof(SystemBackupPlugin).Assembly.GetType("Velraren.Zalrivo.Management.Core.ManagementConfiguration"));
                // Setting the backup path through reflection points the system backup at the
                // test's folder once the configuration is saved.
                management.GetType().GetField("BackupFilesPath").SetValue(management, backups);
                _database.ConfigurationDatabase.SaveConfiguration(management);
                var backup = new SystemBackupPlugin();
                backup.Execute(Job(backup.GetDefaultProperties()), _context);
                // The licence is deleted after the backup, so that its return can only come from
                // the restore.
                File.Delete(licence);

                // The connection string points at a port with no SQL Server and sets a one-second
                // connect timeout, so the database step fails quickly.
                var options = new RestoreOptions { BackupFilePath = Directory.GetFiles(backups).Single(), ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=zalrivo;Connect Timeout=1" };
                Assert.Throws<SystemRestoreException>(() => new SystemRestoreUtility(options, new DefaultComponentFactory()).Restore());

                // The licence is back even though the restore threw, so the files are restored
                // before the database step fails.
                Assert.Equal("licence", File.ReadAllText(licence));
            }
        }

        private void RunLogCleaner(string level, string logs, string reports)
        {
            // The cleaner reads the reports folder from the saved configuration, so it is saved
            // before each run.
            _database.ConfigurationDatabase.SaveConfiguration(new ReportsConfiguration { ReportsDirectory = reports });
            var job = Job(new LogCleanerPlugin().GetDefaultProperties());
            // The default properties hold exactly one entry, the level; Single enforces this.
            job.NativeProperties.Single().PropertyValue = level;
            var previous = ProductPaths.Instance;
            // Only the logs folder is replaced; the finally block restores the old paths even when
            // the plugin throws, so later tests see the real ones.
            ProductPaths.Initialize(new LogsOnlyPaths(previous, logs));
            try
            {
                new LogCleanerPlugin().Execute(job, _context);
            }
            finally
            {
                ProductPaths.Initialize(previous);
            }
        }

        private void AddAuditTrails()
        {
            // Each UserName labels its record's age, so the tests can name which records survived.
            using (var context = new ZalrivoEntities(_database.EntityConnectionString))
            {
                context.LoginAuditTrails.AddObject(new LoginAuditTrail { UserName = "1h", AttemptDateTime = DateTime.UtcNow.AddHours(-1) });
                foreach (var days in new[] { 5, 20, 40 })
                {
                    context.LoginAuditTrails.AddObject(new LoginAuditTrail { UserName = days + "d", AttemptDateTime = DateTime.UtcNow.AddDays(-days) });
                }
                context.SaveChanges();
            }
        }

        private string[] AuditTrails()
        {
            using (var context = new ZalrivoEntities(_database.EntityConnectionString))
            {
                // Newest first, which matches the order of the expected labels.
                return context.LoginAuditTrails.OrderByDescending(x => x.AttemptDateTime).Select(x => x.UserName).ToArray();
            }
        }

        [Fact]
        public void DirectoryDiscoveryWithNoDomainAsksForTheServersOwnDomain()
        {
            var job = Job(new ActiveDirectoryDiscoveryPlugin().GetDefaultProperties());
            // An empty domain list makes the plugin fall back to the server's own domain.
            job.NativeProperties.Single().PropertyValue = string.Empty;

            Assert.Empty(new ActiveDirectoryDataAdapter(job.NativeProperties).Domains);
            // Mono has no directory: the server's own domain is not implemented there, where an
            // empty "LDAP://" address used to fail in the LDAP library's parsing.
            Assert.Throws<NotImplementedException>(() => new ActiveDirectoryDiscoveryPlugin().Execute(job, _context));
        }

        private string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(_folder, name)).FullName;
        }

        private static void Write(string folder, string name, int ageInDays)
        {
            var file = Path.Combine(folder, name);
            File.WriteAllText(file, name);
            // One minute more than the whole days puts each file just past its day boundary rather
            // than on it: a 3-day file is 3 days and 1 minute old.
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddDays(-ageInDays).AddMinutes(-1));
        }

        private static string[] Files(string folder)
        {
            // An ordinal sort gives the same order on every culture, so the expected arrays can be
            // compared directly.
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private static Job CleanupJob(string agression)
        {
            var job = Job(new DatabaseCleanupPlugin().GetDefaultProperties());
            job.NativeProperties.Single().PropertyValue = agression;
            return job;
        }

        private static Job Job(IEnumerable<NativeProperty> properties)
        {
            // A bare job carrying only the given properties, as the plugins read them from a job.
            var job = new Job("Maintenance", string.Empty, Guid.NewGuid());
            foreach (var property in properties)
            {
                job.NativeProperties.Add(property);
            }
            return job;
        }

        /// <summary>
        /// Takes its program folders from the wrapped paths and swaps in only the logs folder.
        /// </summary>
        private class LogsOnlyPaths : IProductPaths
        {
            private readonly IProductPaths _paths;

            public LogsOnlyPaths(IProductPaths paths, string logsFolder)
            {
                _paths = paths;
                LogsFolder = logsFolder;
            }

            public string ProgramFiles { get { return _paths.ProgramFiles; } }
            public string ProgramData { get { return _paths.ProgramData; } }
            public string LogsFolder { get; private set; }
        }

        /// <summary>
        /// Gives the restore test a product folder with its own program data, disposed by the
        /// test's using block.
        /// </summary>
        private class TemporaryProduct : ProductFolder
        {
        }

        /// <summary>
        /// Holds the plugins' services as settable properties; the tests fill only the database and
        /// the system message manager.
        /// </summary>
        private class Context : IPluginContext
        {
            public IComputerCatalog ComputerCatalog { get; set; }
            public IZalrivoDatabase DatabaseContext { get; set; }
            public ILicenceProvider LicenceProvider { get; set; }
            public ISystemMessageManager SystemMessageManager { get; set; }
        }
    }

    /// <summary>
    /// Tests in this collection run apart from other tests, because they change the process-wide
    /// ProductPaths and the program data files.
    /// </summary>
    [CollectionDefinition(MaintenanceTests.ProductPathsCollection, DisableParallelization = true)]
    public class ProductPathsCollection
    {
    }
}
