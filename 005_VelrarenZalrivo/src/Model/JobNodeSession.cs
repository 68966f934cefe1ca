/*
 * Links one job session to one node and holds a start time, an end time and a progress value as a
 * self-tracking entity. The key setters record their old value in the ObjectChangeTracker. Outside
 * deserialization, they also drop any navigation reference whose id no longer matches. The
 * navigation setters call the fixup methods, which keep the other side's JobNodeSessions
 * collection and the foreign-key id in step. Each scalar change marks the tracker Modified unless
 * it is Added or Deleted, then raises PropertyChanged and ErrorsChanged. Validation runs only when
 * GetErrors is called, and its per-property results feed HasErrors and the IDataErrorInfo indexer.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference keeps object identity when serialized, so the cycle from this entity to
    /// JobSession or Node and back through their JobNodeSessions collections is written once rather
    /// than looping.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(JobSession))]
    [KnownType(typeof(Node))]
    public class JobNodeSession : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        [DataMember]
        public Guid JobNodeSessionId
        {
            get { return _jobNodeSessionId; }
            set
            {
                if (_jobNodeSessionId != value)
                {
                    // The key may change only while tracking is off or the entity is Added; a
                    // tracked Unchanged or Modified entity throws here instead.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "JobNodeSessionId" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _jobNodeSessionId = value;
                    OnPropertyChanged("JobNodeSessionId");
                }
            }
        }
        private Guid _jobNodeSessionId;
    
        [DataMember]
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // The old foreign key is kept before it is overwritten, so the tracker still
                    // knows which node this row pointed to.
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    if (!IsDeserializing)
                    {
                        // A loaded Node with a different id is dropped so the reference and the id
                        // never disagree; setting it to null runs FixupNode, which removes this
                        // entity from that node's collection.
                        if (Node != null && Node.NodeId != value)
                        {
                            Node = null;
                        }
                    }
                    // Assigned after the reference is cleared, because FixupNode with a null Node
                    // leaves NodeId alone and so cannot undo the new value.
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private Guid _nodeId;
    
        [DataMember]
        public Guid JobSessionId
        {
            get { return _jobSessionId; }
            set
            {
                if (_jobSessionId != value)
                {
                    ChangeTracker.RecordOriginalValue("JobSessionId", _jobSessionId);
                    if (!IsDeserializing)
                    {
                        // Same rule as NodeId: a mismatched JobSession is cleared first, and its
                        // fixup detaches this entity from the old session's collection.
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
        private Guid _jobSessionId;
    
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
    
        /// <summary>
        /// Stored as given; no range is checked here.
        /// </summary>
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
    
        [DataMember]
        public JobSession JobSession
        {
            get { return _jobSession; }
            set
            {
                // Reference comparison, so swapping in a different instance always runs fixup,
                // even if it carries the same id.
                if (!ReferenceEquals(_jobSession, value))
                {
                    var previousValue = _jobSession;
                    _jobSession = value;
                    // The field is set before fixup so FixupJobSession reads the new value through
                    // the property while getting the old one as its argument.
                    FixupJobSession(previousValue);
                    // Unlike OnPropertyChanged, this neither marks the entity Modified nor raises
                    // ErrorsChanged; the foreign-key assignment inside fixup does that.
                    OnNavigationPropertyChanged("JobSession");
                }
            }
        }
        private JobSession _jobSession;
    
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
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted take precedence, so editing a new or deleted entity does not turn
            // it into a plain update.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // These names describe the error state itself, so no ErrorsChanged is raised for them.
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            { return; }
            RaiseErrorsChanged(propertyName);
        }
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Implemented explicitly, so listeners subscribe through an INotifyPropertyChanged
        /// reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily and hooked up at once, so the deletion handling below works even
                // if no tracker was ever assigned.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so a replaced tracker
                // can no longer clear this entity's references; after a null assignment the getter
                // builds a fresh tracker on next use.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Clearing both references on deletion runs both fixups, removing this entity from its
            // JobSession's and Node's collections.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        #region Deserialization Methods
        /// <summary>
        /// True between the two serialization callbacks; while set, fixup and the id-mismatch
        /// clearing are skipped so members can arrive in any order.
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
            // Tracking starts only once the whole graph is read, so loading values is not recorded
            // as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Fixup Methods
    
        protected virtual void ClearNavigationProperties()
        {
            // Goes through the properties, not the fields, so each fixup runs and the related
            // collections are updated.
            JobSession = null;
            Node = null;
            
        }
    
        private void FixupJobSession(JobSession previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            // Detaches from the old session first so this entity never sits in two sessions'
            // collections.
            if (previousValue != null && previousValue.JobNodeSessions.Contains(this))
            {
                previousValue.JobNodeSessions.Remove(this);
            }
            if (JobSession != null)
            {
                // The Contains check stops a duplicate entry when the collection side has already
                // added this entity.
                if (!JobSession.JobNodeSessions.Contains(this))
                {
                    JobSession.JobNodeSessions.Add(this);
                }
                // Copying the id here does not clear the reference, because the JobSessionId
                // setter sees a JobSession whose id already matches.
                JobSessionId = JobSession.JobSessionId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original undoes the change, so the entry is removed;
                // for example, switching A to B records A, and switching back to A finds A and
                // removes it. The == here compares object references.
                if (ChangeTracker.OriginalValues.ContainsKey("JobSession")
                    && ChangeTracker.OriginalValues["JobSession"] == JobSession)
                {
                    ChangeTracker.OriginalValues.Remove("JobSession");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("JobSession", previousValue);
                }
                // The newly linked session is put under tracking too, so its later edits are
                // recorded.
                if (JobSession != null && !JobSession.ChangeTracker.ChangeTrackingEnabled)
                {
                    JobSession.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupJobSession for the Node side: collection membership, NodeId and
        /// original-value bookkeeping.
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

        #region error handling

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // Validates again on each call and refreshes the cached errors, so HasErrors and the
            // indexer reflect the latest call only.
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        public bool HasErrors
        {
            get
            {
                // True when any property kept a non-empty error set from its last validation,
                // whether or not the values changed since then.
                return !(Errors.Values.Count == 0);
            }
        }


        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // Reads only the cache; a property that was never validated reports no error.
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);

                if (errors == null)
                    return null;
                // Only the first message is returned, even when a property has several failures.
                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // The old entry is always dropped, so a null or empty result clears that property's
            // errors.
            var raiseHasErrors = Errors.ContainsKey(propertyName);

            if (raiseHasErrors)
                Errors.Remove(propertyName);
            if (errors != null && errors.Count() > 0)
                Errors.Add(propertyName, errors);

            // HasErrors is announced on every update, even when the error state did not change.
            OnNavigationPropertyChanged("HasErrors");
        }

        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            // The property is found by name through reflection; an unknown name returns null
            // instead of a list, which UpdateError treats as no errors.
            var pi = GetType().GetProperty(propertyName);
            object value = null;
            if (pi != null)
            {
                // A property without a getter is validated as null.
                if (pi.CanRead)
                    value = pi.GetValue(this, null);
                // Checks the DataAnnotations attributes declared on that one property against its
                // current value.
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        string IDataErrorInfo.Error
        {
            // Reads whatever GetErrors cached when it was called with a null name, which maps to
            // this same key.
            get { return (this)[string.Empty]; }
        }

        #endregion
    

        #region IDatabaseEntity implementation

            /// <summary>
            /// Exposes the Guid key, boxed as object, for generic database code.
            /// </summary>
            public object PrimaryKey
            {
                get { return this.JobNodeSessionId; }
            }

        #endregion

    }
}
