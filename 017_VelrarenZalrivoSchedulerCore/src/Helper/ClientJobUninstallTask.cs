using System;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Model;
using log4net;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Executing of the Uninstall task type on the client.
    /// </summary>
    [TaskDescription("@L0988", "@L0989", "@L1012", "A833B307-7683-48BA-8352-19E61636FFE7", "@L0987", typeof(ClientJobUninstallTask),
        "Velraren.Net.Console.MaintainancePlugin", FrontEndType, false, true, "", false, false)]
    class ClientJobUninstallTask : ClientJobTaskBase
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        private const string FrontEndType = "UnattendedUninstallPluginConfig";
        private const string FrontEndAssembly = "Velraren.Net.Console.MaintainancePlugin";
       
        /// <summary>
        /// Default job progress report handler
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progressed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobUninstallTask"/> class.
        /// </summary>
        public ClientJobUninstallTask()
            : this(null)
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="ClientJobUninstallTask"/> class.
        /// </summary>
        /// Collection of engines for the computers on which this task is supposed to be executed.
        public ClientJobUninstallTask(IEnumerable<IContextZalrivoEngine> engines) 
            : base(engines)
        {
        }
       
        /// <summary>
        /// Executes client job.
        /// </summary>
        /// <param name="job"> job </param>
        /// <param name="context"> task context </param>
        /// <remarks> The Scheduler Core sends ForceUninstall commands to the client engines, 
        /// and raises the job progress event.</remarks>
        public override void Execute(Job job, IPluginContext context)
        {
            // Counting here enumerates Engines, and the loop below enumerates it again. If no
            // engines exist the count is zero, the loop body never runs and no division happens.
            var totalItemsCount = Engines.Count();
            var itemsProcessed = 0;

            _log.WarnFormat("Issued the \"uninstall\" command on {0} computers.", totalItemsCount);

            foreach (var engine in Engines)
            {                
                try
                {                    
                    engine.ForceUninstall(new ZalrivoOperationContext());
                    // Progress counts only successful commands. For example, with 4 engines,
                    // success on the first two reports 25 then 50, and a failure on the third
                    // reports nothing.
                    itemsProcessed++;
                    
                    OnProgress(job.JobId, itemsProcessed * 100 / totalItemsCount);                   
                }
                catch (Exception e)
                {
                    _log.Error("Error while communicating with client. ", e);
                }
            }

            _log.Debug("Uninstall commands sent");

            // 100 is always reported at the end, even when some or all commands failed.
            OnProgress(job.JobId, 100);
        }
    }
}
