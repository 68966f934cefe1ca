// Stand-in for SqlCeEngine and VerifyOption of SQL Server Compact 4.0 (System.Data.SqlServerCe),
// which no registry serves. It works on the SQLite file that stands in for the .sdf file: creates it,
// checks it with PRAGMA integrity_check, and shrinks or compacts it with VACUUM.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum VerifyOption
    {
        Default,
        Enhanced
    }

    public sealed class SqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Creates a new empty database file; an existing file is an error.</summary>
        public void CreateDatabase()
        {
            SqlCeConnectionStringBuilder builder = Local();
            string path = builder.FilePath;
            if (File.Exists(path))
            {
                throw new SqlCeException(string.Format("The database file already exists. [ Data Source = {0} ]", path));
            }
            // SQLite creates the file on opening; setting the user version writes its first page, so
            // the file is a database and not an empty file.
            Run(builder, false, "PRAGMA user_version = 1", null);
        }

        /// <summary>
        /// True when SQLite's integrity check finds nothing wrong (both options run the full check);
        /// false when it reports damage or the file is not a database. A missing file is an error.
        /// </summary>
        public bool Verify(VerifyOption option)
        {
            SqlCeConnectionStringBuilder builder = Existing();
            try
            {
                using (SqliteConnection connection = new SqliteConnection(builder.ToSqliteConnectionString(true)))
                {
                    connection.Open();
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "PRAGMA integrity_check";
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            // A sound file gives the single row "ok"; otherwise each row names a fault.
                            return reader.Read()
                                && string.Equals(Convert.ToString(reader.GetValue(0)), "ok", StringComparison.Ordinal)
                                && !reader.Read();
                        }
                    }
                }
            }
            catch (SqliteException e)
            {
                if (e.ErrorCode == SQLiteErrorCode.NotADatabase || e.ErrorCode == SQLiteErrorCode.Corrupt)
                {
                    return false;
                }
                throw SqlCeException.Wrap(e);
            }
        }

        /// <summary>Reclaims the free space of the file in place.</summary>
        public void Shrink()
        {
            Run(Existing(), true, "VACUUM", null);
        }

        /// <summary>
        /// Rewrites the database compactly: in place when no connection string is given, otherwise
        /// into the file of the given connection string, which must not exist yet.
        /// </summary>
        public void Compact(string connectionString)
        {
            SqlCeConnectionStringBuilder source = Existing();
            if (string.IsNullOrEmpty(connectionString))
            {
                Run(source, true, "VACUUM", null);
                return;
            }
            string target = new SqlCeConnectionStringBuilder(connectionString).FilePath;
            if (target.Length == 0)
            {
                throw new ArgumentException("The connection string names no data source.", "connectionString");
            }
            if (File.Exists(target))
            {
                throw new SqlCeException(string.Format("The database file already exists. [ Data Source = {0} ]", target));
            }
            Run(source, true, "VACUUM INTO @target", target);
        }

        private SqlCeConnectionStringBuilder Local()
        {
            SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder(_connectionString ?? "");
            if (builder.FilePath.Length == 0)
            {
                throw new InvalidOperationException("The connection string names no data source.");
            }
            return builder;
        }

        private SqlCeConnectionStringBuilder Existing()
        {
            SqlCeConnectionStringBuilder builder = Local();
            if (!File.Exists(builder.FilePath))
            {
                throw new SqlCeException(string.Format("The database file cannot be found. Check the path to the database. [ Data Source = {0} ]", builder.FilePath));
            }
            return builder;
        }

        private static void Run(SqlCeConnectionStringBuilder builder, bool failIfMissing, string sql, string target)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(builder.ToSqliteConnectionString(failIfMissing)))
                {
                    connection.Open();
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        if (target != null)
                        {
                            command.Parameters.Add(new SqliteParameter("@target", target));
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SqliteException e)
            {
                throw SqlCeException.Wrap(e);
            }
        }
    }
}
