/*
 * Saves the last session of each monitored job inside a transaction supplied by the caller. The
 * dictionary comes from outside, and Flush locks on it for the whole loop.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Database;

namespace Velraren.Zalrivo.Scheduler.Core.Helper
{
    /// <summary>
    /// "Saves" the state of active progress monitors into database
    /// </summary>
    internal class TaskProgressMonitorVisitor
    {        
        private readonly Dictionary<Guid,TaskProgressMonitor> _monitors;
        private readonly ISchedulerDatabase _database;

        #region Constructors
        public TaskProgressMonitorVisitor(Dictionary<Guid,TaskProgressMonitor> monitors,
            ISchedulerDatabase database)
        {
            _monitors = monitors;
            _database = database;
        }
        #endregion

        public void Flush(IContextTransaction tx)
        {
            lock (_monitors)
            {
                foreach (var entry in _monitors)
                {
                    // Only the session object from ManagedJob.LastSession is saved.
                    var jobSession = entry.Value.ManagedJob.LastSession;

                    //Break all relationships
                    jobSession.StopTrackingAll();
                    // Job and every node session's Node are cleared while tracking is stopped,
                    // then tracking is restarted before saving. They remain null on the in-memory
                    // session after Flush.
                    jobSession.Job = null;
                    foreach (var jobNodeSession in jobSession.JobNodeSessions)
                    {
                        jobNodeSession.Node = null;
                    }

                    jobSession.StartTrackingAll();
                    _database.SaveUpdateJobSession(jobSession, tx);
                }

            }
        }
    }
}
