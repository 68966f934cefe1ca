/*
 * Fills in the SQL Server specifics of AbstractZalrivoDatabase. These cover connection string
 * changes for each operation type, the Entity Framework connection string, the recovery model and
 * the schema prefix. They also cover local-server detection, the size limit, and where the schema
 * upgrade definition and special upgrades are found. The members work on _connection,
 * _connectionString and DatabaseOwnership, which come from the base class.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    public class MsSqlZalrivoDatabase : AbstractZalrivoDatabase
    {
        protected static ILog _log = LogManager.GetLogger(typeof (MsSqlZalrivoDatabase));

        public MsSqlZalrivoDatabase(IDatabaseLayerFactory dbLayerFactory, ISqlDatabase sqlDatabase)
            : base(dbLayerFactory, sqlDatabase)
        {
        }

        public override void SetSimpleRecoveryModel()
        {
            try
            {
                using(var c = _connection.CreateCommand())
                {
                    // The name goes inside brackets with each ] doubled so it stays a single
                    // identifier; for example, "a]b" becomes [a]]b].
                    c.CommandText = string.Format("ALTER DATABASE [{0}] SET RECOVERY SIMPLE", _connection.Database.Replace("]", "]]"));
                    c.ExecuteNonQuery();
                }
            }
            catch(Exception e)
            {
                // Any failure, from SQL Server or not, is reported as DatabaseException with the
                // cause as the inner exception.
                throw new DatabaseException("Unable to set recovery model!", e);
            }
        }

        protected override string BuildEntityConnectionString()
        {
            // The metadata resources must match the embedded ZalrivoEntityModel names, or the entity
            // context fails when it is built.
            var builder = new EntityConnectionStringBuilder
            {
                Metadata = @"res://*/ZalrivoEntityModel.csdl|res://*/ZalrivoEntityModel.ssdl|res://*/ZalrivoEntityModel.msl",
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = _connectionString
            };

            return builder.ToString();
        }

        protected override void CloseInternal()
        {
            // Clears every SqlClient pool in the process, not only this database's, so pooled
            // sessions to the server are dropped when the database is closed.
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Runtime connections get MARS switched on and a connect timeout of at least 60 seconds:
        /// 15 becomes 60, while 90 is kept. Upgrade connections get MARS switched off. Any other
        /// type throws, and only settings that actually change are logged.
        /// </summary>
        protected override string UpdateConnectionString(string connectionString, DbOperationType type)
        {
            _log.InfoFormat("Creating connection string for operation {0}", type);
            
            var builder = new SqlConnectionStringBuilder(connectionString);

            switch (type)
            {
                case DbOperationType.Runtime:
                    if (!builder.MultipleActiveResultSets)
                    {
                        builder.MultipleActiveResultSets = true;
                        _log.InfoFormat("Setting MultipleActiveResultSets explicitly to {0}", builder.MultipleActiveResultSets);
                    }
                    if (builder.ConnectTimeout < 60)
                    {
                        builder.ConnectTimeout = 60;
                        _log.InfoFormat("Setting ConnectTimeout explicitly to {0}", builder.ConnectTimeout);
                    }
                    break;
                case DbOperationType.Upgrade:
                    if (builder.MultipleActiveResultSets)
                    {
                        builder.MultipleActiveResultSets = false;
                        _log.InfoFormat("Setting MultipleActiveResultSets explicitly to {0}", builder.MultipleActiveResultSets);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
            
            return builder.ToString();
        }

        public override string ApplySchemaName(string objectName)
        {
            // Only the schema is bracketed, so "Jobs" becomes [dbo].Jobs; callers must quote the
            // object name themselves if it needs quoting.
            return string.Format("[dbo].{0}", objectName);
        }

        protected override string GetSchemaUpgradeFilePath
        {
            // Manifest resource name of the embedded structure definition; it must match the
            // file's namespace and folder.
            get { return "Velraren.Zalrivo.Service.Database.Scripts.DatabaseStructure.xml"; }
        }

        protected override StructureUpdateOptions GenStructureUpdateOptions()
        {
            StructureUpdateOptions options = base.GenStructureUpdateOptions();
            // Keeps the base options and adds only the namespace where SQL Server-specific upgrade
            // steps are looked up.
            options.SpecialUpgradesNamespace = "Velraren.Zalrivo.Service.Database.Upgrades.MsSql";
            return options;
        }

        /// <summary>
        /// Treats the server as local when the physical NetBIOS name of the machine running it
        /// equals this machine's name. The comparison is case-sensitive, and a null result counts
        /// as not local.
        /// </summary>
        protected override bool DetermineLocalInstance()
        {
            string serverName = null;
            using (DbCommand c = _connection.CreateCommand())
            {
                c.CommandText = "SELECT SERVERPROPERTY ('ComputerNamePhysicalNetBIOS')";
                serverName = (string) c.ExecuteScalar();
            }
            return Environment.MachineName.Equals(serverName);
        }

        public override long DefaultMaxDBSize
        {
            get
            {
                // 8589934592 is 8 × 1024³ and applies only when DatabaseOwnership is true;
                // otherwise the limit is long.MaxValue.
                return DatabaseOwnership ? 8589934592 : long.MaxValue;
            }
        }

        public override Util.DbType GetDatabaseType()
        {
            return Util.DbType.MsSqlServerFull;
        }
    }
}
