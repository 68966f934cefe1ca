/*
 * Removes stale data from the management database as a scheduled maintenance task. Execute reads
 * the aggression level from the job properties, maps it to a maximum age, and runs the ordered
 * work items from Initialize. Each work item uses its own transaction, so a failing phase is
 * logged and the loop moves on to the next one. It then deletes expired report files from disk,
 * removing each file's record only when its file was deleted. Last, it compares the database size
 * with the configured limit and sends a system warning when the threshold is exceeded. Progress
 * climbs over the work items toward 90 and is set to 100 at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using log4net;

namespace Velraren.Zalrivo.Management.Core
{
    [TaskDescription(
        "@L0741",
        "@L0742",
        "@L1011",
        "2d4f83c3-1618-4288-9daa-a2525d8a4982",
        "@L0987",
        typeof(DatabaseCleanupPlugin),
        "Velraren.Net.Console.MaintainancePlugin",
        "DatabaseCleanupPluginConfig",
        true
        )]
    public partial class DatabaseCleanupPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        #region Constants

        private const string Family = "@L1011";
        private const string Name = "@L0741";
        private const string Description = "@L0742";

        #endregion

        #region Static fields

        private static readonly ILog _log;

        /// <summary>
        /// Maps each aggression level to the maximum age of the records kept: High keeps one day,
        /// Normal ten and Low thirty. A level with no entry throws KeyNotFoundException wherever it
        /// is looked up.
        /// </summary>
        private static readonly IDictionary<DatabaseCleanupAgression, TimeSpan> _agressionMapping;
        private static readonly TimeSpan _providerStatusTimeSpan;

        #endregion

        #region Constructors

        static DatabaseCleanupPlugin()
        {
            _log = LogManager.GetLogger(typeof(DatabaseCleanupPlugin));
            _agressionMapping = new Dictionary<DatabaseCleanupAgression, TimeSpan>
            {
                { DatabaseCleanupAgression.High, TimeSpan.FromDays(1) },
                { DatabaseCleanupAgression.Normal, TimeSpan.FromDays(10) },
                { DatabaseCleanupAgression.Low, TimeSpan.FromDays(30) }
            };
            // Provider status snapshots are kept for a year, whatever the aggression.
            _providerStatusTimeSpan = TimeSpan.FromDays(365);
        }

        #endregion

        #region TaskDescriptionBase overriden methods

        public override void Execute(Job job, IPluginContext context)
        {
            _log.Debug("Executing the database cleanup plugin");

            // CleanupAgression sets both the age threshold for the work items and the age of the
            // report files removed below.
            var adapter = new DatabaseCleanupDataAdapter(job.NativeProperties);

            int progress = 0;

            // Initialize runs outside any try block, so an aggression with no mapping entry throws
            // out of Execute before any cleanup starts.
            var workItems = Initialize(context, adapter.CleanupAgression);

            // This is integer division. The 14 work items give 90 / 14 = 6 each, so progress
            // stands at 84 after the loop and only the final report reaches 100.
            var deltaProgressPerWorkItem = 90 / workItems.Count();

            foreach (var workItem in workItems)
            {
                // Each work item catches and logs its own exceptions, so one failing phase does
                // not stop the loop.
                workItem.Execute(context);
                progress += deltaProgressPerWorkItem;
                OnProgress(job.JobId, progress);
            }

            // report-files
            const string phaseName = "OLD REPORT FILES";
            {
                // ReportsDirectory is combined with each record's FilePath to locate the file on
                // disk.
                var configuration = context.DatabaseContext.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>();

                PhaseBegin(phaseName);
                using (var transaction = context.DatabaseContext.ComputerCatalogDatabase.OpenTransaction())
                {
                    try
                    {
                        // Uses the same age as the work items, for example one day when aggression
                        // is High.
                        var oldReportFilesInformations =
                            context.DatabaseContext.Events.GetOldReportFiles(
                                _agressionMapping[adapter.CleanupAgression],
                                transaction);

                        foreach (var reportFile in oldReportFilesInformations)
                        {
                            // The record is deleted only when the file deletion did not throw, so
                            // a file that could not be removed keeps its record in the database.
                            var deleted = TryDeleteReportFile(configuration, reportFile);
                            if (deleted)
                            {
                                context.DatabaseContext.Events.DeleteEntity(reportFile, transaction);
                            }
                        }

                        // If anything above throws, Commit is not reached and the error is only
                        // logged. Files already deleted from disk stay deleted.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorOccured(phaseName, ex);
                    }
                }
            }

            // Runs after all cleanup phases. Unlike those phases, its exceptions are not caught,
            // so a failure here skips the final progress report.
            CheckSize(context);

            progress = 100;
            OnProgress(job.JobId, progress);
        }

        /// <summary>
        /// Each call creates a property with a fresh PropertyId whose value is the integer of
        /// Normal as text, so a new job defaults to ten-day retention.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            return new List<NativeProperty>()
            {
                new NativeProperty
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/DbMaintainance/DbCleanup/CleanupAgression",
                    PropertyValue = ((int)DatabaseCleanupAgression.Normal).ToString()
                }
            };
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true when File.Delete did not throw, which includes a file that was already
        /// gone, since File.Delete does not throw for a missing file. Any exception, including one
        /// from building the path, is logged and yields false; fullPath is still null in the
        /// message if building the path failed.
        /// </summary>
        private bool TryDeleteReportFile(ReportsConfiguration reportsConfiguration, ReportFile reportFile)
        {
            string fullPath = null;
            try
            {
                fullPath = ReportFilePathGenerator.GetFullPath(reportsConfiguration.ReportsDirectory, reportFile.FilePath);
                File.Delete(fullPath);
                return true;
            }
            catch (Exception e)
            {
                if (_log.IsErrorEnabled)
                {
                    _log.Error(String.Format("Unable to delete report file {0}", fullPath), e);
                }

                return false;
            }
        }

        private static void PhaseBegin(string phaseName)
        {
            _log.DebugFormat("Proceeding the phase '{0}'", phaseName);
        }

        /// <summary>
        /// Logs at error level only. Callers carry on with the next step, so phase failures show up
        /// only in the log.
        /// </summary>
        private static void ErrorOccured(string phaseName, Exception e)
        {
            if (_log.IsErrorEnabled)
            {
                _log.Error(String.Format("Unable to proceed the '{0}' phase", phaseName), e);
            }
        }

        private void CheckSize(IPluginContext context)
        {
            // 1 << 30 is 1,073,741,824, which fits in an int before it widens to long.
            const long gibibyte = 1 << 30;

            var dbSizeInBytes = context.DatabaseContext.GetDBSize();
            // Used only in the message, for example 5,368,709,120 bytes gives 5.0.
            var dbSizeInGiB = (double)dbSizeInBytes / gibibyte;

            _log.InfoFormat("Reported database size {0}B", dbSizeInBytes);
            var dbConfiguration = context.DatabaseContext.ConfigurationDatabase.LoadConfiguration<DatabaseConfiguration>();
            var sizeLimitInGiB = (double)dbConfiguration.SizeLimit / gibibyte;
            // Warns when the used share of SizeLimit, in percent, is above WarnThreshold. For
            // example, 8 GiB against a 10 GiB limit gives 80, which warns with a threshold of 75
            // but not with 80, because the test is strict.
            if ((double)dbSizeInBytes / dbConfiguration.SizeLimit * 100 > dbConfiguration.WarnThreshold)
            {
                _log.WarnFormat(
                    "Database size exceeded {0}% of the given size limit ({1}B).",
                    dbConfiguration.WarnThreshold,
                    dbConfiguration.SizeLimit);

                // The sizes passed here are in GiB, while the log line above uses bytes.
                context.SystemMessageManager.SendMessage(
                    false,
                    Name,
                    "@L1034",
                    "@L1035",
                    SystemMessageLevel.Warning,
                    DateTime.UtcNow,
                    dbConfiguration.FloatWarnThreshold,
                    sizeLimitInGiB,
                    dbSizeInGiB);
            }
        }

        /// <summary>
        /// Builds the cleanup steps in the order they run: entities marked deleted that nothing
        /// else refers to, then records older than the age the aggression gives, then the paths
        /// those deletions freed, and last the deleted jobs and nodes, whose sessions and results
        /// are gone by then.
        /// </summary>
        private static IEnumerable<IWorkItem> Initialize(IPluginContext context, DatabaseCleanupAgression agression)
        {
            var database = context.DatabaseContext;
            var threshold = _agressionMapping[agression];

            // The length of this list sets the per-item progress step in Execute. The
            // obsolete-paths item leaves Threshold at TimeSpan.Zero because its action ignores the
            // age.
            return new List<IWorkItem>
            {
                new CleanupDeletedEntitiesWorkItem<ScheduleItem>
                {
                    PhaseName = "DELETED SCHEDULE ITEMS",
                    RetrievalFunc = tx => database.SchedulerDatabase.GetDeletedScheduleItems(tx),
                    DeleteAction = (entity, tx) => database.SchedulerDatabase.DeleteEntity(entity, tx)
                },
                new CleanupDeletedEntitiesWorkItem<NativeProperty>
                {
                    PhaseName = "DELETED PROPERTIES",
                    RetrievalFunc = tx => database.ConfigurationDatabase.GetDeletedProperties(tx),
                    DeleteAction = (entity, tx) => database.ConfigurationDatabase.DeleteEntity(entity, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD USER JOB SESSIONS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.SchedulerDatabase.DeleteOldJobSessions(age, false, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD SYSTEM JOB SESSIONS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.SchedulerDatabase.DeleteOldJobSessions(age, true, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD SCAN RESULTS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.Events.DeleteOldScanResults(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD PROVIDER RESULTS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.Events.DeleteOldProviderResults(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD SCAN SESSIONS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.Events.DeleteOldScanSessions(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD PROVIDER STATUS SNAPSHOTS",
                    Threshold = _providerStatusTimeSpan,
                    DeleteAction = (age, tx) => database.Events.DeleteOldSnapshotProviderStatuses(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OBSOLETE PATHS",
                    DeleteAction = (age, tx) => database.Events.DeleteObsoletePaths(tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD COMPUTER AUDIT TRAIL",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.UsersDatabase.DeleteOldComputerAuditTrail(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD USER AUDIT TRAIL",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.UsersDatabase.DeleteOldUserAuditTrail(age, tx)
                },
                new CleanupOldRecordsWorkItem
                {
                    PhaseName = "OLD NODE LOGIN REQUESTS",
                    Threshold = threshold,
                    DeleteAction = (age, tx) => database.ComputerCatalogDatabase.DeleteOldNodeLoginRequests(age, tx)
                },
                new CleanupDeletedEntitiesWorkItem<Job>
                {
                    PhaseName = "DELETED JOBS",
                    RetrievalFunc = tx => database.SchedulerDatabase.GetDeletedJobs(tx),
                    DeleteAction = (entity, tx) => database.SchedulerDatabase.DeleteEntity(entity, tx)
                },
                new CleanupDeletedEntitiesWorkItem<Node>
                {
                    PhaseName = "DELETED NODES",
                    RetrievalFunc = tx => database.ComputerCatalogDatabase.GetDeletedNodes(tx),
                    DeleteAction = (entity, tx) => database.ComputerCatalogDatabase.DeleteEntity(entity, tx)
                }
            };
        }

        #endregion

        #region Private WorkItem classes

        /// <summary>
        /// Gives Execute one loop over cleanup steps of different shapes.
        /// </summary>
        private interface IWorkItem
        {
            void Execute(IPluginContext context);
        }

        // for simple entities
        private class CleanupDeletedEntitiesWorkItem<T> : AbstractWorkItem<T>
        {
            /// <summary>
            /// Returns the entities to delete within the given transaction. Each one is then passed
            /// to DeleteAction with that same transaction.
            /// </summary>
            public Func<IContextTransaction, IEnumerable<T>> RetrievalFunc { get; set; }

            /// <summary>
            /// Loads and deletes inside one transaction opened on ComputerCatalogDatabase,
            /// whichever database the delegates use. If retrieval or any delete throws, Commit is
            /// not reached and the error is logged under PhaseName.
            /// </summary>
            public override void Execute(IPluginContext context)
            {
                PhaseBegin(PhaseName);

                using (var transaction = context.DatabaseContext.ComputerCatalogDatabase.OpenTransaction())
                {
                    try
                    {
                        var entitiesToDelete = RetrievalFunc(transaction);
                        foreach (var entity in entitiesToDelete)
                        {
                            DeleteAction(entity, transaction);
                        }

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorOccured(PhaseName, ex);
                    }
                }
            }
        }

        // for entities where we have threshold
        private class CleanupOldEntitiesWorkItem<T> : AbstractWorkItem<T>
        {
            public TimeSpan Threshold { get; set; }
            /// <summary>
            /// Receives Threshold and the transaction and returns the entities to pass to
            /// DeleteAction.
            /// </summary>
            public Func<TimeSpan, IContextTransaction, IEnumerable<T>> RetrievalFunc { get; set; }

            /// <summary>
            /// Follows the same flow as the deleted-entities item, except that the selection also
            /// depends on Threshold.
            /// </summary>
            public override void Execute(IPluginContext context)
            {
                PhaseBegin(PhaseName);

                using (var transaction = context.DatabaseContext.ComputerCatalogDatabase.OpenTransaction())
                {
                    try
                    {
                        var entitiesToDelete = RetrievalFunc(Threshold, transaction);
                        foreach (var entity in entitiesToDelete)
                        {
                            DeleteAction(entity, transaction);
                        }

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorOccured(PhaseName, ex);
                    }
                }
            }
        }

        // for records deleted in bulk by age, without loading them
        private class CleanupOldRecordsWorkItem : AbstractWorkItem<TimeSpan>
        {
            /// <summary>
            /// The maximum age passed to DeleteAction; older records are removed.
            /// </summary>
            public TimeSpan Threshold { get; set; }

            /// <summary>
            /// Makes one DeleteAction call with Threshold, then commits. An exception skips Commit
            /// and is logged under PhaseName.
            /// </summary>
            public override void Execute(IPluginContext context)
            {
                PhaseBegin(PhaseName);

                using (var transaction = context.DatabaseContext.ComputerCatalogDatabase.OpenTransaction())
                {
                    try
                    {
                        DeleteAction(Threshold, transaction);

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorOccured(PhaseName, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the phase name used in the log lines and the delete delegate. T is the entity
        /// type, or TimeSpan for the age-based item.
        /// </summary>
        private abstract class AbstractWorkItem<T> : IWorkItem
        {
            public string PhaseName { get; set; }

            /// <summary>
            /// Must be set before Execute runs. A null delegate throws NullReferenceException
            /// inside the try when it is invoked and is logged as a phase error.
            /// </summary>
            public Action<T, IContextTransaction> DeleteAction { get; set; }

            public abstract void Execute(IPluginContext context);

        }

        #endregion
    }
}
