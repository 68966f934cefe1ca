/*
 * Describes a kind of task as a serializable entity that tracks its own changes. It has
 * descriptive scalar properties and a collection of NativeProperty items. Scalar setters notify
 * through OnPropertyChanged, which marks the entity Modified unless it is Added or Deleted, and Id
 * is locked once tracking is on and the entity is not Added. Changes to NativeProperties are
 * routed to FixupNativeProperties, which sets each added item's TaskType back-reference, starts
 * its tracking and records additions and removals on this entity's tracker. Equality and the hash
 * code depend on Id alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference=true keeps object identity, so a TaskType and its NativeProperty items can refer
    /// to each other; KnownType allows NativeProperty items to be read back.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(NativeProperty))]
    public class TaskType: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, IEquatable<TaskType>
    {
        Guid _id;
        String _family;
        String _name;
        String _publisher;
        String _description;
        Boolean _serverSide;
        String _definingAssembly;
        String _definingType;
        String _frontendAssembly;
        String _frontendType;
        Boolean _isTargeted;
        String _iconPath;
        Boolean _systemTask;
        Boolean _stoppable;
        /// <summary>
        /// Created lazily by the NativeProperties getter, with FixupNativeProperties subscribed to
        /// its CollectionChanged.
        /// </summary>
        TrackableCollection<NativeProperty> _nativeProperties;

        [DataMember]
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // The key may change only while tracking is off or while the entity is Added;
                    // otherwise the setter throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "Id" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        [DataMember]
        public String Family
        {
            get { return _family; }
            set
            {
                // String != compares contents, so assigning an equal string held in another
                // instance does not mark the entity Modified.
                if (_family != value)
                {
                    _family = value;
                    OnPropertyChanged("Family");
                }
            }
        }

        [DataMember]
        public String Name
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

        [DataMember]
        public String Publisher
        {
            get { return _publisher; }
            set
            {
                if (_publisher != value)
                {
                    _publisher = value;
                    OnPropertyChanged("Publisher");
                }
            }
        }

        [DataMember]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        
        
        [DataMember]
        public Boolean ServerSide
        {
            get { return _serverSide; }
            set
            {
                // Only a real change of the flag notifies and marks the entity Modified.
                if (_serverSide != value)
                {
                    _serverSide = value;
                    OnPropertyChanged("ServerSide");
                }
            }
        }

        [DataMember]
        public String DefiningAssembly
        {
            get { return _definingAssembly; }
            set
            {
                if (_definingAssembly != value)
                {
                    _definingAssembly = value;
                    OnPropertyChanged("DefiningAssembly");
                }
            }
        }

        [DataMember]
        public String DefiningType
        {
            get { return _definingType; }
            set
            {
                if (_definingType != value)
                {
                    _definingType = value;
                    OnPropertyChanged("DefiningType");
                }
            }
        }

        [DataMember]
        public String FrontendAssembly
        {
            get { return _frontendAssembly; }
            set
            {
                if (_frontendAssembly != value)
                {
                    _frontendAssembly = value;
                    OnPropertyChanged("FrontendAssembly");
                }
            }
        }

        [DataMember]
        public String FrontendType
        {
            get { return _frontendType; }
            set
            {
                if (_frontendType != value)
                {
                    _frontendType = value;
                    OnPropertyChanged("FrontendType");
                }
            }
        }

        [DataMember]
        public Boolean IsTargeted
        {
            get { return _isTargeted; }
            set
            {
                if (_isTargeted != value)
                {
                    _isTargeted = value;
                    OnPropertyChanged("IsTargeted");
                }
            }
        }

        [DataMember]
        public String IconPath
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


        [DataMember]
        public Boolean SystemTask
        {
            get { return _systemTask; }
            set
            {
                if (_systemTask != value)
                {
                    _systemTask = value;
                    OnPropertyChanged("SystemTask");
                }
            }
        }

        [DataMember]
        public Boolean Stoppable
        {
            get { return _stoppable; }
            set
            {
                if (_stoppable != value)
                {
                    _stoppable = value;
                    OnPropertyChanged("Stoppable");
                }
            }
        }

        [DataMember]
        public TrackableCollection<NativeProperty> NativeProperties
        {
            get
            {
                // Subscribes the fixup on creation, so items added to a collection obtained from
                // this getter get their back-reference and tracking.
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
                    // The whole collection may be replaced only while tracking is off, for example
                    // during deserialization before OnDeserializedMethod enables it.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    // The handler moves from the old collection to the new one; items already in
                    // the replacement are not passed through the fixup.
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged -= FixupNativeProperties;
                    }
                    _nativeProperties = value;
                    if (_nativeProperties != null)
                    {
                        _nativeProperties.CollectionChanged += FixupNativeProperties;
                    }
                    // Replacing the collection only notifies listeners and leaves the tracker
                    // state as it was.
                    OnNavigationPropertyChanged("NativeProperties");
                }
            }
        }

        #region ChangeTracking
    
        #region Simple Properties
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Same state rule as for every scalar property: Unchanged or Modified becomes
            // Modified, and Added and Deleted are kept.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                 ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion

        #region Navigation Properties
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #endregion

        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Implemented explicitly, so subscribers must go through an INotifyPropertyChanged
        /// reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        #endregion

        #region ChangeTracking information management
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access and subscribed, so a move to Deleted clears the
                // collection.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Rewires the state handler to the new tracker, so a tracker that has been
                // replaced no longer affects this entity.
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
    
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On deletion the collection is emptied through ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected Boolean IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Raised by the serializer before members are set; the fixup returns early while this
            // flag is true.
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Once all members are read, fixup resumes and tracking starts; from then on
            // NativeProperties cannot be replaced and Id changes throw unless the entity is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            // Reading NativeProperties here creates the collection first if it was never accessed.
            NativeProperties.Clear();
        }
    
        #endregion

        #region Association Fixup
    
        private void FixupNativeProperties(object sender, NotifyCollectionChangedEventArgs e)
        {
            // During deserialization the items arrive already linked, so no back-references are
            // set and nothing is recorded.
            if (IsDeserializing)
            {
                return;
            }
            
            if (e.NewItems != null)
            {
                foreach (NativeProperty item in e.NewItems)
                {
                    // Each added item points back to this TaskType.
                    item.TaskType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // If this entity is tracked, an untracked item starts tracking, and the
                        // addition is recorded under the "NativeProperties" name.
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
                    // Clears the back-reference only when it still points here, so an item that
                    // already moved to another TaskType keeps its new owner.
                    if (ReferenceEquals(item.TaskType, this))
                    {
                        item.TaskType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded only while tracking is on, mirroring how additions
                        // are recorded.
                        ChangeTracker.RecordRemovalFromCollectionProperties("NativeProperties", item);
                    }
                }
            }
        }
    
        #endregion

        #endregion

        #region IDataErrorInfo Members
    
        public bool HasErrors
        {
            // True when any property has stored validation results.
            get { return (Errors.Values.Count > 0); }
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
        /// Returns the first stored message for the property, or null when none is stored.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null) return null;
    
                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        /// <summary>
        /// Replaces the property's entry, leaving none for null or empty results. The HasErrors
        /// notification also marks the entity Modified unless it is Added or Deleted.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hasErrorBefore = Errors.ContainsKey(propertyName);
            if (hasErrorBefore)
                Errors.Remove(propertyName);
    
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }
            OnPropertyChanged("HasErrors");
        }
    
        /// <summary>
        /// Validates a public property found by name on the runtime type; an unknown name returns
        /// null, and a property without a getter is validated as null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            var pi = GetType().GetProperty(propertyName);
            object propertyValue = null;
    
            if (pi != null)
            {
                if (pi.CanRead)
                {
                    propertyValue = pi.GetValue(this, null);
                }
                Validator.TryValidateProperty(propertyValue, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
    
            return null;
        }
    
        /// <summary>
        /// Runs validation and stores the result for the indexer and HasErrors.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }
    
        #region IDataErrorInfo Members
    
        string IDataErrorInfo.Error
        {
            // Returns the message stored under the empty-string key, if any.
            get { return this[string.Empty]; }
        }
    
        #endregion
    
        #endregion

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Two instances with the same Id are equal even when every other property differs; null is
        /// never equal.
        /// </summary>
        public bool Equals(TaskType other)
        {
            if (other == null)
                return false;

            if (Id == other.Id)
                return true;

            return false;
        }


        #region IDatabaseEntity Members

        public Object PrimaryKey
        {
            // Exposes Id, boxed, as the entity key.
            get { return Id; }
        }

        #endregion

        public override bool Equals(object obj)
        {
            // For null this falls back to reference equality, which gives false.
            if (obj == null)
                return base.Equals(obj);

            // Any object that is not a TaskType, or a subclass of it, is unequal; the rest go to
            // the Id comparison.
            if (!(obj is TaskType))
            {
                return false;
            }

            return Equals(obj as TaskType);
        }

        public override int GetHashCode()
        {
            // The hash comes from Id only, consistent with both Equals overloads. Changing Id,
            // which is allowed while tracking is off, changes the hash of an instance already
            // stored in a hashed collection.
            return Id.GetHashCode();
        }
    }
}
