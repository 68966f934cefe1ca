/*
 * Changes the collation of the connection's database from master, using Data[0] as the collation,
 * and afterwards puts the connection back on its original database.
 */
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    class DatabaseCollationAlterCommand : Upgrade1450Step
    {
        public override void Go(SqlConnection connection)
        {
            var originalDatabase = connection.Database;
            try
            {
                // Switches to master first, so that this session is not itself using the database
                // being altered.
                connection.ChangeDatabase("master");
                // Clears the pooled connections so that idle pooled sessions do not stay attached
                // to the database.
                SqlConnection.ClearAllPools();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = ScriptSources.ChangeCollationScript;
                    command.Parameters.Add(new SqlParameter("@databaseName", originalDatabase));
                    // Data must hold at least one element, otherwise indexing throws before the
                    // script runs.
                    command.Parameters.Add(new SqlParameter("@databaseCollation", Data[0]));
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                // Runs even when the script fails, so the caller's connection always returns to
                // its database.
                connection.ChangeDatabase(originalDatabase);
            }
        }
    }
}
