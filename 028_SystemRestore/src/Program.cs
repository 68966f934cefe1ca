/*
 * Console entry point. It sets product paths and logging, parses arguments into InputOptions, asks
 * for confirmation unless --force is set, and then runs SystemRestoreUtility with RestoreOptions
 * built from the input. Logging is set up from an embedded resource before parsing, so parse
 * failures can be logged. The level is switched once the verbose flag is known. A
 * SystemRestoreException ends the process with exit code -1, and its details are logged only in
 * verbose mode.
 */
using System;
using System.IO;
using System.Reflection;
using CommandLine;
using CommandLine.Text;
using log4net;
using log4net.Config;
using log4net.Core;
using Velraren.Net.Util;
using Velraren.Zalrivo.Util;

namespace SystemRestore
{
    public class Program
    {
        protected static ILog _log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Used both as the help screen heading and as the first info line after parsing.
        /// </summary>
        public static HeadingInfo HEADING_INFO = new HeadingInfo("Velraren! Business Protection - Sytem Restore Utility", "1.0");

        private static void Main(string[] args)
        {
            // The default licence path and the settings file's default database name the product's
            // folders, so the paths are initialized first.
            ProductPaths.Initialize(new ZalrivoPaths());
            InitLogging();
            var inputOptions = new InputOptions();
            // With CaseSensitive, -b and -B are different switches. HelpWriter sends the usage
            // text to standard output when parsing fails or help is asked for.
            var commandLineParserSettings = new CommandLineParserSettings
                {
                    CaseSensitive = true,
                    HelpWriter = Console.Out,
                };

            ICommandLineParser parser = new CommandLineParser(commandLineParserSettings);

            // A missing required -b makes parsing fail, so a backup path is always present past
            // this point.
            if (!parser.ParseArguments(args, inputOptions))
            {
                _log.Error("Missing some required input parameters");
                Environment.Exit(-1);
            }
            
            _log.Info(HEADING_INFO);
            // This can run only after parsing, since the level depends on --verbose. Earlier
            // messages use the level from the embedded configuration.
            UpdateLogging(inputOptions);
            _log.Info("System Restore Console started");
            _log.Info("Existing database, license file and other values will be overwritten!");
            
            bool askNext = true;
            string command;

            try
            {
                if (!inputOptions.force)
                {
                    // Any answer other than y or n, after trimming and ignoring case, asks the
                    // question again. Console.ReadLine returns null at end of input, which ends
                    // the loop without restoring.
                    while (askNext)
                    {
                        _log.Info("Do you want to proceed? (y/n)");
                        command = Console.ReadLine();
                        if (command == null)
                        {
                            break;
                        }
                        // Accepting runs the restore inside the loop. If it throws, the exception
                        // leaves the loop and reaches the catch below.
                        if (command.Trim().ToLower().Equals("y"))
                        {
                            Restore(inputOptions);
                            askNext = false;
                        }
                        if (command.Trim().ToLower().Equals("n"))
                        {
                            askNext = false;
                        }
                    }
                }
                else
                {
                    _log.Info("Security question skipped");
                    Restore(inputOptions);
                }
            }
            catch (SystemRestoreException e)
            {
                // Without verbose, only the short error line that SystemRestoreUtility logged
                // before throwing is shown.
                if(inputOptions.verbose)
                {
                    _log.Error(string.Empty, e);
                }
                Environment.Exit(-1);
            }
        }

        private static void Restore(InputOptions inputOptions)
        {
            var restoreOptions = ParseOptions(inputOptions);
            var systemRestore = new SystemRestoreUtility(restoreOptions, new DefaultComponentFactory());
            systemRestore.Restore();
        }

        private static void InitLogging()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded Logging.config under the SystemRestore
            // namespace.
            Stream stream = assembly.GetManifestResourceStream("SystemRestore.Logging.config");
            XmlConfigurator.Configure(stream); 
        }

        private static void UpdateLogging(InputOptions inputOptions)
        {
            var level = inputOptions.verbose ? Level.Debug : Level.Info;
            // Only loggers that exist at this moment get the new level. The cast assumes log4net's
            // default hierarchy repository.
            foreach (var logger in LogManager.GetCurrentLoggers())
            {
                ((log4net.Repository.Hierarchy.Logger)logger.Logger).Level = level;
            }
        }
        
        private static RestoreOptions ParseOptions(InputOptions inputOptions)
        {
            // The constructor already fills in defaults, so each option below overrides one only
            // when the user gave a non-empty value.
            var restoreOptions = new RestoreOptions();

            if (!string.IsNullOrEmpty(inputOptions.connectionString))
            {
                restoreOptions.ConnectionString = inputOptions.connectionString;
            }

            if (!string.IsNullOrEmpty(inputOptions.backupFile))
            {
                restoreOptions.BackupFilePath = inputOptions.backupFile;
            }

            if (!string.IsNullOrEmpty(inputOptions.licenseFileDir))
            {
                restoreOptions.LicenseFilePath = inputOptions.licenseFileDir;
            }

            // Starting from NONE overrides the constructor's ALL, so only listed items are
            // restored. For example, -i license gives LICENSE (1), and the default list gives 1 |
            // 2 = 3, which is ALL. An empty or unknown list leaves NONE: the archive is still
            // extracted but nothing is restored.
            restoreOptions.RestoreSelection = RestoreItem.NONE;
            var itemsToRestore = inputOptions.itemsToRestore;
            if (itemsToRestore.Contains("license"))
            {
                restoreOptions.RestoreSelection |= RestoreItem.LICENSE;
            }

            if (itemsToRestore.Contains("database"))
            {
                restoreOptions.RestoreSelection |= RestoreItem.DATABASE;
            }

            return restoreOptions;
        }
    }
}
