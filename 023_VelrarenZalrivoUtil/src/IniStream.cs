/*
 * Opens the configuration file kept beside an assembly and exposes it as Data, which Dispose
 * closes. The file is named by the assembly's CodeBase plus ".cfg" or, failing that, ".ini". Open
 * failures are logged and leave Data null instead of throwing, so readers must check it. Save
 * writes a new ".cfg" through IniStreamParser.
 */
using System.IO;
using System.Reflection;

namespace Velraren.Zalrivo.Util
{
    public class IniStream : System.IDisposable
    {
        private const string filePrefix = "file:///";
        private const string defaultExt = ".cfg";
        private const string alternativeExt = ".ini";

        /// <summary>
        /// This is for the AnC provider to initalize it's properties...
        /// </summary>
        /// <param name="assembly"></param>
        public IniStream(Assembly assembly)
            : this(assembly, System.IO.FileMode.Open, System.IO.FileAccess.Read)
        {
        }

        public IniStream(Assembly assembly, System.IO.FileMode fileMode, System.IO.FileAccess fileAccess)
        {
            if (assembly == null)
            {
                return;
            }

            // The ".ini" name is tried only when the ".cfg" stream could not be opened. When both
            // fail, two errors are logged and Data stays null, as it does for a null assembly.
            Data = OpenStream(assembly.CodeBase + defaultExt, fileMode, fileAccess) ??
                   OpenStream(assembly.CodeBase + alternativeExt, fileMode, fileAccess);
        }

        private static Stream OpenStream(string fileName, System.IO.FileMode fileMode, System.IO.FileAccess fileAccess)
        {
            try
            {
                return new System.IO.FileStream(ToName(fileName), fileMode, fileAccess);
            }
            catch (System.Exception e)
            {
                _log.Error($"Unable to open file stream {ToName(fileName)} in mode {fileMode}.", e);
                return null;
            }
        }

        private static string ToName(string fileName)
        {
            if (!fileName.StartsWith(filePrefix))
            {
                return fileName;
            }

            return new System.Uri(fileName).LocalPath;
        }

        public Stream Data { get; private set; }

        /// <summary>
        /// Writes the settings file beside the assembly (its ".cfg" name) in IniStreamParser's form:
        /// with no server, the Compact database file in the program data folder; otherwise the named
        /// database on that SQL Server instance, with Windows authentication for SSPI.
        /// </summary>
        public static void Save(Assembly assembly, string server, string databaseName, DatabaseAuthModeEnum authMode)
        {
            var data = new IniStreamData();
            if (!string.IsNullOrEmpty(server))
            {
                data.DatabaseType = DbType.MsSqlServerFull;
                data.ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder
                {
                    DataSource = server,
                    InitialCatalog = databaseName,
                    IntegratedSecurity = authMode == DatabaseAuthModeEnum.SSPI
                }.ConnectionString;
            }

            // FileMode.Create overwrites an existing ".cfg", and the ".ini" variant is never
            // written here.
            new IniStreamParser().Compose(data, new FileStream(ToName(assembly.CodeBase + defaultExt), FileMode.Create));
        }

        public void Dispose()
        {
            if (Data != null)
            {
                Data.Dispose();
            }
        }

        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(IniStream));
    }
}
