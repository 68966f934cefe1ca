/*
 * Holds one node's part in a job session as a serializable, change-tracked entity that is linked
 * to a JobSession and to a Node. Each foreign-key Guid and its navigation reference are kept in
 * step. Setting a reference runs a fixup that moves this object between the parents'
 * JobNodeSessions collections and copies the parent's key. Setting a key that disagrees with the
 * loaded parent drops that reference. Scalar setters raise PropertyChanged and move the tracker to
 * Modified, while navigation setters only raise the event. Fixups are skipped while deserializing,
 * and tracking is switched on once deserialization ends.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference=true makes the serializer preserve object identity, so the cycle between this
    /// object and the parents that list it in their collections is written once rather than
    /// followed endlessly.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(JobSession))]
    [KnownType(typeof(Node))]
    public class JobNodeSession: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. While tracking is disabled, or while the tracker state is Added, any new
        /// Guid is accepted; otherwise a change throws InvalidOperationException. Assigning the
        /// value it already holds returns without any check, so it never throws.
        /// </summary>
        [DataMember]
        public System.Guid JobNodeSessionId
        {
            get { return _jobNodeSessionId; }
            set
            {
                if (_jobNodeSessionId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'JobNodeSessionId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _jobNodeSessionId = value;
                    OnPropertyChanged("JobNodeSessionId");
                }
            }
        }
        private System.Guid _jobNodeSessionId;
    
        /// <summary>
        /// Foreign key to Node. The old value is passed to RecordOriginalValue before it is
        /// overwritten. If a loaded Node carries a different NodeId, the reference is set to null
        /// so that the key and the navigation cannot disagree. When FixupNode writes Node.NodeId
        /// here, the ids match and the reference stays. The check is skipped during
        /// deserialization, so references are left as they arrive.
        /// </summary>
        [DataMember]
        public System.Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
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
        private System.Guid _nodeId;
    
        /// <summary>
        /// Follows the same rule as NodeId, but against JobSession. A loaded JobSession with a
        /// different id is set to null, which through FixupJobSession removes this object from that
        /// session's JobNodeSessions.
        /// </summary>
        [DataMember]
        public System.Guid JobSessionId
        {
            get { return _jobSessionId; }
            set
            {
                if (_jobSessionId != value)
                {
                    ChangeTracker.RecordOriginalValue("JobSessionId", _jobSessionId);
                    if (!IsDeserializing)
                    {
                        if (JobSession != null && JobSession.JobSessionId != value)
                        {
                            JobSession = null;
                        }
                    }
                    _jobSessionId = value;
                    OnPropertyChanged("JobSessionId");
                }
            }
        }
        private System.Guid _jobSessionId;
    
        /// <summary>
        /// StartTime, EndTime and Progress are plain scalars. An unequal value is stored and sent
        /// to OnPropertyChanged, which marks an Unchanged tracker Modified; an equal value,
        /// including null compared with null, does nothing.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }
        private Nullable<System.DateTime> _startTime;
    
        [DataMember]
        public Nullable<System.DateTime> EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }
        private Nullable<System.DateTime> _endTime;
    
        [DataMember]
        public Nullable<int> Progress
        {
            get { return _progress; }
            set
            {
                if (_progress != value)
                {
                    _progress = value;
                    OnPropertyChanged("Progress");
                }
            }
        }
        private Nullable<int> _progress;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Navigation to the owning session. The field is written before FixupJobSession runs. So
        /// when the fixup removes this object from the previous session's collection, that
        /// session's handler sees the reference already points elsewhere and leaves it alone.
        /// Reference equality decides whether anything changed, so a different instance with the
        /// same key still counts as a change.
        /// </summary>
        [DataMember]
        public JobSession JobSession
        {
            get { return _jobSession; }
            set
            {
                if (!ReferenceEquals(_jobSession, value))
                {
                    var previousValue = _jobSession;
                    _jobSession = value;
                    FixupJobSession(previousValue);
                    OnNavigationPropertyChanged("JobSession");
                }
            }
        }
        private JobSession _jobSession;
    
        /// <summary>
        /// Mirrors JobSession for the Node link, with FixupNode keeping Node.JobNodeSessions and
        /// NodeId in step.
        /// </summary>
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
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
        private Node _node;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// An Unchanged object becomes Modified on any scalar change. Added and Deleted states are
        /// left as they are. Listeners then receive the property name.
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
        /// Raises the event without touching tracker state. Any state change comes from the
        /// foreign-key setter that the fixup calls.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members
    
        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Explicit interface implementation, so handlers can attach only through an
        /// INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        #endregion
    
        /// <summary>
        /// The tracker is created on first read and subscribed to state changes, so reading it
        /// never yields null, even after null was assigned. The setter unsubscribes the outgoing
        /// tracker before subscribing the new one, so a replaced tracker can no longer clear this
        /// object's references.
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
        /// Entering Deleted detaches this object from both parents through
        /// ClearNavigationProperties, which runs the usual fixups.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #region Serialization Handler
    
        /// <summary>
        /// True only between OnDeserializing and OnDeserialized. While it is set, the fixups and
        /// the key-versus-reference checks are suppressed.
        /// </summary>
        protected Boolean IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Ends deserialization and enables tracking. From then on, key changes throw unless the
        /// state is Added, and reference changes record original values.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Fixup
    
        protected virtual void ClearNavigationProperties()
        {
            JobSession = null;
            Node = null;
        }
    
        /// <summary>
        /// Keeps both ends of the JobSession link consistent. Example: moving from session A to
        /// session B removes this object from A.JobNodeSessions, adds it to B.JobNodeSessions
        /// unless it is already there, and copies B.JobSessionId into JobSessionId. The Contains
        /// checks stop recursion, because B's collection handler sets JobSession back to B, which
        /// is the same reference and returns at once. With tracking on, setting the reference back
        /// to its recorded original deletes that entry instead of recording a new one. An untracked
        /// new parent has StartTracking called on it.
        /// </summary>
        private void FixupJobSession(JobSession previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.JobNodeSessions.Contains(this))
            {
                previousValue.JobNodeSessions.Remove(this);
            }
    
            if (JobSession != null)
            {
                if (!JobSession.JobNodeSessions.Contains(this))
                {
                    JobSession.JobNodeSessions.Add(this);
                }
                JobSessionId = JobSession.JobSessionId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("JobSession")
                    && ChangeTracker.OriginalValues["JobSession"] == JobSession)
                {
                    ChangeTracker.OriginalValues.Remove("JobSession");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("JobSession", previousValue);
                }
                if (JobSession != null && !JobSession.ChangeTracker.ChangeTrackingEnabled)
                {
                    JobSession.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupJobSession, applied to the Node link, Node.JobNodeSessions and
        /// NodeId.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.JobNodeSessions.Contains(this))
            {
                previousValue.JobNodeSessions.Remove(this);
            }
    
            if (Node != null)
            {
                if (!Node.JobNodeSessions.Contains(this))
                {
                    Node.JobNodeSessions.Add(this);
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

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Gets a value that indicates whether the entity has validation errors. 
        /// </summary>
        /// <value>
        /// True if this instance has errors; otherwise, false.
        /// </value>
        public bool HasErrors
        {
            get
            {
                // Counts the properties that have stored results. UpdateError never stores an
                // empty set, so any entry means at least one error.
                return this.Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name. 
        /// </summary>
        public string this[string columnName]
        {
            // Returns the first message stored for the name, or null when nothing is stored under
            // it.
            get 
            {
                IEnumerable<ValidationResult> results;
                this.Errors.TryGetValue(columnName, out results);
                return results == null ? null : results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the dictionary of errors
        /// </summary>
        /// <value>
        /// The errors dictionary
        /// </value>
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null) _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;


        /// <summary>
        /// Updates the error.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errors">The errors.</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Replaces the property's entry. Old results are removed, and new ones are added only
            // when non-empty, so null or empty input clears the error. The HasErrors notification
            // goes through OnPropertyChanged, which also moves an Unchanged tracker to Modified.
            var hasError = this.Errors.ContainsKey(propertyName);
            if (hasError) this.Errors.Remove(propertyName);
            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The validation results</returns>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            // Checks one property against its DataAnnotations attributes. The current value is
            // read by reflection, and it stays null when the property has no getter. A name that
            // matches no public property returns null, which UpdateError treats as no errors.
            var context = new ValidationContext(this, null, null) { MemberName = propertyName };

            var results = new List<ValidationResult>();
            var info = this.GetType().GetProperty(propertyName);
            object value = null;
            if (info != null)
            {
                if (info.CanRead)
                {
                    value = info.GetValue(this, null);
                }

                Validator.TryValidateProperty(value, context, results);
                return results;
            }
            return null;
        }

        /// <summary>
        /// Validates the property internal.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The validation results</returns>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // Validates and then stores the outcome, so the indexer and HasErrors reflect this
            // property's latest check.
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        #endregion

        #region IDatabaseEntity
        /// <summary>
        /// Entity-level error: the first message stored under the empty-string key.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        /// <summary>
        /// The boxed JobNodeSessionId Guid serves as the key for IDatabaseEntity.
        /// </summary>
        public object PrimaryKey
        {
            get { return JobNodeSessionId; }
        }
        #endregion
    }

    /// <summary>
    /// Result of particular job session for one node
    /// </summary>
    [DataContract]
    public class JobNodeSessionDataItem
    {
        /// <summary>
        /// Node name
        /// </summary>
        [DataMember]
        public string NodeName { get; set; }

        /// <summary>
        /// When the job was started (if NodeSessionResult == Success or NodeSessionResult == TimelimitExceeded)
        /// </summary>
        [DataMember]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// When the job was finished (if NodeSessionResult == Success)
        /// </summary>
        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Derived only from the timestamps. Both set gives Success, only StartTime gives
        /// TimelimitExceeded, and anything else gives Unreachable, including EndTime set with
        /// StartTime null. It carries no DataMember attribute, so each side recomputes it from the
        /// serialized times.
        /// </summary>
        public NodeSessionResult Result
        {
            get
            {
                if (StartTime != null && EndTime != null)
                    return NodeSessionResult.Success;
                if (StartTime != null)
                    return NodeSessionResult.TimelimitExceeded;

                return NodeSessionResult.Unreachable;
            }
        }
    }
}
