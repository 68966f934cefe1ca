/*
 * Base type for upgrade steps. Each step gets its input strings through Data and does its work in
 * Go on an open connection supplied by the caller.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    abstract class Upgrade1450Step
    {
        public string ConnectionString { get; set; }

        public IList<string> Data;
        
        public abstract void Go(SqlConnection connection);

        protected IEnumerable<string> GetTables(SqlConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Lists only table names, without schema, from the connection's current database.
                command.CommandText = "SELECT name FROM sys.tables";
                var result = new List<string>();
                using (var tableReader = command.ExecuteReader())
                {
                    while (tableReader.Read())
                    {
                        result.Add(tableReader.GetString(0));
                    }

                    // The names are fully read into a list before the reader and command are
                    // disposed.
                    return result;
                }
            }
        }
    }
}
