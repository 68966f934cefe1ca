using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using log4net;

namespace Velraren.Zalrivo.Service.Database.Helpers
{
    class DatabaseTroubleshootingPackageBuilder
    {
        protected static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets DB second layer data for troubleshooting package. This method uses current database connection so it doesn't require connection string.
        /// </summary>
        /// <param name="connection">Connection opened in DB service to database being diagnosed.</param>
        /// <param name="tableQuery">Query for getting all table names. Resell is required to return only 1 column of type string with the table name.</param>
        /// <param name="rowCountQueryTemplate">Query template for getting row count for a table."
        ///                                     ~~~It is required to contain exactly one "{0}" marking the place for table name ~~~
        ///                                     " If this template takes some special parameters, replace them manually before calling this method.
        ///                                     " Resell of the query should be a list result set with only one row with single column of type int.</param>
        /// <param name="dbSize">Size of the database in bytes</param>
        /// <returns>Dictionary that contains key as "DB_" + [property name] and value: property value as string representation.</returns>
        /// <exception cref="DatabaseException">Thrown if there is some problem with current database connectivity.</exception>
        public IDictionary<string, string> BuildDatabasePackage(IDbConnection connection, string tableQuery, string rowCountQueryTemplate, long dbSize)
        {
            var dict = new Dictionary<string, string>();
            // The size is added before any query runs, so it is recorded even if the queries later
            // fail.
            dict.Add("DB_Size", dbSize.ToString());

            try
            {
                // Get table names
                var tableNames = new List<String>();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = tableQuery;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Every row is read before the row counts are queried, so only one reader
                        // is open at a time on the shared connection.
                        while (reader.Read())
                        {
                            // Throws if the first column is not a string or is null, and the whole
                            // package then fails.
                            tableNames.Add(reader.GetString(0));
                        }
                    }
                }

                dict.Add("DB_TableCount", tableNames.Count.ToString());

                // Get row count for all tables
                foreach (var tableName in tableNames)
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        // The table name is inserted into the SQL text unquoted, so names needing
                        // brackets must be handled by the template.
                        cmd.CommandText = string.Format(rowCountQueryTemplate, tableName);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // A count query that returns no rows leaves that table out of the
                            // dictionary rather than failing.
                            if (reader.Read())
                            {
                                // Duplicate table names from the table query make Add throw and
                                // abort the package.
                                dict.Add("RowCount_" + tableName, reader.GetInt32(0).ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Error creating troubleshooting package.", e);
                // The original exception is only logged; the thrown DatabaseException carries no
                // message or inner exception.
                throw new DatabaseException();
            }

            return dict;
        }
    }
}
