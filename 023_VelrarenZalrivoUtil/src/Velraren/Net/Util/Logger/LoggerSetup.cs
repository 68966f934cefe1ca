using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Velraren.Net.Util.Logger
{
    /// <summary>
    /// Switches the process's log4net setup: the server's embedded setups (release or debug) write
    /// into the product's log folder, the installer traces into a file of its own.
    /// </summary>
    public static class LoggerSetup
    {
        /// <summary>
        /// The product's log folder, with a trailing separator.
        /// </summary>
        public static string LogFolder
        {
            get { return ProductPaths.Instance.LogsFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Loads the embedded log4net setup of the given manifest name.
        /// </summary>
        public static void ChangeSetup(string resourceName)
        {
            GlobalContext.Properties["LogFolder"] = LogFolder;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                LogManager.ResetConfiguration();
                XmlConfigurator.Configure(stream);
            }
        }

        /// <summary>
        /// Sends everything, from debug level up, to the given file.
        /// </summary>
        public static void TraceFileSetup(string logFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(logFile));
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            var appender = new FileAppender { File = logFile, Layout = layout, AppendToFile = true };
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
        }
    }
}
