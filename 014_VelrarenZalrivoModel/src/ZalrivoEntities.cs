/*
 * Gives Entity Framework access to the Zalrivo container through an ObjectContext, with one lazily
 * created ObjectSet property per entity set. All three constructors pass the same container name
 * to the base class and then call Initialize, which turns off proxy creation and hooks
 * ObjectMaterialized. When a query loads an entity that implements IObjectWithChangeTracker, the
 * handler marks it unchanged, puts back the tracking-enabled flag it had before, and then passes
 * it to StoreReferenceKeyValues. Each ObjectSet property stores its set in a private field the
 * first time it is read, so later reads on the same context return that same instance.
 */
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;

namespace Velraren.Zalrivo.Model
{
    #region Contexts
    
    public class ZalrivoEntities : ObjectContext
    {
        /// <summary>
        /// The "name=" form tells Entity Framework to look up a connection string of that name in
        /// the application configuration, instead of parsing this text as a full connection string.
        /// </summary>
        public const string ConnectionString = "name=ZalrivoEntities";
        /// <summary>
        /// Every constructor passes this as the default container, so the entity set names given to
        /// CreateObjectSet below are resolved inside it.
        /// </summary>
        public const string ContainerName = "ZalrivoEntities";
    
        #region Constructors
        
        /// <summary>
        /// Uses the configured connection named ZalrivoEntities.
        /// </summary>
        public ZalrivoEntities()
            : base(ConnectionString, ContainerName)
        {
    		// Each constructor must end with this call; a context built without it would create
    		// proxies and would not reset the state of loaded entities.
    		Initialize();
        }
    
        /// <summary>
        /// The argument can be a full entity connection string or another "name=" reference, but
        /// the container is always ContainerName.
        /// </summary>
        public ZalrivoEntities(string connectionString)
            : base(connectionString, ContainerName)
        {
    		Initialize();
        }
    
        /// <summary>
        /// Builds the context over a connection the caller already has, with the same container and
        /// the same initialization as the other constructors.
        /// </summary>
        public ZalrivoEntities(EntityConnection connection)
            : base(connection, ContainerName)
        {
    		Initialize();
    	}
        
    	/// <summary>
    	/// Shared setup for all constructors, so every instance loads entities the same way
    	/// whichever connection source it was given.
    	/// </summary>
    	private void Initialize()
    	{
            // With proxies off, materialized objects are instances of the declared entity classes
            // rather than runtime-generated subclasses, so their change tracking comes only from
            // the entity's own tracker.
            this.ContextOptions.ProxyCreationEnabled = false;
    		// Raised once for each object the context creates from query results, after its
    		// properties have been filled from the store.
    		this.ObjectMaterialized += HandleObjectMaterialized;
    	}
        
    	private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
    	{
    		// Entities that do not implement the interface fall through untouched: no state reset
    		// and no key values stored.
    		var entity = e.Entity as IObjectWithChangeTracker;
    		if (entity != null)
    		{
    			// The flag is read before MarkAsUnchanged so the finally block can write it back,
    			// whatever MarkAsUnchanged does to it. For example, an entity loaded with tracking
    			// off (false) leaves the handler with tracking still off.
    			bool changeTrackingEnabled = entity.ChangeTracker.ChangeTrackingEnabled;
    			try
    			{
    				entity.MarkAsUnchanged();
    			}
    			finally
    			{
    				// Runs even when MarkAsUnchanged throws, so the tracking setting is restored
    				// before the exception leaves the handler.
    				entity.ChangeTracker.ChangeTrackingEnabled = changeTrackingEnabled;
    			}
    			// Reached only if MarkAsUnchanged succeeded; if it threw, the exception propagates
    			// after the flag is restored and this call is skipped for that entity.
    			this.StoreReferenceKeyValues(entity);
    		}
    	}
        #endregion
        #region ObjectSet Properties
        
        /// <summary>
        /// Stays null until Configurations is first read; every property below uses the same
        /// cache-on-first-read field pattern.
        /// </summary>
        private ObjectSet<Configuration> _configurations;
        public ObjectSet<Configuration> Configurations
        {
            // The first read finds the field null, creates the set, stores it and returns it; any
            // later read returns the stored set without calling CreateObjectSet again. The string
            // must match an entity set name in the container.
            get { return  _configurations ?? (_configurations = CreateObjectSet<Configuration>("Configurations")); }
        }
        
        private ObjectSet<Granularity> _granularities;
        public ObjectSet<Granularity> Granularities
        {
            get { return  _granularities ?? (_granularities = CreateObjectSet<Granularity>("Granularities")); }
        }
        
        private ObjectSet<Job> _jobs;
        public ObjectSet<Job> Jobs
        {
            get { return  _jobs ?? (_jobs = CreateObjectSet<Job>("Jobs")); }
        }
        
        private ObjectSet<LoginAuditTrail> _loginAuditTrails;
        public ObjectSet<LoginAuditTrail> LoginAuditTrails
        {
            get { return  _loginAuditTrails ?? (_loginAuditTrails = CreateObjectSet<LoginAuditTrail>("LoginAuditTrails")); }
        }
        
        private ObjectSet<NativeProperty> _nativeProperties;
        public ObjectSet<NativeProperty> NativeProperties
        {
            get { return  _nativeProperties ?? (_nativeProperties = CreateObjectSet<NativeProperty>("NativeProperties")); }
        }
        
        private ObjectSet<NodeGroup> _nodeGroups;
        public ObjectSet<NodeGroup> NodeGroups
        {
            get { return  _nodeGroups ?? (_nodeGroups = CreateObjectSet<NodeGroup>("NodeGroups")); }
        }
        
        /// <summary>
        /// Node and NodeGroup have separate sets, so each is queried and added through its own
        /// property.
        /// </summary>
        private ObjectSet<Node> _nodes;
        public ObjectSet<Node> Nodes
        {
            get { return  _nodes ?? (_nodes = CreateObjectSet<Node>("Nodes")); }
        }
        
        /// <summary>
        /// OperatingSystem is the name of a type in this model's namespace, so references here
        /// resolve to that entity type.
        /// </summary>
        private ObjectSet<OperatingSystem> _operatingSystems;
        public ObjectSet<OperatingSystem> OperatingSystems
        {
            get { return  _operatingSystems ?? (_operatingSystems = CreateObjectSet<OperatingSystem>("OperatingSystems")); }
        }
        
        /// <summary>
        /// Path here is this model's Path entity, resolved through the model namespace like every
        /// other set type in this class.
        /// </summary>
        private ObjectSet<Path> _paths;
        public ObjectSet<Path> Paths
        {
            get { return  _paths ?? (_paths = CreateObjectSet<Path>("Paths")); }
        }
        
        private ObjectSet<ScanResult> _scanResults;
        public ObjectSet<ScanResult> ScanResults
        {
            get { return  _scanResults ?? (_scanResults = CreateObjectSet<ScanResult>("ScanResults")); }
        }
        
        private ObjectSet<ScanSession> _scanSessions;
        public ObjectSet<ScanSession> ScanSessions
        {
            get { return  _scanSessions ?? (_scanSessions = CreateObjectSet<ScanSession>("ScanSessions")); }
        }
        
        private ObjectSet<Shield> _shields;
        public ObjectSet<Shield> Shields
        {
            get { return  _shields ?? (_shields = CreateObjectSet<Shield>("Shields")); }
        }
        
        private ObjectSet<ScheduleItem> _scheduleItems;
        public ObjectSet<ScheduleItem> ScheduleItems
        {
            get { return  _scheduleItems ?? (_scheduleItems = CreateObjectSet<ScheduleItem>("ScheduleItems")); }
        }
        
        private ObjectSet<SystemMessage> _systemMessages;
        public ObjectSet<SystemMessage> SystemMessages
        {
            get { return  _systemMessages ?? (_systemMessages = CreateObjectSet<SystemMessage>("SystemMessages")); }
        }
        
        private ObjectSet<TaskType> _taskTypes;
        public ObjectSet<TaskType> TaskTypes
        {
            get { return  _taskTypes ?? (_taskTypes = CreateObjectSet<TaskType>("TaskTypes")); }
        }
        
        private ObjectSet<User> _users;
        public ObjectSet<User> Users
        {
            get { return  _users ?? (_users = CreateObjectSet<User>("Users")); }
        }
        
        private ObjectSet<VpsVersion> _vpsVersions;
        public ObjectSet<VpsVersion> VpsVersions
        {
            get { return  _vpsVersions ?? (_vpsVersions = CreateObjectSet<VpsVersion>("VpsVersions")); }
        }
        
        private ObjectSet<ProviderResult> _providerResults;
        public ObjectSet<ProviderResult> ProviderResults
        {
            get { return  _providerResults ?? (_providerResults = CreateObjectSet<ProviderResult>("ProviderResults")); }
        }
        
        /// <summary>
        /// Unlike most sets, the field, the property and the entity set name are all singular and
        /// match the type name.
        /// </summary>
        private ObjectSet<ProviderStatus> _providerStatus;
        public ObjectSet<ProviderStatus> ProviderStatus
        {
            // "ProviderStatus" has no plural form, so a lookup written with a plural name would
            // not match this set.
            get { return  _providerStatus ?? (_providerStatus = CreateObjectSet<ProviderStatus>("ProviderStatus")); }
        }
        
        private ObjectSet<HelpStep> _helpSteps;
        public ObjectSet<HelpStep> HelpSteps
        {
            get { return  _helpSteps ?? (_helpSteps = CreateObjectSet<HelpStep>("HelpSteps")); }
        }
        
        private ObjectSet<CommandQueue> _commandQueues;
        public ObjectSet<CommandQueue> CommandQueues
        {
            get { return  _commandQueues ?? (_commandQueues = CreateObjectSet<CommandQueue>("CommandQueues")); }
        }
        
        private ObjectSet<Report> _reports;
        public ObjectSet<Report> Reports
        {
            get { return  _reports ?? (_reports = CreateObjectSet<Report>("Reports")); }
        }
        
        private ObjectSet<ReportFile> _reportFiles;
        public ObjectSet<ReportFile> ReportFiles
        {
            get { return  _reportFiles ?? (_reportFiles = CreateObjectSet<ReportFile>("ReportFiles")); }
        }
        
        private ObjectSet<ProgramVersion> _programVersions;
        public ObjectSet<ProgramVersion> ProgramVersions
        {
            get { return  _programVersions ?? (_programVersions = CreateObjectSet<ProgramVersion>("ProgramVersions")); }
        }
        
        private ObjectSet<ResourceString> _resourceStrings;
        public ObjectSet<ResourceString> ResourceStrings
        {
            get { return  _resourceStrings ?? (_resourceStrings = CreateObjectSet<ResourceString>("ResourceStrings")); }
        }
        
        private ObjectSet<JobNodeSession> _jobNodeSessions;
        public ObjectSet<JobNodeSession> JobNodeSessions
        {
            get { return  _jobNodeSessions ?? (_jobNodeSessions = CreateObjectSet<JobNodeSession>("JobNodeSessions")); }
        }
        
        /// <summary>
        /// JobSession and JobNodeSession have separate sets, so loading one does not fill the other
        /// unless a query asks for it.
        /// </summary>
        private ObjectSet<JobSession> _jobSessions;
        public ObjectSet<JobSession> JobSessions
        {
            get { return  _jobSessions ?? (_jobSessions = CreateObjectSet<JobSession>("JobSessions")); }
        }
        
        private ObjectSet<SystemMessageArgument> _systemMessageArguments;
        public ObjectSet<SystemMessageArgument> SystemMessageArguments
        {
            get { return  _systemMessageArguments ?? (_systemMessageArguments = CreateObjectSet<SystemMessageArgument>("SystemMessageArguments")); }
        }
        
        private ObjectSet<LicenseHistory> _licenseHistories;
        public ObjectSet<LicenseHistory> LicenseHistories
        {
            get { return  _licenseHistories ?? (_licenseHistories = CreateObjectSet<LicenseHistory>("LicenseHistories")); }
        }
        
        private ObjectSet<QueuedMessage> _queuedMessages;
        public ObjectSet<QueuedMessage> QueuedMessages
        {
            get { return  _queuedMessages ?? (_queuedMessages = CreateObjectSet<QueuedMessage>("QueuedMessages")); }
        }
        
        private ObjectSet<ComputerAuditTrail> _computerAuditTrails;
        public ObjectSet<ComputerAuditTrail> ComputerAuditTrails
        {
            get { return  _computerAuditTrails ?? (_computerAuditTrails = CreateObjectSet<ComputerAuditTrail>("ComputerAuditTrails")); }
        }
        
        private ObjectSet<NodeLoginRequest> _nodeLoginRequests;
        public ObjectSet<NodeLoginRequest> NodeLoginRequests
        {
            get { return  _nodeLoginRequests ?? (_nodeLoginRequests = CreateObjectSet<NodeLoginRequest>("NodeLoginRequests")); }
        }
        
        /// <summary>
        /// ProviderStatusSnapshot has a set of its own, apart from ProviderStatus, and is queried
        /// through this property.
        /// </summary>
        private ObjectSet<ProviderStatusSnapshot> _providerStatusSnapshots;
        public ObjectSet<ProviderStatusSnapshot> ProviderStatusSnapshots
        {
            get { return  _providerStatusSnapshots ?? (_providerStatusSnapshots = CreateObjectSet<ProviderStatusSnapshot>("ProviderStatusSnapshots")); }
        }
        
        private ObjectSet<VelrarenComponent> _velrarenComponents;
        public ObjectSet<VelrarenComponent> VelrarenComponents
        {
            // This last set follows the same rule as the others: it is created on first read and
            // reused for the lifetime of this context instance.
            get { return  _velrarenComponents ?? (_velrarenComponents = CreateObjectSet<VelrarenComponent>("VelrarenComponents")); }
        }
        #endregion
    }

    #endregion
}
