using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Iface;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    //Base class for specific client job task types
    abstract class ClientJobTaskBase : TaskDescriptionBase
    {
        /// <summary>
        /// Engines for computer on which the task will be executed 
        /// </summary>
        protected readonly IEnumerable<IContextZalrivoEngine> Engines;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientJobTaskBase"/> class.
        /// </summary>
        /// Collection of engines for the computers on which this task is supposed to be executed.
        protected ClientJobTaskBase(IEnumerable<IContextZalrivoEngine> engines)
        {
            // Engines is null when a task comes from a parameterless constructor, so Execute must
            // not run on such an instance.
            Engines = engines;
        }
    }
}
