/*
 * Stores provider status history for one node and shield on SQL Server Compact by parsing a raw
 * status payload and inserting one ProviderStatus row per parsed record. UpdateProviderStatusBatch
 * resolves the shield id from the provider name through the inherited shield cache. It then uses
 * per-row INSERT commands for up to PROVIDER_STATUS_BATCH_THRESHOLD records and a bulk copy from
 * an in-memory table above that. Every row gets a fresh StatusId, while the granularity, shield
 * and node ids are the same for the whole call.
 */
using Velraren.Zalrivo.Model;
using ErikEJ.SqlCe;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Special class for handling some database operations that are impossible (or extremally slow) to provide
    /// MsSqlCe - for example the batching is extremally slow, so we need to simulate it - execute it alone
    /// without ORM and interpreting operations
    /// </summary>
    internal class MsSqlCeEventsDatabase : EventsDatabase
    {
        protected static ILog _log = LogManager.GetLogger(typeof(MsSqlCeEventsDatabase));

        /// <summary>
        /// This empty, schema-only table is shared by all calls. Each bulk insert works on a Clone
        /// of it, so this instance itself never receives rows.
        /// </summary>
        private readonly DataTable _psDataTableDefinition;

        // the threshold above which will be the BULK copy used
        private static int PROVIDER_STATUS_BATCH_THRESHOLD = 1000;

        public MsSqlCeEventsDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase) :
            base(entityConnectionString, rawConnectionString, specificDatabase)
        {
            _psDataTableDefinition = new DataTable();
            // Rows.Add fills columns by position, so this column order must match the order of
            // values passed in InsertLargeProviderStatusBatch.
            _psDataTableDefinition.Columns.Add(new DataColumn("StatusId", typeof(Guid)));
            _psDataTableDefinition.Columns.Add(new DataColumn("GranularityId", typeof(Guid)));
            _psDataTableDefinition.Columns.Add(new DataColumn("ShieldId", typeof(Guid)));
            _psDataTableDefinition.Columns.Add(new DataColumn("NodeId", typeof(Guid)));
            _psDataTableDefinition.Columns.Add(new DataColumn("Timestamp", typeof(DateTime)));
            _psDataTableDefinition.Columns.Add(new DataColumn("Scanned", typeof(int)));
            _psDataTableDefinition.Columns.Add(new DataColumn("Infected", typeof(int)));
        }

        /// <summary>
        /// Batch version of the same method (linq2sql version of the code is 'slow')
        /// </summary>
        public override void UpdateProviderStatusBatch(Guid granularityId, Guid computerGUID, string providerName, string rawData)
        {
            try
            {
                _log.Debug("Saving provider status history.");

                ProviderStatusBatchParser parser = new ProviderStatusBatchParser();
                IEnumerable<ProviderStatusBatchData> data = parser.Parse(rawData);

                _log.DebugFormat("Parsed {0} new records.", data.Count());

                // The provider name is looked up in the shield cache. If the indexer throws for an
                // unknown name, the exception is wrapped in the DatabaseException below.
                Guid shieldId = _shieldCacheByVelrarenName[providerName].ShieldID;

                // The comparison is strictly greater: 1000 records take the per-row path and 1001
                // records take the bulk copy.
                if (data.Count() > PROVIDER_STATUS_BATCH_THRESHOLD)
                {
                    _log.Debug("Using large dataset input method.");
                    // we have to use bulk copy to improve performance otherwise it is stupidly slow
                    InsertLargeProviderStatusBatch(granularityId, computerGUID, shieldId, data);
                }
                else
                {
                    _log.Debug("Using small dataset input method.");
                    // we have to use batch due to the application performance
                    InsertSmallProviderStatusBatch(granularityId, computerGUID, shieldId, data);
                }
                _log.Debug("Successfully saved.");
            }
            catch (Exception e)
            {
                // Parsing, lookup and insert failures are all rethrown as one DatabaseException,
                // with the original as the inner exception.
                throw new DatabaseException("Unable to insert provider status history data!", e);
            }
        }

        private void InsertSmallProviderStatusBatch(Guid granularityId, Guid computerGuid, Guid shieldId, IEnumerable<Velraren.Zalrivo.Model.ProviderStatusBatchData> data) {
            // One connection serves every record, with a new parameterized INSERT command for each
            // record.
            using (SqlCeConnection connection = new SqlCeConnection(_rawConnectionString))
            {
                connection.Open();
                foreach (ProviderStatusBatchData item in data)
                {
                    SqlCeCommand command = connection.CreateCommand();
                    command.CommandText = @"INSERT INTO ProviderStatus (StatusId, GranularityId, ShieldId, NodeId, Timestamp, Scanned, Infected) VALUES (@statusId, @granularityId, @shieldId, @nodeId, @timestamp, @scanned, @infected)";
                    // A new Guid per command gives each record its own StatusId. Only the date,
                    // scanned and infected values come from the parsed item.
                    command.Parameters.AddWithValue(@"statusId", Guid.NewGuid());
                    command.Parameters.AddWithValue(@"granularityId", granularityId);
                    command.Parameters.AddWithValue(@"shieldId", shieldId);
                    command.Parameters.AddWithValue(@"nodeId", computerGuid);
                    command.Parameters.AddWithValue(@"timestamp", item.Date);
                    command.Parameters.AddWithValue(@"scanned", item.Scanned);
                    command.Parameters.AddWithValue(@"infected", item.Infected);
                    command.ExecuteNonQuery();
                }
            }
        }

        private void InsertLargeProviderStatusBatch(Guid granularityId, Guid computerGuid, Guid shieldId, IEnumerable<Velraren.Zalrivo.Model.ProviderStatusBatchData> data)
        {
            using (SqlCeConnection connection = new SqlCeConnection(_rawConnectionString))
            {
                connection.Open();

                // Clone copies the seven columns without any rows, giving each call a fresh empty
                // table to fill.
                DataTable table = _psDataTableDefinition.Clone();

                foreach (ProviderStatusBatchData item in data)
                {
                    table.Rows.Add(Guid.NewGuid(), granularityId, shieldId, computerGuid, item.Date, item.Scanned, item.Infected);
                }

                using (SqlCeBulkCopy copyCommand = new SqlCeBulkCopy(connection))
                {
                    copyCommand.DestinationTableName = "ProviderStatus";
                    // All rows go to ProviderStatus in a single WriteToServer call through
                    // SqlCeBulkCopy, instead of one command per row.
                    copyCommand.WriteToServer(table);
                }
            }
        }
    }
}
