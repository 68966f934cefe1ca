/*
 * Runs a scheduled maintenance task that renders the report named in the job's properties, may
 * publish it to the reports repository, and emails the results. The job properties, the report and
 * email configuration, and the language are read before any report is generated. Each report is
 * looked up, localized and rendered, and its name goes into either the success list or the failure
 * list. The saved files are then opened as attachments and mailed with a summary body, and the
 * attachments are disposed afterwards. GetDefaultProperties supplies the initial property set that
 * this task reads through ReportsDataAdapter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Path = System.IO.Path;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core.Mail;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Management.Iface;
using log4net;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Reports plugin.
    /// </summary>
    [TaskDescription("@L0643",
        "@L0644",
        "@L1100",
        "ee9d94ad-0576-4c0a-952a-166facae0094",
        "@L0987",
        typeof(ReportsPlugin),
        FrontEndAssembly,
        FrontEndType,
        true,
        false,
        "",
        false,
        false,
        IconPath = "icon_report")]
    public class ReportsPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These two constants name the console front-end configuration type and its assembly, and
        /// they are used in the TaskDescription attribute above.
        /// </summary>
        private const string FrontEndType = "ReportsPluginConfig";
        private const string FrontEndAssembly = "Velraren.Net.Console.MaintainancePlugin";

        /// <summary>
        /// Executes task.
        /// </summary>
        /// <param name="job">Job.</param>
        /// <param name="context">Plugin context.</param>
        public override void Execute(Job job, IPluginContext context)
        {
            // Both arguments are checked before any progress is reported or configuration is
            // loaded.
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // ReportName, ReportFormat, Language, Emails and PublishOnWeb are all read from this
            // adapter over the job's native properties.
            ReportsDataAdapter data = new ReportsDataAdapter(job.NativeProperties);

            IReportsRepository reporstRepo = context.DatabaseContext.ReportsRepository;
            IConfigurationDatabase confDatabase = context.DatabaseContext.ConfigurationDatabase;
            // The configuration is loaded once per run. ReportsDirectory from it is later combined
            // with each file's relative path to find the attachments.
            ReportsConfiguration reportsConfiguration = confDatabase.LoadConfiguration<ReportsConfiguration>();
            EmailsConfiguration emailsConfiguration = confDatabase.LoadConfiguration<EmailsConfiguration>();

            _log.Warn("Reports plugin execution...");
            OnProgress(job.JobId, 10);

            MultiTemplateFormatter _rm = new MultiTemplateFormatter(typeof(Velraren.Net.Console.Strings.Strings));
            //culture of report generated is the same as culture strored as 'recepients's culture'
            CultureInfo culture = CultureInfo.CreateSpecificCulture(data.Language);
            _log.DebugFormat("Report will be generated in culture {0}", culture);

            // The ReportFile list feeds the attachments, and the two name lists feed only the
            // email body.
            IList<ReportFile> successfullyGeneratedReports = new List<ReportFile>();
            IList<string> sucessfullyGeneratedReportsNames = new List<string>();
            IList<string> unsuccessfullyGeneratedReportsNames = new List<string>();
            // With one report, progressFactor is 80, so progress goes 10, then 90, then 100 at the
            // end.
            int progress = 10;
            // The job names one report, the one chosen in the console's report combobox.
            string[] reportNames = { data.ReportName };
            // Splits 80 points of progress, from 10 to 90, across the reports using integer
            // division.
            int progressFactor = 80 / reportNames.Length;
            foreach (string reportName in reportNames)
            {
                // An unknown name is recorded as failed under its raw name, because there is no
                // display name to localize.
                Report report = reporstRepo.GetReportByName(reportName);
                if (report == null)
                {
                    _log.WarnFormat("Report {0} not found.", reportName);
                    // An unknown name is reported as failed and the remaining reports still run.
                    unsuccessfullyGeneratedReportsNames.Add(reportName);
                    progress += progressFactor;
                    OnProgress(job.JobId, progress);
                    continue;
                }

                // Format takes and returns an array, so the single display name is localized in
                // the job's culture and read back at index 0.
                string localizedReportName = _rm.Format(new[] { report.DisplayName }, culture)[0];
                // The templates read the database through a plain provider connection string.
                IReportGenerator reportGenerator = new StiReportGenerator(context.DatabaseContext.RawConnectionString);
                // A null result counts as a failed generation, and the localized name goes to the
                // failure list.
                ReportFile savedReport = reportGenerator.GenerateReport(report, data.ReportFormat, reportsConfiguration, culture);
                if (savedReport != null)
                {
                    sucessfullyGeneratedReportsNames.Add(localizedReportName);
                    successfullyGeneratedReports.Add(savedReport);
                    // Because of the short-circuit, AddReportFile is called only when PublishOnWeb
                    // is set. The file is attached to the email whether or not publishing
                    // succeeds.
                    if (data.PublishOnWeb && reporstRepo.AddReportFile(savedReport))
                    {
                        _log.Debug("Report file saved to the reports repository - file: " + savedReport.FilePath);
                    }
                }
                else
                {
                    unsuccessfullyGeneratedReportsNames.Add(localizedReportName);
                }

                progress += progressFactor;
                OnProgress(job.JobId, progress);
            }

            // ToList creates each Attachment exactly once, so the objects that are sent are the
            // same ones disposed in the finally block. A lazy query would build new, undisposed
            // ones on every enumeration.
            IEnumerable<Attachment> attachments =
                successfullyGeneratedReports.Select(x => Path.Combine(reportsConfiguration.ReportsDirectory, x.FilePath))
                                            .Select(x => new Attachment(x)).ToList();

            //send report by email
            // The expression holds one empty entry when no address is given.
            var emails = data.Emails.Where(recipient => recipient.Trim().Length > 0).ToList();
            // Mail is skipped entirely when no non-blank address remains.
            if (emails.Count > 0)
            {
                CultureInfo ci = CultureInfo.GetCultureInfo(data.Language);
                string activity = Strings.ResourceManager.GetString("L0821", ci);
                var body = new StringBuilder();
                body.Append(Environment.NewLine);
                // The body starts with a blank line, then lists the successful names one per line.
                // If nothing succeeded, it holds a fixed message instead, and the subject is
                // prefixed with an upper-cased tag in brackets, for example "X" becomes "[TAG] X".
                if (sucessfullyGeneratedReportsNames.Count > 0)
                {
                    body.AppendLine(string.Join(Environment.NewLine, sucessfullyGeneratedReportsNames));
                }
                else
                {
                    body.AppendLine(Strings.ResourceManager.GetString("L1423", ci));
                    activity = string.Format("[{0}] {1}", Strings.ResourceManager.GetString("L1425", ci).ToUpper(ci), activity);
                }
                body.Append(Environment.NewLine);
                // The failed-reports section appears only when at least one report failed.
                if (unsuccessfullyGeneratedReportsNames.Count > 0)
                {
                    body.AppendLine(Strings.ResourceManager.GetString("L1422", ci));
                    body.AppendLine(string.Join(Environment.NewLine, unsuccessfullyGeneratedReportsNames));
                }

                // The MailAddress constructor throws on a malformed address. This happens outside
                // the try block, so such an error propagates as it is, not as a TaskException.
                IList<MailAddress> emailRecipients =
                    emails.Select(recipient => new MailAddress(recipient)).ToList();

                try
                {
                    Mailer.Send(emailsConfiguration, emailRecipients, attachments, activity,
                            Strings.ResourceManager.GetString("L0822", ci), body.ToString());
                }
                catch (Exception ex)
                {
                    // Any send failure is rethrown as a TaskException that carries only the
                    // original message.
                    throw new TaskException(ex.Message);
                }
                finally
                {
                    // Disposing releases the attachment file handles whether or not sending
                    // succeeded.
                    foreach (Attachment item in attachments)
                        item.Dispose();
                }
            }

            // Progress reaches 100 only when nothing above has thrown.
            OnProgress(job.JobId, 100);
        }

        /// <summary>
        /// Gets default plugin properties.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // The defaults are empty report name and email expression, PDF format, publishing
            // enabled, sequence zero, and the calling thread's UI language as an IETF tag.
            return new List<NativeProperty>
            {
                new NativeProperty()
                {
                    // Each call generates fresh property ids, so two calls never return matching
                    // PropertyId values.
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/EmailsExpression",
                    PropertyValue = string.Empty
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/FileNameType",
                    PropertyValue = ((int) FileNameType.FileName).ToString()
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/PublishOnWeb",
                    PropertyValue = "1"
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/ReportFormat",
                    PropertyValue = ((int) ReportFormat.Pdf).ToString()
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/ReportName",
                    PropertyValue = string.Empty
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/Sequence",
                    PropertyValue = "0"
                },
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = "avastcfg://zalrivo/maintainance/reports/LanguageCode",
                    PropertyValue = Thread.CurrentThread.CurrentUICulture.IetfLanguageTag
                }
            };
        }
    }
}
