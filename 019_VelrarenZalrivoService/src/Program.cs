/*
 * Sets up product paths and log4net, parses the command line, then either runs the password
 * command and exits, or runs ZalrivoService. It runs the service in the foreground until Enter is
 * pressed, or hands it to ServiceBase.Run. Paths and logging are set up before parsing, so the
 * parser and the password utility already run with logging configured.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using CommandLine;
using log4net;
using Velraren.Net.Util;
using Velraren.Net.Util.Logger;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Runs a command (-c) or the server: under the service control manager as a service, in a
    /// terminal in the foreground until Enter is pressed.
    /// </summary>
    public static class Program
    {
        private static ILog _log;

        static void Main(string[] args)
        {
            ProductPaths.Initialize(new ZalrivoPaths());
            InitLogging();

            var options = new InputOptions();
            ICommandLineParser parser = new CommandLineParser(new CommandLineParserSettings { CaseSensitive = true, HelpWriter = Console.Out });
            // When parsing fails, the process ends with exit code -1 before any server work
            // starts.
            if (!parser.ParseArguments(args, options))
            {
                Environment.Exit(-1);
            }

            if (options.command == CommandType.Password)
            {
                try
                {
                    new PasswordResetUtility().SetNewPassword(options.newPassword);
                }
                catch (ApplicationException)
                {
                    // The utility has logged why.
                    Environment.Exit(-1);
                }
                // Returning here keeps the password command from also starting the server.
                return;
            }

            var service = new ZalrivoService();
            // The service control manager path is taken only by a non-interactive process whose
            // console input is redirected; every other start runs the server in the foreground.
            if (Environment.UserInteractive || !Console.IsInputRedirected)
            {
                // SafeScmNotify takes the place of ScmNotify here, since ScmNotify asks
                // ServiceBase for more time and no service control manager is involved.
                service.StartServer(ZalrivoService.ReadSettings(), new SafeScmNotify());
                Console.WriteLine("Press Enter to stop the server.");
                Console.ReadLine();
                // The same instance is stopped, so StopServer closes the parts that StartServer
                // created.
                service.StopServer(new SafeScmNotify());
            }
            else
            {
                ServiceBase.Run(service);
            }
        }

        private static void InitLogging()
        {
            // The file appender writes service.log into the product's log folder.
            GlobalContext.Properties["LogFolder"] = LoggerSetup.LogFolder;
            // The configuration comes from a resource embedded in this assembly, and LogFolder is
            // set before Configure reads it.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Velraren.Zalrivo.Service.Logging.config"))
            {
                log4net.Config.XmlConfigurator.Configure(stream);
            }

            _log = LogManager.GetLogger(typeof(Program));
        }
    }
}
