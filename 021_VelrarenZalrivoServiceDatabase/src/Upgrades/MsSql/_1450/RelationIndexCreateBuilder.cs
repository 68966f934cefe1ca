/*
 * Reads the column layout of six named keys and indexes from the catalog views. Each one becomes a
 * single T-SQL statement that rebuilds it, added to the step's Data list. All rows are read into
 * memory and the reader is closed before any grouping starts. The statements come out in the
 * query's order, sorted by table and then index name. Primary keys become ALTER TABLE ... ADD
 * CONSTRAINT statements, and the others become CREATE [UNIQUE] INDEX statements with their
 * included columns and filter.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450
{
    /// <summary>
    /// Reads the definitions of the keys and indexes that RelationIndexDropBuilder drops and queues
    /// the statements that create them again; RelationIndexCreateCommand executes them once the
    /// collation is changed.
    /// </summary>
    class RelationIndexCreateBuilder : Upgrade1450Step
    {
        /// <summary>
        /// Gives one row per index column, read below by positions 0 to 8: table, index,
        /// is_primary_key, is_unique, type_desc, filter_definition, column, is_descending_key,
        /// is_included_column. The ORDER BY puts key columns before included ones and keeps keys in
        /// key_ordinal order, the column order the rebuilt statement keeps.
        /// </summary>
        private const string DefinitionQuery =
            @"SELECT t.name, i.name, i.is_primary_key, i.is_unique, i.type_desc, i.filter_definition, c.name, ic.is_descending_key, ic.is_included_column
              FROM sys.indexes i
              JOIN sys.tables t ON t.object_id = i.object_id
              JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
              JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
              WHERE (t.name = 'NodeGroups' AND i.name = 'IX_Name') OR (t.name = 'NodeLoginRequests' AND i.name = 'IX_FullName')
                 OR (t.name = 'VpsVersions' AND i.name = 'PK_VpsVersions') OR (t.name = 'Configuration' AND i.name = 'IX_ConfigurationClass_ConfigurationItem')
                 OR (t.name = 'Nodes' AND i.name = 'IX_UniqueFullNameForUndeleted') OR (t.name = 'ProgramVersions' AND i.name = 'PK_ProgramVersions')
              ORDER BY t.name, i.name, ic.is_included_column, ic.key_ordinal, ic.index_column_id";

        public override void Go(SqlConnection connection)
        {
            var rows = new List<object[]>();
            using (var command = new SqlCommand(DefinitionQuery, connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Each row is copied into its own array; NULL columns arrive as DBNull.Value.
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }

            // GroupBy keeps the order of first appearance, so the query's sort by table and index
            // name carries through.
            foreach (var index in rows.GroupBy(r => new { Table = (string)r[0], Name = (string)r[1] }))
            {
                // The index-level flags, type and filter are the same on every row of one index,
                // so the first row stands for all.
                var first = index.First();
                // Key columns only, in key order with their direction, for example "[Name] ASC,
                // [Id] DESC".
                var keys = string.Join(", ", index.Where(r => !(bool)r[8]).Select(r => "[" + r[6] + "]" + ((bool)r[7] ? " DESC" : " ASC")));
                var included = index.Where(r => (bool)r[8]).Select(r => "[" + r[6] + "]").ToList();

                var sb = new StringBuilder();
                // type_desc, such as CLUSTERED, goes straight after PRIMARY KEY.
                if ((bool)first[2])
                {
                    sb.AppendFormat("ALTER TABLE [dbo].[{0}] ADD CONSTRAINT [{1}] PRIMARY KEY {2} ({3})", index.Key.Table, index.Key.Name, first[4], keys);
                }
                else
                {
                    // For example, a unique nonclustered index gives "CREATE UNIQUE NONCLUSTERED
                    // INDEX [IX_Name] ON [dbo].[NodeGroups] ([Name] ASC)".
                    sb.AppendFormat("CREATE {0}{1} INDEX [{2}] ON [dbo].[{3}] ({4})", (bool)first[3] ? "UNIQUE " : "", first[4], index.Key.Name, index.Key.Table, keys);
                    if (included.Count > 0)
                    {
                        sb.AppendFormat(" INCLUDE ({0})", string.Join(", ", included));
                    }
                    // filter_definition is DBNull for an unfiltered index; a filtered one keeps
                    // its predicate text as the server stores it.
                    if (!(first[5] is System.DBNull))
                    {
                        sb.AppendFormat(" WHERE {0}", first[5]);
                    }
                }
                // The statement is only queued; this step executes nothing on the connection.
                Data.Add(sb.ToString());
            }
        }
    }
}
