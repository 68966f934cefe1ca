/*
 * Creates SQL Server Compact connections and parameters behind the database layer factory
 * interface. It runs the inherited CheckPersistenceAccessibility before handing out any
 * connection.
 */
using System.Data;
using System.Data.SqlServerCe;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Connection level abstraction to perform DB actions over MSSQLCE
    /// </summary>
    public class MsSqlCeDlFactory : AbstractDlFactory, IDatabaseLayerFactory
    {
        public System.Data.Common.DbConnection CreateConnection(string connectionString)
        {
            CheckPersistenceAccessibility();
            // The connection is returned unopened, so opening it is left to the caller.
            return new SqlCeConnection(connectionString);
        }

        public System.Data.Common.DbConnection CreateConnection() 
        {
            CheckPersistenceAccessibility();
            return new SqlCeConnection();
        }

        public System.Data.Common.DbParameter CreateParameter(string name, object value) {
            return new SqlCeParameter(name, value);
        }

        /// <summary>
        /// These overloads set only the name, the type and, in the next one, the size; the value is
        /// left for the caller to assign.
        /// </summary>
        public System.Data.Common.DbParameter CreateParameter(string name, DbType dbType) {
            return new SqlCeParameter() {
                ParameterName = name,
                DbType = dbType
            };
        }

        public System.Data.Common.DbParameter CreateParameter(string name, DbType dbType, int size) {
            return new SqlCeParameter() {
                ParameterName = name,
                DbType = dbType,
                Size = size
            };
        }

        public int LongCommandTimeout {
            get {
                return 0; // SQLCE does not support command timeout
            }
        }
    }
}
