using System.Data;
using System.Data.Common;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Factory interface to ease SQL CE, and SQL differences in data access layer
    /// </summary>
    public interface IDatabaseLayerFactory
    {
        /// <summary>
        /// The overload without arguments uses the connection string configured for the factory.
        /// </summary>
        DbConnection CreateConnection();
        DbConnection CreateConnection(string connectionString);

        DbParameter CreateParameter(string name, object value);
        DbParameter CreateParameter(string name, DbType dbType);
        DbParameter CreateParameter(string name, DbType dbType, int size);

        /// <summary>
        /// Timeout intended for long-running commands such as install or upgrade scripts.
        /// </summary>
        int LongCommandTimeout { get; }
    }
}
