/*
 * Supplies SqlClient connections and parameters to code that works with the DbConnection and
 * DbParameter base types, so callers don't depend on the provider. Both connection methods call
 * CheckPersistenceAccessibility from the base class first; the parameter methods don't.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database
{
    public class MsSqlDlFactory : AbstractDlFactory, IDatabaseLayerFactory
    {
        /// <summary>
        /// Returned unchanged by LongCommandTimeout; nothing here makes it configurable.
        /// </summary>
        private const int DEFAULT_LONG_COMMAND_TIMEOUT = 600;

        public DbConnection CreateConnection(string connectionString)
        {
            CheckPersistenceAccessibility();
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// The returned connection has no connection string, so the caller must set one before
        /// opening it.
        /// </summary>
        public DbConnection CreateConnection()
        {
            CheckPersistenceAccessibility();
            return new SqlConnection();
        }

        public DbParameter CreateParameter(string name, object value)
        {
            return new SqlParameter(name, value);
        }

        public DbParameter CreateParameter(string name, DbType dbType)
        {
            return new SqlParameter
                       {
                           ParameterName = name,
                           DbType = dbType
                       };
        }

        /// <summary>
        /// Size matters for variable-length types such as strings and binary data, where it limits
        /// the length sent.
        /// </summary>
        public DbParameter CreateParameter(string name, DbType dbType, int size)
        {
            return new SqlParameter
                       {
                           ParameterName = name,
                           DbType = dbType,
                           Size = size
                       };
        }

        public int LongCommandTimeout
        {
            get { return DEFAULT_LONG_COMMAND_TIMEOUT; }
        }
    }
}
