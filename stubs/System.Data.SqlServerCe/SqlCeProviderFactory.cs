// Stand-in for SqlCeProviderFactory of SQL Server Compact 4.0 (System.Data.SqlServerCe), which no
// registry serves. It makes the stand-in's own connection, command, parameter and builder objects.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public SqlCeProviderFactory()
        {
        }

        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlCeCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SqlCeConnectionStringBuilder();
        }
    }
}
