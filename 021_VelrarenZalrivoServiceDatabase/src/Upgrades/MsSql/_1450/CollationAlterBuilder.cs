/*
 * Builds one ALTER TABLE ... ALTER COLUMN statement for each char or text column of each table
 * that GetTables returns, setting the column to the target collation. It appends the statements to
 * Data for a later step to run. Each column keeps its data type, length and nullability. The phase
 * string tracks progress, so a failure reports which table and field were being handled.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using log4net;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    class CollationAlterBuilder : Upgrade1450Step
    {
        private const string NTEXT = "ntext";
        /// <summary>
        /// NO is the IS_NULLABLE value that information_schema reports for a column that rejects
        /// NULL.
        /// </summary>
        private const string NO = "NO";
        private readonly string _targetCollation;

        public CollationAlterBuilder(string targetCollation)
        {
            _targetCollation = targetCollation;
        }

        public override void Go(SqlConnection connection)
        {
            var phase = "prepare";

            try
            {
                foreach (var tableName in GetTables(connection))
                {
                    using (var checkcommand = connection.CreateCommand())
                    {
                        // Columns are returned in ordinal order. The type filter is the same one
                        // Upgrade1450 uses to count columns that need a change.
                        checkcommand.CommandText = "SELECT COLUMN_NAME,DATA_TYPE, CHARACTER_MAXIMUM_LENGTH,IS_NULLABLE from information_schema.columns WHERE table_name = @tableName AND  (Data_Type LIKE '%char%' OR Data_Type LIKE '%text%') ORDER BY ordinal_position ";
                        checkcommand.Parameters.AddWithValue("tableName", (object)tableName ?? DBNull.Value);
                        phase = string.Format("read field for table {0} ({1})", tableName, checkcommand.CommandText);
                        using (var reader = checkcommand.ExecuteReader())
                        {
                            phase = string.Format("processing fields on {0}", tableName);
                            while (reader.Read())
                            {
                                // Each field name is appended to phase, so phase lists every field
                                // handled so far on this table.
                                phase = string.Format("{0}, field {1}.", phase, reader[0]);

                                // For a non-nullable nvarchar column Name with length 50 on table
                                // Nodes, this gives ALTER TABLE Nodes ALTER COLUMN [Name]
                                // nvarchar(50) COLLATE X NOT NULL, where X is the target
                                // collation.
                                var sb = new StringBuilder();
                                sb.Append("ALTER TABLE ");
                                sb.Append(tableName);
                                sb.Append(" ALTER COLUMN [");
                                sb.Append(reader.GetString(0));
                                sb.Append("] ");
                                sb.Append(reader.GetString(1));

                                // ntext and text take no length, so the size clause is left out
                                // for them.
                                if ((string)reader[1] != NTEXT && (string)reader[1] != "text")
                                {
                                    sb.Append("(");
                                    // CHARACTER_MAXIMUM_LENGTH is -1 for max types, so an
                                    // nvarchar(max) column is restated as nvarchar(MAX).
                                    sb.Append((reader.GetInt32(2) == -1) ? "MAX" : reader.GetInt32(2).ToString());
                                    sb.Append(")");
                                }

                                sb.Append(" COLLATE ");
                                sb.Append(_targetCollation);
                                // The current nullability is restated so the ALTER keeps the
                                // column's NULL or NOT NULL setting.
                                sb.Append((reader.GetString(3) == NO) ? " NOT NULL" : " NULL");

                                Data.Add(sb.ToString());
                            }
                        }
                        phase = string.Format("done with fields on {0}, reading more tables", tableName);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Unable to build alter statements, phase " + phase, e);
            }
        }
    }
}
