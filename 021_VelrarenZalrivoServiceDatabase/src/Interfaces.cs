#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.DataAdapters;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Util;
#endregion

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Needs to inherit from IDisposable otherwise it won't be disposed 
    /// by StubWrapperHelper.StubWrapper -> Method WrapperFactoryProxy::Instance
    /// </summary>
    public interface IZalrivoDatabase : IDisposable
    {
        /// <summary>
        /// Connects to sqlserver.
        /// </summary>
        void Connect(string connectionString);
        /// <summary>
        /// Connects to Sql Server 2000 or 2005.
        /// Use this ONLY if you need to upgrade Sql 2000 or Sql 2005 to Sql 2008R2.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if connectionString is null (or "empty")
        /// </exception>
        void ConnectForUpgrade(string connectionString);
        /// <summary>
        /// Initializes the database.
        /// </summary>
        void Initialize(bool performAdvancedOperations);
        /// <summary>
        /// Closes the database.
        /// </summary>
        void Close();

        /// <summary>
        /// Configuration database.
        /// </summary>
        IConfigurationDatabase ConfigurationDatabase { get; }

        /// <summary>
        /// Computer catalog database.
        /// </summary>
        IComputerCatalogDatabase ComputerCatalogDatabase { get; }

        /// <summary>
        /// Event database
        /// </summary>
        IEventsDatabase Events { get; }

        /// <summary>
        /// Reports database
        /// </summary>
        IReportsRepository ReportsRepository { get; }

        /// <summary>
        /// Help database
        /// </summary>
        IHelpRepository HelpRepository { get; }

        /// <summary>
        /// Version of database.
        /// </summary>
        /// <returns>Version number.</returns>
        int GetDatabaseVersion();

        /// <summary>
        /// Gets the database type.
        /// </summary>
        /// <returns>Type of database.</returns>
        Velraren.Zalrivo.Util.DbType GetDatabaseType();

        /// <summary>
        /// Connection string in Entity Framework form, which includes the metadata for the model.
        /// </summary>
        string EntityConnectionString { get; }
        /// <summary>
        /// Plain provider connection string, used by the ISqlDatabase calls that work on an
        /// IDbConnection.
        /// </summary>
        string RawConnectionString { get; }

        /// <summary>
        /// Backups the database.
        /// </summary>
        /// <param name="targetFile">The target file.</param>
        /// <param name="pm">The pm.</param>
        void Backup(string targetFile, ProgressMonitor pm);

        /// <summary>
        /// Scheduler store for jobs, schedule items and job sessions.
        /// </summary>
        ISchedulerDatabase SchedulerDatabase { get; }

        /// <summary>
        /// Opens a transaction with the store's default isolation level. The returned
        /// IContextTransaction is owned by the caller, who must dispose it.
        /// </summary>
        IContextTransaction OpenTransaction();
        /// <summary>
        /// Open transaction
        /// </summary>
        /// <param name="isolationLevel">Isolation level</param>
        /// <returns>new transaction</returns>
        IContextTransaction OpenTransaction(IsolationLevel? isolationLevel);

        /// <summary>
        /// Message queue store for messages waiting to be delivered to nodes. It shares the
        /// connection and transaction chain of this database.
        /// </summary>
        IMessageQueueDatabase MessageQueueDatabase { get; }
        /// <summary>
        /// Login and computer audit trails plus operator credential checks.
        /// </summary>
        IUsersDatabase UsersDatabase { get; }
        /// <summary>
        /// Brings the schema up to the version this program expects. Callers that connect with
        /// ConnectForUpgrade depend on this step.
        /// </summary>
        void RunUpgrade();
        /// <summary>
        /// Compares the stored schema version with the one this program expects.
        /// </summary>
        void CheckVersion();
        /// <summary>
        /// Runs every age-based cleanup of stored results, sessions and audit trails.
        /// </summary>
        void CleanupAll();

        /// <summary>
        /// Size of the underlying store in bytes, as reported by ISqlDatabase.GetDBSize for the
        /// open connection.
        /// </summary>
        long GetDBSize();

        /// <summary>
        /// Edition
        /// </summary>
        ProductEdition ProductEdition { get; }

        /// <summary>
        /// Name and value pairs describing the connected server and database. They are meant for
        /// display and diagnostics.
        /// </summary>
        IDictionary<string, string> GetDatabaseProperties();

        /// <summary>
        /// Ad-hoc SQL helpers that run on the raw connection and bypass the entity model.
        /// </summary>
        ISqlDatabase SqlDatabase { get; }
        /// <summary>
        /// Loads every entity of the given CLR type. When tx is null, the call runs in its own
        /// transaction context.
        /// </summary>
        IEnumerable GetEntities(System.Type entityType, IContextTransaction tx = null);
        /// <summary>
        /// Runs store-level cleanup on the raw connection, which is separate from the age-based
        /// CleanupAll.
        /// </summary>
        void CleanupDatabase();
        /// <summary>
        /// Permissions the connected login holds on the database.
        /// </summary>
        ISet<string> GetPermissions();
        /// <summary>
        /// Switches the database to the simple recovery model, so the transaction log is not kept
        /// for point-in-time restore.
        /// </summary>
        void SetSimpleRecoveryModel();
        /// <summary>
        /// Tells whether this program owns the database it is connected to.
        /// </summary>
        bool DatabaseOwnership { get; set; }
        /// <summary>
        /// Program version last saved by SaveProgramVersion. It is compared against the running
        /// program when the database is upgraded.
        /// </summary>
        Version GetProgramVersion();
        void SaveProgramVersion(Version version);

        /// <summary>
        /// Timeout in seconds for long commands such as backup, restore and index rebuilds. The
        /// default ADO.NET timeout of 30 seconds is too short for these.
        /// </summary>
        int LongCommandTimeout { get; }
        /// <summary>
        /// Default upper limit of the store size in bytes. The unit matches GetDBSize.
        /// </summary>
        long DefaultMaxDBSize { get; }
    }

    /// <summary>
    /// Database providing event functionality.
    /// </summary>
    public interface IEventsDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {
        /// <summary>
        /// Stores the message.
        /// </summary>
        /// <param name="message">The message.</param>
        void StoreMessage(SystemMessage message);
        /// <summary>
        /// Deletes the old messages.
        /// </summary>
        /// <param name="unreadMaxAge">The unread max age.</param>
        /// <param name="readMaxAge">The read max age.</param>
        void DeleteOldMessages(TimeSpan unreadMaxAge, TimeSpan readMaxAge);

        /// <summary>
        /// Loads the unread messages.
        /// </summary>
        /// <param name="maxAge">The max age.</param>
        /// <param name="maxCount">The max count.</param>
        /// <returns>List of system messages</returns>
        IList<SystemMessage> LoadUnreadMessages(TimeSpan maxAge, int maxCount);
        /// <summary>
        /// Loads the unread messages.
        /// </summary>
        /// <param name="maxAge">The max age.</param>
        /// <returns>List of system messages</returns>
        IList<SystemMessage> LoadUnreadMessages(TimeSpan maxAge);

        /// <summary>
        /// Loads the all messages.
        /// </summary>
        /// <param name="maxAge">The max age.</param>
        /// <returns>List of system messages</returns>
        IList<SystemMessage> LoadAllMessages(TimeSpan maxAge);

        /// <summary>
        /// Loads the messages, which are matching given query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="queryResult">Additional query info</param>
        /// <returns>List of system messages</returns>
        IList<SystemMessage> LoadMessages(RemoteQuery query, out RemoteQueryResult queryResult);

        /// <summary>
        /// Gets list of used VPS versions
        /// </summary>
        /// <returns>List of VPS versions</returns>
        Velraren.Zalrivo.Management.Iface.VpsVersionDataItem[] LoadUsedVpsVersions();
        /// <summary>
        /// Saves session result
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <param name="computerId">Computer ID</param>
        /// <param name="pfTime">Session time</param>
        /// <param name="path">Infected file path</param>
        /// <param name="virus">Virus name</param>
        /// <param name="type">Type ID</param>
        /// <param name="error">Error ID</param>
        /// <param name="flags">Flags</param>
        /// <param name="virusFlags">Virus flags</param>
        void SaveSessionResult(int sessionId, Guid computerId, System.DateTime pfTime, string path, string virus,
            long type, long error, long flags, long virusFlags);

        /// <summary>
        /// Saves provider status
        /// </summary>
        /// <param name="computerId">Computer ID</param>
        /// <param name="providerName">Provider name</param>
        /// <param name="status">Provider status</param>
        void SaveProviderStatus(Guid computerId, string providerName, int status);

        /// <summary>
        /// Saves provider result
        /// </summary>
        /// <param name="computerId">Computer ID</param>
        /// <param name="providerName">Provider name</param>
        /// <param name="pfTime">Session time</param>
        /// <param name="path">Infected file path</param>
        /// <param name="virus">Virus name</param>
        /// <param name="type">Type ID</param>
        /// <param name="error">Error ID</param>
        /// <param name="flags">Flags</param>
        /// <param name="virusFlags">Virus flags</param>
        void SaveProviderResult(Guid computerId, string providerName, System.DateTime pfTime, string path, string virus,
            long type, long error, long flags, long virusFlags);
        /// <summary>
        /// Gets provider results
        /// </summary>
        /// <param name="query">Provider query</param>
        /// <param name="queryResult">Additional query info</param>
        /// <returns>List of provider results</returns>
        ProviderResultDataItem[] GetProviderResults(RemoteQuery query, out RemoteQueryResult queryResult);
        /// <summary>
        /// Gets VPS results
        /// </summary>
        /// <param name="query">VPS query</param>
        /// <param name="queryResult">Additional query info</param>
        /// <returns>List of VPS results</returns>
        ScanResultDataItem[] GetScanResults(RemoteQuery query, out RemoteQueryResult queryResult);

        /// <summary>
        /// Gets the last job session of a given job
        /// </summary>
        /// <param name="jobId">Job id</param>
        /// <returns>Last job session</returns>
        JobSession GetLastJobSession(Guid jobId);

        /// <summary>
        /// Gets list of job sessions
        /// </summary>
        /// <param name="pagingInfo">Paging info</param>
        /// <param name="includeDetails">If true details are included</param>
        /// <returns>List of job sessions</returns>
        JobSession[] GetJobSessions(PagingInfo pagingInfo, bool includeDetails);

        /// <summary>
        /// Gets list of granularities
        /// </summary>
        /// <returns>List of granularities</returns>
        Granularity[] GetGranularities();

        /// <summary>
        /// Provider status statistics for one granularity and shield. Both ids select the cached
        /// rows.
        /// </summary>
        ProviderStatusData[] GetProviderStatuses(Guid granularityId, Guid shieldId);

        /// <summary>
        /// Returns a deferred query that is bound to contextTransaction. It has to be enumerated
        /// before that transaction is disposed.
        /// </summary>
        IQueryable<ProviderStatus> LoadProviderSamples(IContextTransaction contextTransaction, System.DateTime startInterval,
                                                                 System.DateTime endInterval, Guid granularityId);

        /// <summary>
        /// Load VPS version from database.
        /// </summary>
        /// <param name="versionString">version string</param>
        /// <returns>VPS version</returns>
        VpsVersion LoadVpsVersion(string versionString);

        /// <summary>
        /// Load VPS version from database.
        /// </summary>
        /// <returns>VPS version</returns>
        VpsVersion LoadLastVpsVersion();

        /// <summary>
        /// Load DPS version from database.
        /// </summary>
        /// <param name="versionString">version string</param>
        /// <returns>DPS version</returns>
        ProgramVersion LoadProgramVersion(string versionString);

        /// <summary>
        /// Load DPS version from database.
        /// </summary>
        /// <returns>DPS version</returns>
        ProgramVersion LoadLastProgramVersion();

        /// <summary>
        /// Save the VPS version into the database.
        /// </summary>
        /// <param name="vpsVersion">VPS version</param>
        void SaveVpsVersion(VpsVersion vpsVersion);

        /// <summary>
        /// Rebuilds all provider status statistics. The computation can take very
        /// long in case of many providers. This method must be called only when
        /// absolutely necessary -- for example when product is upgraded.
        /// The standard cache refresh is better implemented directly in SQL.
        /// </summary>
        /// <param name="tx">Transaction</param>
        void RebuildProviderStatusCache(IContextTransaction tx);


        /// <summary>
        /// Persist all providerstatus grandularities to store current provider hierearchy into database.
        /// </summary>
        void PersistProviderStatusCache(IContextTransaction tx);

        /// <summary>
        /// Similiar to PersistProviderStatusCache, but only of one node provider hierarchy
        /// </summary>
        /// <param name="tx">Current transaction</param>
        void PartiallyPersistProviderStatusCache(IContextTransaction tx);

        /// <summary>
        /// Latest provider statistics for a node. When includeShields is true, the snapshots for
        /// each shield are included as well.
        /// </summary>
        IEnumerable<ProviderStatusSnapshot> GetCurrentProviderStatus(Node node, bool includeShields);

        /// <summary>
        /// Save the DPS version into the database.
        /// </summary>
        /// <param name="programVersion">DPS version</param>
        void SaveProgramVersion(ProgramVersion programVersion);

        /// <summary>
        /// Updates the provider status.
        /// </summary>
        /// <param name="start">The start time of the provider hierarchy update reported from node</param>
        /// <param name="granularityId">The ID of the granularity we are updating</param>
        /// <param name="computerGUID">The ID of the computer we are updating</param>
        /// <param name="providerName">Provider name</param>
        /// <param name="numOfScanned">Number of scanned items</param>
        /// <param name="numOfInfected">Number of infected items</param>
        void UpdateProviderStatus(System.DateTime start, Guid granularityId, Guid computerGUID, string providerName,
                                  int numOfScanned, int numOfInfected);

        /// <summary>
        /// Loads all scan sessions with the given ID belonging to a given client session. 
        /// </summary>
        /// <param name="nodeId">ID of node, which scan results we want to load</param>
        /// <param name="installationId">ID of installation</param>
        /// <param name="clientSessionId">Client session ID</param>
        /// <param name="tx">Current transaction</param>
        /// <returns>
        /// List of scansessions matching given client session
        /// </returns>
        IEnumerable<ScanSession> LoadScanSessions(Guid nodeId, Guid installationId, int clientSessionId, IContextTransaction tx = null);

        /// <summary>
        /// Inserts the scan session or updates it if it already exists. When tx is null, the call
        /// uses its own transaction.
        /// </summary>
        void SaveUpdateScanSession(ScanSession scanSession, IContextTransaction tx = null);

        /// <summary>
        /// Deletes the old scan results.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Current transaction to use</param>
        void DeleteOldScanResults(TimeSpan timeSpan, IContextTransaction tx = null);

        /// <summary>
        /// Deletes the old provider results.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Current transaction to use</param>
        void DeleteOldProviderResults(TimeSpan timeSpan, IContextTransaction tx = null);

        /// <summary>
        /// Deletes the old snapshot provider statuses.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">tx Current transaction to use</param>
        void DeleteOldSnapshotProviderStatuses(TimeSpan timeSpan, IContextTransaction tx = null);

        /// <summary>
        /// Gets the old report files.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Current transaction to use</param>
        /// <returns></returns>
        IEnumerable<ReportFile> GetOldReportFiles(TimeSpan timeSpan, IContextTransaction tx = null);

        /// <summary>
        /// Deletes the old scan sessions.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Current transaction to use</param>
        void DeleteOldScanSessions(TimeSpan timeSpan, IContextTransaction tx = null);

        /// <summary>
        /// Gets the list of new computers.
        /// </summary>
        /// <param name="repeatInterval">Days after agent network node are considered to be resent alert after agent</param>
        /// <returns>Enumeration of new computer names</returns>
        IEnumerable<string> GetNewComputersList(int repeatInterval);

        /// <summary>
        /// Gets the computers, that have been refused between given date and today
        /// </summary>
        /// <param name="addDays">Days prior to today where we are checking refused </param>
        /// <param name="refusalReason">Refused reason, to be excluded from sending as new computer</param>
        /// <returns>Enumeration of refused computer names</returns>
        IEnumerable<string> GetRefusedComputers(DateTime addDays, string refusalReason);

        /// <summary>
        /// Updates the provider status.
        /// </summary>
        /// <param name="granularityId">The GUID of granularity</param>
        /// <param name="computerGUID">The computer GUID.</param>
        /// <param name="providerName">Provider name.</param>
        /// <param name="rawData">Raw bits of data</param>
        void UpdateProviderStatusBatch(Guid granularityId, Guid computerGUID, string providerName,
                                       string rawData);

        /// <summary>
        /// Clean provider statuses with value below threshold for any provider
        /// </summary>
        /// <param name="threshold">Threshold date</param>
        /// <param name="granularityId">Granularity Id</param>
        /// <param name="tx">Current transaction</param>
        /// <returns>Number of cleaned items</returns>
        int CleanOldProviderStatuses(DateTime threshold, Guid granularityId, IContextTransaction tx = null);

        /// <summary>
        /// Saves the granularity inside txn, which the caller must supply.
        /// </summary>
        void SaveGranularity(Granularity granularity, IContextTransaction txn);

        /// <summary>
        /// Delete all identical referenced provider statuses for one granularity that are not in given list
        /// </summary>
        /// <param name="granularity">head reference row id</param>
        /// <param name="keptStatuses">this one are not touched only head reference</param>
        /// <param name="txn">current transaction</param>
        /// <remarks>
        /// this is run-time intensive api 
        /// </remarks>
        void CleanProviderStatuses(Guid granularity, List<Guid> keptStatuses, IContextTransaction txn = null);
        /// <summary>
        /// Removes stored paths that no rows reference any more. Run it after the result deletions
        /// so that the paths they freed are included.
        /// </summary>
        void DeleteObsoletePaths(IContextTransaction tx);

        /// <summary>
        /// Deletes VPS versions older than timeSpan within tx.
        /// </summary>
        void DeleteOldVpsVersions(TimeSpan timeSpan, IContextTransaction tx);
        /// <summary>
        /// Deletes program versions older than timeSpan within tx.
        /// </summary>
        void DeleteOldProgramVersions(TimeSpan timeSpan, IContextTransaction tx);

        /// <summary>
        /// Gets last date in database for database for given computer and granularity.
        /// </summary>
        /// <param name="nodeId">Id of node</param>
        /// <param name="granularityId">granularity Id</param>
        /// <returns>Datetime in database</returns>
        DateTime? GetLatestProviderStatusDate(Guid nodeId, Guid granularityId);
    }

    /// <summary>
    /// Persistent queue of messages addressed to nodes. Every method accepts an optional
    /// transaction, and null means the call runs on its own.
    /// </summary>
    public interface IMessageQueueDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {
        /// <summary>
        /// Returns null semantics are up to the implementation. The lookup is by message id alone,
        /// across all target nodes.
        /// </summary>
        QueuedMessage Find(Guid messageId, IContextTransaction tx = null);
        /// <summary>
        /// When deliveryState is null, messages of every delivery state for targetNode are
        /// returned.
        /// </summary>
        IEnumerable<QueuedMessage> LoadMessages(Guid targetNode, bool? deliveryState, IContextTransaction tx = null);
        /// <summary>
        /// Messages for targetNode created before ageThreshold, typically used to expire stale
        /// entries.
        /// </summary>
        IEnumerable<QueuedMessage> LoadMessagesOlderThan(Guid targetNode, DateTime ageThreshold, IContextTransaction tx = null);
        /// <summary>
        /// Selects by the time since the last send attempt, so that retries can be throttled. Here
        /// tx is required, unlike the other methods.
        /// </summary>
        IEnumerable<QueuedMessage> LoadMessagesByLastSendAttempt(Guid targetNode, bool? deliveryState, TimeSpan lastSendAttempt, IContextTransaction tx);
        /// <summary>
        /// The hash narrows the candidates and the body bytes confirm an exact match. This finds
        /// duplicates of a message for nodeId before it is queued again.
        /// </summary>
        IEnumerable<QueuedMessage> LoadByBody(Guid nodeId, byte[] bodyHash, byte[] body, IContextTransaction tx = null);
        /// <summary>
        /// Finds the message in targetNode's queue that shares correlationId, for example a reply
        /// paired with its request.
        /// </summary>
        QueuedMessage LoadByCorrelationId(Guid targetNode, Guid correlationId, IContextTransaction tx = null);
        /// <summary>
        /// Inserts the message or updates an existing one with the same id.
        /// </summary>
        void MergeMessage(QueuedMessage message, IContextTransaction tx = null);
        /// <summary>
        /// Count of all queued messages across every node.
        /// </summary>
        int GetTotalMessageCount(IContextTransaction tx = null);
    }

    /// <summary>
    /// Scheduler database
    /// </summary>
    public interface ISchedulerDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {


        /// <summary>
        /// Save or update Job entity also save related entities schedulItems and schedule
        /// </summary>
        /// <param name="job">Job entity</param>
        /// <param name="contextTransaction">transaction</param>
        void SaveUpdateJob(Job job, IContextTransaction contextTransaction = null);

        /// <summary>
        /// Method SaveUpdateJobSession
        /// </summary>
        /// <param name="jobSession">Entity job session to save</param>
        /// <param name="contextTransaction">Contextransaction</param>
        void SaveUpdateJobSession(JobSession jobSession, IContextTransaction contextTransaction = null);

        /// <summary>
        /// save or sets last date of run of schedule item
        /// </summary>
        /// <param name="scheduleItem">The schedule item</param>
        /// <param name="contextTransaction">transaction</param>
        void SaveUpdateScheduleItem(ScheduleItem scheduleItem, IContextTransaction contextTransaction = null);

        /// <summary>
        /// Returns enumerable of tasktype entities, those that has task types evaluated as true
        /// </summary>
        /// <returns></returns>
        IEnumerable<TaskType> TaskTypesWithNativeProperties { get; }


        /// <summary>
        /// Returns all non deleted jobs
        /// </summary>
        IEnumerable<Job> AllVisibleJobs { get; }

        /// <summary>
        /// Returns jobs that are processing
        /// </summary>
        IEnumerable<Job> ProcessingJobs { get; }

        /// <summary>
        /// Tasks types are simple reflection of dll types, that is not necessary to be in database
        /// </summary>
        IEnumerable<TaskType> TaskTypes { get; }


        /// <summary>
        /// Saves the tasks and schedules.
        /// </summary>
        /// <param name="job">The job.</param>
        void SaveJobWithSchedules(Job job);

        /// <summary>
        /// Loads the job by id.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        Job LoadJobById(Guid jobId);

        /// <summary>
        /// Loads job entity with scheduleitems filled out
        /// </summary>
        /// <param name="id">Loaded job want to fill out</param>
        /// <returns>Job entity </returns>
        Job LoadJobWithEntitiesById(Guid id);

        /// <summary>
        /// Method LoadJobWithEntitiesAndNodesById
        /// </summary>
        /// <param name="id">Id of job</param>
        /// <returns>Job loaded with nodes</returns>
        Job LoadJobWithEntitiesAndNodesById(Guid id);

        /// <summary>
        /// Method LoadJobExecutionDetails
        /// </summary>
        /// <param name="jobId">Id of job</param>
        /// <param name="tx">Current transaction</param>
        /// <returns>Loaded job</returns>
        Job LoadJobExecutionDetails(Guid jobId, IContextTransaction tx = null);

        /// <summary>
        /// Marks Job as deleted
        /// </summary>
        /// <param name="job">The job to be deleted</param>
        /// <param name="tx">Current transaction</param>
        void DeleteJob(Job job, IContextTransaction tx = null);

        /// <summary>
        /// Gets all deleted jobs
        /// </summary>
        /// <param name="tx">Current transaction</param>
        IEnumerable<Job> GetDeletedJobs(IContextTransaction tx = null);

        /// <summary>
        /// Gets all deleted schedule items
        /// </summary>
        /// <param name="tx">Current transaction</param>
        IEnumerable<ScheduleItem> GetDeletedScheduleItems(IContextTransaction tx = null);

        /// <summary>
        /// Gets JobNodeSessions for given JobSession.
        /// </summary>
        /// <param name="jobSessionId">Id of job</param>
        /// <returns>List of sessions</returns>
        IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(Guid jobSessionId);

        /// <summary>
        /// Updates task type entity.
        /// </summary>
        /// <param name="taskType">Task entity</param>
        void UpdateTaskType(TaskType taskType);

        /// <summary>
        /// Method LoadTaskTypeById
        /// </summary>
        /// <param name="taskTypeId">Id of tasktype</param>
        /// <returns>TaskType</returns>
        TaskType LoadTaskTypeById(Guid taskTypeId);

        /// <summary>
        /// Returns scheduler statuses matching query.
        /// </summary>
        /// <param name="remoteQuery">Remote query.</param>
        /// <param name="remoteQueryResult">Remote query result.</param>
        /// <returns>Entire explicit job sessions.</returns>
        IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult);

        /// <summary>
        /// Method LoadJobWithSheduleItemsById
        /// </summary>
        /// <param name="id">Id of job</param>
        /// <returns>loaded job</returns>
        Job LoadJobWithSheduleItemsById(Guid id);

        /// <summary>
        /// Method GetClientJobsForNode
        /// </summary>
        /// <param name="nodeId">Id of node</param>
        /// <returns>List of jobs</returns>
        IEnumerable<Job> GetClientJobsForNode(Guid nodeId);

        /// <summary>
        /// Method GetJobByTypeAndTargetGroup
        /// </summary>
        /// <param name="taskTypeId">Id of tasktype</param>
        /// <param name="nodeGroup">Node group the job targets</param>
        /// <returns>A job of the type targeting the group, or null</returns>
        Job GetJobByTypeAndTargetGroup(Guid taskTypeId, NodeGroup nodeGroup);

        /// <summary>
        /// Deletes the old job sessions.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="systemTasks">if set to <c>true</c> [system tasks].</param>
        /// <param name="tx">Current transaction</param>
        void DeleteOldJobSessions(TimeSpan timeSpan, bool systemTasks, IContextTransaction tx);
    }

    /// <summary>
    /// Holds Entity SQL text shared by scheduler database implementations. These are consts, so
    /// each string is compiled into every calling assembly and a change needs those callers
    /// rebuilt.
    /// </summary>
    static class SchedulerDatabaseQueries
    {
        public const string FindJobById = "SELECT VALUE j FROM Jobs AS j WHERE j.JobId=@id";
        /// <summary>
        /// Entity SQL: "!" is the boolean negation of the Deleted flag. Only non-deleted jobs that
        /// carry a TaskType are returned, so a job whose TaskType is null never appears here even
        /// when it is live.
        /// </summary>
        public const string FindJobsWithTaskTypes
            = @"SELECT VALUE j FROM Jobs AS j WHERE !j.Deleted AND j.TaskType IS NOT NULL";
    }

    /// <summary>
    /// Users database interface.
    /// </summary>
    public interface IUsersDatabase
    {
        /// <summary>
        /// Checks if Username and Password are VALID
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="passwordHash"></param>
        /// <returns></returns>
        bool IsValid(string userName, string passwordHash);

        /// <summary>
        /// Gets the user of the given name, or null.
        /// </summary>
        User GetUser(string username);

        /// <summary>
        /// Gets the user of the given id, or null.
        /// </summary>
        User GetUser(Guid id);

        /// <summary>
        /// Gets all users.
        /// </summary>
        User[] GetUsers();

        /// <summary>
        /// Stores a new user, which must be in the Added state; false when it cannot be stored.
        /// </summary>
        bool AddUser(User user);

        /// <summary>
        /// Saves the changes of a tracked user.
        /// </summary>
        bool UpdateUser(User user);

        /// <summary>
        /// Deletes the user; false when it cannot be deleted.
        /// </summary>
        bool RemoveUser(User user);

        /// <summary>
        /// Records one login attempt of an operator; user is null when the name is unknown.
        /// </summary>
        void UserAuditTrail(string userName, User user, bool success);

        /// <summary>
        /// Computers the audit trail.
        /// </summary>
        /// <param name="fullName">The full name.</param>
        /// <param name="success">The success.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="node">The node.</param>
        void ComputerAuditTrail(string fullName, bool success, string reason, Node node);

        /// <summary>
        /// Method IsFirstTimeLogged
        /// </summary>
        /// <param name="userName">Operator name</param>
        /// <returns>True if operator loges first time</returns>
        bool IsFirstTimeLogged(string userName);

        /// <summary>
        /// Gets the computer audit trail.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="queryResult">The query result.</param>
        /// <returns></returns>
        ComputerAuditTrail[] GetComputerAuditTrail(RemoteQuery query, out RemoteQueryResult queryResult);

        /// <summary>
        /// Gets the login audit trail.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="queryResult">The query result.</param>
        /// <returns></returns>
        LoginAuditTrail[] GetLoginAuditTrail(RemoteQuery query, out RemoteQueryResult queryResult);

        /// <summary>
        /// Deletes the old computer audit trail.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Currentt transaction</param>
        void DeleteOldComputerAuditTrail(TimeSpan timeSpan, IContextTransaction tx);

        /// <summary>
        /// Deletes the old user audit trail.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <param name="tx">Currentt transaction</param>
        void DeleteOldUserAuditTrail(TimeSpan timeSpan, IContextTransaction tx);
    }

    /// <summary>
    /// Help steps for the console UI. The steps are keyed by a help class path divided by slashes.
    /// </summary>
    public interface IHelpRepository
    {
        /// <summary>
        /// Retrieves list of help steps from help repository
        /// </summary>
        /// <param name="helpClass">Help class, divided by slashes like this "actions/scheduler/tasks"</param>
        /// <returns>List of help steps</returns>
        IEnumerable<HelpStep> GetHelpSteps(string helpClass);

        /// <summary>
        /// Installs help step into repository
        /// </summary>
        /// <param name="helpStepKey">Help step identifier</param>
        /// <param name="helpText">Displayed text</param>
        /// <param name="order">Help 2 step order number </param>
        /// <param name="helpClass">Help class, divided by slashes like this "actions/scheduler/tasks"</param>
        /// <param name="txn">transaction context</param>
        /// <param name="control">Control which displays help step</param>
        void InstallHelpStep(Guid helpStepKey, string helpText, short order, string helpClass, string control, IContextTransaction txn);
    }

    /// <summary>
    /// Behaviour that differs between database engines.
    /// </summary>
    public interface ISpecificDatabase
    {
        /// <summary>
        /// Applies schema name to database object. This is needed because ZALRIVO database is splitted do two schemas.
        /// </summary>
        /// <param name="objectName">Of database (table, function, view etc.)</param>
        /// <returns></returns>
        string ApplySchemaName(string objectName);

        /// <summary>
        /// Gets the database configuration.
        /// </summary>
        /// <value>Database configuration.</value>
        DatabaseConfiguration DatabaseConfiguration { get; }

        /// <summary>
        /// Timeout in seconds for long-running commands on this engine.
        /// </summary>
        int LongCommandTimeout { get; }
    }

    /// <summary>
    /// Interface for ad-hoc SQL calls. Which are there only as a tool for fast prototyping and does definitelly not
    /// belongs to production code.
    /// </summary>
    public interface ISqlDatabase
    {
        /// <summary>
        /// Empties entirely all tables in ZALRIVO database. Use with caution.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="resetIdentity">if set to <c>true</c> [reset identity].</param>
        /// <param name="transaction"></param>
        void EmptyAllTables(IDbConnection connection, IDbTransaction transaction,
                                                        bool resetIdentity);
        /// <summary>
        /// Executes scriptSource on the given connection and transaction. The caller owns both.
        /// </summary>
        void RunScript(IDbConnection connection, IDbTransaction transaction, string scriptSource);

        /// <summary>
        /// When value is false, foreign key checks are disabled, for example during bulk emptying
        /// or a restore. Always toggle them back on afterwards.
        /// </summary>
        void ToggleFKConstraints(IDbConnection connection, IDbTransaction transaction, bool value);

        /// <summary>
        /// Backs up databaseName to targetFile and reports progress through pm. It returns a string
        /// produced by the backup.
        /// </summary>
        string Backup(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm);

        /// <summary>
        /// Restores databaseName from targetFile. The connection string overload opens its own
        /// connection, which is needed because a database cannot be restored while it is in use on
        /// that same connection.
        /// </summary>
        void Restore(string connectionString, string databaseName, string targetFile, ProgressMonitor pm);
        /// <summary>
        /// Restores over a connection the caller supplies. That connection must not be using the
        /// target database.
        /// </summary>
        void Restore(IDbConnection connection, string databaseName, string targetFile, ProgressMonitor pm);

        /// <summary>
        /// Store size in bytes.
        /// </summary>
        long GetDBSize(IDbConnection connection);

        /// <summary>
        /// Names of the databases visible through the connection.
        /// </summary>
        IEnumerable<string> GetDbNames(IDbConnection connection);
        /// <summary>
        /// Store-level cleanup that runs in the caller's transaction.
        /// </summary>
        void CleanupDatabase(IDbConnection connection, IDbTransaction transaction);

        /// <summary>
        /// Permissions the connection's login holds.
        /// </summary>
        ISet<string> GetDBPermissions(IDbConnection connection);

        /// <summary>
        /// Rebuilds all indexes. This can take long, so use LongCommandTimeout.
        /// </summary>
        void RebuildIndexes(IDbConnection connection);

        /// <summary>
        /// Server and database properties as name and value pairs.
        /// </summary>
        IDictionary<string, string> GetDatabaseProperties(IDbConnection connection);

        /// <summary>
        /// Tells whether a database exists for the given connection string and data source.
        /// </summary>
        bool Exists(string connectionString, string dataSource);
    }
}
