/*
 * Base for upgrades run as SQL: it passes null to the base constructor, then stores the given
 * connection string with MultipleActiveResultSets switched on.
 */
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database
{
    public abstract class AbstractSqlUpgrade : AbstractUpgrade
    {
        protected AbstractSqlUpgrade(string connectionString, bool databaseOwnership) : base(null, databaseOwnership) // raw connection string passed after calling base() constructor
        {
            var csb = new SqlConnectionStringBuilder(connectionString);
            csb.MultipleActiveResultSets = true;
            _connectionString = csb.ToString();
        }
    }
}
