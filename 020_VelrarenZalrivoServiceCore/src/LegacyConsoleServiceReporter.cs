/*
 * Both monitors take their settings XML from ConsoleSettingsMigration. ConsoleSettingsExporter
 * writes the XML to export.xml in the product's program-data folder. LegacyConsoleServiceReporter
 * acts only when the customer is known, POSTing the same XML to a legacy console import endpoint.
 * It picks the test or production address from the server configuration and makes up to three
 * attempts, with growing pauses between them.
 */
using log4net;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Velraren.Zalrivo.Service.Core
{
    public class ConsoleSettingsExporter : IMonitor
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(LegacyConsoleServiceReporter));

        private readonly ConsoleSettingsMigration _consoleSettingsMigration;

        public ConsoleSettingsExporter(ConsoleSettingsMigration consoleSettingsMigration)
        {
            _consoleSettingsMigration = consoleSettingsMigration;
        }

        public void Execute()
        {
            _log.Debug("Exporting console settings.");
            string exportPath = Path.Combine(Velraren.Net.Util.ProductPaths.Instance.ProgramData, "export.xml");
            string xml = _consoleSettingsMigration.ExportXml();
            // File.WriteAllText replaces any earlier export at the same path and writes the text
            // as UTF-8.
            File.WriteAllText(exportPath, xml, Encoding.UTF8);            
            _log.Debug("Console settings export successfuly to " + exportPath);
        }
    }

    //Notify legacy console service about new settings
    public class LegacyConsoleServiceReporter : IMonitor
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(LegacyConsoleServiceReporter));

        private readonly ZalrivoServerConfiguration _configuration;
        private readonly ConsoleSettingsMigration _consoleSettingsMigration;

        public LegacyConsoleServiceReporter(ConsoleSettingsMigration consoleSettingsMigration, ZalrivoServerConfiguration configuration)
        {
            _consoleSettingsMigration = consoleSettingsMigration;
            _configuration = configuration;
        }

        public void Execute()
        {
            // An unknown customer returns before any export or network call is made.
            if (!_consoleSettingsMigration.IsCustomerKnown())
            {
                _log.Debug("Customer unknown. No action will be performed.");
                return;
            }

            // A successful attempt reaches the break, while a failed one logs and continues. Waits
            // are 10 seconds after the first failure and 20 seconds after the second, with none
            // after the third, blocking this thread for at most 30 seconds. Exceptions are
            // swallowed, so Execute does not throw because of the request.
            const int MaxAttempts = 3;
            for (int i = 1; i <= MaxAttempts; i++)
            {
                try
                {
                    ReportToMigrationService();
                }
                catch (Exception e)
                {
                    _log.Debug("Call to Legacy console service failed", e);
                    if (i < MaxAttempts)
                    {
                        int secondsToWait = 10 * i;
                        _log.DebugFormat("Attempt no. {0} failed, retrying in {1} seconds", i, secondsToWait);
                        Thread.Sleep(TimeSpan.FromSeconds(secondsToWait));
                    }
                    else
                    {
                        _log.DebugFormat("Attempt no. {0} failed, terminating", i);
                    }
                    continue;
                }
                break;

            }
        }

        private void ReportToMigrationService()
        {
            _log.Debug("Requesting legacy console service");
            // The LegacyConsoleServiceTest flag chooses the test endpoint over the production one.
            var request = WebRequest.Create(_configuration.LegacyConsoleServiceTest ? "https://business-legacy-test.example/import/zalrivo" : "https://business-legacy.example/import/zalrivo");
            request.Method = "POST";
            request.ContentType = "text/xml";

            using (Stream stream = request.GetRequestStream())
            {
                // The XML is exported again on every attempt, after the request stream is already
                // open.
                string exportedSettings = _consoleSettingsMigration.ExportXml();
                byte[] requestBytes = Encoding.UTF8.GetBytes(exportedSettings);
                _log.Debug("POSTing to legacy console service, bytes: " + requestBytes.Length);

                stream.Write(requestBytes, 0, requestBytes.Length);

                // Closing the stream completes the request body, which must happen before
                // GetResponse sends the request.
                stream.Close();

                // For an HTTP request, GetResponse throws a WebException on error status codes,
                // and the retry loop in Execute catches it.
                using (WebResponse response = request.GetResponse())
                {
                    _log.Debug("Request to legacy console service ended with HTTP " + ((HttpWebResponse)response).StatusCode);
                    response.Close();
                }

            }
        }
    }
}
