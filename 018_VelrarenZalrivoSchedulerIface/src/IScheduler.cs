using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Represents job scheduler.
    /// </summary>
    public interface IScheduler
    {
        /// <summary>
        /// Initialize Scheduler
        /// </summary>
        /// <param name="catalog">pointer to interface of ComputerCatalog</param>
        /// <param name="licenceProvider">licence provider</param>
        /// <param name="engineLocator">engine locator</param>
        /// <param name="systemMessageManager">system message manager</param>
        void Initialize(IComputerCatalog catalog, ILicenceProvider licenceProvider, IEngineLocator engineLocator, ISystemMessageManager systemMessageManager);

        /// <summary>
        /// Gets the supported tasks types.
        /// </summary>
        IEnumerable<TaskType> TasksTypes { get; }

        /// <summary>
        /// Gets the supported tasks types with their default native properties.
        /// </summary>
        IEnumerable<TaskType> TasksTypesWithNativeProperties { get; }

        /// <summary>
        /// Creates the executable task (runtime) of a server side job.
        /// </summary>
        /// <param name="job">The job.</param>
        ITask CreateJobRuntime(Job job);

        /// <summary>
        /// Gets the families supported by scheduler.
        /// </summary>
        string[] Families { get; }


        /// <summary>
        /// Processes the Jobs from catalog and do jobs that need to be done.
        /// </summary>
        /// <param name="tasks">The list of Jobs</param>
        void ProcessJobs(IEnumerable<Job> tasks);

        /// <summary>
        /// Gets the task types.
        /// </summary>
        /// <param name="family">The family.</param>
        TaskType[] GetTaskTypes(string family);

        /// <summary>
        /// Added new Job
        /// </summary>
        /// <param name="task">New Job</param>
        bool AddJob(Job task);

        /// <summary>
        /// Removed Job
        /// </summary>
        /// <param name="task">Job for removing</param>
        bool RemoveJob(Job task);

        /// <summary>
        /// Stop processing Engine
        /// </summary>
        void Stop();

        /// <summary>
        /// Notifies the task progress.
        /// </summary>
        /// <param name="sourceNodeId">The source node id.</param>
        /// <param name="taskGUID">The task GUID.</param>
        /// <param name="percent">The percent.</param>
        void NotifyTaskProgress(Guid sourceNodeId, Guid taskGUID, long percent);

        /// <summary>
        /// Plugin context
        /// </summary>
        IPluginContext Context { get; }

        /// <summary>
        /// Not all attributes can be changed on existing job.
        /// Updates job and catalog to match job.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <returns>Returns false if the job was not updated; in such case, the job
        /// should not be used in all other functions.</returns>
        bool UpdateJob(Job job);

        /// <summary>
        /// Returns job for the corresponding Id.
        /// </summary>
        /// <param name="id">Id of the job</param>
        /// <returns>Job for the corresponding Id or null if there is no job with such Id.</returns>
        Job GetJobById(Guid id);

        /// <summary>
        /// Delegate called when job changes.
        /// </summary>
        event JobChangeDelegate JobProgressChange;

        /// <summary>
        /// Updates the job in the catalog with the data stored in the supplied job and all schedules of the job.
        /// This function is primarily for updating the stats of temporary jobs.
        /// Other changes might not be performed.
        /// No check is made whether the supplied job is in catalog.
        /// </summary>
        /// <param name="changedJob">The changed job.</param>
        void UpdateClientJob(Job changedJob);

        /// <summary>
        /// Gets all jobs.
        /// </summary>
        /// <returns>List of all jobs.</returns>
        IEnumerable<Job> GetAllJobs();

        /// <summary>
        /// Starts the specified job ID.
        /// </summary>
        /// <param name="jobId">The job ID.</param>
        Job RunJob(Guid jobId);

        /// <summary>
        /// Gets or creates the job for the task type and node group.
        /// </summary>
        /// <param name="taskTypeId">The task type id.</param>
        /// <param name="nodeGroup">The node group.</param>
        Guid GetOrCreateJobByTypeAndGroup(Guid taskTypeId, NodeGroup nodeGroup);

        /// <summary>
        /// Tries to stop the job.
        /// </summary>
        /// <param name="jobId">The job ID.</param>
        void TryStopJob(Guid jobId);
    }
}
