using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Monitor for clean old provider statuses.
    /// </summary>
    public class ProviderStatusMonitor : IMonitor
    {
        /// <summary>
        /// Logging instance.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof (ProviderStatusMonitor));

        /// <summary>
        /// Database access.
        /// </summary>
        private readonly IZalrivoDatabase _database;

        /// <summary>
        /// Synchronization object for provider statuses.
        /// </summary>
        private readonly Object _providerStatusSyncRoot;

        /// <summary>
        /// Initializes the instance of <see cref="ProviderStatusMonitor"/>
        /// </summary>
        /// <param name="database">Database instance.</param>
        /// <param name="providerStatusSyncRoot">Synchronization object for provider statuses.</param>
        public ProviderStatusMonitor(IZalrivoDatabase database, Object providerStatusSyncRoot)
        {
            _database = database;
            _providerStatusSyncRoot = providerStatusSyncRoot;
        }

        /// <summary>
        /// Executes cleanup of provider statuses.
        /// </summary>
        public void Execute()
        {
            _log.Info("Issuing new provider status cleanup operation.");
            // Only queues the work and returns at once, so the scheduler is not blocked; any
            // failure shows up in the log from the pooled thread.
            ThreadPool.Instance.QueueUserWorkItem(o => CleanProviderStatuses());
        }

        /// <summary>
        /// Performs cleanup of provider statuses.
        /// </summary>
        private void CleanProviderStatuses()
        {
            // Shared lock with other code that touches provider statuses, so cleanup never runs
            // alongside their writes. The whole database pass is held under it.
            lock (_providerStatusSyncRoot)
            {
                try
                {
                    _log.Debug("Cleaning provider statuses.");

                    IEventsDatabase events = _database.Events;

                    // Initialize values.
                    IDictionary<Guid, Granularity> granularities = events.GetGranularities()
                        .ToDictionary(x => x.GranularityId, x => x);

                    // Cutoffs are one day, seven days, one calendar month and one calendar year
                    // before now (UTC). For example, from 31 March, AddMonths(-1) gives 28 or 29
                    // February, not 3 March.
                    var thresholds = InitThresholds(Clock.Instance.UtcNow);

                    // All granularities are deleted in one transaction, so a failure in any of
                    // them rolls back every deletion made in this pass.
                    using (var transaction = events.OpenTransaction())
                    {
                        ((ObjectContext)transaction.DataContext).CommandTimeout = _database.LongCommandTimeout;

                        foreach (var granularity in thresholds)
                        {
                            // Deletes statuses of this granularity that are older than its cutoff
                            // and returns how many rows were removed.
                            int deletedCount = events.CleanOldProviderStatuses(granularity.Value, granularity.Key, transaction);

                            // Log only if needed.
                            if (_log.IsDebugEnabled)
                            {
                                // Throws KeyNotFoundException if the database has no row for one
                                // of the four fixed granularity ids. That exception also abandons
                                // the transaction.
                                _log.DebugFormat(
                                    "Cleaning {0} provider statuses for granularity {1}.",
                                    deletedCount,
                                    granularities[granularity.Key].Period.TryLocalizeInvariant());
                            }
                        }

                        // Without this commit, disposing the transaction would discard all the
                        // deletions above.
                        transaction.Commit();
                    }

                    _log.Debug("Cleaning complete.");
                }
                catch (Exception exc)
                {
                    // Errors are logged and swallowed so the pooled worker thread never faults.
                    // The next Execute call simply tries again.
                    _log.Error("Unable to clean old provider statuses!", exc);
                }
            }
        }

        /// <summary>
        /// Initializes thresholds by which old provider statuses will be cleaned.
        /// </summary>
        /// <param name="utcNow">Actual UTC time.</param>
        /// <returns>Thresholds by which old provider statuses will be cleaned.</returns>
        private static IEnumerable<KeyValuePair<Guid, DateTime>> InitThresholds(DateTime utcNow)
        {
            // Keys must match the GranularityId values the database returns, or the debug lookup
            // below fails.
            return new Dictionary<Guid, DateTime>
            {
                { Granularity.TodayId, utcNow.AddDays(-1) },
                { Granularity.WeekId, utcNow.AddDays(-7) },
                { Granularity.MonthId, utcNow.AddMonths(-1) },
                { Granularity.YearId, utcNow.AddYears(-1)}
            };
        }
    }
}
