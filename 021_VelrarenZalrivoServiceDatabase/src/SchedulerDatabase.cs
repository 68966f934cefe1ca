/*
 * Reads and writes the scheduler's data (jobs with their schedule items, target nodes and node
 * groups, task types, and job and node sessions) through Entity Framework. Each method opens its
 * own ZalrivoEntities context from _entityConnectionString, or a DataContextWrapper around an
 * optional IContextTransaction; with the wrapper, SaveChanges is called here only when CreatedNew
 * is true. Entities are returned after their context is disposed, so every navigation property a
 * caller needs is pulled in with Include or LoadProperty before returning. Writes apply a
 * self-tracking entity graph with ApplyChanges and then reset its tracking with AcceptAllChanges.
 * Two compiled queries at the bottom back AllVisibleJobs and GetClientJobsForNode.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using Velraren.LinqExtensions;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using log4net;
using EntityFramework.Extensions;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Operations with scheduler subsystem.
    /// </summary>
    public class SchedulerDatabase : AbstractDatabase, ISchedulerDatabase
    {

        /// <summary>
        /// One logger shared by all instances, named after the declaring type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Raised when a job status changes, because a jobrun is completely processed.
        /// </summary>
        public event JobChangeDelegate JobStatusChanged;
        /// <summary>
        /// Raised when a job Definition has been changed (processing also has to be adjusted).
        /// </summary>
        public event JobChangeDelegate JobDefinitionChanged;


        #region Constructors

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="entityConnectionString">A complete entity connection string of the format
        /// "metadata=res://*/SwitchboardModel.csdl|res://*/SwitchboardModel.ssdl|res://*/SwitchboardModel.msl;provider=System.Data.SqlClient;provider connection string="data source=localhost;initial catalog=MyMusic;integrated security=True;multipleactiveresultsets=True";"
        /// </param>
        /// <param name="rawConnectionString"></param>
        /// <param name="specificDatabase"></param>
        public SchedulerDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase) { }

        #endregion

        #region overriden abstract props

        /// <summary>
        /// Gets all tasktypes, which has HasNativeProperties==true.
        /// </summary>
        public IEnumerable<TaskType> TaskTypesWithNativeProperties
        {
            // Returns every task type ordered by Name, with NativeProperties eagerly loaded; the
            // query itself applies no filter on the task types.
            get
            {
                using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
                {
                    // ToList runs the query before the context is disposed, so the returned list
                    // no longer depends on the connection.
                    return ctx.TaskTypes.Include("NativeProperties").OrderBy(x => x.Name).ToList();
                }
            }
        }

        /// <summary>
        /// Gets all available Job Task types.
        /// </summary>
        public IEnumerable<TaskType> TaskTypes
        {
            get
            {
                using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
                {
                    // No Include here, so navigation properties of the returned task types stay
                    // unloaded once the context is gone.
                    return ctx.TaskTypes.ToList();
                }
            }
        }

        /// <summary>
        /// Gets all jobs defined in the DB.
        /// </summary>
        public IEnumerable<Job> AllVisibleJobs
        {
            get
            {
                using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
                {
                    // The compiled QueryForAllJobs drops deleted jobs and jobs whose task type is
                    // a system task.
                    return QueryForAllJobs(ctx).ToList();
                }
            }
        }

        /// <summary>
        /// Gets all jobs currently in processing.
        /// </summary>
        public IEnumerable<Job> ProcessingJobs
        {
            get
            {              
                using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
                {                    
                    // This Entity SQL keeps non-deleted jobs that have a task type; unlike
                    // AllVisibleJobs, it does not exclude system tasks.
                    var query = ctx.CreateQuery<Job>(
                    "SELECT VALUE j FROM Jobs AS j WHERE !j.Deleted AND j.TaskType IS NOT NULL", new ObjectParameter[0]);
                    var result = query.ToList();
                        // ScheduleItems is loaded with a separate LoadProperty call for each job,
                        // while the context is still open.
                        foreach (var job in result)
                        {
                            ctx.LoadProperty(job, j => j.ScheduleItems);
                        }
                        return result;
                }
            }
        }

        /// <summary>
        /// Saves a job graph in a fresh context. The lock serialises concurrent saves of the same
        /// Job instance within this process, and AcceptAllChanges marks the graph unchanged after a
        /// successful save, so a later save does not apply the same changes again.
        /// </summary>
        public void SaveJobWithSchedules(Job job)
        {
            using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
            {
                lock (job)
                {
                    ctx.Jobs.ApplyChanges(job);
                    ctx.SaveChanges();
                    job.AcceptAllChanges();
                }
            }
        }

        /// <summary>
        /// Load the job form the database by its id. The ScheduleModel proeprty IS NOT 
        /// populated in the object.
        /// Return a new instance or null, if no exists with the passed id
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public Job LoadJobById(Guid jobId)
        {
            using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
            {
                // The id is passed as an ObjectParameter rather than spliced into the Entity SQL.
                // SingleOrDefault returns null for no match and throws if more than one row
                // matches.
                return new ObjectQuery<Job>("SELECT VALUE j FROM Jobs AS j WHERE j.JobId=@id", ctx) { Parameters = { new ObjectParameter("id", jobId) } }.SingleOrDefault();
            }
        }

        public Job LoadJobWithEntitiesById(Guid id)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Eagerly loads the job with its task type, direct target nodes and groups,
                // schedule items and native properties in one query.
                var job = context.Jobs.Include("TaskType")
                    .Include("TargetNodeGroups")
                    .Include("TargetNodes")
                    .Include("ScheduleItems")
                    .Include("NativeProperties")
                    .Where(j => j.JobId == id).SingleOrDefault();

                if (job != null)
                {
                    // Filters deleted targets out of the loaded job; this method calls no
                    // SaveChanges, so the removal only changes the returned object.
                    RemoveDeletedReferences(job);
                }
                
                return job;
            }
        }

        /// <summary>
        /// Removes every TargetNodes and TargetNodeGroups entry whose Deleted flag is set from the
        /// job's in-memory collections.
        /// </summary>
        private void RemoveDeletedReferences(Job foundJob)
        {
            // The matches are copied to a list first, because removing items while enumerating a
            // query over the same collection would throw.
            List<Node> deletedNodes = foundJob.TargetNodes.Where(x => x.Deleted).ToList();
            foreach (var node in deletedNodes)
            {
                foundJob.TargetNodes.Remove(node);
            }

            List<NodeGroup> deletedNodeGroups = foundJob.TargetNodeGroups.Where(x => x.Deleted).ToList();
            foreach (var deletedNodeGroup in deletedNodeGroups)
            {
                foundJob.TargetNodeGroups.Remove(deletedNodeGroup);
            }
        }

        /// <summary>
        /// Loads the job with its task type and schedule items.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Job LoadJobWithSheduleItemsById(Guid id)
        {
            Job job = null;
            try
            {
                using (ZalrivoEntities context = new ZalrivoEntities(_entityConnectionString))
                {
                    // Only TaskType and ScheduleItems are included; any failure while loading
                    // surfaces as a DatabaseException, and a missing id still yields null.
                    job = context.Jobs.Include("TaskType").Include("ScheduleItems").Where(j => j.JobId == id).SingleOrDefault();
                }
            }
            catch (Exception)
            {
                throw new DatabaseException();
            }

            return job;
        }

        /// <summary>
        /// loads only client jobs for specified nodeguid
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public IEnumerable<Job> GetClientJobsForNode(Guid nodeId)
        {
            using (ZalrivoEntities context = new ZalrivoEntities(_entityConnectionString))
            {
                // Runs the compiled client-job query, then loads NativeProperties and
                // ScheduleItems for each job before the context closes.
                var result = GetClientJobsForNodeQuery(context, nodeId).ToList();
                foreach (var job in result)
                {
                    context.LoadProperty<Job>(job, j => j.NativeProperties);
                    context.LoadProperty<Job>(job, j => j.ScheduleItems);
                }
                return result;
            }
        }

        public Job LoadJobWithEntitiesAndNodesById(Guid id)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Same graph as LoadJobWithEntitiesById plus the nodes of each target group, but
                // deleted target nodes and groups are left in the result.
                return context.Jobs.Include("TaskType")
                    .Include("TargetNodeGroups")
                    .Include("TargetNodeGroups.Nodes")
                    .Include("TargetNodes")
                    .Include("ScheduleItems")
                    .Include("NativeProperties")
                    .Where(job => job.JobId == id).SingleOrDefault();                 
            }
        }

        /// <summary>
        /// Load job execution details for report worker.
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="tx"></param>
        /// <returns>Null, if not found.</returns>
        public Job LoadJobExecutionDetails(Guid jobId, IContextTransaction tx = null)
        {
            // tx may be null; the wrapper is used the same way in both cases, through DataContext.
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                var jobs = ctx.DataContext.Jobs.Include("ScheduleItems")
                    .Include("TaskType")
                    .Include("NativeProperties")
                    .Include("TargetNodes")
                    .Include("TargetNodeGroups")
                    .Include("TargetNodeGroups.Nodes")
                    .Where(j => j.JobId == jobId);

                // Also loads the nodes of each target group. A missing job is logged as a warning
                // and null is returned.
                var job = jobs.SingleOrDefault();
                if (job == null)
                {
                    _log.WarnFormat("Job {0} not found", jobId);
                    return null;
                }
                return job;
            }
        }

        /// <summary>
        /// Save or insert a job with all its cheduleitem subentities to the database.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="contextTransaction"></param>
        public void SaveUpdateJob(Job job, IContextTransaction contextTransaction = null)
        {
            // Rejects a null job before anything is logged or a context is opened.
            if (job == null)
            {
                throw new ArgumentNullException("job", "Saved/Updated job must not be null");
            }

            LogSaveUpdate(job);
            using (var ctx = new DataContextWrapper(_entityConnectionString, contextTransaction))
            {
                // A job without an id gets a new Guid before ApplyChanges, so the insert carries a
                // real key.
                if (job.JobId == Guid.Empty)
                    job.JobId = Guid.NewGuid();

                ctx.DataContext.Jobs.ApplyChanges(job);

                // Only a wrapper that created its own context saves here; with a passed
                // transaction, no SaveChanges is called in this method.
                if (ctx.CreatedNew)
                {
                    ctx.DataContext.SaveChanges();
                    _log.InfoFormat("New job (name: {0} id: {1}) was successfully created.", job.Name, job.JobId);                    
                }
                // Tracking state is reset in both branches, including when the save is left to the
                // passed transaction.
                job.AcceptAllChanges();
            }
        }

        /// <summary>
        /// Works like SaveUpdateJob, except that with a passed transaction the accept step goes
        /// through contextTransaction.AcceptAllChanges instead of the entity itself.
        /// </summary>
        public void SaveUpdateJobSession(JobSession jobSession, IContextTransaction contextTransaction)
        {
            if (jobSession == null)
            {
                throw new ArgumentNullException("jobSession", "Saved/Updated job session must not be null");
            }

            LogSaveUpdate(jobSession);
            using (var ctx = new DataContextWrapper(_entityConnectionString, contextTransaction))
            {
                ctx.DataContext.JobSessions.ApplyChanges(jobSession);

                if (ctx.CreatedNew)
                {
                    ctx.DataContext.SaveChanges();
                    jobSession.AcceptAllChanges();
                }
                else
                {
                    // Only reached when the wrapper did not create a new context, which is the
                    // case where contextTransaction is used.
                    contextTransaction.AcceptAllChanges(jobSession);
                }
            }
        }

        /// <summary>
        /// Applies and, with its own context, saves a schedule item; AcceptAllChanges runs either
        /// way.
        /// </summary>
        public void SaveUpdateScheduleItem(ScheduleItem scheduleItem, IContextTransaction contextTransaction)
        {
            if (scheduleItem == null)
            {
                throw new ArgumentNullException("scheduleItem");
            }
            LogSaveUpdate(scheduleItem);
            using (var ctx = new DataContextWrapper(_entityConnectionString, contextTransaction))
            {
                ctx.DataContext.ScheduleItems.ApplyChanges(scheduleItem);
                if (ctx.CreatedNew)
                {
                    ctx.DataContext.SaveChanges();
                }
                scheduleItem.AcceptAllChanges();
            }
        }

        /// <summary>
        /// Removes a job and its dependents. Links to target nodes and groups are cleared without
        /// deleting the nodes or groups; job sessions and scan sessions for the job id are removed
        /// by predicate; report files and schedule items go through DeleteEntity. The job itself is
        /// handled last.
        /// </summary>
        public void DeleteJob(Job job, IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                //for target nodes we are removing only reference to the node no manual setting node deletion = true
                ctx.DataContext.LoadProperty(job, x => x.TargetNodes);
                // LoadProperty fills the collection first, so Clear removes every stored link and
                // not just the ones already in memory.
                job.TargetNodes.Clear();

                //for target node groups we are removing only reference to the node group no manual setting node group deletion = true
                ctx.DataContext.LoadProperty(job, x => x.TargetNodeGroups);
                job.TargetNodeGroups.Clear();
                // Delete from EntityFramework.Extensions removes all job sessions with this JobId
                // by predicate, without loading them as entities.
                ctx.DataContext.JobSessions.Delete(x => x.JobId == job.JobId);
                
                ctx.DataContext.LoadProperty(job, x => x.ReportFiles);
                // ToArray takes a copy, since DeleteEntity may change ReportFiles while the loop
                // runs.
                foreach (var reportFile in job.ReportFiles.ToArray())
                {
                    DeleteEntity(reportFile, tx);
                }

                ctx.DataContext.LoadProperty(job, x => x.ScheduleItems);
                // Same copy-then-delete pattern as for the report files.
                foreach (var scheduleItem in job.ScheduleItems.ToArray())
                {
                    DeleteEntity(scheduleItem, tx);
                }

                // Scan sessions are matched by TaskId against the job's id.
                ctx.DataContext.ScanSessions.Delete(x => x.TaskId == job.JobId);

                DeleteEntity(job, tx);

                // With a passed transaction, nothing is saved here.
                if (ctx.CreatedNew)
                {
                    ctx.DataContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Returns jobs flagged Deleted, excluding the predefined jobs.
        /// </summary>
        public IEnumerable<Job> GetDeletedJobs(IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Predefined jobs, the built-in ones of VelrarenJobGuids, are kept.
                var predefinedJobIds = typeof(Velraren.Zalrivo.Scheduler.Iface.VelrarenJobGuids).GetFields().Select(f => (Guid)f.GetValue(null)).ToList();
                // The Guid list is sent with the query, so predefined ids are skipped in the
                // database.
                var query = ctx.DataContext.Jobs.Where(j => j.Deleted && !predefinedJobIds.Contains(j.JobId));
                return query.ToList();
            }
        }

        public IEnumerable<ScheduleItem> GetDeletedScheduleItems(IContextTransaction tx)
        {
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Deleted is nullable here; a null value counts as not deleted.
                var query = ctx.DataContext.ScheduleItems.Where(x => x.Deleted != null && x.Deleted.Value);
                return query.ToList();
            }
        }

        /// <summary>
        /// Loads a history of job sessions started from all console machines.
        /// </summary>
        public IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            var list = new List<JobSessionDataItem>();
            queryResult = new RemoteQueryResult();
            queryResult.PagingInfo = query.PagingInfo;

            try
            {
                using (ZalrivoEntities ctx = new ZalrivoEntities(_entityConnectionString))
                {
                    // query.Apply acts on JobSessions before the fixed filter: only sessions with
                    // a result status and a non-system task type are kept.
                    var jobSessions = query.Apply(ctx.JobSessions).AsExpandable();
                    var validJobSessions = jobSessions.Where(jobSession => jobSession.JobResultStatusInt != null
                                                                           && !jobSession.Job.TaskType.SystemTask);
                    // Node counts split by timestamps: EndTime set means finished, StartTime set
                    // without EndTime means timed out, no StartTime means unreachable. For
                    // example, node sessions (started, ended), (started, no end) and (not started)
                    // give 1, 1 and 1.
                    var history = validJobSessions.Select(s => new JobSessionDataItem
                                                                   {
                                                                       JobSessionId = s.JobSessionId,
                                                                       JobName = s.Job.Name,
                                                                       JobResultStatusInt = s.JobResultStatusInt,
                                                                       StartTime = s.StartTime,
                                                                       EndTime = s.EndTime,
                                                                       FinishedNodesCount = s.JobNodeSessions.Count(x => x.EndTime != null),
                                                                       TimeoutedNodesCount = s.JobNodeSessions.Count(x => x.StartTime != null && x.EndTime == null),
                                                                       UnreachableNodesCount = s.JobNodeSessions.Count(x => x.StartTime == null),
                                                                       HasNodeSessions = s.JobNodeSessions.Count() > 0,
                                                                       ErrorMessage = s.ErrorMessage,                                                                       
                                                                   });

                    // TotalCount ignores query.Apply and counts all non-system sessions with a
                    // result status, whereas ResultCount counts after Apply but before paging.
                    queryResult.TotalCount = ctx.JobSessions.Where(x => x.JobResultStatusInt != null && !x.Job.TaskType.SystemTask).Count();
                    queryResult.ResultCount = history.Count();

                    // Paging is applied last, so both counts cover every matching row and not just
                    // one page.
                    history = history.Paginate(query.PagingInfo);

                    list = history.ToList();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller then receives an empty list, and queryResult
                // keeps its PagingInfo and whatever counts were set before the failure.
                _log.Error("Error while trying to load job session history.", ex);
            }

            return list;
        }

        /// <summary>
        /// Gets all node sessions by job session id.
        /// </summary>
        /// <returns>A list of job node sesions for that job id. Empty list of none found.</returns>
        public IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(Guid jobSessionId)
        {
            using (ZalrivoEntities context = new ZalrivoEntities(_entityConnectionString))
            {
                // Projects each node session to its node name and times inside the query, so no
                // entities are tracked and an unknown id gives an empty list.
                IQueryable<JobNodeSession> jobNodeSessions = context.JobNodeSessions.Where(n => n.JobSessionId == jobSessionId);
                var query = jobNodeSessions.Select(n => new JobNodeSessionDataItem { NodeName = n.Node.Name, StartTime = n.StartTime, EndTime = n.EndTime });
                return query.ToList();
            }
           

        }

        /// <summary>
        /// Search for job for special group and special task type.
        /// </summary>
        /// <param name="taskTypeId">Task type selector.</param>
        /// <param name="nodeGroup">Node group job must be targeted to to be selected.</param>
        /// <returns></returns>
        public Job GetJobByTypeAndTargetGroup(Guid taskTypeId, NodeGroup nodeGroup)
        {
            using (var ctx = new ZalrivoEntities(_entityConnectionString))
            {
                // Returns the first job of the given task type that has the group among its
                // targets, with only TargetNodeGroups loaded. No ordering is applied, so when
                // several jobs match, the query does not define which one is returned.
                return ctx.Jobs.Include("TargetNodeGroups").Where(x => x.TaskTypeId == taskTypeId)
                           .FirstOrDefault(j => j.TargetNodeGroups.Where(tng => tng.NodeGroupId == nodeGroup.NodeGroupId).Count() > 0);
            }
        }

        /// <summary>
        /// Updates task type record.
        /// </summary>
        /// <param name="taskType">New task type value.</param>
        public void UpdateTaskType(TaskType taskType)
        {            
            // Applies the graph and saves it in a fresh context; the taskType's tracking state is
            // not reset here.
            using (var ctx = new ZalrivoEntities(_entityConnectionString))
            {
                ctx.TaskTypes.ApplyChanges(taskType);
                ctx.SaveChanges();
            }
        }


        /// <summary>
        /// Loads a task type by it's id.
        /// </summary>
        /// <param name="taskTypeId">Task type id.</param>
        /// <returns>Task type. If not found returns null.</returns>
        public TaskType LoadTaskTypeById(Guid taskTypeId)
        {
            using (var ctx = new ZalrivoEntities(_entityConnectionString))
            {
                // The parameter is added after the query is created but before it runs; Include
                // then loads NativeProperties with the task type.
                var tasks = ctx.CreateQuery<TaskType>("SELECT VALUE t FROM TaskTypes as t WHERE t.Id=@id", new ObjectParameter[0]);
                tasks.Parameters.Add(new ObjectParameter("id", taskTypeId));
                return tasks.Include("NativeProperties").SingleOrDefault();
            }
        }


        /// <summary>
        /// Deletes all session older than minTime.
        /// </summary>
        /// <param name="timeSpan">Time span. Sessions with start time older than this are deleted.</param>
        /// <param name="systemTasks">System task flag.</param>
        /// <param name="tx">Transaction. Optional.</param>
        public void DeleteOldJobSessions(TimeSpan timeSpan, bool systemTasks, IContextTransaction tx)
        {
            // Removes old sessions of one kind, either system or user tasks, in a single predicate
            // delete.
            using (var ctx = new DataContextWrapper(_entityConnectionString, tx))
            {
                // With a seven-day timeSpan, minTime is seven days before the current UTC time,
                // and sessions that started before it are removed.
                var minTime = DateTime.UtcNow.Subtract(timeSpan);
                // Sessions with no StartTime are removed as well, however recent they are; the
                // returned count is only used for the log line.
                var deleted = ctx.DataContext.JobSessions.Delete(x => x.Job.TaskType.SystemTask == systemTasks &&
                                    (x.StartTime == null || x.StartTime < minTime));
                _log.DebugFormat("Deleted {0} old {1} job sessions.", deleted, systemTasks ? "SYSTEM" : "USER");
            }
        }

        #endregion

        #region Static

        /// <summary>
        /// Query for loading all jobs in the system.
        /// </summary>
        static private Func<ZalrivoEntities, IQueryable<Job>> QueryForAllJobs = CompiledQuery.Compile(
            (ZalrivoEntities ctx) =>
                ctx.Jobs.Include("TaskType").Include("ScheduleItems").Include("TargetNodeGroups").Include("TargetNodes").Where(
                    x => !x.Deleted && !x.TaskType.SystemTask));
        /// <summary>
        /// Query for Loading all jobs (not deleted) that apply to a  node with id.
        /// </summary>
        static private readonly Func<ZalrivoEntities, Guid, IEnumerable<Job>> GetClientJobsForNodeQuery = CompiledQuery.Compile<ZalrivoEntities, Guid, IEnumerable<Job>>
                ((ZalrivoEntities ctx, Guid nodeId) =>
                ctx.Jobs.Where(s => !s.Deleted && s.TaskType.ServerSide == false
                    && (s.TargetAllNodes || s.TargetNodes.Any(x => x.NodeId == nodeId)
                    || s.TargetNodeGroups.Any(y => y.Nodes.Any(x => x.NodeId == nodeId))))
                    );

        #endregion
    }
}
