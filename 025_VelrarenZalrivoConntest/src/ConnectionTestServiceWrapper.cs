/*
 * Carries out one connection test run from the service startup arguments. It logs the arguments
 * with any password masked, parses them into ServiceStartupOptions, builds a SQL Server tester and
 * a connection string factory, and runs a TestWorker synchronously inside OnStart. Any exception
 * is logged as fatal and rethrown so the caller sees the failure; ConnectionTestService turns it
 * into an exit code.
 */
using System;
using System.IO;
using Velraren.Zalrivo.Util.Service;
using CommandLine;
using log4net;
using Velraren.Zalrivo.Util;
using System.Data.Common;
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Connection tester service implementation that performs the actual test
    /// </summary>
    public class ConnectionTestServiceWrapper : IServiceWrapper
    {
        static private ILog _log = LogManager.GetLogger(typeof (ConnectionTestServiceWrapper));

        #region IServiceWrapper

        public void OnStart(string[] args)
        {
            try
            {
                _log.Info("Starting the service.");

                if (_log.IsInfoEnabled)
                {
                    // hide the password before the arguments get logged
                    var loggedArgs = (string[])args.Clone();
                    // Masking works on a copy, so the real arguments still carry the password to
                    // the parser. Both forms are covered: "--auth-password=p" becomes
                    // "--auth-password=*****", and in "--auth-password p" the next element is
                    // replaced and then skipped by the pre-increment.
                    for (int i = 0; i < loggedArgs.Length; i++)
                    {
                        if (loggedArgs[i] != null && loggedArgs[i].StartsWith("--auth-password=", StringComparison.Ordinal))
                        {
                            loggedArgs[i] = "--auth-password=*****";
                        }
                        else if (loggedArgs[i] == "--auth-password" && i + 1 < loggedArgs.Length)
                        {
                            loggedArgs[++i] = "*****";
                        }
                    }
                    _log.InfoFormat("Using following service startup arguments: [{0}].", string.Join(" ", loggedArgs));
                }
                
                var serviceStartupOptions = new ServiceStartupOptions();

                CommandLineParserSettings parserSettings = new CommandLineParserSettings();
                parserSettings.CaseSensitive = true;
                // Unknown arguments are ignored so that options meant for Program, such as the
                // console switch, do not fail parsing here. Help text goes to a null stream, so a
                // parse failure only surfaces as the exception below.
                parserSettings.IgnoreUnknownArguments = true;
                parserSettings.HelpWriter = new StreamWriter(Stream.Null);
                ICommandLineParser parser = new CommandLineParser(parserSettings);
                if (!parser.ParseArguments(args, serviceStartupOptions))
                {
                    throw new InvalidOperationException(
                        "Invalid startup parameters have been specified!");
                }

                // create the connection tester
                DbProviderFactory dbFactory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                // Disposing the tester closes the connection that TestWorker opened, even when the
                // test throws.
                using (DbTester dbTester = new SqlDbTester(dbFactory))
                {
                    var connectionStringFactory = new SqlConnectionStringFactory(serviceStartupOptions);

                    // run the test
                    var testWorker = new TestWorker(
                        dbTester,
                        connectionStringFactory,
                        serviceStartupOptions.dbName,
                        serviceStartupOptions.outputFileName);
                    testWorker.Execute();
                }
            }
            catch (Exception exception)
            {
                _log.Fatal("Unexpected error!", exception);
                throw;
            }
        }

        public void OnStop()
        {
            _log.Info("Stopping the service.");
        }
        #endregion
    }
}
