/*
 * Builds a DatabaseInfo, meaning a connection string plus the database name, for the restore. A
 * non-empty ConnectionString in RestoreOptions is used as given. Otherwise the string comes from
 * an IniStream over the assembly loaded by the name Velraren.Zalrivo.Service, read by
 * IniStreamParser. Both paths end in ParseString, which takes the name from the string's Initial
 * Catalog.
 */
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using Velraren.Zalrivo.Util;

namespace SystemRestore
{
    public class DatabaseInfoResolver
    {
        private readonly RestoreOptions _restoreOptions;

        public DatabaseInfoResolver(RestoreOptions restoreOptions)
        {
            _restoreOptions = restoreOptions;
        }

        /// <summary>
        /// A non-empty option wins, so the service assembly is loaded only when no connection
        /// string was given.
        /// </summary>
        public virtual DatabaseInfo Resolve()
        {
            if (!string.IsNullOrEmpty(_restoreOptions.ConnectionString))
            {
                return ParseString(_restoreOptions.ConnectionString);
            }

            return ResolveFromApplicationCfg();
        }

        /// <summary>
        /// The connection string is the first line of the service assembly's settings file.
        /// </summary>
        private static DatabaseInfo ResolveFromApplicationCfg()
        {
            string connectionString = null;
            var stream = new IniStream(FindServiceAssembly());
            connectionString = new IniStreamParser().Parse(stream.Data).ConnectionString;

            return ParseString(connectionString);
        }

        private static Assembly FindServiceAssembly()
        {
            var assemblyName = new AssemblyName("Velraren.Zalrivo.Service");
            // Assembly.Load throws if the assembly can't be resolved from this process, so the
            // fallback path fails in that case.
            return Assembly.Load(assemblyName);
        }

        public static DatabaseInfo ParseString(string connectionString)
        {
            // A string without Initial Catalog yields an empty DatabaseName, which IsValid then
            // reports as false.
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            return new DatabaseInfo()
                {
                    ConnectionString = connectionString,
                    DatabaseName = sqlConnectionStringBuilder.InitialCatalog,
                };
        }
    }

    public class DatabaseInfo
    {
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }

        /// <summary>
        /// True only when both values are non-empty, so an empty name alone is enough to make it
        /// false.
        /// </summary>
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(ConnectionString) && !string.IsNullOrEmpty(DatabaseName); }
        }
    }
}
