/*
 * Holds one run of a job: its key, the owning job's id, start and end times, progress and an
 * integer result status, plus links to the job and to per-node sessions. Every primitive setter
 * goes through OnPropertyChanged, which moves the change tracker to Modified (unless Added or
 * Deleted) and raises PropertyChanged and ErrorsChanged. The Job reference and the JobNodeSessions
 * collection are kept in step in both directions by the fixup methods, which do nothing while
 * IsDeserializing is set. Validation runs only when GetErrors is called; it caches results per
 * property for the indexer and HasErrors. When the tracker's state changes to Deleted, both
 * navigation links are cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference = true makes the serializer keep object identity, so the cycle of a job listing
    /// this session and this session pointing back at the job can be serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Job))]
    [KnownType(typeof(JobNodeSession))]
    public class JobSession : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid JobSessionId
        {
            get { return _jobSessionId; }
            set
            {
                // Assigning the value already held raises no notification and does not mark the
                // object Modified.
                if (_jobSessionId != value)
                {
                    // The key may change freely while tracking is off or the object is Added;
                    // otherwise the assignment throws before anything is stored.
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
    
        [DataMember]
        public System.Guid JobId
        {
            get { return _jobId; }
            set
            {
                if (_jobId != value)
                {
                    // The old id is handed to the tracker before the field changes, also during
                    // deserialization.
                    ChangeTracker.RecordOriginalValue("JobId", _jobId);
                    // While deserializing, the Job reference and JobId arrive separately, so they
                    // are not cross-checked here.
                    if (!IsDeserializing)
                    {
                        // If the new id no longer matches the attached job, the reference is
                        // dropped; setting Job to null runs FixupJob, which removes this session
                        // from that job's JobSessions list.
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
        /// No range is enforced; any int or null is stored.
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
    
        /// <summary>
        /// Raw storage behind ResultStatus; this integer is what gets serialized.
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
    
        [DataMember]
        public TrackableCollection<JobNodeSession> JobNodeSessions
        {
            get
            {
                // Lazily creates the collection and subscribes the fixup handler, so reading the
                // property never yields null.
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
                    // Swapping the whole collection is refused while tracking is on, because the
                    // tracker would not see the items of the old or new collection as removals or
                    // additions.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Unsubscribing the old collection stops its later changes from rewriting
                    // JobSession on items this object no longer owns.
                    if (_jobNodeSessions != null)
                    {
                        _jobNodeSessions.CollectionChanged -= FixupJobNodeSessions;
                    }
                    _jobNodeSessions = value;
                    if (_jobNodeSessions != null)
                    {
                        _jobNodeSessions.CollectionChanged += FixupJobNodeSessions;
                    }
                    // Uses the navigation path, so replacing the collection does not mark this
                    // object Modified.
                    OnNavigationPropertyChanged("JobNodeSessions");
                }
            }
        }
        private TrackableCollection<JobNodeSession> _jobNodeSessions;
    
        [DataMember]
        public Job Job
        {
            get { return _job; }
            set
            {
                // Compared by reference: a different Job instance with the same JobId still counts
                // as a change.
                if (!ReferenceEquals(_job, value))
                {
                    var previousValue = _job;
                    _job = value;
                    // FixupJob runs after the field is set because it reads Job as the new value
                    // and gets the old one as its argument.
                    FixupJob(previousValue);
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
        private Job _job;

        #endregion
        #region ChangeTracking
    
        #region INotifyPropertyChanged
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; any other state becomes Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Skipping the validation-status properties avoids raising ErrorsChanged for the
            // properties that report on errors themselves.
            if (propertyName != "IsValid" && propertyName != "HasErrors")
            {
                RaiseErrorsChanged(propertyName);
            }
        }
    
        /// <summary>
        /// Raises only PropertyChanged: no tracker state change and no ErrorsChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so listeners must subscribe through the INotifyPropertyChanged
        /// interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        #endregion
        #region ObjectWithChangeTracker
        /// <summary>
        /// Gets or sets a value indicating whether this object is deserializing.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before any members are filled, so setters and fixup skip cross-linking while the
            // graph is being rebuilt.
            IsDeserializing = true;
        }
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Every deserialized instance comes back with change tracking switched on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    // Created on first access, which can happen from any setter; the Deleted
                    // handler is attached at creation.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler moves with the tracker, so state changes on a replaced tracker no
                // longer clear this object's links.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                // Only the change to Deleted clears links; other state changes are ignored.
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region Association Fixup
    
        protected virtual void ClearNavigationProperties()
        {
            // Cleared through the collection so its change handler runs; then Job = null goes
            // through FixupJob and removes this session from the job's list.
            JobNodeSessions.Clear();
            Job = null;
        }
        
        private void FixupJob(Job previousValue)
        {
            // During deserialization the links are left exactly as read.
            if (IsDeserializing)
            {
                return;
            }
    
            // The old job stops listing this session before the new job is linked.
            if (previousValue != null && previousValue.JobSessions.Contains(this))
            {
                previousValue.JobSessions.Remove(this);
            }
    
            if (Job != null)
            {
                // The Contains check stops this session from being added to the same job's list
                // twice.
                if (!Job.JobSessions.Contains(this))
                {
                    Job.JobSessions.Add(this);
                }
                // Copies the foreign key from the new job; the JobId setter then finds the ids
                // equal and keeps the Job reference.
                if (JobId != Job.JobId)
                {
                    JobId = Job.JobId;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Changing back to the recorded original drops the record. For example, A to B
                // records A; B back to A finds A stored and removes the entry, so the link no
                // longer shows as changed.
                if (ChangeTracker.OriginalValues.ContainsKey("Job")
                    && ChangeTracker.OriginalValues["Job"] == Job)
                {
                    ChangeTracker.OriginalValues.Remove("Job");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Job", previousValue);
                }
                // A job attached while this object is tracked is put under tracking too.
                if (Job != null && !Job.ChangeTracker.ChangeTrackingEnabled)
                {
                    Job.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Keeps each node session's back-reference consistent with membership in this collection
        /// and tells the tracker about additions and removals.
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
                    // Added items are pointed at this session, even if they belonged to another
                    // one.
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
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another session keeps its new owner.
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
        #region ComplexTypes

        #endregion
        #region Validation
    
        #region INotifyDataErrorInfo implementation
    
        /// <summary>
        /// Called from every OnPropertyChanged, so ErrorsChanged fires on each primitive change
        /// even though no validation has run; listeners then call GetErrors to compute the errors.
        /// </summary>
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (_errorsChanged != null)
            {
                _errorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { _errorsChanged += value; }
            remove { _errorsChanged -= value; }
        }
        private EventHandler<DataErrorsChangedEventArgs> _errorsChanged;
        /// <summary>
        /// Validates on every call and refreshes the cache; null is turned into an empty name,
        /// which matches no property, so the result is null and the empty-name entry is removed.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }
    
        /// <summary>
        /// Reflects only the properties validated so far through GetErrors, not the whole object.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }    

        #endregion //INotifyDataErrorInfo
        #region IDataErrorInfo

        /// <summary>
        /// Maps a property name to its last non-empty validation results; a key is present only
        /// while that property has errors.
        /// </summary>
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
        /// Reads the cache only, without validating: returns the first message stored for the name,
        /// or null if none is cached.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors = null;
                Errors.TryGetValue(columnName, out errors);
                return errors == null ? null : errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        #endregion //IDataErrorInfo

        #region Validation Implementation

        /// <summary>
        /// An empty or null result removes the entry, so a property that passes validation no
        /// longer counts toward HasErrors.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool exists = Errors.ContainsKey(propertyName);
            if (exists)
            {
                Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }
            // Raised through the navigation path so that recording errors does not mark the object
            // Modified.
            OnNavigationPropertyChanged("HasErrors");
        }
        /// <summary>
        /// Looks the property up by name on the runtime type and validates its current value
        /// against that property's data-annotation attributes. An unknown name gives null rather
        /// than an empty list; a write-only property is validated with a null value.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
    
            PropertyInfo property = this.GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
                return validationResults;
            }
            return null;
        }
        
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Looks up the empty-name entry, which GetErrors never adds because no property has an
        /// empty name, so this is null unless an override of ValidateProperty returns results for
        /// it.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion //Validation Implementation

        #endregion //Validation
        #region PrimaryKey

        /// <summary>
        /// The Guid key is returned boxed as object.
        /// </summary>
        public object PrimaryKey
        {
            get { return JobSessionId; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for JobSession object.
        /// </summary>
        public JobSession()
        {
            // Goes through the setter so the fixup handler is subscribed to the collection.
            this.JobNodeSessions = new TrackableCollection<JobNodeSession>();
        }

        #endregion

        /// <summary>
        /// Typed view over JobResultStatusInt; it is not a data member, so only the integer is
        /// serialized.
        /// </summary>
        public TaskResultStatus? ResultStatus
        {
            get
            {
                int? res = JobResultStatusInt;
                if (res == null) return null;
                // The int is cast without a range check: a stored 99 comes back as
                // (TaskResultStatus)99 rather than a named value.
                return (TaskResultStatus)res;
            }
            set
            {
                // Writes through JobResultStatusInt, so listeners see a change to
                // "JobResultStatusInt", not "ResultStatus"; null clears the stored value.
                JobResultStatusInt = value.HasValue ? (int)value.Value : new int?();
            }
        }
    }
}
