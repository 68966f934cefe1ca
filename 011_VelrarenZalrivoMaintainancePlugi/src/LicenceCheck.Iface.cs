/*
 * Checks the license on each run and sends system messages based on the subscription status of
 * each licensed feature. The warning window comes from LicenceCheckDataAdapter as a number of
 * days, 30 by default. Execute also reads the license info from the plugin context and the date of
 * the last license update from the configuration database. It then switches on each feature's
 * status; some statuses always send a message, and others send one only when the feature's update
 * date falls inside the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    [TaskDescription(
            "System-Lic Check",
            "Check license validity. If license is not valid, send a system message.",
            "System internal",
            "8104E0F2-3026-44E9-B677-6923DBC0E19E",
            "@L0987",
            typeof(LicenseCheckPlugin), "", "", true, false, "", true
        )]
    public class LicenseCheckPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        #region Logging
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Plugin run. Checks Licence validity and sends a warning system message accordingly.
        /// </summary>
        /// <param name="job">Job information</param>
        /// <param name="context">Environment</param>
        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _log.Debug("Executing a license check job.");

            // Retrive plugin parametres
            var nativeData = new LicenceCheckDataAdapter(job.NativeProperties);
            // Retrive information about license
            LicenseInfo licenceInfo = context.LicenceProvider.GetLicenseInfo();
            // Retrieve the date corresponding to license start date
            DateTime licenseExtractionDate = context.DatabaseContext.ConfigurationDatabase.GetLastLicenseUpdate();
            // Calculate the date when a grace period message is required
            DateTime pretrialBeginDate = licenseExtractionDate.AddDays(nativeData.BeforeExpireWarning);
            DateTime now = DateTime.UtcNow;
            // The end of the warning window; with 30 days the window runs from now to 30 days
            // ahead.
            DateTime preExpirationDate = now.AddDays(nativeData.BeforeExpireWarning);

            // Shared by all features, so at most one expired message is sent per run, however many
            // features are expired.
            bool trialMessageSent = false;
            // iterate through license information packages
            foreach (ProductFeature feature in licenceInfo.Features)
            {
                switch (feature.FeatureSubscriptionStatus)
                {
                    // unknown state
                    case SubscriptionStatus.Undefined:
                        break;
                    // perpetual license
                    case SubscriptionStatus.Perpetual:
                        // if license will expire in the grace period
                        if (feature.UpdateValidThru > pretrialBeginDate && feature.UpdateValidThru <= now)
                        {
                            // Sends only when the update date is after the last update plus the
                            // warning days and not after now. With an update on day 0, 30 days and
                            // now at day 40, a date on day 35 sends, while day 25 or day 45 does
                            // not.
                            context.SystemMessageManager.SendMessage(
                                true,
                                "@L0905",
                                "@L0836",
                                "@L0835",
                                SystemMessageLevel.Error,
                                DateTime.UtcNow);
                        }
                        break;

                    // License was not refreshed 
                    case SubscriptionStatus.Trial:
                        // Sent for every trial feature without checking any dates.
                        context.SystemMessageManager.SendMessage(
                                true,
                                "@L0905",
                                "@L0953",
                                "@L0954",
                                SystemMessageLevel.Error,
                                DateTime.UtcNow);
                        break;

                    // license valid
                    case SubscriptionStatus.Ok:
                        // Every Ok feature sends a message on each run: a warning if its date is
                        // within the window, otherwise an information message. The day count is
                        // truncated, so 12.7 days left becomes 12, and a date already past gives a
                        // negative count.
                        if (feature.UpdateValidThru < preExpirationDate)
                        {
                            context.SystemMessageManager.SendMessage(
                                true,
                                "@L0905",
                                "@L0955",
                                "@L0957",
                                SystemMessageLevel.Warning,
                                DateTime.UtcNow,
                                new object[] { feature.Name, feature.Count, (int)(feature.UpdateValidThru - now).TotalDays });
                        }
                        else
                        {
                            context.SystemMessageManager.SendMessage(
                                true,
                                "@L0905",
                                "@L0955",
                                "@L0956",
                                SystemMessageLevel.SystemInformation,
                                DateTime.UtcNow);
                        }
                        break;

                    // license expired
                    case SubscriptionStatus.Expired:
                        if (!trialMessageSent)
                        {
                            context.SystemMessageManager.SendMessage(
                                    true,
                                    "@L0905",
                                    "@L0951",
                                    "@L0952",
                                    SystemMessageLevel.Error,
                                    DateTime.UtcNow);
                        }
                        // Set after the first expired feature whether or not the message was sent,
                        // which suppresses the message for later expired features.
                        trialMessageSent = true;
                        break;

                    // license low on seats
                    case SubscriptionStatus.InsufficientClients:
                        // Whether the low-seat warning was sent before is decided by the
                        // configuration database.
                        if (!context.DatabaseContext.ConfigurationDatabase.LowLicensePreviouslyHit())
                        {
                            context.SystemMessageManager.SendMessage(
                                    true,
                                    "@L0905",
                                    "@L0843",
                                    "@L0844",
                                    SystemMessageLevel.Warning,
                                    DateTime.UtcNow);
                        }
                        // The same expiry warning as ToBeExpired, sent in addition to the low-seat
                        // message. Both ends of the window are inclusive, so a date already before
                        // now sends nothing.
                        if (feature.UpdateValidThru >= now && feature.UpdateValidThru <= preExpirationDate)
                        {
                            context.SystemMessageManager.SendMessage(
                                    true,
                                    "@L0905",
                                    "@L0837",
                                    "@L0838",
                                    SystemMessageLevel.Warning,
                                    DateTime.UtcNow,
                                    new object[] { feature.Name, feature.Count, (int)(feature.UpdateValidThru - now).TotalDays });
                        }
                        break;

                    // license will expire
                    case SubscriptionStatus.ToBeExpired:
                        // Dates already before now, or beyond the window, send nothing for this
                        // status.
                        if (feature.UpdateValidThru >= now && feature.UpdateValidThru <= preExpirationDate)
                        {
                            context.SystemMessageManager.SendMessage(
                                    true,
                                    "@L0905",
                                    "@L0837",
                                    "@L0838",
                                    SystemMessageLevel.Warning,
                                    DateTime.UtcNow,
                                    new object[] { feature.Name, feature.Count, (int)(feature.UpdateValidThru - now).TotalDays });
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The warning window defaults to 30 days, stored as text.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            return (new List<NativeProperty>
            {
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = LicenceCheckDataAdapter.PropertyNames.BeforeExpireWarning,
                    PropertyValue = "30"
                }
            });
        }
    }
}
