using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace Velraren.Zalrivo.Util.Service
{
    /// <summary>
    /// Retrieves/discovers SQL Server services which are installed on system
    /// </summary>
    public class SqlServiceBrowser
    {
        #region Constants
        private const string MsSqlInstanceName = "(MSSQLSERVER)";	//default instance name
        private const string SqlExpressInstanceName = "(SQLEXPRESS)"; //express instance name
        #endregion

        #region Members
        private readonly Dictionary<string, string> _services;
        #endregion

        #region Ctor
        /// <summary>
        /// Ctor executes service query via <see cref="ServiceController"/> on given platform - .NET Framework only.
        /// </summary>
        public SqlServiceBrowser()
        {
            // Only display names containing "SQL" are kept, then agents, browsers, writers,
            // reporting, OLAP and other non-engine services are filtered out by name. The match is
            // case-sensitive.
            var servicesColletion = System.ServiceProcess.ServiceController.GetServices().
                Where( ctl =>
                       ctl.DisplayName.Contains("SQL") &&
                       !ctl.DisplayName.Contains("Agent") &&
                       !ctl.DisplayName.Contains("Browser") &&
                       !ctl.DisplayName.Contains("Writer") &&
                       !ctl.DisplayName.Contains("Helper") &&
                       !ctl.DisplayName.Contains("Postgre") &&
                       !ctl.DisplayName.Contains("MySQL") &&
                       !ctl.DisplayName.Contains("Report") &&
                       !ctl.DisplayName.Contains("OLAP") &&
                       !ctl.DisplayName.Contains("FDLauncher")
                       );

            _services = new Dictionary<string, string>();

            foreach (var service in servicesColletion)
            {
                // Keyed by display name; Add throws ArgumentException if two services share a
                // display name, which aborts construction.
                _services.Add(service.DisplayName, service.ServiceName);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Provides dictionary of found SQL services
        /// </summary>
        public Dictionary<string, string> All
        {
            // Returns a copy so callers cannot alter the cached service list.
            get { return new Dictionary<string, string>(_services); }
        }

        /// <summary>
        /// Provides dictionary of services for given SQL server instance
        /// </summary>
        /// <param name="instanceName">Name of SQL server instance</param>
        /// <returns></returns>
        public Dictionary<string, string> InstanceServices(string instanceName)
        {
            //find defined instance
            if (instanceName != String.Empty)
            {
                // Matching is a case-insensitive substring test on display name and service name,
                // so "SQL" would match every entry.
                string lInstanceName = instanceName.ToLower();
                // A null instanceName skips the empty check and throws here on ToLower.
                return _services.
                    Where(s => s.Key.ToLower().Contains(lInstanceName) || s.Value.ToLower().Contains(lInstanceName)).
                    ToDictionary(s => s.Key, s => s.Value);
            }

            //find default SQL instance
            return _services.
                Where(s => s.Key.Contains(MsSqlInstanceName) ||
                    s.Value.Contains(MsSqlInstanceName) ||
                    s.Key.Contains(SqlExpressInstanceName) ||
                    s.Value.Contains(SqlExpressInstanceName)
                    ).
                ToDictionary(s => s.Key, s => s.Value);
        }

        /// <summary>
        /// Parses SQL server instance name from server name "{hostname}{\\{sqlinstance}}"
        /// </summary>
        /// <param name="databaseServer">database server in form {hostx}{\sqlinstance}</param>
        /// <returns>sqlInstance name</returns>
        public static string GetDatabaseInstance(string databaseServer)
        {
            //on local host database server is '(local)'
            if (databaseServer == "(local)" || databaseServer == ".")
                return String.Empty;
            
            // Everything after the first backslash is taken, e.g. "HOST\SQLEXPRESS" gives
            // "SQLEXPRESS"; a plain host name yields an empty string, meaning the default
            // instance.
            if (databaseServer.Contains("\\"))
                return databaseServer.Substring(databaseServer.IndexOf("\\") + 1);

            return String.Empty;
        }
        #endregion
    }
}
