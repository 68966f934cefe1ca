using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// The script and maintenance members of the Compact database. A Compact file has no stored
    /// procedures, logins or switchable constraints, so the members that rest on them are not
    /// supported.
    /// </summary>
    public partial class MsSqlCeDatabase
    {
        public void EmptyAllTables(IDbConnection connection, IDbTransaction transaction, bool resetIdentity)
        {
            throw new NotSupportedException();
        }

        public void ToggleFKConstraints(IDbConnection connection, IDbTransaction transaction, bool value)
        {
            throw new NotSupportedException();
        }

        public ISet<string> GetDBPermissions(IDbConnection connection)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Compact runs one statement per command, so the script is split on GO as the structure
        /// upgrades are.
        /// </summary>
        public void RunScript(IDbConnection connection, IDbTransaction transaction, string scriptSource)
        {
            foreach (string s in new ScriptBuilder((DbConnection)connection).Build(scriptSource))
            {
                if (s.Trim().Length == 0)
                {
                    continue;
                }
                using (IDbCommand c = connection.CreateCommand())
                {
                    c.CommandText = s;
                    c.Transaction = transaction;
                    c.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Store-level cleanup of a Compact file is a shrink, which gives the empty pages back.
        /// </summary>
        public void CleanupDatabase(IDbConnection connection, IDbTransaction transaction)
        {
            new SqlCeEngine(connection.ConnectionString).Shrink();
        }

        /// <summary>
        /// Compact rebuilds the indexes by compacting the file in place.
        /// </summary>
        public void RebuildIndexes(IDbConnection connection)
        {
            new SqlCeEngine(connection.ConnectionString).Compact(null);
        }
    }
}
