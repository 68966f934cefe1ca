/*
 * Runs each non-empty statement in Data, in list order, on the given connection. It stops at the
 * first failure and rethrows it with the statement text. In Upgrade1450 this is the last step and
 * runs the _create list after the column and database collation changes.
 */
using System;
using System.Data.SqlClient;
using log4net;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    class RelationIndexCreateCommand : Upgrade1450Step
    {
        public override void Go(SqlConnection connection)
        {
            foreach (var sql in Data)
            {
                if (!string.IsNullOrEmpty(sql))
                {
                    try
                    {
                        using (var create = new SqlCommand(sql, connection))
                        {
                            create.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error executing SQL: \"" + sql + "\"", ex);
                    }
                }
            }
        }
    }
}
