/*
 * Runs a system-internal mirror check. It prepares the shared state in UpdateJobBase, downloads
 * updates over progress 1–97 and records a new VPS version over 98–99. The finally block stores
 * the mirror status, and no setup, INI or MSI files are built.
 */
using System;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [TaskDescription("System-mirror check", "Check/update the mirror.", "System internal", "3540399F-1536-4876-B103-29219A2774EF", "@L0987",
        typeof (UpdateEngine.Iface.SystemMirrorCheck), "", "", true, false, "", true, false)]
    public class SystemMirrorCheck : UpdateJobBase
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
                throw new ArgumentNullException("job");
            if (context == null)
                throw new ArgumentNullException("context");
            _log.Debug("Executing definitions update job.");
            InitializeRun(job, context);
            DateTime currentTime = DateTime.UtcNow;

            try
            {
                CheckUpdates(1, 97);
                // The timestamp taken after initialization dates both the VPS record and the
                // mirror status.
                SaveVpsVersion(98, 99, currentTime);
            }
            catch (UpdateEngineException)
            {
                // UpdateEngineException passes through unchanged; other exceptions are wrapped in
                // a TaskException with the original as inner exception.
                throw;
            }
            catch (Exception e)
            {
                throw new TaskException("Error during the definitions update job. See inner exception for details.", e);
            }
            finally
            {
                SaveLastMirrorStatus(currentTime);
            }
        }
    }
}
