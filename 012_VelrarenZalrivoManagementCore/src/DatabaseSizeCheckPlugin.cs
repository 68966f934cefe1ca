using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
using System.Reflection;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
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
        /// Reads the job's properties but never measures the database; it only logs a warning and
        /// one debug line per recipient.
        /// </summary>
        public override void Execute(Job job, IPluginContext context)
        {
            DatabaseSizeDataAdapter configuration = new DatabaseSizeDataAdapter(job.NativeProperties);

            _log.Warn("DB size check plugin execution...It's not implemted!");

            // Recipients comes from the adapter; with the empty default this loop may log nothing.
            foreach (string recipient in configuration.Recipients)
            {
                _log.Debug("Bang! Sent email to " + recipient + "! ... Just kidding, email sending isn't implemented.");
            }
            
        }

        /// <summary>
        /// Completion callback for an asynchronous send; it expects the MailMessage as UserState
        /// and disposes it whatever the outcome.
        /// </summary>
        private static void SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            MailMessage mail = (MailMessage)e.UserState;
            // Cancellation and error are checked separately, so one send can log both.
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
        /// Each call makes fresh property ids, so two calls never return matching ids.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            List<NativeProperty> result = new List<NativeProperty>();
            // Warning threshold as a percent string, such as "80" meaning 80% of MaximumDbSize
            // (3200.0 of 4000.0).
            result.Add(new NativeProperty
            { 
                PropertyId = System.Guid.NewGuid(), 
                PropertyPath = @"avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent", 
                PropertyValue = "80" 
            });

            // Empty by default, so no recipient is set until configured.
            result.Add(new NativeProperty
            {
                PropertyId = System.Guid.NewGuid(),
                PropertyPath = @"avastcfg://zalrivo/DbMaintainance/DbSize/Recipients",
                PropertyValue = string.Empty
            });

            // "1" turns the console warning on.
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
