/*
 * Runs a restore. It creates a unique temp folder, stops the named service if it exists, and
 * unzips the backup into the folder. It then copies its "license" entry to the license path and
 * restores its "database" entry into SQL Server, restarting the service only when Stop returned
 * true. The temp folder is deleted in every case. Each step logs its failure and wraps it in
 * SystemRestoreException, which Program catches. The folder path is instance state set by Restore
 * and read by the later steps, which therefore rely on Restore having created it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

namespace SystemRestore
{
    public class SystemRestoreUtility
    {
        protected static ILog _log = LogManager.GetLogger(typeof(SystemRestoreUtility));
        /// <summary>
        /// The controller looks the service up by this name, so it must match the installed
        /// service's name.
        /// </summary>
        protected const string _serviceName = "velraren! Administration Console";
        protected const string SystemRestoreExceptionMessage = "Unhandled exception occured!";
        
        private readonly IComponentFactory _componentFactory;
        private readonly RestoreOptions _restoreOptions;
        /// <summary>
        /// Stays null until Restore sets it. Cleanup then sees a path that doesn't exist and
        /// deletes nothing.
        /// </summary>
        private string _tempFolderPath;

        public SystemRestoreUtility(RestoreOptions restoreOptions, IComponentFactory componentFactory)
        {
            _restoreOptions = restoreOptions;
            _componentFactory = componentFactory;
        }

        public virtual void Restore()
        {
            try
            {
                // The GUID gives each run its own folder, so leftovers from earlier runs can't mix
                // with this backup's files.
                string tempFolderName = "av_tmp_" + Guid.NewGuid();
                _tempFolderPath = Path.Combine(Path.GetTempPath(), tempFolderName);
                Directory.CreateDirectory(_tempFolderPath);
                
                var serviceController = _componentFactory.CreateServiceController(_serviceName);

                bool restartService = false;
                // restartService stays false when the service is missing or Stop returns false, so
                // the service is started again only if this run stopped it.
                if (serviceController.ServiceExists)
                {
                    restartService = serviceController.Stop();
                }

                // Extraction must come first because both restore steps look for their files in
                // the temp folder. If any step throws, Start is skipped and the service stays
                // stopped.
                Extract();
                TryRestoreLicense();
                TryRestoreDatabase();

                if (restartService)
                {
                    serviceController.Start();
                }
            }
            finally
            {
                // Runs even after a failure. If cleanup itself throws, its exception replaces the
                // one from the steps above.
                Cleanup();
            }
        }

        private void Extract()
        {
            try
            {
                if (_log.IsInfoEnabled)
                {
                    _log.Info("Extracting backup file");
                }

                // using disposes the archive once extraction ends, including when ExtractTo
                // throws.
                using (IArchive archive = new ZipArchive(_restoreOptions.BackupFilePath))
                {
                    _log.DebugFormat("Extracting {0} to temporary folder {1}", _restoreOptions.BackupFilePath, _tempFolderPath);
                    archive.ExtractTo(_tempFolderPath);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                _log.Error("Insufficient access rights to open backup file!");
                throw new SystemRestoreException(SystemRestoreExceptionMessage, e);
            }
            catch (Exception e)
            {
                _log.Error("Unable to extract backed up files!");
                throw new SystemRestoreException(SystemRestoreExceptionMessage, e);
            }
        }

        private void TryRestoreLicense()
        {
            try
            {
                _log.Info("Restoring license file");
                // Bit test, for example: selection 3 & 1 = 1 restores the license, while 2 & 1 = 0
                // skips it. The info line above is logged either way.
                if ((_restoreOptions.RestoreSelection & RestoreItem.LICENSE) == RestoreItem.LICENSE)
                {
                    var tempFolderInfo = new DirectoryInfo(_tempFolderPath);
                    // Matches only a top-level file named exactly "license", with no extension.
                    // SingleOrDefault returns null when there is none.
                    FileInfo licenseFile = tempFolderInfo.GetFiles("license", SearchOption.TopDirectoryOnly).SingleOrDefault();
                    if (licenseFile == null)
                    {
                        // With the default WARN this logs and continues. With ERROR the thrown
                        // exception is caught below and wrapped again.
                        HandleMissingItem("Velraren license is missing in backup file");
                    }
                    else
                    {
                        _log.DebugFormat("Copying backed up license file {0} to {1}", licenseFile.FullName, _restoreOptions.LicenseFilePath);
                        // Overwrite is true, so an existing license at the destination is
                        // replaced.
                        File.Copy(licenseFile.FullName, _restoreOptions.LicenseFilePath, true);
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Unable to restore license file");
                throw new SystemRestoreException(SystemRestoreExceptionMessage, e);
            }
        }

        private void TryRestoreDatabase()
        {
            try
            {
                _log.Info("Restoring database");
                if ((_restoreOptions.RestoreSelection & RestoreItem.DATABASE) == RestoreItem.DATABASE)
                {
                    var tempFolderInfo = new DirectoryInfo(_tempFolderPath);
                    // Same lookup as for the license, but for a file named exactly "database".
                    FileInfo restoreDbFile = tempFolderInfo.GetFiles("database", SearchOption.TopDirectoryOnly).SingleOrDefault();
                    if (restoreDbFile == null)
                    {
                        HandleMissingItem("Administration Console database is missing in backup file");
                    }
                    else
                    {
                        var dbInfoResolver = _componentFactory.CreateDatabaseInfoResolver(_restoreOptions);
                        // Resolved only when the archive has a database entry, so the service
                        // assembly is never loaded for a license-only restore.
                        var databaseInfo = dbInfoResolver.Resolve();

                        ISqlDatabase msSqlDatabase = _componentFactory.CreateDatabase();
                        ProgressMonitor progressMonitor = null;
                        // Progress is tracked only at debug level; otherwise null is passed to
                        // Restore.
                        if (_log.IsDebugEnabled)
                        {
                            progressMonitor = new ProgressMonitor();
                            progressMonitor.Progressed += (s, e) => _log.DebugFormat("Database restoration has notified progress {0:##}", e.Progress);
                        }
                        // The connection goes to master with the same server and credentials, so
                        // it doesn't hold open the database being restored.
                        string masterConnectionString = ToMasterConnectionString(databaseInfo.ConnectionString);

                        _log.DebugFormat("Connecting to the DB server {0}", new SqlConnectionStringBuilder(masterConnectionString).DataSource);
                        using (IDbConnection masterConnection = new SqlConnection(masterConnectionString))
                        {
                            masterConnection.Open();
                            msSqlDatabase.Restore(masterConnection, databaseInfo.DatabaseName, restoreDbFile.FullName, progressMonitor);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                var sb = new StringBuilder();
                sb.Append("Unable to restore database!");
                // Only DatabaseException and SqlException add their message to the log line. Other
                // exceptions produce the generic line, and every exception is kept as the inner
                // exception.
                if (e is DatabaseException)
                {
                    sb.AppendFormat(" ({0})", e.Message);
                }
                if (e is SqlException)
                {
                    sb.AppendFormat(" ({0})", e.Message);
                }
                _log.Error(sb.ToString());
                throw new SystemRestoreException(SystemRestoreExceptionMessage, e);
            }
        }

        private void Cleanup()
        {
            try
            {
                _log.Info("Performing cleanup");

                if (Directory.Exists(_tempFolderPath))
                {
                    Directory.Delete(_tempFolderPath, true);
                }
            }
            catch(Exception e)
            {
                _log.Error("Unable to perform cleanup!");
                throw new SystemRestoreException(SystemRestoreExceptionMessage, e);
            }
        }

        /// <summary>
        /// NONE continues silently, and ERROR throws a SystemRestoreException without a message.
        /// Any value outside the enum's three names throws ArgumentOutOfRangeException.
        /// </summary>
        private void HandleMissingItem(string warningMessage)
        {
            switch (_restoreOptions.ItemMissingBehavior)
            {
                case ItemMissingBehavior.WARN:
                    _log.Warn(warningMessage);
                    break;
                case ItemMissingBehavior.ERROR:
                    throw new SystemRestoreException();
                case ItemMissingBehavior.NONE:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Keeps server and credentials and swaps only the catalog. Example: "Server=s;Initial
        /// Catalog=zalrivo" becomes "Data Source=s;Initial Catalog=master".
        /// </summary>
        private static string ToMasterConnectionString(string connectionString)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
            return sqlConnectionStringBuilder.ConnectionString;
        }
    }
}
