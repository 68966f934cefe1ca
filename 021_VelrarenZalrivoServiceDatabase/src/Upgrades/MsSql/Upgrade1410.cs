/*
 * Backs up the ScheduleItems and Report tables, then moves any schedule item invariant start time
 * that lies before DateTimeUtil.UnixEpochStart onto that start. Execute opens one connection and
 * passes it to three steps that run in sequence. The two backups run before the update, so the
 * backup tables hold the values from before the shift. Each step wraps its failure in a
 * DatabaseException with its own message, and a failed step stops the steps after it. Upgrade1430
 * later reads the ScheduleItemsBackup and ReportBackup tables and then drops them.
 */
using System.Reflection;
using System;
using Velraren.Zalrivo.Util;
using log4net;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql
{
    /// <summary>
    /// Provides upgrade of the database to version 1.4.10.
    /// </summary>
    [CodeUpgrade]
    public class Upgrade1410 : AbstractSqlUpgrade
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="Upgrade1410"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="databaseOwnership">if set to <c>true</c>.</param>
        public Upgrade1410(string connectionString, bool databaseOwnership) : base(connectionString, databaseOwnership)
        {
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            // All three steps share this connection, and the using block closes it even when a
            // step throws.
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                conn.Open();

                BackupScheduleItems(conn);
                BackupReports(conn);
                UpdateScheduleItemsInvariantStartTime(conn);
            }
        }

        private void UpdateScheduleItemsInvariantStartTime(SqlConnection cn)
        {
            _log.Debug("Updating invariant start time field of schedule items.");

            try
            {
                using (var cm = cn.CreateCommand())
                {
                    var newEpochStart = DateTimeUtil.UnixEpochStart;

                    // Only rows strictly below the threshold are read. A shifted value is never
                    // earlier than the threshold, so a second run leaves rows that were already
                    // shifted alone.
                    cm.CommandText = string.Format("SELECT ItemId, InvariantStartTime FROM dbo.[ScheduleItems] WHERE InvariantStartTime<@threshold");
                    cm.Parameters.AddWithValue("threshold", newEpochStart);

                    using (var reader = cm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var itemId = reader.GetGuid(0);
                            var invariantStartTime = reader.GetDateTime(1);

                            // The shift keeps each value's offset from DateTime.MinValue. A stored
                            // value 3 days and 8 hours 30 minutes after DateTime.MinValue becomes
                            // UnixEpochStart plus 3 days 8 hours 30 minutes.
                            var span = invariantStartTime.Subtract(DateTime.MinValue);
                            var newInvariantStartTime = newEpochStart.Add(span);

                            using (var update = cn.CreateCommand())
                            {
                                update.CommandText = "UPDATE dbo.[ScheduleItems] SET [InvariantStartTime]=@invariantStartTime WHERE [ItemId]=@itemId";
                                update.Parameters.AddWithValue("itemId", itemId);
                                update.Parameters.AddWithValue("invariantStartTime", newInvariantStartTime);
                                update.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the read or in any update is rethrown as a DatabaseException. Rows
                // updated before the failure keep their new values, because each UPDATE runs on
                // its own.
                throw new DatabaseException("Unable to update schedule items!", ex);
            }
        }

        private void BackupReports(SqlConnection cn)
        {
            _log.Debug("Creating reports backup.");

            try
            {
                using (var cm = cn.CreateCommand())
                {
                    // drop backup table if exists from previous upgrade run
                    cm.CommandText = @"
IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID('[dbo].[ReportBackup]') AND [type]='U'))
DROP TABLE [dbo].[ReportBackup];
SELECT * INTO [dbo].[ReportBackup] from [dbo].[Report];
";
                    // SELECT INTO fails if its target table already exists, so dropping it first
                    // in the same batch lets this step run again. Upgrade1430's RestoreReports
                    // later reads ReportId and Lifetime from this copy.
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DatabaseException("Unable to backup reports!", ex);
            }
        }

        private void BackupScheduleItems(SqlConnection cn)
        {
            _log.Debug("Creating shedule items backup.");

            try
            {
                using (var cm = cn.CreateCommand())
                {
                    // drop backup table if exists from previous upgrade run
                    cm.CommandText = @"
IF (EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID('[dbo].[ScheduleItemsBackup]') AND [type]='U'))
DROP TABLE [dbo].[ScheduleItemsBackup];
SELECT * INTO [dbo].[ScheduleItemsBackup] from [dbo].[ScheduleItems];
";
                    // This is the same drop-then-copy batch as for reports. The copy keeps every
                    // column, and Upgrade1430's RestoreScheduleItems reads ItemId and Span from
                    // it.
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DatabaseException("Unable to backup schedule items!", ex);
            }
        }
    }
}
