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
    /// Executing of the VPS update task type on the client.
    /// </summary>
    [TaskDescription("@L0985", "@L0986", "@L0980", "CE5E4E6A-E49C-4F8F-8A66-C493E52F06FF", "@L0987", typeof(ClientJobVpsUpdateTask),
        "", "", false, true, "", true, false)]
    class ClientJobVpsUpdateTask : ClientJobTaskBase, ITaskDescription, ITask, IDefaultTaskPropertiesProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Default job progress report handler
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progressed;
      
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobVpsUpdateTask"/> class.
        /// </summary>
        public ClientJobVpsUpdateTask()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobVpsUpdateTask"/> class.
        /// </summary>
        /// Collection of engines for the computers on which this task is supposed to be executed.
        public ClientJobVpsUpdateTask(IEnumerable<IContextZalrivoEngine> engines)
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
            // Failures are logged per engine, and the loop continues to the remaining computers.
            foreach (var engine in Engines)
            {
                try
                {
                    engine.UpdateVPS(new ZalrivoOperationContext());
                }
                catch (Exception e)
                {
                    _log.Error("Error while communicating with client. ", e);
                }
            }
        }

        /// <summary>
        /// Gets the default properties of this task type.
        /// </summary>
        /// <returns> empty collection </returns>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            // This task type has no configurable defaults; it returns an empty array, never null.
            return new NativeProperty[0];
        }
    }
}
