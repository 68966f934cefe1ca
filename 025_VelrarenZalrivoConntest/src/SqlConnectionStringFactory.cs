/*
 * Builds a SQL Server connection string from the startup options, choosing Windows or SQL
 * authentication according to the auth mode.
 */
using System;
using System.Data.SqlClient;
using log4net;
using Velraren.Zalrivo.Util;
namespace Velraren.Zalrivo.Conntest
{
    public class SqlConnectionStringFactory : ConnectionStringFactory
    {
        public SqlConnectionStringFactory(ServiceStartupOptions options) : base(options)
        {
        }

        public override string BuildConnectionString()
        {
            var builder = new SqlConnectionStringBuilder();

            builder.DataSource = _options.server;
            // Connecting to master lets the login be tested even when the target database is
            // absent; TestWorker checks for that database and switches to it afterwards.
            builder.InitialCatalog = "master";
            switch (_options.authMode)
            {
                case DatabaseAuthModeEnum.SSPI:
                    builder.IntegratedSecurity = true;
                    break;

                case DatabaseAuthModeEnum.SQLAUTH:
                    builder.IntegratedSecurity = false;
                    builder.UserID = _options.authUsername;
                    builder.Password = _options.authPassword;
                    break;

                default:
                    // Any other auth mode fails here, and TestWorker records it as a general error
                    // rather than a connection failure.
                    throw new ArgumentOutOfRangeException();
            }
            builder.ConnectTimeout = _options.connectionTimeout;

            return builder.ToString();
        }
    }
}
