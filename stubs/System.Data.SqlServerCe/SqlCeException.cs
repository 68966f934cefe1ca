// Stand-in for SqlCeException of SQL Server Compact 4.0 (System.Data.SqlServerCe), which no registry
// serves. Errors of the SQLite library underneath are kept as the inner exception.
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message)
            : base(message)
        {
        }

        public SqlCeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        internal static SqlCeException Wrap(Exception sqliteError)
        {
            return new SqlCeException(sqliteError.Message, sqliteError);
        }
    }
}
