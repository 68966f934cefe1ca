using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Interface that is passed to scheduler
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Executes this task.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="context">The context.</param>
        void Execute(Job job, IPluginContext context);

        /// <summary>
        /// Occurs when [progressed].
        /// </summary>
        event EventHandler<ProgressEventArgs> Progressed;

        /// <summary>
        /// Tries to stop the task.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="context">The context.</param>
        void TryStop(Job job, IPluginContext context);
    }
}
