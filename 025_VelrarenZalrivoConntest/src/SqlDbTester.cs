/* pseudocode of DB testing procedure:
  try open connection as master
  if database does exist
     try switch to the DB
     if success, then check if required permissions are available
*/
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Performs actual DB connection test
    /// </summary>
    public class SqlDbTester : DbTester
    {
        public SqlDbTester(DbProviderFactory dbProviderFactory) : base(dbProviderFactory)
        {
        }


        public override IEnumerable<string> CheckMissingPermissions(IEnumerable<string> requiredPermissions)
        {
            // Reads the granted permissions over the already opened connection, which must already
            // be switched to the target database.
            ISqlDatabase dbImpl = new MsSqlDatabase(new InfoMessageParser());
            var existingPermissions = dbImpl.GetDBPermissions(_connection);

            // Keeps the order of the required list; an empty result means nothing is missing.
            return requiredPermissions.Where(permission => !existingPermissions.Contains(permission))
                .ToList();
        }

        public override bool CheckDatabaseExistence(string databaseName)
        {
            using (DbCommand command = _connection.CreateCommand())
            {
                // The name is passed as a parameter rather than concatenated into the SQL, so
                // quotes in it are harmless.
                command.CommandText = "SELECT COUNT(*) FROM sys.databases WHERE name=@dbName";
                DbParameter param = command.CreateParameter();
                param.ParameterName = "dbName";
                param.Value = databaseName;
                command.Parameters.Add(param);
                // COUNT(*) returns an int, so the cast holds; a database that exists gives 1 and
                // one that does not gives 0.
                var result = (int)command.ExecuteScalar();
                return result > 0;
            }
        }
    }
}
