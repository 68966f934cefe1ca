/*
 * Base class for the service's database access: it opens one long-lived connection, prepares a
 * structure updater for schema upgrades, and exposes per-area database objects built on an entity
 * connection string that each derived class produces. ConnectForUpgrade opens the connection in
 * upgrade-only mode, and from then on every guarded area accessor throws. Connect opens the
 * connection and then builds the area objects. Initialize must follow Connect: it loads the
 * configuration, may rebuild indexes, hands one shared cache to five area objects, and loads the
 * product edition. Version values live in Configuration rows whose ConfigurationClass is null, and
 * most maintenance calls open their own short-lived connection from the stored connection string.
 */
namespace Velraren.Zalrivo.Service.Database
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Xml;

    using Velraren.Net.Console.Common;
    using Velraren.Zalrivo.Model;
    using Velraren.Zalrivo.Util;

    using log4net;

    using IReportsRepository = Velraren.Zalrivo.Reports.Iface.IReportsRepository;

    public abstract class AbstractZalrivoDatabase : IZalrivoDatabase, IDisposable, ISpecificDatabase
    {
        /// <summary>
        /// Regular expression for an uppercase L followed by exactly four digits, such as "L0042";
        /// it has no anchors, so it also matches inside a longer string.
        /// </summary>
        internal const string ResourceMask = @"[L]\d\d\d\d";

        private const string UpgradeModeOnly = "Database was opened for upgrade only!";

        /// <summary>
        /// Runtime connection, created in the constructor and opened by ConnectImpl; derived
        /// classes may replace it, as the compact variant does after rebuilding indexes.
        /// </summary>
        protected DbConnection _connection;

        /// <summary>
        /// Set by ConnectForUpgrade and never cleared in this class, so a later Connect on the same
        /// instance throws.
        /// </summary>
        private bool _upgradeMode;
        private string _initialCatalog;

        protected IDatabaseLayerFactory _dbLayerFactory;

        private IConfigurationDatabase _configurationDatabase;

        private IComputerCatalogDatabase _computerCatalogDatabase;

        private IEventsDatabase _eventsDatabase;

        private ISchedulerDatabase _schedulerDatabase;

        /// <summary>
        /// Holds the connection string after the derived class rewrites it for runtime use; it
        /// stays null until ConnectImpl runs.
        /// </summary>
        protected string _connectionString;
        /// <summary>
        /// Filled on first read of EntityConnectionString and reused after that.
        /// </summary>
        protected string _entityConnectionString;

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IMessageQueueDatabase messageQueueDatabase;

        protected readonly ISqlDatabase _sqlDatabase;

        private StructureUpdater _structureUpdater;

        /// <summary>
        /// MemoryCache.Default is process-wide, so every instance and every area object that
        /// receives it shares the same entries.
        /// </summary>
        private readonly System.Runtime.Caching.ObjectCache _cacheProvider;
        private readonly CacheLookupStorage<string> _cacheLookupStorage;
        private DatabaseConfiguration _configuration;
        private ProductEdition _productEdition;

        public abstract Velraren.Zalrivo.Util.DbType GetDatabaseType();

        public abstract void SetSimpleRecoveryModel();

        protected abstract string BuildEntityConnectionString();

        protected abstract void CloseInternal();

        protected abstract string UpdateConnectionString(string connectionString, DbOperationType type);

        public abstract string ApplySchemaName(string objectName);

        protected abstract string GetSchemaUpgradeFilePath { get; }

        protected abstract bool DetermineLocalInstance();

        /// <summary>
        /// The connection object is only created here, not opened; ConnectImpl opens it.
        /// </summary>
        protected AbstractZalrivoDatabase(IDatabaseLayerFactory dbLayerFactory, ISqlDatabase sqlDatabase)
        {
            _dbLayerFactory = dbLayerFactory;
            _sqlDatabase = sqlDatabase;
            _connection = dbLayerFactory.CreateConnection();
            SupportedCultures = Language.GetSupportedCultures();
            _cacheProvider = System.Runtime.Caching.MemoryCache.Default;
            _cacheLookupStorage = new CacheLookupStorage<string>();

        }

        /// <summary>
        /// Rejects a null or empty string, and refuses to run unless the connection is closed, so a
        /// second connect on an open instance throws. DatabaseOwnership is read here through
        /// GenStructureUpdateOptions, so it must be set before connecting.
        /// </summary>
        private void ConnectImpl(string connectionString)
        {
            if (connectionString == null) throw new ArgumentNullException();
            if (connectionString == string.Empty) throw new ArgumentException();
            if (_connection.State != ConnectionState.Closed)
                throw new InvalidOperationException(string.Format("Invalid internal connection state ({0}).", _connection.State));
            // The derived class may rewrite the string; the same input is rewritten again below
            // for upgrade use, so the runtime and upgrade strings can differ.
            _connectionString = UpdateConnectionString(connectionString, DbOperationType.Runtime);
            if (_connection.State != ConnectionState.Closed)
                throw new InvalidOperationException(string.Format("Invalid internal connection state ({0}).", _connection.State));
            _log.Info("Opening connection.");
            _connection.ConnectionString = _connectionString;
            _connection.Open();
            // Read after Open so it holds the database the server actually opened, which the
            // updater then targets.
            _initialCatalog = _connection.Database;
            _structureUpdater = new StructureUpdater(
                _dbLayerFactory, 
                _sqlDatabase, 
                UpdateConnectionString(_connectionString, DbOperationType.Upgrade), 
                _initialCatalog, 
                GenStructureUpdateOptions());
        }

        public ISqlDatabase SqlDatabase
        {
            get { return _sqlDatabase; }
        }

        public DatabaseConfiguration DatabaseConfiguration
        {
            get { return _configuration; }
        }

        /// <summary>
        /// Opens only the connection and the structure updater; no area objects are created, which
        /// leaves CheckVersion and RunUpgrade as the useful calls.
        /// </summary>
        public void ConnectForUpgrade(string connectionString)
        {
            _upgradeMode = true;
            ConnectImpl(connectionString);
        }

        /// <summary>
        /// Derived classes override this to replace some area objects after the base has built them
        /// all.
        /// </summary>
        public virtual void Connect(string connectionString)
        {
            if (_upgradeMode)
                throw new InvalidOperationException(UpgradeModeOnly);

            ConnectImpl(connectionString);

            try
            {
                // The area objects receive the caller's original string, not the rewritten
                // _connectionString. EntityConnectionString is built on first use here, after
                // ConnectImpl has set _connectionString.
                ConfigurationDatabase = new ConfigurationDatabase(EntityConnectionString, connectionString, this);
                Events = new EventsDatabase(EntityConnectionString, connectionString, this);
                ReportsRepository = new ReportsRepository(EntityConnectionString, connectionString, this);
                SchedulerDatabase = new SchedulerDatabase(EntityConnectionString, connectionString, this);
                MessageQueueDatabase = new MessageQueueDatabase(EntityConnectionString, connectionString, this);
                ComputerCatalogDatabase = new ComputerCatalogDatabase(EntityConnectionString, connectionString, this);
                UsersDatabase = new UsersDatabase(EntityConnectionString, connectionString, this);
                HelpRepository = new HelpRepository(EntityConnectionString);
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, and any area objects assigned before the
                // failure stay set.
                _log.Warn("Problem loading the database.");
                throw;
            }
        }

        /// <summary>
        /// Requires a prior Connect: the configuration field is used directly, and it stays null
        /// after ConnectForUpgrade.
        /// </summary>
        public void Initialize(bool performAdvancedOperations)
        {
            _log.Info("Performing initialization.");
            _configuration = _configurationDatabase.LoadConfiguration<DatabaseConfiguration>();
            try
            {
                // Only DatabaseException is caught, so a failed rebuild is logged and
                // initialization goes on; any other exception propagates.
                if (performAdvancedOperations && _configuration.CheckIndexes)
                {
                    _log.Debug("Trying to rebuild fragmented indexes.");
                    RebuildIndexes(_connection);
                    _log.Debug("Indexes rebuilt.");
                }
            }
            catch (DatabaseException e)
            {
                _log.Warn("Unable to rebuild indexes!", e);
            }

            // The reports, users and help objects are not given the cache.
            ConfigurationDatabase.InitializeCaching(_cacheProvider, _cacheLookupStorage);
            Events.InitializeCaching(_cacheProvider, _cacheLookupStorage);
            SchedulerDatabase.InitializeCaching(_cacheProvider, _cacheLookupStorage);
            MessageQueueDatabase.InitializeCaching(_cacheProvider, _cacheLookupStorage);
            ComputerCatalogDatabase.InitializeCaching(_cacheProvider, _cacheLookupStorage);

            // Going through the property setter also writes the loaded product code back to the
            // database on every Initialize.
            ProductEdition = ConfigurationDatabase.LoadProductEdition();
        }

        /// <summary>
        /// All exceptions are logged and swallowed, so Close and Dispose never throw.
        /// </summary>
        public virtual void Close()
        {
        try
        {
            if (_connection != null)
                _connection.Dispose();

            CloseInternal();

            _log.Debug("Database closed.");
        }
        catch (Exception e)
        {
            _log.Error("Error while closing the database!", e);
        }
        }

        /// <summary>
        /// The getter and the setter both throw in upgrade mode, and the setter rejects null; the
        /// scheduler, message queue, computer catalog and events accessors follow the same pattern.
        /// </summary>
        public IConfigurationDatabase ConfigurationDatabase
        {
            get
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return _configurationDatabase;
            }
            internal set
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                if (value == null)
                    throw new ArgumentNullException("value");

                _configurationDatabase = value;
            }
        }

        public IComputerCatalogDatabase ComputerCatalogDatabase 
        {
            get
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return _computerCatalogDatabase;
            }
            // Protected so a derived class can swap in its own implementation, as the compact
            // variant does after the base Connect.
            protected set
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                if (value == null)
                    throw new ArgumentNullException("value");

                _computerCatalogDatabase = value;
            }
        }

        public IReportsRepository ReportsRepository { get; private set; }

        public IHelpRepository HelpRepository { get; private set; }

        /// <summary>
        /// Returns the runtime-rewritten string, or null before a connect.
        /// </summary>
        public string RawConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        /// <summary>
        /// Built lazily from _connectionString, so it must not be read before ConnectImpl. A later
        /// reconnect keeps the first cached value.
        /// </summary>
        public string EntityConnectionString
        {
            get
            {
                if (_entityConnectionString == null)
                {
                    _entityConnectionString = BuildEntityConnectionString();
                }

                return _entityConnectionString;
            }
        }

        public ISchedulerDatabase SchedulerDatabase
        {
            get
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                
                return _schedulerDatabase;
            }
            private set
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                if (value == null)
                    throw new ArgumentNullException("value");

                _schedulerDatabase = value;
            }
        }

        public IMessageQueueDatabase MessageQueueDatabase
        {
            get
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return messageQueueDatabase;
            }
            private set
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                if (value == null)
                    throw new ArgumentNullException("value");

                messageQueueDatabase = value;
            }
        }

        public IUsersDatabase UsersDatabase { get; private set; }

        /// <summary>
        /// The setter persists ProductCode immediately through ConfigurationDatabase, so assigning
        /// it in upgrade mode throws.
        /// </summary>
        public ProductEdition ProductEdition
        {
            get
            {
                return _productEdition;
            }
            set
            {
                _productEdition = value;
                ConfigurationDatabase.SaveProductEdition(_productEdition.ProductCode);
            }
        }
    
        public IEventsDatabase Events
        {
            get
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return _eventsDatabase;
            }
            protected set
            {
                if (_upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                if (value == null)
                    throw new ArgumentNullException("value");

                _eventsDatabase = value;
            }
        }

        /// <summary>
        /// Feeds both DatabaseOwnership and RemoveUpgradeBackup in the structure update options
        /// built during ConnectImpl.
        /// </summary>
        public bool DatabaseOwnership { get; set; }

        /// <summary>
        /// Returns -1 when the query fails for any reason. That covers a missing table, no matching
        /// row (MAX yields a database null, the string cast throws, and the catch absorbs it) and a
        /// value that is not an integer. It reuses the long-lived connection.
        /// </summary>
        public virtual int GetDatabaseVersion()
        {
            int resVersion = -1;

            try
            {
                var command = _connection.CreateCommand();
                command.CommandText = string.Format("SELECT MAX(ConfigurationValue) FROM {0} where [ConfigurationClass] is null and [ConfigurationItem]='database.version'", ApplySchemaName("[Configuration]"));

                var resultStr = (string) command.ExecuteScalar();
                if (resultStr != null)
                {
                    resVersion = int.Parse(resultStr);
                    _log.DebugFormat("Retrieved version is {0} ", resVersion);
                }
            }
            catch(Exception)
            {
                _log.Info("Unable to retrieve database version (the required DB structure may not even be present).");
            }

            return resVersion;
        }

        /// <summary>
        /// Opens its own connection and does not catch errors. It returns null when no row matches,
        /// or when the stored text is not a valid version, because TryParse leaves the output null
        /// on failure.
        /// </summary>
        public virtual Version GetProgramVersion()
        {
            Version resVersion = null;

            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = string.Format("SELECT MAX(ConfigurationValue) FROM {0} where [ConfigurationClass] is null and [ConfigurationItem]='program.version'", ApplySchemaName("[Configuration]"));

                    var obj = command.ExecuteScalar();
                    if (!Convert.IsDBNull(obj))
                    {
                        var resultStr = Convert.ToString(obj);
                        Version.TryParse(resultStr, out resVersion);
                    }
                }
            }

            return resVersion;
        }

        public virtual void SaveProgramVersion(Version version)
        {
            if (version == null) throw new ArgumentNullException("version");

            _log.DebugFormat("Storing program version {0}.", version);

            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();

                int updatedRows;

                using (var command = connection.CreateCommand())
                {
                    command.Parameters.Add(_dbLayerFactory.CreateParameter("version", version.ToString()));
                    command.CommandText = string.Format(@"UPDATE {0} SET [ConfigurationValue]=@version WHERE [ConfigurationItem]='program.version' AND [ConfigurationClass] is NULL", ApplySchemaName("Configuration"));

                    updatedRows = command.ExecuteNonQuery();
                }

                if (updatedRows == 0)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Parameters.Add(_dbLayerFactory.CreateParameter("version", version.ToString()));
                        command.CommandText = string.Format("INSERT INTO {0} ([ConfigurationValue], [ConfigurationItem]) VALUES ( @version, 'program.version' )", ApplySchemaName("Configuration"));
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the caller's connection rather than opening one, so it runs within whatever state
        /// that connection carries. A failed insert, one that does not affect exactly one row, is
        /// only logged.
        /// </summary>
        protected virtual void SaveDatabaseVersion(int version, DbConnection connection)
        {
            _log.Debug("Trying to save database version.");

            int updates;
            using (var command = connection.CreateCommand())
            {
                command.Parameters.Add(_dbLayerFactory.CreateParameter("version", version));
                command.CommandText = string.Format("UPDATE {0} SET [ConfigurationValue]=@version WHERE [ConfigurationItem]='database.version' AND [ConfigurationClass] is NULL", ApplySchemaName("Configuration"));
                updates = command.ExecuteNonQuery();
            }

            if (updates == 0)
            {
                using (var command = connection.CreateCommand())
                {
                    command.Parameters.Add(_dbLayerFactory.CreateParameter("version", version));
                    command.CommandText = string.Format("INSERT INTO {0} ([ConfigurationValue], [ConfigurationItem]) VALUES ( @version, 'database.version' )", ApplySchemaName("Configuration"));
                    var result = command.ExecuteNonQuery();

                    if (result != 1)
                    {
                        _log.Error("Unable to save database version (insert failed)!");
                    }
                    else
                    {
                        _log.Debug("Version successfully saved.");
                    }
                }
            }
            else
            {
                _log.Debug("Version successfully updated");
            }
        }

        /// <summary>
        /// Returns null when the resource is not embedded in this assembly or when loading it
        /// throws.
        /// </summary>
        private static XmlDocument GetXmlResource(string resourceName)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream != null)
                {
                    var resultDocument = new XmlDocument();
                    resultDocument.Load(stream);

                    return resultDocument;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The last defined version is the target, so an older or a newer database both throw. It
        /// needs _structureUpdater, so a connect must have happened first.
        /// </summary>
        public void CheckVersion()
        {
            var expectedDbVersion = _structureUpdater.GetDefinedVersions().Last();
            var actualDbVersion = _structureUpdater.DetermineDatabaseVersion();

            if (actualDbVersion != expectedDbVersion)
            {
                throw new DatabaseVersionException(actualDbVersion, expectedDbVersion);
            }
        }

        internal IEnumerable<CultureInfo> SupportedCultures { get; private set; }

        /// <summary>
        /// Delegates to the structure updater with -1; this requires a prior connect.
        /// </summary>
        public void RunUpgrade()
        {
            _structureUpdater.Upgrade(-1);
        }

        /// <summary>
        /// The reader is opened only to run the procedure and is disposed at once. Failures are
        /// logged, not thrown. The schema name is written into the call rather than passed through
        /// ApplySchemaName.
        /// </summary>
        public void CleanupAll()
        {
            try
            {
                var command = _connection.CreateCommand();
                command.CommandText = "dbo.spCleanAll";
                command.CommandType = CommandType.StoredProcedure;
                using (command.ExecuteReader())
                {
                }
                _log.Debug("All database data is lost...for ever...");
            }
            catch (Exception e)
            {
                _log.Error("Error deleting database. ", e);
            }
        }

        /// <summary>
        /// Uses a fresh connection and passes its own database name, so the long-lived connection
        /// is left untouched.
        /// </summary>
        public virtual void Backup(string targetFile, ProgressMonitor pm)
        {
            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                _sqlDatabase.Backup(
                    connection,
                    connection.Database,
                    targetFile,
                    pm);
            }
        }

        /// <summary>
        /// Each of these maintenance calls opens and disposes its own connection.
        /// </summary>
        public long GetDBSize()
        {
            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                return _sqlDatabase.GetDBSize(connection);
            }
        }

        public IDictionary<string, string> GetDatabaseProperties()
        {
            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                return _sqlDatabase.GetDatabaseProperties(connection);
            }
        }

        public void CleanupDatabase()
        {
            using (var connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                _sqlDatabase.CleanupDatabase(connection, null);
            }
        }

        public void Dispose()
        {
            Close();
        }


        /// <summary>
        /// Transactions come from the computer catalog area, so this needs Connect and throws in
        /// upgrade mode.
        /// </summary>
        public IContextTransaction OpenTransaction()
        {
            return ComputerCatalogDatabase.OpenTransaction();
        }

        public IContextTransaction OpenTransaction(IsolationLevel? isolationLevel)
        {
            return ComputerCatalogDatabase.OpenTransaction(isolationLevel);
        }

        /// <summary>
        /// The context is disposed when this method returns, so the rows are read into a list
        /// before that and the result does not depend on the context.
        /// </summary>
        public IEnumerable GetEntities(Type entityType, IContextTransaction tx)
        {
            using (DataContextWrapper ctx = new DataContextWrapper(_connectionString, tx))
            {
                // Reflection finds the parameterless CreateObjectSet and closes it over the
                // requested type at runtime; for entityType X this calls CreateObjectSet<X>().
                var method = ctx.DataContext.GetType().GetMethod(@"CreateObjectSet", new Type[0]);
                var generic = method.MakeGenericMethod(new[] { entityType });
                return ((IEnumerable)generic.Invoke(ctx.DataContext, null)).Cast<object>().ToList();
            }
        }

        public ISet<string> GetPermissions()
        {
            using (DbConnection connection = _dbLayerFactory.CreateConnection(_connectionString))
            {
                connection.Open();
                return _sqlDatabase.GetDBPermissions(connection);
            }
        }

        /// <summary>
        /// The base delegates to the SQL helper; the compact variant overrides this entirely.
        /// </summary>
        protected virtual void RebuildIndexes(DbConnection connection)
        {
            SqlDatabase.RebuildIndexes(connection);
        }

        /// <summary>
        /// StructureDocument is null when the schema resource is missing, because GetXmlResource
        /// returns null in that case.
        /// </summary>
        protected virtual StructureUpdateOptions GenStructureUpdateOptions()
        {
            return new StructureUpdateOptions
                              {
                                  PerformCodeUpgrades = true,
                                  SpecialUpgradesAssembly = Assembly.GetExecutingAssembly(),
                                  StructureDocument = GetXmlResource(GetSchemaUpgradeFilePath),
                                  RemoveUpgradeBackup = DatabaseOwnership,
                                  DatabaseOwnership = DatabaseOwnership
                              };
        }

        public virtual int LongCommandTimeout
        {
            get { return _dbLayerFactory.LongCommandTimeout; }
        }

        /// <summary>
        /// The base returns 0; derived classes may supply their own value.
        /// </summary>
        public virtual long DefaultMaxDBSize
        {
            get { return 0; }
        }
    }
}
