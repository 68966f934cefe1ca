/*
 * A serializable scan-session record that keeps its scan counters and results, links to a Job and
 * a Node, and tracks its own changes in an ObjectChangeTracker. Scalar setters raise
 * PropertyChanged and move the tracker to Modified. The Job and Node setters run fixup methods
 * that keep the other side's ScanSessions collection, the matching id property and the recorded
 * original values consistent. While the object is being deserialized, fixups and key checks are
 * skipped, and tracking is switched on once deserialization ends. Per-property validation results
 * are cached for IDataErrorInfo, and Merge folds another compatible session's counters into this
 * one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference keeps object identity in the serialized graph, so the cycle from session to Job
    /// or Node and back through their ScanSessions collections is written once per object instead
    /// of recursing.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Job))]
    [KnownType(typeof(Node))]
    public class ScanSession: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        private Guid _id;
        [DataMember]
        public Guid Id
        {
            get { return _id; }
            set
            {
                // Reading ChangeTracker here creates the tracker lazily if none exists yet. Id can
                // change only when tracking is off or the entity is still Added; otherwise the key
                // stays fixed and the setter throws.
                if (_id != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
    
        /// <summary>
        /// This and the other scalar properties through InstallationId share one pattern. They
        /// assign and notify only when the value differs, so writing the same value again raises no
        /// event and leaves the tracker state alone. Unlike NodeId and TaskId, they record no
        /// original value.
        /// </summary>
        private int _type;
        [DataMember]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
    
        private Guid _nodeId;
        [DataMember]
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // The old key is recorded before the field is overwritten, so the tracker
                    // holds the value from before this edit.
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    // This step keeps the id and the loaded Node from disagreeing. For example, if
                    // Node has NodeId A and this is set to B, Node becomes null, and FixupNode
                    // removes this session from A's ScanSessions. During deserialization this is
                    // skipped so that restoring the key cannot drop a Node that was already
                    // restored.
                    if (!IsDeserializing)
                    {
                        if (Node != null && Node.NodeId != value)
                        {
                            Node = null;
                        }
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
    
        private Guid _taskId;
        [DataMember]
        public Guid TaskId
        {
            get { return _taskId; }
            set
            {
                if (_taskId != value)
                {
                    // Same rule as NodeId, applied to the Job link. A Job whose JobId differs from
                    // the new TaskId is detached first.
                    ChangeTracker.RecordOriginalValue("TaskId", _taskId);
                    if (!IsDeserializing)
                    {
                        if (Job != null && Job.JobId != value)
                        {
                            Job = null;
                        }
                    }
                    _taskId = value;
                    OnPropertyChanged("TaskId");
                }
            }
        }
    
        private long _testedFiles;
        [DataMember]
        public long TestedFiles
        {
            get { return _testedFiles; }
            set
            {
                if (_testedFiles != value)
                {
                    _testedFiles = value;
                    OnPropertyChanged("TestedFiles");
                }
            }
        }
    
        private long _testedFolders;
        [DataMember]
        public long TestedFolders
        {
            get { return _testedFolders; }
            set
            {
                if (_testedFolders != value)
                {
                    _testedFolders = value;
                    OnPropertyChanged("TestedFolders");
                }
            }
        }
    
        private long _testedData;
        [DataMember]
        public long TestedData
        {
            get { return _testedData; }
            set
            {
                if (_testedData != value)
                {
                    _testedData = value;
                    OnPropertyChanged("TestedData");
                }
            }
        }
    
        private long _infectedFiles;
        [DataMember]
        public long InfectedFiles
        {
            get { return _infectedFiles; }
            set
            {
                if (_infectedFiles != value)
                {
                    _infectedFiles = value;
                    OnPropertyChanged("InfectedFiles");
                }
            }
        }
    
        private DateTime _started;
        [DataMember]
        public DateTime Started
        {
            get { return _started; }
            set
            {
                if (_started != value)
                {
                    _started = value;
                    OnPropertyChanged("Started");
                }
            }
        }
    
        private long _runTime;
        [DataMember]
        public long RunTime
        {
            get { return _runTime; }
            set
            {
                if (_runTime != value)
                {
                    _runTime = value;
                    OnPropertyChanged("RunTime");
                }
            }
        }
    
        private long _status;
        [DataMember]
        public long Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
    
        private long _error;
        [DataMember]
        public long Error
        {
            get { return _error; }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    OnPropertyChanged("Error");
                }
            }
        }
    
        private long _percent;
        [DataMember]
        public long Percent
        {
            get { return _percent; }
            set
            {
                if (_percent != value)
                {
                    _percent = value;
                    OnPropertyChanged("Percent");
                }
            }
        }
    
        private string _lastScanned;
        [DataMember]
        public string LastScanned
        {
            get { return _lastScanned; }
            set
            {
                if (_lastScanned != value)
                {
                    _lastScanned = value;
                    OnPropertyChanged("LastScanned");
                }
            }
        }
    
        private long _flags;
        [DataMember]
        public long Flags
        {
            get { return _flags; }
            set
            {
                if (_flags != value)
                {
                    _flags = value;
                    OnPropertyChanged("Flags");
                }
            }
        }
    
        private int _clientSessionId;
        [DataMember]
        public int ClientSessionId
        {
            get { return _clientSessionId; }
            set
            {
                if (_clientSessionId != value)
                {
                    _clientSessionId = value;
                    OnPropertyChanged("ClientSessionId");
                }
            }
        }
    
        private Guid _installationId;
        [DataMember]
        public Guid InstallationId
        {
            get { return _installationId; }
            set
            {
                if (_installationId != value)
                {
                    _installationId = value;
                    OnPropertyChanged("InstallationId");
                }
            }
        }
    
        private Job _job;
        [DataMember]
        public Job Job
        {
            get { return _job; }
            set
            {
                // The reference check makes setting the same Job again a no-op, so the fixup and
                // its collection edits never run twice for one value.
                if (!ReferenceEquals(_job, value))
                {
                    var previousValue = _job;
                    _job = value;
                    // The fixup runs after the field is assigned. It reads the new Job through the
                    // property and the old one through previousValue.
                    FixupJob(previousValue);
                    // Navigation changes do not mark the entity Modified. The fixup records the
                    // change as an original value instead.
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
    
        private Node _node;
        [DataMember]
        public Node Node
        {
            get { return _node; }
            set
            {
                if (!ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    _node = value;
                    // Same ordering as Job: assign the field, fix up the association using the old
                    // value, then notify.
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }

        #region ChangeTracking
        /// <summary>
        /// Added and Deleted states are kept as they are. Any other state becomes Modified on a
        /// scalar change.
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly, so handlers attach through the
        /// INotifyPropertyChanged interface and are stored in the private event below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private event PropertyChangedEventHandler _propertyChanged;

        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// The getter never returns null because it creates a tracker on first read. The setter
        /// moves the ObjectStateChanging subscription from the old tracker to the new one, so a
        /// replaced tracker no longer triggers navigation clearing. If it is set to null, the next
        /// read builds a fresh tracker.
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
        /// When the entity moves to Deleted, both links are cleared. Through the fixups, this also
        /// removes it from the Job's and Node's ScanSessions collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Returns true if this object is undergoing Deserialization, and false otherwise.
        ///
        /// This property is set to false in OnDeserializedMethod,
        /// which is guaranteed to run after all the fields have been deserialized.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// The flag is raised before any member is restored, so the property setters during
        /// deserialization skip key nulling and association fixup.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Every deserialized instance comes out with tracking enabled, whatever its state when
            // it was serialized.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Setting each link to null goes through the setters, so the fixups detach this session
        /// from both collections and record the old values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Job = null;
            Node = null;
        }

        #endregion
    
    	#region Association Fixup
    
        private void FixupJob(Job previousValue)
        {
            // During deserialization the collections and TaskId come from the data itself, so the
            // fixup does not rewrite them while the graph is only partly built.
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ScanSessions.Contains(this))
            {
                previousValue.ScanSessions.Remove(this);
            }
    
            if (Job != null)
            {
                if (!Job.ScanSessions.Contains(this))
                {
                    Job.ScanSessions.Add(this);
                }
                // The key is copied from the new Job. In the TaskId setter, Job.JobId then equals
                // the value, so the Job is not nulled again.
                TaskId = Job.JobId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting Job back to its recorded original undoes the change, so the entry is
                // removed. For example, the original is J1, it is changed to J2, which records J1,
                // and then back to J1, which removes the entry. Any other change records the
                // previous Job.
                if (ChangeTracker.OriginalValues.ContainsKey("Job")
                    && ChangeTracker.OriginalValues["Job"] == Job)
                {
                    ChangeTracker.OriginalValues.Remove("Job");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Job", previousValue);
                }
                // A newly attached Job that is not yet tracked starts tracking, so edits made
                // through this link are recorded too.
                if (Job != null && !Job.ChangeTracker.ChangeTrackingEnabled)
                {
                    Job.StartTracking();
                }
            }
        }

        /// <summary>
        /// Mirrors FixupJob for the Node link: the old Node's collection loses this session, the
        /// new one gains it, NodeId is copied, and the original value is recorded or cancelled.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.ScanSessions.Contains(this))
            {
                previousValue.ScanSessions.Remove(this);
            }
    
            if (Node != null)
            {
                if (!Node.ScanSessions.Contains(this))
                {
                    Node.ScanSessions.Add(this);
                }
                NodeId = Node.NodeId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// This is true when any property has a stored result list. UpdateError stores only
        /// non-empty lists, so an entry always means at least one error.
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
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }

        /// <summary>
        /// Returns the first message stored for the column, or null when the column has no entry.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                    return null;
                else
                    return results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// The old entry for the property is always replaced. Null or empty results leave no entry.
        /// Raising HasErrors goes through OnPropertyChanged, so it can also move the tracker to
        /// Modified.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hadError = Errors.ContainsKey(propertyName);
            if (hadError)
                Errors.Remove(propertyName);

            if (errors != null && errors.Count() > 0)
                Errors.Add(propertyName, errors);

            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// The property is found by reflection and checked against its data-annotation attributes,
        /// with the results collected into the list. A write-only property is validated with a null
        /// value. An unknown name returns null, which makes UpdateError clear that entry.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var result = new List<ValidationResult>();
            var propInfo = GetType().GetProperty(propertyName);
            object value = null;
            if (propInfo != null)
            {
                if (propInfo.CanRead)
                {
                    value = propInfo.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, result);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Validates one property and stores the result, so the indexer and HasErrors reflect the
        /// latest check.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// This is implemented explicitly because the class already has a public long Error
        /// property. The object-level message is whatever is stored under the empty property name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion

        /// <summary>
        /// Exposes the Id Guid, boxed, as the entity key.
        /// </summary>
        public object PrimaryKey
        {
            get { return this.Id; }
        }

        /// <summary>
        /// Sessions can merge only when NodeId, InstallationId and ClientSessionId all match.
        /// Otherwise the method throws before changing anything. A null argument fails on the first
        /// comparison.
        /// </summary>
        public void Merge(ScanSession scanSession)
        {
            if (NodeId != scanSession.NodeId || InstallationId != scanSession.InstallationId || ClientSessionId != scanSession.ClientSessionId)
            {
                throw new InvalidOperationException("Unable to merge incompatible scan sessions");
            }

            // Counters accumulate. For example, 100 tested files merged with 40 gives 140. Each
            // assignment goes through its setter, so the tracker becomes Modified when a value
            // actually changes.
            TestedData += scanSession.TestedData;
            TestedFiles += scanSession.TestedFiles;
            TestedFolders += scanSession.TestedFolders;
            InfectedFiles += scanSession.InfectedFiles;
            RunTime += scanSession.RunTime;

            // State fields take the incoming session's values rather than combining them. For
            // example, Percent 30 merged with 75 becomes 75. Id, TaskId, Type and Started are left
            // untouched.
            Status = scanSession.Status;
            Error = scanSession.Error;
            Percent = scanSession.Percent;
            LastScanned = scanSession.LastScanned;
            Flags = scanSession.Flags;
        }
    }
}
