// Stand-in for SqlCeTransaction of SQL Server Compact 4.0 (System.Data.SqlServerCe), which no registry
// serves. It commits or rolls back the SQLite transaction underneath.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly IsolationLevel _isolationLevel;
        private SqlCeConnection _connection;
        private SqliteTransaction _inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            _connection = connection;
            _inner = inner;
            _isolationLevel = isolationLevel;
        }

        /// <summary>The connection, or null once the transaction has completed.</summary>
        public new SqlCeConnection Connection
        {
            get { return _connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return _isolationLevel; }
        }

        /// <summary>The SQLite transaction underneath, or null once completed.</summary>
        internal SqliteTransaction InnerTransaction
        {
            get { return _inner; }
        }

        public override void Commit()
        {
            SqliteTransaction inner = Pending();
            try
            {
                inner.Commit();
            }
            catch (SqliteException e)
            {
                throw SqlCeException.Wrap(e);
            }
            Complete();
        }

        public override void Rollback()
        {
            SqliteTransaction inner = Pending();
            try
            {
                inner.Rollback();
            }
            catch (SqliteException e)
            {
                throw SqlCeException.Wrap(e);
            }
            Complete();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _inner != null)
            {
                // Rolls back when neither Commit nor Rollback was called.
                _inner.Dispose();
                Complete();
            }
            base.Dispose(disposing);
        }

        private SqliteTransaction Pending()
        {
            if (_inner == null)
            {
                throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");
            }
            return _inner;
        }

        private void Complete()
        {
            _inner = null;
            _connection = null;
        }
    }
}
