/*
 * Brings a database up to a target structure version defined in an XML document of upgrade nodes,
 * taking a database backup before any change. For each version above the one stored in the
 * configuration table, it runs one of two things: a registered code upgrade for nodes flagged
 * special, or the node's CDATA scripts batch by batch through ScriptBuilder. The first failure
 * stops the loop, restores the backup and raises DatabaseException. On success, only the final
 * version reached is saved. StructureUpdateOptions supplies the document, the source of code
 * upgrades and the backup policy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Velraren.Net.Util;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Updates structure of given database.
    /// </summary>
    public class StructureUpdater
    {
        /// <summary>
        /// DbLayer factory available to this updater.
        /// </summary>
        private readonly IDatabaseLayerFactory _dbLayerFactory;

        /// <summary>
        /// Performs the backup taken before upgrading and the restore after a failed upgrade.
        /// </summary>
        private readonly ISqlDatabase _sqlDatabase;

        /// <summary>
        /// Database connection string.
        /// </summary>
        /// <remarks>
        /// This must be accessible in order to allow (all) code upgrades to instantiate their own connections.
        /// Therefore it's a little bit ugly to have this here.
        /// </remarks>
        private readonly string _connectionString;

        /// <summary>
        /// Database name passed to backup and restore; it is also re-selected with USE whenever a
        /// script leaves the connection on another database.
        /// </summary>
        private readonly string _catalog;

        /// <summary>
        /// Read throughout Upgrade and GetUpgradesLookup, so it must be set before either runs.
        /// </summary>
        private readonly StructureUpdateOptions _options;

        /// <summary>
        /// Name of the configuration table.
        /// </summary>
        public string ConfigurationTableName { get; set; }

        /// <summary>
        /// The private constructor runs first, so ConfigurationTableName starts as "Configuration"
        /// and can only be changed afterwards through the property.
        /// </summary>
        public StructureUpdater(IDatabaseLayerFactory dbLayerFactory, ISqlDatabase sqlDatabase, string connectionString, string catalog, StructureUpdateOptions options)
            : this()
        {
            _dbLayerFactory = dbLayerFactory;
            _sqlDatabase = sqlDatabase;
            _connectionString = connectionString;
            _catalog = catalog;
            _options = options;
        }

        private StructureUpdater()
        {
            ConfigurationTableName = "Configuration";
        }

        /// <summary>
        /// Default logger for all instances of this class.
        /// </summary>
        protected static ILog _log = LogManager.GetLogger( typeof( StructureUpdater ) );


        /// <summary>
        /// Upgrade the DB structure to given version.
        /// </summary>
        /// <param name="requiredVersion">Required target version.</param>
        /// <exception cref="System.Exception">In case the structure document does not contain required version.</exception>
        public void Upgrade( int requiredVersion = -1 )
        {
            // -1 means the latest defined version; anything below it is rejected.
            if( requiredVersion < -1 )
            {
                throw new ArgumentException( "Invalid required version!", "requiredVersion" );
            }

            if( requiredVersion == -1 )
            {
                // Last takes the final version in document order, not the largest one. If the
                // document has no upgrade nodes, it throws here, before the try below, so that
                // exception is not wrapped in DatabaseException.
                requiredVersion = GetDefinedVersions().Last();
            }

            _log.InfoFormat( "Updating target database to version: {0}.", requiredVersion );

            // Stays empty when code upgrades are disabled. In that case any version marked special
            // throws InvalidOperationException in the loop, and the whole upgrade is rolled back.
            IDictionary<int, AbstractUpgrade> codeUpgrades = new Dictionary<int, AbstractUpgrade>();

            if( _options.PerformCodeUpgrades )
            {
                codeUpgrades = GetUpgradesLookup();
            }
            
            try
            {
                _log.Debug( "Determining current DB version." );
                // Returns -1 when no version can be read, so the loop starts at version 0.
                int currentVersion = DetermineDatabaseVersion();
                _log.DebugFormat( "Current DB version determined to: {0}.", currentVersion );

                // This return happens before any backup is taken.
                if( requiredVersion <= currentVersion )
                {
                    _log.InfoFormat( "Nothing to do (required version: {0}, current version {1}).", requiredVersion, currentVersion );
                    return; // Nothing to do
                }

                string backupName = GetBackupFileName();
                string backupFile = null;

                _log.DebugFormat( "Current database will be backed up to: {0}.", backupName );

                using( var cmd = _dbLayerFactory.CreateConnection( _connectionString ) )
                {
                    cmd.Open();
                    // The returned path is what gets deleted later, while the restore is given
                    // backupName.
                    backupFile = _sqlDatabase.Backup( cmd, _catalog, backupName, null );
                }
                _log.Debug( "Backup complete." );

                bool upgradeFailed = false;
                // Despite its name, this holds the last version handled, and it is the value saved
                // after a clean loop. For example, with current 3, required 6 and no node for
                // version 5, it becomes 4, 5 and then 6, so 6 is saved.
                int failedVersion = -1;
                var structureDoc = _options.StructureDocument;

                for( int i = currentVersion + 1; i <= requiredVersion; i++ )
                {
                    try
                    {
                        // Versions 0 and below are skipped without touching failedVersion, so a
                        // database at -1 starts real work at version 1.
                        if( i <= 0 )
                        {
                            // script is not yet prepared
                            continue;
                        }

                        XmlNode updateNode = null;
                        try
                        {
                            // The version number is concatenated into the XPath. An XPath error is
                            // only logged, and the version is then treated like one with no node.
                            updateNode = structureDoc.SelectSingleNode( "/upgrades/upgrade[@version=" + i + "]" );
                        }
                        catch( XPathException excp )
                        {
                            _log.Warn( "Error in XPath while querying resource: ", excp );
                        }

                        if( updateNode == null )
                        { // It may happen there is nothing to update for given version.
                            // A version without a node still counts as reached, so it moves the
                            // saved version forward.
                            failedVersion = i;
                            continue;
                        }

                        XmlNode specialAttr = updateNode.SelectSingleNode( "./@special" );
                        bool special = false;
                        if( specialAttr != null )
                        {
                            // An unparsable value leaves special false, so the node is handled as
                            // an ordinary script upgrade.
                            bool isSpecial = bool.TryParse( specialAttr.Value, out special );
                            // if isSpecial is false then the upgrade is not special and the special value is actually false anyway and does not matter
                            if( isSpecial && special ) 
                            {
                                // We have to execute code upgrade ("special") - and only this action counts in this iteration
                                if( !codeUpgrades.ContainsKey( i ) )
                                {
                                    // Upgrade is marked as special but we don't have any implementation - this is an error and is not handled later on
                                    throw new InvalidOperationException( string.Format( "Missing implementation of special upgrade for version {0}!", i ) );
                                }
                                
                                // For a special node, the code upgrade alone does the work; its
                                // CDATA scripts are not run.
                                AbstractUpgrade codeUpgrade = codeUpgrades[i];
                                _log.DebugFormat( "Executing special upgrade to version {0}.", i );
                                codeUpgrade.Execute();
                            }
                        }

                        // Each script version gets its own connection, opened and disposed within
                        // this iteration.
                        if( !special )
                        {
                            // This will only be executed if non-special upgrade was requested
                            // It may happen there is nothing to update for given version.
                            using( var connection = _dbLayerFactory.CreateConnection( _connectionString ) )
                            {
                                connection.Open();
                                // The builder takes the server and database names from this open
                                // connection to fill the placeholders in the scripts.
                                var builder = new ScriptBuilder( connection );
                                foreach( XmlNode childNode in updateNode.ChildNodes )
                                {
                                    // Only CDATA children are run; text, comments and element
                                    // children of the node are ignored.
                                    if( childNode.NodeType == XmlNodeType.CDATA )
                                    {
                                        var commands = builder.Build( childNode.Value );

                                        if( commands.Length != 0 )
                                        {
                                            bool executed = false;

                                            foreach( var command in commands )
                                            {
                                                // ScriptBuilder keeps whitespace-only batches
                                                // between GO lines, so they are filtered out here.
                                                if( command.Trim().Length != 0 )
                                                {
                                                    _log.DebugFormat( "Executing: {0}.", command );

                                                    using( var dbCommand = connection.CreateCommand() )
                                                    {
                                                        dbCommand.CommandType = CommandType.Text;
                                                        dbCommand.CommandText = command;
                                                        dbCommand.CommandTimeout = _dbLayerFactory.LongCommandTimeout;

                                                        dbCommand.ExecuteNonQuery();
                                                    }

                                                    executed = true;
                                                }
                                            }

                                            // A script that issued USE leaves the connection on
                                            // another database. Switching back makes the next
                                            // CDATA block of the same node run against the
                                            // catalog. The name is bracket-quoted, with any ]
                                            // doubled.
                                            if( executed && connection.Database != _catalog )
                                            {
                                                _log.DebugFormat(
                                                    "Reseting database name on this connection back to the initial value ({0}).",
                                                    _catalog );

                                                using( var dbCommand = connection.CreateCommand() )
                                                {
                                                    dbCommand.CommandType = CommandType.Text;
                                                    dbCommand.CommandText = "USE [" + _catalog.Replace( "]", "]]" ) + "]";
                                                    dbCommand.ExecuteNonQuery();
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        _log.InfoFormat( "Database upgraded to version {0}.", i );
                        failedVersion = i;
                    }
                    catch( Exception excp )
                    {
                        // The loop stops at the first failing version. Versions already applied
                        // are undone by the restore below rather than saved.
                        upgradeFailed = true;

                        _log.Error( string.Format( "Unable to upgrade target database to version: {0}.", i ), excp );
                        break;
                    }
                }

                if( !upgradeFailed )
                {
                    _log.DebugFormat( "Saving database version ({0}).", failedVersion );
                    // The version is written only once, after every iteration has succeeded.
                    SaveDatabaseVersion( failedVersion );

                    _log.Info( "Upgrade complete." );

                    // The backup stays on disk unless the options ask for its removal.
                    if( _options.RemoveUpgradeBackup == true )
                    {
                        RemoveBackupFile( backupFile );
                    }
                }
                else
                {
                    _log.Info( "Restoring from DB backup." );
                    try
                    {
                        using( var cmd = _dbLayerFactory.CreateConnection( _connectionString ) )
                        {
                            cmd.Open();
                            // Restores from the name generated before the backup, not from the
                            // path that Backup returned.
                            _sqlDatabase.Restore( cmd, _catalog, backupName, (ProgressMonitor)null );
                        }

                        _log.Info( "Restore complete." );
                        if( _options.RemoveUpgradeBackup == true )
                        {
                            RemoveBackupFile( backupFile );
                        }
                    }
                    catch( Exception excp )
                    {
                        // A failed restore keeps the backup file and still reaches the throw
                        // below.
                        _log.Error( "Unable to restore from DB backup!", excp );
                        _log.InfoFormat( "Backup file {0} kept in place.", backupName );
                    }

                    // Thrown even after a successful restore, so callers always see a failed
                    // upgrade as DatabaseException.
                    throw new DatabaseException( "Unable to upgrade DB structure." );
                }
            }
            catch( DatabaseException )
            {
                // DatabaseException passes through unchanged; every other exception from the body
                // is wrapped.
                throw;
            }
            catch( Exception excp )
            {
                throw new DatabaseException( "Unable to upgrade DB structure.", excp );
            }
        }

        /// <summary>
        /// Determine current database version using its structure.
        /// </summary>
        /// <returns>Number of current version.</returns>
        public int DetermineDatabaseVersion()
        {
            // Stays -1 unless a value is both read and parsed.
            int ret = -1;

            try
            {
                using( var connection = _dbLayerFactory.CreateConnection( _connectionString ) )
                {
                    connection.Open();

                    try
                    {
                        var cmd = connection.CreateCommand();
                        // The table name is formatted in unquoted; MAX reduces all matching rows
                        // to one value.
                        cmd.CommandText = string.Format( "SELECT MAX(ConfigurationValue) FROM {0} where [ConfigurationClass] is null and [ConfigurationItem]='database.version'", ConfigurationTableName );

                        // A failure of the query, the string cast or int.Parse lands in the inner
                        // catch and leaves -1. A database without the configuration table is
                        // therefore treated as unversioned.
                        var retObj = (string)cmd.ExecuteScalar();

                        if( retObj != null )
                        {
                            ret = int.Parse( retObj );
                            _log.DebugFormat( "Retrieved version is {0} ", ret );
                        }
                    }
                    catch( Exception )
                    {
                        _log.Info( "Unable to retrieve database version (the required DB structure may even not be present)." );
                    }
                }
            }
            catch( Exception excp )
            {
                // Only failures to create or open the connection reach this catch.
                throw new DatabaseException( "Unable to determine database version!", excp );
            }


            return ret;
        }

        /// <summary>
        /// Save current database version to the DB.
        /// </summary>
        /// <param name="version">Current DB version.</param>
        /// <exception cref="Exception">In case any exception occurrs.</exception>
        public void SaveDatabaseVersion( int version )
        {
            using( var connection = _dbLayerFactory.CreateConnection( _connectionString ) )
            {
                connection.Open();
                _log.Debug( "Trying to save database version." );

                int updated;

                using( var cmd = connection.CreateCommand() )
                {
                    cmd.Parameters.Add( _dbLayerFactory.CreateParameter( "version", version ) );

                    // Tries an update first; zero affected rows means no version row exists yet,
                    // so one is inserted below.
                    cmd.CommandText = string.Format( "UPDATE {0} SET [ConfigurationValue]=@version WHERE [ConfigurationItem]='database.version' AND [ConfigurationClass] is NULL", ConfigurationTableName );
                    updated = cmd.ExecuteNonQuery();
                }

                if( updated == 0 )
                {
                    using( var cmd = connection.CreateCommand() )
                    {
                        cmd.Parameters.Add( _dbLayerFactory.CreateParameter( "version", version ) );

                        // The insert names only the value and item columns, so ConfigurationClass
                        // gets no value from this statement.
                        cmd.CommandText = string.Format( "INSERT INTO {0} ([ConfigurationValue], [ConfigurationItem]) VALUES ( @version, 'database.version' )", ConfigurationTableName );

                        int ret = cmd.ExecuteNonQuery();

                        // An insert that does not affect exactly one row is only logged.
                        // Exceptions from the commands themselves propagate to the caller.
                        if( ret != 1 )
                        {
                            _log.Error( "Unable to save database version (insert failed)!" );
                        }
                        else
                        {
                            _log.Debug( "Version successfully saved." );
                        }
                    }
                }
                else
                {
                    _log.Debug( "Version successfully updated" );
                }
            }
        }

        public IEnumerable<int> GetDefinedVersions()
        {
            // Returns the version attributes in document order as a list; a non-numeric value
            // makes int.Parse throw FormatException.
            XmlNodeList nodes = _options.StructureDocument.SelectNodes( "/upgrades/upgrade/@version" );
            return nodes.Cast<XmlNode>().Select( n => int.Parse( n.Value ) ).ToList();
        }

        private IDictionary<int, AbstractUpgrade> GetUpgradesLookup()
        {
            IDictionary<int, AbstractUpgrade> result = new Dictionary<int, AbstractUpgrade>();

            // Takes only types whose namespace equals the configured one exactly and that carry
            // the CodeUpgrade attribute.
            IEnumerable<Type> types = _options.SpecialUpgradesAssembly.GetTypes()
                .Where( t => t.Namespace != null && t.Namespace.Equals( _options.SpecialUpgradesNamespace ) )
                .Where( t => t.GetCustomAttributes( typeof( CodeUpgrade ), false ).SingleOrDefault() != null ).ToList();

            
            _log.DebugFormat( "Found {0} valid code upgrades: {1}", types.Count(), types.ToDebugString() );

            foreach( Type type in types )
            {
                try
                {
                    // Each type needs a constructor taking the connection string and the ownership
                    // flag, and must be an AbstractUpgrade.
                    var codeUpgradeInstance = (AbstractUpgrade)Activator.CreateInstance( type, _connectionString, _options.DatabaseOwnership );
                    // A later type with the same Version replaces the earlier one.
                    result[codeUpgradeInstance.Version] = codeUpgradeInstance;
                }
                catch( Exception )
                {
                    // A type that cannot be created or cast is skipped with a warning, which
                    // leaves its version without a code upgrade.
                    _log.WarnFormat( "Skipping invalid upgrade type {0}.", type );
                }
            }

            return result;
        }

        /// <summary>
        /// Return a file name for DB backup.
        /// </summary>
        /// <returns></returns>
        private string GetBackupFileName()
        {
            DateTime now = Clock.Instance.Now;

            var sb = new StringBuilder();
            sb.Append( "velraren" );
            sb.Append( "_" );
            // Produces velraren_, the time as yyMMddHHmmss, an underscore and up to six fraction
            // digits. FFFFFF drops trailing zeros, so the fraction part may be shorter or absent.
            sb.Append( now.ToString( "yyMMddHHmmss_FFFFFF" ) );
            sb.Append( ".bak" );

            return sb.ToString();
        }

        private void RemoveBackupFile( string targetFile )
        {
            _log.DebugFormat( "Removing backup file {0}.", targetFile );
            // A missing file or a null path is not an error, and the success message is logged
            // either way.
            if( File.Exists( targetFile ) )
            {
                File.Delete( targetFile );
            }
            _log.Debug( "Successfully removed." );
        }
    }

    /// <summary>
    /// Settings read by StructureUpdater. The assembly and namespace are used only when
    /// PerformCodeUpgrades is true, and DatabaseOwnership is passed to every code upgrade
    /// constructor.
    /// </summary>
    public class StructureUpdateOptions
    {
        /// <summary>
        /// Database structure definitions.
        /// </summary>
        public XmlDocument StructureDocument { get; set; }
        /// <summary>
        /// Perform code upgrades - if true, code upgrades were registered and are performed at appropriate places. 
        /// </summary>
        public bool PerformCodeUpgrades { get; set; }
        /// <summary>
        /// Remove upgrade backup on successful upgrade. When unset the backup will remain there.
        /// </summary>
        public bool RemoveUpgradeBackup { get; set; }
        /// <summary>
        /// Where to look for ad-hoc code implementation of a Code Upgrade.
        /// </summary>
        public Assembly SpecialUpgradesAssembly { get; set; }
        /// <summary>
        /// Namespace of possible code upgrades to perform.
        /// </summary>
        public string SpecialUpgradesNamespace { get; set; }

        /// <summary>
        /// Indicates if database structure is owned by Management Service (server) or Broker (client) service.
        /// </summary>
        public bool DatabaseOwnership { get; set; }
    }
}
