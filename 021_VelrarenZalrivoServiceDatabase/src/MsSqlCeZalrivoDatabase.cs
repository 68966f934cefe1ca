/*
 * SQL Server Compact variant: it uses the connection string unchanged for both runtime and
 * upgrade, adds no schema prefix, and builds the entity string from the compact model. Connect
 * lets the base build every area object and then replaces the events and computer-catalog objects
 * with compact-specific ones. Indexes are rebuilt by compacting the database file into a temporary
 * copy and copying it back, after which the runtime connection is reopened. Backup waits for the
 * file to stop changing and pauses the global persistence-available event while it copies.
 */
namespace Velraren.Zalrivo.Service.Database
{
    using System;
    using System.Data.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.SqlServerCe;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    using Velraren.Zalrivo.Model;
    using Velraren.Zalrivo.Util;

    using log4net;

    public class MsSqlCeZalrivoDatabase : AbstractZalrivoDatabase
    {
        protected static ILog _log = LogManager.GetLogger(typeof(MsSqlCeZalrivoDatabase));


        public MsSqlCeZalrivoDatabase(IDatabaseLayerFactory dbLayerFactory, ISqlDatabase sqlDatabase)
            : base(dbLayerFactory, sqlDatabase)
        {
        }

        public override void SetSimpleRecoveryModel()
        {
            // Always throws, so callers must not invoke it on this database type.
            throw new NotSupportedException();
        }

        protected override string BuildEntityConnectionString()
        {
            // Combines three compact-model metadata resources with the provider name and the
            // runtime connection string.
            var entityBuilder = new EntityConnectionStringBuilder
            {
                Metadata = @"res://*/ZalrivoEntityModelCompact.csdl|res://*/ZalrivoEntityModelCompact.ssdl|res://*/ZalrivoEntityModelCompact.msl",
                Provider = "System.Data.SqlServerCe.4.0",
                ProviderConnectionString = _connectionString
            };
            return entityBuilder.ToString();
        }

        protected override void CloseInternal()
        {
        }

        protected override string UpdateConnectionString(string connectionString, DbOperationType type)
        {
            // Identity, so the runtime and upgrade connection strings are the same string.
            return connectionString;
        }

        public override void Connect(string connectionString)
        {
            base.Connect(connectionString);
            Events = new MsSqlCeEventsDatabase(EntityConnectionString, connectionString, this);
            // These replace the objects the base Connect just built. If the base throws, no
            // replacement happens.
            ComputerCatalogDatabase = new MsSqlCeComputerCatalogDatabase(EntityConnectionString, connectionString, this);
        }

        public override string ApplySchemaName(string objectName)
        {
            // Names pass through unchanged, so "[Configuration]" stays "[Configuration]".
            return objectName;
        }

        protected override string GetSchemaUpgradeFilePath
        {
            get
            {
                return "Velraren.Zalrivo.Service.Database.Scripts.DatabaseStructureCE.xml";
            }
        }

        protected override void RebuildIndexes(DbConnection connection)
        {
            try
            {
                /* COMPACT operation must be used in order to rebuild indexes */
                _log.Debug("Performing index rebuild by using COMPACT operation.");
                _log.Debug("Existing connection to the DB must be closed first.");
                _connection.Close();

                // A data source of "data.sdf" gives a temporary target of "data.sdf.bak" with
                // otherwise identical settings.
                var sourceBuilder = new SqlCeConnectionStringBuilder(connection.ConnectionString);
                var tempDBFile = sourceBuilder.DataSource + ".bak";
                var builder = new SqlCeConnectionStringBuilder(sourceBuilder.ToString())
                {
                    DataSource = tempDBFile
                };

                var engine = new SqlCeEngine(connection.ConnectionString);
                engine.Compact(builder.ToString());
                _log.DebugFormat("DB has been succesfully compacted to the target file: {0}.", tempDBFile);
                try
                {
                    _log.Debug("Trying to replace original DB file.");
                    // A failed copy is only logged, and the temporary file is deleted in every
                    // case.
                    File.Copy(tempDBFile, sourceBuilder.DataSource, true);
                    _log.Debug("Successfully replaced.");
                }
                catch (Exception)
                {
                    _log.Warn("Unable to replace original file! Compact operation failed.");
                }
                finally
                {
                    File.Delete(tempDBFile);
                }
            }
            catch (Exception exc)
            {
                // Wrapped as DatabaseException, which the base Initialize catches and logs.
                throw new DatabaseException("Unable to rebuild indexes!", exc);
            }
            finally
            {
                _log.Debug("Recreating innitial connection.");
                // Runs even after a failure, replacing the field with a new open connection. The
                // base Initialize passes the old _connection object as the parameter, so its
                // string is still readable here.
                _connection = _dbLayerFactory.CreateConnection(connection.ConnectionString);
                _connection.Open();
                _log.Debug("Operation successfully proceeded.");
            }
        }

        public override DbType GetDatabaseType()
        {
            return DbType.MsSqlServerCe;
        }

        /// <summary>
        /// Needs Initialize to have run, because it reads BackupTimeout from DatabaseConfiguration.
        /// It polls every 100 ms until the file was last written at least 2 seconds ago; with a
        /// timeout of 30 it gives up after about 30 seconds with a TimeoutException.
        /// </summary>
        public override void Backup(string targetFile, ProgressMonitor pm)
        {
            try
            {
                _log.Debug("Backup operation started.");

                // For this provider the Database property is used as the file path whose write
                // time is watched.
                var fileInfo = new FileInfo(_connection.Database);
                var stopwatch = Stopwatch.StartNew();
                var timeOut = TimeSpan.FromSeconds(DatabaseConfiguration.BackupTimeout);
                /* Awaiting for most recent changes to be persisted on the disk.. */
                var difference = DateTime.Now.Subtract(fileInfo.LastWriteTime);

                while (difference.CompareTo(TimeSpan.FromSeconds(2)) < 0)
                {
                    if (stopwatch.Elapsed.CompareTo(timeOut) > 0)
                    {
                        throw new TimeoutException("Waiting for DB consistent state timed out!");
                    }
                    Thread.Sleep(TimeSpan.FromMilliseconds(100));
                    _log.DebugFormat("Difference: {0}.", difference);
                    fileInfo.Refresh();
                    difference = DateTime.Now.Subtract(fileInfo.LastWriteTime);
                }

                _log.DebugFormat("Last DB modification time is {0}.", fileInfo.LastWriteTime);
                // The event is reset only after the wait succeeds, but the finally block sets it
                // again on every exit, including a timeout.
                GlobalEvents.Instance.PersistenceLayerAvailable.Reset();
                /* Let data stabilize ... */
                Thread.Sleep(3000);
                // No connection or progress monitor is passed; the copy works from the file path.
                _sqlDatabase.Backup(null, _connection.Database, targetFile, null);

                _log.Debug("Backup operation finished.");
            }
            finally
            {
                GlobalEvents.Instance.PersistenceLayerAvailable.Set();
            }
        }

        protected override StructureUpdateOptions GenStructureUpdateOptions()
        {
            var result = base.GenStructureUpdateOptions();
            result.SpecialUpgradesNamespace = "Velraren.Zalrivo.Service.Database.Upgrades.MsSqlCe";
            return result;
        }

        protected override bool DetermineLocalInstance()
        {
            return true;
        }

        public override long DefaultMaxDBSize
        {
            get { return 2147483648; }
        }
    }
}
