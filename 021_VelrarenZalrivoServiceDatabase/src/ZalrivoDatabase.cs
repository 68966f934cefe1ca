/*
 * Wraps one SQL Server connection for the service and the repositories built on it, and brings its
 * schema to the version required by the embedded DatabaseStructure.xml. Connect opens the shared
 * connection and then creates each repository from an Entity Framework form of the connection
 * string. ConnectForUpgrade opens the same connection in a mode where Connect and the guarded
 * repository properties throw, leaving version checks, upgrades and maintenance. RunUpgrade
 * applies per-version scripts from the XML and saves the version after each section; in upgrade
 * mode it then runs embedded data scripts and stores localized strings. Backup and size queries
 * use their own short-lived connections built from the stored string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Util;
using log4net;


namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Representation of the alert! control center database.
    /// </summary>
    public class ZalrivoDatabase : IZalrivoDatabase
    {
        /// <summary>
        /// Pattern for the Strings property names that are copied into the database: an L followed
        /// by four digits, such as L0012. It is not anchored, so it matches anywhere in a name.
        /// </summary>
        internal const string ResourceMask = @"[L]\d\d\d\d";
        private const string UpgradeModeOnly = @"Database was opened for upgrade only!";
        private readonly SqlConnection _connection;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISqlDatabase _sqlDatabase;
        /// <summary>
        /// Cache for RequiredDatabaseVersion; -1 means it has not yet been read from the XML.
        /// </summary>
        private int _requiredDatabaseVersion;
        /// <summary>
        /// Set only by ConnectForUpgrade and never cleared in this class. While it is true, Connect
        /// and the guarded repository properties throw InvalidOperationException.
        /// </summary>
        private bool upgradeMode = false;
        /// <summary>
        /// Catalog the connection opened into. updateStructure switches back to it when a script
        /// has changed the database.
        /// </summary>
        private string _initialCatalog;
        private IConfigurationDatabase _configurationDatabase;
        private IComputerCatalogDatabase _computerCatalogDatabase;
        private IEventsDatabase _eventsDatabase;
        private ISchedulerDatabase _schedulerDatabase;
        private string _connectionString;
        private IMessageQueueDatabase messageQueueDatabase;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ZalrivoDatabase()
        {
            _requiredDatabaseVersion = -1;
            _connection = new SqlConnection();
            // The nine cultures whose strings BuildLanguageStrings stores. en-US is last, so it is
            // the thread culture left behind after that method.
            SupportedCultures = new[]
                   {
                       new System.Globalization.CultureInfo("cs-CZ"),
                       new System.Globalization.CultureInfo("de-DE"),
                       new System.Globalization.CultureInfo("es-ES"),
                       new System.Globalization.CultureInfo("fr-FR"),
                       new System.Globalization.CultureInfo("it-IT"),
                       new System.Globalization.CultureInfo("pl-PL"),
                       new System.Globalization.CultureInfo("pt-BR"),
                       new System.Globalization.CultureInfo("zh-TW"),
                       new System.Globalization.CultureInfo("en-US"),
                   };

            _sqlDatabase = new MsSqlDatabase(new InfoMessageParser());
        }

        /// <summary>
        /// Establishes a connection to the sql server database.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <exception cref="InvalidOperationException">thrown if the connection is not closed</exception>
        /// <exception cref="ArgumentNullException">thrown if connectionString is null</exception>
        /// <exception cref="ArgumentException">thrown if connectionString is empty</exception>
        /// <exception cref="SqlException">Thrown by <see cref="M:System.Data.SqlClient.SqlConnection.Open"/> method.</exception>
        private void ConnectImpl(string connectionString)
        {
            if (connectionString == null) throw new ArgumentNullException();
            if (connectionString == String.Empty) throw new ArgumentException();
            if (_connection.State != ConnectionState.Closed)
                throw new InvalidOperationException("Connection could not be opened. Its in the " + _connection.State + " state.");

            // The shared connection gets the string exactly as passed. The stored copy, used by
            // ConnectionString, Backup and GetDBSize, gains ";MultipleActiveResultSets=True"
            // unless the text already names that key. Example: "Server=x;Database=y" becomes
            // "Server=x;Database=y;MultipleActiveResultSets=True".
            _connection.ConnectionString = connectionString;
            _connectionString = connectionString;
            if (!_connectionString.Contains("MultipleActiveResultSets"))
            {
                _connectionString += ";MultipleActiveResultSets=True";
            }
            _connection.Open();
            // Read after Open so updateStructure can switch back if an upgrade script runs USE.
            _initialCatalog = _connection.Database;

        }

        public ISqlDatabase SqlDatabase
        {
            get { return _sqlDatabase; }
        }


        /// <summary>
        /// Establishes a connection to the sql server database in upgrade mode = all databases available (normal connect works only for the current version).
        /// </summary>
        /// <param name="connectionString"></param>
        public void ConnectForUpgrade(string connectionString)
        {
            // Set before connecting, so upgrade mode stays on even if opening the connection
            // fails.
            upgradeMode = true;
            ConnectImpl(connectionString);
        }

        /// <summary>
        /// Establishes a connection to the sql server database according to parameters given.
        /// </summary>
        /// <param name="connectionString"></param>
        public void Connect(string connectionString)
        {
            // An instance that has gone through ConnectForUpgrade cannot make a normal connection.
            if (upgradeMode)
                throw new InvalidOperationException(UpgradeModeOnly);

            ConnectImpl(connectionString);
            try
            {
                // Every repository gets the Entity Framework form of the connection string, not
                // the raw one.
                ConfigurationDatabase = new ConfigurationDatabase(ConnectionString);
                Events = new EventsDatabase(ConnectionString);
                ReportsRepository = new ReportsRepository(ConnectionString);
                SchedulerDatabase = new SchedulerDatabase(ConnectionString);
                MessageQueueDatabase = new MessageQueueDatabase(ConnectionString);
                // Reads through ConfigurationDatabase, so this must stay after that assignment.
                ProductEdition = ConfigurationDatabase.LoadProductEdition();
                ComputerCatalogDatabase = new ComputerCatalogDatabase(ConnectionString);
                UsersDatabase = new Velraren.Zalrivo.Management.Iface.Users(ConnectionString);
            }
            catch (Exception)
            {
                // The failure is logged and rethrown. The SQL connection opened by ConnectImpl
                // stays open, and repositories assigned before the failure keep their values.
                _log.Warn("Problem loading the database.");
                throw;
            }
        }

        /// <summary>
        /// CloseImplements closing a database connection.
        /// </summary>
        public void Close()
        {
            if (_connection != null)
            {
                try
                {
                    // Errors from Close or Dispose are only logged, not rethrown.
                    _connection.Close();
                    _connection.Dispose();
                }
                catch (Exception e)
                {
                    _log.Error("Error while closing the database!", e);
                }
            }
            _log.Debug("Database closed.");
        }

        #region Repositories
        public IConfigurationDatabase ConfigurationDatabase
        {
            get
            {
                // In upgrade mode both reading and setting throw. The other guarded properties
                // below follow the same rule.
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return _configurationDatabase;
            }
            internal set
            {
                if (upgradeMode)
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
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                return _computerCatalogDatabase;
            }
            private set
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                if (value == null) throw new ArgumentNullException("value");
                _computerCatalogDatabase = value;
            }
        }

        /// <summary>
        /// Not guarded by upgrade mode. Like UsersDatabase and ProductEdition, it is assigned only
        /// by Connect, so it stays null after ConnectForUpgrade.
        /// </summary>
        public IReportsRepository ReportsRepository { get; private set; }

        public string RawConnectionString
        {
            // The stored string with MultipleActiveResultSets added, without the Entity Framework
            // wrapper.
            get { return _connectionString; }
        }
        public string ConnectionString
        {
            get
            {
                // Wraps the SQL connection string in an Entity Framework connection string that
                // points at the embedded ZalrivoEntityModel metadata.
                return
                    ("metadata=res://*/ZalrivoEntityModel.csdl|res://*/ZalrivoEntityModel.ssdl|res://*/ZalrivoEntityModel.msl;" +
                     "provider=System.Data.SqlClient;provider connection string=\"" + _connectionString + "\"");
            }
            private set { _connectionString = value; }
        }

        public ISchedulerDatabase SchedulerDatabase
        {
            get
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                return _schedulerDatabase;
            }
            private set
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                if (value == null) throw new ArgumentNullException("value");
                _schedulerDatabase = value;
            }
        }

        public IMessageQueueDatabase MessageQueueDatabase
        {
            get
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                return messageQueueDatabase;
            }
            private set
            {
                if (upgradeMode) throw new InvalidOperationException(UpgradeModeOnly);
                if (value == null) throw new ArgumentNullException("value");
                messageQueueDatabase = value;
            }
        }

        public Velraren.Zalrivo.Management.Iface.IUsers UsersDatabase { get; private set; }

        public string ProductEdition { get; private set; }

        public IEventsDatabase Events
        {
            get
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);

                return _eventsDatabase;
            }
            private set
            {
                if (upgradeMode)
                    throw new InvalidOperationException(UpgradeModeOnly);
                if (value == null)
                    throw new ArgumentNullException("value");
                _eventsDatabase = value;
            }
        }
        #endregion
        /// <summary>
        /// GetDatabaseVersion gets a stored number version.
        /// </summary>
        /// <returns>Integer number of current database version.</returns>
        public int GetDatabaseVersion()
        {
            try
            {
                // The version is read in both modes over the shared connection.
                SqlCommand cmd = _connection.CreateCommand();
                cmd.CommandText = @"SELECT dbo.fnDatabaseVersion()";
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("Version", SqlDbType.NVarChar, 50).Direction = ParameterDirection.ReturnValue;
                // The cast fails for a non-string result such as DBNull, and int.Parse fails for
                // non-numeric text. Both land in the catch and give -1.
                var id = (string)cmd.ExecuteScalar();
                if (id != null)
                    return int.Parse(id);
                // Reached only when the scalar is null, and then -1 is returned.
                _log.Debug("Retrieved version is " + cmd.Parameters["Version"].Value);
            }
            catch (Exception e)
            {
                _log.Debug("Error retrieving database version:", e);
            }
            return -1;
        }
        #region Database update handling

        private int RequiredDatabaseVersion
        {
            get
            {
                // Read from the embedded XML on first use and cached in _requiredDatabaseVersion.
                if (_requiredDatabaseVersion == -1)
                {
                    var rootDocument = GetXmlResource("Velraren.Zalrivo.Service.Database.Scripts.DatabaseStructure.xml");
                    // Selects the upgrade element whose version is greater than every sibling's,
                    // compared as numbers. Example: versions 1, 2 and 3 select 3. If the highest
                    // version appears twice, no node matches and the DataException below is
                    // thrown.
                    var maxNode = rootDocument.SelectSingleNode(@"/upgrades/upgrade[not(@version <= preceding-sibling::upgrade/@version) and not(@version <=following-sibling::upgrade/@version)]");
                    if (maxNode == null)
                        throw new DataException("Unable to determine database version.");
                    var attribute = maxNode.Attributes["version"];
                    if (attribute == null)
                        throw new DataException("Unable to determine database version.");

                    _requiredDatabaseVersion = int.Parse(attribute.Value);
                }

                return _requiredDatabaseVersion;
            }
        }

        /// <summary>
        /// Get a resource stream from the current assembly.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns>The resource stream.</returns>
        private static XmlDocument GetXmlResource(string resourceName)
        {
            try
            {
                Assembly thisExe = Assembly.GetExecutingAssembly();
                // Returns null when no resource has this name or loading fails, instead of
                // throwing.
                Stream resourceStream = thisExe.GetManifestResourceStream(resourceName);
                if (resourceStream != null)
                {
                    var xml = new XmlDocument();
                    xml.Load(resourceStream);
                    return xml;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void CheckVersion()
        {
            try
            {
                // A version that cannot be read comes back as -1, so this check fails then.
                int actualVersion = GetDatabaseVersion();
                // RequiredDatabaseVersion can throw DataException, which passes through unwrapped;
                // only SqlException is converted below.
                if (actualVersion != RequiredDatabaseVersion)
                    throw new DatabaseVersionException(actualVersion, RequiredDatabaseVersion);
            }
            catch (SqlException e)
            {
                throw new DatabaseVersionException(e);
            }
        }

        /// <summary>
        /// Make upgrade to latest version from lastVersion (planned for upgrade mode only, because normal connection can't keep different version).
        /// </summary>
        /// <param name="lastVersion">DB schema version from before upgrade</param>
        public void RunUpgrade(int lastVersion)
        {
            // Schema scripts run in both modes. The data scripts and language strings below run
            // only in upgrade mode.
            updateStructure(lastVersion);

            if (!upgradeMode)
                return;

            // Each key is a manifest resource name, and each value is the name of the assembly it
            // is loaded from.
            var sources = new Dictionary<string, string> {
                {"Velraren.Zalrivo.Service.Database.Scripts.CatalogStaticData.sql", "Velraren.Zalrivo.Service.Database"},
                {"Velraren.Zalrivo.Service.Database.Scripts.users.sql","Velraren.Zalrivo.Service.Database"},
                {"Velraren.Zalrivo.Service.Database.Scripts.Granularities.sql", "Velraren.Zalrivo.Service.Database"},
                {"Velraren.Zalrivo.Service.Database.Scripts.HelpSteps.sql", "Velraren.Zalrivo.Service.Database"},
                {"Velraren.Zalrivo.Service.Database.Scripts.Reports.sql", "Velraren.Zalrivo.Service.Database"},
            };

            foreach (var source in sources)
            {
                var asm = Assembly.Load(source.Value);
                var stream = asm.GetManifestResourceStream(source.Key);
                if (stream != null)
                {
                    _log.Info("Found upgrade resource script: " + source.Key);
                    try
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            // Batches are split on lines holding only the GO separator, matched
                            // case-insensitively.
                            var commands = Regex.Split(reader.ReadToEnd(), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                            foreach (var commandText in commands)
                            {
                                try
                                {
                                    // Text before the first GO, between GO lines and after the
                                    // last GO each form a batch. Empty batches, such as the one
                                    // after a trailing GO, are skipped.
                                    if (commandText.Trim().Length == 0)
                                         continue; // skip blank batches
                                    var cmd = _connection.CreateCommand();
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandText = commandText;
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception exc)
                                {
                                    // Carries the script name and the failing batch. Batches
                                    // already run stay applied, since no transaction is opened
                                    // here.
                                    throw new DatabaseUpgradeException(source.Key, commandText, exc);
                                }
                            }
                        }
                        // Skips the warning below, which is meant only for scripts that were not
                        // found.
                        continue;
                    }
                    catch (DatabaseUpgradeException)
                    {
                        throw;
                    }
                    catch (Exception exc)
                    {
                        // Covers failures while reading the stream, wrapped with the script name
                        // only.
                        throw new DatabaseUpgradeException(source.Key, exc);
                    }
                }
                _log.Warn("No DB upgrade script available for " + source.Key);
            }

            // Assigns the field directly because the property setter throws in upgrade mode. The
            // result is a configuration repository on the upgraded database.
            _configurationDatabase = new ConfigurationDatabase(ConnectionString);
            updateLanguageStrings();
        }

        private void updateLanguageStrings()
        {
            try
            {
                _log.Info("Saving language strings into DB.");
                // All strings go into one context and are written by a single SaveChanges. Any
                // failure, including one from BuildLanguageStrings, is only logged as a warning,
                // and RunUpgrade still completes.
                using (var e = new ZalrivoEntities(ConnectionString))
                {
                    foreach (var rs in BuildLanguageStrings())
                    {
                        e.ResourceStrings.AddObject(rs);
                    }
                    e.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _log.Warn("Failed to update language strings.", e);
            }
        }

        internal List<ResourceString> BuildLanguageStrings()
        {
            var list = new List<ResourceString>();
            Type t = typeof(Strings);
            var rm = new ResourceManager("Velraren.Net.Console.Strings.Strings", typeof(Strings).Assembly);
            var rx = new Regex(ResourceMask, RegexOptions.Singleline);
            foreach (var culture in SupportedCultures)
            {
                _log.DebugFormat("Populating database with strings for {0}", culture.Name);
                // The thread's UI and formatting cultures are changed and not restored, so after
                // the loop they hold the last culture in SupportedCultures.
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                // With tryParents true, a culture without its own resources falls back to its
                // parent's.
                var cultureResources = rm.GetResourceSet(culture, true, true);

                // The public static properties of Strings supply the keys. Each name that matches
                // ResourceMask gives one row per culture.
                foreach (PropertyInfo pi in t.GetProperties(BindingFlags.Static | BindingFlags.Public))
                {
                    if (rx.IsMatch(pi.Name))
                    {
                        // A missing string is stored as empty text rather than null.
                        string resVal = cultureResources.GetString(pi.Name);
                        list.Add(new ResourceString{
                                                       KeyString = pi.Name,
                                                       Language = culture.Name,
                                                       ResourceValue = (resVal ?? string.Empty)
                                                   });
                    }
                }
            }
            return list;
        }

        internal IEnumerable<System.Globalization.CultureInfo> SupportedCultures { get; private set; }

        /// <summary>
        /// Updates database schema according to data got from DatabaseStructure.xml in Script subdirectory.
        /// </summary>
        private void updateStructure(int lastVersion)
        {
            try
            {
                var rootDocument = GetXmlResource("Velraren.Zalrivo.Service.Database.Scripts.DatabaseStructure.xml");
                var sb = new ScriptBuilder(_connection);

                // Runs each version after lastVersion up to the required one. Example: lastVersion
                // 5 with required 8 runs 6, 7 and 8. lastVersion -1, from an unreadable version,
                // starts at 0, which is skipped, so every version from 1 on is applied.
                for (int ix = lastVersion + 1; ix <= RequiredDatabaseVersion; ix++)
                {
                    if (ix <= 0) continue;

                    XmlNode verNode = null;
                    try
                    {
                        // ix is an int, so the query text holds only digits.
                        verNode = rootDocument.SelectSingleNode("/upgrades/upgrade[@version=" + ix + "]");
                    }
                    catch (System.Xml.XPath.XPathException e)
                    {
                        _log.Warn("Error in XPath while querying resource: ", e);
                    }

                    // A version with no upgrade element is skipped, and no version is saved for
                    // it.
                    if (verNode == null) continue;

                    foreach (XmlNode node in verNode.ChildNodes)
                    {
                        // Only CDATA children hold script text; elements, comments and whitespace
                        // are ignored. Each CDATA section is run and versioned on its own.
                        if (node.NodeType != XmlNodeType.CDATA) continue;

                        // ScriptBuilder, created on the shared connection, splits the section into
                        // the commands that run next.
                        var commands = sb.Build(node.Value);
                        if (commands.Length == 0) continue;

                        var doUpgrade = false;

                        foreach (var commandText in commands)
                        {
                            _log.Debug("Executing: " + commandText);
                            SqlCommand cmd2 = _connection.CreateCommand();
                            cmd2.CommandType = CommandType.Text;
                            cmd2.CommandText = commandText;
                            // A failing command throws to the outer catch, so later sections and
                            // versions are not run.
                            cmd2.ExecuteNonQuery();
                            doUpgrade = true;
                        }

                        if (!doUpgrade) continue; // no point going on

                        // A script may switch database with USE. The connection is moved back
                        // before the version is saved, so spSaveVersion runs in the catalog that
                        // was opened.
                        if (_connection.Database != _initialCatalog)
                        {
                            _log.Warn("Reseting database name on this connection back to the initial value (" + _initialCatalog + ")");
                            SqlCommand cmd = _connection.CreateCommand();
                            cmd.CommandType = CommandType.Text;
                            // Closing brackets are doubled so the name stays a valid bracketed
                            // identifier.
                            cmd.CommandText = "USE [" + _initialCatalog.Replace("]", "]]") + "]";
                            cmd.ExecuteNonQuery();         
                        }

                        SqlCommand cmd3 = _connection.CreateCommand();
                        cmd3.CommandType = CommandType.StoredProcedure;
                        cmd3.CommandText = "[dbo].[spSaveVersion]";
                        FieldUtil.AddParameter(cmd3, "version", SqlDbType.NVarChar, ix);

                        int changed = cmd3.ExecuteNonQuery();
                        // The loop goes on to the next section even when the save reports no rows
                        // affected.
                        if (changed == 0)
                        {
                            _log.Error("0 rows affected after database version saved.");
                            continue;
                        }

                        _log.Info("Database upgraded to version " + ix);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged as fatal and rethrown. Versions saved before the failure remain saved.
                _log.Fatal("Unexpected error during upgrade: ", e);
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Update from the latest known version
        /// </summary>
        public void RunUpgrade()
        {
            // An unreadable version gives -1, so every upgrade from version 1 on is applied.
            RunUpgrade(GetDatabaseVersion());
        }

        /// <summary>
        /// RestoreDatabase restores the database using a backup file specified in parameter.
        /// </summary>
        /// <param name="path">Full path and name of the backup file.</param>
        public void RestoreDatabase(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException();
            // Brackets are escaped as in updateStructure, and the file path goes in as the @path
            // parameter.
            string dbName = _connection.Database.Replace("]", "]]");
            // Switches to master and forces single-user mode with immediate rollback, which ends
            // other sessions, then restores over the database. The shared connection is left in
            // master afterwards.
            string s = string.Format(@"USE master; Alter Database [{0}] SET SINGLE_USER With ROLLBACK IMMEDIATE; RESTORE DATABASE [{0}] FROM DISK = @path WITH REPLACE", dbName);
            var cmd = new SqlCommand(s, _connection);
            cmd.Parameters.AddWithValue("@path", path);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes all data from the database.
        /// </summary>
        public void CleanupAll()
        {
            try
            {
                SqlCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "dbo.spCleanAll";
                cmd.CommandType = CommandType.StoredProcedure;
                // The reader is disposed at once, since only the procedure's effect is wanted.
                // Errors are logged and not rethrown, so the caller gets no signal of failure.
                using (cmd.ExecuteReader()) { }

                _log.Debug("All database data is lost...for ever...");
            }
            catch (Exception e)
            {
                _log.Error("Error deleting database. ", e);
            }
        }

        /// <summary>
        /// Backup a live database using SQL Server functionality to a specific filename.
        /// </summary>
        /// <param name="targetFile"></param>
        /// <param name="pm"></param>
        public void Backup(string targetFile, ProgressMonitor pm)
        {
            // Uses a new connection from the stored string instead of the shared one, and closes
            // it when the using block ends.
            using (var conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                _sqlDatabase.Backup(conn, conn.Database, targetFile, pm);
            }
        }
        #region Size management

        public long GetDBSize()
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                // Uses a separate connection in the same way as Backup.
                return _sqlDatabase.GetDBSize(conn);
            }
        }

        #endregion

        #region Transaction management

        public IContextTransaction OpenTransaction()
        {
            // Throws InvalidOperationException in upgrade mode, because the
            // ComputerCatalogDatabase getter does.
            return ComputerCatalogDatabase.OpenTransaction();
        }

        #endregion
    }
}
