// Stand-in for SqlCeConnection of SQL Server Compact 4.0 (System.Data.SqlServerCe), which no registry
// serves. It opens the database file named by the Compact connection string as a SQLite database
// through Mono.Data.Sqlite; like Compact, it never creates a missing file (SqlCeEngine does that).
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        static SqlCeConnection()
        {
            SqlCeDialect.RegisterFunctions();
        }

        private string _connectionString = "";
        private SqliteConnection _inner;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                if (_inner != null)
                {
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                }
                _connectionString = value ?? "";
            }
        }

        /// <summary>The database file path, as Compact gives it.</summary>
        public override string DataSource
        {
            get { return new SqlCeConnectionStringBuilder(_connectionString).FilePath; }
        }

        /// <summary>Compact has no catalogs: the database is the file path.</summary>
        public override string Database
        {
            get { return DataSource; }
        }

        public override string ServerVersion
        {
            // This reports the version of the SQLite library underneath, not a SQL Server Compact
            // version string as the real class does; like the real property, it throws while the
            // connection is closed.
            get { return OpenInner().ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>The open SQLite connection underneath, or null while closed.</summary>
        internal SqliteConnection InnerConnection
        {
            get { return _inner; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return SqlCeProviderFactory.Instance; }
        }

        public override void Open()
        {
            if (_inner != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            SqlCeConnectionStringBuilder builder = new SqlCeConnectionStringBuilder(_connectionString);
            string path = builder.FilePath;
            if (path.Length == 0)
            {
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            }
            if (!File.Exists(path))
            {
                throw new SqlCeException(string.Format("The database file cannot be found. Check the path to the database. [ Data Source = {0} ]", path));
            }
            SqliteConnection inner = new SqliteConnection(builder.ToSqliteConnectionString(true));
            try
            {
                inner.Open();
            }
            catch (SqliteException e)
            {
                inner.Dispose();
                throw SqlCeException.Wrap(e);
            }
            _inner = inner;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (_inner == null)
            {
                return;
            }
            SqliteConnection inner = _inner;
            _inner = null;
            inner.Dispose();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact does not support changing the database of a connection.");
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// SQLite isolates every transaction serializably; each one takes the write lock at its start
        /// (BEGIN IMMEDIATE), so two transactions never deadlock upgrading their locks. The
        /// transaction reports the level asked for (Compact's default, ReadCommitted, if unspecified).
        /// </summary>
        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            SqliteConnection inner = OpenInner();
            if (isolationLevel == IsolationLevel.Unspecified)
            {
                isolationLevel = IsolationLevel.ReadCommitted;
            }
            try
            {
                return new SqlCeTransaction(this, inner.BeginTransaction(IsolationLevel.Serializable), isolationLevel);
            }
            catch (SqliteException e)
            {
                throw SqlCeException.Wrap(e);
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel);
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        internal SqliteConnection OpenInner()
        {
            if (_inner == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            return _inner;
        }
    }
}
