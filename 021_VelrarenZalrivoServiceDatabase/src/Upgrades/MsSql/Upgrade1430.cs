/*
 * Copies time values saved in the backup tables back into the live tables, then drops those
 * backups. Execute opens one connection and restores schedule items before reports. Each restore
 * reads id and value pairs from its backup table and writes the value's tick count into the
 * matching live row. It drops the backup only after that loop. The backups are the
 * ScheduleItemsBackup and ReportBackup tables that Upgrade1410 creates; if they do not exist, the
 * SELECT fails and a DatabaseException is thrown.
 */
using System;
using log4net;
using Velraren.Zalrivo.Util;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql
{
    /// <summary>
    /// Provides upgrade of the database to version 1.4.30.
    /// </summary>
    [CodeUpgrade]
    public class Upgrade1430 : AbstractSqlUpgrade
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(Upgrade1430));

        /// <summary>
        /// Initializes a new instance of the <see cref="Upgrade1430"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="databaseOwnership">if set to <c>true</c>.</param>
        public Upgrade1430(string connectionString, bool databaseOwnership) : base(connectionString, databaseOwnership)
        {
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                
                // Reports are restored only after schedule items succeed. If the report restore
                // then fails, the schedule items are already updated and their backup table is
                // already dropped.
                RestoreScheduleItems(conn);
                RestoreReports(conn);
            }
        }

        private void RestoreReports(SqlConnection cn)
        {
            try
            {
                _log.Debug("Updating lifetime of reports.");

                using (var cm = cn.CreateCommand())
                {
                    cm.CommandText = string.Format("SELECT ReportId, Lifetime FROM {0}", "dbo.ReportBackup");

                    using (var reader = cm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var reportId = reader.GetGuid(0);
                            // Lifetime is read from the backup as a TimeSpan but written as a long
                            // tick count. For example, a lifetime of 2 days is written as
                            // 1,728,000,000,000 (172,800 seconds times 10,000,000 ticks).
                            var lifetime = reader.GetTimeSpan(1);

                            // Rows are matched by ReportId. A backup row with no matching report
                            // updates nothing, and reports missing from the backup keep their
                            // current Lifetime.
                            using (var update = cn.CreateCommand())
                            {
                                update.CommandText = "UPDATE dbo.Report SET [Lifetime]=@lifetime WHERE [ReportId]=@reportId";
                                update.Parameters.AddWithValue("reportId", reportId);
                                update.Parameters.AddWithValue("lifetime", lifetime.Ticks);
                                update.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // The drop runs only when every row was written. On any earlier failure the backup
                // table stays, so its data remains available.
                _log.Debug("Dropping reports backup table.");
                using (var cm = cn.CreateCommand())
                {
                    cm.CommandText = string.Format("DROP TABLE {0}", "dbo.ReportBackup");
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DatabaseException("Unable to restore reports!", ex);
            }
        }

        #region Schedule items

        private void RestoreScheduleItems(SqlConnection cn)
        {
            try
            {
                _log.Debug("Updating span of scheduled items.");

                using (var cm = cn.CreateCommand())
                {
                    cm.CommandText = string.Format("SELECT ItemId, Span FROM {0}", "dbo.ScheduleItemsBackup");

                    using (var reader = cm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var itemId = reader.GetGuid(0);
                            // Span uses the same conversion: 1 hour 30 minutes is written as
                            // 54,000,000,000 ticks.
                            var span = reader.GetTimeSpan(1);

                            using (var update = cn.CreateCommand())
                            {
                                // Schedule items missing from the backup keep their current Span,
                                // and backup rows with no matching ItemId update nothing.
                                update.CommandText = "UPDATE dbo.ScheduleItems SET [Span]=@span WHERE [ItemId]=@itemId";
                                update.Parameters.AddWithValue("itemId", itemId);
                                update.Parameters.AddWithValue("span", span.Ticks);
                                update.ExecuteNonQuery();
                            }
                        }
                    }
                }

                _log.Debug("Dropping schedule items backup table.");
                using (var cm = cn.CreateCommand())
                {
                    cm.CommandText = string.Format("DROP TABLE {0}", "dbo.ScheduleItemsBackup");
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DatabaseException("Unable to upgrade schedule items!", ex);
            }
        }

        #endregion
    }
}
