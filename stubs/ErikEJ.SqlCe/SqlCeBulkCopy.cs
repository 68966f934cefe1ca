// Stand-in for SqlCeBulkCopy of ErikEJ's SQL Server Compact bulk copy library (ErikEJ.SqlCe40), which
// no registry serves. It inserts every row of a DataTable with one parameterized INSERT per row, all
// inside one transaction on the given open connection.
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Text;

namespace ErikEJ.SqlCe
{
    public class SqlCeBulkCopy : IDisposable
    {
        private readonly SqlCeConnection _connection;

        public SqlCeBulkCopy(SqlCeConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            _connection = connection;
        }

        public string DestinationTableName { get; set; }

        /// <summary>
        /// Inserts the rows into DestinationTableName, each column of the table into the column of the
        /// same name. Nothing is kept if a row fails.
        /// </summary>
        public void WriteToServer(DataTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            if (string.IsNullOrEmpty(DestinationTableName))
            {
                throw new InvalidOperationException("DestinationTableName has not been set.");
            }

            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                {
                    columns.Append(", ");
                    values.Append(", ");
                }
                columns.Append(Quote(table.Columns[i].ColumnName));
                values.Append(ParameterName(i));
            }
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Quote(DestinationTableName), columns, values);

            using (SqlCeTransaction transaction = _connection.BeginTransaction())
            {
                foreach (DataRow row in table.Rows)
                {
                    using (SqlCeCommand command = new SqlCeCommand(sql, _connection, transaction))
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            command.Parameters.AddWithValue(ParameterName(i), row[i]);
                        }
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        public void Dispose()
        {
        }

        private static string ParameterName(int index)
        {
            return "@p" + index.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Brackets a name unless it is bracketed already.</summary>
        private static string Quote(string name)
        {
            if (name.Length > 1 && name[0] == '[' && name[name.Length - 1] == ']')
            {
                return name;
            }
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
