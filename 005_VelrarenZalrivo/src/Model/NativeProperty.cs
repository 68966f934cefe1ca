/*
 * A change-tracked entity that stores one path and value string pair under a Guid key and can be
 * linked to a NodeGroup, a Job and a TaskType. Scalar setters pass through OnPropertyChanged,
 * which marks the entity Modified unless it is Added or Deleted and raises PropertyChanged and
 * ErrorsChanged. Setting a navigation property runs a Fixup method that moves this entity between
 * the related objects' NativeProperties collections, copies the related key into the matching
 * foreign key and records the previous reference with the ChangeTracker. While IsDeserializing is
 * true, the Fixup methods and the foreign-key setters' clearing of stale references are skipped.
 * Once deserialization ends, tracking is switched on. GetErrors runs DataAnnotations validation
 * and caches the results, and HasErrors and the indexer read that cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [KnownType(typeof(TaskType))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(NodeGroup))]
    [KnownType(typeof(Job))]
    public class NativeProperty : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Guid PropertyId
        {
            get { return _propertyId; }
            set
            {
                if (_propertyId != value)
                {
                    // The key is locked only while tracking is on and the entity is not Added.
                    // With tracking off, any value is accepted.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (ChangeTracker.State != ObjectState.Added)
                        {
                            throw new InvalidOperationException("The property 'PropertyId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                        }
                    }
                    _propertyId = value;
                    OnPropertyChanged("PropertyId");
                }
            }
        }
        private global::System.Guid _propertyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.String PropertyPath
        {
            get { return _propertyPath; }
            set
            {
                // String != compares content, so assigning an equal string raises no event and
                // leaves the state unchanged.
                if (_propertyPath != value)
                {
                    _propertyPath = value;
                    OnPropertyChanged("PropertyPath");
                }
            }
        }
        private global::System.String _propertyPath;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.String PropertyValue
        {
            get { return _propertyValue; }
            set
            {
                if (_propertyValue != value)
                {
                    _propertyValue = value;
                    OnPropertyChanged("PropertyValue");
                }
            }
        }
        private global::System.String _propertyValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<global::System.Boolean> Deleted
        {
            get { return _deleted; }
            set
            {
                // Lifted comparison treats null and false as different, so null to false counts as
                // a change and marks the entity Modified.
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }
        private Nullable<global::System.Boolean> _deleted;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public Nullable<global::System.Guid> NodeGroupId
        {
            get { return _nodeGroupId; }
            set
            {
                if (_nodeGroupId != value)
                {
                    // The old key goes to the tracker before anything else runs, even when the
                    // value is only being detached from a loaded NodeGroup.
                    ChangeTracker.RecordOriginalValue("NodeGroupId", _nodeGroupId);
                    if (!IsDeserializing)
                    {
                        // A loaded NodeGroup whose key no longer matches is dropped.
                        // FixupNodeGroup then sets NodeGroupId to null through a nested call, and
                        // the assignment below overwrites that null. For example, with a group
                        // keyed Y and a new value X, the result is NodeGroup null and NodeGroupId
                        // X.
                        if (NodeGroup != null && NodeGroup.NodeGroupId != value)
                        {
                            NodeGroup = null;
                        }
                    }
                    _nodeGroupId = value;
                    OnPropertyChanged("NodeGroupId");
                }
            }
        }
        private Nullable<global::System.Guid> _nodeGroupId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Nullable<global::System.Guid> TaskTypeId
        {
            get { return _taskTypeId; }
            set
            {
                if (_taskTypeId != value)
                {
                    ChangeTracker.RecordOriginalValue("TaskTypeId", _taskTypeId);
                    if (!IsDeserializing)
                    {
                        // Works like the NodeGroupId check, except that TaskType exposes its key
                        // as Id.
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
        private global::System.Nullable<global::System.Guid> _taskTypeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Nullable<global::System.Guid> JobId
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
        private global::System.Nullable<global::System.Guid> _jobId;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public NodeGroup NodeGroup
        {
            get { return _nodeGroup; }
            set
            {
                // ReferenceEquals means a different instance carrying the same key still counts as
                // a change and goes through fixup.
                if (!ReferenceEquals(_nodeGroup, value))
                {
                    var previousValue = _nodeGroup;
                    // The field is assigned before fixup because FixupNodeGroup reads the new
                    // reference through the property and gets only the old one as its argument.
                    _nodeGroup = value;
                    FixupNodeGroup(previousValue);
                    OnNavigationPropertyChanged("NodeGroup");
                }
            }
        }
        private NodeGroup _nodeGroup;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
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

        #endregion

        #region ChangeTracking
        #pragma warning disable 0067
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are. Any other state becomes Modified on every
            // change passed through here.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Only these two names return here without raising ErrorsChanged. Every other name
            // raises it, so listeners can call GetErrors again for that property.
            if (propertyName == "IsValid" || propertyName=="HasErrors")
            {
                return;
            }
            RaiseErrorsChanged(propertyName);

        }
        
        /// <summary>
        /// Raises PropertyChanged only. It leaves ChangeTracker.State alone and raises no
        /// ErrorsChanged, so reference swaps and HasErrors notifications don't mark the entity
        /// Modified by themselves.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference.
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
        private ObjectChangeTracker _changeTracker;
        
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first access, so any code that reads ChangeTracker,
                // including OnPropertyChanged, always gets a non-null tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing from the old tracker keeps its state changes from clearing this
                // entity's references after it has been replaced.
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
            // Moving to Deleted detaches all three references. Each fixup then removes this entity
            // from the related collection and nulls the matching foreign key.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only between the two serialization callbacks below, so ordinary code always sees
        /// false.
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
            // Every deserialized instance starts tracking, whatever setting it was serialized
            // with.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Each assignment goes through its setter and fixup rather than the field, so inverse
        /// collections and keys are kept consistent.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            NodeGroup = null;
            Job = null;
            TaskType = null;
        }

        #endregion

        #region Association Fixup
        
        /// <summary>
        /// Every caller shown uses the default skipKeys of false, so clearing the reference always
        /// nulls NodeGroupId as well.
        /// </summary>
        private void FixupNodeGroup(NodeGroup previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            // Removes this entity from the old group's NativeProperties, and the Contains check
            // avoids a needless removal.
            if (previousValue != null && previousValue.NativeProperties.Contains(this))
            {
                previousValue.NativeProperties.Remove(this);
            }
        
            if (NodeGroup != null)
            {
                // Contains keeps a repeated assignment from adding this entity twice to the
                // group's collection.
                if (!NodeGroup.NativeProperties.Contains(this))
                {
                    NodeGroup.NativeProperties.Add(this);
                }
                NodeGroupId = NodeGroup.NodeGroupId;
            }
            else if (!skipKeys)
            {
                NodeGroupId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new reference, the change has been undone,
                // so the entry is dropped instead of recorded. For example, A to B records A, and
                // then B back to A removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("NodeGroup")
                    && ChangeTracker.OriginalValues["NodeGroup"] == NodeGroup)
                {
                    ChangeTracker.OriginalValues.Remove("NodeGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("NodeGroup", previousValue);
                }
                // The newly linked group begins tracking too, so its later changes are captured
                // along with this entity's.
                if (NodeGroup != null && !NodeGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    NodeGroup.StartTracking();
                }
            }
        }
        
        /// <summary>
        /// Does the same steps as FixupNodeGroup for the Job reference, its NativeProperties
        /// collection and JobId.
        /// </summary>
        private void FixupJob(Job previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.NativeProperties.Contains(this))
            {
                previousValue.NativeProperties.Remove(this);
            }
        
            if (Job != null)
            {
                if (!Job.NativeProperties.Contains(this))
                {
                    Job.NativeProperties.Add(this);
                }
                JobId = Job.JobId;
            }
            else if (!skipKeys)
            {
                JobId = null;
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
        /// Does the same steps as FixupNodeGroup for the TaskType reference, with TaskTypeId taken
        /// from TaskType.Id.
        /// </summary>
        private void FixupTaskType(TaskType previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.NativeProperties.Contains(this))
            {
                previousValue.NativeProperties.Remove(this);
            }
        
            if (TaskType != null)
            {
                if (!TaskType.NativeProperties.Contains(this))
                {
                    TaskType.NativeProperties.Add(this);
                }
                TaskTypeId = TaskType.Id;
            }
            else if (!skipKeys)
            {
                TaskTypeId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("TaskType")
                    && ChangeTracker.OriginalValues["TaskType"] == TaskType)
                {
                    ChangeTracker.OriginalValues.Remove("TaskType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("TaskType", previousValue);
                }
                if (TaskType != null && !TaskType.ChangeTracker.ChangeTrackingEnabled)
                {
                    TaskType.StartTracking();
                }
            }
        }
        #endregion
        #region IDataErrorInfo Members

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
        
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on every call and stores the result as a side effect. A null name becomes "",
        /// which matches no property, so the shown ValidateProperty returns null and any cached ""
        /// entry is removed.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }
        
        /// <summary>
        /// UpdateError stores only non-empty result sets, so any cached entry means at least one
        /// error. Properties never passed to GetErrors are not counted.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return (this.Errors.Values.Count > 0);
            }
        }
        
        #endregion
        #region Error Support
        
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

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
        /// Reads only the cache and never validates. A property returns null until GetErrors has
        /// been called for it, and after that it returns the first cached message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> outError;
                this.Errors.TryGetValue(columnName, out outError);
                if (outError == null)
                {
                    return null;
                }
                return outError.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        private void UpdateError(String propertyName, IEnumerable<ValidationResult> errors)
        {
            // Removing the old entry first lets a successful validation clear a property's errors.
            // A new entry is added only if errors remain.
            bool existing = this.Errors.ContainsKey(propertyName);

            if (existing)
            {
                this.Errors.Remove(propertyName);
            }
            // Count() enumerates the results, so a lazy sequence would be run here and again by
            // each later reader.
            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            // Sent through OnNavigationPropertyChanged so that refreshing errors neither marks the
            // entity Modified nor raises ErrorsChanged again.
            this.OnNavigationPropertyChanged("HasErrors");
        }
        
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            // Looks up a public property by name on the runtime type. An unknown name returns null
            // rather than an empty list, and UpdateError treats both the same way.
            var info = GetType().GetProperty(propertyName);
            object value = null;
            if (info != null)
            {
                // A write-only property is validated with a null value.
                if (info.CanRead)
                {
                    value = info.GetValue(this, null);
                }
                // TryValidateProperty collects failures into results rather than throwing, so the
                // returned list is empty when validation passes.
                System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);
                return results;
            }
            return null;
        }
        
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            this.UpdateError(propertyName, results);
            return results;
        }

        String IDataErrorInfo.Error
        {
            // Reads the cache under "". With the shown ValidateProperty that key is never stored,
            // so this always returns null.
            get { return this[string.Empty]; }
        }
        
        #endregion
        
        #region IDatabaseEntity Members
        
        public object PrimaryKey
        {
            get
            {
                // The Guid key is boxed, so callers comparing keys should use Equals rather than
                // reference equality.
                return PropertyId;
            }
        }
        
        #endregion

    } // end class NativeProperty
} // end namespace Velraren.Zalrivo.Model
