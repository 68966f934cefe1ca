/*
 * Holds one path/value pair that can be linked to a NodeGroup, a TaskType and a Job, and tracks
 * its own changes for persistence. Scalar setters call OnPropertyChanged, which moves the
 * ChangeTracker state to Modified unless it is Added or Deleted. Foreign-key setters record the
 * old key and drop a linked object whose key no longer matches. Navigation setters call a Fixup
 * method that keeps the related object's NativeProperties collection, the foreign key and the
 * recorded original references in step. Fixups are suspended while IsDeserializing is set, and
 * OnDeserializedMethod then turns tracking on; data-annotation validation fills an error
 * dictionary that IDataErrorInfo reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference=true makes the data contract serializer write shared objects once and refer to
    /// them afterwards, so this entity and the related objects whose NativeProperties collections
    /// contain it serialize as a graph with cycles rather than failing or duplicating. The
    /// KnownType attributes let the serializer resolve the three related types.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Velraren.Zalrivo.Model.NodeGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Velraren.Zalrivo.Model.TaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Velraren.Zalrivo.Model.Job))]
    public class NativeProperty : global::Velraren.Zalrivo.Model.IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.IDataErrorInfo, global::Velraren.Zalrivo.Model.IDatabaseEntity
    {
        #region Primitive Properties
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PropertyId
        {
            get
            {
                return _propertyId;
            }
            set
            {
                // The equality check comes first, so assigning the current Guid never throws and
                // never marks the object Modified.
                if (_propertyId != value)
                {
                    // Key rule: once tracking is enabled, the key can only change in the Added
                    // state. For example, an entity in the Unchanged state with tracking on throws
                    // when given a different Guid, while a new Added entity accepts it.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != global::Velraren.Zalrivo.Model.ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'PropertyId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _propertyId = value;
                    OnPropertyChanged("PropertyId");
                }
            }
        }
        private global::System.Guid _propertyId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PropertyPath
        {
            get
            {
                return _propertyPath;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string from another
                // instance raises no notification and leaves the state unchanged.
                if (_propertyPath != value)
                {
                    _propertyPath = value;
                    OnPropertyChanged("PropertyPath");
                }
            }
        }
        private string _propertyPath;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PropertyValue
        {
            get
            {
                return _propertyValue;
            }
            set
            {
                if (_propertyValue != value)
                {
                    _propertyValue = value;
                    OnPropertyChanged("PropertyValue");
                }
            }
        }
        private string _propertyValue;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> Deleted
        {
            get
            {
                return _deleted;
            }
            set
            {
                // For a nullable bool, null and false count as different values, so a change from
                // null to false marks the object Modified.
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }
        private global::System.Nullable<bool> _deleted;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> NodeGroupId
        {
            get
            {
                return _nodeGroupId;
            }
            set
            {
                if (_nodeGroupId != value)
                {
                    // The old key is recorded before any reference is cleared, so the tracker
                    // keeps the value that was present before this assignment.
                    ChangeTracker.RecordOriginalValue("NodeGroupId", _nodeGroupId);
                    // If the linked group has a different id, the reference is dropped. Trace: the
                    // key is Y with group Y linked, then set to X. Clearing NodeGroup runs
                    // FixupNodeGroup, which removes this from group Y's collection and sets
                    // NodeGroupId to null through a nested call. This outer setter then stores X,
                    // so the final key is X with no group linked. During deserialization the check
                    // is skipped so the key and reference read from the stream are both kept.
                    if (!IsDeserializing && this.NodeGroup != null && this.NodeGroup.NodeGroupId != value)
                    {
                        this.NodeGroup = null;
                    }
                    _nodeGroupId = value;
                    OnPropertyChanged("NodeGroupId");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _nodeGroupId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> TaskTypeId
        {
            get
            {
                return _taskTypeId;
            }
            set
            {
                if (_taskTypeId != value)
                {
                    ChangeTracker.RecordOriginalValue("TaskTypeId", _taskTypeId);
                    // Same pattern as NodeGroupId, but the linked TaskType is matched on its Id
                    // property.
                    if (!IsDeserializing && this.TaskType != null && this.TaskType.Id != value)
                    {
                        this.TaskType = null;
                    }
                    _taskTypeId = value;
                    OnPropertyChanged("TaskTypeId");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _taskTypeId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> JobId
        {
            get
            {
                return _jobId;
            }
            set
            {
                if (_jobId != value)
                {
                    ChangeTracker.RecordOriginalValue("JobId", _jobId);
                    // Same pattern as NodeGroupId, matched on Job.JobId.
                    if (!IsDeserializing && this.Job != null && this.Job.JobId != value)
                    {
                        this.Job = null;
                    }
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }
        private global::System.Nullable<global::System.Guid> _jobId;

        #endregion
        #region Navigation Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Velraren.Zalrivo.Model.NodeGroup NodeGroup
        {
            get
            {
                return _nodeGroup;
            }
            set
            {
                // Reference equality means that assigning the same instance does nothing, even if
                // another instance would compare equal.
                if (!object.ReferenceEquals(_nodeGroup, value))
                {
                    // The previous value is captured before the field changes so FixupNodeGroup
                    // can detach this entity from the old group's collection.
                    var previousValue = _nodeGroup;
                    _nodeGroup = value;
                    FixupNodeGroup(previousValue);
                    // Only a notification is raised here. Any Modified state comes from the
                    // foreign-key change made inside the fixup.
                    OnNavigationPropertyChanged("NodeGroup");
                }
            }
        }
        private global::Velraren.Zalrivo.Model.NodeGroup _nodeGroup;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Velraren.Zalrivo.Model.Job Job
        {
            get
            {
                return _job;
            }
            set
            {
                if (!object.ReferenceEquals(_job, value))
                {
                    var previousValue = _job;
                    _job = value;
                    // Same sequence as NodeGroup: store, fix up with the previous Job, then
                    // notify.
                    FixupJob(previousValue);
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
        private global::Velraren.Zalrivo.Model.Job _job;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Velraren.Zalrivo.Model.TaskType TaskType
        {
            get
            {
                return _taskType;
            }
            set
            {
                if (!object.ReferenceEquals(_taskType, value))
                {
                    var previousValue = _taskType;
                    _taskType = value;
                    // Same sequence as NodeGroup: store, fix up with the previous TaskType, then
                    // notify.
                    FixupTaskType(previousValue);
                    OnNavigationPropertyChanged("TaskType");
                }
            }
        }
        private global::Velraren.Zalrivo.Model.TaskType _taskType;

        #endregion
        #region ChangeTracking
        #region INotifyPropertyChanged
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept so that a pending insert or delete is not downgraded to
            // an update. Any other state becomes Modified. This method itself does not check
            // ChangeTrackingEnabled.
            if (ChangeTracker.State != global::Velraren.Zalrivo.Model.ObjectState.Added && ChangeTracker.State != global::Velraren.Zalrivo.Model.ObjectState.Deleted)
            {
                ChangeTracker.State = global::Velraren.Zalrivo.Model.ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Unlike OnPropertyChanged, this leaves the tracker state alone.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The interface event is implemented explicitly, so handlers attach through an
        /// INotifyPropertyChanged reference and are stored in the private _propertyChanged event.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        #endregion
    
        #region ChangeTracking
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created lazily on first read, so reading ChangeTracker from any
                // setter or from OnPropertyChanged never finds it null. It is subscribed at once
                // so that state changes reach HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so only the current
                // tracker's state changes clear navigation properties. Assigning null leaves no
                // tracker until the next read creates a fresh one.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a transition to Deleted clears the references. Each cleared reference goes
            // through its Fixup, which removes this entity from the related collection and nulls
            // its foreign key.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// Returns if this object is being deserialized
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // While this flag is set, the Fixup methods return early and the foreign-key setters
            // keep mismatched references, so the order in which members are read from the stream
            // cannot unlink anything.
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // The flag is cleared before tracking is enabled, so later assignments run full fixups
            // and record original values.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// For EntityTypes with relationships and a Self Tracking ChangeTracker, this method resets all of the
        /// navigation properties to null without marking the ChangeTracker
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each assignment goes through its setter and so runs the matching Fixup method with
            // the previous reference.
            this.NodeGroup = null;
            this.Job = null;
            this.TaskType = null;
        }
        #endregion
    
        private void FixupNodeGroup(NodeGroup previousValue, bool skipKeys = false)
        {
            // Fixup is skipped entirely while deserializing. The collections and keys are taken
            // from the stream as they were written.
            if (IsDeserializing)
            {
                return;
            }
    
            // Removal from the old group comes first so the entity never sits in two groups'
            // collections at once.
            if (previousValue != null && previousValue.NativeProperties.Contains(this))
            {
                previousValue.NativeProperties.Remove(this);
            }
    
            if (NodeGroup != null)
            {
                // The Contains check prevents a duplicate entry when the group's collection
                // already holds this entity.
                if (!NodeGroup.NativeProperties.Contains(this))
                {
                    NodeGroup.NativeProperties.Add(this);
                }
                // The key is copied from the group. This assignment re-enters the NodeGroupId
                // setter, which keeps the reference because the ids now match.
                NodeGroupId = NodeGroup.NodeGroupId;
            }
            else if (!skipKeys)
            {
                NodeGroupId = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original is the reference now assigned, the change has been
                // undone and the entry is removed. For example, group A is replaced by B, which
                // records A. Setting A again finds A recorded and removes the entry. Otherwise the
                // previous reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("NodeGroup")
                    && ChangeTracker.OriginalValues["NodeGroup"] == NodeGroup)
                {
                    ChangeTracker.OriginalValues.Remove("NodeGroup");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("NodeGroup", previousValue);
                }
                // A newly linked group that is not yet tracking is started, so related objects
                // attached to a tracked entity are tracked as well.
                if (NodeGroup != null && !NodeGroup.ChangeTracker.ChangeTrackingEnabled)
                {
                    NodeGroup.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupNodeGroup, applied to Job, its NativeProperties collection and JobId.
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
        /// Same steps as FixupNodeGroup, applied to TaskType. The key is copied from TaskType.Id.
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

        /// <summary>
        /// Returns whether the object has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // UpdateError stores only non-empty error lists, so any entry in the dictionary
                // means at least one error.
                return (Errors.Values.Count > 0);
            }
        }

        /// <summary>
        /// Contains a list of validation errors.
        /// </summary>
        private Dictionary<string, IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult>> Errors
        {
            get
            {
                // The dictionary is created on first use. HasErrors and the indexer therefore work
                // before any validation has run.
                if (_errors == null)
                {
                    _errors = new Dictionary<string, IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult>>();
                }
                return _errors;
            }
        }

        /// <summary>
        /// Returns the error message for the property with the given name.
        /// </summary>
        /// <param name="columnName">The name of the property whose error message to get.</param>
        /// <returns>The error message for the property. The default is an empty string ("").</returns>
        public string this[string columnName]
        {
            get
            {
                var e = default(IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult>);
                // A name with no entry leaves e null and the indexer returns null. Otherwise it
                // returns the message of the first stored result.
                Errors.TryGetValue(columnName, out e);
                if (e == null)
                {
                    return null;
                }

                return e.Select(x => x.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates the dictionary of errors for the given property name.
        /// </summary>
        /// <param name="propertyName">The name of the property to update.</param>
        /// <param name="errors">The list of current errors for that property.</param>
        private void UpdateError(string propertyName, IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> errors)
        {
            // Any existing entry is removed first, so the new results replace the old ones instead
            // of making Add throw on a duplicate key.
            var removed = Errors.ContainsKey(propertyName);
            if (removed)
            {
                Errors.Remove(propertyName);
            }

            // A null or empty result list leaves no entry, so a property that now validates
            // cleanly is cleared from the errors.
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            // This notification goes through OnPropertyChanged, so updating errors also moves the
            // tracker state to Modified unless it is Added or Deleted.
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Checks the property value with the given name and returns an enumerable of validation results,
        /// or null if no validation errors are found.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>Enumerable of ValidationResults in the case of validation errors, or null otherwise.</returns>
        protected virtual IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // The property is found by reflection on the runtime type, so properties of derived
            // types can also be validated by name.
            var property = GetType().GetProperty(propertyName);
            var value = default(object);
            // An unknown name yields null. A property without a getter is validated with a null
            // value.
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                // The boolean result is not used. The results list is returned even when it is
                // empty, so a known property always gives a non-null list.
                var result = System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null)
                {
                    MemberName = propertyName
                }, errors);
                return errors;
            }

            // No different in behaviour as not implementing IDataErrorInfo at the Entity Level
            return null;
        }

        /// <summary>
        /// Checks the property value with the given name and returns an enumerable of validation results,
        /// or null if no validation errors are found. Any errors are then added to the entity as data errors.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>Enumerable of ValidationResults in the case of validation errors, or null otherwise.</returns>
        private IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // Validation and storage run together, so the indexer and HasErrors reflect the latest
            // check of this property.
            var ret = ValidateProperty(propertyName);
            UpdateError(propertyName, ret);

            return ret;
        }

        #region IDataErrorInfo
        /// <summary>
        /// see IDataErrorInfo this[columnName]
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                // The object-level error is the first message stored under the empty-string key,
                // or null when there is none.
                return this[string.Empty];
            }
        }
        #endregion

        #endregion
        #region IEntity
    
        /// <summary>
        /// Gets the key of the entity.
        /// </summary>
        public object PrimaryKey
        {
            get
            {
                // The Guid key is returned boxed as an object.
                return this.PropertyId;
            }
        }

        #endregion
    }
}
