/*
 * Test settings parsed from the service start arguments. auth-mode, db-name, server and
 * output-file are required, while the credentials are read only for SQL authentication.
 */
using CommandLine;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Options for service
    /// </summary>
    public class ServiceStartupOptions
    {
        [Option("", "auth-mode", Required=true)]
        public DatabaseAuthModeEnum authMode;

        [Option("", "db-name", Required=true)]
        public string dbName;

        [Option("", "server", Required=true)]
        public string server;

        [Option("", "auth-username", Required=false)]
        public string authUsername;

        [Option("", "auth-password", Required=false)]
        public string authPassword;

        [Option("o", "output-file", Required=true)]
        public string outputFileName;

        /// <summary>
        /// Passed to the connection string as ConnectTimeout, in seconds, when the option is not
        /// given.
        /// </summary>
        [Option("", "conn-timeout", Required=false)]
        public int connectionTimeout = 10;
    }
}
