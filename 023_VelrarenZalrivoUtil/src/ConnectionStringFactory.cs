/*
 * Chooses the database connection string. It uses the first line of the given stream, or a
 * built-in default when that yields nothing. The default points at a local SQLEXPRESS instance
 * with integrated security. The chosen source is logged.
 */
using System.Data.SqlClient;
using System.IO;
using log4net;
using System.Reflection;

namespace Velraren.Zalrivo.Util
{
    public class ConnectionStringFactory
    {
        private const string DEFAULT_CONNECTION_STRING =
                        "Data Source=.\\SQLEXPRESS;" +
                        "Initial Catalog=velraren_zalrivo_db;" +
                        "Integrated Security=SSPI;";

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string LoadConnectionString(Stream settings)
        {
            string connectionString = null;

            if (settings != null)
            {
                // Disposing the StreamReader also closes the caller's stream.
                using (var reader = new StreamReader(settings))
                {
                    // Only the first line is read; anything after it is ignored.
                    connectionString = reader.ReadLine();
                    if (!string.IsNullOrEmpty(connectionString))
                    {
                        _log.Info("Connection string loaded from input stream.");
                    } 
                }
            }

            // Covers a null stream, an empty stream (ReadLine returns null) and an empty first
            // line; a first line of only spaces is not empty and is returned as is.
            if (string.IsNullOrEmpty(connectionString))
            {
                connectionString = DEFAULT_CONNECTION_STRING;
                _log.WarnFormat("Using default connection string ({0})", connectionString);
            }

            return connectionString;
        }
    }

}
