/*
 * Defines a job entity that carries its own change-tracking state and keeps both ends of each
 * relationship in step as it is edited or serialized. Scalar setters ignore assignments of the
 * same value, then call OnPropertyChanged, which marks the tracker Modified unless the state is
 * Added or Deleted and raises PropertyChanged. Each collection navigation property is created
 * lazily with a CollectionChanged handler (a Fixup method) that sets the back-reference, starts
 * tracking on new items and records additions and removals with the tracker. While the serializer
 * fills the object, IsDeserializing suppresses that fixup until OnDeserializedMethod clears it and
 * switches tracking on. Validation through data annotations, scheduling and targeting helpers, and
 * session creation are built on these properties.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Resources;
    using System.Runtime.Serialization;
    using Velraren.Net.Console.Strings;
    using Velraren.Zalrivo.Util;

    /// <summary>
    /// Job entity with change tracking, serialized as a data contract.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(TaskType))]
    [KnownType(typeof(ScanSession))]
    [KnownType(typeof(ScheduleItem))]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(Node))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(ReportFile))]
    [KnownType(typeof(JobSession))]
    public class Job : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
        /// <summary>
        /// Key property: once tracking is enabled, the value may only change while the tracker
        /// state is Added, otherwise the setter throws. The constructor assigns it last, through
        /// this setter.
        /// </summary>
        [DataMember]
        public System.Guid JobId
        {
            get { return _jobId; }
            set
            {
                if (_jobId != value)
                {
                    // Reached only for a different value, because assigning the current Guid is
                    // filtered out by the equality test above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'JobId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }
        private System.Guid _jobId;

        /// <summary>
        /// The Required and 50-character limits are only checked when ValidateProperty runs for
        /// "Name"; the setter itself stores any value, null included.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "@L0516")]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "@L0570")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;

        /// <summary>
        /// Not Required and limited to 255 characters under validation; the constructor, though,
        /// rejects a null notes argument.
        /// </summary>
        [DataMember]
        [StringLength(255, MinimumLength = 0, ErrorMessage = "@L0580")]
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }
        private string _notes;

        /// <summary>
        /// Foreign key to the task type; the setter keeps it consistent with the TaskType
        /// navigation property, except while deserializing, when values arrive in stream order and
        /// are stored as given.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "Task type is mandantory")]
        public System.Guid TaskTypeId
        {
            get { return _taskTypeId; }
            set
            {
                if (_taskTypeId != value)
                {
                    // Recorded before the field changes so the tracker sees the old id, not the
                    // new one.
                    ChangeTracker.RecordOriginalValue("TaskTypeId", _taskTypeId);
                    if (!IsDeserializing)
                    {
                        // Example: TaskType has Id A and TaskTypeId is set to B; TaskType becomes
                        // null, FixupTaskType then finds no reference to copy from, and the field
                        // takes B, so id and navigation never disagree.
                        if (TaskType != null && TaskType.Id != value)
                        {
                            TaskType = null;
                        }
                    }
                    _taskTypeId = value;
                    OnPropertyChanged("TaskTypeId");
                }
            }
        }
        private System.Guid _taskTypeId;

        [DataMember]
        public string TaskData
        {
            get { return _taskData; }
            set
            {
                if (_taskData != value)
                {
                    _taskData = value;
                    OnPropertyChanged("TaskData");
                }
            }
        }
        private string _taskData;

        [DataMember]
        public bool TargetAllNodes
        {
            get { return _targetAllNodes; }
            set
            {
                if (_targetAllNodes != value)
                {
                    _targetAllNodes = value;
                    OnPropertyChanged("TargetAllNodes");
                }
            }
        }
        /// <summary>
        /// DataContractSerializer builds instances without running constructors or field
        /// initializers, so this default of true applies to jobs created in code; a deserialized
        /// job takes the value from the stream.
        /// </summary>
        private bool _targetAllNodes = true;

        /// <summary>
        /// Backing integer for the BeforeJob enum property further down; AfterJobInt plays the same
        /// role for AfterJob.
        /// </summary>
        [DataMember]
        public int BeforeJobInt
        {
            get { return _beforeJobInt; }
            set
            {
                if (_beforeJobInt != value)
                {
                    _beforeJobInt = value;
                    OnPropertyChanged("BeforeJobInt");
                }
            }
        }
        private int _beforeJobInt;
        
        [DataMember]
        public int AfterJobInt
        {
            get { return _afterJobInt; }
            set
            {
                if (_afterJobInt != value)
                {
                    _afterJobInt = value;
                    OnPropertyChanged("AfterJobInt");
                }
            }
        }
        private int _afterJobInt;

        /// <summary>
        /// Plain persisted flags; these setters have no logic beyond the change check and
        /// notification.
        /// </summary>
        [DataMember]
        public bool PauseOnBatteries
        {
            get { return _pauseOnBatteries; }
            set
            {
                if (_pauseOnBatteries != value)
                {
                    _pauseOnBatteries = value;
                    OnPropertyChanged("PauseOnBatteries");
                }
            }
        }
        private bool _pauseOnBatteries;

        [DataMember]
        public bool DoNotStartOnBatteries
        {
            get { return _doNotStartOnBatteries; }
            set
            {
                if (_doNotStartOnBatteries != value)
                {
                    _doNotStartOnBatteries = value;
                    OnPropertyChanged("DoNotStartOnBatteries");
                }
            }
        }
        private bool _doNotStartOnBatteries;

        [DataMember]
        public bool EnableScheduler
        {
            get { return _enableScheduler; }
            set
            {
                if (_enableScheduler != value)
                {
                    _enableScheduler = value;
                    OnPropertyChanged("EnableScheduler");
                }
            }
        }
        /// <summary>
        /// Defaults to true for jobs created in code, under the same initializer rule as
        /// TargetAllNodes.
        /// </summary>
        private bool _enableScheduler = true;

        /// <summary>
        /// A stored flag, separate from the tracker's ObjectState.Deleted: setting it only marks
        /// the job Modified and does not clear any navigation properties.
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
        public string IconPath
        {
            get { return _iconPath; }
            set
            {
                if (_iconPath != value)
                {
                    _iconPath = value;
                    OnPropertyChanged("IconPath");
                }
            }
        }
        private string _iconPath;
        #endregion


        #region Navigation Properties
        /// <summary>
        /// Compares by reference, stores the new value, then lets FixupTaskType copy its id and
        /// record the original before the notification is raised.
        /// </summary>
        [DataMember]
        public TaskType TaskType
        {
            get { return _taskType; }
            set
            {
                if (!ReferenceEquals(_taskType, value))
                {
                    var previousValue = _taskType;
                    _taskType = value;
                    FixupTaskType(previousValue);
                    OnNavigationPropertyChanged("TaskType");
                }
            }
        }
        private TaskType _taskType;

        /// <summary>
        /// Getter creates the collection on first use and hooks FixupScanSessions, so callers never
        /// see null. Replacing the collection is only allowed while tracking is off; the handler
        /// moves to the new collection, but items already in it get no fixup because no
        /// CollectionChanged is raised for them.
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

        [DataMember]
        public TrackableCollection<ScheduleItem> ScheduleItems
        {
            get
            {
                if (_scheduleItems == null)
                {
                    _scheduleItems = new TrackableCollection<ScheduleItem>();
                    _scheduleItems.CollectionChanged += FixupScheduleItems;
                }
                return _scheduleItems;
            }
            set
            {
                if (!ReferenceEquals(_scheduleItems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Besides moving the fixup handler, the setter moves each item's
                    // HandleCascadeDelete subscription, so exactly the items in the current
                    // collection listen to this job's state changes.
                    if (_scheduleItems != null)
                    {
                        _scheduleItems.CollectionChanged -= FixupScheduleItems;
                        foreach (var item in _scheduleItems)
                        {
                            // Detaches outgoing items so a later state change of this job no
                            // longer reaches them.
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _scheduleItems = value;
                    if (_scheduleItems != null)
                    {
                        _scheduleItems.CollectionChanged += FixupScheduleItems;
                        foreach (var item in _scheduleItems)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("ScheduleItems");
                }
            }
        }
        private TrackableCollection<ScheduleItem> _scheduleItems;

        /// <summary>
        /// Many-to-many link to node groups; same lazy-create and swap rules as ScanSessions, with
        /// the fixup maintaining NodeGroup.Jobs on the other side.
        /// </summary>
        [DataMember]
        public TrackableCollection<NodeGroup> TargetNodeGroups
        {
            get
            {
                if (_targetNodeGroups == null)
                {
                    _targetNodeGroups = new TrackableCollection<NodeGroup>();
                    _targetNodeGroups.CollectionChanged += FixupTargetNodeGroups;
                }
                return _targetNodeGroups;
            }
            set
            {
                if (!ReferenceEquals(_targetNodeGroups, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_targetNodeGroups != null)
                    {
                        _targetNodeGroups.CollectionChanged -= FixupTargetNodeGroups;
                    }
                    _targetNodeGroups = value;
                    if (_targetNodeGroups != null)
                    {
                        _targetNodeGroups.CollectionChanged += FixupTargetNodeGroups;
                    }
                    OnNavigationPropertyChanged("TargetNodeGroups");
                }
            }
        }
        private TrackableCollection<NodeGroup> _targetNodeGroups;

        /// <summary>
        /// Many-to-many link to individual nodes; its fixup maintains Node.Jobs the same way the
        /// group link does.
        /// </summary>
        [DataMember]
        public TrackableCollection<Node> TargetNodes
        {
            get
            {
                if (_targetNodes == null)
                {
                    _targetNodes = new TrackableCollection<Node>();
                    _targetNodes.CollectionChanged += FixupTargetNodes;
                }
                return _targetNodes;
            }
            set
            {
                if (!ReferenceEquals(_targetNodes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_targetNodes != null)
                    {
                        _targetNodes.CollectionChanged -= FixupTargetNodes;
                    }
                    _targetNodes = value;
                    if (_targetNodes != null)
                    {
                        _targetNodes.CollectionChanged += FixupTargetNodes;
                    }
                    OnNavigationPropertyChanged("TargetNodes");
                }
            }
        }
        private TrackableCollection<Node> _targetNodes;

        /// <summary>
        /// TransformIntoTaskType clears this collection and fills it with fresh copies of a task
        /// type's properties.
        /// </summary>
        [DataMember]
        public TrackableCollection<NativeProperty> NativeProperties
        {
            get
            {
                if (_nativeProperties == null)
                {
                    _nativeProperties = new TrackableCollection<NativeProperty>();
                    _nativeProperties.CollectionChanged += FixupNativeProperties;
                }
                return _nativeProperties;
            }
            set
            {
                if (!ReferenceEquals(_nativeProperties, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged -= FixupNativeProperties;
                    }
                    _nativeProperties = value;
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged += FixupNativeProperties;
                    }
                    OnNavigationPropertyChanged("NativeProperties");
                }
            }
        }
        private TrackableCollection<NativeProperty> _nativeProperties;

        /// <summary>
        /// One-to-many child collection whose fixup sets each ReportFile.Job.
        /// </summary>
        [DataMember]
        public TrackableCollection<ReportFile> ReportFiles
        {
            get
            {
                if (_reportFiles == null)
                {
                    _reportFiles = new TrackableCollection<ReportFile>();
                    _reportFiles.CollectionChanged += FixupReportFiles;
                }
                return _reportFiles;
            }
            set
            {
                if (!ReferenceEquals(_reportFiles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_reportFiles != null)
                    {
                        _reportFiles.CollectionChanged -= FixupReportFiles;
                    }
                    _reportFiles = value;
                    if (_reportFiles != null)
                    {
                        _reportFiles.CollectionChanged += FixupReportFiles;
                    }
                    OnNavigationPropertyChanged("ReportFiles");
                }
            }
        }
        private TrackableCollection<ReportFile> _reportFiles;

        /// <summary>
        /// One-to-many collection of sessions; CreateSession adds each new session here, which runs
        /// FixupJobSessions on it.
        /// </summary>
        [DataMember]
        public TrackableCollection<JobSession> JobSessions
        {
            get
            {
                if (_jobSessions == null)
                {
                    _jobSessions = new TrackableCollection<JobSession>();
                    _jobSessions.CollectionChanged += FixupJobSessions;
                }
                return _jobSessions;
            }
            set
            {
                if (!ReferenceEquals(_jobSessions, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_jobSessions != null)
                    {
                        _jobSessions.CollectionChanged -= FixupJobSessions;
                    }
                    _jobSessions = value;
                    if (_jobSessions != null)
                    {
                        _jobSessions.CollectionChanged += FixupJobSessions;
                    }
                    OnNavigationPropertyChanged("JobSessions");
                }
            }
        }
        private TrackableCollection<JobSession> _jobSessions;
        #endregion


        #region ChangeTracking

        /// <summary>
        /// Added stays Added and Deleted stays Deleted, so a pending insert or delete is not
        /// downgraded to an update. The state is changed here without checking
        /// ChangeTrackingEnabled.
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
        /// Raises the event only; relationship changes reach the tracker through the Fixup methods
        /// instead of through a Modified state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface implementation: subscribers must go through an INotifyPropertyChanged
        /// reference, and handlers land on the private event below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Created lazily with HandleObjectStateChanging attached. As a DataMember property it is
        /// assigned through the setter during deserialization, which moves the handler from any
        /// existing tracker to the incoming one.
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// On a transition to Deleted the job drops all its references, which runs each
        /// collection's fixup so related objects lose their link to this job.
        /// </summary>
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; every fixup method
        /// and the TaskTypeId navigation check return early while it is set.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before any member is read from the stream, so the setters called by the
            // serializer skip fixup and navigation clearing.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Fixup resumes only after all members are present; enabling tracking afterwards means
            // a deserialized job records later edits and rejects collection replacement and key
            // changes.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each collection getter creates its collection if needed, so clearing never meets null;
        /// setting TaskType to null runs FixupTaskType, which leaves TaskTypeId unchanged.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            TaskType = null;
            ScanSessions.Clear();
            ScheduleItems.Clear();
            TargetNodeGroups.Clear();
            TargetNodes.Clear();
            NativeProperties.Clear();
            ReportFiles.Clear();
            JobSessions.Clear();
        }
        #endregion
        
        #region Association Fixup
        
        /// <summary>
        /// Keeps TaskTypeId equal to the new reference's Id and records the previous reference as
        /// the original value when tracking is on.
        /// </summary>
        private void FixupTaskType(TaskType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Because TaskType.Id now equals the value, the TaskTypeId setter does not null the
            // navigation back. A null TaskType leaves the id as it was.
            if (TaskType != null)
            {
                TaskTypeId = TaskType.Id;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Undo detection: with original T1, setting T2 records T1; setting T1 again finds
                // T1 stored and equal, so the entry is removed as if nothing changed.
                if (ChangeTracker.OriginalValues.ContainsKey("TaskType") 
                    && (ChangeTracker.OriginalValues["TaskType"] == TaskType))
                {
                    ChangeTracker.OriginalValues.Remove("TaskType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TaskType", previousValue);
                }
                // Starts tracking on the referenced TaskType so that it is tracked together with
                // this job.
                if (TaskType != null && !TaskType.ChangeTracker.ChangeTrackingEnabled)
                {
                    TaskType.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// One-to-many fixup: added sessions get this job as parent and, with tracking on, start
        /// tracking and are recorded as additions; removed ones are recorded as removals.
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
                    item.Job = this;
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
                    // The back-reference is cleared only if it still points here, so a session
                    // already moved to another job keeps its new parent.
                    if (ReferenceEquals(item.Job, this))
                    {
                        item.Job = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScanSessions", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same parent and tracking fixup as ScanSessions, plus wiring of each schedule item's
        /// HandleCascadeDelete to this job's tracker.
        /// </summary>
        private void FixupScheduleItems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ScheduleItem item in e.NewItems)
                {
                    item.Job = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScheduleItems", item);
                    }
                    // Subscribed whether or not tracking is enabled, so every item in the
                    // collection receives this job's state changes.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ScheduleItem item in e.OldItems)
                {
                    if (ReferenceEquals(item.Job, this))
                    {
                        item.Job = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScheduleItems", item);
                    }
                    // Unsubscribed for every removed item, mirroring the subscription made on add.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }
        
        /// <summary>
        /// Many-to-many fixup: updates NodeGroup.Jobs on the other side, with Contains checks so
        /// the job is neither added twice nor removed when absent.
        /// </summary>
        private void FixupTargetNodeGroups(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (NodeGroup item in e.NewItems)
                {
                    if (!item.Jobs.Contains(this))
                    {
                        item.Jobs.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TargetNodeGroups", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (NodeGroup item in e.OldItems)
                {
                    if (item.Jobs.Contains(this))
                    {
                        item.Jobs.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TargetNodeGroups", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same many-to-many handling as FixupTargetNodeGroups, applied to Node.Jobs.
        /// </summary>
        private void FixupTargetNodes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Node item in e.NewItems)
                {
                    if (!item.Jobs.Contains(this))
                    {
                        item.Jobs.Add(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("TargetNodes", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Node item in e.OldItems)
                {
                    if (item.Jobs.Contains(this))
                    {
                        item.Jobs.Remove(this);
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("TargetNodes", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// One-to-many fixup for native properties, following the ScanSessions pattern.
        /// </summary>
        private void FixupNativeProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (NativeProperty item in e.NewItems)
                {
                    item.Job = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("NativeProperties", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (NativeProperty item in e.OldItems)
                {
                    if (ReferenceEquals(item.Job, this))
                    {
                        item.Job = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("NativeProperties", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// One-to-many fixup for report files, following the ScanSessions pattern.
        /// </summary>
        private void FixupReportFiles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ReportFile item in e.NewItems)
                {
                    item.Job = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ReportFiles", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ReportFile item in e.OldItems)
                {
                    if (ReferenceEquals(item.Job, this))
                    {
                        item.Job = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ReportFiles", item);
                    }
                }
            }
        }
        
        /// <summary>
        /// One-to-many fixup for job sessions, following the ScanSessions pattern; CreateSession
        /// relies on it to set the new session's Job.
        /// </summary>
        private void FixupJobSessions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (JobSession item in e.NewItems)
                {
                    item.Job = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("JobSessions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (JobSession item in e.OldItems)
                {
                    if (ReferenceEquals(item.Job, this))
                    {
                        item.Job = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("JobSessions", item);
                    }
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// True when any property has stored errors; entries exist only for properties passed
        /// through UpdateError with a non-empty result.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// Validation results keyed by property name, created on first access.
        /// </summary>
        Dictionary<string, IEnumerable<ValidationResult>> _errors;
        Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }

        // This suffers the string costing everytime it gets called
        // it should be called only when data binding in edit panel changes
        public string this[string columnName]
        {
            // Returns the first message stored for the column, or null when the column has no
            // entry. Example: if "Name" failed Required, the result is that attribute's
            // ErrorMessage string as written.
            get 
            { 
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null) return null;
                return errors.Select<ValidationResult, string>(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces the entry for the property: an empty or null result leaves no key, so HasErrors
        /// falls back to false once every property passes.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var isKeyExists = Errors.ContainsKey(propertyName);
            if (isKeyExists)
                Errors.Remove(propertyName);

            // Count enumerates the sequence; ValidateProperty hands over a List, so this is cheap.
            if (errors != null && errors.Count<ValidationResult>() > 0)
                Errors.Add(propertyName, errors);

            // Goes through OnPropertyChanged, so storing errors also marks a job that is not Added
            // or Deleted as Modified.
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Reads the current value by reflection and checks it against the property's annotation
        /// attributes. Returns null when no public property has that name, and an empty list when
        /// all attributes pass.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            var propertyInfo = GetType().GetProperty(propertyName);
            object value = null;

            if (propertyInfo != null)
            {
                if (propertyInfo.CanRead)
                {
                    value = propertyInfo.GetValue(this, null);
                }

                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);

                return results;
            }

            return null;
        }

        /// <summary>
        /// Validates the property, stores the outcome for HasErrors and the indexer, and returns
        /// the same results to the caller.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var existingErrors = ValidateProperty(propertyName);
            UpdateError(propertyName, existingErrors);

            return existingErrors;
        }

        /// <summary>
        /// Object-level error: the indexer lookup under the empty key, which holds an entry only if
        /// UpdateError was called with that name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return this[string.Empty];
            }
        }
        #endregion

        /// <summary>
        /// The key exposed through IDatabaseEntity; the Guid is returned boxed as object.
        /// </summary>
        public object PrimaryKey
        {
            get { return JobId; }
        }

        public event JobChangeDelegate RunningStatusChanged;

        /// <summary>
        /// Picks the earliest StartTime later than now among items not flagged deleted, converted
        /// to local time and formatted with the current culture. Example: at 10:00 UTC, items at
        /// 09:00, 12:00 and a deleted 11:00 give 12:00. Items that are all past or deleted yield
        /// the L0485 resource string.
        /// </summary>
        public string NextRun
        {
            get
            {
                if (ScheduleItems != null && ScheduleItems.Count > 0)
                {
                    // The query is deferred; Count and Min each enumerate it and read
                    // DateTime.UtcNow again.
                    var nextItemsDates = 
                        from sdi 
                            in ScheduleItems 
                        where sdi.StartTime > DateTime.UtcNow && sdi.Deleted != true 
                        select sdi.StartTime;

                    return (nextItemsDates.Count() > 0) 
                        ? DateTimeUtil.ConvertServerTimeToLocalTime(nextItemsDates.Min()).ToString()
                        : manager.GetString("L0485");// NotAvailable
                        
                }

                // Used when the job has no schedule items at all.
                return manager.GetString("L0133");// NeverStarts
            }
        }

        /// <summary>
        /// Unlike the scalar setters above, this one does not compare values, so every assignment
        /// raises notification and can mark the job Modified.
        /// </summary>
        [DataMember]
        public TaskStatus Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("Status"); }
        }
        private TaskStatus _status;

        /// <summary>
        /// Plain reference with no fixup; CreateSession sets it and also adds the same session to
        /// JobSessions.
        /// </summary>
        [DataMember]
        public JobSession LastSession
        {
            get { return _lastSession; }
            set { _lastSession = value; OnPropertyChanged("LastSession"); }
        }
        private JobSession _lastSession;

        /// <summary>
        /// First item in collection order whose Deleted flag is false or null; neither the time nor
        /// the job's Status is considered.
        /// </summary>
        public ScheduleItem ActiveScheduleItem
        {
            get
            {
                return ScheduleItems.FirstOrDefault(x => x.Deleted == false || x.Deleted == null);
            }
        }

        /// <summary>
        /// Builds a new session starting at executionTime with one JobNodeSession per node, in
        /// enumeration order. A null sequence yields a session with no node entries; a node listed
        /// twice gets two entries.
        /// </summary>
        public void CreateSession(IEnumerable<Node> targetNodes, DateTime executionTime)
        {
            if (targetNodes == null)
            {
                targetNodes = new Node[0];
            }

            // Each call replaces LastSession; earlier sessions remain in JobSessions.
            LastSession = new JobSession()
            {
                StartTime = executionTime,
                JobSessionId = Guid.NewGuid(),
                Progress = 0
            };

            foreach (Node n in targetNodes)
            {
                LastSession.JobNodeSessions.Add(new JobNodeSession()
                {
                    JobNodeSessionId = Guid.NewGuid(),
                    NodeId = n.NodeId
                });
            }

            // Added after its node sessions exist, so FixupJobSessions links and, with tracking
            // on, records a session that is already complete.
            JobSessions.Add(LastSession);
        }

        /// <summary>
        /// Enum view of BeforeJobInt: any stored int is cast, including values with no named
        /// member. The setter raises BeforeJobInt (when changed) and then BeforeJob.
        /// </summary>
        [DataMember]
        public PowerManagementBefore BeforeJob
        {
            get { return (PowerManagementBefore)BeforeJobInt; }
            set { BeforeJobInt = (int)value; OnPropertyChanged("BeforeJob"); }
        }

        /// <summary>
        /// Enum view of AfterJobInt, with the same casting and notification as BeforeJob.
        /// </summary>
        [DataMember]
        public PowerManagementAfter AfterJob
        {
            get { return (PowerManagementAfter)AfterJobInt; }
            set { AfterJobInt = (int)value; OnPropertyChanged("AfterJob"); }
        }
        
        /// <summary>
        /// Creates a job with empty name and notes and a fresh id.
        /// </summary>
        public Job() : this(string.Empty, string.Empty, Guid.NewGuid()) {}

        /// <summary>
        /// Values go through the public setters, so the first property assignment creates the
        /// change tracker and raises notifications.
        /// </summary>
        public Job(string name, string notes, System.Guid id)
        {
            // A null name or notes throws ArgumentException rather than ArgumentNullException.
            if (name == null)
            {
                throw new ArgumentException("Name must contain non-null value.");
            }
            if (notes == null)
            {
                throw new ArgumentException("Notes must contain non-null value.");
            }
            // Guid.Empty is never kept as a key: passing it gets a newly generated id instead.
            if (id == Guid.Empty)
            {
                id = Guid.NewGuid();
            }
            
            Name = name;
            Notes = notes;
            JobId = id;
        }
        #region Job method

        /// <summary>
        /// Makes this job a job of the given task type: takes its id and icon and replaces the
        /// job's native properties with copies of the type's defaults, each under a new id.
        /// </summary>
        /// <param name="taskType">Task type loaded with its native properties.</param>
        public void TransformIntoTaskType(TaskType taskType)
        {
            // Null is rejected before anything changes.
            if (taskType == null)
                throw new ArgumentNullException("taskType");

            // Only the id is set; if TaskType referenced a different type, the TaskTypeId setter
            // clears it, and the new type object is not attached.
            TaskTypeId = taskType.Id;
            IconPath = taskType.IconPath;

            // Removing old properties first means the job ends up with exactly the type's list;
            // each copy gets this job as parent through FixupNativeProperties and keeps only
            // PropertyPath and PropertyValue.
            NativeProperties.Clear();
            foreach (var nativeProperty in taskType.NativeProperties)
            {
                NativeProperties.Add(new NativeProperty
                                         {
                                             PropertyId = Guid.NewGuid(),
                                             PropertyPath = nativeProperty.PropertyPath,
                                             PropertyValue = nativeProperty.PropertyValue
                                         });
            }
        }

        #region ScheduleItem




        /// <summary>
        /// Method search all scheduleItems and find an active one
        /// according to current time
        /// </summary>
        /// <returns>Instance of a schedule which is active</returns>
        public ScheduleItem ActiveSchedulerItem()
        {
            // If job runs => no schedule item is returned
            if (Status == TaskStatus.Running)
            {
                // A running job yields no schedule item, whatever the items themselves report.
                return null;
            }
            else
            {
                // otherwise computes schedule items if they are ready to Start
                foreach (var ts in ScheduleItems)
                {
                    // Items are checked in collection order and the first one whose CanExecute
                    // returns true wins; later ready items are not reported.
                    if (ts.CanExecute())
                    {
                        return ts;
                    }
                }
            }
            
            return null;
            
        }

        /// <summary>
        /// Adds new SchedulerItem into Scheduler
        /// </summary>
        /// <param name="item">New Scheduler item</param>
        public void AddScheduleEntry(ScheduleItem item)
        {
            // A null item is ignored. Adding runs FixupScheduleItems, which sets item.Job and
            // subscribes the item's HandleCascadeDelete.
            if (item == null)
                return;

            ScheduleItems.Add(item);
        }

        /// <summary>
        /// Removes SchedulerItem from Scheduler
        /// </summary>
        /// <param name="item">Scheduler item to be removed</param>
        public void RemoveScheduleEntry(ScheduleItem item)
        {
            if (item == null)
                return;

            // Removing runs the fixup that clears item.Job if it still points here and
            // unsubscribes the cascade handler; a null item or one not in the collection changes
            // nothing.
            ScheduleItems.Remove(item);
        }

        #endregion

        #region Targets

        /// <summary>
        /// Adds new target node
        /// </summary>
        /// <param name="node">Node to be targeted</param>
        public void AddTargetNode(Node node)
        {
            if (node == null)
                return;

            // No duplicate check here: the same node can be added twice, while the fixup's
            // Contains guard keeps Node.Jobs from listing this job twice.
            TargetNodes.Add(node);
        }

        /// <summary>
        /// Removes node from targeted nodes
        /// </summary>
        /// <param name="node">Node to be removed from targets</param>
        /// <returns>True if removed otherwise false</returns>
        public bool RemoveTargetNode(Node node)
        {
            if (node == null)
                return false;

            // Returns false for null or for a node not currently targeted.
            return TargetNodes.Remove(node);
        }

        /// <summary>
        /// Adds new target node group
        /// </summary>
        /// <param name="nodeGroup">Node group to be targeted</param>
        public void AddTargetNodeGroup(NodeGroup nodeGroup)
        {
            if (nodeGroup == null)
                return;

            // Null is ignored; the same group can appear twice, as with AddTargetNode.
            TargetNodeGroups.Add(nodeGroup);
        }

        /// <summary>
        /// Removes node group from targeted node groups
        /// </summary>
        /// <param name="nodeGroup">Node group to be removed from targets</param>
        /// <returns>True if removed otherwise false</returns>
        public bool RemoveTargetNodeGroup(NodeGroup nodeGroup)
        {
            if (nodeGroup == null)
                return false;

            // Returns false for null or for a group not currently targeted.
            return TargetNodeGroups.Remove(nodeGroup);
        }

        /// <summary>
        /// Returns targeted nodes taken from TargetNodes and
        /// TargetNodeGroups
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Node> GetTargetedNodes()
        {
            // Copies direct targets into a new list, so the caller can modify the result without
            // touching TargetNodes.
            var nodes = TargetNodes.ToList<Node>();

            // Appends each group's nodes after the direct targets without removing duplicates.
            // Example: direct A and group {A, B} give A, A, B.
            nodes.AddRange(TargetNodeGroups.SelectMany(x => x.Nodes));

            return nodes;
        }

        #endregion

        #endregion

        /// <summary>
        /// Shared lookup for the localized strings used by NextRun; GetString resolves against the
        /// current UI culture.
        /// </summary>
        static readonly ResourceManager manager = new ResourceManager(typeof(Strings));
    }
}
