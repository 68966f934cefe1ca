/*
 * Runs as a maintenance task that measures database size against a fixed maximum and, once the
 * configured warning percent is reached, raises a console warning and e-mails the configured
 * addresses. Execute reads the job's native properties through DatabaseSizeDataAdapter, and
 * GetDefaultProperties supplies starting values for the warning percent, recipients and console
 * flag that Execute relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Net.Mail;
using System.Reflection;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core.Mail;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Management.Core
{
    [TaskDescription("Database Size Check", "Performs a check for database size.",
        "Database maintenance", "d9040c40-d095-4c28-b586-185724391dff", "Example Vendor Ltd.", typeof (DatabaseSizeCheckPlugin),
        "Velraren.Net.Console.MaintainancePlugin", "DatabaseSizePluginConfig", true, false, "", false)]
    public class DatabaseSizeCheckPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constant true, so ServerSide reports this task as server-side for every instance.
        /// </summary>
        private const bool _serverSide = true;

        public bool ServerSide
        {
            get { return _serverSide; }
        }

        private const double MaximumDbSize = 4000.0;

        private const string Subject = "Database size";
        private const string Body = "Database size exceeded {0}% of maximum size";
        private const string Source = "DatabaseSizeTask";

        /// <summary>
        /// Measures the database against MaximumDbSize (in MiB); from the warning percent on, it
        /// posts a console warning when asked to and e-mails the recipients through the mail
        /// dispatcher.
        /// </summary>
        public override void Execute(Job job, IPluginContext context)
        {
            DatabaseSizeDataAdapter configuration = new DatabaseSizeDataAdapter(job.NativeProperties);

            // Treats GetDBSize as bytes and divides by 1024*1024 to get MiB before scaling; for
            // example 3,355,443,200 bytes is 3200 MiB, giving 3200 / 4000 * 100 = 80%.
            double percent = context.DatabaseContext.GetDBSize() / (1024.0 * 1024.0) / MaximumDbSize * 100;
            _log.DebugFormat("Database size is {0:F2}% of maximum size.", percent);
            // The comparison is strictly less-than, so a percent equal to the threshold still
            // warns: 80% against the default WarningPercent of 80 goes on to notify.
            if (percent < configuration.WarningPercent)
            {
                return;
            }

            if (configuration.WarnInConsole)
            {
                // The configured WarningPercent, not the measured percent, is passed as the
                // argument after Body, so the message reports the threshold that was crossed.
                context.SystemMessageManager.SendMessage(false, Source, Subject, Body, SystemMessageLevel.Warning, DateTime.UtcNow, configuration.WarningPercent);
            }

            // Recipients holds one empty entry when no address is given.
            var recipients = configuration.Recipients.Where(r => r.Trim().Length > 0).Select(r => new MailAddress(r.Trim())).ToList();
            // Blank and whitespace-only entries are dropped before MailAddress parses the rest; a
            // malformed address throws from ToList, after any console message has already been
            // posted. Email settings are loaded only when at least one address remains.
            if (recipients.Count > 0)
            {
                var emailsConfiguration = context.DatabaseContext.ConfigurationDatabase.LoadConfiguration<EmailsConfiguration>();
                Mailer.Send(emailsConfiguration, recipients, null, Subject, Body, configuration.WarningPercent);
            }
        }

        private static void SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            MailMessage mail = (MailMessage)e.UserState;
            if (e.Cancelled)
            {
                _log.Error(string.Format("Sending database size notification via email was canceled. (Subject: {0})", mail.Subject));
            }

            if (e.Error != null)
            {
                _log.Error(string.Format("Error occured while sending database size notification via email. (Subject: {0})", mail.Subject), e.Error);
            }

            mail.Dispose();
        }
        
        /// <summary>
        /// Builds a new list on each call with fresh GUID property ids, so separate calls get
        /// different ids; the defaults are an 80 percent threshold, no recipients, and console
        /// warnings switched on with the value "1".
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            List<NativeProperty> result = new List<NativeProperty>();
            result.Add(new NativeProperty
            { 
                PropertyId = System.Guid.NewGuid(), 
                PropertyPath = @"avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent", 
                PropertyValue = "80" 
            });

            result.Add(new NativeProperty
            {
                PropertyId = System.Guid.NewGuid(),
                PropertyPath = @"avastcfg://zalrivo/DbMaintainance/DbSize/Recipients",
                PropertyValue = string.Empty
            });

            result.Add(new NativeProperty
            {
                PropertyId = System.Guid.NewGuid(),
                PropertyPath = @"avastcfg://zalrivo/DbMaintainance/DbSize/WarnInConsole",
                PropertyValue = "1"
            });

            return result;
        }
    }
}
