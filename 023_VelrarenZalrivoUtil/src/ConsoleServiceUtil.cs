/*
 * Restarts a service by starting a companion executable from the application's base directory. Its
 * arguments are "-c restart" followed by options built from ConsoleServiceUtilConfiguration.
 * Restart returns once the process has started and does not wait for it. The configuration
 * defaults to 3 retrials and a fixed service name. A log file option is added only when LogFile is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Util
{
    public class ConsoleServiceUtil : IExternalServiceUtil
    {
        /// <summary>
        /// Resolved against AppDomain.CurrentDomain.BaseDirectory; Process.Start throws when the
        /// file is not there.
        /// </summary>
        protected const string EXECUTABLE_NAME = "Velraren.Zalrivo.ServiceUtil.exe";

        private readonly ConsoleServiceUtilConfiguration _configuration;

        public ConsoleServiceUtil(ConsoleServiceUtilConfiguration configuration)
        {
            _configuration = configuration;
        }

        #region IExternalServiceUtil implementation

        public void Restart()
        {
            StartExternalRestart(RestartCommandLine());
        }
        #endregion

        /// <summary>
        /// With defaults this gives: -c restart --max-retrials 3 --service-name "velraren!
        /// Administration Console".
        /// </summary>
        private string RestartCommandLine()
        {
            IList<string> args = new List<string>();
            args.Add("-c restart");
            args.Add(_configuration.BuildCommandLine());

            // Empty parts are dropped so the joined line has no doubled spaces.
            return string.Join(" ", args.Where(x => !string.IsNullOrEmpty(x)).ToArray());
        }

        private void StartExternalRestart(string commandLine)
        {
            // UseShellExecute false starts the executable directly; the process is not waited on,
            // so its exit code is not seen here.
            Process p = new Process()
            {
                StartInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EXECUTABLE_NAME))
                {
                    Arguments = commandLine,
                    UseShellExecute = false
                },
            };

            p.Start();
        }
    }

    public class ConsoleServiceUtilConfiguration
    {
        public string LogFile { get; set; }

        public int MaxRetrials { get; set; }

        public int WaitTimeout { get; set; }

        public string ServiceName { get; set; }

        public ConsoleServiceUtilConfiguration()
        {
            MaxRetrials = 3;
            WaitTimeout = 120000; // 2 minutes
            ServiceName = "velraren! Administration Console";
        }

        /// <summary>
        /// With the defaults and no LogFile this returns: --max-retrials 3 --service-name
        /// "velraren! Administration Console".
        /// </summary>
        public string BuildCommandLine()
        {
            IList<string> args = new List<string>();

                if (!string.IsNullOrEmpty(LogFile))
                {
                    // Quoted so a path with spaces stays one argument.
                    args.Add(string.Format("--log-file \"{0}\"", LogFile));
                }
                args.Add(string.Format("--max-retrials {0}", MaxRetrials));
                // Always added, so a null ServiceName still yields --service-name "".
                args.Add(string.Format("--service-name \"{0}\"", ServiceName));

            return string.Join(" ", args.Where(x => !string.IsNullOrEmpty(x)).ToArray());
        }
    }
}
