/*
 * Console tool that sends one test email through SMTP settings given on the command line and
 * writes the outcome to a file as key=value properties. Main sets product paths, configures
 * logging, then installs the mailer's system configuration, all before parsing arguments. Parsed
 * options go to TestWorker, which copies them into an EmailsConfiguration. Its Execute sends the
 * message, records SendSuccess as "1" or "0" with any exception message, and writes both keys to
 * the output file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Util;
using Velraren.Net.Console.Strings;
using Velraren.Net.Util;
using Velraren.Zalrivo.Service.Core.Mail;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Dictionary;
using CommandLine;
using CommandLine.Text;

namespace Velraren.Zalrivo.EmailTest
{
    class EmailTestProgram
    {
        /// <summary>
        /// Null until InitLogging assigns it, so Main must call InitLogging before its first log
        /// call.
        /// </summary>
        private static ILog _log;

        static void Main(string[] args)
        {
            ProductPaths.Initialize(new ZalrivoPaths());
            InitLogging();
            // Sets Mailer.SystemConfiguration, which has to be in place before TestWorker calls
            // Mailer.Send.
            InitializeEmail();

            _log.Info("Performing email server connection & send tests.");

            EmailTestProgramOptions options = new EmailTestProgramOptions();
            CommandLineParserSettings settings;
            ICommandLineParser parser;
            settings = new CommandLineParserSettings { CaseSensitive =  true, HelpWriter = Console.Out };
            parser = new CommandLineParser(settings);

            // On a parse failure, for example when a required option such as host is missing, the
            // parser writes to Console.Out and the process ends with exit code -1 without sending
            // anything.
            if (!parser.ParseArguments(args, options))
            {
                Environment.Exit(-1);
            }

            new TestWorker(options).Execute();
        }

        private static void InitLogging()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // find the name of the log file and save it to the log context
            string logDir = Path.GetTempPath();
            // For example, an assembly at C:\app\Tool.exe gives Tool.log inside the temp
            // directory.
            string logName = Path.GetFileNameWithoutExtension(assembly.Location) + ".log";
            // Set before XmlConfigurator.Configure runs, so a configuration that reads the logName
            // property sees this path.
            GlobalContext.Properties["logName"] = Path.Combine(logDir, logName);
            // Load the logging configuration from the assembly resources
            Stream logConfig = assembly.GetManifestResourceStream("Velraren.Zalrivo.EmailTest.Logging.config");
            XmlConfigurator.Configure(logConfig);
            _log = LogManager.GetLogger(typeof(EmailTestProgram));
        }

        private static void InitializeEmail()
        {
            MailerConfiguration config = new MailerConfiguration
            {
                TemplateResourceType = typeof(Strings),
                // Make sure the mailer can be used with a deployed ZALRIVO/EMS MR installation.
                MailFactory = new CombinedMailFactory()
            };
            Mailer.SystemConfiguration = config;
        }
    }

    class EmailTestProgramOptions
    {
        [Option("h", "host", HelpText = "Email server host name.", Required = true)]
        public string Host;
        [Option("p", "port", HelpText = "Email server port number.", Required = true)]
        public int Port;
        [Option("s", "SSL", HelpText = "Enable SSL when communicating with the email server", Required = false)]
        public bool SSL;
        [Option("l", "login", HelpText = "Email server login")]
        public string Login;
        [Option("d", "password", HelpText = "Email server password for the specified user")]
        public string Password;
        [Option("a", "address", HelpText = "From address", Required = true)]
        public string FromAddress;
        /// <summary>
        /// When -n is not given, the sender name stays at the Strings.L1000 value.
        /// </summary>
        [Option("n", "name", HelpText = "From name")]
        public string FromName = Strings.L1000;
        /// <summary>
        /// Not required, so it can stay null and is passed to Mailer.Send as is.
        /// </summary>
        [Option("r", "recipient", HelpText = "Address of the recipient of test email")]
        public string Recipient;
        /// <summary>
        /// Defaults to 0 when omitted; the value goes unchanged into EncodingCodePage.
        /// </summary>
        [Option("o", "codepage", HelpText = "Specify codepage number if you email server is running with a different codepage.")]
        public int CodePage;
        /// <summary>
        /// Defaults to 0 when omitted and is copied unchanged into the mail configuration.
        /// </summary>
        [Option("t", "timeout", HelpText = "Email server timeout", Required = false)]
        public int Timeout;
        [Option("f", "filename", HelpText = "Output file name", Required = true)]
        public string File;

        [HelpOption(HelpText = "Display this help screen.")]
        public string GetUsage()
        {
            var help = new HelpText("velraren! Administration Console - Email configuration tester.");
            help.AddPreOptionsLine("Use the options bellow to specify tested configuration.");
            help.AddOptions(this);

            return help;
        }
    }

    class TestWorker
    {
        #region Fields

        /// <summary>
        /// The logger is named after TestWorker, found through reflection on the constructor's
        /// declaring type.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly EmailsConfiguration _emailConfiguration;
        private readonly string _recipient;
        private readonly string _outputFileName;

        #endregion Fields

        #region Construction

        public TestWorker(EmailTestProgramOptions options)
        {
            _log.Info("Building email configuration."); 
            
            // Maps every option one to one onto the mail settings; no value is checked or changed
            // here.
            EmailsConfiguration config = new EmailsConfiguration
            {
                SmtpHost = options.Host,
                SmtpPort = options.Port,
                EnableSsl = options.SSL,
                CredentialsLogin = options.Login,
                CredentialsPassword = options.Password,
                FromEmailAddress = options.FromAddress,
                FromName = options.FromName,
                EncodingCodePage = options.CodePage,
                Timeout = options.Timeout 
            };
            
            _emailConfiguration = config;
            _recipient = options.Recipient;
            _outputFileName = options.File;

        }

        #endregion Construction

        #region Methods


        public void Execute()
        {
            // The same options are reused by StringDictionaryStream, so the written file also uses
            // '=' between keys and values.
            var formattingOptions = new PropertiesOptions { KVSeparators = new[] {'='} };
            var resultProps = new Properties(formattingOptions);

            // we must have all properties in the
            foreach (var key in ResultKeys.All)
            {
                // Seeding each key with an empty string means the file always lists both keys, so
                // after a successful send FailureMessage is present but empty.
                resultProps[key] = string.Empty;
            }

            try
            {
                // Try to send using the confiuration values that we found.
                
                _log.Info("Sending testing email.");
                Mailer.Send(
                    _emailConfiguration,
                    _recipient,
                    Strings.L1419,
                    Strings.L1420);
                resultProps[ResultKeys.SendSuccess] = "1";
                _log.Info("Send succeeded.");
            }
            catch (Exception ex)
            {
                resultProps[ResultKeys.SendSuccess] = "0";
                resultProps[ResultKeys.FailureMessage] = ex.Message;
                _log.Error("Send of test message failed.", ex);
            }
            
            // Placed after the try/catch, so an error while writing the file is not caught;
            // FileMode.Create replaces any existing file at that path.
            using (var stream = new FileStream(_outputFileName, FileMode.Create, FileAccess.Write))
            {
                // Encoding.Unicode writes UTF-16 little-endian, which readers of the result file
                // have to expect.
                using (var streamWriter = new StreamWriter(stream, System.Text.Encoding.Unicode))
                {

                    var dctStream = new StringDictionaryStream(resultProps, formattingOptions);
                    dctStream.Write(streamWriter);

                    streamWriter.Flush();
                }
            }
            _log.InfoFormat("Test results:\n{0}", resultProps);
        }

        #endregion Methods

        #region ResultKeys

        /// <summary>
        /// Holds the two property names written to the result file, so Execute and the seeding loop
        /// use the same strings.
        /// </summary>
        static class ResultKeys
        {
            public const string SendSuccess = "SendSuccess";
            public const string FailureMessage = "FailureMessage";

            public static IEnumerable<string> All
            {
                // Builds a new array on each read, so callers cannot change the key set.
                get { return new[] {SendSuccess, FailureMessage}; }
            }
        }

        #endregion ResultKeys
    }
}
