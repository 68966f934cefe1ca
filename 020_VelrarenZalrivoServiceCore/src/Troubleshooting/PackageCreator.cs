/*
 * Gathers troubleshooting data into one zip in the reports directory. CreatePackage picks a
 * timestamped package path and creates a fresh temporary work folder. It writes the database
 * properties and four tables as files there, then adds the server's log files straight from the
 * logs folder. The resulting path list goes to the archive factory. Each writer adds its file to
 * the shared list only after writing it, so a part that fails is simply absent from the zip. The
 * work folder is deleted in a finally block once the archive is disposed, whether archiving
 * succeeded or not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

using Path = System.IO.Path;

namespace Velraren.Zalrivo.Service.Core.Troubleshooting
{
    /// <summary>
    /// Builds a zip with the server's log files, a few database tables as CSV and the database
    /// properties. The zip goes to the reports directory, where the console downloads it.
    /// </summary>
    public class PackageCreator
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// System messages older than this are left out.
        /// </summary>
        private static readonly TimeSpan SystemMessagesMaxAge = TimeSpan.FromDays(30);

        private readonly IZalrivoDatabase _database;
        private readonly ICustomSerializerFactory _serializerFactory;
        private readonly IArchiveFactory _archiveFactory;

        public PackageCreator(IZalrivoDatabase database, ICustomSerializerFactory serializerFactory, IArchiveFactory archiveFactory)
        {
            // Every dependency is checked here, so a missing one fails at construction rather than
            // halfway through building a package.
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            if (serializerFactory == null)
            {
                throw new ArgumentNullException("serializerFactory");
            }

            if (archiveFactory == null)
            {
                throw new ArgumentNullException("archiveFactory");
            }

            _database = database;
            _serializerFactory = serializerFactory;
            _archiveFactory = archiveFactory;
        }

        /// <summary>
        /// Creates the package and returns its full path. A part that cannot be read is logged
        /// and left out; failing to write the zip itself throws.
        /// </summary>
        public string CreatePackage()
        {
            var reportsConfiguration = _database.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>();
            // The invariant format gives year, month, day, a dash, then 24-hour hour, minute and
            // second, so two packages made within the same second get the same name.
            var packagePath = Path.Combine(reportsConfiguration.ReportsDirectory,
                string.Format(CultureInfo.InvariantCulture, "Troubleshooting_{0:yyyyMMdd-HHmmss}.zip", Clock.Instance.UtcNow));

            // The "N" format is 32 hex digits without dashes; a new GUID per call keeps parallel
            // calls from sharing a work folder.
            var workFolder = Path.Combine(Path.GetTempPath(), "ZalrivoTroubleshooting_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workFolder);
            try
            {
                // Holds full paths to archive: the files written into the work folder, then the
                // log files.
                var files = new List<string>();

                WriteDatabaseProperties(workFolder, files);
                // The loaders are passed as lambdas so they run inside WriteTable's try; a
                // database error while loading skips only that table.
                WriteTable(workFolder, "SystemMessages.csv", () => _database.Events.LoadAllMessages(SystemMessagesMaxAge), files);
                WriteTable(workFolder, "Nodes.csv", () => _database.ComputerCatalogDatabase.GetNodes(false), files);
                WriteTable(workFolder, "NodeGroups.csv", () => _database.ComputerCatalogDatabase.GetActiveGroups(), files);
                WriteTable(workFolder, "Jobs.csv", () => _database.SchedulerDatabase.AllVisibleJobs, files);
                // Log files are archived where they lie; GetLogFiles returns an empty list rather
                // than throwing.
                files.AddRange(GetLogFiles());

                // An archive left from a package made in the same second would be appended to.
                if (File.Exists(packagePath))
                {
                    File.Delete(packagePath);
                }

                _log.InfoFormat("Creating troubleshooting package {0} from {1} files.", packagePath, files.Count);
                // Disposing the archive ends the write; an exception here still runs the cleanup
                // below and then reaches the caller.
                using (var archive = _archiveFactory.CreateArchive(packagePath))
                {
                    archive.AddFiles(files);
                }
            }
            finally
            {
                try
                {
                    // Recursive, so the written CSV and text files go with the folder.
                    Directory.Delete(workFolder, true);
                }
                catch (Exception ex)
                {
                    // Only logged, so a cleanup failure neither hides the package path nor
                    // replaces an exception thrown while archiving.
                    _log.Warn("Unable to delete troubleshooting work folder " + workFolder, ex);
                }
            }

            return packagePath;
        }

        /// <summary>
        /// Writes one CSV file with a header row and one row per item.
        /// </summary>
        private void WriteTable<T>(string folder, string fileName, Func<IEnumerable<T>> load, ICollection<string> files)
        {
            var filePath = Path.Combine(folder, fileName);
            try
            {
                // A null result still yields a file holding just the header row.
                var items = load();
                // The serializer is chosen by T, the declared element type, not by each item's
                // runtime type.
                var serializer = _serializerFactory.Create(typeof(T));
                using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
                {
                    serializer.WriteHeader(writer);
                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            serializer.WriteObject(writer, item);
                        }
                    }
                }

                // Reached only after the writer closed without error; a half-written file stays
                // out of the list and is removed with the work folder.
                files.Add(filePath);
            }
            catch (Exception ex)
            {
                _log.Error("Unable to write " + fileName + " into the troubleshooting package.", ex);
            }
        }

        /// <summary>
        /// Writes the database version, type and properties (size, row counts), one tab-separated
        /// pair a line.
        /// </summary>
        private void WriteDatabaseProperties(string folder, ICollection<string> files)
        {
            var filePath = Path.Combine(folder, "Database.txt");
            try
            {
                using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
                {
                    // These three lines lie outside the inner try, so a failure here drops
                    // Database.txt entirely.
                    writer.WriteLine("DatabaseType\t" + _database.GetDatabaseType());
                    writer.WriteLine("DatabaseVersion\t" + _database.GetDatabaseVersion());
                    writer.WriteLine("ProgramVersion\t" + _database.GetProgramVersion());
                    try
                    {
                        foreach (var property in _database.GetDatabaseProperties())
                        {
                            writer.WriteLine(property.Key + "\t" + property.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The lines above are still worth having.
                        _log.Error("Unable to read database properties for the troubleshooting package.", ex);
                        // The error text goes into the file, so the package shows why the
                        // properties are missing.
                        writer.WriteLine("DatabasePropertiesError\t" + ex.Message);
                    }
                }

                files.Add(filePath);
            }
            catch (Exception ex)
            {
                _log.Error("Unable to write database properties into the troubleshooting package.", ex);
            }
        }

        private static IEnumerable<string> GetLogFiles()
        {
            try
            {
                if (ProductPaths.Instance != null && Directory.Exists(ProductPaths.Instance.LogsFolder))
                {
                    // Only the top level of the logs folder is searched.
                    return Directory.GetFiles(ProductPaths.Instance.LogsFolder, "*.log");
                }

                _log.Warn("Logs folder not found, no logs in the troubleshooting package.");
            }
            catch (Exception ex)
            {
                _log.Error("Unable to list log files for the troubleshooting package.", ex);
            }

            return new string[0];
        }
    }
}
