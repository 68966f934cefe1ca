/*
 * Runs the full definitions update as a scheduled task. After checking its arguments it prepares
 * the shared engine state in UpdateJobBase, then downloads updates and builds the setup, its INI
 * file and the MSI package. It then records any new program and VPS versions, giving each stage
 * its own slice of the 0–100 progress scale.
 */
using System;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [TaskDescription("@L0685", "@L0686", "@L1007", "30C47881-3170-4286-A3C3-25FE256EC2F3", "@L0987",
        typeof (UpdateEngine.Iface.DefinitionsUpdateJob), "Velraren.Net.Console.MaintainancePlugin", "DefinitionsUpdatePluginConfig", true)]
    public class DefinitionsUpdateJob : UpdateJobBase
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
            // One timestamp, taken after initialization, dates both version records and the mirror
            // status.
            DateTime currentTime = DateTime.UtcNow;

            try
            {
                // The slices run in order and follow one another: 1–30, 31–75, 76–77, 78–96, 97–98
                // and 98–99.
                CheckUpdates(1, 30);
                BuildSetup(31, 75);
                BuildIniFile(76, 77);
                BuildMsiFile(78, 96);
                SaveProgramVersion(97, 98, currentTime);
                SaveVpsVersion(98, 99, currentTime);
            }
            catch (UpdateEngineException)
            {
                // Engine errors pass through unchanged; any other exception is wrapped in a
                // TaskException, and the mirror status is stored in either case.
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
