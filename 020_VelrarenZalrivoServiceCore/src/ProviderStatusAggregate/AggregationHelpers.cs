/*
 * Merges a time-ordered series of aggregated infected/scanned counts into stored ProviderStatus
 * records in a single pass. Counts are added to records whose timestamp matches, and missing
 * timestamps get new records from an IProviderStatusRecordFactory. The file also rounds times down
 * to the bucket boundary of each granularity and steps to the next boundary, holds configurable
 * record ages, and provides a scoped mutex holder.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using log4net;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core.ProviderStatusAggregate
{
    /// <summary>
    /// Aggregated provier status records according to timestamp.
    /// </summary>
    internal class AggregatedProviderStatus
    {
        /// <summary>
        /// Visit matches this against ProviderStatus.TimeStamp by exact equality, so both sides
        /// must use the same boundary values.
        /// </summary>
        public DateTime TimeStamp;
        public long Infected;
        public long Scanned;
    }

    /// <summary>
    /// Performs the "walk".
    /// </summary>
    internal class DoubleEnumerationMatchingVisitor
    {
        private IEnumerable<AggregatedProviderStatus> _aggregatedNewData;
        private IEnumerable<ProviderStatus> _aggregateResults;
        private IProviderStatusRecordFactory _factory;

        public DoubleEnumerationMatchingVisitor(
            IEnumerable<AggregatedProviderStatus> aggregatedNewData,
            IEnumerable<ProviderStatus> aggregateResults,
            IProviderStatusRecordFactory factory)
        {
            this._aggregatedNewData = aggregatedNewData;
            this._aggregateResults = aggregateResults;
            this._factory = factory;
        }

        /// <summary>
        /// Both sequences must be in ascending timestamp order. Example: new data at 10:00, 10:05
        /// and 10:10 with one stored record at 10:05. 10:00 is older than the stored record, so a
        /// new record is created. 10:05 matches and adds to the stored record. 10:10 finds the
        /// stored sequence exhausted and creates a new record.
        /// </summary>
        public void Visit()
        {
            using (var newDataEnumerator = _aggregatedNewData.GetEnumerator())
            using (var storedEnumerator = _aggregateResults.GetEnumerator())
            {
                storedEnumerator.MoveNext();

                while (newDataEnumerator.MoveNext())
                {
                    bool isDbData = false;
                    // Relies on Current being null when the stored sequence is empty or exhausted,
                    // as List<T>'s enumerator gives.
                    ProviderStatus ps = storedEnumerator.Current ?? _factory.CreateNewProviderStatus(newDataEnumerator.Current.TimeStamp);
                    // The stored record lies ahead of this item, so it is not consumed and can
                    // still match a later item.
                    if (ps.TimeStamp > newDataEnumerator.Current.TimeStamp)
                    {
                        ps = _factory.CreateNewProviderStatus(newDataEnumerator.Current.TimeStamp);
                    }
                    else if (ps.TimeStamp == newDataEnumerator.Current.TimeStamp)
                    {
                        isDbData = true;
                        storedEnumerator.MoveNext();
                    }
                    else
                    {
                        ps = null;
                        // Stored records older than the current item are skipped and left
                        // unchanged.
                        while (storedEnumerator.MoveNext())
                        {
                            if (storedEnumerator.Current.TimeStamp == newDataEnumerator.Current.TimeStamp)
                            {
                                ps = storedEnumerator.Current;
                                isDbData = true;
                                storedEnumerator.MoveNext();
                                break;
                            }
                            else if (storedEnumerator.Current.TimeStamp > newDataEnumerator.Current.TimeStamp)
                            {
                                ps = _factory.CreateNewProviderStatus(newDataEnumerator.Current.TimeStamp);
                                break;
                            }
                        }

                        // ps is null here only if the stored sequence ran out without a match.
                        if (ps == null)
                        {
                            ps = _factory.CreateNewProviderStatus(newDataEnumerator.Current.TimeStamp);
                        }
                    }

                    // Counts are added to the record's existing values, not assigned, so stored
                    // totals accumulate.
                    ps.Infected += newDataEnumerator.Current.Infected;
                    ps.Scanned += newDataEnumerator.Current.Scanned;

                    // Only records taken from the stored sequence get AcceptChanges here; records
                    // created by the factory are handled by its Flush.
                    if (isDbData)
                    {
                        ps.AcceptChanges();
                    }
                }
            }
        }
    }

    internal static class GranularityHelpers
    {
        public static readonly TimeSpan SpanFiveMinutes = TimeSpan.FromMinutes(5);
        public static readonly TimeSpan SpanThirtyMinutes = TimeSpan.FromMinutes(30);
        public static readonly TimeSpan SpanTwoHours = TimeSpan.FromHours(2);
        public static readonly TimeSpan SpanDay = TimeSpan.FromDays(1);

        // 5min - Today, 30min - This week, 2hr - This month, and 1day - This year.

        public static DateTime PreviousBoundary(this Guid granularityId, DateTime criteriaTime)
        {
            // MinValue is returned as-is, which also avoids AddDays(-1) failing below the minimum
            // in the yearly branch.
            if (criteriaTime == DateTime.MinValue)
                return criteriaTime;

            if (granularityId == Granularity.TodayId)
            {
                //round to n minutes
                DateTime initialDate = criteriaTime.Date;
                DateTime initialHour = initialDate + TimeSpan.FromHours(criteriaTime.Hour);

                if ((criteriaTime.Millisecond == 0) && (criteriaTime.Second == 0) && (criteriaTime.Minute == 0))
                {
                    return initialHour;
                }

                // Rounds down to a multiple of five minutes; for example, 10:17:30 becomes 10:15.
                return initialHour + TimeSpan.FromMinutes(5 * (criteriaTime.Minute / 5));
            }
            else if (granularityId == Granularity.WeekId)
            {
                DateTime initialHour = criteriaTime.Date + TimeSpan.FromHours(criteriaTime.Hour);

                if ((criteriaTime.Millisecond == 0) && (criteriaTime.Second == 0) && (criteriaTime.Minute == 0))
                {
                    return initialHour;
                }

                // For example, 10:10 becomes 10:00 and 10:45 becomes 10:30.
                return initialHour + TimeSpan.FromMinutes(criteriaTime.Minute < 30 ? 0 : 30);
            }
            else if (granularityId == Granularity.MonthId)
            {
                DateTime initialHour = criteriaTime.Date;

                if ((criteriaTime.Millisecond == 0) && (criteriaTime.Second == 0) && (criteriaTime.Minute == 0) && (criteriaTime.Hour % 2 == 0))
                {
                    return initialHour + TimeSpan.FromHours(criteriaTime.Hour);
                }

                // For example, 13:45 becomes 12:00, and exactly 14:00:00 stays 14:00.
                return initialHour + TimeSpan.FromHours(2 * (criteriaTime.Hour / 2));
            }
            else if (granularityId == Granularity.YearId)
            {
                DateTime initialHour = criteriaTime.Date;

                // An exact midnight belongs to the day before, so it returns the previous
                // midnight, while 06:30 returns midnight of the same day.
                if ((criteriaTime.Millisecond == 0) && (criteriaTime.Second == 0) && (criteriaTime.Minute == 0) && (criteriaTime.Hour == 0))
                {
                    return initialHour.AddDays(-1);
                }

                return initialHour;
            }

            throw new ArgumentException("Invalid granularityId");
        }

        /// <summary>
        /// Steps one bucket forward from a boundary; used with PreviousBoundary to walk bucket by
        /// bucket. Unknown granularity ids throw.
        /// </summary>
        public static DateTime Next(this Guid granularityId, DateTime prev)
        {
            if (granularityId == Granularity.TodayId)
            {
                return prev + SpanFiveMinutes;
            }
            else if (granularityId == Granularity.WeekId)
            {
                return prev + SpanThirtyMinutes;
            }
            else if (granularityId == Granularity.MonthId)
            {
                return prev + SpanTwoHours;
            }
            else if (granularityId == Granularity.YearId)
            {
                return prev + SpanDay;
            }

            throw new ArgumentException("Invalid granularityId");
        }
    }

    [ConfigurationClassAttribute("Provider status aggregate")]
    public class Configuration : AbstractConfiguration
    {
        /// <summary>
        /// All ages are in days; the defaults are 1, 1, 3 and 7.
        /// </summary>
        [ConfigurationItemAttribute("Five minute records age (days)")]
        public int FiveMinuteRecordsAge = 1;

        [ConfigurationItemAttribute("Half hour records age (days)")]
        public int HalfHourRecordsAge = 1;

        [ConfigurationItemAttribute("Two hour records age (days)")]
        public int TwoHourRecordsAge = 3;

        [ConfigurationItemAttribute("One day records age (days)")]
        public int OneDayRecordsAge = 7;
    }

    /// <summary>
    /// Waits for the mutex in the constructor and releases it in Dispose, for use in a using block.
    /// Dispose must run on the thread that acquired the mutex, and only once, or ReleaseMutex
    /// throws.
    /// </summary>
    class MutexLock : IDisposable
    {
        private System.Threading.Mutex _mtx;
        public MutexLock(System.Threading.Mutex mtx)
        {
            _mtx = mtx;
            _mtx.WaitOne();
        }

        public void Dispose()
        {
            _mtx.ReleaseMutex();
        }
    }
}
