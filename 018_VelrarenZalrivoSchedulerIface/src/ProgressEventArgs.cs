using System;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Arguments of event for job progress notifications.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <param name="jobGuid">The job GUID.</param>
        /// <param name="progress">The job progress in percentage %. </param>
        public ProgressEventArgs(Guid jobGuid, int progress)
        {
            // An empty GUID is rejected. Progress is stored as given, with no check that it lies
            // between 0 and 100.
            if (jobGuid.Equals(Guid.Empty))
                throw new ArgumentException("Invalid job id!", "jobGuid");

            Progress = progress;
            JobGuid = jobGuid;
        }

        /// <summary>
        /// Current percentage progress of a job.
        /// </summary>
        public int Progress { get; protected set; }


        /// <summary>
        /// GUID of a job that is sending a notification about progress.
        /// </summary>
        public Guid JobGuid { get; protected set; }
    }
}
