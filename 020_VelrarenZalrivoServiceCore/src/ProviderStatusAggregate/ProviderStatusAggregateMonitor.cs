/*
 * Turns per-node provider status rows for one granularity into per-shield aggregate rows and then
 * cleans up node rows, all in one transaction. Execute queues AggregateStatuses on a thread pool.
 * That method reads a retention span from configuration, derives a time window and holds a
 * caller-supplied lock while it walks every shield. For each shield it sums the un-aggregated node
 * rows by timestamp, pairs those sums with the shield's existing aggregate rows through a matching
 * visitor that writes into a record factory, and collects the newest status id of each node. The
 * collected ids go to CleanProviderStatuses before the commit; any exception is only logged.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;
using Velraren.Net.Util;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core.ProviderStatusAggregate
{
    internal class ProviderStatusAggregateMonitor
        : IMonitor
    {
        private static readonly ILog _log
                            = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        readonly Guid _granularity;
        readonly IZalrivoDatabase _database;

        /// <summary>
        /// Overwritten at the start of each run and read by the queries as the lower bound of the
        /// window.
        /// </summary>
        private DateTime _processingStartTime;
        /// <summary>
        /// Only GetSpan fills this, and it is used only in log messages.
        /// </summary>
        private string _granularityText;

        /// <summary>
        /// Code that locks the same object is serialized with the aggregation.
        /// </summary>
        readonly object _providerStatusSyncRoot;

        public ProviderStatusAggregateMonitor(Guid granularity, IZalrivoDatabase database, object providerStatusSyncRoot)
        {
            // Only these four granularities pass; GetSpan repeats the same check when mapping
            // them.
            if (granularity != Granularity.TodayId &&
                granularity != Granularity.WeekId &&
                granularity != Granularity.MonthId &&
                granularity != Granularity.YearId)
            {
                throw new ApplicationException("Invlaid granularity.");
            }

            if (database == null) { throw new ArgumentNullException(); }
            if (providerStatusSyncRoot == null) { throw new ArgumentNullException("ProviderStatusSyncRoot"); }

            _granularity = granularity;
            _database = database;
            _providerStatusSyncRoot = providerStatusSyncRoot;
        }


        public void Execute()
        {
            // Returns immediately; the caller never sees the result or any exception of the run.
            ThreadPool.Instance.QueueUserWorkItem(c => AggregateStatuses());
        }

        private void AggregateStatuses()
        {
            try
            {
                _log.Debug("Aggregating provider statuses.");
            
                // GetSpan also sets _granularityText, so it must run before the log lines inside
                // the transaction.
                int span = GetSpan(_database.ConfigurationDatabase.LoadConfiguration<Configuration>());
                var t = Clock.Instance.UtcNow;
                // The window start is the previous granularity boundary of now minus span days;
                // for example, a span of 3 moves the start three days back before rounding to a
                // boundary.
                _processingStartTime = GranularityHelpers.PreviousBoundary(_granularity, t.AddDays(-1 * span));

                // The next boundary after now is used as the end, and the queries compare with <=,
                // so the current, still open period is included.
                var endTime = GranularityHelpers.Next(_granularity, t);

				// The transaction is opened only after the lock is taken and is disposed before
				// the lock is released.
				lock(_providerStatusSyncRoot)
                using (var context = _database.OpenTransaction())
                {
                    _log.DebugFormat("Provider status {0} processing begin.", _granularityText);

                    // Each shield runs several queries over the whole window, hence the long
                    // timeout.
                    context.DataContext.CommandTimeout = _database.LongCommandTimeout;

                    // Get the list of shields ever represented in this database.
                    var shields = _database.ComputerCatalogDatabase.LoadShields(context)
                        .Select(s => s.ShieldID)
                        .ToList();

                    // Filled across all shields and used once after the loop.
                    var statusIdsToKeep = new List<Guid>();
                    // Process statuses for each shield.
                    foreach (var currentShield in shields)
                    {
                        // Get statuses to process, except the non-aggregated ones (i.e. the ones
                        // that correspond to "instant" state of shields.
                        var toProcess =
                            from s in context.DataContext.ProviderStatus
                            where s.TimeStamp >= _processingStartTime
                                  && s.TimeStamp <= endTime
                                  && s.NodeId == null
                                  && s.ShieldId == currentShield
                                  && s.GranularityId == _granularity
                            orderby s.TimeStamp
                            select s;

                        // Get non-aggregated so that we group them (statuses).
                        var nodeStatuses =
                            from s in context.DataContext.ProviderStatus
                            where s.GranularityId == _granularity
                                  && s.ShieldId == currentShield
                                  && s.TimeStamp >= _processingStartTime
                                  && s.TimeStamp <= endTime
                                  && s.NodeId != null && !s.aggregated
                            select
                                new
                                    {
                                        s.TimeStamp, s.Infected, s.Scanned
                                    };

                        // Node rows with equal timestamps collapse into one sum; for example,
                        // three nodes at 10:00 with Infected 1, 0, 2 and Scanned 5, 4, 6 give
                        // Infected 3 and Scanned 15. Ordering by timestamp gives both visitor
                        // inputs the same order as toProcess.
                        var toProcessGrouped =
                            from s in nodeStatuses
                            group s by new { s.TimeStamp } into g
                            orderby g.Key.TimeStamp
                            select new AggregatedProviderStatus()
                            {
                                TimeStamp = g.Key.TimeStamp,
                                Infected = g.Sum(s => s.Infected),
                                Scanned = g.Sum(s => s.Scanned),
                            };

                        // Bound to this context, shield and granularity, so its records belong to
                        // the open transaction.
                        var aggregatedRecordsSink = new AggregatedProviderStatusRecordFactory(
                            context, currentShield, _granularity);

                        var merger = new DoubleEnumerationMatchingVisitor(
                            toProcessGrouped,
                            toProcess,
                            aggregatedRecordsSink);

                        merger.Visit();

                        // Flushed once per shield, after the visitor has finished with that
                        // shield.
                        aggregatedRecordsSink.Flush();

                        // Unlike the queries above, this has no upper time bound and no aggregated
                        // filter, so it sees every node row from the window start onward.
                        var toKeep =
                            from s in context.DataContext.ProviderStatus
                            where s.GranularityId == _granularity
                                  && s.ShieldId == currentShield
                                  && s.TimeStamp >= _processingStartTime
                                  && s.NodeId != null
                            select
                                new
                                {
                                    s.TimeStamp, s.StatusId, s.NodeId
                                };


                        // One id per node, that of its newest row; for example, node rows at 10:00
                        // and 10:05 keep only the 10:05 id.
                        statusIdsToKeep.AddRange(from i in toKeep
                                                      where i.NodeId != null
                                                      group i by i.NodeId
                                                      into s
                                                      select (from i in s
                                                                   orderby i.TimeStamp descending
                                                                   select i.StatusId).FirstOrDefault());
                    }

                    // Called once, with the ids gathered from all shields, inside the same
                    // transaction.
                    _database.Events.CleanProviderStatuses(_granularity, statusIdsToKeep, context);

                    _log.DebugFormat("Provider status {0} processing end, issuing commit.", _granularityText);

                    // Reached only if everything above succeeded; an exception skips the commit
                    // and disposing the context ends the transaction.
                    context.Commit();

                    _log.DebugFormat("Done saving to DB for {0}...", _granularityText);
                }

                _log.Debug("Aggregation complete.");
            }
            catch (Exception ex)
            {
                // The exception is swallowed here; the run is not retried.
                _log.Error("Unexpected exception in provider status history aggregating thread!", ex);
            }
        }

        /// <summary>
        /// Maps the granularity to its record age setting and its log label; the returned age is
        /// used as the span in days.
        /// </summary>
        private int GetSpan(Configuration configuration)
        {
            if (_granularity == Granularity.TodayId)
            {
                _granularityText = "5m";
                return configuration.FiveMinuteRecordsAge;
            }
            else if (_granularity == Granularity.WeekId)
            {
                _granularityText = "30m";
                return configuration.HalfHourRecordsAge;
            }
            else if (_granularity == Granularity.MonthId)
            {
                _granularityText = "2h";
                return configuration.TwoHourRecordsAge;
            }
            else if (_granularity == Granularity.YearId)
            {
                _granularityText = "1d";
                return configuration.OneDayRecordsAge;
            }

            throw new ApplicationException("Invlaid granularity.");
        }
    }
}
