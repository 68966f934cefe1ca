using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Factory used to create <see cref="ITask"/> instance corresponding to given <see cref="Job" />
    /// Provides factory method for server executed jobs.
    /// </summary>
    public interface IServerExecutableJobFactory
    {
        /// <summary>
        /// Creates an <see cref="ITask" /> based on provided <see cref="Job" />.
        /// </summary>
        /// <param name="definition">Job from which task should be created</param>
        /// <returns>Instance of <see cref="ITask" /> defined in Job.xml</returns>
        ITask CreateServerExecutableJob(Job definition);
    }
}
