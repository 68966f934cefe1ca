/*
 * Holds one run of a job as a serializable, change-tracked entity. It carries a Guid key, the
 * owning Job, timing, progress, an error text and a stored result code, plus the JobNodeSessions
 * collection of per-node records. FixupJob keeps the Job reference and JobId in step. The
 * collection is wired so that adding or removing a JobNodeSession sets or clears that item's
 * JobSession, and the item's own fixup then agrees without recursing. ResultStatus exposes the
 * stored integer as TaskResultStatus. JobSessionDataItem is a flat summary with node counts and a
 * result that falls back to FAIL.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference=true preserves identity across the Job and JobNodeSession links, which point
    /// back at this object, so the serializer writes the cycle once.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Job))]
    [KnownType(typeof(JobNodeSession))]
    public class JobSession: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// Primary key. A different Guid throws InvalidOperationException while tracking is enabled
        /// and the state is not Added. Assigning the value it already holds returns before any
        /// check.
        /// </summary>
        [DataMember]
        public System.Guid JobSessionId
        {
            get { return _jobSessionId; }
            set
            {
                if (_jobSessionId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'JobSessionId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _jobSessionId = value;
                    OnPropertyChanged("JobSessionId");
                }
            }
        }
        private System.Guid _jobSessionId;
    
        /// <summary>
        /// Foreign key to Job. The previous value is recorded first. Then a loaded Job whose JobId
        /// differs is set to null, which through FixupJob removes this session from that job's
        /// JobSessions. FixupJob writes the matching id here, so it never clears its own reference.
        /// The check is skipped during deserialization.
        /// </summary>
        [DataMember]
        public System.Guid JobId
        {
            get { return _jobId; }
            set
            {
                if (_jobId != value)
                {
                    ChangeTracker.RecordOriginalValue("JobId", _jobId);
                    if (!IsDeserializing)
                    {
                        if (Job != null && Job.JobId != value)
                        {
                            Job = null;
                        }
                    }
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }
        private System.Guid _jobId;
    
        /// <summary>
        /// StartTime, EndTime, Progress, ErrorMessage and JobResultStatusInt share one rule. An
        /// unequal value is stored and sent to OnPropertyChanged, which marks an Unchanged tracker
        /// Modified. An equal value, with strings compared by content, does nothing.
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
    
        [DataMember]
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }
        private string _errorMessage;
    
        /// <summary>
        /// Raw storage behind ResultStatus; null means no result code has been stored.
        /// </summary>
        [DataMember]
        public Nullable<int> JobResultStatusInt
        {
            get { return _jobResultStatusInt; }
            set
            {
                if (_jobResultStatusInt != value)
                {
                    _jobResultStatusInt = value;
                    OnPropertyChanged("JobResultStatusInt");
                }
            }
        }
        private Nullable<int> _jobResultStatusInt;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The collection is created on first read with FixupJobNodeSessions attached, so reading
        /// it never yields null. Replacing it is refused while tracking is enabled. Otherwise the
        /// handler is moved from the old instance to the new one, so later changes to the old
        /// collection no longer touch their items.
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
        /// Navigation to the owning job. The field is assigned before FixupJob, so the previous
        /// job's removal handling sees that this session already points elsewhere. Reference
        /// equality decides whether anything changed.
        /// </summary>
        [DataMember]
        public Job Job
        {
            get { return _job; }
            set
            {
                if (!ReferenceEquals(_job, value))
                {
                    var previousValue = _job;
                    _job = value;
                    FixupJob(previousValue);
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
        private Job _job;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Same state rule as the other entities: Unchanged becomes Modified, while Added and
        /// Deleted stay as they are.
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
        /// Raises the event only. Reference and collection changes reach the tracker through the
        /// fixups and the JobId setter instead.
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
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        #endregion
    
        /// <summary>
        /// The tracker is created lazily and subscribed, so it is never null when read. The setter
        /// unsubscribes the outgoing tracker before attaching the new one, so only the current
        /// tracker's Deleted transition clears this session.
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
        /// Entering Deleted runs ClearNavigationProperties, which detaches this session from its
        /// job and empties its node records.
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
        /// Set only between the two serialization callbacks. While it is set, FixupJob and
        /// FixupJobNodeSessions return immediately and JobId skips its reference check.
        /// </summary>
        protected Boolean IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Leaving deserialization turns tracking on. From then on, key changes throw unless the
        /// state is Added, and collection and reference changes are recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #endregion

        #region Fixup
    
        /// <summary>
        /// Clears the node records first, then sets Job to null. That assignment runs FixupJob,
        /// which removes this session from the previous job's JobSessions.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            JobNodeSessions.Clear();
            Job = null;
        }
    
        /// <summary>
        /// Keeps both ends of the Job link consistent. Example: moving from job A to job B removes
        /// this session from A.JobSessions, adds it to B.JobSessions if it is absent, and copies
        /// B.JobId into JobId, which records JobId's original value. With tracking on, returning to
        /// the recorded original reference deletes that entry instead of recording another. A new
        /// job whose tracker is disabled has StartTracking called.
        /// </summary>
        private void FixupJob(Job previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.JobSessions.Contains(this))
            {
                previousValue.JobSessions.Remove(this);
            }
    
            if (Job != null)
            {
                if (!Job.JobSessions.Contains(this))
                {
                    Job.JobSessions.Add(this);
                }
                JobId = Job.JobId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Job")
                    && ChangeTracker.OriginalValues["Job"] == Job)
                {
                    ChangeTracker.OriginalValues.Remove("Job");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Job", previousValue);
                }
                if (Job != null && !Job.ChangeTracker.ChangeTrackingEnabled)
                {
                    Job.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Reacts to changes in JobNodeSessions. Example: adding item X sets X.JobSession to this
        /// session, and X's own fixup finds X already in this collection, so it only copies
        /// JobSessionId into X. With tracking on, X has tracking started if needed and the addition
        /// is recorded. A removed item has JobSession cleared only if it still refers here. An item
        /// taken out because it was moved to another session therefore keeps its new owner, and its
        /// removal is still recorded.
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
                    item.JobSession = this;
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
                    if (ReferenceEquals(item.JobSession, this))
                    {
                        item.JobSession = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("JobNodeSessions", item);
                    }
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
            // Replaces the property's entry, adding new results only when non-empty, so null or
            // empty input clears the error. The HasErrors notification also moves an Unchanged
            // tracker to Modified.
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
            // Validates one property by its DataAnnotations attributes, using the value read by
            // reflection, or null when there is no getter. A name with no matching public property
            // returns null, which UpdateError treats as no errors.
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
            // Validates and stores the outcome, so the indexer and HasErrors show this property's
            // latest check.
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
        /// The boxed JobSessionId Guid serves as the key for IDatabaseEntity.
        /// </summary>
        public object PrimaryKey
        {
            get { return JobSessionId; }
        }
        #endregion

        /// <summary>
        /// Assigns a fresh collection through the setter, so FixupJobNodeSessions is attached from
        /// the start.
        /// </summary>
        public JobSession()
        {
            this.JobNodeSessions = new TrackableCollection<JobNodeSession>();
        }

        /// <summary>
        /// Typed view over JobResultStatusInt. Null maps to null; any other integer is cast to the
        /// enum without a range check, so an undefined code comes back as a raw enum value. Setting
        /// it writes the enum's integer through the change-tracked setter.
        /// </summary>
        public TaskResultStatus? ResultStatus
        {
            get
            {
                return JobResultStatusInt == null ? (TaskResultStatus?)null : (TaskResultStatus?)(int)JobResultStatusInt;
            }
            set
            {
                JobResultStatusInt = value == null ? (int?)null : (int?)value;
            }
        }
    }

    /// <summary>
    /// Data transfer entity to transer data about job session between services
    /// Used to minimize network traffic
    /// Contains data about job session, name of job and result of the session
    /// </summary>
    [DataContract]
    public class JobSessionDataItem
    {
        [DataMember]
        public Guid JobSessionId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        /// <summary>
        /// When the executing of the job was started or null if it wasn't even started yet
        /// </summary>
        [DataMember]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// When the job was finished
        /// </summary>
        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// A null code reads as FAIL, so check JobResultStatusInt to tell a missing code from a
        /// recorded FAIL. It carries no DataMember attribute, so each side derives it from the
        /// serialized integer.
        /// </summary>
        public TaskResultStatus JobResult
        {
            get
            {
                return JobResultStatusInt != null ? (TaskResultStatus)JobResultStatusInt.Value : TaskResultStatus.FAIL;
            }
        }

        [DataMember]
        public int? JobResultStatusInt { get; set; }


        /// <summary>
        /// How many nodes has finished with the job (they send back the feedback)
        /// </summary>
        [DataMember]
        public int? FinishedNodesCount { get; set; }

        /// <summary>
        /// How many nodes were unreachable during the job processing
        /// </summary>
        [DataMember]
        public int? UnreachableNodesCount { get; set; }

        /// <summary>
        /// How many nodes timed-out
        /// </summary>
        [DataMember]
        public int? TimeoutedNodesCount { get; set; }

        /// <summary>
        /// Whether the job was processed on any node or not
        /// </summary>
        [DataMember]
        public bool HasNodeSessions { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
