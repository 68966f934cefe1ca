#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Scheduler.Core.Helper;
using Velraren.Zalrivo.Util;
using ProgressEventArgs = Velraren.Zalrivo.Scheduler.Iface.ProgressEventArgs;
using log4net;

#endregion

namespace Velraren.Zalrivo.Scheduler.Core
{
    /// <summary>
    /// Scheduler is the main service class of the Server Backup and Control.
    /// It is an implementation of the SchedulerIface interface and is
    /// started as a kernel of the ZALRIVO. It has a number of tasks - the main
    /// (and the most important one) is to take a job from database and
    /// process it. 
    /// To do this the Scheduler must incorporate all the selected computers
    /// from the topology subsystem, map the task type to the executable
    /// task class, make this task to execute (in separate thread) and monitor
    /// the progress of task execution. Besides this, maintaining and providing
    /// an interface to CRUDS a job is another task. This also includes saving 
    /// the task types to the database, so it can provide them to the SBCs GUI.
    /// </summary>
    public sealed class Scheduler : Iface.IScheduler
    {
        #region Constants

        /// <summary>
        /// Specifies the time in milliseconds the scheduler's threads are granted
        /// to do their shutdown. It means that the scheduler will wait for this
        /// time to elapsed before aborting.
        /// </summary>
        private const int SchedulerShutdownTimeout = 5000;

        #endregion

        #region Variables

        /// <summary>
        /// ManualResetEvent object used to signal a worker threads to stop their execution.
        /// </summary>
        private readonly ManualResetEvent _schedulerStop;

        /// <summary>
        /// Thread that synchronize the execution of tasks;
        /// </summary>
        private readonly Thread _schedulerThread;

        /// <summary>
        /// Contains the Scheduler configuration constants.
        /// </summary>
        private readonly SchedulerConfigurationClass _schedulerConfiguration;

        /// <summary>
        /// Threads of the scheduler. When some job is about to run, the scheduler's main
        /// thread will unroll it in a new thread. The maximum number of the threads the
        /// scheduler could take at one time is given by the SchedulerMaximumWorkers in
        /// the constants file.
        /// </summary>
        private readonly Thread[] _workers;

        /// <summary>
        /// Gives the priority to the running tasks. The task that is placed as first
        /// in the dictionary is executed by the scheduler. When there are more tasks
        /// that could be run in the observed intervals, they placed in this dictionary;
        /// the key is the reference to some JobClass or inheritor instance. The value
        /// (may be empty) gives the information about the device that is currently
        /// executing the job.
        /// </summary>
        private readonly Dictionary<Tuple<Job, ScheduleItem>, string> _executionStateQueue;

        /// <summary>
        /// Dictionary of monitors with job id as a key.
        /// </summary>
        private readonly Dictionary<Guid, TaskProgressMonitor> _monitors;

        /// <summary>
        /// Holds the job, schedule item and task type data the scheduler reads and saves.
        /// </summary>
        private readonly ISchedulerDatabase _schedulerDatabase;

        /// <summary>
        /// Catalog instance.
        /// </summary>
        private IComputerCatalog _catalog;

        /// <summary>
        /// License Provider instance.
        /// </summary>
        private ILicenceProvider _licenceProvider;

        /// <summary>
        /// Object to lock the jobs manipulations (not a particular job).
        /// </summary>
        private readonly object _jobsTableLock;

        /// <summary>
        /// Database (provider).
        /// </summary>
        private readonly IZalrivoDatabase _database;

        /// <summary>
        /// Reference to system message manager.
        /// </summary>
        private ISystemMessageManager _systemMessageManager;

        /// <summary>
        /// Reference to engine locator
        /// </summary>
        private Iface.IEngineLocator _engineLocator;

        /// <summary>
        /// Shares the _monitors dictionary with the scheduler, so both see the same running jobs.
        /// </summary>
        private readonly TaskProgressMonitorVisitor _progressMonitorVisitor;

        /// <summary>
        /// Gets the stop event and is flushed whenever a monitor is removed.
        /// </summary>
        private readonly CacheMediator _cacheMediator;

        /// <summary>
        /// Builds the executable task for jobs whose task type is server side.
        /// </summary>
        private readonly IServerExecutableJobFactory _serverJobFactory;

        /// <summary>
        /// Builds the executable task that sends a job to its target nodes through the engine
        /// locator.
        /// </summary>
        private readonly IClientExecutableJobFactory _clientJobFactory;

        /// <summary>
        /// Event invoked when job status has changed.
        /// </summary>
        public event JobChangeDelegate JobProgressChange;

        #endregion

        #region Private methods

        /// <summary>
        /// One logger for the class, named after the declaring type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);


        #endregion

        #region Public methods

        #region IScheduler Members

        /// <summary>
        /// Initializes the scheduler with the given catalog. Also starts the scheduler
        /// thread. This method is called from the KernelInstance.StartModule after
        /// the module is created (via the constructor).
        /// </summary>
        /// <param name="catalog">Catalog to be used by the scheduler for obtaining
        /// information about environment in which it work (computers, computer
        /// groups).</param>
        /// <param name="licenceProvider">License Provider</param>
        /// <param name="engineLocator">reference to engine locator</param>
        /// <param name="systemMessageManager">reference to system message manager</param>
        public void Initialize(IComputerCatalog catalog, ILicenceProvider licenceProvider, Iface.IEngineLocator engineLocator, ISystemMessageManager systemMessageManager)
        {
            // Only the catalog is required. The other providers may be null, but a null engine
            // locator means the scheduler thread never starts.
            if (catalog == null)
            {
                throw new ArgumentNullException("catalog",
                    "You must pass a valid catalog instance");
            }

            _catalog = catalog;
            _licenceProvider = licenceProvider;
            _engineLocator = engineLocator;
            _systemMessageManager = systemMessageManager;
            
            for (int i = 0; i < _workers.Length; ++i)
            {
                _workers[i] = new Thread(SchedulerWorkerThread) { IsBackground = true, Name = "SchedulerWorker" + i };
                _workers[i].Start();
            }

            // Workers always start, but jobs are only queued by the scheduler thread, which starts
            // only when an engine locator is present.
            if (_engineLocator != null)
            {
                _schedulerThread.Start();
            }
        }

        /// <summary>
        /// Returns an array of the all available backup tasks.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Job> GetAllJobs()
        {
            IList<Job> result = new List<Job>();
            IEnumerable<Job> allVisibleJobs = _schedulerDatabase.AllVisibleJobs;

            lock (_monitors)
            {
                foreach (Job job in allVisibleJobs)
                {
                    // A running job is returned as the monitor's copy, so callers see its live
                    // status and progress rather than the stored row.
                    if (_monitors.ContainsKey(job.JobId))
                    {
                        result.Add(_monitors[job.JobId].ManagedJob);
                    }
                    else
                    {
                        result.Add(job);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets an array of the tasks types.
        /// </summary>
        public IEnumerable<TaskType> TasksTypes
        {
            get
            {
                return _schedulerDatabase.TaskTypes;
            }
        }

        /// <summary>
        /// Gets the tasks types together with their default native properties.
        /// </summary>
        public IEnumerable<TaskType> TasksTypesWithNativeProperties
        {
            get
            {
                return _schedulerDatabase.TaskTypesWithNativeProperties;
            }
        }

        /// <summary>
        /// Creates the executable task of a server side job through the server job factory; null
        /// when the task type's class cannot be created.
        /// </summary>
        /// <param name="job">Job whose task type gives the class to create.</param>
        public ITask CreateJobRuntime(Job job)
        {
            return _serverJobFactory.CreateServerExecutableJob(job);
        }

        /// <summary>
        /// Gets the current families of the tasks.
        /// </summary>
        public String[] Families
        {
            get
            {
                try
                {
                    // System tasks are hidden, and each family is listed once even when it has
                    // several task types.
                    return TasksTypes
                        .Where(tt => !tt.SystemTask)
                        .Select(tt => tt.Family)
                        .Distinct()
                        .ToArray();
                }
                catch (Exception ex)
                {
                    _log.Error("Problem enumerating job type families.", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the execution context of the job.
        /// </summary>
        public IPluginContext Context
        {
            get
            {
                return new PluginContext(_catalog, _database, 
                    _licenceProvider, _systemMessageManager);
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// Initializes the members with the default (empty) values and 
        /// loads the job types from their classes. The job types loads
        /// from the classes that resides in the current directory (ZALRIVO Kernel)
        /// and the classes should start with the "Velraren.Zalrivo.Scheduler.Tasks.(Server|Client)*".
        /// The files should be named the same as the class and has an ".dll" extension;
        /// they all should be appropriately marked with the TaskStartup attribute.
        /// </summary>
        /// <param name="database">Database where job types are loaded from.</param>
        public Scheduler(IZalrivoDatabase database) : this(database, new ServerExecutableJobFactory(new PluginLoader<ITaskDescription>(Assembly.GetExecutingAssembly().Location, PluginLoaderExcludes.Excludes)))
        {
        }

        /// <summary>
        /// Takes a server job factory so the task plugins can be supplied from outside. The client
        /// job factory is always created here.
        /// </summary>
        public Scheduler(IZalrivoDatabase database, IServerExecutableJobFactory serverJobFactory)
        {
            if (database == null)
            {
                throw new ArgumentNullException();
            }
            // The scheduler database is taken from the given database once and kept for the life
            // of the scheduler.
            _schedulerDatabase = database.SchedulerDatabase;
            _database = database;

            _jobsTableLock = new Object();
            _schedulerConfiguration = new SchedulerConfigurationClass();

            _serverJobFactory = serverJobFactory;
            _clientJobFactory = new ClientExecutableJobFactory();
            _executionStateQueue = new Dictionary<Tuple<Job, ScheduleItem>, string>();
            _schedulerStop = new ManualResetEvent(false);
            _monitors = new Dictionary<Guid, TaskProgressMonitor>();

            _progressMonitorVisitor = new TaskProgressMonitorVisitor(_monitors, _schedulerDatabase);

            var schedulerWorkerMax = _schedulerConfiguration.SchedulerMaximumWorkers;
            // A non-positive SchedulerMaximumWorkers gives zero workers, so no queued job is ever
            // run.
            var maxThreads = schedulerWorkerMax > 0 ? schedulerWorkerMax : 0;
            _workers = new Thread[maxThreads];
            _schedulerThread = new Thread(SchedulerThread)
            { Name = "Scheduler", IsBackground = true };

            _cacheMediator = new CacheMediator(_schedulerStop, _progressMonitorVisitor, _database, _schedulerConfiguration);
        }

        /// <summary>
        /// Scheduler's worker thread. Each time some task is finished it seeks for the
        /// next available task. When the next task is found it is started in the separate thread.
        /// </summary>
        private void SchedulerWorkerThread()
        {
            _log.Info("Starting scheduler worker thread");
            while (true)
            {
                
                // The stop event also serves as the polling delay: each iteration waits
                // SchedulerThreadWait ms unless shutdown is signalled first.
                if(_schedulerStop.WaitOne(_schedulerConfiguration.SchedulerThreadWait)) 
                {
                    _log.Info("Worker received shutdown signal.");
                    break;
                }

                try
                {
                    Tuple<Job, ScheduleItem> jobScheduleItemTuple = null;
                    lock (_executionStateQueue)
                    {
                        if (_executionStateQueue.Count > 0)
                        {
                            foreach (var kvPair in _executionStateQueue)
                            {
                                if (String.IsNullOrEmpty(kvPair.Value))
                                {
                                    // Marking the entry with this worker's name claims it while
                                    // the queue is locked, so no other worker takes the same job.
                                    // The entry stays in the queue until JobExecutionFinalized
                                    // removes it, and while it is there ProcessJobs will not queue
                                    // the same job again.
                                    _executionStateQueue[kvPair.Key] = Thread.CurrentThread.Name;
                                    jobScheduleItemTuple = kvPair.Key;
                                    break;
                                }
                            }
                        }
                    }

                    // No unclaimed entry means there is nothing to do until the next poll.
                    if (jobScheduleItemTuple == null || jobScheduleItemTuple.Item1 == null)
                    {
                        continue;
                    }

                    Job job = jobScheduleItemTuple.Item1;
                    
                    _log.Debug("Task " + job.Name + " signals execution time...");
                    
                    //Notifies that the specific task is about to run.
                    job.StartTracking();
                    if (job.TaskType.ServerSide)
                    {
                        // Trigger Job's server side execute method
                        RunServerSideJob(job, jobScheduleItemTuple.Item2);
                    }
                    else
                    {
                        // Client-side jobs need the engine locator. The exception is caught and
                        // logged by the handler below, and the claimed queue entry is left in
                        // place.
                        if (_engineLocator == null)
                        {
                            _log.Fatal("No client surrogate found! Can't run client side job.");
                            throw new ApplicationException("ClientSurrogate not found.");
                        }
                        // Send Job to ClientSurrogate for execution
                        RunClientSideJob(job, jobScheduleItemTuple.Item2);
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Error encountered while processing tasks.", ex);
                }
            }
        }

        /// <summary>
        /// Runs job on client side by calling ExecuteClient task method.
        /// </summary>
        /// <param name="job">Job that should be run.</param>
        /// <param name="triggerItem">ScheduleItem of the job.</param>
        private void RunClientSideJob(Job job, ScheduleItem triggerItem)
        {
            _log.Debug("Requesting clients to run job: " + job.Name);

            bool abortRequested = false;
            try
            {
                IEnumerable<Node> allNodes = _catalog.NodesWithOperatingSystemAndGroups;
                // A job with TargetAllNodes runs on every catalog node; otherwise it runs only on
                // its own targeted nodes and groups.
                IEnumerable<Node> targetNodes = job.TargetAllNodes ? allNodes : job.GetTargetedNodes();

                RunJobCommon(job, triggerItem, targetNodes);

                ITask executableTask = _clientJobFactory.CreateExecutableJob(
                    _engineLocator, targetNodes, job);

                // Register in progress monitor.
                TaskProgressMonitor monitor = PrepareJobForExecution(job, triggerItem);
                // Reports 0% once the monitor exists. Progress sent before PrepareJobForExecution
                // would find no monitor and be dropped.
                NotifyTaskProgress(Guid.Empty, job.JobId, 0);

                try
                {
                    executableTask.Progressed += HandleClientProgress;

                    executableTask.Execute(job, Context);
                }
                finally
                {
                    executableTask.Progressed -= HandleClientProgress;
                }

                // waits for computers completition.
                while (!monitor.IsComplete)
                {
                    // Check if service is requested to stop
                    if (_schedulerStop.WaitOne(500))
                    {
                        // Stop was requested. Stop waiting for the task to complete.
                        _log.Warn("Stop was signalled while a task was running.");
                        return;
                    }
                }

                // task execution has finished so the task state has to be reset
                UpdateTaskState(job, monitor.IsComplete);

                EvaluateTaskResult(job, monitor.IsTimelimitExceeded, monitor.ForceStopped);
            }
            catch (Exception ex)
            {
                // Rethrown as TaskException. The worker loop only logs it, and the finally block
                // marks the session FAIL.
                abortRequested = true;
                _log.Error("Error during client side job execution.", ex);
                throw new TaskException(ex);
            }
            finally
            {
                JobExecutionFinalized(abortRequested, job);
            }
        }

        /// <summary>
        /// Runs Job for both ClientSide and ServerSide Jobs.
        /// </summary>
        /// <param name="job">Job that should be run.</param>
        /// <param name="triggerItem">ScheduleItem of the job.</param>
        /// <param name="targetNodes">targeted nodes</param>
        private void RunJobCommon(Job job, ScheduleItem triggerItem, IEnumerable<Node> targetNodes)
        {
            DateTime now = DateTime.UtcNow;
            // The session and the last-execution time share one UTC timestamp. Server jobs pass
            // null nodes because they run only on the server.
            job.CreateSession(targetNodes, now);
            triggerItem.UpdateLastExecution(now);
        }
        
        /// <summary>
        /// Prepares task for execution. Persists changes to db including the new session.
        /// Create monitor for progress tracking.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="triggerItem"></param>
        /// <returns></returns>
        private TaskProgressMonitor PrepareJobForExecution(Job job, ScheduleItem triggerItem)
        {
            lock (_jobsTableLock)
            {
                _database.SchedulerDatabase.SaveUpdateJob(job);
                _database.SchedulerDatabase.SaveUpdateScheduleItem(triggerItem);
            }

            // A leftover monitor would mean two sessions of the same job running at once. Failing
            // here happens before a second monitor replaces the first.
            if (GetProgressMonitor(job) != null)
            {
                throw new InvalidOperationException("Task progress monitor shouldn't exist when invoking new job session");
            }
            return CreateProgressMonitor(job, triggerItem);
        }

        private void ExecutionQueueRemoveJob(Job job)
        {
            _log.DebugFormat("Removing job {0} from the execution queue", job.Name);
            lock (_executionStateQueue)
            {
                IEnumerable<Tuple<Job, ScheduleItem>> removeSchedule =
                    _executionStateQueue.Keys.Where(e => e.Item1.JobId == job.JobId);
                // Single expects exactly one queued entry for the job id. If there are none, or
                // more than one, it throws while the queue lock is held.
                _executionStateQueue.Remove(removeSchedule.Single());
            }
        }

        /// <summary>
        /// Run Job that is executed on the server side.
        /// Jobs execution logic is implemented in the ServerJob method of the job class.
        /// </summary>
        /// <param name="job">Job to execute.</param>
        /// <param name="triggerItem">ScheduleItem of the job.</param>
        private void RunServerSideJob(Job job, ScheduleItem triggerItem)
        {
            bool abortRequested = false;
            try
            {
                _log.DebugFormat("Executing job {0}.", job.Name);
                
                RunJobCommon(job, triggerItem, null);

                ITask executableTask = _serverJobFactory.CreateServerExecutableJob(job);

                TaskProgressMonitor monitor = PrepareJobForExecution(job, triggerItem);

                try
                {
                    executableTask.Progressed += HandleServerProgress;

                    // Server runs start at 1%, and the finally block always reports 100%, even
                    // when Execute throws. The monitor is still registered at that point, so the
                    // report is not ignored.
                    NotifyTaskProgress(Guid.Empty, job.JobId, 1);
                    
                    _log.DebugFormat("Starting execution of job {0}", job.Name);
                    executableTask.Execute(job, Context);
                    _log.DebugFormat("Finished execution of job {0}", job.Name);
                }
                finally
                {
                    NotifyTaskProgress(Guid.Empty, job.JobId, 100);
                }

                executableTask.Progressed -= HandleServerProgress;

                EvaluateTaskResult(job, monitor.IsTimelimitExceeded, false);
                _log.Info("Job has finished execution.");
            }
            catch (TaskException ex)
            {
                // TaskException is rethrown unwrapped, so it is not nested in a second
                // TaskException.
                abortRequested = true;
                _log.Error("Error during server side job execution.", ex);
                throw;
            }
            catch (Exception ex)
            {
                abortRequested = true;
                _log.Error("Error during server side job execution.", ex);
                throw new TaskException(ex);
            }
            finally
            {
                JobExecutionFinalized(abortRequested, job);
            }
        }

        private void HandleServerProgress(object sender, ProgressEventArgs eventArgs)
        {
            NotifyTaskProgress(Guid.Empty, eventArgs.JobGuid, eventArgs.Progress);
        }

        /// <summary>
        /// Hadles server aggregated client progress (obviously via events).
        /// It does the job progress recalculation but it doesn't
        /// cares about jobs state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleClientProgress(object sender, ProgressEventArgs e)
        {
            TaskProgressMonitor monitor = GetProgressMonitor(e.JobGuid, null);
            // Client progress arrives already aggregated for all clients, so it is recorded under
            // AllClients and does not change the job state.
            monitor.UpdateProgressAndTime(TaskProgressMonitor.AllClients, e.Progress);
        }

        private void JobExecutionFinalized(bool errorOccured, Job job)
        {
            try
            {
                if (errorOccured)
                {
                    // Any exception during the run forces the Idle state and a FAIL result before
                    // the session is saved.
                    UpdateTaskState(job, true);
                    job.LastSession.ResultStatus = TaskResultStatus.FAIL;
                    JobProgressChange(job, JobChangeType.ResultStatusUpdated);
                }

                _log.DebugFormat("Saving session execution {0} for job {1}", job.LastSession.JobSessionId, job.Name);
                lock (_jobsTableLock)
                {
                    _schedulerDatabase.SaveUpdateJob(job);
                }
            }
            finally
            {
                // Queue and monitor cleanup sit in finally, so they run even if the state update
                // or the save throws. This lets the job be queued again.
                ExecutionQueueRemoveJob(job);
                RemoveProgressMonitor(job);
            }
        }

        /// <summary>
        /// The main scheduler's thread. For each iteration goes through all jobs in
        /// the database looking for an execution times of the job. When some job
        /// is marked for execution its state is put into the _executionStateQueue queue
        /// and is then processed by the worker threads; they can harvest only one
        /// job at the time (with the monitor).
        /// </summary>
        private void SchedulerThread()
        {
            _log.Info("Scheduler thread has been started.");
            while (true)
            {
                if (_schedulerStop.WaitOne(_schedulerConfiguration.SchedulerThreadWait))
                {
                    _log.Info("Scheduler thread received a shutting down signal.");
                    break;
                }
                try
                {
                    // Job processing holds _jobsTableLock, so job saves in PrepareJobForExecution
                    // and JobExecutionFinalized wait until a scheduling pass finishes.
                    lock (_jobsTableLock)
                    {
                        var jobs = _schedulerDatabase.ProcessingJobs;
                        ProcessJobs(jobs);
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Error processing jobs in SchedulerThread.", ex);
                }
            }
        }

        public void ProcessJobs(IEnumerable<Job> jobs)
        {
            lock (jobs)
            {
                foreach (Job job in jobs)
                {
                    ScheduleItem sdi = job.ActiveSchedulerItem();

                    // A job with no schedule item due is only saved when checking it has marked a
                    // schedule item as Modified.
                    if (sdi == null)
                    {
                        if (job.ScheduleItems.Any(sdits => sdits.ChangeTracker.State == ObjectState.Modified))
                        {
                            _log.Debug("Check has actually modified the job schedule.");
                            PersistUpdatedSchedule(job);
                        }
                        continue;
                    }

                    lock (_executionStateQueue)
                    {
                        var toExecute = _executionStateQueue;

                        // Any entry with the same JobId, whether waiting or already claimed, means
                        // the job is queued or running, so it is not added a second time.
                        if (toExecute.Where(esq => esq.Key.Item1.JobId == job.JobId).Count() > 0)
                        {
                            continue;
                        }
                        _log.Debug("Adding job" + job.Name + " to the execution queue.");
                        // The queued job is a freshly loaded copy with its execution details, not
                        // the instance from ProcessingJobs. A value of String.Empty marks the
                        // entry as not yet claimed by a worker.
                        _executionStateQueue.Add(new Tuple<Job, ScheduleItem>(_schedulerDatabase.LoadJobExecutionDetails(job.JobId), sdi), String.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// From given task types provider retrieves all available task types, with their default
        /// native properties, which a new job of the type copies.
        /// </summary>
        public TaskType[] GetTaskTypes(String family)
        {
            return TasksTypesWithNativeProperties
                .Where(tt => tt.Family == family && !tt.SystemTask)
                .ToArray();
       }

        /// <summary>
        /// Adds the job to the database. Sets its ID to the value received from the 
        /// the database.
        /// </summary>
        /// <param name="job"></param>
        public bool AddJob(Job job)
        {
            if (job == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                _schedulerDatabase.SaveUpdateJob(job);
            }
            catch (Exception ex)
            {
                _log.Error("Error saving job to the database.", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the job from the database.
        /// </summary>
        /// <param name="job">Job to be removed.</param>
        public bool RemoveJob(Job job)
        {
            if (job == null)
            {
                return false;
            }

            try
            {
                // Deletion only sets the Deleted flag and saves the job; the row stays in the
                // database.
                job.Deleted = true;
                _schedulerDatabase.SaveUpdateJob(job);
            }
            catch (Exception ex)
            {
                _log.Error("Error while deleting a job.", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the information about the job description in the database.
        /// </summary>
        /// <param name="job">Job to be updated.</param>
        public bool UpdateJob(Job job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            try
            {
                if (job.TaskType != null && job.TaskType.ServerSide)
                {
                    // Server-side jobs never target all nodes; the flag is cleared before saving.
                    job.TargetAllNodes = false;
                }
                PersistUpdatedSchedule(job);
            }
            catch (Exception ex)
            {
                _log.Error("Error while updating \"" + job.Name + "\" to the database.", ex);
                return false;
            }

            return true;
        }

        private void PersistUpdatedSchedule(Job job)
        {
            lock (job)
            {
                _schedulerDatabase.SaveUpdateJob(job);
            }
        }

        /// <summary>
        /// Loads the job with all the dependencies by its id.
        /// </summary>
        /// <param name="id">ID of the job.</param>
        /// <returns>Job with the given id or null if the job cannot be loaded.</returns>
        public Job GetJobById(Guid id)
        {
            if (id == Guid.Empty)
            {
                throw new ArgumentException("id cannot be empty");
            }
            try
            {
                return _schedulerDatabase.LoadJobWithEntitiesById(id);
            }
            catch (Exception ex)
            {
                _log.Error("Error while retrieving Job by id", ex);
                return null;
            }
        }

        /// <summary>
        /// Update Job state from client jobs.
        /// </summary>
        /// <param name="changedJob">changed job</param>
        public void UpdateClientJob(Job changedJob)
        {
            UpdateJob(changedJob);
            // Only a client update reporting Idle removes the job's queue entry, so other
            // statuses keep the job claimed.
            if (changedJob.Status != TaskStatus.Idle)
            {
                return;
            }
            ExecutionQueueRemoveJob(changedJob);
        }

        /// <summary>
        /// Stops the scheduler thread (only the scheduler). If the operation takes
        /// longer then the specified in the SchedulerShutdownTimeout (in milliseconds),
        /// attempt to abort will me made.
        /// </summary>
        public void Stop()
        {
            _log.Info("Stopping the scheduler thread...");
            _schedulerStop.Set();

            for (int i = 0; i < _workers.Length; ++i)
            {
                try
                {
                    if (_workers[i] != null && _workers[i].IsAlive)
                    {
                        // Each worker gets up to SchedulerShutdownTimeout ms (5000) to finish its
                        // loop before it is aborted. With N workers, the total wait can reach N ×
                        // 5 s plus the scheduler thread's wait.
                        if (!_workers[i].Join(SchedulerShutdownTimeout))
                        {
                            _workers[i].Abort();
                        }
                        _workers[i] = null;
                    }
                }

                catch (Exception ex)
                {
                    _log.Warn("Worker not stopped during shutdown.", ex);
                }
            }
            // The scheduler thread may never have been started when the engine locator was null;
            // IsAlive is false then, and the join is skipped.
            if (_schedulerThread.IsAlive)
            {
                if (_schedulerThread.Join(SchedulerShutdownTimeout))
                {
                    return;
                }

                _log.Error(String.Format("Error shutting down the scheduler thread within a specified timeout of {0}ms. Aborting...",
                    SchedulerShutdownTimeout));
                _schedulerThread.Abort();
            }
        }

        /// <summary>
        /// Notify client where the task if currently on, and its overal progress.
        /// </summary>
        /// <param name="sourceId">id of notifier</param>
        /// <param name="taskGUID">task id</param>
        /// <param name="percent">integer between 0 and 100</param>
        public void NotifyTaskProgress(Guid sourceId, Guid taskGUID, long percent)
        {
            TaskProgressMonitor monitor = GetProgressMonitor(taskGUID, null);
            if (monitor != null)
            {
                lock (monitor)
                {
                    // After JobExecutionFinalized removes the monitor, progress that arrives late
                    // is ignored. This check runs under the monitor lock, so it cannot interleave
                    // with the update below.
                    if (!IsActive(monitor))
                    {
                        return;
                    }
                    if (_log.IsDebugEnabled)
                    {
                        if (sourceId != Guid.Empty)
                        {
                            _log.DebugFormat("Task {0} being executed on node {1} has notified progress {2}", taskGUID, sourceId, percent);
                        }
                        else
                        {
                            _log.DebugFormat("Task {0} has notified progress {1}", taskGUID, percent);
                        }
                    }
                    Job job = monitor.UpdateProgressAndTime(sourceId, (int)percent);

                    UpdateTaskState(job, monitor.IsComplete);
                }
            }
            else
            {
                _log.DebugFormat("There is no active progress monitor for task {0}", taskGUID);
            }
        }

        /// <summary>
        /// Run job immediately (ad-hoc, not scheduled)
        /// </summary>
        /// <param name="jobId"></param>
        public Job RunJob(Guid jobId)
        {
            // Status is set to RunPending on the loaded job, which is not saved here. Only the new
            // schedule item is persisted.
            Job job = GetJobById(jobId);
            //set to pending
            job.Status = TaskStatus.RunPending;

            //take existing schedule item for timespan
            ScheduleItem si = job.ScheduleItems.Where(s => !s.IsSystemManaged).FirstOrDefault();
            // An ad-hoc run reuses the time span of the first schedule item that is not system
            // managed, or DefaultDuration if the job has none.
            TimeSpan span = si != null ? si.Span : ScheduleItem.DefaultDuration;


            // The Immediatelly, system-managed item is what makes the scheduler thread pick the job
            // up on its next pass; this method does not run it directly.
            var adHocSchedule = new ScheduleItem { Reoccurence = ReoccurencePattern.Immediatelly, IsSystemManaged = true, Span = span, Job = job };
            _database.SchedulerDatabase.SaveUpdateScheduleItem(adHocSchedule);
            return job;
        }

        /// <summary>
        /// Try stopping a running job
        /// </summary>
        /// <param name="jobId">running job to be stopped</param>
        public void TryStopJob(Guid jobId)
        {
            _log.DebugFormat("Trying to stop job identified by {0}", jobId);

            TaskProgressMonitor monitor = GetProgressMonitor(jobId, null);

            if (monitor == null)
            {
                _log.Debug("No progress monitor found, there is nothing to stop");
                return;
            }

            lock (monitor)
            {
                // A monitor that has already been removed belongs to a finished run, so there is
                // nothing to stop.
                if (!IsActive(monitor))
                {
                    return;
                }

                Job job = monitor.ManagedJob;

                // A stop request goes to the same nodes the run targeted. ForceStop then makes the
                // client run end with a STOPPED result.
                IEnumerable<Node> allNodes = _catalog.NodesWithOperatingSystemAndGroups;
                IEnumerable<Node> targetNodes = job.TargetAllNodes ? allNodes : job.GetTargetedNodes();

                ITask executableTask = _clientJobFactory.CreateExecutableJob(
                    _engineLocator, targetNodes, job);

                executableTask.TryStop(job, Context);

                monitor.ForceStop();
            }
        }

        /// <summary>
        /// Dynamically create a definition of a system job
        /// </summary>
        /// <param name="taskTypeId"></param>
        /// <param name="nodeGroup"></param>
        /// <returns></returns>
        public Guid GetOrCreateJobByTypeAndGroup(Guid taskTypeId, NodeGroup nodeGroup)
        {
            // An existing job for the same task type and group is reused, so repeated calls return
            // the same id.
            Job j = _database.SchedulerDatabase.GetJobByTypeAndTargetGroup(taskTypeId, nodeGroup);

            if (j == null)
            {
                // The generated name is cut to its first 50 characters, for example a 70-character
                // name keeps characters 0 to 49.
                string name = string.Format("{0} for group {1}", taskTypeId, nodeGroup.Name);

                //make a new job passed with group and task
                j = new Job
                    {
                        JobId = Guid.NewGuid(),
                        TargetAllNodes = false,
                        TaskTypeId = taskTypeId,
                        Name = name.Length > 50 ? name.Substring(0, 50) : name,
                        Notes = "System/internal job"
                    };
                j.TargetNodeGroups.Add(nodeGroup);

                _database.SchedulerDatabase.SaveUpdateJob(j);
            }

            return j.JobId;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Update the result state of this Job.
        /// </summary>
        /// <param name="job">task with definition</param>
        /// <param name="isComplete">state</param>
        private void UpdateTaskState(Job job, bool isComplete)
        {
            if (!isComplete)
            {
                if (job.TaskType.ServerSide)
                {
                    job.Status = TaskStatus.Running;    
                }
                else
                {
                    IEnumerable<JobNodeSession> currentSessions =
                        job.LastSession.JobNodeSessions.Where(s => s.StartTime != null && s.EndTime == null);
                    // A client job counts as Running only while at least one node session has
                    // started and not yet ended. Otherwise it is RunPending, for example while it
                    // waits for nodes to pick it up.
                    job.Status = currentSessions.Count() > 0 ? TaskStatus.Running : TaskStatus.RunPending;
                }
            }
            else
            {
                job.Status = TaskStatus.Idle;
            }
            _log.DebugFormat("State of the job {0} has been updated to {1}", job.Name, job.Status);
            JobProgressChange(job, JobChangeType.StatusUpdated);
        }

        private void EvaluateTaskResult(Job job, bool timelimitExceeded, bool forceStopped)
        {
            if (job.TaskType.ServerSide)
            {
                // Server-side results depend only on the time limit, because reaching this line
                // means Execute returned without throwing.
                job.LastSession.ResultStatus = timelimitExceeded
                                                   ? TaskResultStatus.TIMELIMIT_EXCEEDED
                                                   : TaskResultStatus.SUCCESS;
            }
            else
            {
                if (forceStopped)
                {
                    job.LastSession.ResultStatus = TaskResultStatus.STOPPED;
                    return;
                }
                IEnumerable<JobNodeSession> currentSessions = job.LastSession.JobNodeSessions.Where(s => s.StartTime != null && s.EndTime == null);
                if (timelimitExceeded)
                {
                    // If the time limit passes while no node session is still running, the result
                    // is FAIL; if some node is still running, it is TIMELIMIT_EXCEEDED. A forced stop
                    // takes precedence over both and gives STOPPED.
                    job.LastSession.ResultStatus = currentSessions.Count() == 0
                        ? TaskResultStatus.FAIL
                        : TaskResultStatus.TIMELIMIT_EXCEEDED;
                }
                else
                {
                    job.LastSession.ResultStatus = TaskResultStatus.SUCCESS;
                }
            }
            _log.DebugFormat("Job session {0} of {1} has been marked with result {2}", job.LastSession.JobSessionId, job.Name, job.LastSession.ResultStatus);
            JobProgressChange(job, JobChangeType.ResultStatusUpdated);
        }

        internal void RemoveProgressMonitor(Job job)
        {
            lock (_monitors)
            {
                // Caches are flushed while _monitors is locked, before the monitor is removed, so
                // nothing reads the monitor set in between.
                _cacheMediator.FlushCaches();

                if (_monitors.ContainsKey(job.JobId))
                {
                    _monitors.Remove(job.JobId);
                }
            }
        }

        internal TaskProgressMonitor GetProgressMonitor(Guid taskGUID, ScheduleItem triggerItem)
        {
            try
            {
                // If LoadJobById throws ArgumentException, the job is loaded again with its
                // entities, and the monitor is looked up by that job's id.
                Job job = _schedulerDatabase.LoadJobById(taskGUID);
                return GetProgressMonitor(job);
            }
            catch (ArgumentException)
            {
                return GetProgressMonitor(_schedulerDatabase.LoadJobWithEntitiesById(taskGUID));
            }
        }

        internal bool IsActive(TaskProgressMonitor monitor)
        {
            // A monitor counts as active only while it is still registered under its job id.
            return _monitors.ContainsKey(monitor.ManagedJob.JobId);
        }

        internal TaskProgressMonitor GetProgressMonitor(Job job)
        {
            lock (_monitors)
            {
                if (_monitors.ContainsKey(job.JobId))
                {
                    return _monitors[job.JobId];
                }
            }
            return null;
        }

        internal TaskProgressMonitor CreateProgressMonitor(Job job, ScheduleItem scheduleItem)
        {
            lock (_monitors)
            {
                if (_monitors.ContainsKey(job.JobId))
                {
                    throw new InvalidOperationException(String.Format("Progress monitor for job {0} already exists!",
                        job.JobId));
                }

                // A null schedule item gives a zero time span for the monitor.
                var span = scheduleItem == null ? TimeSpan.Zero : scheduleItem.Span;
                var monitor = new TaskProgressMonitor(job, span);
                _monitors.Add(job.JobId, monitor);
                return monitor;
            }
        }
        #endregion
    }
}
