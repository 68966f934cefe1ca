/*
 * Holds one node's stored fields and its links to a group, an operating system and the job, scan,
 * provider, command and message records tied to it, as a self-tracking entity that can pass
 * through a DataContract serializer. Most scalar setters go through OnPropertyChanged, which
 * raises PropertyChanged and moves the shared ObjectChangeTracker to Modified. Navigation setters
 * and collection-change handlers keep both ends of each link and the Guid keys in step, and they
 * log original values and collection additions and removals in that same tracker. The serializer
 * callbacks set an IsDeserializing flag that switches all of this syncing off while the graph is
 * rebuilt, and then turn tracking on. DataAnnotations on the properties drive a reflective
 * validator whose per-property results back IDataErrorInfo, while equality and hashing go by
 * FullName rather than NodeId.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using Velraren.Zalrivo.Model;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference = true makes the serializer write each object once and refer back to it after
    /// that. This lets the cycles between Node and its related objects survive a round trip, for
    /// example a ScanResult whose Node points back to this instance. The KnownType entries register
    /// the related entity types with the serializer alongside Node.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(QueuedMessage))]
    [KnownType(typeof(OperatingSystem))]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(ScanSession))]
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ProviderStatus))]
    [KnownType(typeof(CommandQueue))]
    [KnownType(typeof(JobNodeSession))]
    public class Node : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public global::System.Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // NodeId is the key, so once tracking is on a change is refused unless the
                    // object is still Added. A tracked node in any other state throws here, while
                    // a node whose tracking is off, or one still Added, can take any Guid.
                    // Assigning the Guid it already has never reaches this check.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'NodeId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private global::System.Guid _nodeId;
    
        /// <summary>
        /// Name is required and may be at most 20 characters, but these attributes are enforced
        /// only when ValidateProperty runs, not by the setter. Any string, including null, is
        /// stored and announced. The ErrorMessage values are passed back unchanged through the
        /// IDataErrorInfo indexer.
        /// </summary>
        [DataMember]
        [StringLength(20, MinimumLength = 0, ErrorMessage = "@L0573")]
        [Required(ErrorMessage = "@L0513")]
        public string Name
        {
            get { return _name; }
            set
            {
                // The inequality test skips the notification and the Modified transition when the
                // same text is assigned again. String != compares by value, so an equal copy of
                // the current text counts as no change.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        /// <summary>
        /// The description is optional and at most 50 characters once validated. MinimumLength 0
        /// lets an empty description pass.
        /// </summary>
        [DataMember]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "@L0574")]
        public string NodeDescription
        {
            get { return _nodeDescription; }
            set
            {
                if (_nodeDescription != value)
                {
                    _nodeDescription = value;
                    OnPropertyChanged("NodeDescription");
                }
            }
        }
        private string _nodeDescription;
    
        [DataMember]
        public string VpsVersion
        {
            get { return _vpsVersion; }
            set
            {
                if (_vpsVersion != value)
                {
                    _vpsVersion = value;
                    OnPropertyChanged("VpsVersion");
                }
            }
        }
        private string _vpsVersion;
    
        [DataMember]
        public string ProgramVersion
        {
            get { return _programVersion; }
            set
            {
                if (_programVersion != value)
                {
                    _programVersion = value;
                    OnPropertyChanged("ProgramVersion");
                }
            }
        }
        private string _programVersion;
    
        /// <summary>
        /// Null means no sighting is recorded. GetCurrentNodeStatus treats null as older than any
        /// criteria date.
        /// </summary>
        [DataMember]
        public global::System.Nullable<global::System.DateTime> LastSeen
        {
            get { return _lastSeen; }
            set
            {
                if (_lastSeen != value)
                {
                    _lastSeen = value;
                    OnPropertyChanged("LastSeen");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _lastSeen;
    
        /// <summary>
        /// Unlike the properties around it, this auto-property raises no PropertyChanged and leaves
        /// the tracker state alone. Assigning only this value therefore does not mark the node
        /// Modified.
        /// </summary>
        [DataMember]
        public DateTime VpsLastUpdate { get; set; }

        [DataMember]
        public bool VelrarenEnabled
        {
            get { return _velrarenEnabled; }
            set
            {
                if (_velrarenEnabled != value)
                {
                    _velrarenEnabled = value;
                    OnPropertyChanged("VelrarenEnabled");
                }
            }
        }
        private bool _velrarenEnabled;
    
        [DataMember]
        public global::System.Guid OwnerGroupId
        {
            get { return _ownerGroupId; }
            set
            {
                if (_ownerGroupId != value)
                {
                    // The old Guid is handed to the tracker before anything else changes. If an
                    // attached NodeGroup has a different id from the new value, it is detached
                    // first, and FixupNodeGroup then removes this node from that group's Nodes.
                    // For example, with group G1 attached and OwnerGroupId set to G2's id,
                    // NodeGroup becomes null, the node leaves G1.Nodes, and only then is the new
                    // Guid stored.
                    ChangeTracker.RecordOriginalValue("OwnerGroupId", _ownerGroupId);
                    // The mismatch check is skipped while the serializer is filling members. This
                    // keeps an attached group from being cleared just because its id and this key
                    // have not been matched up yet.
                    if (!IsDeserializing)
                    {
                        if (NodeGroup != null && NodeGroup.NodeGroupId != value)
                        {
                            NodeGroup = null;
                        }
                    }
                    _ownerGroupId = value;
                    OnPropertyChanged("OwnerGroupId");
                }
            }
        }
        private global::System.Guid _ownerGroupId;
    
        /// <summary>
        /// Deleted is a plain flag that goes through the normal scalar change path. Setting it does
        /// not move the tracker to Deleted and does not clear any relationships; only
        /// HandleObjectStateChanging does that.
        /// </summary>
        [DataMember]
        public bool Deleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }
        private bool _deleted;
    
        [DataMember]
        public global::System.Guid OperatingSystemId
        {
            get { return _operatingSystemId; }
            set
            {
                if (_operatingSystemId != value)
                {
                    // This follows the same pattern as OwnerGroupId: record the old id, drop an
                    // attached OperatingSystem whose OsId no longer matches, then store the value.
                    // FixupOperatingSystem writes OsId back through this setter, and because the
                    // ids then match, nothing is dropped.
                    ChangeTracker.RecordOriginalValue("OperatingSystemId", _operatingSystemId);
                    if (!IsDeserializing)
                    {
                        if (OperatingSystem != null && OperatingSystem.OsId != value)
                        {
                            OperatingSystem = null;
                        }
                    }
                    _operatingSystemId = value;
                    OnPropertyChanged("OperatingSystemId");
                }
            }
        }
        private global::System.Guid _operatingSystemId;
    
        /// <summary>
        /// IsNew is a nullable bool, so null is a third state distinct from false and is compared
        /// as such by the != test.
        /// </summary>
        [DataMember]
        public global::System.Nullable<bool> IsNew
        {
            get { return _isNew; }
            set
            {
                if (_isNew != value)
                {
                    _isNew = value;
                    OnPropertyChanged("IsNew");
                }
            }
        }
        private global::System.Nullable<bool> _isNew;
    
        [DataMember]
        public global::System.Nullable<bool> Ignore
        {
            get { return _ignore; }
            set
            {
                if (_ignore != value)
                {
                    _ignore = value;
                    OnPropertyChanged("Ignore");
                }
            }
        }
        private global::System.Nullable<bool> _ignore;
    
        /// <summary>
        /// The status is stored as a nullable int for persistence. NodeStatusEnum reads and writes
        /// it as the enum, with null mapped to Unknown.
        /// </summary>
        [DataMember]
        public global::System.Nullable<int> NodeStatus
        {
            get { return _nodeStatus; }
            set
            {
                if (_nodeStatus != value)
                {
                    _nodeStatus = value;
                    OnPropertyChanged("NodeStatus");
                }
            }
        }
        private global::System.Nullable<int> _nodeStatus;
    
        [DataMember]
        public string LastSeenIp
        {
            get { return _lastSeenIp; }
            set
            {
                if (_lastSeenIp != value)
                {
                    _lastSeenIp = value;
                    OnPropertyChanged("LastSeenIp");
                }
            }
        }
        private string _lastSeenIp;
    
        /// <summary>
        /// Like VpsLastUpdate, this auto-property raises nothing. The two-argument constructor sets
        /// it to true, while the parameterless constructor leaves it false.
        /// </summary>
        [DataMember]
        public bool AutoDiscoveryEnabled { get; set; }

    
        [DataMember]
        public string ProgramType
        {
            get { return _programType; }
            set
            {
                if (_programType != value)
                {
                    _programType = value;
                    OnPropertyChanged("ProgramType");
                }
            }
        }
        private string _programType;
    
        /// <summary>
        /// FullName is required and must have the shape of a DNS host name: dot-separated labels of
        /// 1 to 63 ASCII letters, digits or hyphens, none starting or ending with a hyphen. For
        /// example "pc-1.lan" passes, while "-pc.lan", "pc..lan" and "pc_1" fail. NormalizeFullName
        /// can still return strings such as "a..b" that fail this pattern.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "@L0992")]
        [RegularExpression("^([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9])(\\.([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9]))*$", ErrorMessage = "@L0993")]
        public string FullName
        {
            get { return _fullName; }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    OnPropertyChanged("FullName");
                }
            }
        }
        private string _fullName;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public NodeGroup NodeGroup
        {
            get { return _nodeGroup; }
            set
            {
                if (!ReferenceEquals(_nodeGroup, value))
                {
                    // Only a different reference counts as a change. The old group is kept so that
                    // FixupNodeGroup can take this node out of that group's Nodes and record it as
                    // the original value. The notification goes through
                    // OnNavigationPropertyChanged, which leaves the tracker state alone; the
                    // OwnerGroupId write inside the fixup marks the node Modified when the id
                    // actually changes.
                    var previousValue = _nodeGroup;
                    _nodeGroup = value;
                    FixupNodeGroup(previousValue);
                    OnNavigationPropertyChanged("NodeGroup");
                }
            }
        }
        private NodeGroup _nodeGroup;
    
        [DataMember]
        public OperatingSystem OperatingSystem
        {
            get { return _operatingSystem; }
            set
            {
                if (!ReferenceEquals(_operatingSystem, value))
                {
                    // The previous operating system is passed to FixupOperatingSystem for
                    // original-value recording only. No collection on the OperatingSystem side is
                    // touched.
                    var previousValue = _operatingSystem;
                    _operatingSystem = value;
                    FixupOperatingSystem(previousValue);
                    OnNavigationPropertyChanged("OperatingSystem");
                }
            }
        }
        private OperatingSystem _operatingSystem;
    
        [DataMember]
        public TrackableCollection<ScanResult> ScanResults
        {
            // The collection is created lazily with FixupScanResults attached, so this getter
            // never returns null. Every Add, Remove or Clear on it therefore passes through the
            // fixup.
            get
            {
                if (_scanResults == null)
                {
                    _scanResults = new TrackableCollection<ScanResult>();
                    _scanResults.CollectionChanged += FixupScanResults;
                }
                return _scanResults;
            }
            set
            {
                if (!ReferenceEquals(_scanResults, value))
                {
                    // The whole collection can be replaced only while tracking is off. The handler
                    // moves from the old instance to the new one. Items already inside a supplied
                    // collection get no fixup, because no change event is raised for them.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scanResults != null)
                    {
                        _scanResults.CollectionChanged -= FixupScanResults;
                    }
                    _scanResults = value;
                    if (_scanResults != null)
                    {
                        _scanResults.CollectionChanged += FixupScanResults;
                    }
                    OnNavigationPropertyChanged("ScanResults");
                }
            }
        }
        private TrackableCollection<ScanResult> _scanResults;
    
        [DataMember]
        public TrackableCollection<ScanSession> ScanSessions
        {
            // This collection follows the same lazy creation and replacement rules as ScanResults,
            // with FixupScanSessions as its handler.
            get
            {
                if (_scanSessions == null)
                {
                    _scanSessions = new TrackableCollection<ScanSession>();
                    _scanSessions.CollectionChanged += FixupScanSessions;
                }
                return _scanSessions;
            }
            set
            {
                if (!ReferenceEquals(_scanSessions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scanSessions != null)
                    {
                        _scanSessions.CollectionChanged -= FixupScanSessions;
                    }
                    _scanSessions = value;
                    if (_scanSessions != null)
                    {
                        _scanSessions.CollectionChanged += FixupScanSessions;
                    }
                    OnNavigationPropertyChanged("ScanSessions");
                }
            }
        }
        private TrackableCollection<ScanSession> _scanSessions;
    
        [DataMember]
        public TrackableCollection<Job> Jobs
        {
            // Jobs follows the same rules as ScanResults, but its handler keeps the many-to-many
            // link with Job.TargetNodes instead of setting a single back-reference.
            get
            {
                if (_jobs == null)
                {
                    _jobs = new TrackableCollection<Job>();
                    _jobs.CollectionChanged += FixupJobs;
                }
                return _jobs;
            }
            set
            {
                if (!ReferenceEquals(_jobs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_jobs != null)
                    {
                        _jobs.CollectionChanged -= FixupJobs;
                    }
                    _jobs = value;
                    if (_jobs != null)
                    {
                        _jobs.CollectionChanged += FixupJobs;
                    }
                    OnNavigationPropertyChanged("Jobs");
                }
            }
        }
        private TrackableCollection<Job> _jobs;
    
        [DataMember]
        public TrackableCollection<ProviderResult> ProviderResults
        {
            // ProviderResults follows the same lazy creation and tracking-off replacement rule,
            // handled by FixupProviderResults.
            get
            {
                if (_providerResults == null)
                {
                    _providerResults = new TrackableCollection<ProviderResult>();
                    _providerResults.CollectionChanged += FixupProviderResults;
                }
                return _providerResults;
            }
            set
            {
                if (!ReferenceEquals(_providerResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged -= FixupProviderResults;
                    }
                    _providerResults = value;
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged += FixupProviderResults;
                    }
                    OnNavigationPropertyChanged("ProviderResults");
                }
            }
        }
        private TrackableCollection<ProviderResult> _providerResults;
    
        [DataMember]
        public TrackableCollection<ProviderStatus> ProviderStatus
        {
            // The collection is named ProviderStatus like its element type. Its rules match
            // ScanResults, with FixupProviderStatus as its handler.
            get
            {
                if (_providerStatus == null)
                {
                    _providerStatus = new TrackableCollection<ProviderStatus>();
                    _providerStatus.CollectionChanged += FixupProviderStatus;
                }
                return _providerStatus;
            }
            set
            {
                if (!ReferenceEquals(_providerStatus, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged -= FixupProviderStatus;
                    }
                    _providerStatus = value;
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged += FixupProviderStatus;
                    }
                    OnNavigationPropertyChanged("ProviderStatus");
                }
            }
        }
        private TrackableCollection<ProviderStatus> _providerStatus;
    
        [DataMember]
        public TrackableCollection<CommandQueue> CommandQueues
        {
            // CommandQueues follows the same lazy creation and tracking-off replacement rule,
            // handled by FixupCommandQueues.
            get
            {
                if (_commandQueues == null)
                {
                    _commandQueues = new TrackableCollection<CommandQueue>();
                    _commandQueues.CollectionChanged += FixupCommandQueues;
                }
                return _commandQueues;
            }
            set
            {
                if (!ReferenceEquals(_commandQueues, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_commandQueues != null)
                    {
                        _commandQueues.CollectionChanged -= FixupCommandQueues;
                    }
                    _commandQueues = value;
                    if (_commandQueues != null)
                    {
                        _commandQueues.CollectionChanged += FixupCommandQueues;
                    }
                    OnNavigationPropertyChanged("CommandQueues");
                }
            }
        }
        private TrackableCollection<CommandQueue> _commandQueues;
    
        [DataMember]
        public TrackableCollection<JobNodeSession> JobNodeSessions
        {
            // JobNodeSessions follows the same lazy creation and tracking-off replacement rule,
            // handled by FixupJobNodeSessions.
            get
            {
                if (_jobNodeSessions == null)
                {
                    _jobNodeSessions = new TrackableCollection<JobNodeSession>();
                    _jobNodeSessions.CollectionChanged += FixupJobNodeSessions;
                }
                return _jobNodeSessions;
            }
            set
            {
                if (!ReferenceEquals(_jobNodeSessions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_jobNodeSessions != null)
                    {
                        _jobNodeSessions.CollectionChanged -= FixupJobNodeSessions;
                    }
                    _jobNodeSessions = value;
                    if (_jobNodeSessions != null)
                    {
                        _jobNodeSessions.CollectionChanged += FixupJobNodeSessions;
                    }
                    OnNavigationPropertyChanged("JobNodeSessions");
                }
            }
        }
        private TrackableCollection<JobNodeSession> _jobNodeSessions;
    
        [DataMember]
        public TrackableCollection<QueuedMessage> QueuedMessages
        {
            // QueuedMessages follows the same lazy creation and tracking-off replacement rule,
            // handled by FixupQueuedMessages.
            get
            {
                if (_queuedMessages == null)
                {
                    _queuedMessages = new TrackableCollection<QueuedMessage>();
                    _queuedMessages.CollectionChanged += FixupQueuedMessages;
                }
                return _queuedMessages;
            }
            set
            {
                if (!ReferenceEquals(_queuedMessages, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_queuedMessages != null)
                    {
                        _queuedMessages.CollectionChanged -= FixupQueuedMessages;
                    }
                    _queuedMessages = value;
                    if (_queuedMessages != null)
                    {
                        _queuedMessages.CollectionChanged += FixupQueuedMessages;
                    }
                    OnNavigationPropertyChanged("QueuedMessages");
                }
            }
        }
        private TrackableCollection<QueuedMessage> _queuedMessages;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Any scalar change marks the object Modified, but the Added and Deleted states are kept.
        /// For example, an Unchanged node whose Name changes becomes Modified, while an Added node
        /// stays Added. The event is raised afterwards with the given name.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
    
        /// <summary>
        /// Navigation changes only notify listeners. Their tracking lives in OriginalValues and in
        /// the collection add and remove records that the fixup methods write.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly over a private field-like event. Listeners must
        /// subscribe through an INotifyPropertyChanged reference, and the class raises it through
        /// _propertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// The tracker is serialized with the entity, so its state travels along. The getter
        /// creates a tracker on first use, and both accessors keep HandleObjectStateChanging
        /// attached only to the current tracker, so a replaced tracker stops driving this node.
        /// Setting null is accepted, and the next read then creates a fresh tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// When the tracker reports a move to Deleted, every relationship is cleared. As a result
        /// no group, job or child record keeps this node in its links.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Deserialization Methods
    
        /// <summary>
        /// The serializer calls this before it assigns any member. Every setter and fixup therefore
        /// sees IsDeserializing as true and skips relationship syncing until OnDeserializedMethod
        /// runs.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// The setter is private, so derived classes can read the flag but only the two callbacks
        /// here change it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// After all members are in place, the flag is cleared and tracking is switched on, so a
        /// deserialized node records changes at once. From this point, changing NodeId throws
        /// unless the node is Added, and replacing a whole collection throws.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        #endregion

        #region Navigation Property Fixup
    
        /// <summary>
        /// Properties are used instead of fields, so each reference cleared runs its fixup, which
        /// removes this node from the old group's Nodes. Each collection is created empty if it was
        /// never read. OwnerGroupId and OperatingSystemId keep their last values, because a null
        /// navigation writes no key.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
            NodeGroup = null;
            OperatingSystem = null;
            ScanResults.Clear();
            ScanSessions.Clear();
            Jobs.Clear();
            ProviderResults.Clear();
            ProviderStatus.Clear();
            CommandQueues.Clear();
            JobNodeSessions.Clear();
            QueuedMessages.Clear();
        }
    
        /// <summary>
        /// This keeps both ends of the group link and the key consistent. The node leaves the old
        /// group's Nodes, joins the new group's Nodes if it is missing, and copies NodeGroupId into
        /// OwnerGroupId. The Contains tests prevent duplicate entries and stop the recursion if the
        /// group's side assigns NodeGroup back.
        /// </summary>
        private void FixupNodeGroup(NodeGroup previousValue)
        {
            // During deserialization nothing is synced or recorded; the serialized values are kept
            // exactly as they arrive.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Nodes.Contains(this))
            {
                previousValue.Nodes.Remove(this);
            }
    
            if (NodeGroup != null)
            {
                if (!NodeGroup.Nodes.Contains(this))
                {
                    NodeGroup.Nodes.Add(this);
                }
                OwnerGroupId = NodeGroup.NodeGroupId;
            }
    
            // If the stored original group is the same reference as the new group, the change has
            // been undone and the entry is removed; otherwise the previous group is recorded. For
            // example, G1 to G2 records G1, and a later G2 to G1 finds G1 stored and equal, so no
            // group change is left pending.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("NodeGroup")
                    && (ChangeTracker.OriginalValues["NodeGroup"] == NodeGroup))
                {
                    ChangeTracker.OriginalValues.Remove("NodeGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("NodeGroup", previousValue);
                }
                // A newly attached group that is not yet tracked starts tracking here, so later
                // edits to it are recorded too.
                if (NodeGroup != null && !NodeGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    NodeGroup.StartTracking();
                }
            }
        }
    
        private void FixupOperatingSystem(OperatingSystem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Only the key is synced here. Setting OperatingSystem to null leaves
            // OperatingSystemId as it was, and the original-value bookkeeping below matches
            // FixupNodeGroup.
            if (OperatingSystem != null)
            {
                OperatingSystemId = OperatingSystem.OsId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("OperatingSystem")
                    && (ChangeTracker.OriginalValues["OperatingSystem"] == OperatingSystem))
                {
                    ChangeTracker.OriginalValues.Remove("OperatingSystem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OperatingSystem", previousValue);
                }
                if (OperatingSystem != null && !OperatingSystem.ChangeTracker.ChangeTrackingEnabled)
                {
                    OperatingSystem.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This runs on every change to ScanResults. Each added item gets this node as its Node,
        /// starts tracking if this node tracks, and is logged as an addition. A removed item loses
        /// its Node only if it still points here, so an item already moved to another node keeps
        /// that owner. A Replace event carries both NewItems and OldItems and goes through both
        /// loops.
        /// </summary>
        private void FixupScanResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ScanResult item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScanResults", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ScanResult item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScanResults", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to ScanSession items and recorded under the
        /// "ScanSessions" key.
        /// </summary>
        private void FixupScanSessions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ScanSession item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScanSessions", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ScanSession item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScanSessions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Jobs and Job.TargetNodes are two sides of one many-to-many link, so this adds or removes
        /// the node in the job's TargetNodes instead of setting a back-reference. The Contains
        /// tests keep the two sides from adding each other again if the job's collection reacts in
        /// turn.
        /// </summary>
        private void FixupJobs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Job item in e.NewItems)
                {
                    if (!item.TargetNodes.Contains(this))
                    {
                        item.TargetNodes.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Jobs", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Job item in e.OldItems)
                {
                    if (item.TargetNodes.Contains(this))
                    {
                        item.TargetNodes.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Jobs", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to ProviderResult items and logged under the
        /// "ProviderResults" key.
        /// </summary>
        private void FixupProviderResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ProviderResult item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderResults", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ProviderResult item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderResults", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to ProviderStatus items and logged under the
        /// "ProviderStatus" key.
        /// </summary>
        private void FixupProviderStatus(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ProviderStatus item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderStatus", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ProviderStatus item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderStatus", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to CommandQueue items and logged under the
        /// "CommandQueues" key.
        /// </summary>
        private void FixupCommandQueues(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (CommandQueue item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("CommandQueues", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (CommandQueue item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("CommandQueues", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to JobNodeSession items and logged under the
        /// "JobNodeSessions" key.
        /// </summary>
        private void FixupJobNodeSessions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (JobNodeSession item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("JobNodeSessions", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (JobNodeSession item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("JobNodeSessions", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// The steps match FixupScanResults, applied to QueuedMessage items and logged under the
        /// "QueuedMessages" key.
        /// </summary>
        private void FixupQueuedMessages(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (QueuedMessage item in e.NewItems)
                {
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("QueuedMessages", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (QueuedMessage item in e.OldItems)
                {
                    if (ReferenceEquals(item.Node, this))
                    {
                        item.Node = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("QueuedMessages", item);
                    }
                }
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// HasErrors is true when at least one property has stored errors. UpdateError stores only
        /// non-empty result sets, so any entry means a real failure.
        /// </summary>
        public bool HasErrors { get { return Errors.Values.Count > 0; } }
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                {
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }
                return _errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// The IDataErrorInfo lookup returns the first stored message for the property, or null
        /// when there is none. Messages are the raw ErrorMessage strings from the attributes.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null) return null;
                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// A property's errors are replaced, not merged. The old entry is removed, and the new set
        /// is stored only if it holds at least one result, so null or empty results just clear it.
        /// HasErrors is then announced through OnPropertyChanged, which also moves a tracked node
        /// that is not Added or Deleted to Modified.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool hadError = Errors.ContainsKey(propertyName);
            if (hadError) Errors.Remove(propertyName);
            if (errors != null && errors.Count() > 0) Errors.Add(propertyName, errors);
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// The property is found by name through reflection on the runtime type, its current value
        /// is read, and its DataAnnotations attributes are run through
        /// Validator.TryValidateProperty. An unknown name gives null instead of a list, and a
        /// write-only property is validated as null. For example, a 25-character Name yields one
        /// StringLength result, and a null Name yields the Required result.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            PropertyInfo prop = GetType().GetProperty(propertyName);
            object value = null;

            // error: member with name propertyName not found (programming error)
            if (prop == null)
                return null;

            // 1. Get value
            if (prop.CanRead)
                value = prop.GetValue(this, null);

            ValidationContext vc = new ValidationContext(this, null, null)
            {
                MemberName = propertyName
            };
            Validator.TryValidateProperty(value, vc, results);

            return results;
        }

        /// <summary>
        /// This validates and stores in one step, so the indexer and HasErrors reflect the latest
        /// check. It returns the same results to the caller.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        /// <summary>
        /// The object-level error is the first message stored under the empty-string key, so it is
        /// null unless an entry was stored under that key.
        /// </summary>
        string IDataErrorInfo.Error { get { return this[string.Empty]; } }

        #endregion

        #region IDatabaseEntity Members

        /// <summary>
        /// PrimaryKey exposes NodeId, boxed as object, as the IDatabaseEntity key.
        /// </summary>
        public object PrimaryKey
        {
            get { return this.NodeId; }
        }

        #endregion

        /// <summary>
        /// Gets all jobs
        /// </summary>
        public IEnumerable<Job> AllJobs
        {
            // A fresh list is built on every read, in this order: the node's own jobs, its group's
            // jobs, then GlobalJobs. Duplicates are kept, so a job assigned to both the node and
            // its group appears twice. Changing the returned list leaves the sources untouched.
            // GlobalJobs is not a DataMember, so it is not carried through serialization.
            get
            {
                // join all jobs
                List<Job> jobs = new List<Job>();
                // add node jobs
                if (Jobs != null)
                    jobs.AddRange(Jobs);

                // add this node's group Jobs
                if (NodeGroup != null && NodeGroup.Jobs != null)
                    jobs.AddRange(NodeGroup.Jobs);

                // get all global jobs
                if (GlobalJobs != null)
                    jobs.AddRange(GlobalJobs);


                return jobs;
            }
        }

        /// <summary>
        /// Gets or sets global jobs for this node
        /// </summary>
        public IEnumerable<Job> GlobalJobs { get; set; }

        /// <summary>
        /// Name is returned unchanged, so a node without a Name gives null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #region Equals / hash

        /// <summary>
        /// Two nodes are equal when their FullName strings are equal, comparing ordinally and
        /// case-sensitively, whatever their NodeId; two null FullNames are also equal. For example,
        /// "pc1.lan" matches "pc1.lan" but not "PC1.lan".
        /// </summary>
        public bool Equals(Node other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other._fullName, this._fullName);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must be Node, so an instance of a derived class never equals
            // a Node here, even with the same FullName.
            if (obj.GetType() != typeof(Node)) return false;
            return Equals((Node)obj);
        }
        /// <summary>
        /// The hash is taken from the lower-cased FullName, so names that differ only in case share
        /// a hash while Equals still tells them apart. A null FullName hashes to 0. Because the
        /// hash follows FullName, changing FullName while the node is a key in a hash-based
        /// collection leaves it under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (_fullName == null)
                return 0;
            return _fullName.ToLower().GetHashCode();
        }

        #endregion


        /// <summary>
        /// This is a typed view of NodeStatus: null reads as Unknown, and any stored int is cast
        /// without a range check. The setter writes through NodeStatus and then raises
        /// NodeStatusEnum itself. A real change therefore produces two notifications, and assigning
        /// the current value still raises NodeStatusEnum and marks the node Modified.
        /// </summary>
        public NodeStatusEnum NodeStatusEnum
        {
            get { return NodeStatus == null ? NodeStatusEnum.Unknown : (NodeStatusEnum)NodeStatus; }
            set
            {
                NodeStatus = (int)value;
                this.OnPropertyChanged("NodeStatusEnum");
            }
        }

        /// <summary>
        /// A node not seen after criteriaDate is reported as Unknown, whatever status it has
        /// stored; otherwise the stored status is returned. A null LastSeen becomes
        /// DateTime.MinValue and so always gives Unknown. For example, LastSeen five minutes after
        /// criteriaDate returns the stored status, while LastSeen exactly equal to criteriaDate
        /// gives Unknown, because the test is &lt;=.
        /// </summary>
        public NodeStatusEnum GetCurrentNodeStatus(DateTime criteriaDate)
        {
            if (LastSeen.GetValueOrDefault() <= criteriaDate) return NodeStatusEnum.Unknown;
            return NodeStatusEnum;
        }

        /// <summary>
        /// Keeps only the characters the FullName rule allows (ASCII letters, digits, '-' and '.')
        /// and drops dots at either end, so "pc1.example.com." becomes "pc1.example.com". Case is
        /// kept. Null gives null.
        /// </summary>
        public static string NormalizeFullName(string fullName)
        {
            if (fullName == null)
                return null;

            // The test uses explicit ASCII ranges, so accented and other non-ASCII letters are
            // dropped as well. Spaces, underscores and other symbols vanish with no replacement,
            // so " my_host.lan " becomes "myhost.lan".
            var allowed = fullName.Where(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '.');
            // Trim('.') removes every leading and trailing dot, so "..a.." gives "a". Inner runs
            // stay, so "a..b" is returned as it is. Input made only of dropped characters gives an
            // empty string.
            return new string(allowed.ToArray()).Trim('.');
        }

        private ObservableCollection<ProviderStatusSnapshot> _currentProviderStatuses;

        /// <summary>
        /// The collection is created lazily, so readers never get null. The setter raises the
        /// change on every assignment, even of the same instance, and so marks a tracked node
        /// Modified. Edits inside this collection have no fixup handler here and are not logged in
        /// the tracker, unlike the TrackableCollection properties.
        /// </summary>
        [DataMember]
        public ObservableCollection<ProviderStatusSnapshot> CurrentProviderStatuses
        {
            get
            {
                if (_currentProviderStatuses == null)
                    _currentProviderStatuses = new ObservableCollection<ProviderStatusSnapshot>();
                return _currentProviderStatuses;
            }
            set
            {
                _currentProviderStatuses = value;
                OnPropertyChanged("CurrentProviderStatuses");
            }
        }

        #region Constructors

        /// <summary>
        /// Each new node gets a fresh NodeId and the OperatingSystem type's UnknownOsId as its OS
        /// key. Both go through the tracked setters, so NodeId's key guard and the OS
        /// original-value recording apply here too.
        /// </summary>
        public Node()
        {
            NodeId = Guid.NewGuid();
            OperatingSystemId = OperatingSystem.UnknownOsId;
        }
        public Node(string name, string fullName)
            : this()
        {
            // Both arguments must be non-empty, and either failure throws the same message. Length
            // and host-name rules are not checked here; they are checked only by validation.
            if (String.IsNullOrEmpty(name)) throw new ArgumentException("Invalid node name supplied.");
            if (String.IsNullOrEmpty(fullName)) throw new ArgumentException("Invalid node name supplied.");

            this.Name = name;
            this.FullName = fullName;
            this.AutoDiscoveryEnabled = true;
        }

        /// <summary>
        /// Builds a new node instance whose full name equals its name
        /// </summary>
        public Node(string name)
            : this(name, name)
        {
        }

        #endregion
    }
}
