using System;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;
using log4net;
using System.Collections.Generic;
using System.Reflection;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Executing of the Scan task type on the client.
    /// </summary>
    [TaskDescription("@L1008", "@L1009", "@L1010", "BF4E3B1A-4CA1-4123-8AE8-ADCB09021A86", "@L0987", typeof(ClientJobScanTask),
         "Velraren.Net.Console.ScanPlugin", FrontEndType, false, true, "icon_scan_custom", false, false, Stoppable = true)]
    class ClientJobScanTask : ClientJobTaskBase, ITask
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        private const string FrontEndType = "ScanPluginConfig";
        private const string FrontEndAssembly = "Velraren.Net.Console.ScanPlugin";

        private readonly Guid _jobId;     

        /// <summary>
        /// Default job progress report handler
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progressed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobScanTask"/> class.
        /// </summary>
        public ClientJobScanTask()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobScanTask"/> class.
        /// </summary>
        /// Collection of engines for the computers on which this task is supposed to be executed.
        public ClientJobScanTask(IEnumerable<IContextZalrivoEngine> engines, Job job) 
            : base(engines)
        {
            // The parameterless constructor passes a null job, so the stored id falls back to
            // Guid.Empty.
            _jobId = job == null ? Guid.Empty : job.JobId;
        }

        /// <summary>
        /// Executes client job.
        /// </summary>
        /// <param name="job"> job </param>
        /// <param name="context"> task context </param>
        public override void Execute(Job job, IPluginContext context)
        {
            // Unlike the other client tasks, any engine failure is rethrown as TaskException. This
            // aborts the loop, so engines after the failing one get no StartScan.
            foreach (var engine in Engines)
            {
                try
                {
                    // Start and stop both use the job id captured at construction rather than the
                    // job argument, so StopScan targets the same scan that StartScan began.
                    engine.StartScan(new ZalrivoOperationContext(), _jobId, 0);
                }
                catch (Exception e)
                {
                    throw new TaskException("Unable to communicate with client engine.", e);
                }
            }
        }

        /// <summary>
        /// Stops execution of client job.
        /// </summary>
        /// <param name="job"> job </param>
        /// <param name="context"> task context </param>
        public override void TryStop(Job job, IPluginContext context)
        {
            // Stopping also aborts on the first failing engine, so later engines keep scanning.
            foreach (var engine in Engines)
            {
                try
                {
                    engine.StopScan(new ZalrivoOperationContext(), _jobId, 0);
                }
                catch (Exception e)
                {
                    throw new TaskException("Unable to communicate with client engine.", e);
                }
            }
        }
    }
}
