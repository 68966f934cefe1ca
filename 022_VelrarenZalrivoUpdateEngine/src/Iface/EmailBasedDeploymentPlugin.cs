/*
 * Registers an e-mail based deployment task. Its Execute validates its arguments, passes the job's
 * properties to an EmailBasedDeploymentDataAdapter and logs a warning, without performing any
 * deployment. It also supplies empty default values for the recipients and language properties.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [TaskDescription("@L0751", "@L0752", "@L1012", "9B11A57F-AA53-4fc1-9EA9-6A0E19B8DB2D", "@L0987",
        typeof (UpdateEngine.Iface.EmailBasedDeploymentPlugin), "Velraren.Net.Console.MaintainancePlugin", "EmailBasedDeploymentConfig", true)]
    public class EmailBasedDeploymentPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
                throw new ArgumentNullException("job");
            if (context == null)
                throw new ArgumentNullException("context");
            // The adapter instance is not kept; the job's properties are only handed to its
            // constructor.
            new EmailBasedDeploymentDataAdapter(job.NativeProperties);
            _log.Warn("The Email-based deployment plugin is not implemented.");
        }

        /// <summary>
        /// Each call creates fresh property IDs with Guid.NewGuid, so two calls never return the
        /// same IDs.
        /// </summary>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // The recipients and the e-mail language default to an empty string.
            return new List<NativeProperty>
                {
                    new NativeProperty {PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://zalrivo/deployment/email/Recipients", PropertyValue = string.Empty},
                    new NativeProperty {PropertyId = Guid.NewGuid(), PropertyPath = "avastcfg://zalrivo/deployment/email/Language", PropertyValue = string.Empty}
                };
        }
    }
}
