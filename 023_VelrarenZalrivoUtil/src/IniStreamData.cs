/*
 * Holds the three database settings read from or written to an ini stream: connection string,
 * database type and ownership flag. A new instance starts from defaults: a SQL Server Compact file
 * named db.sdf in the folder from ProductPaths.Instance.ProgramData, opened read-write and owned.
 * A caller without a stream therefore still gets a complete set of values.
 */
using System;
using System.Threading;
using System.IO;
using System.Text;
using Velraren.Net.Util;


namespace Velraren.Zalrivo.Util
{
    public class IniStreamData
    {
        private readonly string DEFAULT_CONNECTION_STRING = String.Format("Data Source=\"{0}\";Default Lock Timeout=30000;Mode=\"Read Write\";Max Buffer Size=10000;Temp File Max Size=512", Path.Combine(ProductPaths.Instance.ProgramData, "db.sdf"));
        private const DbType DEFAULT_DB_TYPE = DbType.MsSqlServerCe;
        private const bool DEFAULT_DB_OWNERSHIP = true;

        public IniStreamData()
        {
            ConnectionString = DEFAULT_CONNECTION_STRING;
            DatabaseType = DbType.MsSqlServerCe;
            DatabaseOwnership = true;
        }

        public string ConnectionString
        {
            get;
            set;
        }

        public DbType DatabaseType
        {
            get;
            set;
        }

        public bool DatabaseOwnership
        {
            get;
            set;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("INI stream data:");
            builder.AppendLine(this.ConnectionString);
            // The type is written as its numeric value, the same form IniStreamParser.Compose
            // writes.
            builder.AppendLine(Convert.ToInt32(this.DatabaseType).ToString());
            builder.AppendLine(this.DatabaseOwnership.ToString());

            return builder.ToString();
        }
    }
}
