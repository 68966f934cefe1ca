/*
 * Runs SQL Server administrative work over ADO.NET connections that the caller supplies. It
 * empties tables and toggles foreign keys through stored procedures, backs up and restores with
 * progress reporting, reads database size, database names and permissions, and executes
 * multi-batch scripts. Backup and Restore share one pattern. When a ProgressMonitor is given, they
 * turn user errors into InfoMessage events, keep the first serious error and pass each message's
 * progress to the monitor. They then put the connection's settings back and rethrow the kept error
 * as DatabaseException. RunScript relies on ParseScript to split text at GO lines, and Restore and
 * Exists open their own connection to master through CreateMasterConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Velraren.Zalrivo.Service.Database.Helpers;
using Velraren.Zalrivo.Util;
using log4net;
using System.Linq;

namespace Velraren.Zalrivo.Service.Database
{
    public class MsSqlDatabase : ISqlDatabase
    {
        /// <summary>
        /// Used as CommandTimeout (in seconds) for both Backup and Restore, so either one may run
        /// for 30 minutes before SqlClient times it out.
        /// </summary>
        private const int BACKUP_RESTORE_TIMEOUT_SECS = 1800; // in seconds
        /// <summary>
        /// Five minutes for the index rebuild script. A timeout surfaces as a SqlException, which
        /// RebuildIndexes wraps.
        /// </summary>
        private const int REBUILD_INDEXES_TIMEOUT_SECS = 300;

        protected static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Catalog that ChangeDatabaseName writes into connection strings, so Restore and Exists
        /// run from a database other than the one they replace or look for.
        /// </summary>
        private const string MASTER_DB_NAME = @"master";

        private const string EMPTY_ALL_TABLES_SP_NAME = "spEmptyAllTables";
        private const string ALTER_FK_CONSTRAINTS_SP_NAME = "spAlterAllFKConstraints";

        /// <summary>
        /// Turns the text of server info messages into an optional progress value during Backup and
        /// Restore.
        /// </summary>
        private readonly InfoMessageParser _infoMessageParser;

        public MsSqlDatabase(InfoMessageParser infoMessageParser)
        {
            _infoMessageParser = infoMessageParser;
        }

        /// <summary>
        /// Runs spEmptyAllTables and passes resetIdentity to its ResetIdentity parameter as a bit.
        /// </summary>
        public void EmptyAllTables(IDbConnection connection, IDbTransaction transaction, bool resetIdentity)
        {
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = EMPTY_ALL_TABLES_SP_NAME;
                
                // SqlClient rejects a command on a connection with a pending local transaction
                // unless that transaction is set, so callers inside one must pass it. Null leaves
                // the command outside any transaction.
                if (transaction != null)
                {
                    c.Transaction = transaction;
                }

                c.CommandType = CommandType.StoredProcedure;
                c.Parameters.Add(new SqlParameter("ResetIdentity", resetIdentity));
                c.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs spAlterAllFKConstraints with value as its option parameter; what true and false do
        /// is up to the procedure. The transaction is handled the same way as in EmptyAllTables.
        /// </summary>
        public void ToggleFKConstraints(IDbConnection connection, IDbTransaction transaction, bool value)
        {
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = ALTER_FK_CONSTRAINTS_SP_NAME;

                if (transaction != null)
                {
                    c.Transaction = transaction;
                }

                c.CommandType = CommandType.StoredProcedure;
                c.Parameters.Add(new SqlParameter("option", value));
                c.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the embedded backup script with databaseName and targetFile as parameters and
        /// returns the first column of its first row as a string. Without a monitor, server errors
        /// surface as SqlException from ExecuteScalar. With a monitor, they arrive as info messages
        /// and are rethrown as DatabaseException.
        /// </summary>
        public string Backup(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm)
        {
            // The cast throws InvalidCastException for any connection that isn't a SqlConnection,
            // because the info-message members exist only there.
            var conn = (SqlConnection) connection;

            string result = null;
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = ScriptSources.BackupScript;
                c.CommandTimeout = BACKUP_RESTORE_TIMEOUT_SECS;

                c.Parameters.Add(new SqlParameter("databaseName", databaseName));
                c.Parameters.Add(new SqlParameter("targetFile", targetFile));

                SqlError sqlError = null;

                // Saved so the finally block can leave the connection as the caller had it.
                bool fireOnUserErrors = conn.FireInfoMessageEventOnUserErrors;
                SqlInfoMessageEventHandler infoHandler = null;

                // Finally, only set this up if we want to display the progress
                if (pm != null)
                {
                    // With this set, SqlClient reports errors of lower severity as InfoMessage
                    // events instead of throwing. The command keeps running and progress messages
                    // keep coming, so the handler has to pick out the errors itself.
                    conn.FireInfoMessageEventOnUserErrors = true;
                    // The handler is added to the connection, not the command, and is removed
                    // once the command ends.
                    infoHandler = delegate(object sender, SqlInfoMessageEventArgs e)
                    {
                        // Only the first error is kept. Once sqlError is set, later messages are
                        // still parsed for progress, but their errors are ignored.
                        if (e.Errors.Count > 0 && sqlError == null)
                        {
                            foreach (SqlError error in e.Errors)
                            {
                                // Class is the server severity, and 10 or below is informational.
                                // A class 16 error is kept, while a class 0 progress message is
                                // not.
                                if (error.Class > 10)
                                {
                                    sqlError = error;
                                    break;
                                }
                            }
                        }

                        // Every message, whether it carries an error or not, is offered to the
                        // parser; only messages that yield a value reach the monitor.
                        int? progress = _infoMessageParser.ParseProgress(e.Message);
                        if (progress != null)
                        {
                            pm.NotifyProgress(progress.Value);
                        }
                    };
                    conn.InfoMessage += infoHandler;
                }

                try
                {
                    result = (string)c.ExecuteScalar();
                }
                finally
                {
                    // When no monitor was given, infoHandler is null and removing it has no
                    // effect.
                    conn.InfoMessage -= infoHandler;
                    conn.FireInfoMessageEventOnUserErrors = fireOnUserErrors;
                }
                // Checked after the finally block, so the connection settings are already restored
                // when the exception leaves.
                if (sqlError != null)
                {
                    // Only the message text is carried; the SqlError itself is not attached.
                    throw new DatabaseException(sqlError.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens and disposes its own connection to master, because a database can't be restored
        /// while a connection is using it.
        /// </summary>
        public void Restore(string connectionString, string databaseName, string targetFile, ProgressMonitor pm)
        {
            using (IDbConnection conn = CreateMasterConnection(connectionString))
            {
                conn.Open();
                Restore(conn, databaseName, targetFile, pm);
            }
        }

        /// <summary>
        /// Uses the same error and progress handling as Backup, but runs the embedded restore
        /// script with ExecuteNonQuery and returns nothing. The given connection must not be using
        /// databaseName.
        /// </summary>
        public void Restore(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm)
        {
            var conn = (SqlConnection) connection;

            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = ScriptSources.RestoreScript;
                c.CommandTimeout = BACKUP_RESTORE_TIMEOUT_SECS;

                c.Parameters.Add(new SqlParameter("databaseName", databaseName));
                c.Parameters.Add(new SqlParameter("targetFile", targetFile));

                SqlError sqlError = null;
                bool fireOnUserErrors = conn.FireInfoMessageEventOnUserErrors;
                SqlInfoMessageEventHandler infoHandler = null;

                // Finally, only set this up if we want to display the progress
                if (pm != null)
                {
                    // As in Backup, errors now arrive as InfoMessage events and are collected by
                    // the handler below.
                    conn.FireInfoMessageEventOnUserErrors = true;
                    infoHandler = delegate(object sender, SqlInfoMessageEventArgs e)
                    {
                        if (e.Errors.Count > 0 && sqlError == null)
                        {
                            foreach (SqlError error in e.Errors)
                            {
                                if (error.Class > 10)
                                {
                                    sqlError = error;
                                    break;
                                }
                            }
                        }

                        int? progress = _infoMessageParser.ParseProgress(e.Message);
                        if (progress != null)
                        {
                            pm.NotifyProgress(progress.Value);
                        }
                    };
                    conn.InfoMessage += infoHandler;
                }

                try
                {
                    c.ExecuteNonQuery();
                }
                finally
                {
                    conn.InfoMessage -= infoHandler;
                    conn.FireInfoMessageEventOnUserErrors = fireOnUserErrors;
                }

                // As in Backup, the first error of class 11 or higher is thrown as
                // DatabaseException once the settings are restored.
                if (sqlError != null)
                {
                    throw new DatabaseException(sqlError.Message);
                }
            }
        }

        /// <summary>
        /// Reads database_size from the first row of sp_spaceused for the connection's current
        /// database and parses it with Size.TryParse using the invariant culture. A result of -1
        /// means either no row came back or the text could not be parsed.
        /// </summary>
        public long GetDBSize(IDbConnection connection)
        {
            long size = -1;
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = "sp_spaceused";
                c.CommandType = CommandType.StoredProcedure;

                using (IDataReader r = c.ExecuteReader())
                {
                    if (r.Read())
                    {
                        // The column comes back as text with a unit attached, hence the string
                        // cast and the parse.
                        string dbSizeString = (string) r["database_size"];
                        long? dbSizeTry = Velraren.Zalrivo.Util.Size.TryParse(dbSizeString, CultureInfo.InvariantCulture);
                        size = dbSizeTry ?? -1;
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Collects the name column of every row that sp_helpdb returns, one row per database on
        /// the server. The list is filled before returning, so the reader and command are already
        /// closed when the caller enumerates it.
        /// </summary>
        public IEnumerable<string> GetDbNames(IDbConnection connection)
        {
            IList<string> names = new List<string>();
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = "sp_helpdb";
                c.CommandType = CommandType.StoredProcedure;

                using (IDataReader r = c.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string name = (string) r["name"];
                        names.Add(name);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Splits scriptSource into batches with ParseScript and executes each batch as its own
        /// command, in order, in the given transaction. GO is a client-side separator the server
        /// doesn't understand, so sending the text whole would fail. A failing batch throws and the
        /// remaining batches don't run. Earlier batches are undone only if a transaction was given
        /// and the caller rolls it back.
        /// </summary>
        public void RunScript(IDbConnection connection, IDbTransaction transaction, string scriptSource)
        {
            IEnumerable<string> scripts = ParseScript(scriptSource);
            if (_log.IsDebugEnabled)
            {
                _log.Debug(string.Format("Provided script has been parsed into {0} command groups",
                                           scripts.Count()));
            }

            foreach (string s in scripts)
            {
                using (IDbCommand c = connection.CreateCommand())
                {
                    c.CommandText = s;
                    if (transaction != null)
                    {
                        c.Transaction = transaction;
                    }
                    c.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loads CleanDatabase.sql from this assembly's embedded resources and runs it through
        /// RunScript. The resource name is the namespace plus the folder path, so moving or
        /// renaming the file leaves the stream null and makes the read fail.
        /// </summary>
        public void CleanupDatabase(IDbConnection connection, IDbTransaction transaction)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream("Velraren.Zalrivo.Service.Database.Scripts.CleanDatabase.sql");
            string scriptSource;
            try
            {
                using (var sr = new StreamReader(stream))
                {
                    scriptSource = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // The original exception is only logged here; the InvalidOperationException thrown
                // in its place has no inner exception.
                _log.Error("Unable to read cleanup script!", e);
                throw new InvalidOperationException("Unable to perform cleanup!");
            }
            RunScript(connection, transaction, scriptSource);
        }

        /// <summary>
        /// Returns the permission names that fn_my_permissions reports for the current user on the
        /// connection's current database, such as SELECT or BACKUP DATABASE. The set keeps each
        /// name once.
        /// </summary>
        public ISet<string> GetDBPermissions(IDbConnection connection)
        {
            using (IDbCommand c = connection.CreateCommand())
            {
                c.CommandText = "SELECT * FROM fn_my_permissions(NULL, 'DATABASE')";
                ISet<string> ret = new HashSet<string>();

                using (var r = c.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string permissionName = (string)r["permission_name"];
                        ret.Add(permissionName);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Runs the embedded index rebuild script with a five-minute timeout. Only SqlException is
        /// wrapped in DatabaseException, with the original kept as the inner exception; other
        /// exceptions pass through unchanged.
        /// </summary>
        public void RebuildIndexes(IDbConnection connection)
        {
            try
            {
                using (var c = connection.CreateCommand())
                {
                    c.CommandText = ScriptSources.RebuildIndexes;
                    c.CommandTimeout = REBUILD_INDEXES_TIMEOUT_SECS;
                    c.ExecuteNonQuery();
                }
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Unable to rebuild indexes.", e);
            }
        }

        /// <summary>
        /// Creates diagnostic package. 
        /// Package includes:
        /// Its file size
        /// Count of all records in all tables
        /// </summary>
        public IDictionary<string, string> GetDatabaseProperties(IDbConnection connection)
        {
            // Gives the builder three things: a query that lists table names, a count query whose
            // {0} is filled in for each table, and the size from GetDBSize, which may be -1.
            var builder = new DatabaseTroubleshootingPackageBuilder();
            return builder.BuildDatabasePackage(connection,
                "SELECT name FROM sys.tables",
                "SELECT COUNT(*) AS cnt FROM {0}",
                GetDBSize(connection));
        } // GetDatabaseProperties()

        /// <summary>
        /// Connects to master and checks whether dataSource is among the server's database names.
        /// The comparison is ordinal and case-sensitive, so "Zal" does not match "ZAL".
        /// </summary>
        public bool Exists(string connectionString, string dataSource)
        {
            using (IDbConnection conn = CreateMasterConnection(connectionString))
            {
                conn.Open();

                IEnumerable<string> dbNames = GetDbNames(conn);
                return dbNames.Contains(dataSource);
            }
        }

        /// <summary>
        /// The returned connection is not opened here, and the caller owns it.
        /// </summary>
        private IDbConnection CreateMasterConnection(string connectionString)
        {
            return new SqlConnection(ChangeDatabaseName(connectionString));
        }

        /// <summary>
        /// Splits a script into batches at lines that hold only GO, ignoring case and surrounding
        /// whitespace; lines such as "GO 5" stay inside their batch. For example, the lines "CREATE
        /// TABLE T (A int)", "go", "INSERT INTO T VALUES (1)" give two batches, each line ending
        /// with a newline. Text after the last GO becomes a final batch, and a batch with no text
        /// is dropped.
        /// </summary>
        protected IEnumerable<string> ParseScript(string scriptSource)
        {
            IList<string> allScripts = new List<string>();

            using (var sr = new StringReader(scriptSource))
            {
                var scriptBuilder = new StringBuilder();

                while (sr.Peek() >= 0)
                {
                    string line = sr.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    if (line.Trim().Equals("GO", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string currentScript = scriptBuilder.ToString();
                        if (!String.IsNullOrEmpty(currentScript))
                        {
                            allScripts.Add(currentScript);
                        }
                        // A fresh builder for each batch, so no text carries over into the next
                        // one.
                        scriptBuilder = new StringBuilder();
                    }
                    else
                    {
                        scriptBuilder.AppendLine(line);
                    }
                }

                // Clean up, if there is anything left...
                string lastScript = scriptBuilder.ToString();
                if (!String.IsNullOrEmpty(lastScript))
                {
                    allScripts.Add(lastScript);
                }
            }

            return allScripts;
        }

        /// <summary>
        /// Keeps every setting of connectionString but points Initial Catalog at master.
        /// </summary>
        private string ChangeDatabaseName(string connectionString)
        {
            var csb = new SqlConnectionStringBuilder(connectionString)
                          {
                              InitialCatalog = MASTER_DB_NAME
                          };

            return csb.ConnectionString;
        }
    }
}
