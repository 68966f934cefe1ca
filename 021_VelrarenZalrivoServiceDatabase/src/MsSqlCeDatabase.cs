/*
 * Works on SQL Server Compact databases as plain files. Backup copies the database file while
 * holding a byte-range lock on it, then checks the copy with the engine's Verify. Restore copies a
 * backup file over the database file, and the size, name and existence queries read the file
 * system. The database file path comes from the connection's Database or from the connection
 * string's DataSource, depending on the member. Backup first resolves a bare target file name
 * against the database file's directory.
 */
using Velraren.Zalrivo.Service.Database.Helpers;
using Velraren.Zalrivo.Util;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// MsSqlCe implementation of the SqlDatabase interface operating directly on the files (for backups, shrink etc.)
    /// </summary>
    public partial class MsSqlCeDatabase : ISqlDatabase
    {
        protected static ILog _log = LogManager.GetLogger(typeof(MsSqlCeDatabase));

        /// <summary>
        /// Returns the full path of the verified copy. Copy failures surface as a DatabaseException
        /// saying the backup failed, and verification failures as their own DatabaseExceptions.
        /// </summary>
        public string Backup(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm)
        {
            // We convert the targetFile to a full path if only a filename is given
            string targetFullPath = TryApplyDefaultBackupDirectory(connection, targetFile);
            
            try
            {
                FileInfo info = new FileInfo(databaseName);
                if (!info.Exists)
                {
                    throw new FileNotFoundException(string.Format("Target file {0} doesn't exist!", databaseName));
                }

                // The length is read once so that Unlock releases exactly the range Lock took.
                // Bytes appended after this point fall outside the lock.
                long databaseFileLength = info.Length;

                // Lock the database file from writes only and prepare stream to it
                // All other writers will fail and exception will throw in that case
                // (Mono locks a range only on a stream opened for writing; nothing is written to it)
                using (FileStream readStream = new FileStream(databaseName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    try
                    {
                        _log.Debug("Locking target file for read only access.");
                        readStream.Lock(0, databaseFileLength);
                        _log.Debug("Lock successfull.");

                        _log.Debug("Starting COPY operation.");
                        // prepare stream for copying
                        using (FileStream writeStream = new FileStream(targetFullPath, FileMode.Create, FileAccess.Write))
                        {
                            StreamPipe pipe = new StreamPipe(readStream, writeStream);
                            pipe.Send();
                        }
                        _log.Debug("DB file successfully copied.");
                    }
                    finally
                    {
                        // ALWAYS release the lock on the source database file
                        _log.Debug("Unlocking target file.");
                        readStream.Unlock(0, databaseFileLength);
                        _log.Debug("Unlock successfull.");
                    }
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Unable to backup database!", e);
            }

            bool verified = false;
            try
            {
                _log.DebugFormat("Verifying target file {0}.", targetFullPath);
                SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder();
                builder.DataSource = targetFullPath;
                // Verify runs on the new copy, not on the source, so a damaged or incomplete copy
                // is reported before the path is returned.
                SqlCeEngine engine = new SqlCeEngine(builder.ToString());
                verified = engine.Verify(VerifyOption.Default);
            }
            catch (Exception e)
            {
                throw new DatabaseException("Unable to verify the result of backup!", e);
            }

            // The verification log is looked for beside the copy with its extension changed: a
            // target of backups\nightly.sdf gives backups\nightly.log. It is kept when
            // verification fails and deleted when it succeeds.
            string verificationLogFile = Path.ChangeExtension(targetFullPath, "log");
            if (!verified)
            {
                throw new DatabaseException(string.Format("Verification of backup result FAILED (verification log file {0} kept in place)!", verificationLogFile));
            }
            if (File.Exists(verificationLogFile))
            {
                _log.Debug("Deleting verification related log file.");
                File.Delete(verificationLogFile);
                _log.Debug("Successfully deleted.");
            }
            _log.Debug("Verification successfull.");

            return targetFullPath;
        }

        public void Restore(string connectionString, string databaseName, string targetFile, ProgressMonitor pm)
        {
            string backupPath = targetFile;
            string dbPath = databaseName;

            RestoreDbFile(backupPath, dbPath);
        }

        public void Restore(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm)
        {
            string backupPath = targetFile;
            string dbPath = databaseName;

            RestoreDbFile(backupPath, dbPath);
        }

        /// <summary>
        /// Both Restore overloads end here. File.Copy with overwrite set to true replaces an
        /// existing database file, and throws if the backup file is missing.
        /// </summary>
        private void RestoreDbFile(string backupPath, string dbPath) {
            _log.DebugFormat("Restoring database {0}", dbPath);
            File.Copy(backupPath, dbPath, true);

            _log.Debug("DB restored successfully");
        }

        public long GetDBSize(IDbConnection connection)
        {
            // The file path is taken from the connection string's Data Source, so the connection
            // need not be open. The result is the file size in bytes.
            SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder(connection.ConnectionString);
            if (!File.Exists(builder.DataSource))
            {
                throw new InvalidOperationException("Database file doesn't exist!");
            }
            FileInfo info = new FileInfo(builder.DataSource);
            return info.Length;
        }

        public IEnumerable<string> GetDbNames(IDbConnection connection)
        {
            // connection.Database is treated as the database file path. The result holds that one
            // name when the file exists and is empty otherwise.
            if (File.Exists(connection.Database)) {
                return new string[] { connection.Database };
            }
            return new string[] { };
        }

        public IDictionary<string, string> GetDatabaseProperties(IDbConnection connection) {
            DatabaseTroubleshootingPackageBuilder builder = new DatabaseTroubleshootingPackageBuilder();
            // Passes a query listing the tables, a row-count template with a {0} placeholder for a
            // table name, and the file size. GetDBSize runs before the builder does, so a missing
            // file throws before any query.
            return builder.BuildDatabasePackage(
                    connection,
                    @"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES",
                    @"SELECT COUNT(*) AS cnt FROM {0}",
                    GetDBSize(connection)
                );
        }

        /// <summary>
        /// Existence is decided only by whether a file is present at dataSource.
        /// </summary>
        public bool Exists(string connectionString, string dataSource) {
            return File.Exists(dataSource);
        }

        private string TryApplyDefaultBackupDirectory(IDbConnection connection, string targetFile) {
            string targetFullPath = targetFile;
            // A target with no directory part equals its own file name. With the database at
            // data\catalog.sdf, nightly.sdf becomes data\nightly.sdf, while backups\nightly.sdf is
            // used as given.
            if (Path.GetFileName(targetFile).Equals(targetFile, StringComparison.OrdinalIgnoreCase))
            {
                targetFullPath = Path.Combine(Path.GetDirectoryName(connection.Database),
                                              targetFile);
            }
            return targetFullPath;
        }
    }
}
