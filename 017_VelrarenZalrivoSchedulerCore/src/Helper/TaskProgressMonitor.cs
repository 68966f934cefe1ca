using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// Helper class to monitor execution progress and total execution time.
    /// Setting progress caused the timer to start measuring execution time.
    /// </summary>
    internal class TaskProgressMonitor 
    {
        private readonly Job _job;
        private readonly bool _serverSideJob;
        private readonly IDictionary<Guid, JobNodeSession> _jobNodeSessionMapping;

        internal readonly TimeSpan _executionSpan;
        internal readonly Stopwatch _executionTimer;

        /// <summary>
        /// Guid of the source to indicate that the progress applies to all clients participating on the job
        /// </summary>
        public static Guid AllClients = Guid.Parse("65C341DD-426D-4779-B5E0-1446786890E3");

        private bool _forceStopped;

        /// <summary>
        /// Creates instance of this class
        /// </summary>
        /// <param name="job">Job to be controlled</param>
        /// <param name="executionSpan">Time limit for execution of given job</param>
        public TaskProgressMonitor(Job job, TimeSpan executionSpan)
        {
            if (job == null) throw new ArgumentNullException();
            if (job.TaskType == null) throw new ArgumentException("No task type specified in the job name. Try loading full entity...");
            if (job.LastSession == null) throw new ArgumentException("Job running session hasn't been initialized, unable to monitor session progress.");
            _job = job;

            _jobNodeSessionMapping = new Dictionary<Guid, JobNodeSession>();
            foreach (var jobNodeSession in _job.LastSession.JobNodeSessions)
            {
                // When several sessions share a NodeId, the later one replaces the earlier in the
                // mapping. AllClients updates go only to the mapped sessions.
                _jobNodeSessionMapping[jobNodeSession.NodeId] = jobNodeSession;
            }
            _executionTimer = new Stopwatch();
            // A zero span means "no limit given", and ScheduleItem.DefaultDuration is used in its
            // place.
            _executionSpan = executionSpan == TimeSpan.Zero ? ScheduleItem.DefaultDuration : executionSpan;
            _serverSideJob = job.TaskType.ServerSide;
        }

        /// <summary>
        /// Updates the job and source reporting progress and the time spent.
        /// </summary>
        /// <param name="sourceId">Id of the source reporting</param>
        /// <param name="percent">Percent of completion</param>
        /// <returns>Updated job</returns>
        public Job UpdateProgressAndTime(Guid sourceId, int percent) 
        {
            // The timer starts only with the first progress report, so time spent before any
            // report does not count toward the limit. Calling Start on a running Stopwatch leaves
            // it running.
            this._executionTimer.Start();

            if (_serverSideJob)
            {
                // on server side, we have 1 session and all tasks reports to the same session
                lock (_job.LastSession)
                {
                    // A server-side job has one session, so the reported percent is stored as the
                    // total as it is and sourceId is ignored.
                    _job.LastSession.Progress = percent;
                    // EndTime is written again on every update that finds the job complete, so it
                    // ends up as the time of the last such update.
                    if (IsComplete)
                        _job.LastSession.EndTime = DateTime.UtcNow;
                }
            }
            else 
            {
                // On client side we update progress of all sessions if all clients were specified.
                if (sourceId != Guid.Empty)
                {
                    if (sourceId == AllClients)
                    {
                        // update all sessions
                        foreach (var jobNodeSession in _jobNodeSessionMapping.Values)
                        {
                            updateJobNodeSession(jobNodeSession, percent);
                        }
                    }
                    else
                    {
                        // source specific update
                        var jobNodeSession = _jobNodeSessionMapping[sourceId];
                        updateJobNodeSession(jobNodeSession, percent);
                    }
                }
                
                // and calculate total progress based on all sessions and its start and end time
                lock (_job.LastSession)
                {
                    // This recomputes and stores the average even when sourceId is Guid.Empty, so
                    // such a call only refreshes the total and the completion time.
                    _job.LastSession.Progress = Progress;
                    if (IsComplete)
                        _job.LastSession.EndTime = DateTime.UtcNow;
                }
            }

            // Once the limit has passed the timer stops, so Elapsed stays above the span and
            // IsTimelimitExceeded and IsComplete keep returning true.
            if (_executionTimer.Elapsed > _executionSpan)
                _executionTimer.Stop();

            return _job;
        }

        private void updateJobNodeSession(JobNodeSession jobNodeSession, int percent)
        {
            lock (jobNodeSession) 
            {
                // initilize node start time
                if (!jobNodeSession.StartTime.HasValue)
                    jobNodeSession.StartTime = DateTime.UtcNow;

                jobNodeSession.Progress = percent;
                // Only exactly 100 sets the node's EndTime. A node that ends below 100 through
                // timeout or stop keeps it null.
                if (percent == 100)
                    jobNodeSession.EndTime = DateTime.UtcNow;
            }
        }

        internal Job ManagedJob 
        {
            get { return _job; }
        }

        /// <summary>
        /// Returns true when the task has been completed.
        /// </summary>
        public bool IsComplete 
        {
            get {
                // A stop counts only when some caller reads IsComplete, for example the next
                // progress update.
                if (_forceStopped) return true; // if force stopped, we are complete
                if (_executionTimer.Elapsed > _executionSpan) return true; // if time span is exceeded, we are complete
                return Progress >= 100;
            }
        }

        /// <summary>
        /// Returns true when the task execution timelimit has been exceeded. 
        /// </summary>
        public bool IsTimelimitExceeded
        {
            get { return _executionTimer.Elapsed > _executionSpan; }
        }

        /// <summary>
        /// Forces task completion on the next update call after setting progress.
        /// </summary>
        public void ForceStop() 
        {
            _forceStopped = true;
        }

        public bool ForceStopped 
        {
            get { return _forceStopped; }
        }

        /// <summary>
        /// Calculates progress based on all the job sessions. Avarages.
        /// </summary>
        public int Progress
        {
            get
            {
                if (_serverSideJob)
                {
                    // A session with no progress yet counts as 0.
                    return _job.LastSession.Progress ?? 0;
                }
                IEnumerable<int> values = _job.LastSession.JobNodeSessions.Select(n => n.Progress ?? 0);
                // The total is the plain mean over node sessions, and nodes that have not reported
                // count as 0. Example: sessions at 100, 50 and none give 50.
                return values.Count() > 0 ? Convert.ToInt32(values.Average()) : 0;
            }
        }
    }
}
