/*
 * Runs a recurring login check and keeps its two integer settings, the repeat interval in minutes
 * and the base hour, stored as text. ComputerLoginVisitorDataAdapter looks up each setting on
 * first access, caches it, and converts it on every read and write. On each run Execute reports
 * the computers the event store lists as new within the repeat interval. Once a day, in the window
 * set by the base hour, it also reports the computers whose logins were refused for database
 * credentials. GetDefaultProperties creates the two settings with the values 9 and 15.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using log4net;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class ComputerLoginVisitorDataAdapter
    {
        public static class PropertyNames
        {
            /// <summary>
            /// Both the adapter accessors and GetDefaultProperties use these paths, so a changed
            /// path changes both the lookup and the seeded default.
            /// </summary>
            public static string RepeatInterval = "avastcfg://zalrivo/system/LogonCheck/RepeatInterval";
            public static string BaseHour = "avastcfg://zalrivo/system/LogonCheck/BaseHour";
        }

        private readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public ComputerLoginVisitorDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        private NativeProperty _repeatInterval;
        /// <summary>
        /// Minutes between runs. Parse throws on empty or non-numeric text.
        /// </summary>
        public int RepeatInterval
        {
            get
            {
                if (_repeatInterval == null)
                {
                    _repeatInterval = _adapter.FindProperty(PropertyNames.RepeatInterval);
                }

                return Int32.Parse(_repeatInterval.PropertyValue);
            }

            set
            {
                if (_repeatInterval == null)
                {
                    _repeatInterval = _adapter.FindProperty(PropertyNames.RepeatInterval);
                }

                _repeatInterval.PropertyValue = value.ToString();
            }
        }

        private NativeProperty _baseHour;
        /// <summary>
        /// Compared in Execute with the UTC hour, so the default 9 means 09:00 UTC. Like
        /// RepeatInterval, it throws on empty or non-numeric text.
        /// </summary>
        public int BaseHour
        {
            get
            {
                if (_baseHour == null)
                {
                    _baseHour = _adapter.FindProperty(PropertyNames.BaseHour);
                }

                return Int32.Parse(_baseHour.PropertyValue);
            }

            set
            {
                if (_baseHour == null)
                {
                    _baseHour = _adapter.FindProperty(PropertyNames.BaseHour);
                }

                _baseHour.PropertyValue = value.ToString();
            }
        }
    }




    [TaskDescription(
            "System-LoginCheck",
            "Check login history. Send warning messages",
            "System internal",
            "F04D06F0-B5AF-4556-A06C-49C558741162",
            "@L0987",
            typeof(ComputerLoginVisitor), "", "", true, false, "", true
        )]
    public class ComputerLoginVisitor : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        #region Logging
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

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

            _log.Debug("Executing a discovery job.");

            // Retrive plugin parametres
            var nativeData = new ComputerLoginVisitorDataAdapter(job.NativeProperties);

            // Retrieve list of new computers
            var computers = context.DatabaseContext.Events.GetNewComputersList(nativeData.RepeatInterval);

            // Notify about new computers
            if (computers != null && computers.Count() > 0)
            {
                StringBuilder computersList = new StringBuilder();
                // Builds "a, b, c" from the computers in order; ElementAt and Count walk the
                // sequence from its start on each call.
                for (int i = 0; i < computers.Count(); i++)
                {
                    if (i != 0) computersList.Append(", ");
                    computersList.Append(computers.ElementAt(i));
                }

                // One message covers all new computers, with their number and the joined list as
                // arguments.
                context.SystemMessageManager.SendMessage(
                    true,
                    "@L0908",
                    "@L0944",
                    "@L0942",
                    SystemMessageLevel.SystemInformation,
                    DateTime.UtcNow,
                    new object[] { computers.Count(), computersList.ToString() });
            }

            // Once a day at baseHour, report computers that had trouble to log in
            DateTime now = DateTime.UtcNow;
            // The run falls in the daily window if it is in BaseHour and less than RepeatInterval
            // minutes after the hour's start. With 15 minutes, a 9:00 to 9:14 run matches, so only
            // one run per day reports. With 60 minutes or more the window is the whole hour.
            if (now.Hour == nativeData.BaseHour && now.Minute < nativeData.RepeatInterval)
            {
                // Looks back exactly one day from the current run and passes the error kind as the
                // enum member's name.
                var troubleComputers = context.DatabaseContext.Events.GetRefusedComputers(now.AddDays(-1), EngineLoginError.DatabaseCredentialsRefused.ToString());

                // Each refused computer gets its own message rather than one combined list.
                foreach (var computer in troubleComputers)
                {
                    context.SystemMessageManager.SendMessage(
                        true,
                        "@L0908",
                        "@L0944",
                        "@L0945",
                        SystemMessageLevel.SystemInformation,
                        DateTime.UtcNow,
                        new object[] { computer });
                }
            }
        }

        /// <summary>
        /// Values are stored as strings that the adapter later parses with Int32.Parse, and each
        /// call creates new property ids.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            return (new List<NativeProperty>
            {
                // Schedule the task to run at 9am on every day
                // BaseHour - default time to do the daily check
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = ComputerLoginVisitorDataAdapter.PropertyNames.BaseHour,
                    PropertyValue = "9"
                },

                // RepeatInterval - number of minutes between computer probings
                new NativeProperty()
                {
                    PropertyId = Guid.NewGuid(),
                    PropertyPath = ComputerLoginVisitorDataAdapter.PropertyNames.RepeatInterval,
                    PropertyValue = "15"
                }
            });
        }
    }
}
