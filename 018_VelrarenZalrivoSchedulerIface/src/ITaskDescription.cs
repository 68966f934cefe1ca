using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// This interfaces describes one task.
    /// </summary>
    public interface ITaskDescription : ITask
    {
        /// <summary>
        /// GUID of the task
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Name of the task category. The TaskCategory determines the behaviour if more threads are used.
        /// </summary>
        string Family { get; }
        /// <summary>
        /// Human-readable name.
        /// </summary>
        String Name { get; }
        /// <summary>
        /// Arbitrary detailed description.
        /// </summary>
        String Description { get; }
        /// <summary>
        /// Arbitrary string to identify the creator of the plugin in question.
        /// </summary>
        String Publisher { get; }
        /// <summary>
        /// Gets a value indicating whether the task can be stopped or runs until completion regardless prior requests to stop it.
        /// </summary>
        bool Stoppable { get; }

    }
}
