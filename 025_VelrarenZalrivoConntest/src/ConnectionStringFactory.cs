/*
 * Base for turning the parsed service startup options, kept in a protected field for subclasses,
 * into a database connection string.
 */
using System.Data.SqlClient;
using log4net;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Conntest
{
    public abstract class ConnectionStringFactory
    {
        protected readonly ServiceStartupOptions _options;

        public ConnectionStringFactory(ServiceStartupOptions options)
        {
            _options = options;
        }

        public abstract string BuildConnectionString();

    }
}
