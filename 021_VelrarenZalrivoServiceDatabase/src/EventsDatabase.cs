using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.Objects;
using Velraren.Zalrivo.Management.Iface;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Net.Util;
using Velraren.Zalrivo.Model.DataAdapters;
using Velraren.Zalrivo.Reports.Iface;
using System.Runtime.Caching;
using log4net;
using Util = Velraren.Zalrivo.Util;
using System.Linq.Expressions;
using Velraren.LinqExtensions;
using EntityFramework.Extensions;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Database tracking component (POVIS events and scan results).
    /// </summary>
    internal class EventsDatabase : AbstractDatabase, IEventsDatabase
    {

        #region Private constants

        private const string GetLastJobSessionEsql = "SELECT VALUE js FROM JobSessions AS js WHERE js.JobId=@jobId ORDER BY js.StartTime DESC";

        private const string GetUsedVpsVersions =
            "SELECT VALUE n from Nodes AS n WHERE n.Deleted != true " +
            " AND n.VpsVersion IS NOT NULL " +
            "ORDER BY n.VpsVersion";

        private const string GetVpsVersionDetails =
            "SELECT VALUE vps FROM VpsVersions as vps WHERE vps.Version = @vpsString";

        #endregion
        #region Private constants
 
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private variables

        private readonly object _providerStatusSyncRoot = new object();
        private readonly object _providerResultSyncRoot = new object();

        private IDictionary<Guid, IList<ProviderStatusSnapshot>> _providerStatusCache;
        private IList<Guid> _providerStatusNodeGuids;
        private Util.CircularBatchingTokenizer<Guid> _providerStatusCacheTokenizer;
        private IDictionary<Guid, Shield> _shieldCache;
        protected IDictionary<string, Shield> _shieldCacheByVelrarenName;

        #endregion

        #region Public properties

        public int ProviderStatusBatchSize { get; set; }

        #endregion

        #region Constructors

        public EventsDatabase(string entityConnectionString, string rawConnectionString, ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        {
            // With the default of 30, each partial persist writes the snapshots of up to 30 nodes.
            ProviderStatusBatchSize = 30;
        }

        #endregion

        /// <summary>
        /// Initializes the caching
        /// </summary>                
        public override void InitializeCaching(ObjectCache cacheProvider, Util.CacheLookupStorage<string> cacheLookupStorage)
        {
            base.InitializeCaching(cacheProvider, cacheLookupStorage);
            
            // Both caches are filled inside one transaction, and it is committed only after both
            // loads finish.
            using (var tx = OpenTransaction())
            {
                // load resposive caches 
                RealoadShieldCache(tx);
                // The shield cache is loaded before the status cache, because saving and reading
                // statuses looks up shields by id and by name.
                ReloadProviderStatusCache(tx);                

                tx.Commit();
            }            
        }

        #region IEventsDatabase Members

        /// <summary>
        /// Saves system message to the database.
        /// </summary>
        /// <param name="message">System message to save.</param>
        public void StoreMessage(SystemMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message", "Unable to store null system message");
            }

            message.ValidateAll();
            // The arguments are fixed after validation and before saving, so they are stored in
            // their fixed form.
            message.FixSystemMessageArguments();

            try
            {
                // save updated event
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    context.SystemMessages.ApplyChanges(message);
                    context.SaveChanges();
                    // Changes are accepted only after a successful save, so a failed save leaves
                    // the message with its pending changes.
                    message.AcceptAllChanges();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error saving message to database.", e);
            }
        }


        /// <summary>
        /// Deletes all old system messages from database.
        /// </summary>
        /// <param name="unreadMaxAge">Maximum allowed age of unread system messages.</param>
        /// <param name="readMaxAge">Maximum allowed age of read system messages.</param>
        public void DeleteOldMessages(TimeSpan unreadMaxAge, TimeSpan readMaxAge)
        {
            var now = Clock.Instance.UtcNow;
            var unreadMin = now.Subtract(unreadMaxAge);
            var readMin = now.Subtract(readMaxAge);

            try
            {
                // load all old unread messages with CNG-style connection
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    // Read and unread messages have separate age limits; for example, with a 7 day
                    // unread limit and a 30 day read limit, a read message 10 days old is kept and
                    // an unread one is deleted.
                    var oldUnreadMessages = context.SystemMessages.Where(
                        d => d.EndDateTime < unreadMin && !d.IsRead).ToList();
                    var oldReadMessages = context.SystemMessages.Where(
                        d => d.EndDateTime < readMin && d.IsRead).ToList();
                    // Union removes entities that appear in both lists, so no message is deleted
                    // twice; a message's read flag puts it in just one of them.
                    var union = oldUnreadMessages.Union(oldReadMessages);

                    foreach (var message in union)
                    {
                        context.SystemMessages.DeleteObject(message);
                    }

                    // now flush the changes
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error deleting old messages from database.", e);
            }        
        }

        /// <summary>
        /// Loads all system messages younger than specified maximal age.
        /// </summary>
        /// <param name="maxAge">Maximal age of the system messages to be loaded.</param>
        /// <returns>List of all loaded system messages.</returns>
        public IList<SystemMessage> LoadAllMessages(TimeSpan maxAge)
        {
            IList<SystemMessage> systemMessages = new List<SystemMessage>();

            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    // The cutoff is inclusive, so a message whose end time equals it exactly is
                    // still loaded.
                    var oldest = DateTime.UtcNow - maxAge;

                    // load all messages, which match a criteria
                    systemMessages = context.SystemMessages.Where(m => m.EndDateTime >= oldest).ToList();

                    // load message arguments for all systemMessages
                    foreach (var message in systemMessages)
                    {
                        // Arguments are loaded one message at a time, which costs one extra query
                        // per message.
                        LoadMessageArguments(context, message);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while trying to load system messages.", e);
            }

            return systemMessages;
        }

        /// <summary>
        /// Returns system messages using supplied query
        /// </summary>
        /// <param name="query">Query to apply</param>
        /// <param name="queryResult">Query result</param>
        public IList<SystemMessage> LoadMessages(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            IList<SystemMessage> systemMessages = new List<SystemMessage>();

            //Pre-prepare result, so at least paging is returned
            queryResult = new RemoteQueryResult { PagingInfo = query.PagingInfo };

            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {

                    // load all messages, which match a criteria
                    var source = query.Apply(context.SystemMessages);

                    source = source.AsExpandable();

                    // TotalCount counts every stored message with no filter, while ResultCount
                    // counts only those matching the query.
                    queryResult.TotalCount = context.SystemMessages.Count();
                    queryResult.ResultCount = source.Count();

                    // set the paging
                    source = source.Paginate(query.PagingInfo);

                    systemMessages = source.ToList();

                    // load message arguments for all systemMessages
                    foreach (var message in systemMessages)
                    {
                        LoadMessageArguments(context, message);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while trying to load system messages.", e);
            }

            return systemMessages;
        }

        /// <summary>
        /// Loads all unread system messages younger than specified maximal age.
        /// </summary>
        /// <param name="maxAge">Maximal age of the system messages to be loaded.</param>
        /// <returns>List of unread system messages.</returns>
        public IList<SystemMessage> LoadUnreadMessages(TimeSpan maxAge)
        {
            // int.MaxValue as the limit means the overload returns every unread message in the age
            // window.
            return LoadUnreadMessages(maxAge, int.MaxValue);
        }

        /// <summary>
        /// Loads all unread system messages younger than specified maximal age.
        /// </summary>
        /// <param name="maxAge">Maximal age of the system messages to be loaded.</param>
        /// <param name="maxCount">Maximal count of the messages to be loaded.</param>
        /// <returns>List of unread system messages.</returns>
        public IList<SystemMessage> LoadUnreadMessages(TimeSpan maxAge, int maxCount)
        {
            IList<SystemMessage> systemMessages = new List<SystemMessage>();

            try
            {
                // load all unread old messages with CNG-style connection
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var oldest = DateTime.UtcNow - maxAge;

                    // load all messages, which match a criteria
                    systemMessages = context.SystemMessages
                        .Where(m => m.IsRead == false && m.EndDateTime >= oldest)
                        .OrderByDescending(m => m.EndDateTime)
                        .Take(maxCount)
                        .ToList();

                    // load message arguments for all systemMessages
                    foreach (var message in systemMessages)
                    {
                        LoadMessageArguments(context, message);
                    }
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while trying to load unread system messages.", e);
            }

            return systemMessages;
        }

        /// <summary>
        /// Loads all used Vps versions
        /// </summary>
        /// <returns>Array of VpsVersionDataItem</returns>
        /// <remarks>Loads data from the database, doesn't use any cache</remarks>
        public VpsVersionDataItem[] LoadUsedVpsVersions()
        {
            try
            {
                var vpsVersionsArr = new Dictionary<string, VpsVersionDataItem>();

                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    // this query is handmade, because we don't know how to 
                    // count the VpsVersion for each of the Nodes with EntityQueries

                    var nodes = new ObjectQuery<Node>(GetUsedVpsVersions, context);
                    // Nodes whose Ignore flag is null count the same as nodes where it is false;
                    // only an explicit true excludes the node.
                    foreach (var node in nodes.Where(node => !node.Ignore.HasValue || !node.Ignore.Value))
                    {
                        // The version details are queried once per distinct version string, and
                        // later nodes with the same version only raise its count.
                        if (!vpsVersionsArr.ContainsKey(node.VpsVersion))
                        {
                            var res = new ObjectQuery<VpsVersion>(GetVpsVersionDetails, context);                            
                            res.Parameters.Add(new ObjectParameter("vpsString", node.VpsVersion));
                            var vpsVer = res.FirstOrDefault();

                            var dataItem = new VpsVersionDataItem();

                            dataItem.Version = node.VpsVersion;

                            if (vpsVer == null)
                            {                                
                                // A version with no stored details is reported as 365 days old.
                                dataItem.Age = TimeSpan.FromDays(365);
                            }
                            else
                            {                                
                                dataItem.Age = DateTime.UtcNow - vpsVer.DownloadTimestamp;
                            }

                            vpsVersionsArr.Add(node.VpsVersion, dataItem);
                        }
                    
                        // The count starts from the item's default value and is raised once for
                        // each node using that version.
                        vpsVersionsArr[node.VpsVersion].Count++;
                    }
                }

                return vpsVersionsArr.Values.ToArray();
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error loading VPS versions.", e);
            }
        }

        /// <summary>
        /// Loads all scan sessions of specified node.
        /// </summary>
        /// <returns>Enumerable list of the node's scan sessions.</returns>
        public IEnumerable<ScanSession> LoadScanSessions(
            Guid nodeId, Guid installationId, int clientSessionId, IContextTransaction tx = null)
        {
            IEnumerable<ScanSession> sessions = null;

            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                // The query runs once into a list while the context is open; the returned sequence
                // holds the same tracked objects and can be enumerated after the context is
                // closed.
                sessions = dcw.DataContext.ScanSessions.Where(
                    s => s.NodeId == nodeId && s.InstallationId == installationId &&
                         s.ClientSessionId == clientSessionId).OrderByDescending(s => s.Started).ToList();

                foreach (var session in sessions)
                {
                    session.StartTrackingAll();
                }
            }

            return sessions;
        }

        /// <summary>
        /// Saves the specified scan session.
        /// </summary>
        /// <param name="scanSession">Scan session to save.</param>
        public void SaveUpdateScanSession(ScanSession scanSession, IContextTransaction tx = null)
        {
            if (scanSession == null)
            {
                throw new ArgumentNullException("scanSession", "Unable to process null scan session");
            }

            if (_log.IsDebugEnabled)
            {
                // The state switch only produces debug log lines and has no effect on saving.
                switch (scanSession.ChangeTracker.State)
                {
                    case ObjectState.Unchanged:
                        // nothing to do
                        break;
                    case ObjectState.Added:
                        _log.Debug(String.Format("Adding new scan session {0} for node {1}", scanSession.ClientSessionId, scanSession.NodeId));
                        break;
                    case ObjectState.Modified:
                        _log.Debug(String.Format("Updating scan session {0} for node {1} (Progress: {2})", scanSession.ClientSessionId, scanSession.NodeId, scanSession.Percent));
                        break;
                    case ObjectState.Deleted:
                        _log.Debug(String.Format("Deleting scan session {0} for node {1}", scanSession.ClientSessionId, scanSession.NodeId));
                        break;
                }
            }

            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                dcw.DataContext.ScanSessions.ApplyChanges(scanSession);

                // SaveChanges is called only for a context this method created; with a transaction
                // from the caller, saving is left to the owner of that transaction.
                if (dcw.CreatedNew)
                {
                    dcw.DataContext.SaveChanges();
                }

                // The session's own changes are accepted even when the caller's transaction has
                // not been saved yet.
                scanSession.AcceptAllChanges();
            }
        }

        /// <summary>
        /// Saves information about scan result.
        /// </summary>
        /// <param name="sessionId">POVIS session ID.</param>        
        /// <param name="computerId">Computer ID.</param>
        /// <param name="pfTime">Scan result timestamp.</param>
        /// <param name="path">Scan result path.</param>
        /// <param name="virus">Scan result virus.</param>
        /// <param name="type">Scan result type.</param>
        /// <param name="error">Scan result error.</param>
        /// <param name="flags">Scan result flags.</param>
        /// <param name="virusFlags">Scan result virus flags.</param>
        public void SaveSessionResult(int sessionId, Guid computerId, DateTime pfTime,
            String path, String virus, Int64 type, Int64 error, Int64 flags, Int64 virusFlags)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Path names are compared here with the database's own equality rules, while
                // SaveProviderResult compares them in lower case.
                var pathEntities = context.Paths.Where(dp => dp.Name == path).ToArray();
                Guid pathId;

                // if path exists, get its ID, else create new and get its ID
                if (pathEntities.Count() != 0) pathId = pathEntities.First().PathId;
                else
                {
                    // A new path and its scan result are added in one SaveChanges, so the new id
                    // is stored together with the result.
                    pathId = Guid.NewGuid();
                    context.Paths.AddObject(new Model.Path { PathId = pathId, Name = path });
                }

                // add scan result to database
                context.ScanResults.AddObject(new Model.ScanResult
                {
                    Error = error,
                    Flags = flags,
                    Id = Guid.NewGuid(),
                    NodeId = computerId,
                    PathId = pathId,
                    SessionId = sessionId,
                    Time = pfTime,
                    Type = type,
                    Virus = virus,
                    VirusFlags = virusFlags
                });

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Saves information about current provider status.
        /// </summary>
        /// <param name="computerGuid">Computer unique ID.</param>
        /// <param name="providerName">Shield provider name.</param>        
        /// <param name="status">New shield status.</param>
        public void SaveProviderStatus(Guid computerGuid, string providerName, int status)
        {
            // Every read and write of the status cache takes this lock, because status reports and
            // persist runs can arrive on different threads.
            lock (_providerStatusSyncRoot)
            {
                ProviderStatusSnapshot statusData = null;
                if (_providerStatusCache.ContainsKey(computerGuid))
                {
                    var statuses = _providerStatusCache[computerGuid];
                    // When a node has several snapshots for the same shield, the newest one is
                    // updated and the older ones stay as they are.
                    statusData =
                        statuses.Where(x => _shieldCache[x.ShieldId].VelrarenName == providerName)
                            .OrderByDescending(x => x.TimeStamp)
                            .FirstOrDefault();
                }
                else
                {
                    // A node seen for the first time gets an empty list in the cache, and its guid
                    // is appended to the node list that the tokenizer walks.
                    _providerStatusCache[computerGuid] = new List<ProviderStatusSnapshot>();
                    if (!_providerStatusNodeGuids.Contains(computerGuid))
                    {
                        _providerStatusNodeGuids.Add(computerGuid);
                    }
                }

                var timestamp = Clock.Instance.UtcNow;

                if (statusData == null)
                {
                    statusData = new ProviderStatusSnapshot
                                     {
                                         NodeId = computerGuid,
                                         SnapshotId = Guid.NewGuid(),
                                         TimeStamp = timestamp,
                                         Status = status,
                                         Shield = _shieldCacheByVelrarenName[providerName]
                                     };

                    _providerStatusCache[computerGuid].Add(statusData);
                }

                // we need to know when the node was last seen -> we apply updates (even to pending statuses)
                statusData.TimeStamp = timestamp;
                statusData.Status = status;
            }            
        }

        /// <summary>
        /// Saves result about found virus.
        /// </summary>
        /// <param name="computerGuid">Computer unique ID.</param>
        /// <param name="providerName">Shield provider name.</param>        
        /// <param name="pfTime">Snapshot timestamp (from provider status).</param>
        /// <param name="path">Path to the disinfected file.</param>
        /// <param name="virus">Virus name.</param>
        /// <param name="type">Detection type.</param>
        /// <param name="error">Disinfection error.</param>        
        /// <param name="flags">Optional flags (varies by provider).</param>        
        /// <param name="virusFlags">Virus flags.</param>
        public void SaveProviderResult(Guid computerGuid, string providerName, DateTime pfTime,
            string path, string virus, Int64 type, Int64 error, Int64 flags, Int64 virusFlags)
        {
            // Provider results are saved one at a time under this lock, so two threads cannot both
            // miss an existing path and insert it twice.
            lock (_providerResultSyncRoot)
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var key = new ProviderKey(context, computerGuid, providerName);

                    _log.InfoFormat("Saving provider result, ({0}, {1}, {2}, {3})", key.Node.Name, providerName, path, virus);

                    // if the path exists, get its ID, else create new and get its ID
                    var pathEntities = context.Paths.Where(p => p.Name.ToLower() == path.ToLower());
                    
                    Path dbPath;
                    if (pathEntities.Any())
                    {
                        // check duplicity
                        if (context.ProviderResults.Any(x => x.TimeStamp == pfTime && x.NodeId == key.Node.NodeId && x.ShieldId == key.Shield.ShieldID))
                        {
                            _log.WarnFormat("Duplicate provider result for node {0}, shield {1}, timestamp {2}. Save canceled.", key.Node.Name, key.Shield.VelrarenName, pfTime);
                            // Leaving here, inside the using block, disposes the context without
                            // saving anything.
                            return;
                        }
                        dbPath = pathEntities.First();
                    }
                    else
                    {
                        dbPath = new Path { Name = path, PathId = Guid.NewGuid() };
                        context.Paths.AddObject(dbPath);
                    }

                    // add the scan result to database
                    context.ProviderResults.AddObject(
                        new Model.ProviderResult(key)
                        {
                            ResultId = Guid.NewGuid(),
                            Error = error,
                            Flags = flags,
                            Path = dbPath,
                            Virus = virus,
                            VirusFlags = virusFlags,                            
                            Type = type,
                            TimeStamp = pfTime
                        });
                    context.SaveChanges();
                    _log.Info("Provider result saved successfully");
                }
            }
        }

        /// <summary>
        /// Gets provider results using supplied query
        /// </summary>
        /// <param name="query">Query to apply</param>
        /// <param name="queryResult">Query result</param>
        public ProviderResultDataItem[] GetProviderResults(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            var dataItemsList = new List<ProviderResultDataItem>();

            //Pre-prepare result, so at least paging is returned
            queryResult = new RemoteQueryResult { PagingInfo = query.PagingInfo };

            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var providerResults = query.Apply(context.ProviderResults);

                    var results = providerResults.AsExpandable();

                    // transform results to the dataitem objects
                    var dataItems = results.Select(s => new ProviderResultDataItem
                    {
                        NodeName = s.Node.Name,
                        NodeId = s.NodeId,
                        ShieldName = s.Shield.ShieldName,
                        ShieldId = s.ShieldId,
                        Path = s.Path.Name,
                        Virus = s.Virus,
                        TimeStamp = s.TimeStamp
                    });

                    // TotalCount covers all provider results in the table; ResultCount covers only
                    // those that match the query.
                    queryResult.TotalCount = context.ProviderResults.Count();
                    queryResult.ResultCount = dataItems.Count();

                    // set paging
                    dataItems = dataItems.Paginate(query.PagingInfo);

                    dataItemsList = dataItems.ToList();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while trying to load provider results.", e);
            }

            return dataItemsList.ToArray();
        }

        /// <summary>
        /// Gets scan results using supplied query
        /// </summary>
        /// <param name="query">Query to apply</param>
        /// <param name="queryResult">Query result</param>
        public ScanResultDataItem[] GetScanResults(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            var dataItemsList = new List<ScanResultDataItem>();

            //Pre-prepare result, so at least paging is returned
            queryResult = new RemoteQueryResult { PagingInfo = query.PagingInfo };

            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    var scanResults = query.Apply(context.ScanResults);

                    var results = scanResults.AsExpandable();

                    // transform results to the dataitem objects
                    var dataItems = results.Select(s => new ScanResultDataItem
                    {
                        NodeName = s.Node.Name,
                        NodeId = s.NodeId,
                        Path = s.Path.Name,
                        Virus = s.Virus,
                        Time = s.Time
                    });

                    queryResult.TotalCount = context.ScanResults.Count();
                    queryResult.ResultCount = dataItems.Count();

                    // set paging
                    dataItems = dataItems.Paginate(query.PagingInfo);

                    dataItemsList = dataItems.ToList();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while trying to scan results.", e);
            }

            return dataItemsList.ToArray();
        }


        /// <summary>
        /// Retrieves last job session with specified job ID.
        /// </summary>
        /// <param name="jobId">Job ID of searched job session.</param>
        /// <returns>Job session with specified job ID.</returns>
        public JobSession GetLastJobSession(Guid jobId)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // We can't use compiled queries here, as the database is session-based and this returns session id.
                var sessionQuery =
                    new ObjectQuery<JobSession>(GetLastJobSessionEsql, context);
                sessionQuery.Parameters.Add(new ObjectParameter("jobId", jobId));               

                return sessionQuery.FirstOrDefault();
            }
            
        }

        /// <summary>
        /// Retrieves job sessions using supplied pagingInfo.
        /// </summary>
        /// <param name="pagingInfo">IPagingInfo instance.</param>
        /// <param name="includeDetails">Determines whether the JobSession should
        /// include additional data</param>
        /// <returns>All available job sessions.</returns>
        public JobSession[] GetJobSessions(PagingInfo pagingInfo, bool includeDetails)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Both branches include the job; only the details variant loads the per-node
                // sessions as well.
                if (includeDetails)
                {
                    return
                        context.JobSessions.Include("Job").Include("JobNodeSessions")
                            .OrderByDescending(x => x.StartTime)
                            .Paginate(pagingInfo).ToArray();
                }
                else
                {
                    return
                         context.JobSessions.Include("Job")
                            .OrderByDescending(x => x.StartTime)
                            .Paginate(pagingInfo).ToArray();
                }
            }
        }

        /// <summary>
        /// Retrieves all available granularities.
        /// </summary>
        /// <returns>All available granularities.</returns>
        public Granularity[] GetGranularities()
        {
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                   return context.Granularities.ToArray();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while retrieving granularities.", e);
            }
        }

        /// <summary>
        /// Retrieves all provider statuses which matches specified granularity and provider.
        /// </summary>        
        /// <param name="granularityId">Granularity ID.</param>        
        /// <param name="shieldId">Shield ID.</param>        
        public ProviderStatusData[] GetProviderStatuses(Guid granularityId, Guid shieldId)
        {
            try
            {
                using (var context = new ZalrivoEntities(_entityConnectionString))
                {
                    // get the provider statuses
                    var span = ProviderStatusQuerySpan(granularityId);

                    var providerStatus = from s in context.ProviderStatus
                                     where
                                         s.GranularityId == granularityId &&
                                         s.ShieldId == shieldId &&
                                         s.TimeStamp >= span &&
                                         s.TimeStamp <= Clock.Instance.UtcNow
                                     select new { s.TimeStamp, s.Infected, s.Scanned };

                    // transform results to the dataitem objects
                    var dataItems = from s in providerStatus
                                    group s by new { s.TimeStamp }
                                        into g
                                        select new ProviderStatusData()
                                                   {
                                                       TimeStamp = g.Key.TimeStamp,
                                                       Infected = g.Sum(s => s.Infected),
                                                       Scanned = g.Sum(s => s.Scanned)
                                                   };
                    
                    return dataItems.ToArray();
                    
                }

            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while retrieving provider statuses.", e);
            }            
        }

        /// <summary>
        /// Retrieves provider statuses for specified computer.
        /// </summary>
        /// <param name="node">Node instance.</param>
        /// <param name="includeShields">Determines whether Shield instance should be injected into the result data.</param>
        /// <returns>Provider statuses.</returns>
        public IEnumerable<ProviderStatusSnapshot> GetCurrentProviderStatus(Node node, bool includeShields)
        {
            try
            {
                var providerStatusCopy = new List<ProviderStatusSnapshot>();
                lock (_providerStatusSyncRoot)
                {
                    if (_providerStatusCache.ContainsKey(node.NodeId))
                    {
                        // The snapshots are copied into a new list under the lock; the snapshot
                        // objects themselves are the ones held in the cache.
                        providerStatusCopy.AddRange(_providerStatusCache[node.NodeId]);
                    }
                }

                if (includeShields)
                {
                    foreach (var ps in providerStatusCopy)
                    {
                        // Tracking is paused while the shield reference is set, so filling it in
                        // for display does not mark the snapshot as modified and cause a write on
                        // the next persist.
                        ps.StopTracking();
                        ps.Shield = _shieldCache[ps.ShieldId];
                        ps.StartTracking();
                    }
                }

                return providerStatusCopy;
            }
            catch (Exception ex)
            {
                throw new DatabaseException("Error while retrieving provider statuses for node " + node.Name, ex);
            }
        }

        /// <summary>
        /// Saves program version.
        /// </summary>
        /// <param name="programVersion">Program version to save.</param>
        public void SaveProgramVersion(ProgramVersion programVersion)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                var pv = programVersion;
                context.ProgramVersions.AddObject(pv);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Updates provider statistics.
        /// </summary>
        public void UpdateProviderStatus(DateTime start, Guid granularityId, Guid computerGUID, string providerName,
            int numOfScanned, int numOfInfected)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // statistics query
                const string providerStatusesEsql =
                    @"SELECT VALUE p FROM ProviderStatus AS p " +
                    @"WHERE p.NodeId=@computerId " +
                    @"AND p.ShieldId=@providerId " +
                    @"AND p.GranularityId=@granularity " +
                    @"AND p.TimeStamp=@stamp";

                // update the data...
                Guid providerId = _shieldCacheByVelrarenName[providerName].ShieldID;

                // get the statistics
                var providerStatus = new ObjectQuery<ProviderStatus>(providerStatusesEsql, context);
                providerStatus.Parameters.Add(new ObjectParameter("computerId", computerGUID));
                providerStatus.Parameters.Add(new ObjectParameter("providerId", providerId));
                providerStatus.Parameters.Add(new ObjectParameter("granularity", granularityId));
                providerStatus.Parameters.Add(new ObjectParameter("stamp", start));

                // SingleOrDefault throws if more than one row matches node, shield, granularity
                // and timestamp; at most one row is expected for each such key.
                ProviderStatus ps = providerStatus.SingleOrDefault();

                // if the statistics doesn't exist create new one...
                if (ps == null)
                {
                    ps = new ProviderStatus
                             {
                                 ShieldId = providerId,
                                 GranularityId = granularityId,
                                 NodeId = computerGUID,
                                 TimeStamp = start,
                                 StatusId = Guid.NewGuid()
                             };
                }

                // update the counts...

                ps.Scanned = (long)numOfScanned;
                ps.Infected = (long)numOfInfected;


                // and save it
                context.ProviderStatus.ApplyChanges(ps);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Loads provider results
        /// </summary>        
        public IQueryable<ProviderStatus> LoadProviderSamples(IContextTransaction contextTransaction, DateTime startInterval, DateTime endInterval, Guid granularityId)
        {                       
            try
            {
                // The query is returned without being run, so it executes later on the caller's
                // context; any database error happens then, outside this try block.
                return from s in contextTransaction.DataContext.ProviderStatus
                               where                                 
                                     s.GranularityId == granularityId &&
                                     s.TimeStamp >= startInterval &&
                                     s.TimeStamp < endInterval
                               select s;
            }
            catch (Exception e)
            {
                throw new DatabaseException("Error while downloading snapshots from the database.", e);
            }
        }


        /// <summary>
        /// Loads VPS version from the database.
        /// </summary>
        /// <param name="versionString">String reprezentation of the given VPS version (optinal).</param>
        /// <returns>VPS version specified by versionString.</returns>
        public VpsVersion LoadVpsVersion(string versionString)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.VpsVersions.FirstOrDefault(e => e.Version == versionString);
            }
        }

        /// <summary>
        /// Loads last VPS version from the database.
        /// </summary>
        /// <returns>The most actual VPS version.</returns>
        public VpsVersion LoadLastVpsVersion()
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.VpsVersions.OrderByDescending(e => e.DownloadTimestamp).FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads program version from the database.
        /// </summary>
        /// <param name="versionString">String reprezentation of the given program version (optional).</param>
        /// <returns>Program version specified by versionString.</returns>
        public ProgramVersion LoadProgramVersion(string versionString)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.ProgramVersions.FirstOrDefault(e => e.Version == versionString);
            }
        }

        /// <summary>
        /// Loads last program version from the database.
        /// </summary>
        /// <returns>The most actual program version.</returns>
        public ProgramVersion LoadLastProgramVersion()
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                return context.ProgramVersions.OrderByDescending(e => e.DownloadTimestamp).FirstOrDefault();
            }
        }

        /// <summary>
        /// Saves VPS version.
        /// </summary>
        /// <param name="vpsVersion">Vps version to save.</param>
        public void SaveVpsVersion(VpsVersion vpsVersion)
        {
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                context.VpsVersions.AddObject(vpsVersion);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Completely rebuilt provider status cache - deletes snapshots from cache and re-reads them from DB
        /// </summary>
        public void RebuildProviderStatusCache(IContextTransaction tx)
        {
            lock (_providerStatusSyncRoot)
            {
                ReloadProviderStatusCache(tx);
            }
        }

        /// <summary>
        /// Persists provider status cache to the database (snapshots)
        /// </summary>        
        public void PersistProviderStatusCache(IContextTransaction tx)
        {
            _log.Debug("Persisting provider status cache.");

            IEnumerable<ProviderStatusSnapshot> statusesToPersist = null;
            lock (_providerStatusSyncRoot)
            { 
                // The snapshots are copied into a list under the lock, so the database writes that
                // follow run without holding it.
                statusesToPersist = _providerStatusCache.SelectMany(x => x.Value).ToList();
            }

            InternalPersistProviderStatusCache(statusesToPersist, tx);

            _log.Debug("Provider status cache persisted.");
        }

        /// <summary>
        /// Persists provider status cache to the database (snapshots) (works on smaller data sets - not as effective as full, but requires less time (blocking time)
        /// </summary>        
        public void PartiallyPersistProviderStatusCache(IContextTransaction tx)
        {
            _log.Debug("Partially persisting provider status snapshots cache.");

            var statusesToSave = new List<ProviderStatusSnapshot>();
            int batchSize = 0;
            int statusesToSaveCount = 0;
            lock (_providerStatusSyncRoot)
            {
                // Each call takes the next batch of node guids, by default 30 nodes, so repeated
                // calls cycle through all cached nodes a part at a time.
                var nodeGuids = _providerStatusCacheTokenizer.Next();
                foreach (var nodeGuid in nodeGuids)
                {
                    // Every guid handed out by the tokenizer comes from the node list built
                    // together with the cache, so the dictionary lookup finds an entry.
                    statusesToSave.AddRange(_providerStatusCache[nodeGuid]);
                }
                batchSize = nodeGuids.Count();
                statusesToSaveCount = statusesToSave.Count;
            }

            InternalPersistProviderStatusCache(statusesToSave, tx);

            _log.DebugFormat("Provider status cache persisted (partially - {0} statuses for {1} nodes)", statusesToSaveCount, batchSize);
        }

        private void ReloadProviderStatusCache(IContextTransaction tx = null)
        {
            _log.Debug("Reloading provider status cache.");

            // create a new cache
            // it's important to retrieve all provider statuses from SPECIFIED transaction/context and not from existing one
            // we don't want to leave a dangling cyclic dependency on existing context - old context should be detectable if it's locked (to know something is wrong)
            // so what we will do is to combine NodeGuid temporary collection with ProviderStatus-es
            IQueryable<ProviderStatusSnapshot> providerStatusSnapshots;
            // The new cache is filled into local collections first, so the live cache stays usable
            // while the database is read and only the final swap needs the lock.
            var providerStatusCacheTemp = new Dictionary<Guid, IList<ProviderStatusSnapshot>>();
            var providerStatusNodeGuidsTemp = new List<Guid>();

            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                // Only snapshots of nodes that are not marked deleted are loaded, so statuses of
                // deleted nodes drop out of the cache on every reload.
                providerStatusSnapshots =
                    dcw.DataContext.Nodes.Join(dcw.DataContext.ProviderStatusSnapshots, n => n.NodeId, ps => ps.NodeId, (n, ps) => new {n, ps}).Where(
                        x => !x.n.Deleted).Select(x => x.ps);
                

                _log.DebugFormat("{0} provider statuses snapshots found in DB", providerStatusSnapshots.Count());

                foreach (var snapshot in providerStatusSnapshots)
                {
                    // The node list receives each node once, in the order its first snapshot is
                    // read; the tokenizer batches over this order.
                    if (!providerStatusCacheTemp.ContainsKey(snapshot.NodeId))
                    {
                        providerStatusCacheTemp[snapshot.NodeId] = new List<ProviderStatusSnapshot>();
                        providerStatusNodeGuidsTemp.Add(snapshot.NodeId);
                    }
                    providerStatusCacheTemp[snapshot.NodeId].Add(snapshot);
                    // Tracking starts only after the snapshot is in the cache, so later status
                    // changes mark it as modified and a persist picks it up.
                    snapshot.StartTracking();
                }

                lock (_providerStatusSyncRoot)
                {
                    // The three cache fields are swapped together under the lock so readers never
                    // see a snapshot dictionary that disagrees with the node list or the
                    // tokenizer.
                    _providerStatusCache = providerStatusCacheTemp;
                    _providerStatusNodeGuids = providerStatusNodeGuidsTemp;
                    // The tokenizer is rebuilt over the new node list on every reload, so a
                    // partial persist after a reload walks the fresh list from its own starting
                    // batch.
                    _providerStatusCacheTokenizer = new Util.CircularBatchingTokenizer<Guid>(_providerStatusNodeGuids, ProviderStatusBatchSize);
                }
            }
            _log.Debug("Provider status cache reloaded.");
        }

        private void RealoadShieldCache(IContextTransaction tx = null)
        {
            _shieldCache = new Dictionary<Guid, Shield>();
            _shieldCacheByVelrarenName = new Dictionary<string, Shield>();

            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var shields = dcw.DataContext.Shields.Where(s => s.Internal == false);

                foreach (var shield in shields)
                {
                    // Add throws on a duplicate id or name, so each non-internal shield must have
                    // a unique VelrarenName.
                    _shieldCache.Add(shield.ShieldID, shield);
                    _shieldCacheByVelrarenName.Add(shield.VelrarenName, shield);
                }
            }
        }

        private static void LoadMessageArguments(ZalrivoEntities dataContext, SystemMessage systemMessage)
        {
            // load all arguments for systemMessage
            var messageArguments = dataContext.SystemMessageArguments.Where(
                ma => ma.MessageId == systemMessage.MessageId).OrderBy(ma => ma.SequenceNumber);

            var hadTracking = false;
            // Tracking is paused only if it was on, and turned back on only in that case, so the
            // object keeps its original tracking state.
            if (systemMessage.ChangeTracker.ChangeTrackingEnabled)
            {
                hadTracking = true;
                systemMessage.StopTracking();
            }

            // Setting the argument collection while tracking is off keeps the loaded arguments
            // from being recorded as changes to the message.
            systemMessage.SystemMessageArguments =
                new TrackableCollection<SystemMessageArgument>(messageArguments.ToList());

            if (hadTracking)
            {
                systemMessage.StartTracking();
            }
        }

        /// <summary>
        /// Gets the last provider status date
        /// </summary>
        /// <param name="nodeId">Node id to use as a filter</param>
        /// <param name="granularityId">Granularity id to use as a filter</param>
        /// <returns>Last provider status date</returns>        
        public DateTime? GetLatestProviderStatusDate(Guid nodeId, Guid granularityId)
        {
            DateTime? result = null;

            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                result =
                    (from ps in context.ProviderStatus
                     where ps.NodeId == nodeId &&
                           ps.GranularityId == granularityId
                      group ps by ps.NodeId into psg
                      select psg.Max(x => (DateTime?)x.TimeStamp)).SingleOrDefault();                
            }
            return result;
        }

        public virtual void UpdateProviderStatusBatch(Guid granularityId, Guid computerGUID, string providerName, string rawData)
        {
            // The raw history is split into batches of 2000 lines, and each batch is sent in its
            // own call to the stored procedure.
            const int lines = 2000;
            var parser = new ProviderStatusHistoryAdapter(lines);
            string[] batches = parser.Parse(rawData);
            Guid providerId = _shieldCacheByVelrarenName[providerName].ShieldID;

            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // save updated provider status
                context.CommandTimeout = _specificDatabase.LongCommandTimeout;

                foreach (string batch in batches)
                {
                    var parameters = new[]
                        {
                            new ObjectParameter("batch", batch),
                            new ObjectParameter("computerId", computerGUID),
                            new ObjectParameter("granularity", granularityId),
                            new ObjectParameter("shieldId", providerId)
                        };

                    context.ExecuteFunction("SaveProviderStatusHistoryBatch", parameters);
                }
            }
        }

        public void DeleteObsoletePaths(IContextTransaction tx)
        {
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                // delete paths not referenced by scan results or provider results
                dcw.DataContext.Paths.Delete(
                    x =>
                    dcw.DataContext.Paths.Where(
                        p =>
                        dcw.DataContext.ProviderResults.Select(pr => pr.PathId).Union(
                            dcw.DataContext.ScanResults.Select(sr => sr.PathId)).Contains(p.PathId) == false)
                        .Select(p => p.PathId).Contains(x.PathId));
            }
        }

        public void DeleteOldVpsVersions(TimeSpan timeSpan, IContextTransaction tx)
        {
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);
                dcw.DataContext.VpsVersions.Delete(x => x.DownloadTimestamp < minTime);
            }
        }

        public void DeleteOldProgramVersions(TimeSpan timeSpan, IContextTransaction tx)
        {
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);
                dcw.DataContext.ProgramVersions.Delete(x => x.DownloadTimestamp < minTime);
            }
        }
        
        #endregion

        #region ICommonDatabase Implementation

        /// <summary>
        /// Deletes all statuses older than timeSpan
        /// </summary>
        /// <param name="timeSpan">Timespan to delete</param>
        /// <param name="tx">Context to use</param>
        public void DeleteOldScanResults(TimeSpan timeSpan, IContextTransaction tx = null)
        {
            int deleted;
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);                
                
                deleted = dcw.DataContext.ScanResults.Delete(x => x.Time < minTime);

                _log.DebugFormat("Deleted {0} old scan results.", deleted);
            }
        }

        /// <summary>
        /// Deletes all old Povis results
        /// </summary>
        /// <param name="timeSpan">Timespan to delete</param>
        /// <param name="tx">Context to use</param>
        public void DeleteOldProviderResults(TimeSpan timeSpan, IContextTransaction tx = null)
        {
            int deleted;
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);

                deleted = dcw.DataContext.ProviderResults.Delete(x => x.TimeStamp < minTime);

                _log.DebugFormat("Deleted {0} old provider results.", deleted);
            }
        }

        /// <summary>
        /// Deletes all old snapshot provider statuses
        /// </summary>
        /// <param name="timeSpan">Timespan to delete</param>
        /// <param name="tx">Context to use</param>
        public void DeleteOldSnapshotProviderStatuses(TimeSpan timeSpan, IContextTransaction tx = null)
        {
            int deleted;
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);

                deleted = dcw.DataContext.ProviderStatusSnapshots.Delete(x => x.TimeStamp < minTime);

                _log.DebugFormat("Deleted {0} old provider status snapshots.", deleted);
            }
        }

        /// <summary>
        /// Deletes all old provider statuses
        /// </summary>
        /// <param name="threshold">Threshold date</param>        
        /// <param name="granularityId">Granularity name</param>
        /// <param name="tx">Context to use</param>
        public int CleanOldProviderStatuses(DateTime threshold, Guid granularityId, IContextTransaction tx = null)
        {
            try
            {                
                using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
                {
                    // The bulk delete runs as its own database command and returns the number of
                    // deleted rows.
                    var result = dcw.DataContext.ProviderStatus.Delete(x => x.GranularityId == granularityId && x.TimeStamp < threshold);   

                    // batch extensions call sql command in database that is outside of the EF, thus we cannot
                    // call SaveChanges on the data context to flush cache (otherwise we're doing it twice)
                    if (dcw.CreatedNew)
                    {
                        dcw.DataContext.SaveChanges();
                    }

                    return result;                    
                }                
            }
            catch (Exception e)
            {
                throw new DatabaseException("Unable to clean provider statuses!", e);
            }
        }

        /// <summary>
        /// Saves granularity to the database
        /// </summary>
        /// <param name="granularity">Granularity</param>
        /// <param name="txn">Transaction to use</param>
        public void SaveGranularity(Granularity granularity, IContextTransaction txn)
        {
            // The granularity is only added to the caller's context; it is stored when that
            // transaction is saved.
            txn.DataContext.Granularities.AddObject(granularity);
        }



        /// <summary>
        /// Cleans provider statuses for specified period - aggregates the values into an aggregation and deletes "raw" records (belonging to Computers)
        /// </summary>
        /// <param name="keptStatuses">Statuses kept for the higher period</param>        
        /// <param name="txn">Context to use</param>
        /// <param name="granularity"></param>
        public void CleanProviderStatuses(Guid granularity, List<Guid> keptStatuses, IContextTransaction txn)
        {
            using (var dcw = new DataContextWrapper(_entityConnectionString, txn))
            {
                // With nothing kept, every per-node row of the granularity is deleted; rows whose
                // NodeId is null are never deleted.
                if (keptStatuses.Count == 0)
                {
                    dcw.DataContext.ExecuteStoreCommand(
                        string.Format(
                            "DELETE FROM {0} where GranularityId={{0}} AND NodeId IS NOT NULL",
                            _specificDatabase.ApplySchemaName("ProviderStatus")),
                        granularity);
                }
                else
                {
                    // The kept status ids are joined and inserted into the SQL text inside quotes,
                    // producing an IN list such as 'a','b'.
                    var kS = string.Join("','", keptStatuses);
                    dcw.DataContext.ExecuteStoreCommand(
                        string.Format(
                            "DELETE FROM {0} where GranularityId={{0}} AND NodeId IS NOT NULL AND StatusId NOT IN ('{1}')",
                            _specificDatabase.ApplySchemaName("ProviderStatus"),
                            kS),
                        granularity);

                    // we need to use SQL queries to avoid fetching the large statuses count
                    dcw.DataContext.ExecuteStoreCommand(
                        string.Format(
                            "UPDATE {0} SET aggregated=1 WHERE StatusId IN ('{1}')",
                            _specificDatabase.ApplySchemaName("ProviderStatus"),
                            kS));
                }
            }

        }

        /// <summary>
        /// Returns old report files (not in specified timespan)
        /// </summary>
        /// <param name="timeSpan">Timespan to use</param>
        /// <param name="tx">Context to use</param>
        /// <remarks>Returns an enumerable eagerly evaluated using list, so data access can be closed</remarks>
        public IEnumerable<ReportFile> GetOldReportFiles(TimeSpan timeSpan, IContextTransaction tx)
        {
            IEnumerable<ReportFile> deleted;
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);
                
                // The list is filled before the context closes, so the caller can enumerate it
                // afterwards.
                deleted = dcw.DataContext.ReportFiles.Where(x => x.Timestamp < minTime).ToList();
            }
            return deleted;
        }

        /// <summary>
        /// Deletes all scan sessions older than specified timestamp
        /// </summary>
        /// <param name="timeSpan">Timestamp to compare to</param>
        /// <param name="tx">Transaction ot use</param>
        public void DeleteOldScanSessions(TimeSpan timeSpan, IContextTransaction tx = null)
        {
            int deleted;
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                var minTime = DateTime.UtcNow.Subtract(timeSpan);

                deleted = dcw.DataContext.ScanSessions.Delete(x => x.Started < minTime);

                _log.DebugFormat("Deleted {0} old scan sessions.", deleted);
            }
        }

        /// <summary>
        /// Retrieves list of new user accounts.
        /// </summary>
        /// <param name="repeatInterval">Interval for how often warning is repeated.</param>
        /// <returns>Collection contains full name (i.e. DOMAIN\USER) of every new account.</returns>
        public IEnumerable<string> GetNewComputersList(int repeatInterval)
        {
            IEnumerable<string> newAccounts;
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Get all new accounts.
                var stamp = DateTime.UtcNow.AddMinutes(-1 * repeatInterval);
                // A user name counts as new when it had a successful login with no user id inside
                // the window and none before it.
                var newLogons = context.LoginAuditTrails.Where(logons => logons.UserId == null &&
                    logons.AttemptDateTime > stamp && logons.Success).Select(logons => logons.UserName).Distinct().ToList();

                // Get all known accoutns.
                var historical = context.LoginAuditTrails.Where(logons => logons.UserId == null &&
                    logons.AttemptDateTime <= stamp && logons.Success).Select(logons => logons.UserName).Distinct().ToList();

                // Remove all known accounts.
                newAccounts = newLogons.Where(r => !historical.Contains(r)).ToList();
            }

            return newAccounts;
        }

        /// <summary>
        /// Retrieves list of refused computer authentications.
        /// </summary>
        /// <param name="since">(datetime) Timestamp when check-interval starts.</param>
        /// <param name="refusalReason">(string) Reason for refusal in log.</param>
        /// <returns>Collection of hostnames of all computers with refused authentication.</returns>
        public IEnumerable<string> GetRefusedComputers(DateTime since, string refusalReason)
        {
            IEnumerable<string> refusedComputers;
            using (var context = new ZalrivoEntities(_entityConnectionString))
            {
                // Get all refused authentications.
                var refused = context.ComputerAuditTrails.Where(logons =>
                    logons.AttemptDateTime > since && logons.Success == false && logons.Reason == refusalReason);

                // Each refused computer name is returned once, however many times it was refused
                // since the given time.
                refusedComputers = refused.Select(logons => logons.FullName).Distinct().ToList();
            }

            return refusedComputers;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Any granularity id other than today, week or month falls back to a one-year window.
        /// </summary>
        private static DateTime ProviderStatusQuerySpan(Guid granularityId)
        {
            if (granularityId == Granularity.TodayId)
            {
                return DateTime.UtcNow.AddDays(-1);
            }

            // ReSharper disable PossibleUnintendedReferenceComparison
            if (granularityId == Granularity.WeekId)
            {
                return DateTime.UtcNow.AddDays(-7);
            }

            if (granularityId == Granularity.MonthId)
            {
                // AddMonths follows the calendar, so the window is between 28 and 31 days long.
                return DateTime.UtcNow.AddMonths(-1);
            }
            // ReSharper restore PossibleUnintendedReferenceComparison



            return DateTime.UtcNow.AddYears(-1);
        }

        internal void InternalPersistProviderStatusCache(IEnumerable<ProviderStatusSnapshot> providerStatusesToPersist, IContextTransaction tx)
        {
            // Count() enumerates the sequence once only for this log line; the callers pass ready
            // lists.
            _log.DebugFormat("Persisting {0} provider statuses.", providerStatusesToPersist.Count());
            
            foreach (var status in providerStatusesToPersist)
            {                
                // Unchanged snapshots are skipped, so only snapshots altered since the last
                // persist cause database work.
                if (status.ChangeTracker.State != ObjectState.Unchanged) 
                {
                    // Tracking is stopped around the cleanup so the changes it makes are not
                    // recorded as further modifications of the snapshot.
                    status.StopTracking();
                    status.Cleanup(); 
                    status.StartTracking();
                    tx.DataContext.ProviderStatusSnapshots.ApplyChanges(status);
                    // The changes are accepted after being applied, so the next persist sees the
                    // snapshot as unchanged until it is modified again.
                    tx.AcceptAllChanges(status);
                }

            }
        }
        #endregion
    }
}
