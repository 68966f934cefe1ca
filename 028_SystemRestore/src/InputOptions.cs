/*
 * Holds the command line for the CommandLine parser in Program. Each public field is bound to a
 * short and/or long switch by its attribute, and GetUsage builds the help screen from the same
 * attributes.
 */
using System.Collections.Generic;
using CommandLine;
using CommandLine.Text;

namespace SystemRestore
{
    public class InputOptions
    {
        [Option("b", "backup-file", HelpText = "Full path to the backup file to be used for restoration.", Required = true)]
        public string backupFile;

        [Option("c", "connection-string", HelpText = "Connection string.", Required = false)]
        public string connectionString;

        /// <summary>
        /// Values are split on ';' and later matched by Program.ParseOptions against the exact
        /// words license and database; other words are ignored. Without -i both items stay
        /// selected.
        /// </summary>
        [OptionList("i", "items",
                  HelpText = "Items to be restored (eg. -i 'license, database').", Separator = ';')]
        public IList<string> itemsToRestore = new List<string>() { "license", "database" };

        [Option("v", "verbose", HelpText = "Enable verbose output.", Required = false)]
        public bool verbose;

        /// <summary>
        /// The value becomes RestoreOptions.LicenseFilePath, which File.Copy uses as its
        /// destination file.
        /// </summary>
        [Option(null, "license-file-dir", HelpText = "Path to the license file.", Required = false)]
        public string licenseFileDir;

        [Option(null, "force", HelpText = "Skip security question (the whole process will proceed without user interaction).", Required = false)]
        public bool force;        

        /// <summary>
        /// The HelpOption attribute has the parser call this to build the text written to
        /// Console.Out when help is shown.
        /// </summary>
        [HelpOption(HelpText = "Display this help screen.")]
        public string GetUsage()
        {
            var help = new HelpText(Program.HEADING_INFO);
            help.AddPreOptionsLine("Use this utility to restore previous system backups");
            help.AddPreOptionsLine("(database, license file, ...)");
            help.AddPreOptionsLine("Supported options:");
            help.AddOptions(this);
            return help;
        }
    }
}
