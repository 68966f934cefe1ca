/*
 * Central service object that ties together the computer catalog, the scheduler, the users store,
 * reports, licences and system messages, answers console requests, and handles calls from remote
 * engines. The constructor only wires events and creates the worker thread. Initialize must run
 * next: it loads the stored configuration, builds the engine visitor, locator and monitor manager,
 * then starts the worker and blocks until CoreWorkerThreadProc has loaded plug-ins and monitors or
 * has signalled _stop. After that the worker loops on _stop, _subscriptionsChanged and _txnUsed,
 * pushing polled data to logged-in consoles. Catalog and job changes are re-raised as this class's
 * events and pushed to connected engines on the thread pool as properties, shield start/stop
 * commands and task definitions. Stop tears the parts down roughly in reverse order.
 */
using System.Net;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.DataAdapters;

namespace Velraren.Zalrivo.Service.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Resources;
    using System.Security;
    using System.ServiceModel;
    using System.Threading;
    using System.Timers;
    
    using Mail;
    
    using log4net;
    
    using AutoMapper;
    
    using Velraren.Messaging;
    using Velraren.Zalrivo.Management.Iface;
    using Velraren.Zalrivo.Service.Iface;
    using Velraren.Net.Util;
    using Velraren.Net.Util.Logger;
    using Velraren.Zalrivo.Service.Core.EngineAdapters;
    using Velraren.Zalrivo.Service.Core.LicenceUtil;
    using Velraren.Zalrivo.Service.Core.ProviderStatusAggregate;
    using Velraren.Zalrivo.Service.Core.Rpc.Iface;
    using Velraren.Zalrivo.Service.Core.Troubleshooting;
    using Velraren.Zalrivo.Util;
    using Velraren.Zalrivo.MaintainancePlugin.Iface;
    using Velraren.Net.Console.Strings;
    using Velraren.Zalrivo.Scheduler.Iface;
    using Velraren.Zalrivo.ComputerCatalog.Iface;
    using Velraren.Zalrivo.Reports.Iface;
    using Velraren.Zalrivo.Service.Database;
    using Velraren.Zalrivo.NagScreens;

    using Timer = System.Timers.Timer;
    using ThreadPool = Velraren.Zalrivo.Util.ThreadPool;
    using ConfigurationClassHelpers = Velraren.Zalrivo.Management.Iface.ConfigurationClassHelpers;

    /// <summary>
    /// Implements the console subscription manager, the server core and the engine connection
    /// point, so one instance receives console requests, engine reports and subscription changes,
    /// and shares the same catalog, database and engine registry between them.
    /// </summary>
    [VelrarenServiceBehavior(IgnoreExtraDataItems = true)]
    public class ServerCore : IZalrivoSubscriptionChannelManager, IServerCore, IContextZalrivoEngineConnectionPoint
    {
        #region Private fields

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Credential checker supplied to Initialize; Login asks it whether a user name and
        /// password pair is valid before any user data is read.
        /// </summary>
        private IAuth                            _auth;
        /// <summary>
        /// Starts as a default instance so the constructor can read NodeCacheValidity before
        /// Initialize replaces it with the stored configuration. Nothing in this class changes the
        /// timer interval afterwards, so the node cache timer keeps the default value. The worker
        /// registers the loaded instance in _configurations, and SaveConfiguration merges into that
        /// same object, so other settings read here, such as UpdatePeriod, follow saved changes.
        /// </summary>
        private ZalrivoServerConfiguration           _configuration = new ZalrivoServerConfiguration();
        /// <summary>
        /// Replaced in Initialize by the stored messaging configuration; its DebugMessaging flag,
        /// together with debug logging, decides whether every pushed engine property is written to
        /// the log.
        /// </summary>
        private ZalrivoServerMessagingConfiguration  _clientCommunicationConfiguration;
        /// <summary>
        /// Created, but not started, in the constructor; Initialize starts it and Stop joins it for
        /// up to half a second before aborting it.
        /// </summary>
        private readonly Thread                  _workerThread;
        /// <summary>
        /// Set by Stop, or by the worker itself when its start-up throws. Initialize waits on it
        /// together with _initializeWorker to tell a failed start from a successful one.
        /// </summary>
        private readonly ManualResetEvent        _stop;
        /// <summary>
        /// Set by the worker once configurations, plug-ins and monitors are loaded; Initialize
        /// waits for it and resets it afterwards.
        /// </summary>
        private readonly ManualResetEvent        _initializeWorker;
        private readonly IScheduler             _scheduler;
        private readonly ICachingComputerCatalog _catalog;
        private readonly IUsersDatabase          _users;
        private readonly IReportsRepository      _reportsRepository;
        private readonly IReportGenerator        _reportGenerator;
        /// <summary>
        /// Built in Initialize from the message queue and computer catalog databases and shared by
        /// the engine visitor and the engine locator.
        /// </summary>
        private IMessageQueueManager             _messageQueueManager;
        /// <summary>
        /// Manager for system monitors that run in intervals.
        /// </summary>
        private ISystemMonitorManager _systemMonitorManager;
        /// <summary>
        /// Object dedicated to track the server configuration changes and redistribute the changed config accordingly.
        /// This may be needed in order to prevent the consistent state of the server during the configuration changes.
        /// </summary>
        private ConfigurationTracker m_configurationTracker;
        /// <summary>
        /// Created in Initialize; maps a job's target nodes to engines and is handed to the
        /// scheduler when the worker starts.
        /// </summary>
        private IEngineLocator                   _engineLocator;
        /// <summary>
        /// Guards creation and opening of _managerServiceClient. RetrieveOpenManagerService calls
        /// InitManagerServiceClient while holding it, which works because Monitor locks are
        /// re-entrant for the same thread.
        /// </summary>
        private object                           _serviceClientSyncRoot = new object();
        /// <summary>
        /// Proxy to the manager service over a named pipe; it is rebuilt when found Faulted or
        /// Closed and is used to restart the service after a licence change.
        /// </summary>
        private Velraren.Zalrivo.Service.Core.ManagerService.ManagerServiceClient _managerServiceClient;
        /// <summary>
        /// Created on the first ActiveDirectoryGetUsers call that succeeds; it stays null after a
        /// failed attempt, so the next call tries again.
        /// </summary>
        private ADWrapper                        _adWrapper;
        /// <summary>
        /// Configuration instances keyed by ConfigurationClassHelpers.Class. The worker fills it at
        /// start-up; SaveConfiguration merges into the stored objects, and the admin calls list its
        /// keys and read from it.
        /// </summary>
        private readonly Dictionary<string, IConfigurationClass> _configurations;
        /// <summary>
        /// The value -1 marks the protocol version as not read yet; ClientProtocolVersion fills it
        /// in lazily from the engine contract attribute.
        /// </summary>
        private int   _clientProtocolVersion = -1;
        /// <summary>
        /// Maps each subscribed operation name to the number of active subscriptions across all
        /// sessions. For example, two consoles subscribing to MirrorInfoUpdate give a count of 2;
        /// an entry is removed when its count drops to 0. Access goes through
        /// lock(_subscriptionList).
        /// </summary>
        private readonly Dictionary<string, int> _subscriptionList;
        /// <summary>
        /// Console proxies keyed by session id. Additions, removals and snapshots take
        /// lock(_clients).
        /// </summary>
        private readonly Dictionary<string, IZalrivoManagementConsole> _clients;
        /// <summary>
        /// Registry of engines that have logged in: LoginRequest registers them,
        /// ChannelErrorProcessor unregisters them, and lookups go by node or by engine context.
        /// </summary>
        private EngineProxyVisitor _engineVisitor;
        /// <summary>
        /// Assigned once through the Database property during Initialize.
        /// </summary>
        private IZalrivoDatabase _database;
        /// <summary>
        /// Lets the worker loop run a session update as soon as a subscription is added instead of
        /// waiting for the UpdatePeriod timeout.
        /// </summary>
        private readonly ManualResetEvent _subscriptionsChanged;
        /// <summary>
        /// Backing field of the Instance singleton, holding the single ServerCore accepted by its
        /// setter.
        /// </summary>
        private static IServerCore _instance;
        /// <summary>
        /// Stays null until the worker thread assigns the catalog to it; GetSystemStatuses returns
        /// an empty list until then.
        /// </summary>
        private INodeCache            _nodeCache;
        /// <summary>
        /// Periodically triggers _nodeCache.Refresh through NodeCacheInvalidTimerElapsed.
        /// </summary>
        private readonly Timer        _nodeCacheInvalidTimer;
        /// <summary>
        /// A single lock object handed to the provider status cleanup monitor and to all four
        /// aggregate monitors, so they share the same synchronization object.
        /// </summary>
        private readonly object       _providerStatusSyncRoot = new object();

        /// <summary>
        /// Channel monitors added through RegisterEngineMonitor. The same list object is given to
        /// the activity monitor, used by RemoveNodes to close channels, and emptied in Stop once
        /// each monitor's ChannelError handler is detached.
        /// </summary>
        private readonly IList<IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>> _engineMonitors;

        /// <summary>
        /// Provider of current license data.
        /// </summary>
        private ILicenceProvider _licenceProvider;
        /// <summary>
        /// Issuer of new licenses. This issuer determines whether the license is 
        /// valid or not before it issues it.
        /// </summary>
        private ILicenceIssuer _licenceIssuer;
        
        /// <summary>
        /// Stores and manages current system messages. 
        /// </summary>
        private readonly ISystemMessageManager _systemMessageManager;
        /// <summary>
        /// Provides general product info. 
        /// </summary>
        private readonly IProductInfoProvider _productInfoProvider;
        /// <summary>
        /// This class provides mechanism for checking newer versions of program. 
        /// </summary>
        private readonly IProgramUpdateChecker _programUpdateChecker;
        /// <summary>
        /// Holds info about custom logo.
        /// </summary>
        private ICustomLogoPersistor _customLogoPersistor;
        /// <summary>
        /// Object not null if some critical transaction is held behind.
        /// </summary>
        private readonly object _txnLock;
        /// <summary>
        /// Signalized if _txnLock is active.
        /// </summary>
        private readonly ManualResetEvent _txnUsed;
        /// <summary>
        /// Resolves assemblies (first) for plug-ins.
        /// </summary>
        private AssemblyResolver _assemblyResolver;

        /// <summary>
        /// Loaded in Initialize; supplies the manager service address, takes part in building the
        /// mirror and reports URIs, carries the debug logging switch, and is passed to the custom
        /// logo persistor.
        /// </summary>
        private CommonConfiguration _commonConfiguration;

        #endregion // Private fields

        #region Public properties

        /// <summary>
        /// One-shot setter: a second assignment throws, which also means Initialize cannot run
        /// twice successfully on the same instance.
        /// </summary>
        public IZalrivoDatabase Database
        {
            set
            {
                if (_database != null)
                {
                    throw new ApplicationException("Database already initialized.");
                }
                _database = value;
            }
            get { return _database; }
        }

        public ISystemMonitorManager SystemMonitorManager
        {
            get { return _systemMonitorManager; }
        }

        public IConfigurationTracker ConfigurationTracker
        {
            get { return m_configurationTracker; }
        }

        /// <summary>
        /// Reads from the node cache once the worker has assigned it; before that, an empty list is
        /// returned so early dashboard calls do not fail.
        /// </summary>
        public ICollection<SystemStatusDataItem> GetSystemStatuses()
        {
            if (_nodeCache != null)
            {
                return _nodeCache.GetSystemStatuses();
            }

            return new List<SystemStatusDataItem>();
        }

        /// <summary>
        /// Each read queries the database afresh. UpdateSessions reads it once per logged-in
        /// console for every pass that carries the VpsVersionsUpdate subscription.
        /// </summary>
        public VpsVersionDataItem[] Vvdi
        {
            get
            {
                return _database.Events.LoadUsedVpsVersions();
            }
        }

        public IComputerCatalog ComputerCatalog
        {
            get { return _catalog; }
        }

        /// <summary>
        /// One and only instance of the Server Core.
        /// </summary>
        public static IServerCore Instance
        {
            get
            {
                return _instance;
            }
            // The checks run in order: an instance already set fails first (even when the new
            // value is null), then null, then any implementation that is not a ServerCore.
            set
            {
                if (_instance != null)
                {
                    throw new InvalidOperationException("The one and only singleton in the app already initialized.");
                }
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                if (value as ServerCore == null)
                {
                    throw new ArgumentException("Invalid type supplied!");
                }
                _instance = value as ServerCore;
            }
        }

        public ZalrivoServerMessagingConfiguration ConfigurationServerClient
        {
            get { return _clientCommunicationConfiguration; }
        }
        #endregion // Public properties

        #region Constructor/Destructor

        /// <summary>
        /// Creates instance of server core. 
        /// </summary>
        /// <param name="catalog">Computer catalog implementation.</param>
        /// <param name="scheduler">Scheduler core implementation.</param>
        /// <param name="reportsRepository">Report repository instance.</param>
        /// <param name="reportGenerator">Report generator instance.</param>
        public ServerCore(ICachingComputerCatalog catalog, 
                          IScheduler scheduler, 
                          IUsersDatabase users, 
                          IReportsRepository reportsRepository, 
                          IReportGenerator reportGenerator, 
                          ISystemMessageManager systemMessageManager,
                          IProductInfoProvider productInfoProvider,
                          IProgramUpdateChecker programUpdateChecker)
        {
            // Only catalog, scheduler, reportsRepository and programUpdateChecker are rejected
            // when null; these checks run before any field or event wiring is done.
            if (catalog == null)
            {
                throw new ArgumentNullException("catalog");
            }

            if (scheduler == null)
            {
                throw new ArgumentNullException("scheduler");
            }

            if (reportsRepository == null)
            {
                throw new ArgumentNullException("reportsRepository");
            }

            if (programUpdateChecker == null)
            {
                throw new ArgumentNullException("programUpdateChecker");
            }

            _clients = new Dictionary<string, IZalrivoManagementConsole>();
            _assemblyResolver = new AssemblyResolver();
            // Resolution starts in the constructor, so it is active before the worker thread loads
            // plug-in types from the executing assembly's location.
            _assemblyResolver.StartResolving();
            _txnLock = new object();
            _txnUsed = new ManualResetEvent(false);
            _engineMonitors = new List<IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint>>();

            _catalog = catalog;
            // The four catalog events are handled by methods that re-raise them to this class's
            // subscribers and then queue pushes of the changed state to connected engines.
            _catalog.ComputerCatalogNodeChanged += OnCatalogNodeChanged;
            _catalog.ComputerCatalogNodeGroupChanged += OnCatalogNodeGroupChanged;
            _catalog.ComputerCatalogNodesChanged += OnCatalogMultipleNodesChanged;
            _catalog.NodeLoginRequestsChanged += OnNodeLoginRequestChanged;
            _scheduler = scheduler;
            // Scheduler progress reaches TaskChanged through JobProgressChange, which catches
            // handler exceptions so they do not return to the scheduler.
            _scheduler.JobProgressChange += JobProgressChange;
            _users = users;
            _reportsRepository = reportsRepository;
            _reportGenerator = reportGenerator;
            _systemMessageManager = systemMessageManager;
            _productInfoProvider = productInfoProvider;
            _programUpdateChecker = programUpdateChecker;
            // Re-raised through SystemMessageSent with this object as the sender.
            _systemMessageManager.MessageSent += OnSystemMessageSent;

            _configurations = new Dictionary<string,IConfigurationClass>();
            _clientCommunicationConfiguration = new ZalrivoServerMessagingConfiguration();
            _subscriptionsChanged = new ManualResetEvent(false);
            _subscriptionList = new Dictionary<string, int>();

            _stop = new ManualResetEvent(false);
            _initializeWorker = new ManualResetEvent(false);
            // The thread is only created here; Initialize starts it after every field the worker
            // reads has been set.
            _workerThread = ThreadFactory.Instance.Create(CoreWorkerThreadProc);
            _workerThread.Name = "CoreWorker";
            // The interval comes from the default configuration object, because Initialize has not
            // loaded the stored one yet.
            _nodeCacheInvalidTimer = new Timer(_configuration.NodeCacheValidity);
            _nodeCacheInvalidTimer.Elapsed += NodeCacheInvalidTimerElapsed;
            _nodeCacheInvalidTimer.Start();
            // Every job change raised through TaskChanged, whether it comes from scheduler
            // progress, SchedulerSaveJob, SchedulerDeleteJob or RunJob, also goes through
            // OnJobChanged, which pushes it to the affected engines.
            TaskChanged += OnJobChanged;
        }

        private void OnSystemMessageSent(object sender, SystemMessageEventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate even if a subscriber is removed on another thread in between.
            EventHandler<SystemMessageEventArgs> handler = SystemMessageSent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnNodeLoginRequestChanged(object sende, NodeLoginRequestsEventArgs e)
        {
            EventHandler<NodeLoginRequestsEventArgs> handler = NodeLoginRequestsChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Forwards job definition changes to the engines that run the job. Jobs without a task
        /// type, and task types marked ServerSide, are ignored because they have nothing to send to
        /// engines.
        /// </summary>
        private void OnJobChanged(Job changedJob, JobChangeType changeType)
        {
            if (changedJob.TaskType == null)
            {
                return;
            }
            if (changedJob.TaskType.ServerSide)
            {
                return;
            }

            // Created and PropertiesUpdated send the full definition, Deleted sends a delete
            // notice, and any other change type, such as the StatusUpdated raised by RunJob, sends
            // nothing.
            switch (changeType)
            {
                case JobChangeType.Created:
                case JobChangeType.PropertiesUpdated:
                    _log.Debug("Job definition changed. Sending info to the clients");
                    // NotifyTaskDefinition catches nothing, so a failure for one engine ends this
                    // loop and travels back to whoever raised TaskChanged; JobProgressChange and
                    // SchedulerSaveJob both catch it.
                    foreach (var engine in GetEnginesForJob(changedJob))
                    {
                        NotifyTaskDefinition(engine, changedJob);
                    }
                    break;
                // NotifyTaskDelete logs its own errors, so one failing engine does not stop the
                // remaining deletes.
                case JobChangeType.Deleted:
                    _log.Debug("Job definition marked for deletion. Sending info to all clients.");
                    foreach (var engine in GetEnginesForJob(changedJob))
                    {
                        NotifyTaskDelete(engine, changedJob.JobId);
                    }
                    break;
                default:
                    // do nothing...
                    break;
            }
        }

        /// <summary>
        /// The catalog resolves the job's target nodes, and the engine locator then maps those
        /// nodes to engine contexts.
        /// </summary>
        private IEnumerable<IContextZalrivoEngine> GetEnginesForJob(Job job)
        {
            IEnumerable<Node> nodes = ComputerCatalog.GetTargetNodesForJob(job);
            return _engineLocator.FindEnginesForNodes(nodes);
        }

        /// <summary>
        /// Shields the scheduler from exceptions thrown by TaskChanged handlers, including engine
        /// push failures from OnJobChanged; they are logged instead.
        /// </summary>
        void JobProgressChange(Job changedjob, JobChangeType changetype)
        {
            try
            {
                if (TaskChanged != null)
                {
                    TaskChanged(changedjob, changetype);
                }
            }
            catch (Exception x)
            {
                _log.Error("Error propagating job progress change.", x);
            }
        }

        /// <summary>
        /// Method refreshes the provider status for the node.
        /// Important: Can not be called inside cache lock!
        /// </summary>
        /// <param name="node"></param>
        /// <param name="includeShields">True for inclusion of licensed shields. False for strip off shields from query</param>
        private void RefreshProviderStatus(Node node, bool includeShields = true)
        {
            _log.DebugFormat("Provider status refresh request for node {0}", node.Name);

            // The database result replaces the collection on the node object that was passed in,
            // so the caller sees the fresh statuses on that same instance. The includeShields
            // argument is passed straight through to the query.
            node.CurrentProviderStatuses = _database.Events.GetCurrentProviderStatus(node, includeShields).ToObservableCollection();
        }

        /// <summary>
        /// Subscribers of ComputerCatalogNodeChanged are called synchronously first; the engine
        /// push follows on the thread pool. Null arguments are dropped before either step.
        /// </summary>
        void OnCatalogNodeChanged(object sende, ComputerCatalogNodeChangedArgs computerCatalogNodeChangedArgs)
        {
            if (computerCatalogNodeChangedArgs == null)
            {
                return;
            }

            RaiseCatalogNodeChanged(computerCatalogNodeChangedArgs);

            // we don't need to push anything where node was deleted or only its status changed
            if (computerCatalogNodeChangedArgs.Change != ComputerCatalogChange.NodeRemoved &&
                computerCatalogNodeChangedArgs.Change != ComputerCatalogChange.NodeSynchronizationStatusChanged)
            {
                if (computerCatalogNodeChangedArgs.SourceNode != null)
                {
                    var nodesToUpdate = new[] {computerCatalogNodeChangedArgs.SourceNode};
                    // The push runs on the thread pool so the thread raising the catalog event
                    // does not wait for engine network calls. The one-element array is captured by
                    // the lambda.
                    ThreadPool.Instance.QueueUserWorkItem(o => UpdateClientsNodeState(nodesToUpdate));
                }
            }
        }

        private void RaiseCatalogNodeChanged(ComputerCatalogNodeChangedArgs computerCatalogNodeChangedArgs)
        {
            EventHandler<ComputerCatalogNodeChangedArgs> handler = ComputerCatalogNodeChanged;
            if (handler != null)
            {
                handler(this, computerCatalogNodeChangedArgs);
            }
        }

        /// <summary>
        /// For a group change, every node of the group receives only the shields and properties
        /// that the change involved. Deleted groups are not pushed.
        /// </summary>
        void OnCatalogNodeGroupChanged(object sender, ComputerCatalogNodeGroupChangedEventArgs computerCatalogNodeGroupChangedArgs)
        {
            if (computerCatalogNodeGroupChangedArgs == null)
            {
                return;
            }

            RaiseCatalogNodeGroupChanged(computerCatalogNodeGroupChangedArgs);

            // Only a deleted group skips the push; any other change type sends the involved values
            // to the group's nodes.
            if (computerCatalogNodeGroupChangedArgs.Change != ComputerCatalogChange.NodeGroupDeleted)
            {
                // The Nodes collection is captured by reference and only enumerated when the work
                // item runs.
                var nodesToUpdate = computerCatalogNodeGroupChangedArgs.SourceNodeGroup.Nodes;
                ThreadPool.Instance.QueueUserWorkItem(o => UpdateClientsNodeState(nodesToUpdate,
                    computerCatalogNodeGroupChangedArgs.ShieldsToStart,
                    computerCatalogNodeGroupChangedArgs.ShieldsToStop,
                    computerCatalogNodeGroupChangedArgs.ChangedNativeProperties));
            }
        }

        private void RaiseCatalogNodeGroupChanged(ComputerCatalogNodeGroupChangedEventArgs computerCatalogNodeGroupChangedArgs)
        {
            EventHandler<ComputerCatalogNodeGroupChangedEventArgs> handler = ComputerCatalogNodeGroupChanged;
            if (handler != null)
            {
                handler(this, computerCatalogNodeGroupChangedArgs);
            }
        }

        /// <summary>
        /// Unlike the single-node handler, this one does not check args for null before re-raising
        /// it.
        /// </summary>
        void OnCatalogMultipleNodesChanged(object sender, ComputerCatalogMultipleNodesChangedArgs args)
        {
            RaiseCatalogMultipleNodesChanged(args);

            // we don't need to push anything where nodes were deleted
            if (args.Change != ComputerCatalogChange.MultipleNodesDeleted)
            {
                // Count() enumerates the node sequence once just to test for emptiness; null or
                // empty lists queue no work.
                if (args.Nodes != null && args.Nodes.Count() > 0)
                {
                    var nodesToUpdate = args.Nodes;
                    ThreadPool.Instance.QueueUserWorkItem(o => UpdateClientsNodeState(nodesToUpdate));
                }
            }
        }

        private void RaiseCatalogMultipleNodesChanged(ComputerCatalogMultipleNodesChangedArgs args)
        {
            EventHandler<ComputerCatalogMultipleNodesChangedArgs> handler = ComputerCatalogMultipleNodesChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Full resend for nodes whose engines are connected: all of the group's native properties,
        /// a shield start/stop set computed from the group, and the node's scan task definitions.
        /// Licensed shields are loaded once for the whole batch, and an exception ends the batch
        /// and is logged.
        /// </summary>
        void UpdateClientsNodeState(IEnumerable<Node> nodes)
        {
            try
            {
                var shields = _catalog.GetLicensedShields();
                foreach (var node in nodes)
                {
                    // Nodes without a registered engine are skipped, because nothing can be pushed
                    // to them.
                    var engine = _engineVisitor.FindEngineForNode(node);
                    if (engine != null)
                    {
                        _log.DebugFormat("Pushing changed properties to {0}", node);
                        NotifyGlobalProperties(engine, node, shields);
                        UpdateEngineProviderStatus(engine, node);
                        queryTasksDefinition(engine, node.NodeId);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected error while trying to update client node state", ex);
            }
        }

        /// <summary>
        /// Method that notifies engines about property changes.
        /// 
        /// This method has special parameters that makes the node's data inconsistency: <paramref name="changedNativeProperties"/>;<paramref name="shieldsToStart"/>;<paramref name="shieldsToStop"/>.
        /// You must use them exclusively and you must give them just values that were actually involved in node group change and not all
        /// properties/shields loaded from group or at other places.
        /// </summary>
        /// <param name="nodes">Collection of nodes.</param>
        /// <param name="shieldsToStart">Collection of shields that are going to be started (they were involved in group change).</param>
        /// <param name="shieldsToStop">Collection of engines that are going to be stopped (they were involved in group change).</param>
        /// <param name="changedNativeProperties">Collection of properties that were involved in group change.</param>
        private void UpdateClientsNodeState(IEnumerable<Node> nodes, 
            IEnumerable<Shield> shieldsToStart, IEnumerable<Shield> shieldsToStop, IEnumerable<NativeProperty> changedNativeProperties)
        {
            // Differs from the single-argument overload: the properties and shields involved in
            // the group change are passed explicitly and task definitions are not resent.
            // NotifyGlobalProperties falls back to the group's full property set when
            // changedNativeProperties is null or empty, and UpdateEngineProviderStatus computes
            // its own sets when the shield lists are null.
            try
            {
                var shields = _catalog.GetLicensedShields();
                foreach (var node in nodes)
                {
                    var engine = _engineVisitor.FindEngineForNode(node);
                    if (engine != null)
                    {
                        _log.DebugFormat("Pushing changed native properties to node {0}", node.Name);
                        NotifyGlobalProperties(engine, node, shields, changedNativeProperties);
                        UpdateEngineProviderStatus(engine, node, shieldsToStart, shieldsToStop);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected error while trying to update client node state", ex);
            }
        }

        /// <summary>
        /// Core worker thread.
        /// 
        /// Regulary updates sessions for connected clients (and so disconnected ones).
        /// </summary>
        private void CoreWorkerThread()
        {
            // Order matters: WaitAny returns the lowest index among signalled handles, so a stop
            // request beats a pending subscription change or transaction signal in the same wait.
            WaitHandle[] WaitParms = new WaitHandle[] {_stop, _subscriptionsChanged, _txnUsed};
            bool stopRequested = false;
            while (!stopRequested)
            {
                // UpdatePeriod is in seconds, so 30 becomes a 30000 ms wait. Sessions are
                // therefore refreshed at least once per period even without subscription changes.
                // The value is read on every pass, so a merged configuration change takes effect
                // at the next wait.
                switch (WaitHandle.WaitAny(WaitParms, _configuration.UpdatePeriod * 1000))
                {
                    case 0:    // _stop signalized
                        stopRequested = true;
                        break;
                    case 2:    // txnUsed
                        // A transaction signal only re-arms the wait; no session update runs for
                        // it.
                        _txnUsed.Reset();
                        continue;
                    case WaitHandle.WaitTimeout:
                    case 1:  // _subscriptionsChanged event
                        // The event is reset before the update, so a subscription added while
                        // UpdateSessions runs sets it again and causes another pass straight away.
                        _subscriptionsChanged.Reset();
                        _log.Debug("Updating sessions.");
                        UpdateSessions();
                        // The node cache is evaluated after every session update, whether that
                        // update was triggered by the timeout or by a subscription change.
                        _nodeCache.Evaluate();
                        break;
                    default:
                        continue;
                }
            }

            _log.Info("Stop requested in worker thread.");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Log and Rethrow.")]
        private void CoreWorkerThreadProc()
        {
            // Any exception during start-up or in the loop is logged as fatal and sets _stop,
            // which Initialize treats as a failed start if it happens before _initializeWorker is
            // set.
            try
            {
                // The two built-in configurations are registered first, so a plug-in type that
                // maps to the same class key is skipped further down and the built-in instance
                // wins.
                _configurations.Add(ConfigurationClassHelpers.Class(_configuration), _configuration);

                _configurations.Add(ConfigurationClassHelpers.Class(_clientCommunicationConfiguration), _clientCommunicationConfiguration);

                // Load configurations from plugins
                var configurationsPlugin = new PluginLoader<IConfigurationClass>(
                    Assembly.GetExecutingAssembly().Location, PluginLoaderExcludes.Excludes);
                // Each plug-in instance is created only to compute its class key; the object
                // stored in _configurations is the one loaded from the database by type. A null
                // instance is logged and skipped.
                foreach (var type in configurationsPlugin.MatchingTypes)
                {
                    IConfigurationClass instance = configurationsPlugin.CreatePluginInstance(type, null);
                    if (instance == null)
                    {
                        _log.ErrorFormat("Unable to create configuration class instance for {0}", type.Name);
                        continue;
                    }
                    if (!_configurations.ContainsKey(ConfigurationClassHelpers.Class(instance)))
                    {
                        // Loaded from the configuration database rather than taken from the
                        // freshly created plug-in instance, so stored values are the ones that
                        // become active.
                        var configurationInstance = (IConfigurationClass)_database.ConfigurationDatabase.LoadConfiguration(type);
                        _configurations.Add(ConfigurationClassHelpers.Class(configurationInstance), configurationInstance);
                    }
                }

                // From here on, GetSystemStatuses, the keep-alive path, the OS and main status
                // updates, and the worker loop all go through the catalog's node cache.
                _nodeCache = _catalog;

                #region System hooking

                // Each system hook receives this core, the database and the licence provider once,
                // during start-up; a type that cannot be instantiated is logged and skipped.
                var systemHooksPlugins = new PluginLoader<ISystemHook>(
                    Assembly.GetExecutingAssembly().Location, PluginLoaderExcludes.Excludes);
                foreach (Type type in systemHooksPlugins.MatchingTypes)
                {
                    ISystemHook instance = systemHooksPlugins.CreatePluginInstance(type, null);
                    if (instance == null)
                    {
                        _log.ErrorFormat("Unable to install system hook from type {0}", type.Name);
                        continue;
                    }
                    // The licence provider is reached through the licence issuer created in
                    // Initialize, which this worker therefore depends on.
                    instance.Hook(this, Database, _licenceIssuer.LicenceProvider);
                }

                #endregion // System hooking
                
                // Both logo files live in the reports directory as loaded at start-up; a later
                // change to that directory does not move the persistor's paths.
                var reportsConfiguration = Database.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>();
                string darkBackgroundImageFilePath = Path.Combine(reportsConfiguration.ReportsDirectory, "customlogo.bin");
                string lightBackgroundImageFilePath = Path.Combine(reportsConfiguration.ReportsDirectory, "customlogo_lightbackground.bin");
     
                // The persistor is created only here, so UploadCustomLogo and GetCurrentCustomLogo
                // depend on the worker having got this far.
                _customLogoPersistor = new FileCustomLogoPersistor(darkBackgroundImageFilePath, lightBackgroundImageFilePath, Database.ConfigurationDatabase, _configuration, _engineVisitor, _commonConfiguration);
                
                #region System monitors

                // activity monitor
                _systemMonitorManager.AddMonitor(new ActivityMonitor(_engineVisitor,
                                                                    new DefaultBalancingStrategy(),
                                                                    _database.ConfigurationDatabase,
                                                                    _engineMonitors,
                                                                    _catalog),
                                                _configuration.ActivityCheckInterval);

                // program update monitor
                var emailsConfiguration = Database.ConfigurationDatabase.LoadConfiguration<EmailsConfiguration>();
                // The check interval is configured in minutes and turned into a TimeSpan, so a
                // value of 60 checks once an hour.
                _systemMonitorManager.AddMonitor(
                    new ProgramUpdateMonitor(
                        _productInfoProvider,
                        _programUpdateChecker,
                        _systemMessageManager,
                        _configuration,
                        emailsConfiguration,
                        _users),
                    TimeSpan.FromMinutes(_configuration.ProgramUpdateCheckInterval));

                // Cleans up provider status data at an interval given in minutes and shares
                // _providerStatusSyncRoot with the aggregate monitors.
                _systemMonitorManager.AddMonitor(
                    new ProviderStatusMonitor(_database,
                        _providerStatusSyncRoot),
                        TimeSpan.FromMinutes(_configuration.ProviderStatusCleanupInterval));

                // One aggregate monitor per granularity (today, month, week, year), each with its
                // own interval in minutes and the same delay in seconds, all sharing
                // _providerStatusSyncRoot.
                _systemMonitorManager.AddMonitor(
                    new ProviderStatusAggregateMonitor(
                        Granularity.TodayId,
                        _database,
                        _providerStatusSyncRoot),
                    TimeSpan.FromMinutes(_configuration.ProviderStatusAggregateTodayInterval),
                    TimeSpan.FromSeconds(_configuration.ProviderStatusAggregateDelay));

                _systemMonitorManager.AddMonitor(
                    new ProviderStatusAggregateMonitor(
                        Granularity.MonthId,
                        _database,
                        _providerStatusSyncRoot),
                    TimeSpan.FromMinutes(_configuration.ProviderStatusAggregateMonthInterval),
                    TimeSpan.FromSeconds(_configuration.ProviderStatusAggregateDelay));

                _systemMonitorManager.AddMonitor(
                    new ProviderStatusAggregateMonitor(
                        Granularity.WeekId,
                        _database,
                        _providerStatusSyncRoot),
                    TimeSpan.FromMinutes(_configuration.ProviderStatusAggregateWeekInterval),
                    TimeSpan.FromSeconds(_configuration.ProviderStatusAggregateDelay));

                _systemMonitorManager.AddMonitor(
                    new ProviderStatusAggregateMonitor(
                        Granularity.YearId,
                        _database,
                        _providerStatusSyncRoot),
                    TimeSpan.FromMinutes(_configuration.ProviderStatusAggregateYearInterval),
                    TimeSpan.FromSeconds(_configuration.ProviderStatusAggregateDelay));

                // Kept in a local so it can be executed directly once the monitor manager has
                // started.
                var healthMonitor = new SystemHealthMonitor();
                _systemMonitorManager.AddMonitor(healthMonitor, TimeSpan.FromMinutes(_configuration.HealthMonitorTriggerInterval));
                // One migration object is shared by the two optional monitors below.
                var consoleSettingsMigration = new ConsoleSettingsMigration(_database, _licenceProvider);

                // The two console-settings monitors are added only when their configuration
                // switches are on.
                if (_configuration.LegacyConsoleServiceEnabled)
                {
                    _systemMonitorManager.AddMonitor(
                        new LegacyConsoleServiceReporter(consoleSettingsMigration, _configuration),
                        TimeSpan.FromMinutes(_configuration.LegacyConsoleServiceInterval));
                }

                if (_configuration.MigrationConfigExportEnabled)
                {
                    _systemMonitorManager.AddMonitor(new ConsoleSettingsExporter(consoleSettingsMigration),
                      TimeSpan.FromMinutes(_configuration.MigrationConfigExportInterval));
                }

                // Monitors are started only after all of them have been added.
                _systemMonitorManager.Start();
                
                // forcibly run health checks on initialization
                healthMonitor.Execute();

                #endregion // System monitors

                #region Register client monitors

                // Register ClientMonitor implementations in order for ClientMonitorFactory can create appropriate instances
                var clientMonitorPlugins = new PluginLoader<IClientMonitorPlugin>(
                    Assembly.GetExecutingAssembly().Location, PluginLoaderExcludes.Excludes);
                // Each client monitor plug-in is instantiated with a zero TimeSpan only to read
                // its Protocol, and the type is registered for that protocol. Failures are logged
                // per type and the loop continues.
                foreach (var type in clientMonitorPlugins.MatchingTypes)
                {
                    try
                    {
                        // The argument array is passed to the plug-in constructor; a null result
                        // means the type is not registered.
                        var plugin = clientMonitorPlugins.CreatePluginInstance(
                            type,
                            new object[] { TimeSpan.Zero });
                        if (plugin == null)
                        {
                            _log.Warn("Unable to create client monitor for registration. Type will not be registered.");
                            continue;
                        }
                        // Register ClientMonitor implementation
                        ClientMonitorFactory.RegisterClientMonitorType(
                            plugin.Protocol,
                            type);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Error registering ClientMonitor: " + type, e);
                    }
                }

                #endregion // Register client monitors

                #region Dependency injection

                // The scheduler is initialized last, once the catalog, licence provider, engine
                // locator and message manager are all available.
                _scheduler.Initialize(ComputerCatalog, _licenceProvider, _engineLocator, _systemMessageManager);
                #endregion // Dependency injection

                // We are up and running...
                _initializeWorker.Set();
                // Blocks this thread in the worker loop until _stop is set; Initialize was
                // released by the _initializeWorker signal just before.
                CoreWorkerThread();
            }
            catch (Exception ex)
            {
                // Setting _stop here wakes Initialize if it is still waiting, and it then treats
                // start-up as failed.
                _log.Fatal("Fatal error in the worker thread. Stopping...", ex);
                _stop.Set();
            }
        }

        public void Stop(IScmProgressNotify progressNotify)
        {
            // Shutdown order: consoles are told first, engine connections close, monitors stop,
            // channel handlers are detached, the cache timer stops, the worker ends, the scheduler
            // and catalog stop, and console sessions are closed. The progress notifier is asked
            // for more time between the slow steps.
            _log.Info("Server core received stop command.");
            _log.Debug("Sending shutdown to console clients.");

            // Inform clients server is down
            SendShutdownToClients(ShutdownReason.ServerShutdown);
            // The notifier is dereferenced without a null check; Initialize passes a non-null
            // notifier when it calls Stop after a failed start.
            progressNotify.RequestTime();

            // Close all engine connections
            _engineVisitor.Stop();

            // Stop all monitors
            _systemMonitorManager.StopWait();

            _log.DebugFormat("Unregistering {0} channel error events.", _engineMonitors.Count);
            // Unregister our event handlers from channel monitors.
            while (_engineMonitors.Count > 0)
            {
                try
                {
                    // The head of the list is detached and removed on each pass, so the loop ends
                    // when the list is empty.
                    _engineMonitors[0].ChannelError -= ChannelErrorProcessor;
                    _engineMonitors.RemoveAt(0);
                }
                catch(Exception ex)
                {
                    _log.Warn("Was not able to unregister engine monitor.", ex);
                }
            }

            _log.Debug("More time request...");
            progressNotify.RequestTime();
            _log.Debug("Even more time request...");
            progressNotify.RequestTime();

            _log.Debug("Stopping node cache timer.");
            try
            {
                // The timer is stopped before the worker, so no cache refresh starts while the
                // rest of the core shuts down.
                _nodeCacheInvalidTimer.Stop();
                _nodeCacheInvalidTimer.Dispose();
            }
            catch (Exception ex)
            {
                _log.Error("Error while stopping node cache timer.", ex);
            }

            // Stop working thread
            _log.Debug("Setting core stop event.");
            // Wakes the worker's WaitAny at index 0, which ends its loop.
            _stop.Set();
            if (_workerThread != null && _workerThread.IsAlive)
            {
                try
                {
                    // Gives the worker half a second to leave its current pass before aborting it.
                    if (!_workerThread.Join(500)) //wait 0.5 seconds
                    {
                        _log.Warn("Aborting worker thread because it did not finish within a reasonable timeout.");
                        _workerThread.Abort();
                    }
                }
                catch (ThreadStateException)
                {
                    _log.Debug("Worker thread was not started...");
                }
            }
            _log.Debug("Worker is dead. Unregistering core events...");
            // Event handlers are detached only after the worker has finished, so no late job
            // change is pushed to engines that are already closed.
            _scheduler.JobProgressChange -= JobProgressChange;
            TaskChanged -= OnJobChanged;
            _log.Debug("Stopping scheduler");
            _scheduler.Stop();
            _log.Debug("Stopping computer catalog");
            _catalog.Stop();
            _log.Debug("Ending console sessions");
            // UnregisterClient takes the same lock again, which works because Monitor locks are
            // re-entrant for the thread that holds them.
            lock (_clients)
            {
                // The keys are copied to a list because UnregisterClient removes entries while the
                // loop runs.
                foreach (var sessionId in _clients.Keys.ToList())
                {
                    UnregisterClient(sessionId);
                }
            }
            _log.Debug("Core stopped.");
        }

        void ChannelErrorProcessor(object sender, MonitorChannelErrorDelegateArgs args)
        {
            // Only errors keyed by an engine context are handled; any other key is ignored.
            var context = args.Key as IContextZalrivoEngine;
            if(context == null)
            {
                return;
            }

            // Removing the engine from the visitor stops further pushes to it until it logs in
            // again.
            _engineVisitor.UnregisterEngine(context);
        }

        #endregion // Constructor/Destructor

        #region Private methods

        private void SendShutdownToClients(ShutdownReason shutdownReason)
        {
            // N.B. Perform the copy because it may be modified during the iteration.
            IZalrivoManagementConsole[] clients;
            // The console list is copied under the lock and the calls are made outside it, so a
            // slow console does not block registration or removal of other sessions.
            lock (_clients)
            {
                clients = new IZalrivoManagementConsole[_clients.Count];
                _clients.Values.CopyTo(clients, 0);
            }

            foreach (var client in clients)
            {
                try
                {
                    // A SecurityException is swallowed per console; any other exception leaves the
                    // loop and reaches the caller.
                    client.ServerShutdown(shutdownReason);
                }
                catch (SecurityException)
                {
                    // N.B. We cannot continue, that would break the message consistence...
                    //      Simply wait for the client to time out.
                }
            }
        }

        /// <summary>
        /// Checks the subscription for changes and push updates to consoles accordingly.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch exception to prevent channel crash.")]
        private void UpdateSessions()
        {
            // N.B. Perform the copy because it may be modified during the iteration.
            IZalrivoManagementConsole[] clients;
            lock (_clients)
            {
                clients = new IZalrivoManagementConsole[_clients.Count];
                _clients.Values.CopyTo(clients, 0);
            }

            foreach (IZalrivoManagementConsole ci in clients)
            {
                // IsLogged is set by Login, so sessions that never logged in or failed to log in
                // receive no pushes.
                if (!ci.IsLogged)
                {
                    continue;
                }

                try
                {
                    Dictionary<string, int> subscriptions;
                    lock (_subscriptionList)
                    {
                        // The shared counts are copied under the lock for each console, so
                        // subscription changes made during the push do not affect the loop.
                        subscriptions = new Dictionary<string, int>(_subscriptionList);
                    }

                    foreach (KeyValuePair<string, int> subscription in subscriptions)
                    {
                        // Subscriptions are counted for all sessions together, so every logged-in
                        // console receives these three pushes as soon as any session holds the
                        // subscription.
                        switch (subscription.Key)
                        {
                            case "DashboardSystemStatusChanged":
                                ci.DashboardSystemStatusChanged(GetSystemStatuses().ToArray());
                                break;
                            case "VpsVersionsUpdate":
                                ci.VpsVersionsUpdate(Vvdi);
                                break;
                            case "MirrorInfoUpdate":
                                ci.MirrorInfoUpdate(_database.ConfigurationDatabase.LoadCurrentMirrorInfo());
                                break;
                            default:
                                // These prefixes belong to subscriptions that are delivered when
                                // their events occur rather than by this polling loop; they are
                                // listed only to keep them out of the unknown-subscription
                                // warning.
                                if (!(subscription.Key.StartsWith("SchedulerJobChanged")
                                    || subscription.Key.StartsWith("CatalogNodesChanged")
                                    || subscription.Key.StartsWith("CatalogNodeGroupChanged")
                                    || subscription.Key.StartsWith("SystemMessageUpdate")
                                    || subscription.Key.StartsWith("NodeLoginRequestsUpdated")))
                                {
                                    _log.Warn("Unknown subscription: " + subscription);
                                }
                                break; // Run-time subscription operation...
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Error while updating the client ", ex);
                }
                finally
                {
                    // A full garbage collection is forced after each console, whether its push
                    // succeeded or failed.
                    GC.Collect();
                }
            }
        }
        /// <summary>
        /// Initializes manager service client thread-safely
        /// Can break the exception safety
        /// </summary>
        private void InitManagerServiceClient()
        {
            try
            {
                _log.Debug("Creating new manager service client");
                // Builds a new proxy even when one exists; if construction throws, the error is
                // only logged and the previous proxy stays in the field.
                lock (_serviceClientSyncRoot)
                {
                    // The binding uses transport security on a named pipe, and the endpoint
                    // address comes from the common configuration.
                    var namedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
                    namedPipeBinding.Namespace = "http://vendor.example/AC/ManagerService/";
                    var ea = new EndpointAddress(_commonConfiguration.ManagerServiceAddress);
                    _managerServiceClient = new Velraren.Zalrivo.Service.Core.ManagerService.ManagerServiceClient(namedPipeBinding, ea);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Unhandled exception during manager service client initialization, some core services may not work correctly!", ex);        
            }
        }

        private void ModifyNativePropertiesForNodeGroup(IEnumerable<NativeProperty> nativeProperties)
        {
            // An empty mirror address is replaced by the address
            // according to the console configuration.
            var mirrorProp = nativeProperties.Where(x => x.PropertyPath == "avastcfg://velraren5/Common/MirrorURL")
                                             .SingleOrDefault();
            // Only an empty mirror address is replaced, and the property object is changed in
            // place, so the caller's collection carries the computed URI. SingleOrDefault above
            // throws when the path occurs more than once.
            if (mirrorProp != null && string.IsNullOrEmpty(mirrorProp.PropertyValue))
            {
                mirrorProp.PropertyValue = ServiceUriHelper.ZalrivoMirrorUri(_configuration, _commonConfiguration);
            }
        }

        /// <summary>
        /// Returns the proxy after making sure it is usable: a Faulted or Closed proxy is replaced
        /// by a new one, a Created one is opened, and any other state throws. Every exception is
        /// logged and rethrown to the caller.
        /// </summary>
        private Velraren.Zalrivo.Service.Core.ManagerService.ManagerServiceClient RetrieveOpenManagerService()
        {
            try
            {
                lock (_serviceClientSyncRoot)
                {
                    if(_managerServiceClient.State == CommunicationState.Faulted
                        || _managerServiceClient.State == CommunicationState.Closed)
                    {
                        // The replacement proxy is returned in its Created state; it is not opened
                        // here.
                        InitManagerServiceClient();
                    }
                    else if(_managerServiceClient.State == CommunicationState.Created)
                    {
                        _log.Info("Trying to connect to manager service");
                        _managerServiceClient.Open();
                    }
                    else
                    {
                        throw new System.InvalidOperationException("Invalid service proxy state!");
                    }
                }

                return _managerServiceClient;
            }
            catch (Exception)
            {
                _log.Error("Unable to establish connection to manager service");
                throw;
            }
        }

        private static string DetermineClientAddress(IContextZalrivoEngine clientEngine)
        {
            // Only connected engines whose remote endpoint is an IPEndPoint yield an address; for
            // any other engine the result is null and keep-alive receives null.
            string address = null;
            var connectedEngine = clientEngine as IConnectedClientEngine;
            if (connectedEngine != null)
            {
                var channel = connectedEngine.Channel;
                // The port is dropped, so only the IP address text is passed to the node cache.
                if (channel != null && channel.RemoteEndpoint is IPEndPoint)
                {
                    address = ((IPEndPoint)channel.RemoteEndpoint).Address.ToString();
                }
            }
            return address;
        }

        private void SendSystemMessageIfLicenseNotActive()
        {
            // Adds a warning system message when the licence is not active; the last argument is
            // the localization key of the subscription status, prefixed with "@".
            if (!_licenceProvider.IsActive)
            {
                _systemMessageManager.SendMessage(
                    true,
                    "@L0905",
                    "@L1141",
                    "@L1140",
                    SystemMessageLevel.Warning,
                    DateTime.UtcNow,
                    Velraren.Net.Console.Iface.LocalizationAttribute.RetrieveKey(_licenceProvider.SubscriptionStatus).PrependWith("@"));
            }
        }

        private void NodeCacheInvalidTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Disabling the timer during Refresh keeps a slow refresh from overlapping the next
            // tick; the timer is re-enabled afterwards.
            var timer = (Timer)sender;
            timer.Enabled = false;
            _nodeCache.Refresh();
            timer.Enabled = true;
        }

        private void ZalrivoServerConfigurationChangeTrackingHandler(IConfigurationClass oldConfiguration, IConfigurationClass newConfiguration)
        {
            // Registered for the server configuration type in Initialize, so both arguments are
            // expected to be of that type; any other type makes these casts throw.
            var oldServerConfiguration = (ZalrivoServerConfiguration)oldConfiguration;
            var newServerConfiguration = (ZalrivoServerConfiguration)newConfiguration;

            // The tracking flag is copied on every change, but stored requests are deleted only on
            // a change from enabled to disabled.
            _catalog.TrackNodeLoginRequests = newServerConfiguration.TrackUnknownNodeLoginRequests;
            if (!newServerConfiguration.TrackUnknownNodeLoginRequests && oldServerConfiguration.TrackUnknownNodeLoginRequests)
            {
                _log.Info("Node login request tracking has been disabled.");
                _catalog.DeleteAllNodeLoginRequests();
            }
        }

        private void CommonConfigurationChangeTrackingHandler(IConfigurationClass oldConfiguration, IConfigurationClass newConfiguration)
        {
            // Registered for the common configuration type; a null or mismatched old or new value
            // is logged and nothing changes.
            var oldCommonConfiguration = oldConfiguration as CommonConfiguration;
            var newCommonConfiguration = newConfiguration as CommonConfiguration;

            if (newCommonConfiguration == null)
            {
                _log.Warn("Invalid new configuration.");
                return;
            }

            if (oldCommonConfiguration == null)
            {
                _log.Warn("Invalid old configuration");
                return;
            }

            // The logging setup is reloaded only when the debug flag actually changes; the true
            // value selects the debug setup resource and false selects the normal one.
            if (oldCommonConfiguration.DebugLoggingEnabled != newCommonConfiguration.DebugLoggingEnabled)
            {
                _log.InfoFormat("Changing logging configuration to {0}.", newCommonConfiguration.DebugLoggingEnabled ? "\"DEBUG\"" : "\"RELEASE\"");
                LoggerSetup.ChangeSetup(newCommonConfiguration.DebugLoggingEnabled
                    ? "Velraren.Net.Util.Logger.DebugLoggerSetup.xml"
                    : "Velraren.Net.Util.Logger.LoggerSetup.xml");
            }
        }

        #endregion // Private methods

        #region User methods

        public bool SaveUser(string consoleSessionId, User user)
        {
            // The change tracker decides the operation: only the Added state creates a user, and
            // every other state, including Unchanged, goes to UpdateUser.
            if(user.ChangeTracker.State == ObjectState.Added)
            {
                _log.DebugFormat("Creating new user: {0}", user.UserName);
                return _users.AddUser(user);
            }
            _log.DebugFormat("Updating existing user: {0}", user.UserName);
            return _users.UpdateUser(user);

        }

        public void DeleteUser(string consoleSessionId, User user)
        {
            _log.DebugFormat("Deleting new user: {0}", user.UserName);
            _users.RemoveUser(user);
        }

        #endregion // User methods

        #region Computer catalog methods

        public Node GetNodeById(string sessionId, Guid id)
        {
            _log.DebugFormat("Getting node with id {0}", id.ToString());
            // The node returned by the catalog gets fresh provider statuses from the database
            // before it is returned.
            var ret = _catalog.GetNodeById(id);
            RefreshProviderStatus(ret);
            return ret;
        }

        public NodeGroup GetNodeGroupById(string sessionId, Guid id)
        {
            _log.DebugFormat("Getting node group with id {0}", id.ToString());
            return _catalog.GetNodeGroupWithNodesPropertiesAndShields(id);
        }

        #endregion Computer catalog methods

        #region Dashboard

        public void DashboardSubscribeSystemStatusChanged(string sessionId, bool subscribe)
        {
            _log.DebugFormat("DashboardSubscribeSystemStatusChanged processed. Subscription requested: {0}", subscribe);

            // GetConsoleChannel throws SecurityException for an unknown session; the cast gives
            // null for a console that does not implement the subscribe channel, which
            // AddOperationSubscription tolerates but RemoveOperationSubscription does not.
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            // One flag controls both pushes: subscribing adds the system status and VPS version
            // subscriptions together, and unsubscribing removes both.
            if (subscribe)
            {
                AddOperationSubscription("DashboardSystemStatusChanged", busCallback);
                AddOperationSubscription("VpsVersionsUpdate", busCallback);
            }
            else
            {
                RemoveOperationSubscription("DashboardSystemStatusChanged", busCallback);
                RemoveOperationSubscription("VpsVersionsUpdate", busCallback);
            }
        }

        public void AddOperationSubscription(string request, IZalrivoSubscribeChannel channel)
        {
            // Null or empty names are ignored, so they never get a counter entry.
            if(String.IsNullOrEmpty(request))
                return;

            try
            {
                // The channel subscribes before the counter changes, so if the channel throws, the
                // count is not raised; the exception is logged and rethrown.
                if (channel != null)
                {
                    channel.Subscribe(request);
                }

                lock (_subscriptionList)
                {
                    // Repeated subscriptions raise the count; for example, a second subscribe to
                    // the same name moves it from 1 to 2, and the worker is then woken through
                    // _subscriptionsChanged.
                    if (_subscriptionList.ContainsKey(request))
                    {
                        _subscriptionList[request]++;
                    }
                    else
                    {
                        _subscriptionList.Add(request, 1);
                    }
                }
                // Notify watching thread about the changes.
                _subscriptionsChanged.Set();
            }
            catch (Exception ex)
            {
                _log.Warn("Error adding a subscription for " + request, ex);
                throw;
            }
        }

        public void RemoveOperationSubscription(string request, IZalrivoSubscribeChannel channel)
        {
            try
            {
                // The channel unsubscribes first; if that throws anything but SecurityException,
                // the error is logged and the count is left unchanged.
                channel.Unsubscribe(request);
                // A removal does not signal the worker; the lower count is seen at its next
                // timeout pass. Names without an entry are ignored.
                lock (_subscriptionList)
                {
                    if (_subscriptionList.ContainsKey(request))
                    {
                        _subscriptionList[request]--;
                        if (_subscriptionList[request] == 0)
                        {
                            _subscriptionList.Remove(request);
                        }
                    }
                }
            }
            catch (SecurityException)
            {
                // A SecurityException is passed to the caller unchanged; every other exception is
                // only logged.
                throw;
            }
            catch (Exception ex)
            {
                _log.Error("Error while removing subscription.", ex);
            }
        }

        #endregion // Dashboard

        #region Catalog

        /// <summary>
        /// Event that got triggered when a job was changed.
        /// </summary>
        public event JobChangeDelegate TaskChanged;

        /// <summary>
        /// Event that got triggered when a node was changed in computer catalog.
        /// </summary>
        public event EventHandler<ComputerCatalogNodeChangedArgs> ComputerCatalogNodeChanged = delegate { };

        /// <summary>
        /// Event that got triggered when a node group was changed in computer catalog.
        /// </summary>
        public event EventHandler<ComputerCatalogNodeGroupChangedEventArgs> ComputerCatalogNodeGroupChanged = delegate { };

        /// <summary>
        /// Event that got triggered when some nodes assigned to a node group were changed.
        /// </summary>
        public event EventHandler<ComputerCatalogMultipleNodesChangedArgs> ComputerCatalogMultipleNodesChanged = delegate { };

        /// <summary>
        /// Event that got triggered when a system message was sent
        /// </summary>
        public event EventHandler<SystemMessageEventArgs> SystemMessageSent = delegate { };

        /// <summary>
        /// Event that got triggered when a new login request occured
        /// </summary>
        public event EventHandler<NodeLoginRequestsEventArgs> NodeLoginRequestsChanged = delegate { };

        public void CatalogSubscribeNodeChanged(string sessionId, bool subscribe)
        {
            // Uses the same subscribe/unsubscribe pattern as the dashboard; this name matches one
            // of the run-time prefixes in UpdateSessions, so that loop pushes nothing for it.
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                _log.Debug("Subscribing to node changes...");
                AddOperationSubscription("CatalogNodesChanged", busCallback);
            }
            else
            {
                _log.Debug("Unsubscribing from node changes...");
                RemoveOperationSubscription("CatalogNodesChanged", busCallback);
            }
        }

        public void CatalogSubscribeNodeGroupChanged(string sessionId, bool subscribe)
        {
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                _log.Debug("Subscribing to node group changes...");
                AddOperationSubscription("CatalogNodeGroupChanged", busCallback);
            }
            else
            {
                _log.Debug("Unsubscribing from node group changes...");
                RemoveOperationSubscription("CatalogNodeGroupChanged", busCallback);
            }
        }

        #endregion // Catalog

        #region Admin

        public void AdminSubscribeMirrorInfo(string sessionId, bool subscribe)
        {
            _log.Debug("AdminSubscribeMirrorInfo is being processed. Subscription requested: " + subscribe);

            // MirrorInfoUpdate is one of the names polled by UpdateSessions, which reloads the
            // current mirror information from the database on each pass.
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                AddOperationSubscription("MirrorInfoUpdate", busCallback);
            }
            else
            {
                RemoveOperationSubscription("MirrorInfoUpdate", busCallback); 
            }
        }

        public void UploadLicence(byte[] licenceFile)
        {
            // Validate target license...
            try
            {
                // The upload runs in two phases: the bytes are first validated through a temporary
                // file, then installed. A validation exception stops the upload; any other error
                // during validation is only logged and installation goes ahead.
                _log.Info("Trying to validate new license file.");

                _log.Debug("Uploading license file to temp folder.");    
                // GetTempFileName creates an empty file, so opening it for writing and writing
                // from offset 0 leaves exactly the uploaded bytes in it.
                string tempFile = Path.GetTempFileName();
                using (var fs = new FileStream(tempFile, FileMode.Open, FileAccess.Write))
                {
                    fs.Write(licenceFile, 0, licenceFile.Length);
                }

                // A separate file-based provider is built on the temporary copy only to run
                // Validate; the active provider is not touched in this phase.
                FileLicenceProvider fileLicence = new FileLicenceProvider(tempFile, _systemMessageManager);
                fileLicence.Validate();
                _log.Info("Validation successfulll.");
            }
            catch(LicenseValidationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _log.Error("Unable to validate target license file. The license application itself will probably also fail!", ex);
            }

            // Save license without validation
            _log.Info("Uploading new licence.");
            LicenceInstaller installer = new LicenceInstaller(_configuration, Database, _systemMessageManager);
            // Comparing the raw bytes with the active licence skips saving and the service restart
            // when the same file is uploaded again; this check runs after validation.
            if (_licenceProvider.RawBytes.SequenceEqual(licenceFile))
            {
                _log.Info("Uploading duplicate licence, skipping further processing.");
                return;
            }
            installer.UploadLicenceFile(licenceFile);

            // The edition is captured before Reload so a change can be detected; a failed reload
            // is logged and processing continues with whatever edition the provider then reports.
            var oldEdition = _licenceProvider.Edition;
            bool editionChanged = false;
            try
            {
                _licenceProvider.Reload();
            }
            catch (Exception ex)
            {
                _log.Error("Error reloading licence on the server", ex);
            }
            // An inactive licence after the reload produces a warning system message.
            SendSystemMessageIfLicenseNotActive();
            // Only an edition change stores the new product code in the configuration database.
            if (!oldEdition.Equals(_licenceProvider.Edition))
            {
                editionChanged = true;
                Database.ConfigurationDatabase.SaveProductEdition(_licenceProvider.Edition.ProductCode);
            }

            _log.Info("Licence successfully saved.");
             
            // Fit the groups' shields to the new edition.
            _catalog.ChangeProductSpecificSettings(oldEdition, _licenceProvider.Edition);                        

            // Runs on the thread pool, so the call returns before consoles are told of the licence
            // change and the manager service is asked to restart.
            ThreadPool.Instance.QueueUserWorkItem(o => ChangeLicencePostOperations(licenceFile, editionChanged));
        }

        public LicenseInfo GetLicenseInfo(string sessionId)
        {
            return _licenceIssuer.GetLicenseInfo();
        }

        public void RequestLicence(string sessionId)
        {
            // Store demo licence in DB
            try
            {
                // A failed trial request is only logged; the reply still carries the current
                // licence data, which is not reloaded in that case.
                var installer = new LicenceInstaller(_configuration, Database, _systemMessageManager);
                if(!installer.RequestDemoLicence(_licenceProvider.Edition))
                    _log.Warn("Unable to create trial licence");
                else
                    _licenceProvider.Reload();

                // The answer goes back through the console callback rather than as a return value;
                // GetConsoleChannel throws SecurityException for an unknown session after the
                // trial request has already been made.
                GetConsoleChannel(sessionId).RequestLicenceResponse(new LicenseInfo
                {
                    SubscriptionStatus = _licenceProvider.SubscriptionStatus,
                    CustomerCompany = _licenceProvider.CustomerCompany,
                    CustomerName = _licenceProvider.CustomerName,
                    CustomerNumber = _licenceProvider.CustomerNumber,
                    Features = _licenceProvider.Features,
                    LicenceIssuedBy = _licenceProvider.LicenceIssuedBy,
                    LicenceUpdateTime = _licenceProvider.LicenceUpdateTime,
                });
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // Any failure produces a null reply; for an unknown session this second lookup
                // throws the SecurityException again, this time to the caller.
                GetConsoleChannel(sessionId).RequestLicenceResponse(null);
            }
        }

        public IEnumerable<Node> CatalogGetNodesWithOperatingSystemAndGroups(string sessionId)
        {
            _log.Debug("Querying nodes from computer catalog.");
            // The list is materialized so the provider status refresh below updates the same
            // objects that are returned.
            var ret = _catalog.NodesWithOperatingSystemAndGroups.ToList();
            foreach (var node in ret)
            {
                // Nodes in the unmanaged group are returned without a provider status refresh.
                if (node.OwnerGroupId != NodeGroup.UnmanagedNodeGroupId)
                {
                    RefreshProviderStatus(node);
                }
            }

            var firstNode = ret.FirstOrDefault();
            if(firstNode != null)
                firstNode.AcceptAllChanges();

            _log.Debug("Query ended.");
            return ret;
        }

        public IEnumerable<Node> CatalogGetNodes(string sessionId, bool onlyManaged)
        {
            _log.Debug("Querying nodes from computer catalog (no associations).");
            // Returns a list snapshot; unlike the method above, provider statuses are not
            // refreshed.
            return _catalog.GetNodes(onlyManaged).ToList();
        }

        public IEnumerable<VelrarenComponent> GetAvailableVelrarenComponents()
        {
            // Internal components and components outside the active licence edition are left out.
            return _database.ComputerCatalogDatabase.ComponentList(false)
                .Where(x => !x.Internal 
                && x.BelongsToEdition(_licenceProvider.Edition)).ToList();
        }

        public IEnumerable<VelrarenComponent> GetExcludedVelrarenComponents()
        {
            return Database.ConfigurationDatabase.GetExcludedComponents();
        }

        public void UploadCustomLogo(CustomLogo customLogo)
        {
            // Relies on the persistor created by the worker thread during start-up.
            _customLogoPersistor.Save(customLogo.DarkBackgroundImageContent, customLogo.LightBackgroundImageContent);
        }

        public CustomLogo GetCurrentCustomLogo()
        {
            CustomLogo customLogo = new CustomLogo();
            customLogo.DarkBackgroundImageContent = _customLogoPersistor.GetDarkBackgroundLogo();
            customLogo.LightBackgroundImageContent = _customLogoPersistor.GetLightBackgroundLogo();
            return customLogo;
        }

        #endregion // Catalog

        #region node login requests

        public IEnumerable<NodeLoginRequest> GetNodeLoginRequests()
        {
            return _catalog.GetAllNodeLoginRequests();
        }
        
        public void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId)
        {
            // Forwards to the catalog unchanged; the catalog's login request event then reaches
            // consoles through OnNodeLoginRequestChanged.
            _catalog.ResolvePendingNodeLoginRequests(acceptedRequests, declinedRequests, acceptedNodeGroupId);
        }

        #endregion // node login requests

        #region scheduler

        public void SaveExcludedVelrarenComponents(IEnumerable<VelrarenComponent> excludedComponents)
        {
            _log.DebugFormat("Saving excluded components.");
            // Right after the exclusions are saved, the scheduler runs the job identified by
            // VelrarenJobGuids.MirrorDownload.
            _database.ConfigurationDatabase.SaveExcludedComponents(excludedComponents);
            
            // run the task
            _scheduler.RunJob(VelrarenJobGuids.MirrorDownload);
        }
        #endregion // scheduler

        #region system messages

        /// <summary>
        /// Gets all system messages for the last year.
        /// </summary>
        /// <returns>Collection of system messages.</returns>
        public IEnumerable<SystemMessage> GetAllSystemMessages(string sessionId)
        {
            // Messages are limited to the last 365 days.
            return _systemMessageManager.RetrieveAllMessages(TimeSpan.FromDays(365));            
        }

        public IEnumerable<SystemMessage> GetSystemMessages(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            _log.Debug("Get unread messages - BEGIN");
            IEnumerable<SystemMessage> result = _systemMessageManager.RetrieveMessages(query, out queryResult);
            _log.Debug("Get unread messages - END");
            return result;
        }

        /// <summary>
        /// Gets all unread system messages (up to 1 year and maximum 50)
        /// </summary>
        /// <returns>Collection of unread system messages.</returns>
        public IEnumerable<SystemMessage> GetUnreadSystemMessages(string sessionId)
        {
            // ToList fixes the result when the call is made, so the message store is not queried
            // again when the sequence is enumerated later.
            return _systemMessageManager.RetrieveUnreadMessages(TimeSpan.FromDays(365)).Take(50).ToList();
        }

        /// <summary>
        /// Marks system message as read.
        /// </summary>
        /// <param name="systemMessage">System message that was read.</param>
        public void MarkSystemMessageAsRead(string sessionId, SystemMessage systemMessage)
        {
            _systemMessageManager.MarkMessageAsRead(systemMessage);
        }

        
        public void SubscribeSystemMessagesChanged(string sessionId, bool subscribe)
        {
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                _log.Debug("Subscribing to system message changes...");
                AddOperationSubscription("SystemMessageUpdate", busCallback);
            }
            else
            {
                _log.Debug("Unsubscribing from system message changes...");
                RemoveOperationSubscription("SystemMessageUpdate", busCallback);
            }
        }

        #endregion // system messages

        #region scheduler
        public void SchedulerSubscribeJobsChanged(string sessionId, bool subscribe)
        {
            // SchedulerJobChanged is another run-time prefix in UpdateSessions, so the polling
            // loop does not warn about it.
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                _log.Debug("Start job notify...");
                AddOperationSubscription("SchedulerJobChanged", busCallback);
            }
            else
            {
                _log.Debug("UnsubcribeJobs");
                RemoveOperationSubscription("SchedulerJobChanged", busCallback);
            }
        }

        public void SaveConfiguration(string sessionId, String configurationGroupName, Dictionary<string, string> configurationData)
        {
            _log.DebugFormat("Saving configuration for group {0}", configurationGroupName);
            try
            {
                // Update in-memory configuration class
                var configuration = _configurations[configurationGroupName];
                // The clone is taken before the merge so the tracker receives the values before
                // and after the change. An unknown group name throws KeyNotFoundException, which
                // is logged and rethrown below.
                var oldConfiguration = configuration.Clone();
                // The merge changes the stored instance in place, so code holding that object (for
                // example the worker's UpdatePeriod read) sees the new values at once.
                ConfigurationClassHelpers.Merge(configuration, configurationData);
                
                // Sync changes with database
                if (configuration is CommonConfiguration)
                {
                    // Common configuration is saved through the DAO factory; every other class
                    // goes through the configuration database.
                    IConfigurationDAO<CommonConfiguration> commonConfigurationDAO =
                        ConfigurationDAOFactory.Instance.GetConfigurationDAO<CommonConfiguration>();
                    commonConfigurationDAO.Save(configuration as CommonConfiguration);
                }
                else
                {
                    Database.ConfigurationDatabase.SaveConfiguration(configuration);
                }

                // Inform other service components about the change
                ThreadPool.Instance.QueueUserWorkItem(o =>
                {
                    try
                    {
                        // Change handlers run on the thread pool after the save, so the console
                        // does not wait for effects such as the logging switch or deletion of
                        // login requests; their errors are logged.
                        m_configurationTracker.ConfigurationChanged(oldConfiguration, configuration);
                    }
                    catch (Exception ex)
                    {
                        _log.Error("Unable to process configuration changes, the behavior of affected system parts may be unpredictable!", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                _log.Error("An error while saving configuration.", ex);
                throw;
            }
        }

        public IEnumerable<NodeGroup> CatalogGetNodeGroups(string sessionId)
        {
            _log.Debug("Querying nodes groups from computer catalog.");
            // A null group collection in the catalog is returned as an empty list.
            if (_catalog.Groups == null)
                return new List<NodeGroup>();
            return _catalog.Groups.ToList();
        }

        public IEnumerable<string> AdminConfigurationGetClasses(string sessionId)
        {
            _log.Debug("AdminConfigurationGetClassesResponse called");
            // Keys are sorted with the invariant culture; for example, "b" and "A" come back as
            // "A", "b".
            return _configurations.Keys.OrderBy(x => x, StringComparer.InvariantCulture).ToList();
        }

        public Dictionary<string, string> AdminConfigurationGetClassData(string sessionId, string configurationClass)
        {
            _log.Debug("AdminConfigurationGetClassData called for " + configurationClass);
            // An unknown class name returns null rather than throwing.
            if (!_configurations.ContainsKey(configurationClass))
            {
                return null;
            }
            return _configurations[configurationClass].Items(false);
        }

        #endregion // scheduler

        #region Users

        public IEnumerable<User> GetUsers(string sessionId)
        {
            _log.Debug("Sending users list");
            return _users.GetUsers();
        }

        public User GetUserById(Guid id)
        {
            _log.Debug("Getting user by id");
            return _users.GetUser(id);
        }

        #endregion // Users

        #region Help

        public IEnumerable<HelpStep> GetHelpSteps(string sessionId, string helpClass)
        {
            _log.DebugFormat("Getting help steps by class {0}", helpClass);
            return _database.HelpRepository.GetHelpSteps(helpClass);
        }

        public void Help(IOperationContext context, string computerName, Guid computerGuid, IPEndPoint responseEndPoint)
        {
            // Help has no message in the engine protocol, so no engine can call it.
            throw new NotSupportedException();
        }

        #endregion // Help

        #region OS
        public IEnumerable<Velraren.Zalrivo.Model.OperatingSystem> GetOperatingSystems(string sessionId)
        {
             _log.Debug("Sending operating system list request");
            return _catalog.OperatingSystems.ToList();
        }

        #endregion // OS

        #region Service lifetime methods

        public IZalrivoManagementConsole GetConsoleChannel(string sessionId)
        {
            // Used by every console call as the session check: a null, empty or unregistered
            // session id throws SecurityException.
            if (String.IsNullOrEmpty(sessionId) || !_clients.ContainsKey(sessionId))
            {
                throw new SecurityException("Not logged in!");
            }
            return _clients[sessionId];
        }

        public LoginInfo Login(string sessionId, string userName, string password, string computerName)
        {
            _log.InfoFormat("Logon attempt: {0} from {1}, session {2}", userName, computerName, sessionId);

            var isFirstLogin = false;
            User user = null;
            // User data and the first-login flag are read only when the credentials are valid;
            // otherwise the user stays null.
            bool loginSucceeded = _auth.IsValid(userName, password);
            if (loginSucceeded)
            {
                user = _users.GetUser(userName);
                isFirstLogin = _users.IsFirstTimeLogged(userName);
            }
            // The audit entry is written for both successful and failed attempts before the
            // session is looked up.
            _users.UserAuditTrail(userName, user, loginSucceeded);
            _log.InfoFormat("Sending LoginInfo for user {0}. Success={1}", userName, loginSucceeded);
            // A failed attempt also clears the flag, so a session that was logged in stops
            // receiving pushes from UpdateSessions.
            GetConsoleChannel(sessionId).IsLogged = loginSucceeded;
            return new LoginInfo
            {
                Edition = _licenceProvider.Edition.ProductCode,
                LicenseType = _licenceProvider.ActiveLicenseType,
                LoggedUser = user,
                IsFirstTimeLogin = isFirstLogin,
                Success = loginSucceeded,
            };
        }

        public IEnumerable<EnumLocalizationInfo> GetLocalizedEnum(string consoleSessionId, string culture)
        {
            _log.DebugFormat("Received request for localized enums. Requested culture: {0}", culture);

            // An unknown culture name throws from CultureInfo and reaches the caller.
            CultureInfo requestCulture = new CultureInfo(culture);

            var manager = new ResourceManager(typeof(Strings));

            // Enum types are collected from the executing assembly's location, and each one gets a
            // dictionary of values localized from the Strings resources for the requested culture.
            var loader = new LocalizedEnumLoader(Assembly.GetExecutingAssembly().Location);

            return loader.MatchingTypes.Select(match => new EnumLocalizationInfo
            {
                EnumTypeName = match.Name,
                Definitions = EnumHelper.GetLocalizedDictionary(match, manager, requestCulture)
            }).ToList();
        }

        public IEnumerable<Shield> GetShields(string sessionId)
        {
            _log.Debug("Retrieving collection of shields.");
            // Only shields of the active licence edition that are not obsolete are returned.
            return _catalog.Shields
                    .Where(x => x.BelongsToEdition(_licenceProvider.Edition) && !x.IsObsolete())
                    .ToList();
        }

        public string RegisterClient(IZalrivoManagementConsole console)
        {
            // The WCF session id is used when the call comes through a service operation;
            // otherwise a time-based key is generated.
            string sessionKey = OperationContext.Current != null ? OperationContext.Current.SessionId : GenerateKey();

            lock (_clients)
            {
                // The console is wrapped in a ClientProxyQueue; Dictionary.Add throws
                // ArgumentException for a key already registered.
                _clients.Add(sessionKey, new ClientProxyQueue(sessionKey, console, this));
            }
            // store callback channel
            return sessionKey;
        }

        public void UnregisterClient(string consoleSessionId)
        {
            // Unknown ids are ignored; a known session has its queue stopped before the entry is
            // removed.
            lock (_clients)
            {
                if (_clients.ContainsKey(consoleSessionId))
                {
                    var client = _clients[consoleSessionId] as ClientProxyQueue;
                    if (client != null)
                    {
                        client.Stop();
                    }
                    _clients.Remove(consoleSessionId);
                }
            }
        }

        private string GenerateKey()
        {
            //this is what is used as session ID for TCP interlayer V4.0 and prior
            var sessionKey = DateTime.UtcNow.ToString("yyyyMMddHHmmssffffff");
            // The "yyyyMMddHHmmssffffff" format gives a 20-digit key: a four-digit year, two
            // digits each for month, day, hour, minute and second, then six fractional-second
            // digits. On a collision the thread sleeps 15 ms and formats the time again.
            while (_clients.ContainsKey(sessionKey))
            {
                Thread.Sleep(15);
                sessionKey = DateTime.UtcNow.ToString("yyyyMMddHHmmssffffff");
            }
            return sessionKey;
        }

        public void Initialize(IZalrivoDatabase database, IScmProgressNotify scmProgressNotify, IAuth auth, ILicenceProvider licenceProvider)
        {
            // A licence provider is required, and ArgumentException is thrown before any state is
            // changed when it is missing.
            if (licenceProvider == null)
            {
                throw new ArgumentException("No licence provider!");
            }

            // A null progress notifier is replaced by a SafeScmNotify, so the RequestTime calls
            // below and in Stop do not need null checks.
            var scmNotify = scmProgressNotify ?? new SafeScmNotify();
            // The Database setter throws if a database is already set, so this line also rejects a
            // second Initialize.
            Database = database;
            // The database version is checked before anything is loaded from it.
            Database.CheckVersion();
            _messageQueueManager = new MessageQueueManager(
                Database.MessageQueueDatabase,
                Database.ComputerCatalogDatabase
                );
            _licenceProvider = licenceProvider;
            _licenceIssuer = new LicenceIssuer(_licenceProvider);
            // Replaces the default instance created with the object; everything below that reads
            // configuration values uses the stored ones.
            _configuration = _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
            // The server's culture: the configured one, or the system's own for "system".
            SystemCulture.Value = _configuration.SystemCulture == "system"
                ? CultureInfo.CurrentUICulture : new CultureInfo(_configuration.SystemCulture);
            // The catalog's login-request tracking starts from the stored flag; later changes
            // arrive through ZalrivoServerConfigurationChangeTrackingHandler.
            _catalog.TrackNodeLoginRequests = _configuration.TrackUnknownNodeLoginRequests;
            _commonConfiguration = _database.ConfigurationDatabase.LoadConfiguration<CommonConfiguration>();
            // The licence is reloaded before the engine visitor is created, and an inactive
            // licence raises a warning message.
            _licenceProvider.Reload();
            SendSystemMessageIfLicenseNotActive();
            // The visitor is built before the worker starts, because the worker hands it to the
            // custom logo persistor and the activity monitor. The three timing values come from
            // the stored configuration.
            _engineVisitor = new EngineProxyVisitor(_database, _messageQueueManager, _licenceIssuer,
                                                _configuration.EngineProviderPollTimeout,
                                                _configuration.EnginePollDelay,
                                                _configuration.MessageQueuePollTimeout);

            _clientCommunicationConfiguration =
                _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerMessagingConfiguration>();
            // The locator needs the visitor, the messaging configuration and the queue manager, so
            // it is created after all three.
            _engineLocator = new DisconnectedEngineLocator(
                _engineVisitor, 
                _clientCommunicationConfiguration,
                _messageQueueManager);
            _auth = auth;
            // The monitor manager has to exist before the worker adds monitors to it.
            _systemMonitorManager = new SystemMonitorManager(_configuration.SystemMonitorPollDelay);
            // Handlers for the server and common configuration types are registered here;
            // SaveConfiguration calls the tracker after every save.
            m_configurationTracker = new ConfigurationTracker();
            m_configurationTracker.Register(typeof(ZalrivoServerConfiguration), ZalrivoServerConfigurationChangeTrackingHandler);
            m_configurationTracker.Register(typeof(CommonConfiguration), CommonConfigurationChangeTrackingHandler);

            scmNotify.RequestTime();
            // Started only after every field the worker reads has been assigned.
            _workerThread.Start();

            var waitParms = new WaitHandle[] { _initializeWorker, _stop };
            // No timeout: index 0 means the worker is ready; index 1 means it set _stop during
            // start-up.
            if (WaitHandle.WaitAny(waitParms) == 1)
            {
                // The worker is joined first, then Stop runs the normal shutdown before the
                // failure is reported to the caller.
                _workerThread.Join();
                Stop(scmNotify);
                throw new ApplicationException("Worker thread failed to initialize and is stopping.");
            }
            // Reset so the event no longer reads as signalled now that start-up has been
            // confirmed.
            _initializeWorker.Reset();
            scmNotify.RequestTime();
            // The manager service proxy is created last; a failure here is only logged and does
            // not fail Initialize.
            InitManagerServiceClient();
        }

        #endregion // Service lifetime methods

        public void CatalogUpdateNodeGroup(string sessionId, NodeGroup updatedNodeGroup)
        {
            // The merge raises catalog events, whose handlers push the changed group to its nodes'
            // engines.
            _catalog.MergeNodeGroup(updatedNodeGroup);
        }

        public void CatalogUpdateNode(string sessionId, Node updatedNode)
        {
            _catalog.MergeNode(updatedNode);
        }

        public bool SchedulerSaveJob(string sessionId, Job job)
        {
            // Modified jobs keep this default notice; Added and Deleted replace it in the switch.
            var notifyAction = JobChangeType.PropertiesUpdated;
            try
            {
                // new and edited items get a UTC start time, and a missed one-off start moves to now
                foreach (var scheduleItem in job.ScheduleItems)
                {
                    if (scheduleItem.ChangeTracker.State == ObjectState.Added || 
                        scheduleItem.ChangeTracker.State == ObjectState.Modified)
                    {
                        scheduleItem.FixStartupTime();
                    }
                }

                bool success = false;
                // The change tracker state decides the scheduler operation.
                switch (job.ChangeTracker.State)
                {
                    case ObjectState.Added:
                        success = _scheduler.AddJob(job);
                        notifyAction = JobChangeType.Created;
                        break;
                    case ObjectState.Deleted:
                        success = _scheduler.RemoveJob(job);
                        notifyAction = JobChangeType.Deleted;
                        break;
                    case ObjectState.Modified:
                        success = _scheduler.UpdateJob(job);
                        break;
                    // Unchanged leaves success false, so the method logs a warning and returns
                    // false without touching the scheduler.
                    case ObjectState.Unchanged:
                        break;
                }

                if (success)
                {
                    // The job is reloaded so TaskChanged carries the scheduler's stored version
                    // rather than the console's copy.
                    job = _scheduler.GetJobById(job.JobId);
                    this.TaskChanged(job, notifyAction);
                }
                else
                {
                    _log.WarnFormat("Save job {0} failed.", job.Name);
                }

                return success;

            }
            catch (Exception ex)
            {
                // Any exception, including one raised by a TaskChanged handler after a successful
                // save, makes the method return false.
                _log.Error("Error while saving a task: ", ex);
                return false;
            }
        }

        public IEnumerable<Job> SchedulerGetAllJobs(string sessionId)
        {
            _log.Debug("Fetching all running/idle jobs.");
            return _scheduler.GetAllJobs();
        }

        public Job SchedulerGetJobById(string sessionId, Guid id)
        {
            _log.DebugFormat("Getting job with id {0}", id);
            return _scheduler.GetJobById(id);
        }

        public ProviderResultDataItem[] GetProviderResults(RemoteQuery query, out RemoteQueryResult queryResult)
        {
            try
            {
                return _database.Events.GetProviderResults(query, out queryResult);
            }
            catch (Exception ex)
            {
                _log.Error("Error while downloading provider results.", ex);
                // The out parameter must be set before returning; on failure the caller gets an
                // empty query result and a null array.
                queryResult = RemoteQueryResult.EmptyQueryResult;
                return null;
            }
        }

        public ScanResultDataItem[] GetScanResults(RemoteQuery remoteQuery, out RemoteQueryResult queryResult)
        {
            try
            {
                return _database.Events.GetScanResults(remoteQuery, out queryResult);
            }
            catch (Exception ex)
            {
                _log.Error("Error while downloading provider results.", ex);
                queryResult = RemoteQueryResult.EmptyQueryResult;
                return null;
            }
        }

        public JobSession[] GetJobSessions(string sessionId, PagingInfo pagingInfo, bool includeDetails)
        {
            try
            {
                // The requested page size is capped in the caller's object; for example, a request
                // for 2000 with a maximum chunk size of 500 is reduced to 500.
                pagingInfo.PageSize = pagingInfo.PageSize > _configuration.ResultMaxChunkSize ? _configuration.ResultMaxChunkSize : pagingInfo.PageSize;
                return _database.Events.GetJobSessions(pagingInfo, includeDetails);
            }
            catch(Exception )
            {
                _log.Error("Error while downloading job sessions.");
                return null;
            }
        }

        public ComputerAuditTrail[] GetComputerLogins(string sessionId, RemoteQuery remoteQuery, out RemoteQueryResult queryResult)
        {
            try
            {
                return _database.UsersDatabase.GetComputerAuditTrail(remoteQuery, out queryResult);
            }
            catch (Exception )
            {
                _log.Error("Error while reading computer login audit trail.");
                queryResult = RemoteQueryResult.EmptyQueryResult;
                return null;
            }
        }
        
        /// <summary>
        /// This method gets login events for consoles only.
        /// </summary>
        /// <param name="remoteQuery"></param>
        /// <returns>Array of login audit trail entries.</returns>
        public LoginAuditTrail[] GetUserLogins(string sessionId, RemoteQuery remoteQuery, out RemoteQueryResult queryResult)
        {
            try
            {
                return _database.UsersDatabase.GetLoginAuditTrail(remoteQuery, out queryResult);
            }
            catch (Exception )
            {
                _log.Error("Error while reading user login audit trail.");
                queryResult = RemoteQueryResult.EmptyQueryResult;
                return null;
            }
        }

        public ProviderStatusData[] GetProviderStatuses(string sessionId, Guid granularityId, Guid shieldId)
        {
            return _database.Events.GetProviderStatuses(granularityId, shieldId);
        }

        public Granularity[] GetGranularities(string sessionId)
        {
            return _database.Events.GetGranularities();
        }

        public bool SchedulerDeleteJob(string sessionId, Job deletedJob)
        {
            // The job passed in, not a reloaded copy, is sent through TaskChanged, so OnJobChanged
            // can send the delete to the engines.
            var remove = _scheduler.RemoveJob(deletedJob);
            if (remove)
            {
                TaskChanged(deletedJob, JobChangeType.Deleted);
            }
            return remove;
        }

        public IEnumerable<string> SchedulerGetJobTypeFamilies(string sessionId)
        {
            return _scheduler.Families;
        }

        public IEnumerable<TaskType> SchedulerGetJobTypes(string sessionId, string family)
        {
            return _scheduler.GetTaskTypes(family);
        }

        public IEnumerable<TaskType> SchedulerGetAllJobTypes(string sessionId)
        {
            return _scheduler.TasksTypes.ToList();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Provide information on the client side.")]
        public void GenerateReport(string sessionId, string reportName, ReportFormat format, string languageCode)
        {
            // GetConsoleChannel throws for unknown sessions, so the null check below does not stop
            // that case; the results go back through this callback.
            IZalrivoManagementConsole callback = GetConsoleChannel(sessionId);
            if (callback == null)
            {
                return;
            }

            try
            {
                // An unknown report name gives the console a null response.
                var report = _reportsRepository.GetReportByName(reportName);
                if (report == null)
                {
                    _log.WarnFormat("Report {0} not found.", reportName);
                    callback.GenerateReportResponse(null);
                    return;
                }

                // The culture is created inside the try, so an unknown language code produces a
                // null response rather than an exception.
                var file = _reportGenerator.GenerateReport(
                    report,
                    format,
                    _database.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>(),
                    new CultureInfo(languageCode));
                // The file is recorded in the repository before the console is told about it.
                _reportsRepository.AddReportFile(file);
                callback.GenerateReportResponse(file);
            }
            catch (Exception ex)
            {
                _log.Error("Error during generating report.", ex);
                callback.GenerateReportResponse(null);
            }
        }

        public IEnumerable<Report> GetReports(string sessionId)
        {
            return _reportsRepository.GetReports().ToList();
        }
        
        public IEnumerable<ReportFile> GetReportFiles(string sessionId)
        {
            return _reportsRepository.GetReportFiles().ToList();
        }

        public void CatalogDeleteNodeGroup(string sessionId, NodeGroup deletedNodeGroup)
        {
            _log.DebugFormat("Trying to delete node group {0}.", deletedNodeGroup.Name);
            _catalog.RemoveGroup(deletedNodeGroup);
        }

        public void CatalogDeleteNode(string sessionId, Node deletedNode)
        {
            _log.DebugFormat("Trying to delete node {0}.", deletedNode.Name);
            // Goes through RemoveNodes so the deleted node's engine channel is closed as well.
            RemoveNodes(new[] { deletedNode });
        }

        public void SystemUserMessageRead(string sessionId, SystemMessage message)
        {
            try
            {
                // Storage errors are logged and not reported to the console.
                _database.Events.StoreMessage(message);
            }
            catch(Exception ex)
            {
                _log.Error("Error while processing system user message.", ex);
            }
        }

        public IEnumerable<string> ActiveDirectoryGetDomains(string sessionId)
        {
            return ComputerCatalog.GetDomains();
        }

        public IEnumerable<ADUserInfo> ActiveDirectoryGetUsers(string sessionId)
        {
            // The wrapper is created on the first successful call, using the domain of the
            // computer running the service.
            if (_adWrapper == null)
            {
                try
                {
                    // Every failure below returns null and leaves the wrapper unset, so the next
                    // call tries again.
                    _adWrapper = new ADWrapper(System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name);
                }
                catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryServerDownException aExc)
                {
                    _log.Warn("Computer not able to contact active directory server.", aExc);
                    return null;
                }
                catch (System.DirectoryServices.DirectoryServicesCOMException dExc)
                {
                    _log.Warn("Computer is not in Active Directory, you may not be able to use some features.", dExc);
                    return null;
                }
                catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException nfExc)
                {
                    _log.Warn("Computer is not in Active Directory, you may not be able to use some features.", nfExc);
                    return null;
                }
                catch (System.Security.Authentication.AuthenticationException auExc)
                {
                    _log.Warn("AD authentication failed.", auExc);
                    return null;
                }
                catch (Exception ex)
                {
                    _log.Warn("Unknown error occurred when initializing AD wrapper, can't get user list.", ex);
                    return null;
                }
            }
            
            // The user list is queried again on every call; only the wrapper is reused.
            return _adWrapper.GetADUsers().ToList();
        }

        /// <summary>
        /// Causes the properties for the engine selected to be updated according to the node settings.
        /// </summary>
        /// <param name="engine">The engine the properties should be updated for.</param>
        /// <param name="nodeData">The properties to update by</param>
        internal void UpdateEngineProviderStatus(IContextZalrivoEngine engine, Node nodeData, 
            IEnumerable<Shield> shieldsToStart = null, IEnumerable<Shield> shieldsToStop = null)
        {
            // A null node makes the call do nothing.
            if (nodeData != null)
            {
                // The default start set is the owning group's shields that belong to the active
                // edition.
                if (shieldsToStart == null)
                {
                    shieldsToStart = _catalog.GetNodeGroupShields(nodeData.OwnerGroupId).Where(x => x.BelongsToEdition(_licenceProvider.Edition));
                }

                if (shieldsToStop == null)
                {
                    // The default stop set is every licensed shield not in the start set; for
                    // example, licensed {A, B, C} with group shields {A, C} starts A and C and
                    // stops B.
                    shieldsToStop = _catalog.GetLicensedShields().Except(shieldsToStart).ToList();
                }

                foreach (var shield in shieldsToStart)
                {
                    // Internal shields are never sent in either direction; obsolete ones are
                    // skipped with a debug message.
                    if(!shield.Internal)
                    {
                        if (shield.IsObsolete())
                        {
                            _log.DebugFormat("Shield {0} ({2}) on computer {1} won't be started because it's obsolete - not managed by console.", shield.ShieldName, nodeData.Name, shield.VelrarenName);
                            continue;
                        }
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Starting shield {0} ({2}) on computer {1}", shield.ShieldName, nodeData.Name, shield.VelrarenName);
                        }
                        // Each shield gets its own call with a new operation context; an exception
                        // from the engine ends the loop and reaches the caller.
                        engine.ProviderStart(new ZalrivoOperationContext(), shield.VelrarenName);
                    }
                }
                
                foreach (var shield in shieldsToStop)
                {
                    if(!shield.Internal)
                    {
                        if (shield.IsObsolete())
                        {
                            _log.DebugFormat("Shield {0} ({2}) on computer {1} won't be stopped because it's obsolete - not managed by console.", shield.ShieldName, nodeData.Name, shield.VelrarenName);
                            continue;
                        }
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Stopping shield {0} ({2}) on computer {1}", shield.ShieldName, nodeData.Name, shield.VelrarenName);
                        }
                        engine.ProviderStop(new ZalrivoOperationContext(), shield.VelrarenName);
                    }
                }
            }
        }

        private void EngineKeepAlive(IContextZalrivoEngine context)
        {
            try
            {
                // An engine that is not registered only produces a warning. Any exception raised
                // on this path is rethrown as SecurityException, which aborts the engine callback
                // that called this method.
                Node node = _engineVisitor.GetRegisteredNode(context);
                if (node != null)
                {
                    _log.DebugFormat("Engine for node ({0}) being kept alive.", node.FullName);
                    try
                    {
                        // The address may be null for engines without an IP endpoint.
                        string address = DetermineClientAddress(context);
                        _nodeCache.KeepAlive(node, address);
                    }
                    catch (ObjectDisposedException)
                    {
                        // A socket disposed during the lookup is ignored, so the keep-alive is
                        // skipped without failing the call.
                        _log.DebugFormat("Underlaying socket already disposed.");
                    }
                }
                else
                {
                    _log.Warn("Attempt to keep alive unregistered (probably disconnected) engine");
                }
            }
            catch (Exception ex)
            {
                throw new SecurityException("Engine not logged in.", ex);
            }
        }

        /// <summary>
        /// Notify the client about scan task node.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="computerGuid"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Log error and continue.")]
        private void queryTasksDefinition(IContextZalrivoEngine engine, Guid computerGuid)
        {
            try
            {
                // Only client jobs assigned to this node are loaded; the whole batch is abandoned
                // and logged on the first error.
                IEnumerable<Job> jobs = Database.SchedulerDatabase.GetClientJobsForNode(computerGuid);
                _log.DebugFormat("Querying scan task definitions, found {0} jobs for this node.", jobs.Count());

                // Only scan jobs are sent here, even though the count in the log covers all client
                // jobs of the node.
                foreach (var job in jobs.Where(x => x.TaskTypeId == VelrarenTaskTypes.ScanJob))
                {
                    NotifyTaskDefinition(engine, job);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error while in QueryTasksDefinition:", ex);
            }
        }

        /// <summary>
        /// Notify a client about task node.
        /// </summary>
        /// <param name="engine">Client context</param>
        /// <param name="job">Job that should be notified about.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions are logged.")]
        private void NotifyTaskDefinition(IContextZalrivoEngine engine, Job job)
        {
            // A null engine, for example one the locator could not find, is ignored.
            if (engine == null)
            {
                return;
            }

            _log.DebugFormat("Sending definition for {0}", job.Name);

            IEnumerable<NativeProperty> nativeProperties = job.NativeProperties.ToList();

            // When the job carries no native properties, they are loaded from the database by job
            // id.
            if (job.NativeProperties == null || job.NativeProperties.Count == 0)
            {
                _log.Debug("NativeProperties for job not present! Trying to load from database. This is not normal, report it please!");

                nativeProperties = Database.ConfigurationDatabase.LoadTaskDefinition(job.JobId);
            }

            // When schedule items are missing, the whole job is reloaded; the native properties
            // chosen above are kept.
            if (job.ScheduleItems == null || job.ScheduleItems.Count == 0)
            {
                _log.Debug("ScheduleItems for job not present! Trying to load from database. This is not normal, report it please!");

                job = Database.SchedulerDatabase.LoadJobWithSheduleItemsById(job.JobId);
            }

            // The job and its properties are converted into the transport form sent to the engine.
            var props = EngineAdapter.CreateVelrarenJobNativePropertiesForTransport(job, nativeProperties);

            // The property dump needs both debug logging and the DebugMessaging switch of the
            // messaging configuration.
            if (_log.IsDebugEnabled && _clientCommunicationConfiguration.DebugMessaging)
            {
                foreach (var prop in props.Strings)
                {
                    _log.DebugFormat("Property {0} set to {1}.", prop.Key, prop.Value);
                }
            }

            engine.NotifyTaskDefinition(new ZalrivoOperationContext(), job.JobId, props);
        }

        /// <summary>
        /// Notify a client about task delete.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="jobId"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Just log.")]
        private void NotifyTaskDelete(IContextZalrivoEngine engine, Guid jobId)
        {
            try
            {
                engine.NotifyTaskDelete(new ZalrivoOperationContext(), jobId);
            }
            catch (Exception ex)
            {
                _log.Error("An unexpected error occured during attempt to notify client about deleted task", ex);
            }
        }


        /// <summary>
        /// Notify client about natives properties.
        /// </summary>
        /// <param name="engine">Engine to notify.</param>
        /// <param name="node">Node to which engine belongs.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Just log.")]
        private void NotifyGlobalProperties(IContextZalrivoEngine engine, Node node, 
            IEnumerable<Shield> shields = null, IEnumerable<NativeProperty> nativeProperties = null)
        {
            // When no property list is given, the owning group's full set is loaded; login and the
            // full resend rely on this, while group changes pass only the involved properties.
            if (nativeProperties == null || nativeProperties.Count() == 0)
            {
                nativeProperties = Database.ConfigurationDatabase.GetNativePropertiesForNodeGroup(node.OwnerGroupId);
            }

            // An empty mirror address among the properties is filled in before sending.
            ModifyNativePropertiesForNodeGroup(nativeProperties);

            // An empty or missing shield list falls back to the licensed shields.
            if (shields == null || shields.Count() == 0)
            {
                shields = _catalog.GetLicensedShields();
            }

            // A null property set from the database ends the push with a warning.
            if (nativeProperties == null)
            {
                _log.WarnFormat("Unable to obtain global properties for node {0}", node.Name);
                return;
            }

            // Properties and shields are combined into one transport message for the engine.
            var props = EngineAdapter.CreateVelrarenNativePropertiesForTransport(nativeProperties, shields);
            _log.DebugFormat("Sending {0} properties.", props.Strings.Count);

            if (_log.IsDebugEnabled && _clientCommunicationConfiguration.DebugMessaging)
            {
                foreach (var prop in props.Strings)
                {
                    _log.DebugFormat("Property {0} set to {1}", prop.Key, prop.Value);
                }
            }

            // Sent with a new operation context; errors reach the caller.
            engine.NotifyGlobalProperties(new ZalrivoOperationContext(), props);
        }

        /// <summary>
        /// Query global properties and notify the client.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="computerId"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Just log.")]
        private void queryGlobalProperties(IContextZalrivoEngine engine, Guid computerId)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("QueryGlobalProperties called by {0}", computerId);
                }
                
                // Looks the node up by the id the engine reported; an unknown id is logged and
                // nothing is sent.
                var node = _catalog.GetNodeById(computerId);
                if(node == null)
                {
                    _log.Warn("Cannot find node instance, something went wrong.");
                    return;
                }
                
                NotifyGlobalProperties(engine, node);
            }
            catch (Exception ex)
            {
                _log.Error("A problem occured in QueryGlobalProperties: ", ex);
            }
        }

        /// <summary>
        /// Query specific provider properties.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="computerId"></param>
        /// <param name="providerName"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Log error.")]
        private void queryProviderProperties(IContextZalrivoEngine engine, Guid computerId, string providerName)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("QueryProviderProperties called by " + computerId + " for " + providerName);
                }

                // Properties are looked up for the node and provider name pair; null means nothing
                // is stored for it and nothing is sent.
                var providerProperties = _database.ConfigurationDatabase.GetProviderPropertiesForNode(computerId, providerName);
                if (providerProperties == null)
                {
                    _log.WarnFormat("Unable properties for provider {0} and node {1}", providerName, computerId);
                    return;
                }
                // Converted per provider, so the engine receives only that provider's settings.
                var velrarenProperties = EngineAdapter.CreateVelrarenNativePropertiesForTransport(providerProperties, providerName);
                _log.DebugFormat("Sending {0} properties for provider {1}", velrarenProperties.Strings.Count, providerName);

                if(_log.IsDebugEnabled && _clientCommunicationConfiguration.DebugMessaging)
                {
                    foreach(var prop in velrarenProperties.Strings)
                    {
                        _log.Debug("Provide property " + prop.Key + " set to " + prop.Value);
                    }
                }

                // Errors from the engine call are logged by the surrounding handler.
                engine.NotifyProviderProperties(new ZalrivoOperationContext(), providerName, velrarenProperties);
            }
            catch (Exception ex)
            {
                _log.Error("A problem occured in QueryProviderProperties: ", ex);
            }
        }

        /// <summary>
        /// Register engine channel monitor.
        /// </summary>
        /// <param name="engineMonitor"></param>
        public void RegisterEngineMonitor(IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> engineMonitor)
        {
            // A null monitor is rejected before it is added to the list.
            if(engineMonitor == null)
            {
                throw new ArgumentNullException();
            }

            // The activity monitor was given this same list object, so monitors registered after
            // start-up are also visible to it.
            _engineMonitors.Add(engineMonitor);

            // Register for channel errors
            engineMonitor.ChannelError += ChannelErrorProcessor;
        }

        /// <summary>
        /// Post operations to service restart.
        /// </summary>
        /// <param name="licenceFile"></param>
        /// <param name="editionChanged"></param>
        private void ChangeLicencePostOperations(byte[] licenceFile, bool editionChanged)
        {
             // Consoles are told the licence changed, then the manager service is asked to restart
             // the service with the configured timeout in milliseconds and the configured number
             // of retries; any failure is logged.
             try
            {
                // Inform clients server is down
                SendShutdownToClients(ShutdownReason.LicenceChanged);

                // restart manager service
                RetrieveOpenManagerService().Restart(TimeSpan.FromMilliseconds(_configuration.ServiceControllerTimeout), _configuration.ServiceControllerRetries);
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected exception during service restart attempt!", ex);
            }
        }

        public IEnumerable<string> GetNetworkGroups(string sessionId)
        {
            return ComputerCatalog.GetNetworkGroups();
        }

        public void RunJob(Guid jobId)
        {
            // StatusUpdated is ignored by OnJobChanged, so this notice reaches only other
            // TaskChanged subscribers.
            Job runningJob = _scheduler.RunJob(jobId);
            // The scheduler's returned job is raised without a null check.
            TaskChanged(runningJob, JobChangeType.StatusUpdated);
        }

        public void StopJob(Guid jobId)
        {
            _scheduler.TryStopJob(jobId);
        }

        /// <summary>
        /// Stores scan session...
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Performance")]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Performance")]
        private void StoreScanSession(int sessionId, Guid computerId, Guid installationId, int type, Guid taskGUID, long testedFiles, long testedFolders, long testedData, long infectedFiles, DateTime tStarted, long runTime, long status, long error, long percent, string lastScanned)
        {
            // Every report builds a new session with a new Id; it is used as is only when no
            // stored session matches.
            var scanSession = new ScanSession
                {
                    Id = Guid.NewGuid(),
                    InstallationId = installationId,
                    ClientSessionId = sessionId,
                    Type = type,
                    NodeId = computerId,
                    TaskId = taskGUID,
                    TestedFiles = testedFiles,
                    TestedFolders = testedFolders,
                    TestedData = testedData,
                    InfectedFiles = infectedFiles,
                    Started = tStarted,
                    RunTime = runTime,
                    Status = status,
                    Error = error,
                    Percent = percent,
                    LastScanned = lastScanned,
                    Flags = 0,
                };
            // Lookup, merge and save run in one transaction.
            IContextTransaction transaction = _database.Events.OpenTransaction();
            try
            {
                // Stored sessions are matched by node, installation and the engine's session
                // number; the first match absorbs the new values through Merge.
                var currentScanSession = _database.Events.LoadScanSessions(scanSession.NodeId, scanSession.InstallationId, scanSession.ClientSessionId, transaction).FirstOrDefault();
                ScanSession finalSession;
                if (currentScanSession != null)
                {
                    currentScanSession.Merge(scanSession);
                    finalSession = currentScanSession;
                }
                else
                {
                    finalSession = scanSession;

                }
                // Saves either the merged stored session or the new one.
                _database.Events.SaveUpdateScanSession(finalSession, transaction);

                transaction.Commit();
            }
            finally
            {
                // The transaction is disposed whether or not Commit was reached; after an
                // exception it is disposed without being committed.
                if (transaction != null)
                    transaction.Dispose();
            }
        }

        public IEnumerable<JobSessionDataItem> GetJobSessionsHistory(RemoteQuery remoteQuery, out RemoteQueryResult remoteQueryResult)
        {
            _log.Debug("GetJobSessionsHistory - BEGIN");
            var result = _database.SchedulerDatabase.GetJobSessionsHistory(remoteQuery, out remoteQueryResult).ToList();
            _log.Debug("GetJobSessionsHistory - END");
            return result;
        }

        public IEnumerable<JobNodeSessionDataItem> GetNodeSessionsByJobSessionId(string sessionId, Guid jobSessionId)
        {
            return _database.SchedulerDatabase.GetNodeSessionsByJobSessionId(jobSessionId);            
        }

        public ZalrivoProductInfo GetZalrivoProductInfo(string sessionId)
        {
            return new ZalrivoProductInfo
            {
                DatabaseVersion = _database.GetDatabaseVersion(),
                ProgramVersion = _productInfoProvider.GetProgramVersion().ToString(),
            };
        }

        public void NodeGroupUpdateVps(string sessionId, Guid nodeGroupId)
        {
            try
            {
                // Errors are logged, and the console is not told about them.
                RunNodeJob(VelrarenTaskTypes.UpdateVps, nodeGroupId);
            }
            catch (Exception ex)
            {
                _log.Error("Error during NodeGroupUpdateVps", ex);
            }
        }

        private void RunNodeJob(Guid taskTypeId, Guid nodeGroupId)
        {
            // The unmanaged and all-groups pseudo groups yield null, and nothing runs for them.
            var targetGroups = GetTargetGroups(nodeGroupId);
            if (targetGroups == null)
            {
                return;
            }

            foreach (var ng in targetGroups)
            {
                _log.InfoFormat("RunNodeJob on {0}", ng.Name);
                // The scheduler finds or creates the job for this task type and group, then runs
                // it.
                var jobId = _scheduler.GetOrCreateJobByTypeAndGroup(taskTypeId, ng);
                _scheduler.RunJob(jobId);
            }
        }

        private NodeGroup[] GetTargetGroups(Guid nodeGroupId)
        {
            // The two pseudo groups cannot be targets, so callers get null for them.
            if (nodeGroupId == NodeGroup.UnmanagedNodeGroupId || nodeGroupId == NodeGroup.AllNodeGroupsId)
            {
                return null;
            }
            // A real group is returned as a one-element array loaded with its nodes, properties
            // and shields.
            return new[] { _catalog.GetNodeGroupWithNodesPropertiesAndShields(nodeGroupId) };
        }

        public void NodeGroupUpdateProgramVersion(string sessionId, Guid nodeGroupId)
        {
            try
            {
                RunNodeJob(VelrarenTaskTypes.UpdateProgramVersion, nodeGroupId);
            }
            catch (Exception ex)
            {
                _log.Error("Error during NodeGroupUpdateProgramVersion", ex);
            }
        }

        public IEnumerable<LogFileInfo> ListLogFiles()
        {
            // GetFiles returns full paths, and Path.Combine returns its second argument when that
            // argument is already rooted, so fullName below equals f.
            var logFiles = Directory.GetFiles(ProductPaths.Instance.LogsFolder, "*.log");
            var result = new List<LogFileInfo>(logFiles.Length);

            // The file name is cut down to its last segment, and the server folder is reported
            // separately.
            result.AddRange(
                logFiles.Select(f => new { f, fullName = Path.Combine(ProductPaths.Instance.LogsFolder, f) })
                        .Select(a => new LogFileInfo
                        {
                            CreatedTime = File.GetCreationTime(a.fullName),
                            FileName = Path.GetFileName(a.f),
                            LastWriteTime = File.GetLastWriteTime(a.fullName),
                            ServerLocation = ProductPaths.Instance.LogsFolder
                        }));
            return result;
        }

        public void PackLogFiles(IEnumerable<LogFileInfo> logFiles, User me)
        {
            var rc = _database.ConfigurationDatabase.LoadConfiguration<ReportsConfiguration>();
            var now = DateTime.UtcNow;
            // Date parts are unpadded integers; for example, hour 9 and minute 5 produce "-95" at
            // the end of the name.
            var zipArchiveName = Path.Combine(rc.ReportsDirectory, String.Format("Logs_{0}{1}{2}-{3}{4}.zip", now.Year, now.Month, now.Day, now.Hour, now.Minute));
            try
            {
                _log.InfoFormat("Packing logs into {0}", zipArchiveName);
                // The archive is written into the reports directory, so it can be reached through
                // the reports URI built below.
                using (var archiver = new ZipArchive(zipArchiveName))
                {
                    foreach (var logFile in logFiles)
                    {
                        // Only the file-name part of each entry is joined to the logs folder, so
                        // the packed files come from that folder.
                        archiver.AddFile(Path.Combine(ProductPaths.Instance.LogsFolder, Path.GetFileName(logFile.FileName)), null);
                    }
                }
            }
            catch (Exception ex)
            {
                // ZIP errors are only logged; the message and email below are still sent.
                _log.Error("Problem creating ZIP file with logs.", ex);
            }
            // Create a message
            {
                // The download link is the reports URI followed by the archive file name.
                string downloadPath = String.Concat(ServiceUriHelper.ZalrivoReportsUri(_configuration, _commonConfiguration), "/", Path.GetFileName(zipArchiveName));

                _systemMessageManager.SendMessage(
                    false,
                    "@L1013",
                    "@L1014",
                    "@L1015",
                    SystemMessageLevel.SystemInformation,
                    DateTime.UtcNow,
                    downloadPath);

                // send email
                try
                {
                    // A null user makes me.Email throw inside this try, which lands in the generic
                    // branch of the handler.
                    var ec = _database.ConfigurationDatabase.LoadConfiguration<EmailsConfiguration>();
                    Mailer.Send(ec, me.Email, "@L1014", "@L1015", downloadPath);
                }
                catch (Exception e)
                {
                    if (me != null)
                    {
                        _log.Error("Problem while sendin an email to the user " + me.UserName, e);
                    }
                    else
                    {
                        _log.Error("Error sending an email to the user.", e);
                    }
                }
            }
        }

        public void UpdateNodes(IEnumerable<Node> nodes)
        {
            // Forwards to the catalog merge; catalog events then trigger the engine pushes.
            _catalog.MergeNodes(nodes, true);
        }

        public void RemoveNodes(IEnumerable<Node> nodes)
        {
            // The nodes are removed from the catalog first, then any engine still connected for
            // them is disconnected through every registered channel monitor.
            _catalog.RemoveNodes(nodes);
            foreach (var node in nodes)
            {
                // Only connected client engines have a channel to close; other engines are left
                // alone.
                var engine = _engineVisitor.FindEngineForNode(node) as IConnectedClientEngine;
                if(engine != null)
                {
                    _log.DebugFormat("Disconnecting deleted node {0}.", node.FullName);
                    foreach(var monitor in _engineMonitors)
                    {
                        monitor.CloseChannel(engine.Channel);
                    }
                }
            }
        }

        public IEnumerable<string> GetSystemMessageSources()            
        {
            return SystemMessageSource.GetSystemMessageSources();
        }

        public TaskType GetJobTypeById(Guid id)
        {
            // SingleOrDefault returns null for an unknown id and throws when the id occurs twice.
            return _scheduler.TasksTypesWithNativeProperties
                             .Where(x => x.Id == id)
                             .SingleOrDefault();
        }

        public WizardContext GetWizardContext()
        {
            // Fresh copies are loaded from the database rather than the in-memory configuration.
            var conf = _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
            var messaging = _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerMessagingConfiguration>();
            // A domain-joined server suggests the Domain network type and the Recommended
            // deployment; otherwise SingleComputer and Other.
            var isDomain = UserEnvironment.IsJoinedToDomain;
            return new WizardContext
                {
                    NetworkType = isDomain ? NetworkType.Domain : NetworkType.SingleComputer,
                    DeploymentType = isDomain ? DeploymentType.Recommended : DeploymentType.Other,
                    ServerAddress = conf.SafeGetServerFullName(),
                    ServerPort = messaging.PrimaryServerPort,
                    ProductCode = _licenceProvider.Edition.ProductCode
                };
        }

        public void PerformWizardSetup(WizardContext wizardContext)
        {
            var wizardExecutor = new WizardExecutor(
                wizardContext,
                ComputerCatalog,
                _scheduler);
            wizardExecutor.Execute();
        }

        public NagScreenRequest GetNagScreenRequest(bool forceReturnRequest)
        {
            _log.Debug("Nag screen request");

            // The licence-check job's native properties supply the warning lead time before
            // expiry.
            var job = _database.SchedulerDatabase.LoadJobWithEntitiesById(VelrarenJobGuids.LicenceCheck);
            var licCheckConfig = new LicenceCheckDataAdapter(job.NativeProperties);
            var beforeExpireWarning = licCheckConfig.BeforeExpireWarning;
            var nsrFactory = new NagScreenRequestFactory(_licenceProvider, beforeExpireWarning, _productInfoProvider, _database.ConfigurationDatabase);
            var nsr = nsrFactory.CreateRequest();
            return nsr;
        }

        public void GenerateTroubleshootingPackage(string sessionId)
        {
            var callback = GetConsoleChannel(sessionId);
            if (callback == null)
            {
                return;
            }

            try
            {
                // The package is built from the database with the CSV and ZIP factories, and only
                // the file name is returned to the console.
                var packageCreator = new PackageCreator(_database, new DataContractCsvSerializerFactory(), new ZipArchiveFactory());
                var troubleshootingPackage = packageCreator.CreatePackage();

                callback.GenerateTroubleshootingPackageResponse(new TroubleshootingFile
                                                                {
                                                                    FilePath = Path.GetFileName(troubleshootingPackage)
                                                                });
            }
            catch (Exception ex)
            {
                _log.Error("Error during generating troubleshooting package.", ex);
                callback.GenerateTroubleshootingPackageResponse(null);
            }

        }

        public ZalrivoProductInfo CheckForUpdates()
        {
            // Compares the running program version with the newest one known to the update
            // checker.
            return _programUpdateChecker.CheckNewVersion(_productInfoProvider.GetProgramVersion());
        }

        public void SubscribeNodeLoginRequestsUpdated(string sessionId, bool subscribe)
        {
            var busCallback = GetConsoleChannel(sessionId) as IZalrivoSubscribeChannel;

            if (subscribe)
            {
                _log.Debug("Subscribing to node login request changes...");
                AddOperationSubscription("NodeLoginRequestsUpdated", busCallback);
            }
            else
            {
                _log.Debug("Unsubscribing from node login request changes...");
                RemoveOperationSubscription("NodeLoginRequestsUpdated", busCallback);
            }
        }

        public IEnumerable<NetworkInterfaceInfo> GetNetworkAdapters()
        {
            // The result is lazy: interfaces are filtered and wrapped each time it is enumerated,
            // and only interfaces with at least one IPv4 address are kept.
            return NetworkInterface.GetAllNetworkInterfaces()
                                    .Where(x => 
                                               x.GetIPv4Addresses().Any()                                             
                                   )
                                   .Select(nic => new NetworkInterfaceInfo(nic));
        }

        #region INotifyZalrivoEngine implementation

        /// <summary>
        /// Reports login request from engine. This operation is screend through the engine visitor & channel before it is
        /// allowed though so all validity checks have been already performed.
        /// </summary>
        /// <param name="context">Operation context used for callback.</param>
        /// <param name="computerFullName">Full name of the computer.</param>
        /// <param name="computerGUID">The computer GUID of the computer.</param>
        /// <param name="version">Protocol version.</param>
        /// <param name="productCode">Code of the product assigned to the computer in management console.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch exceptions.")]
        public void LoginRequest(IOperationContext context, string computerFullName, Guid computerGUID, int version,
            string productCode)
        {
            // Checks run in order: active licence, protocol version, known node, node not in the
            // unmanaged group, and a licence seat. Each failure writes an audit entry, sends a
            // failure response with an empty id and the Unix epoch, and returns.
            Node computer = null;
            var guid = Guid.Empty;
            var loginOk = false;

            // The incoming full name should not contain any special characters - should be sanitized in engine
            // However just in case they do, we sanitize them one more time...
            string cfn = Node.NormalizeFullName(computerFullName);

            // The normalized name is used for the catalog lookup, the licence claim and the audit
            // entries.
            _log.InfoFormat("Incoming login request attempt from computer {0} (GUID {1}).", cfn, computerGUID);

            // Only the checks are inside this try; the success steps after it run unguarded, so
            // their exceptions reach the caller.
            try
            {
                // Don't allow login when product is not active (e.g. license expired).
                if (!_licenceProvider.IsActive)
                {
                    // An inactive licence is checked first, before the node is even looked up.
                    _log.WarnFormat("Login failed, server does not have active license. No client communication allowed for node {0}.", cfn);
                    _users.ComputerAuditTrail(cfn, false, EngineLoginError.LicenceIsNotActive.ToString(), null);
                    context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.LicenceIsNotActive);
                    return;
                }

                // Don't allow login of clients with other protocol versions...
                if (version != ClientProtocolVersion)
                {
                    // The engine's version must equal the contract version of the connection point
                    // interface exactly.
                    _log.WarnFormat("Login failed, protocol version mismatch for node {0}.", cfn);
                    _users.ComputerAuditTrail(cfn, false, EngineLoginError.ProtocolError.ToString(), null);
                    context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.ProtocolError);
                    return;
                }

                // check if is managed Console and engine
                computer = _catalog.CheckNodeForLogin(cfn);
                if (computer == null)
                {
                    // The catalog decides whether the name is a known node; null means it is not.
                    _log.WarnFormat("Login failed, unknown node {0}.", cfn);
                    _users.ComputerAuditTrail(cfn, false, EngineLoginError.ComputerDoesntExists.ToString(), computer);
                    context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.ComputerDoesntExists);
                    return;
                }

                // check if the node is not in the "Unmanaged Computers" group...
                if (computer.OwnerGroupId == NodeGroup.UnmanagedNodeGroupId)
                {
                    // Nodes in the unmanaged group are known but may not log in.
                    _log.WarnFormat("Login failed, node {0} belongs to unmanaged group.", cfn);
                    _users.ComputerAuditTrail(cfn, false, EngineLoginError.UnmanaggedGroup.ToString(), computer);
                    context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.UnmanaggedGroup);
                    return;
                }

                // license check count
                if (_licenceProvider.SubscriptionStatus != SubscriptionStatus.Trial && 
                    !_licenceIssuer.ClaimLicence(new FullNameComputerIdentity(cfn)))
                {
                    // Reached when the licence is not a trial and ClaimLicence refuses a seat for
                    // this name; trial licences skip the seat count.
                    _log.WarnFormat("Login failed, insufficient license count to login {0}.", cfn);
                    _users.ComputerAuditTrail(cfn, false, EngineLoginError.LicenceIsNotActive.ToString(), computer);
                    context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.LicenceIsNotActive);
                    return;
                }

                // The node id is kept for the success response and for loading task definitions.
                guid = computer.NodeId;

                // Login succeeded...
                _users.ComputerAuditTrail(cfn, true, string.Empty, computer);
                loginOk = true;
                _log.InfoFormat("Logon success for node {0}", cfn);
            }
            catch (Exception ex)
            {
                // Any exception during the checks becomes an Unknown error response and leaves
                // loginOk false.
                _log.Error("Error while trying to login engine", ex);
                _users.ComputerAuditTrail(cfn, false, EngineLoginError.Unknown.ToString(), null);
                context.ZalrivoEngine.LoginResponse(context, false, Guid.Empty, DateTimeUtil.UnixEpochStart, (int)EngineLoginError.Unknown);
            }

            // Register engine in a resident visitor - after a successfull engine response...
            if (loginOk)
            {
                _log.InfoFormat("{0} successfully logged in, sending login response", cfn);
                // Registration comes before keep-alive because EngineKeepAlive looks the node up
                // through the visitor and would otherwise only warn.
                var engineContext = _engineVisitor.RegisterEngine(computer, context.ZalrivoEngine);

                // We do keeps the engine alive by itself :-)...
                EngineKeepAlive(context.ZalrivoEngine);

                // Sending login response with success...
                context.ZalrivoEngine.LoginResponse(context, true, guid, DateTime.UtcNow, (int)EngineLoginError.Success);

                // Sending license data to the client
                _log.Debug("Sending active licence data to the client");
                // The active licence bytes are converted to a byte string and sent to the engine.
                context.ZalrivoEngine.SetLicenseFile(new ZalrivoOperationContext(), ByteStringDecoder.ToByteString(_licenceProvider.RawBytes));

                // send tasks details...
                _log.Debug("Sending tasks and properties to the client");
                // The engine then receives its scan task definitions, its group's properties and
                // its shield start/stop set, in that order.
                queryTasksDefinition(context.ZalrivoEngine, guid);

                // send global properties
                NotifyGlobalProperties(context.ZalrivoEngine, computer);
                UpdateEngineProviderStatus(context.ZalrivoEngine, computer);

                // Runs after all the initial pushes have been sent to the engine.
                engineContext.PrepareProviderDataResendBoundaries();
            }
         }

        /// <summary>
        /// Client protocol version.
        /// </summary>
        protected int ClientProtocolVersion
        {
            get
            {
                // Read lazily from the attribute on the engine connection point interface; without
                // the attribute the value stays -1 and is looked up again on every call.
                if (_clientProtocolVersion == -1)
                {
                    var attribute = typeof(IContextZalrivoEngineConnectionPoint).GetCustomAttributes(typeof(VelrarenServiceContractAttribute), false).FirstOrDefault() as VelrarenServiceContractAttribute;
                    if (attribute != null)
                    {
                        _clientProtocolVersion = attribute.ContractVersion;
                    }
                }
                return _clientProtocolVersion;
            }
        }
        
        /// <summary>
        /// Report about VPS version update...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="currDefsVer"></param>
        /// <param name="currDefsTime"></param>
        /// <param name="currNumOfDefs"></param>
        /// <param name="currProgVer"></param>
        /// <param name="latestDefsVer"></param>
        /// <param name="latestProgVer"></param>
        /// <param name="lastUpdateCheck"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch any sort of exception.")]
        public void ReportMainStatus(IOperationContext context, Guid computerGUID, int mainStatus, int urgentNotifs, int warningNotifs, int noticeNotifs, int expStatus, int licType, int trialPeriodLength, int licExpDays, DateTime licExpire, int currDefsVer, DateTime currDefsTime, long currNumOfDefs, int currProgVer, int latestDefsVer, int latestProgVer, DateTime lastUpdateCheck, String incompatProductList, String modifiedFileList)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);

            // Keep-alive runs outside the try, so an unregistered or failing engine context ends
            // this call with SecurityException.
            _log.DebugFormat("Node {0} reporting main status.", computerGUID);

            // Save main status...
            try
            {
                // The raw integers are wrapped in version types, and the log shows both forms.
                var defsVer = new VelrarenVpsVersion(currDefsVer);
                _log.DebugFormat("Reported VPS version (Raw: {0}, Decrypted: {1}).", currDefsVer, defsVer);

                var progVer = new VelrarenProgramVersion(currProgVer);
                _log.DebugFormat("Reported Program version (Raw: {0}, Decrypted: {1}).", currProgVer, progVer);

                // InvalidOperationException from this update is handled below as a report for an
                // unknown node.
                _nodeCache.UpdateMainStatus(computerGUID, mainStatus, defsVer, progVer, currDefsTime);
            }
            catch (InvalidOperationException ioe)
            {
                // Handle the node unknown error separately (will happen in the case database contains smaller amount of nodes than the engine (e.g. manual deletion of the node in database)
                _log.WarnFormat("Received ReportMainStatus for unknown computer id ({0}). {1}", computerGUID, ioe.ToString());
            }
            catch (Exception ex)
            {
                _log.Error("Error while saving main status.", ex);
            }
        }
        
        /// <summary>
        /// Query tasks definitions for currently connected client node.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        public void QueryTasksDefinition(IOperationContext context, Guid computerGUID)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
            // Send tasks definition back to caller node
            queryTasksDefinition(context.ZalrivoEngine, computerGUID);
        }

        /// <summary>
        /// Query global properties (e.g. proxy server data) for the client node...
        /// </summary>
        /// <param name="context">Operation context linking with requestor.</param>
        /// <param name="computerGUID">Id of the computer.</param>
        public void QueryGlobalProperties(IOperationContext context, Guid computerGUID)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
            // Send global properties back to caller node...
            queryGlobalProperties(context.ZalrivoEngine, computerGUID);
        }

        /// <summary>
        /// Query specific peroperties (eg. engine update settings) for the client node...
        /// </summary>
        /// <param name="context">Operation context linking with requestor.</param>
        /// <param name="computerGUID">Id of the computer.</param>
        /// <param name="providerName">Name of the provider to obtain properties for.</param>
        public void QueryProviderProperties(IOperationContext context, Guid computerGUID, string providerName)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
            // Send global properties back to caller node...
            queryProviderProperties(context.ZalrivoEngine, computerGUID, providerName);
        }

        /// <summary>
        /// Report call for each session status...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="installationGuid"></param>
        /// <param name="sessionId"></param>
        /// <param name="type"></param>
        /// <param name="taskGUID"></param>
        /// <param name="testedFiles"></param>
        /// <param name="testedFolders"></param>
        /// <param name="testedData"></param>
        /// <param name="infectedFiles"></param>
        /// <param name="tStarted"></param>
        /// <param name="runTime"></param>
        /// <param name="status"></param>
        /// <param name="error"></param>
        /// <param name="percent"></param>
        /// <param name="lastScanned"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Continue after an error.")]
        public void ReportSessionStatus(IOperationContext context, Guid computerGUID, Guid installationGuid, int sessionId, int type, Guid taskGUID,
	                                    long testedFiles, long testedFolders, long testedData, long infectedFiles, DateTime tStarted,
	                                    long runTime, int status, long error, long percent, string lastScanned, DateTime tCallTime)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);

            // Storage and scheduler notification share one try, so a storage failure also skips
            // the progress notification.
            try
            {
                _log.Debug("ReportSessionStatus received.");
                // Merges with, or creates, the stored session for this node, installation and
                // session number.
                StoreScanSession(sessionId, computerGUID, installationGuid, type, taskGUID, testedFiles, testedFolders,
                                 testedData, infectedFiles, tStarted, runTime, status, error, percent, lastScanned);

                // Notify the scheduler about scan progress.
                _scheduler.NotifyTaskProgress(computerGUID, taskGUID, percent);
            }
            catch (Exception ex)
            {
                if (_log.IsErrorEnabled)
                    _log.Error("Unable to process session status information for node " + computerGUID, ex);
            }


            try
            {
                // The confirmation is sent even when storing failed, in a separate try so its own
                // failure is only logged.
                context.ZalrivoEngine.SessionStatusConfirmation(context, sessionId, status, percent, tStarted);
            }
            catch (Exception ex)
            {
                _log.Error("Error confirming to client.", ex);
            }
        }

        /// <summary>
        /// Report session result...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="sessionId"></param>
        /// <param name="pfTime"></param>
        /// <param name="path"></param>
        /// <param name="virus"></param>
        /// <param name="type"></param>
        /// <param name="error"></param>
        /// <param name="flags"></param>
        /// <param name="virusFlags"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch what might happen - verify the protocol...")]
        public void ReportSessionResult(IOperationContext context, Guid computerGUID, int sessionId, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);

             try
            {
                _log.DebugFormat("Reporting session result (node: {0}).", computerGUID);
                // Storage errors are logged, and the confirmation below is still attempted.
                _database.Events.SaveSessionResult(sessionId, computerGUID, pfTime, path, virus, type, error, flags, virusFlags);
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected error while processing session result report.", ex);
            }

            try
            {
                // Confirms by session number and path whether or not the result was stored.
                context.ZalrivoEngine.SessionResultConfirmation(context, sessionId, path);
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected error while trying to confirm session result report.", ex);
            }
        }

       /// <summary>
        /// Report session status change (start, finish, pause,...)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="providerName"></param>
        /// <param name="status"></param>
        /// <param name="lastScan"></param>
        /// <param name="lastInf"></param>
        /// <param name="numOfScanned"></param>
        /// <param name="numOfInfected"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Log and continue.")]
        public void ReportProviderStatus(IOperationContext context, Guid computerGUID, string providerName, int status, string lastScan, string lastInf, int numOfScanned, int numOfInfected)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
            // Report call for status of provider engine...
            try
            {
                // Report results...
                _log.DebugFormat("ReportProviderStatus received ({0}, {1}).", computerGUID, providerName);
                // Only the status code is stored, keyed by node and provider name; no confirmation
                // goes back to the engine.
                _database.Events.SaveProviderStatus(computerGUID, providerName, status);
            }
            catch (Exception ex)
            {
               _log.Error("Unexpected error in ReportProviderStatus.", ex);
            }
        }

        /// <summary>
        /// Report provider result...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="providerName"></param>
        /// <param name="pfTime"></param>
        /// <param name="path"></param>
        /// <param name="virus"></param>
        /// <param name="type"></param>
        /// <param name="error"></param>
        /// <param name="flags"></param>
        /// <param name="virusFlags"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Log and continue.")]
        public void ReportProviderResult(IOperationContext context, Guid computerGUID, string providerName, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
            // Report call of new virus...
            try
            {
                // A storage failure is logged, and the engine still receives the confirmation
                // below.
                _database.Events.SaveProviderResult(computerGUID, providerName, pfTime, path, virus, type, error, flags, virusFlags);
            }
            catch (Exception ex)
            {
                _log.Error("Error occured in ReportProviderResult", ex);
            }

            try
            {
                context.ZalrivoEngine.ProviderResultConfirmation(context, providerName, path);
            }
            catch (Exception ex)
            {
                _log.Error("Unexpected error while trying to provider session result report.", ex);
            }
        }

        /// <summary>
        /// Report creation of a scan session...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="taskGuid"></param>
        public void TaskCreateConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        /// <summary>
        /// Report user request on deletion of the scan task.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="taskGuid"></param>
        public void TaskDeleteConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        /// <summary>
        /// Reports operating system version...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="computerGUID"></param>
        /// <param name="productType"></param>
        public void ReportOSVersion(IOperationContext context, Guid computerGUID, int majorVersion, int minorVersion, int buildNumber,
	                                int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType)
        {
            // Logged before keep-alive, so the report appears in the log even when the keep-alive
            // then fails.
            _log.DebugFormat("Reported OS version (Node: {0}, Version: {1}.{2}.{3}, PlatformID: {4})", computerGUID, majorVersion, minorVersion, buildNumber, platformId);

            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);

            // Report op. system details...
            Guid osGuid = _database.ComputerCatalogDatabase.SaveComputerOs(computerGUID, majorVersion, minorVersion, buildNumber,
                                            platformId, csdVersion, servicePackMajor, servicePackMinor, suiteMask, productType);

            // An empty id from the database means no OS record was saved, and the node cache is
            // left unchanged.
            if(osGuid != Guid.Empty)
            {
                _nodeCache.UpdateOperatingSystem(computerGUID, osGuid);
            }
        }

        
        public void NotifyProviderStatusHistory(IOperationContext context, DateTime start, int type, Guid computerGUID, string providerName, int numOfScanned, int numOfInfected)
        {
            EngineKeepAlive(context.ZalrivoEngine);
            // History goes to the engine's proxy context; reports from engines without one are
            // dropped.
            var providerContext = _engineVisitor.GetEngineProxyContext(context.ZalrivoEngine);
            if (providerContext != null)
            {
                providerContext.ProviderStatusResponse(start, type, computerGUID, providerName, numOfScanned, numOfInfected);
            }
        }


        public void NotifyProviderStatusHistory2(IOperationContext context, int type, Guid computerGUID, string providerName, string data)
        {
            EngineKeepAlive(context.ZalrivoEngine);
            var providerContext = _engineVisitor.GetEngineProxyContext(context.ZalrivoEngine);
            if (providerContext != null)
            {
                // Batch form of the history above: the data string is handed to the proxy context
                // unparsed.
                providerContext.ProviderStatusResponseBatch(type, computerGUID, providerName, data);
            }
        }
        
        #region Confirmations

        /// <summary>
        /// Confirmations carry nothing to store; they only keep the engine registered as alive.
        /// </summary>
        public void ScanStartConfirmation(IOperationContext context, Guid taskGuid)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        public void StopScanConfirmation(IOperationContext context, Guid taskGUID)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        public void PauseScanConfirmation(IOperationContext context, Guid taskGUID)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        public void ResumeScanConfirmation(IOperationContext context, Guid taskGUID)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        public void ProviderStartConfirmation(IOperationContext context, string providerName)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        public void ProviderStopConfirmation(IOperationContext context, string providerName)
        {
            // Keep the context alive...
            EngineKeepAlive(context.ZalrivoEngine);
        }

        #endregion // Confirmations

        #endregion // INotifyZalrivoEngine implementation
    }
}
