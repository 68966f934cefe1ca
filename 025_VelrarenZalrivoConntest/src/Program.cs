/*
 * Entry point that sets up product paths and logging, checks for the console switch, and then runs
 * the connection test either directly in the console or under the service control manager. The
 * same argument array goes to the switch parser here and, unchanged, to
 * ConnectionTestServiceWrapper.OnStart, which parses the test options itself.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Data.Common;
using System.Data.SqlClient;
using log4net;
using CommandLine;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Service;
using Velraren.Net.Util;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Main program class
    /// </summary>
    public static class Program
    {
        private static ILog _log;

        /// <summary>
        /// Entry point of the process
        /// </summary>
        static void Main(string[] args)
        {
            ProductPaths.Initialize(new ZalrivoPaths());

            InitLogging();
            _log.Info("Performing DB connection tests.");
            
            // load all of our options
            var programOptions = new ProgramOptions();

            CommandLineParserSettings parserSettings = new CommandLineParserSettings();
            parserSettings.CaseSensitive = true;
            parserSettings.HelpWriter = Console.Out;
            // Ignoring unknown arguments lets the test options pass through this parser; a failure
            // prints help to the console and exits with -1.
            parserSettings.IgnoreUnknownArguments = true;
            ICommandLineParser parser = new CommandLineParser(parserSettings);
            if (!parser.ParseArguments(args, programOptions))
            {
                Environment.Exit(-1);
            }

            IServiceWrapper serviceWrapper = new ConnectionTestServiceWrapper();

            // run the application
            if (programOptions.console)
            {
                // Console mode runs the whole test synchronously, then waits for console input
                // before calling OnStop; an exception from OnStart is not caught here.
                serviceWrapper.OnStart(args);

                Console.WriteLine("Press any key to exit");
                Console.Read();

                serviceWrapper.OnStop();
            }
            else
            {
                ServiceBase[] servicesToRun;
                
                servicesToRun = new ServiceBase[] { 
                                                    new ConnectionTestService(serviceWrapper) };
                
                ServiceBase.Run(servicesToRun);
            }
        }

        private static void InitLogging()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The log path is set before the embedded configuration is loaded, so the
            // configuration can use it. For example, an assembly file Tool.exe logs to Tool.log in
            // the temp folder.
            log4net.GlobalContext.Properties["logName"] = Path.Combine(
                Path.GetTempPath(),
                Path.GetFileNameWithoutExtension(assembly.Location) + ".log");
            var loggingConfigResource = assembly.GetManifestResourceStream(
               "Velraren.Zalrivo.Conntest.Logging.config");
            log4net.Config.XmlConfigurator.Configure(loggingConfigResource);

            _log = LogManager.GetLogger(typeof(Program));
        }
    }
}
