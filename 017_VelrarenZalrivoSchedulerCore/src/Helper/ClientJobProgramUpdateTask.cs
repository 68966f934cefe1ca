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
    /// Executing of the Program update task type on the client.
    /// </summary>
    [TaskDescription("@L0990", "@L0991", "@L0980", "0E2ABA6F-08B0-46AC-807F-2E65F39E3343", "@L0987", typeof(ClientJobProgramUpdateTask),
        "", "", false, true, "", true, false)]
    class ClientJobProgramUpdateTask : ClientJobTaskBase, ITask
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Default job progress report handler
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progressed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobProgramUpdateTask"/> class.
        /// </summary>
        public ClientJobProgramUpdateTask()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobProgramUpdateTask"/> class.
        /// </summary>
        /// Collection of engines for the computers on which this task is supposed to be executed.
        public ClientJobProgramUpdateTask(IEnumerable<IContextZalrivoEngine> engines)
            : base(engines)
        {
        }

        /// <summary>
        /// Executes client job.
        /// </summary>
        /// <param name="job"> job </param>
        /// <param name="context"> task context </param>
        public override void Execute(Job job, IPluginContext context)
        {
            // Each engine is tried separately, and a failure on one computer is only logged.
            // Execution goes on with the remaining engines and never reaches the caller.
            foreach (var engine in Engines)
            {
                try
                {
                    // A fresh operation context is made for every engine call.
                    engine.UpdateProgram(new ZalrivoOperationContext());
                }
                catch (Exception e)
                {
                    _log.Error("Error while communicating with client. ", e);
                }
            }
        }
    }
}
