/*
 * Holds one node record and keeps it consistent with the entities it links to, for data-contract
 * serialization, self-tracked change recording and attribute-based validation. Scalar setters
 * raise change notification and mark the shared ObjectChangeTracker Modified. Reference and
 * collection setters go through Fixup methods, which update the other end of each link, keep the
 * foreign-key Guids in step and record original values or collection additions and removals.
 * Deserialization sets IsDeserializing, which turns those fixups off, and finishes by enabling
 * change tracking. Validation runs on request through GetErrors. Its results are kept per
 * property, and HasErrors, the indexer and IDataErrorInfo.Error read them back.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference = true makes the data-contract serializer keep object identity, so a graph where
    /// related entities point back to this node round-trips as one shared instance rather than
    /// duplicates. The KnownType list lets those related entity types appear in the serialized
    /// graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(CommandQueue))]
    [KnownType(typeof(JobNodeSession))]
    [KnownType(typeof(Job))]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(OperatingSystem))]
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ProviderStatus))]
    [KnownType(typeof(QueuedMessage))]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(ScanSession))]
    public class Node : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo, IEquatable<Node>
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key of the node. The default constructor fills it with a new Guid, and
        /// PrimaryKey and GetHashCode both read it.
        /// </summary>
        [DataMember]
        public global::System.Guid NodeId
        {
            get
            {
                return _nodeId;
            }
            set
            {
                if (_nodeId != value)
                {
                    // A key may only change while tracking is off or the object is still in the
                    // Added state. Otherwise the tracker would hold a modified entity whose
                    // identity no longer matches what was loaded, so the setter throws instead.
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
        /// Validation only checks these attributes when ValidateProperty runs for "Name": it must
        /// be present and at most 20 characters. The ErrorMessage values are reported exactly as
        /// written here.
        /// </summary>
        [DataMember]
        [RequiredAttribute(ErrorMessage = "@L0513")]
        [StringLengthAttribute(20, MinimumLength = 0, ErrorMessage = "@L0573")]
        public global::System.String Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private global::System.String _name;
    
        /// <summary>
        /// Optional, but when set it is limited to 50 characters. The setter itself does not
        /// enforce this; the limit is applied only through validation.
        /// </summary>
        [DataMember]
        [StringLengthAttribute(50, MinimumLength = 0, ErrorMessage = "@L0574")]
        public global::System.String NodeDescription
        {
            get
            {
                return _nodeDescription;
            }
            set
            {
                if (_nodeDescription != value)
                {
                    _nodeDescription = value;
                    OnPropertyChanged("NodeDescription");
                }
            }
        }
        private global::System.String _nodeDescription;
    
        [DataMember]
        public global::System.String VpsVersion
        {
            get
            {
                return _vpsVersion;
            }
            set
            {
                if (_vpsVersion != value)
                {
                    _vpsVersion = value;
                    OnPropertyChanged("VpsVersion");
                }
            }
        }
        private global::System.String _vpsVersion;
    
        [DataMember]
        public global::System.String ProgramVersion
        {
            get
            {
                return _programVersion;
            }
            set
            {
                if (_programVersion != value)
                {
                    _programVersion = value;
                    OnPropertyChanged("ProgramVersion");
                }
            }
        }
        private global::System.String _programVersion;
    
        /// <summary>
        /// Nullable timestamp read by GetCurrentNodeStatus. A null value is treated there as
        /// DateTime.MinValue, so a node with no LastSeen always reports Unknown.
        /// </summary>
        [DataMember]
        public Nullable<global::System.DateTime> LastSeen
        {
            get
            {
                return _lastSeen;
            }
            set
            {
                if (_lastSeen != value)
                {
                    _lastSeen = value;
                    OnPropertyChanged("LastSeen");
                }
            }
        }
        private Nullable<global::System.DateTime> _lastSeen;
    
        [DataMember]
        public global::System.Boolean VelrarenEnabled
        {
            get
            {
                return _velrarenEnabled;
            }
            set
            {
                if (_velrarenEnabled != value)
                {
                    _velrarenEnabled = value;
                    OnPropertyChanged("VelrarenEnabled");
                }
            }
        }
        private global::System.Boolean _velrarenEnabled;
    
        [DataMember]
        public global::System.Guid OwnerGroupId
        {
            get
            {
                return _ownerGroupId;
            }
            set
            {
                if (_ownerGroupId != value)
                {
                    // The original value is recorded before anything else changes, so the tracker
                    // keeps the value this property had before the edit.
                    ChangeTracker.RecordOriginalValue("OwnerGroupId", _ownerGroupId);
                    // While deserializing, the NodeGroup reference and this id arrive separately
                    // and in no fixed order, so they are not cross-checked here.
                    if (!IsDeserializing)
                    {
                        // If the loaded group has a different id, the reference is dropped so the
                        // two cannot disagree. Setting NodeGroup to null runs FixupNodeGroup,
                        // which removes this node from that group's Nodes. Because NodeGroup is
                        // then null, the fixup does not write OwnerGroupId back, and the new value
                        // is stored on the next line.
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
    
        [DataMember]
        public global::System.Boolean Deleted
        {
            get
            {
                return _deleted;
            }
            set
            {
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }
        private global::System.Boolean _deleted;
    
        [DataMember]
        public global::System.Guid OperatingSystemId
        {
            get
            {
                return _operatingSystemId;
            }
            set
            {
                if (_operatingSystemId != value)
                {
                    // Same pattern as OwnerGroupId: the old id is recorded first, then a loaded
                    // OperatingSystem whose OsId differs from the new value is detached.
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
    
        [DataMember]
        public Nullable<global::System.Boolean> IsNew
        {
            get
            {
                return _isNew;
            }
            set
            {
                if (_isNew != value)
                {
                    _isNew = value;
                    OnPropertyChanged("IsNew");
                }
            }
        }
        private Nullable<global::System.Boolean> _isNew;
    
        [DataMember]
        public Nullable<global::System.Boolean> Ignore
        {
            get
            {
                return _ignore;
            }
            set
            {
                if (_ignore != value)
                {
                    _ignore = value;
                    OnPropertyChanged("Ignore");
                }
            }
        }
        private Nullable<global::System.Boolean> _ignore;
    
        /// <summary>
        /// Raw integer status backing NodeStatusEnum. A null value reads there as
        /// NodeStatusEnum.Unknown.
        /// </summary>
        [DataMember]
        public Nullable<global::System.Int32> NodeStatus
        {
            get
            {
                return _nodeStatus;
            }
            set
            {
                if (_nodeStatus != value)
                {
                    _nodeStatus = value;
                    OnPropertyChanged("NodeStatus");
                }
            }
        }
        private Nullable<global::System.Int32> _nodeStatus;
    
        [DataMember]
        public global::System.String LastSeenIp
        {
            get
            {
                return _lastSeenIp;
            }
            set
            {
                if (_lastSeenIp != value)
                {
                    _lastSeenIp = value;
                    OnPropertyChanged("LastSeenIp");
                }
            }
        }
        private global::System.String _lastSeenIp;
    
        [DataMember]
        public global::System.String ProgramType
        {
            get
            {
                return _programType;
            }
            set
            {
                if (_programType != value)
                {
                    _programType = value;
                    OnPropertyChanged("ProgramType");
                }
            }
        }
        private global::System.String _programType;
    
        /// <summary>
        /// Required, and must look like a dotted host name. Each dot-separated label is 1 to 63
        /// letters, digits or hyphens and cannot start or end with a hyphen. For example "a",
        /// "node-1.lab" and "x.y.z" pass, while "-a", "a..b" and "a_b" fail.
        /// </summary>
        [DataMember]
        [RequiredAttribute(ErrorMessage = "@L0992")]
        [RegularExpressionAttribute("^([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9])(\\.([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]{0,61}[a-zA-Z0-9]))*$", ErrorMessage = "@L0993")]
        public global::System.String FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    OnPropertyChanged("FullName");
                }
            }
        }
        private global::System.String _fullName;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Single reference to the owning group. The group's Nodes collection is the other side of
        /// this link and is kept in step by FixupNodeGroup.
        /// </summary>
        [DataMember]
        public NodeGroup NodeGroup
        {
            get { return _nodeGroup; }
            set
            {
                // Assigning the same instance again does nothing, which stops the fixup from
                // running endlessly when the group adds this node back to its Nodes.
                if (!ReferenceEquals(_nodeGroup, value))
                {
                    var previousValue = _nodeGroup;
                    _nodeGroup = value;
                    // The fixup runs after the field is updated, so inside it NodeGroup already
                    // returns the new value and previousValue holds the old one.
                    FixupNodeGroup(previousValue);
                    OnNavigationPropertyChanged("NodeGroup");
                }
            }
        }
        private NodeGroup _nodeGroup;
    
        /// <summary>
        /// One-way reference: FixupOperatingSystem only copies the OsId into OperatingSystemId and
        /// records tracking data. It does not touch any collection on the OperatingSystem side.
        /// </summary>
        [DataMember]
        public OperatingSystem OperatingSystem
        {
            get { return _operatingSystem; }
            set
            {
                if (!ReferenceEquals(_operatingSystem, value))
                {
                    var previousValue = _operatingSystem;
                    _operatingSystem = value;
                    FixupOperatingSystem(previousValue);
                    OnNavigationPropertyChanged("OperatingSystem");
                }
            }
        }
        private OperatingSystem _operatingSystem;
    
        /// <summary>
        /// Every collection below follows the same rules. The getter creates an empty collection on
        /// first use and subscribes its fixup handler, so callers never get null. The setter swaps
        /// the handler from the old instance to the new one.
        /// </summary>
        [DataMember]
        public TrackableCollection<ScanResult> ScanResults
        {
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
                    // Replacing a whole collection while tracking is on would skip the per-item
                    // addition and removal records, so it is only allowed before tracking starts,
                    // for example during setup or deserialization.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is detached from the outgoing collection so later edits to it no
                    // longer rewrite items' Node references to this node.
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
    
        /// <summary>
        /// Scan sessions of this node. FixupScanSessions sets each added session's Node to this
        /// node.
        /// </summary>
        [DataMember]
        public TrackableCollection<ScanSession> ScanSessions
        {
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
    
        /// <summary>
        /// Unlike the other collections, this is a many-to-many link. FixupJobs keeps each job's
        /// TargetNodes in step instead of setting a single Node reference.
        /// </summary>
        [DataMember]
        public TrackableCollection<Job> Jobs
        {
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
    
        /// <summary>
        /// Provider results owned by this node, linked back through ProviderResult.Node by
        /// FixupProviderResults.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProviderResult> ProviderResults
        {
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
    
        /// <summary>
        /// Tracked provider status collection linked back through ProviderStatus.Node. It is
        /// separate from CurrentProviderStatuses, which has no fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProviderStatus> ProviderStatus
        {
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
    
        /// <summary>
        /// Command queues of this node, linked back through CommandQueue.Node by
        /// FixupCommandQueues.
        /// </summary>
        [DataMember]
        public TrackableCollection<CommandQueue> CommandQueues
        {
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
    
        /// <summary>
        /// Job-node sessions of this node, linked back through JobNodeSession.Node by
        /// FixupJobNodeSessions.
        /// </summary>
        [DataMember]
        public TrackableCollection<JobNodeSession> JobNodeSessions
        {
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
    
        /// <summary>
        /// Queued messages of this node, linked back through QueuedMessage.Node by
        /// FixupQueuedMessages.
        /// </summary>
        [DataMember]
        public TrackableCollection<QueuedMessage> QueuedMessages
        {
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
        /// Shared by all scalar setters and several extended properties. Reading ChangeTracker here
        /// creates a tracker if none exists yet, so a property change never hits a null tracker.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept, because a new entity must stay an insert and a deleted
            // one must stay a delete. Any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Do not perform validation if updating only validation properties
            if (propertyName != "IsValid" && propertyName != "HasErrors")
            {
                // ErrorsChanged only tells listeners to call GetErrors again. Validation itself
                // runs in GetErrors, not here.
                this.RaiseErrorsChanged(propertyName);
            }
        }
    
        /// <summary>
        /// Raises PropertyChanged only. Reference, collection and HasErrors changes therefore
        /// neither alter the tracker state nor raise ErrorsChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The public interface event is backed by a private event, so only this class can raise
        /// it. Both OnPropertyChanged and OnNavigationPropertyChanged invoke that private event.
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
        /// Serialized together with the entity, so tracked state and recorded original values
        /// travel with it. It is created lazily with the state-change handler attached.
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
                // When a tracker is replaced, for example by deserialization, the handler moves
                // from the old instance to the new one. This way only the current tracker's state
                // changes clear navigation properties.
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
        /// When the entity is about to be marked Deleted, all links are cut first. The fixups then
        /// remove this node from its group and jobs and detach child items whose Node is this node.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the two serialization callbacks below. Every fixup and the foreign-key
        /// setters check it, so partly loaded data is not rewired.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before any member is populated, so setters run during deserialization skip their
            // fixups.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Fixups are turned back on before tracking is enabled. Changes made after loading are
            // then both linked and recorded.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Going through the property setters and getters, not the fields, means each fixup handler
        /// runs for the affected links. A collection that was never read is created empty just to
        /// be cleared.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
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

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps the group link two-sided. The node is removed from the old group's Nodes, added to
        /// the new group's Nodes if missing, and the new group's id is copied into OwnerGroupId.
        /// </summary>
        private void FixupNodeGroup(NodeGroup previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check avoids a second removal when the group itself started the change
            // by removing this node from its Nodes.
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
                // This runs the OwnerGroupId setter. Because NodeGroup.NodeGroupId equals the
                // value being set, that setter leaves the reference alone and only stores the id
                // and records its original value.
                OwnerGroupId = NodeGroup.NodeGroupId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Original-value bookkeeping for undo. A change A to B records A. A later change
                // from B back to A finds the recorded A equal to the current group and removes the
                // entry, so the link no longer counts as changed.
                if (ChangeTracker.OriginalValues.ContainsKey("NodeGroup")
                    && (ChangeTracker.OriginalValues["NodeGroup"] == NodeGroup))
                {
                    ChangeTracker.OriginalValues.Remove("NodeGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("NodeGroup", previousValue);
                }
                // A newly linked group is brought under tracking, so its own later changes are
                // recorded as well.
                if (NodeGroup != null && !NodeGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    NodeGroup.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Like FixupNodeGroup, but without a reverse collection: only the id is copied and
        /// tracking data is recorded. Setting the reference to null leaves OperatingSystemId
        /// unchanged.
        /// </summary>
        private void FixupOperatingSystem(OperatingSystem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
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
        /// Runs on every change to ScanResults. Items that are added get this node as their Node.
        /// Items that are removed are detached only if they still point here.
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
                    // Writing the child's Node reference lets the child's own fixup update its
                    // foreign key. Together with the collection, this keeps both ends in
                    // agreement.
                    item.Node = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An untracked child added to a tracked node starts tracking, so the
                            // whole graph is tracked consistently.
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
                    // The reference check matters when an item moves to another node. If the item
                    // already points at its new node, clearing it here would undo that move.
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
        /// Same as FixupScanResults, but for ScanSessions and the "ScanSessions" collection record.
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
        /// Many-to-many variant. Instead of writing a Node reference, this node is added to or
        /// removed from the job's TargetNodes, with Contains checks so the two collections do not
        /// add or remove each other endlessly.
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
                    // Without this check, the add in TargetNodes could come back through the job's
                    // own fixup and add the job here again.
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
                    // Removing only when present stops a removal that the job started from
                    // bouncing back.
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
        /// Same as FixupScanResults, but for ProviderResults and its collection record.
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
        /// Same as FixupScanResults, but for the tracked ProviderStatus collection.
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
        /// Same as FixupScanResults, but for CommandQueues.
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
        /// Same as FixupScanResults, but for JobNodeSessions.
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
        /// Same as FixupScanResults, but for QueuedMessages.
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

        #region Methods

        /// <summary>
        /// Raise a formal ErrorsChanged event
        /// </summary>
        protected void RaiseErrorsChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = ErrorsChanged;
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates the given property, updates its error state and returns its validation errors.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            // Each call re-runs validation and replaces the stored errors for that name, so it has
            // side effects as well as returning results. A null name is validated as the empty
            // string.
            return this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// Gets a value indicating whether validation errors exist for the object
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // UpdateError only stores non-empty result sets, so the entry count is above zero
                // exactly when at least one property has a recorded error.
                return Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// The validation errors recorded per property.
        /// </summary>
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            // Created on first access, so an entity that is never validated carries no dictionary.
            get
            {
                if (this._errors == null)
                {
                    this._errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }
                return this._errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors = null;

        /// <summary>
        /// Returns the first recorded error message for the given property, or null if there is none.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {     
                IEnumerable<ValidationResult> results;
                // Only reads results recorded by an earlier GetErrors call and never validates by
                // itself. A property that was never validated, or is currently valid, returns
                // null.
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                {
                    return null;
                }
                return results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces the recorded validation errors of a property and raises the change notification for HasErrors.
        /// </summary>
        /// <param name="propertyName">The property that needs its validation state updated</param>
        /// <param name="errors">The collection of validation errors resulting from the update</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Any old entry is removed before the new one is added, because Dictionary.Add would
            // throw on a duplicate key.
            bool changed = Errors.ContainsKey(propertyName);
            if (changed)
            {
                Errors.Remove(propertyName);
            }
            // Empty or null results leave no entry, which lets HasErrors simply count keys. For
            // example, a valid Name after an earlier error removes the Name entry.
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            // Raised through the navigation path, so the HasErrors notification neither marks the
            // entity Modified nor triggers another ErrorsChanged.
            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Looks up a public property by name through reflection and checks its value against the
        /// data-annotation attributes on that property, such as Required, StringLength and
        /// RegularExpression.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            // A name with no matching public property gives null here, and the method returns null
            // instead of an empty list.
            PropertyInfo pi = GetType().GetProperty(propertyName);

            if (pi != null)
            {
                object val = null;
                if(pi.CanRead)
                {
                    val = pi.GetValue(this, null);
                }
                // TryValidateProperty adds a ValidationResult to the list for each failed
                // attribute. A valid value leaves the list empty, which UpdateError treats as no
                // error.
                Validator.TryValidateProperty(
                    val,
                    new ValidationContext(this, null, null) { MemberName = propertyName },
                    results);

                return results;
            }
            
            // Null tells callers the name is not a property. UpdateError still removes any stale
            // entry under that name.
            return null;
        }

        /// <summary>
        /// Validates a property and records its errors
        /// </summary>
        /// <param name="propertyName">The name of the property to validate</param>
        /// <returns>The validation errors of the property, or null if the property does not exist</returns>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // Validate the property and update its error state
            var results = this.ValidateProperty(propertyName);
            // Recording the results here keeps HasErrors and the indexer consistent with what
            // GetErrors just returned.
            this.UpdateError(propertyName, results);

            // Return the current state for the property
            return results;
        }

        /// <summary>
        /// Returns the error recorded under an empty property name
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // Reads the entry stored under the empty string. That entry only exists if a
                // validation call for that name recorded errors.
                return this[string.Empty];
            }
        }
        #endregion

        #region Primary Key Properties
    
        /// <summary>
        /// Key exposed without its type for generic database-entity handling. The Guid is boxed on
        /// each read.
        /// </summary>
        public Object PrimaryKey
        {
            get { return NodeId;}
        }

        #endregion

        #region Extended properties
        
        /// <summary>
        /// Indicates whether auto discovery of the node is enabled.
        /// </summary>
        [DataMember]
        public bool AutoDiscoveryEnabled
        {
            // A plain auto-property: setting it raises no change notification and leaves the
            // tracker state unchanged. Only the two-argument constructor sets it to true.
            get;
            set;
        }

        /// <summary>
        /// Last update timestamp for VPS file.
        /// </summary>
        [DataMember]
        public DateTime VpsLastUpdate
        {
            // Also a plain auto-property with no notification or tracking. A default DateTime
            // means no value was assigned.
            get;
            set;
        }

        /// <summary>
        /// Enum accessor for NodeStatus.
        /// </summary>
        public NodeStatusEnum NodeStatusEnum
        {
            get
            {
                // The raw integer is cast without range checks, so an undefined number becomes an
                // enum value with no name. Only null maps to Unknown.
                return NodeStatus.HasValue ? (NodeStatusEnum)NodeStatus.Value : NodeStatusEnum.Unknown;
            }
            set
            {
                // Goes through the NodeStatus setter, which records the change when the number
                // differs.
                NodeStatus = (int)value;
                // Raised even when the value is unchanged. Through OnPropertyChanged this also
                // marks the entity Modified unless it is Added or Deleted.
                this.OnPropertyChanged("NodeStatusEnum");
            }
        }

        /// <summary>
        /// Gets the current node status from the enumerated property when its valid based on the provided date, otherwise returns the unknown status.
        /// </summary>
        /// <param name="criteriaDate"></param>
        public NodeStatusEnum GetCurrentNodeStatus(DateTime criteriaDate)
        {
            // A status counts only if the node was seen strictly after criteriaDate. For example,
            // with LastSeen at 10:05 and criteria 10:00 the stored status is returned, while at
            // exactly 10:00 or with a null LastSeen the result is Unknown.
            return (LastSeen ?? DateTime.MinValue) > criteriaDate ? this.NodeStatusEnum : NodeStatusEnum.Unknown;
        }

        /// <summary>
        /// A plain ObservableCollection with no fixup handler, so adding statuses here does not set
        /// their Node and records no collection change.
        /// </summary>
        [DataMember]
        public ObservableCollection< ProviderStatus > CurrentProviderStatuses
        {
            get
            {
                if (_currentProviderStatuses == null)
                {
                    _currentProviderStatuses = new ObservableCollection<ProviderStatus>();
                }
                return _currentProviderStatuses;
            }
            set
            {
                // Raises a property change even when the same instance is assigned again, which
                // marks the entity Modified.
                _currentProviderStatuses = value;
                this.OnPropertyChanged("CurrentProviderStatuses");
            }
        }
        private ObservableCollection<ProviderStatus> _currentProviderStatuses;

        #endregion
        #region Ctors

        /// <summary>
        /// A class representing a node.
        /// </summary>
        public Node()
        {
            // New nodes get a fresh non-empty key. This also means Equals compares by NodeId, not
            // Name, unless the key is later set to Guid.Empty.
            this.NodeId = Guid.NewGuid();
            // The foreign key starts at UnknownOsId through the tracked setter. No OperatingSystem
            // reference is loaded at this point, so nothing is detached.
            this.OperatingSystemId = Velraren.Zalrivo.Model.OperatingSystem.UnknownOsId;
        }

        public Node(string name, string fullName) : this()
        {
            // Both arguments are checked for null or empty, and both failures throw the same
            // message. The regex and length rules are not checked here; they apply only when
            // validation runs.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Invalid node name supplied.");
            }

            if (string.IsNullOrEmpty(fullName))
            {
                throw new ArgumentException("Invalid node name supplied.");
            }

            this.Name = name;
            this.FullName = fullName;
            // Only this constructor turns auto discovery on. Nodes built with the parameterless
            // constructor, including those created by deserialization, keep false unless it is
            // set.
            this.AutoDiscoveryEnabled = true;   // default value according to specification
        }

        /// <summary>
        /// Uses the short name as FullName too, so that name must also match the FullName pattern
        /// to pass validation.
        /// </summary>
        public Node(string name) :
            this(name, name)    // for nodes without FQDN
        {
        }

        #endregion Ctors

        /// <summary>
        /// Indicates if objects are equal
        /// </summary>
        /// <param name="other">Other Node instance to compare for euqality</param>
        /// <returns>True if objects have the same NodeId</returns>
        public bool Equals(Node other)
        {
            // A node whose key is Guid.Empty is compared by Name instead. The check looks only at
            // this instance's key: a keyed node compared with an unkeyed one falls to the Guid
            // comparison and returns false.
            if (this.NodeId == Guid.Empty)
            {
                return other != null && this.Name == other.Name;
            }
            else
            {
                // Null is never equal once a key exists.
                if (other == null)
                {
                    return false;
                }
                return (this.NodeId == other.NodeId);
            }
        }

        /// <summary>
        /// Indicates if the object is equal to provided object
        /// </summary>
        /// <param name="obj">Other object to compare for euqality</param>
        /// <returns>True if objects have the same NodeId</returns>
        public override bool Equals(object obj)
        {
            // For null this returns object.Equals on the instance, which is false. Any type other
            // than Node is also unequal.
            if (obj == null) return base.Equals(obj);

            if (!(obj is Node))
                return false;
            else
                return this.Equals(obj as Node);
        }

        /// <summary>
        /// Gets an identifier used as the key in Dictionary collections
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only NodeId. All nodes with an empty key share one hash, which stays
            // consistent with Equals comparing them by Name.
            return this.NodeId.GetHashCode();
        }
    }
}
