/*
 * Builds the client-side task for a job. It first resolves engines for the target nodes, then
 * picks the task class by comparing the job's task type id against four known types. Any other
 * type id throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    class ClientExecutableJobFactory : IClientExecutableJobFactory
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ITask CreateExecutableJob(IEngineLocator engineLocator, IEnumerable<Node> targetNodes, Job job)
        {
            _log.DebugFormat("Targeting nodes: {0}", targetNodes.ToDebugString());
            // Engines are looked up before the type check, so the lookup also runs for unsupported
            // types that end in the exception.
            var enginesForNodes = engineLocator.FindEnginesForNodes(targetNodes);

            if (job.TaskTypeId == VelrarenTaskTypes.ScanJob)
            {
                // Only the scan task receives the job, because it keeps the job id for StartScan
                // and StopScan.
                return new ClientJobScanTask(enginesForNodes, job);
            }
            
            if (job.TaskTypeId == VelrarenTaskTypes.UninstallJob)
            {
                return new ClientJobUninstallTask(enginesForNodes);
            }

            if (job.TaskTypeId == VelrarenTaskTypes.UpdateVps)
            {
                return new ClientJobVpsUpdateTask(enginesForNodes);
            }

            if (job.TaskTypeId == VelrarenTaskTypes.UpdateProgramVersion)
            {
                return new ClientJobProgramUpdateTask(enginesForNodes);
            }
        
            throw new NotImplementedException("Invalid task type or not implemented!");
        }
    }
}
