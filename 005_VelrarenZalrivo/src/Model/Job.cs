/*
 * Models a job as a self-tracking entity. Setting a primitive property raises PropertyChanged,
 * which marks the ChangeTracker Modified. Navigation collections are created lazily, each with a
 * fixup handler. Those handlers point the other end of each association back at this job and,
 * while tracking is enabled, record each addition and removal. Validation runs on demand through
 * GetErrors, which checks the data-annotation attributes by reflection and caches non-empty
 * results per property for the IDataErrorInfo indexer and HasErrors. Scheduling helpers report the
 * next run and pick a schedule item, and CreateSession builds a JobSession with one JobNodeSession
 * per target node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Resources;
using Velraren.Net.Console.Strings;
using System.Linq;
using System.Collections.Specialized;

namespace Velraren.Zalrivo.Model
{
    [KnownType(typeof(ScanSession))]
    [DataContract(IsReference = true)]
    [KnownType(typeof(TaskType))]
    [KnownType(typeof(ReportFile))]
    [KnownType(typeof(ScheduleItem))]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(Node))]
    [KnownType(typeof(NativeProperty))]
    [KnownType(typeof(JobSession))]
    public class Job : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        /// <summary>
        /// Shared resource lookup over the Strings type; in this class only NextRun reads it, to
        /// fetch its fallback texts by key.
        /// </summary>
        private static readonly ResourceManager _manager = new ResourceManager(typeof(Velraren.Net.Console.Strings.Strings));

        private Guid _jobId;
        private string _name;
        private string _notes;
        private Guid _taskTypeId;
        private string _taskData;
        /// <summary>
        /// Starts true on a constructed job; GetTargetedNodes does not read this flag.
        /// </summary>
        private bool _targetAllNodes = true;
        /// <summary>
        /// Stored integer form of BeforeJob; the BeforeJob property casts to and from
        /// PowerManagementBefore, and _afterJobInt plays the same role for AfterJob.
        /// </summary>
        private int _beforeJobInt;
        private int _afterJobInt;
        private bool _pauseOnBatteries;
        private bool _doNotStartOnBatteries;
        /// <summary>
        /// Starts true on a constructed job, like _targetAllNodes.
        /// </summary>
        private bool _enableScheduler = true;
        private bool _deleted;
        private string _iconPath;
        private TaskType _taskType;
        private TrackableCollection<ScanSession> _scanSessions;
        private TrackableCollection<ScheduleItem> _scheduleItems;
        private TrackableCollection<NodeGroup> _targetNodeGroups;
        private TrackableCollection<Node> _targetNodes;
        private TrackableCollection<NativeProperty> _nativeProperties;
        private TrackableCollection<ReportFile> _reportFiles;
        private TrackableCollection<JobSession> _jobSessions;
        /// <summary>
        /// Created on first read of ChangeTracker, which also hooks HandleObjectStateChanging, so
        /// code should go through the property rather than this field.
        /// </summary>
        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// Per-property validation results; UpdateError keeps only non-empty entries, so a key is
        /// present only while that property has at least one error.
        /// </summary>
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private TaskStatus _status;
        /// <summary>
        /// Set by CreateSession to the session it just built; that session is also added to
        /// JobSessions.
        /// </summary>
        private JobSession _lastSession;

        #region Primitive Properties

        /// <summary>
        /// Primary key, also exposed boxed as PrimaryKey. Once tracking is on, it may change only
        /// while the tracker state is Added; otherwise the setter throws.
        /// </summary>
        [DataMember]
        public Guid JobId
        {
            get
            {
                return _jobId;
            }

            set
            {
                // Assigning the current value skips the key check, so re-setting the same id on a
                // tracked object does not throw.
                if (_jobId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'JobId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }

                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }

        /// <summary>
        /// The attributes are checked only when GetErrors asks for "Name"; assigning a 60-character
        /// name succeeds, and the StringLength(50) failure appears only on the next validation.
        /// </summary>
        [DataMember]
        [Required(ErrorMessage = "@L0516")]
        [StringLength(50, MinimumLength = 0, ErrorMessage = "@L0570")]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Strings compare by value, so assigning an equal string raises no notification
                // and leaves the tracker state alone.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        [StringLength(255, MinimumLength = 0, ErrorMessage = "@L0580")]
        public string Notes
        {
            get
            {
                return _notes;
            }

            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Foreign key that mirrors TaskType.Id; FixupTaskType writes it when a task type is
        /// assigned.
        /// </summary>
        [Required(ErrorMessage = "Task type is mandantory")]
        [DataMember]
        public Guid TaskTypeId
        {
            get
            {
                return _taskTypeId;
            }

            set
            {
                if (_taskTypeId != value)
                {
                    // The old id is handed to the tracker before the field changes, so the tracker
                    // sees the value the object had before this edit.
                    ChangeTracker.RecordOriginalValue("TaskTypeId", _taskTypeId);
                    // If the loaded TaskType has a different id, it is dropped so the key and the
                    // navigation never disagree. Setting it to null runs FixupTaskType, which
                    // leaves TaskTypeId untouched when TaskType is null, so this does not loop.
                    // Deserialization skips this because members may arrive in any order.
                    if (!IsDeserializing && this.TaskType != null && this.TaskType.Id != value)
                    {
                        this.TaskType = null;
                    }

                    _taskTypeId = value;
                    OnPropertyChanged("TaskTypeId");
                }
            }
        }

        [DataMember]
        public string TaskData
        {
            get
            {
                return _taskData;
            }

            set
            {
                if (_taskData != value)
                {
                    _taskData = value;
                    OnPropertyChanged("TaskData");
                }
            }
        }

        /// <summary>
        /// Flag only; GetTargetedNodes still returns just the listed nodes and group members
        /// whatever this holds.
        /// </summary>
        [DataMember]
        public bool TargetAllNodes
        {
            get
            {
                return _targetAllNodes;
            }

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
        /// Writing BeforeJob also lands here, so one enum change raises both a BeforeJobInt and a
        /// BeforeJob notification.
        /// </summary>
        [DataMember]
        public int BeforeJobInt
        {
            get
            {
                return _beforeJobInt;
            }

            set
            {
                if (_beforeJobInt != value)
                {
                    _beforeJobInt = value;
                    OnPropertyChanged("BeforeJobInt");
                }
            }
        }

        [DataMember]
        public int AfterJobInt
        {
            get
            {
                return _afterJobInt;
            }

            set
            {
                if (_afterJobInt != value)
                {
                    _afterJobInt = value;
                    OnPropertyChanged("AfterJobInt");
                }
            }
        }

        [DataMember]
        public bool PauseOnBatteries
        {
            get
            {
                return _pauseOnBatteries;
            }

            set
            {
                if (_pauseOnBatteries != value)
                {
                    _pauseOnBatteries = value;
                    OnPropertyChanged("PauseOnBatteries");
                }
            }
        }

        [DataMember]
        public bool DoNotStartOnBatteries
        {
            get
            {
                return _doNotStartOnBatteries;
            }

            set
            {
                if (_doNotStartOnBatteries != value)
                {
                    _doNotStartOnBatteries = value;
                    OnPropertyChanged("DoNotStartOnBatteries");
                }
            }
        }

        [DataMember]
        public bool EnableScheduler
        {
            get
            {
                return _enableScheduler;
            }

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
        /// Job-level deleted flag; NextRun and ActiveScheduleItem filter on the schedule items' own
        /// Deleted flags, not this one.
        /// </summary>
        [DataMember]
        public bool Deleted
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

        [DataMember]
        public string IconPath
        {
            get
            {
                return _iconPath;
            }

            set
            {
                if (_iconPath != value)
                {
                    _iconPath = value;
                    OnPropertyChanged("IconPath");
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Navigation counterpart of TaskTypeId. The setter stores the value, lets FixupTaskType
        /// sync the id and record the original, then raises a navigation notice that does not touch
        /// tracker state.
        /// </summary>
        [DataMember]
        public TaskType TaskType
        {
            get
            {
                return _taskType;
            }

            set
            {
                if (!ReferenceEquals(_taskType, value))
                {
                    // The previous object is kept so FixupTaskType can record it as the original
                    // value.
                    TaskType previousValue = _taskType;
                    _taskType = value;
                    FixupTaskType(previousValue);
                    OnNavigationPropertyChanged("TaskType");
                }
            }
        }

        [DataMember]
        public TrackableCollection<ScanSession> ScanSessions
        {
            // Created on first read with FixupScanSessions attached, so every add or remove
            // through this property passes through the fixup.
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
                    // Swapping the whole collection is allowed only while tracking is off, because
                    // items already in a replacement collection raise no CollectionChanged and so
                    // would never be recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    if (_scanSessions != null)
                    {
                        // The handler moves from the old collection to the new one, so edits to a
                        // discarded collection no longer affect this job.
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

        /// <summary>
        /// Same lazy pattern as ScanSessions, but each schedule item also listens to this job's
        /// tracker for state changes.
        /// </summary>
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

                    // Besides moving the collection handler, the setter unhooks each old item's
                    // HandleCascadeDelete from this job's tracker and hooks each new item's. Items
                    // in an assigned collection raise no add event, so FixupScheduleItems would
                    // not do this for them.
                    if (_scheduleItems != null)
                    {
                        _scheduleItems.CollectionChanged -= FixupScheduleItems;
                        foreach (ScheduleItem item in _scheduleItems)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }

                    _scheduleItems = value;
                    if (_scheduleItems != null)
                    {
                        _scheduleItems.CollectionChanged += FixupScheduleItems;
                        foreach (ScheduleItem item in _scheduleItems)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }

                    OnNavigationPropertyChanged("ScheduleItems");
                }
            }
        }

        /// <summary>
        /// Many-to-many link; FixupTargetNodeGroups keeps each group's Jobs list in step with this
        /// collection.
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

        /// <summary>
        /// Many-to-many link with nodes; FixupTargetNodes mirrors changes into each node's Jobs
        /// list.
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

        /// <summary>
        /// One-to-many children; FixupNativeProperties sets or clears each item's Job.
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

        /// <summary>
        /// One-to-many children; FixupReportFiles sets or clears each item's Job.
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

        /// <summary>
        /// One-to-many children; CreateSession adds its new session here, so FixupJobSessions links
        /// it to this job.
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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // An Added object stays Added so it is still inserted, and a Deleted one stays
            // Deleted. Any other state, Unchanged included, becomes Modified on every property
            // notification. The HasErrors notice sent by UpdateError does not come through here,
            // so validating a property leaves the state as it is.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }

            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Notices for these two names stop before raising ErrorsChanged.
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
                return;
            }

            // Each other property change raises ErrorsChanged for that name, so a bound listener
            // calls GetErrors, which revalidates and refreshes the Errors map.
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Raises only PropertyChanged: the tracker state and ErrorsChanged are left alone, which
        /// is why navigation changes and HasErrors notices do not mark the job Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation, so subscribers must reach the event through an
        /// INotifyPropertyChanged reference; everything in the class raises it through
        /// _propertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Serialized with the entity so its state travels with it. The setter moves the
        /// HandleObjectStateChanging subscription from the old tracker to the new one.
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

        /// <summary>
        /// When the job is about to become Deleted, its navigation properties are cleared so the
        /// related objects stop pointing at it.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True between OnDeserializingMethod and OnDeserializedMethod; every fixup handler returns
        /// early while it is set, so building the graph from serialized data neither rewires
        /// references nor records changes.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Turning tracking on after loading means that from here on JobId is locked unless the
            // state is Added, and the collection setters throw.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each collection is read through its getter, so one not yet created is first created
        /// empty and then cleared. Setting TaskType to null runs FixupTaskType, which records the
        /// previous type while tracking.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.TaskType = null;
            this.ScanSessions.Clear();
            this.ScheduleItems.Clear();
            this.TargetNodeGroups.Clear();
            this.TargetNodes.Clear();
            this.NativeProperties.Clear();
            this.ReportFiles.Clear();
            this.JobSessions.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps TaskTypeId in step with TaskType; when TaskType becomes null the id keeps its last
        /// value.
        /// </summary>
        private void FixupTaskType(TaskType previousValue)
        {
            // Skipped during deserialization so the serialized TaskTypeId and the recorded
            // originals are not overwritten.
            if (IsDeserializing)
            {
                return;
            }

            if (this.TaskType != null)
            {
                TaskTypeId = this.TaskType.Id;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Undo detection: if the new task type is the recorded original, the record is
                // removed. Example: original A, set to B records A; set back to A finds A recorded
                // and removes the entry, leaving no recorded change.
                if (ChangeTracker.OriginalValues.ContainsKey("TaskType") && ChangeTracker.OriginalValues["TaskType"] == (object)this.TaskType)
                {
                    ChangeTracker.OriginalValues.Remove("TaskType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TaskType", previousValue);
                }

                // A task type brought in while this job is tracked starts tracking too, so its own
                // later edits are recorded.
                if (this.TaskType != null && !this.TaskType.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.TaskType.StartTracking();
                }
            }
        }

        /// <summary>
        /// For each added session, sets its Job to this job and, when tracking, starts the item's
        /// tracking and records the addition. For each removed session, clears Job only if it still
        /// points here.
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
                    // A session already moved to another job keeps its new owner; only one still
                    // pointing here is detached.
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
        /// Same owner fixup as ScanSessions, plus each added schedule item's HandleCascadeDelete is
        /// hooked to this job's tracker and each removed one is unhooked.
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

                    // Hooked whether or not tracking is enabled, so a removed item is always
                    // unhooked by the matching line below.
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

                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Many-to-many fixup: an added group gets this job in its Jobs list and a removed group
        /// loses it, with the addition or removal recorded while tracking.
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
                    // The Contains guard keeps the group's list from holding this job twice when
                    // it is already there.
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
        /// Same many-to-many fixup as FixupTargetNodeGroups, applied to each node's Jobs list.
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
        /// Same one-to-many owner fixup as FixupScanSessions, for native properties.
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
        /// Same one-to-many owner fixup as FixupScanSessions, for report files.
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
        /// Same one-to-many owner fixup as FixupScanSessions, for job sessions; CreateSession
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

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on each call. A null name becomes the empty string, because Type.GetProperty
        /// throws on null. No property has an empty name, so that case returns null and clears any
        /// entry stored under the empty key.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// Counts only properties validated through GetErrors that still have errors; a property
        /// never validated does not count even if invalid.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }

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

        /// <summary>
        /// Reads only cached results from the last GetErrors call for that column and does not
        /// validate. It returns the first message, or null when the property has no stored errors.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                {
                    return null;
                }

                return results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces whatever was stored for the property. Example: a null Name fails Required and
        /// is stored; after a valid name is set and GetErrors runs again, the empty result removes
        /// the entry and HasErrors drops to false.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            if (Errors.ContainsKey(propertyName))
            {
                Errors.Remove(propertyName);
            }

            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            // Sent through OnNavigationPropertyChanged so that validation does not change the
            // tracker state.
            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Looks the property up on the runtime type, so a subclass's properties validate too. An
        /// unknown name returns null instead of an empty list, and a property without a getter is
        /// validated with the value null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            PropertyInfo property = GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }

                // TryValidateProperty checks the attributes on that member only; failures are
                // appended to results and no exception is thrown.
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);
                return results;
            }

            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        /// <summary>
        /// UpdateError never stores an entry under the empty key, so this always returns null;
        /// per-property errors come from the indexer.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion

        public event JobChangeDelegate RunningStatusChanged;

        /// <summary>
        /// The ScheduleItems getter creates the collection on demand, so with no schedule items
        /// this returns the L0133 text. With items but none upcoming it returns the L0485 text.
        /// </summary>
        public string NextRun
        {
            get
            {
                if ((this.ScheduleItems != null) && (this.ScheduleItems.Count > 0))
                {
                    // Keeps non-deleted items whose StartTime is later than now in UTC. Example:
                    // items at now+1h and now+3h plus a deleted one at now+30m leave now+1h as the
                    // minimum.
                    IEnumerable<DateTime> possibleItems = ScheduleItems.Where(sdi => sdi.StartTime > DateTime.UtcNow
                                                                                    && sdi.Deleted != true).Select(sdi => sdi.StartTime);

                    if (possibleItems.Count() > 0)
                    {
                        // The earliest upcoming start is converted by DateTimeUtil from server
                        // time to local time and formatted with the default ToString.
                        return Velraren.Zalrivo.Util.DateTimeUtil.ConvertServerTimeToLocalTime(possibleItems.Min()).ToString();
                    }

                    return _manager.GetString("L0485");
                }

                return _manager.GetString("L0133");
            }
        }

        /// <summary>
        /// The setter has no equality check, so every assignment, even of the same status, raises a
        /// notice and marks an Unchanged job Modified.
        /// </summary>
        [DataMember]
        public TaskStatus Status
        {
            get
            {
                return _status;
            }

            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Like Status, every assignment notifies and can change the tracker state; CreateSession
        /// sets it before adding the session to JobSessions.
        /// </summary>
        [DataMember]
        public JobSession LastSession
        {
            get
            {
                return _lastSession;
            }

            set
            {
                _lastSession = value;
                OnPropertyChanged("LastSession");
            }
        }

        /// <summary>
        /// Simply the first non-deleted item in collection order; unlike ActiveSchedulerItem it
        /// ignores Status and CanExecute.
        /// </summary>
        public ScheduleItem ActiveScheduleItem
        {
            get { return ScheduleItems.FirstOrDefault(x => x.Deleted != true); }
        }

        /// <summary>
        /// A null target list is treated as empty, giving a session with no node sessions. Each
        /// target gets one JobNodeSession with a new id and its NodeId, so a node listed twice gets
        /// two.
        /// </summary>
        public void CreateSession(IEnumerable<Node> targetNodes, DateTime executionTime)
        {
            if (targetNodes == null)
            {
                targetNodes = new Node[0];
            }

            LastSession = new JobSession()
                              {
                                  StartTime = executionTime,
                                  JobSessionId = Guid.NewGuid(),
                                  Progress = 0
                              };

            foreach (Node targetNode in targetNodes)
            {
                this.LastSession.JobNodeSessions.Add(new JobNodeSession()
                                                         {
                                                             JobNodeSessionId = Guid.NewGuid(),
                                                             NodeId = targetNode.NodeId
                                                         });
            }

            // Adding to JobSessions runs FixupJobSessions, which sets the session's Job to this
            // job and records the addition while tracking.
            this.JobSessions.Add(this.LastSession);
        }

        /// <summary>
        /// Enum view of BeforeJobInt and also serialized. The cast does not check the value, so an
        /// integer with no matching member yields an undefined enum value.
        /// </summary>
        [DataMember]
        public PowerManagementBefore BeforeJob
        {
            get
            {
                return (PowerManagementBefore)this.BeforeJobInt;
            }

            set
            {
                this.BeforeJobInt = (int)value;
                OnPropertyChanged("BeforeJob");
            }
        }

        /// <summary>
        /// Enum view of AfterJobInt, with the same unchecked cast as BeforeJob.
        /// </summary>
        [DataMember]
        public PowerManagementAfter AfterJob
        {
            get
            {
                return (PowerManagementAfter)this.AfterJobInt;
            }

            set
            {
                this.AfterJobInt = (int)value;
                OnPropertyChanged("AfterJob");
            }
        }

        #region Constructors

        /// <summary>
        /// Produces a job with empty name and notes and a fresh id.
        /// </summary>
        public Job()
            : this(String.Empty, String.Empty, Guid.NewGuid())
        {
        }

        /// <summary>
        /// Null name or notes throw ArgumentException, while an empty Guid is silently replaced by
        /// a new one, so the empty key is never assigned here.
        /// </summary>
        public Job(string name, string notes, Guid id)
        {
            if (name == null)
            {
                throw new ArgumentException("Name must contain non-null value.");
            }

            if (notes == null)
            {
                throw new ArgumentException("Notes must contain non-null value.");
            }

            if (id == Guid.Empty)
            {
                id = Guid.NewGuid();
            }

            this.Name = name;
            this.Notes = notes;

            // JobId is set last through its property, so the key-change check runs against
            // whatever tracker state the Name and Notes setters left.
            this.JobId = id;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null while the job is running. Otherwise it returns the first schedule item, in
        /// collection order, whose CanExecute is true; Deleted is not filtered here.
        /// </summary>
        public ScheduleItem ActiveSchedulerItem()
        {
            if (Status == TaskStatus.Running)
            {
                return null;
            }
            foreach (ScheduleItem item in ScheduleItems)
            {
                if (item.CanExecute())
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Null is ignored; the add goes through ScheduleItems so FixupScheduleItems links the item
        /// and hooks its cascade-delete handler.
        /// </summary>
        public void AddScheduleEntry(ScheduleItem item)
        {
            if (item == null)
            {
                return;
            }

            this.ScheduleItems.Add(item);
        }

        public void RemoveScheduleEntry(ScheduleItem item)
        {
            if (item == null)
            {
                return;
            }

            this.ScheduleItems.Remove(item);
        }

        public void AddTargetNode(Node node)
        {
            if (node == null)
            {
                return;
            }

            this.TargetNodes.Add(node);
        }

        /// <summary>
        /// Returns false for null or for a node not in the list; a real removal runs
        /// FixupTargetNodes.
        /// </summary>
        public bool RemoveTargetNode(Node node)
        {
            return node != null && this.TargetNodes.Remove(node);
        }

        public void AddTargetNodeGroup(NodeGroup nodeGroup)
        {
            if (nodeGroup == null)
            {
                return;
            }

            this.TargetNodeGroups.Add(nodeGroup);
        }

        /// <summary>
        /// Returns false for null or for a group not in the list; a real removal runs
        /// FixupTargetNodeGroups.
        /// </summary>
        public bool RemoveTargetNodeGroup(NodeGroup nodeGroup)
        {
            return nodeGroup != null && this.TargetNodeGroups.Remove(nodeGroup);
        }

        /// <summary>
        /// Direct nodes come first, then each group's nodes, with no duplicate removal: a node
        /// targeted directly and through a group appears twice.
        /// </summary>
        public IEnumerable<Node> GetTargetedNodes()
        {
            List<Node> result = this.TargetNodes.ToList();
            result.AddRange(this.TargetNodeGroups.SelectMany(x => x.Nodes));
            return result;
        }
        #endregion

        #region Error handling
        /// <summary>
        /// Boxed JobId, giving database code the key without knowing its type.
        /// </summary>
        public object PrimaryKey
        {
            get { return JobId; }
        }
        #endregion
    }
}
