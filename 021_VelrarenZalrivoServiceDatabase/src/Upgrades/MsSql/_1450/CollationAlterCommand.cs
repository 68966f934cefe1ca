/*
 * Runs each non-empty string in Data as its own SQL command on the caller's open connection. It
 * stops at the first failure, rethrowing an exception that includes the failing text.
 */
using System;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    internal class CollationAlterCommand : Upgrade1450Step
    {

        public override void Go(SqlConnection connection)
        {
            foreach (var sql in Data )
            {
                if (!string.IsNullOrEmpty(sql))
                {
                    try
                    {
                        using (var command = new SqlCommand(sql, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The SQL text is embedded in the message so the log shows which statement
                        // failed.
                        throw new Exception("Error executing SQL: \"" + sql + "\"", ex);
                    }
                }
            }
        }
    }
}
