using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Factory used to create <see cref="ITask"/> instance corresponding to given <see cref="Job" />
    /// Executes locally - on Scheduler or Agent.
    /// </summary>
    internal interface IClientExecutableJobFactory
    {
        /// <summary>
        /// Creates an <see cref="ITask" /> based on provided <see cref="Job" />.
        /// </summary>
        /// <param name="engineLocator">Used to access engines</param>
        /// <param name="targetNodes">List of target nodes not filtered... </param>
        /// <param name="job">Job from which task should be created</param>
        /// <returns>Instance of <see cref="ITask" /> defined in Job.xml</returns>
        ITask CreateExecutableJob(IEngineLocator engineLocator, IEnumerable<Node> targetNodes, Job job);

    }
}
