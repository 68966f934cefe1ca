/*
 * Changes the collation of the database and of its character and text columns to one chosen from
 * the system culture's two-letter language name. The constructor decides once whether a change is
 * needed. If it is, the constructor builds an ordered list of steps that share string lists:
 * builder steps fill a list, and later command steps run its statements. Execute runs the steps in
 * order on one connection. It logs any exception as a warning and does not rethrow it, so Execute
 * never throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Velraren.Zalrivo.Service.Database.Helpers;
using Velraren.Zalrivo.Util;
using log4net;
using System.Data.SqlClient;
using Velraren.Zalrivo.Service.Database.Upgrades.MsSql._1450;

namespace Velraren.Zalrivo.Service.Database.Upgrades.MsSql
{
    /// <summary>
    /// SQL Server database upgrade to version 1.4.5.0.
    /// </summary>
    [CodeUpgrade]
    public class Upgrade1450 : AbstractSqlUpgrade
    {
        /// <summary>
        /// _steps stays empty when no change is needed, so Execute then only opens a connection and
        /// logs success.
        /// </summary>
        private readonly IList<Upgrade1450Step> _steps;
        /// <summary>
        /// Each of _alter, _drop and _create is filled by one builder step and run by one later
        /// command step, so a list is complete before its statements execute.
        /// </summary>
        private readonly IList<string> _alter;
        private readonly IList<string> _drop;
        private readonly IList<string> _create;
        private readonly string _targetCollation;
        private readonly string _targetDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="Upgrade1450"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="databaseOwnership">if set to <c>true</c>.</param>
        public Upgrade1450(string connectionString, bool databaseOwnership) : base(connectionString, databaseOwnership)
        {
            _alter = new List<string>();
            _drop = new List<string>();
            _create = new List<string>();

            // Both values must be set before ApplyCollationChange runs, because
            // GetDatabaseCollation looks up the database by _targetDatabase.
            _targetCollation = GetCollationString();
            _targetDatabase = GetDatabaseName();

            _log.DebugFormat("Expecting {0} collation on {1}", _targetCollation, _targetDatabase);

            if (ApplyCollationChange())
            {
                _log.DebugFormat("Database {1} collation will be set to '{0}'.", _targetCollation, _targetDatabase);
                _log.Debug("Building steps for collation change.");

                // The order matters. The alter statements and the create list are built while the
                // columns and indexes still exist. The six fixed index and key drops run before
                // the column alters. The database collation changes after the columns, and the
                // create list runs last.
                _steps = new List<Upgrade1450Step>
                             {
                                 new CollationAlterBuilder(_targetCollation) {Data = _alter}, // create sql commands for change collation
                                 new RelationIndexCreateBuilder() {Data = _create}, // backup list of indexes, data will be modified !!!
                                 new RelationIndexDropBuilder() {Data = _drop}, // create commands for index drop (OPERATION MUST BE DONE IN THIS ORDER !!!)
                                 new RelationIndexDropCommand() {Data = _drop}, // execute created command for index drop
                                 new CollationAlterCommand {Data = _alter}, // alter all table fields
                                 new DatabaseCollationAlterCommand {Data = new[]{_targetCollation}}, // alter database collation
                                 new RelationIndexCreateCommand {Data = _create}, //restore indexes
                             };
                return;
            }
            
            _log.Debug("No collation change necessary.");
            _steps = new List<Upgrade1450Step>();
        }

        /// <summary>
        /// Returns true only when the upgrade owns the database and at least one char or text
        /// column has a collation other than the database's current collation, not
        /// _targetCollation. Any error, including a failed connection, yields false, so no steps
        /// are built.
        /// </summary>
        private bool ApplyCollationChange()
        {
            try
            {
                if (!_databaseOwnership)
                {
                    _log.DebugFormat("DatabaseOwnership set to FALSE, no collation change.");
                    return false;
                }

                var cn = new SqlConnection(_connectionString);
                using (cn)
                {
                    cn.Open();
                    var apply = GetInvalidCollatedColumnsCount(cn, GetDatabaseCollation(cn)) > 0;

                    if (!apply)
                        _log.Debug("There are no columns with invalid collation.");

                    return apply;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// LIKE '%char%' matches char, varchar, nchar and nvarchar, and '%text%' matches text and
        /// ntext. Columns whose COLLATION_NAME is NULL fail the &lt;&gt; test and are not counted.
        /// When collation is null, no column is counted.
        /// </summary>
        private int GetInvalidCollatedColumnsCount(SqlConnection connection, string collation)
        {
            using (var cm = connection.CreateCommand())
            {
                cm.CommandText = "SELECT count(*) AS c from information_schema.columns WHERE (Data_Type LIKE '%char%' OR Data_Type LIKE '%text%') AND COLLATION_NAME <> @collation";
                cm.Parameters.AddWithValue("collation", (object)collation ?? DBNull.Value);

                using (var reader = cm.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader.GetInt32(0);
                    }
                }
            }

            // This is reached only if the count query returns no row.
            return 0;
        }

        /// <summary>
        /// DATABASEPROPERTYEX returns NULL for an unknown database name. GetString then throws, and
        /// ApplyCollationChange turns that into false.
        /// </summary>
        private string GetDatabaseCollation(SqlConnection connection)
        {
            using (var cm = connection.CreateCommand())
            {
                cm.CommandText = "SELECT DATABASEPROPERTYEX(@databaseName, 'Collation') SQLCollation;";
                cm.Parameters.AddWithValue("databaseName", (object)_targetDatabase ?? DBNull.Value);
                using (var reader = cm.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new ApplicationException("Could not read database collation.");
                    return reader.GetString(0);
                }
            }
        }

        private string GetCollationString()
        {
            // The target depends only on the culture in SystemCulture.Value, not on anything
            // stored in the database.
            return CollationHelper.GetCollationFromTwoLetterISOLanguageName(SystemCulture.Value.TwoLetterISOLanguageName);
        }

        private string GetDatabaseName()
        {
            // InitialCatalog is an empty string when the connection string names no database.
            return new SqlConnectionStringBuilder(_connectionString).InitialCatalog;
        }

        public override void Execute()
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                {
                    connection.Open();

                    // The steps run without a transaction. A step that throws leaves the changes
                    // of earlier steps in place and skips the remaining steps.
                    foreach (var step in _steps)
                    {
                        step.Go(connection);
                    }

                    _log.Debug("All steps executed successfully.");
                }
            }
            catch (Exception e)
            {
                _log.Warn("Unable to change DB collation! The application will probably work normally although some collation sensitive operations may have unexpected results", e);
            }
        }

        #region Private members

        /// <summary>
        /// This static field is declared last but is initialized before any instance constructor
        /// runs, so the constructor's logging can use it.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
