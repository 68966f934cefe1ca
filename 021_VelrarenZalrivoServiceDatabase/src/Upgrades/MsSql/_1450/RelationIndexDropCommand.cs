/*
 * Runs each non-empty statement in Data, in list order, on the given connection, and rethrows the
 * first failure with the statement text. In Upgrade1450 it runs the _drop list, so those indexes
 * and keys are gone before the column alters run.
 */
using System;
using System.Data.SqlClient;
using log4net;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    class RelationIndexDropCommand : Upgrade1450Step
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
