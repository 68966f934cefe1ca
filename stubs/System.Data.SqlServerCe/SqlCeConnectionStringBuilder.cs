// Stand-in for SqlCeConnectionStringBuilder of SQL Server Compact 4.0 (System.Data.SqlServerCe),
// which no registry serves. It reads and writes the Compact connection string and turns it into the
// connection string of the SQLite file that stands in for the .sdf file.
using System;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        private const string DataSourceKey = "Data Source";
        private const string LockTimeoutKey = "Default Lock Timeout";

        public SqlCeConnectionStringBuilder()
        {
        }

        public SqlCeConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString ?? "";
        }

        public string DataSource
        {
            get { return GetString(DataSourceKey); }
            set { SetString(DataSourceKey, value); }
        }

        /// <summary>The database file path.</summary>
        internal string FilePath
        {
            get { return DataSource; }
        }

        /// <summary>
        /// The SQLite connection string for the same file. The password is not handed on: the
        /// SQLite library here has no encryption (sqlite3_key is missing), so the file is plain.
        /// Compact's lock timeout in milliseconds becomes SQLite's busy timeout in seconds.
        /// </summary>
        internal string ToSqliteConnectionString(bool failIfMissing)
        {
            DbConnectionStringBuilder sqlite = new DbConnectionStringBuilder();
            sqlite["Data Source"] = FilePath;
            sqlite["Version"] = "3";
            sqlite["FailIfMissing"] = failIfMissing ? "True" : "False";
            // Guids are kept as text, as Compact's SQL writes them ('…' literals, newid()).
            sqlite["BinaryGUID"] = "False";
            string lockTimeout = GetString(LockTimeoutKey);
            int milliseconds;
            if (int.TryParse(lockTimeout, NumberStyles.Integer, CultureInfo.InvariantCulture, out milliseconds) && milliseconds > 0)
            {
                sqlite["Default Timeout"] = ((milliseconds + 999) / 1000).ToString(CultureInfo.InvariantCulture);
            }
            return sqlite.ConnectionString;
        }

        private string GetString(string key)
        {
            object value;
            if (TryGetValue(key, out value) && value != null)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return "";
        }

        private void SetString(string key, string value)
        {
            if (value == null)
            {
                Remove(key);
            }
            else
            {
                this[key] = value;
            }
        }
    }
}
