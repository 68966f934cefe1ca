/*
 * An entity with a GUID key, a Period string, an Internal flag and a ProviderStatus collection,
 * built on a self-tracking pattern. Scalar setters notify through OnPropertyChanged, which also
 * moves the ObjectChangeTracker to Modified. The collection's CollectionChanged events go to
 * FixupProviderStatus, which sets or clears each item's Granularity back-reference and logs the
 * change on the tracker. When the tracker moves to Deleted the collection is emptied, and
 * data-contract deserialization suppresses fixups until it finishes, then switches tracking on. A
 * dictionary of per-property ValidationResult lists backs IDataErrorInfo and HasErrors.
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
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProviderStatus))]
    public class Granularity : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid GranularityId
        {
            get { return _granularityId; }
            set
            {
                if (_granularityId != value)
                {
                    // The key can change only while tracking is off or the object is still Added.
                    // In any other tracked state a different GUID throws, while assigning the same
                    // GUID is skipped by the equality check above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'GranularityId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _granularityId = value;
                    OnPropertyChanged("GranularityId");
                }
            }
        }
        private System.Guid _granularityId;
    
        [DataMember]
        public string Period
        {
            get { return _period; }
            set
            {
                if (_period != value)
                {
                    _period = value;
                    OnPropertyChanged("Period");
                }
            }
        }
        private string _period;
    
        [DataMember]
        public bool Internal
        {
            get { return _internal; }
            set
            {
                if (_internal != value)
                {
                    _internal = value;
                    OnPropertyChanged("Internal");
                }
            }
        }
        private bool _internal;

        #endregion

    	#region Navigation Properties
    
        [DataMember]
        public TrackableCollection<ProviderStatus> ProviderStatus
        {
            get
            {
                // Created on first read and hooked to FixupProviderStatus at once, so items added
                // through the getter of a fresh instance are fixed up too.
                if (_providerStatus == null)
                {
                    _providerStatus = new TrackableCollection<ProviderStatus>();
                    _providerStatus.CollectionChanged += FixupProviderStatus;
                }
                return _providerStatus;
            }
            set
            {
                if (!ReferenceEquals(_providerStatus, value))
                {
                    // With tracking on, this setter throws for any different instance, including
                    // null. Replacing the collection object works only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so the discarded
                    // collection no longer writes back-references into this entity.
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged -= FixupProviderStatus;
                    }
                    _providerStatus = value;
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged += FixupProviderStatus;
                    }
                    // Unlike OnPropertyChanged, this notifies listeners but leaves the tracker
                    // state as it is.
                    OnNavigationPropertyChanged("ProviderStatus");
                }
            }
        }
        private TrackableCollection<ProviderStatus> _providerStatus;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // An Added or Deleted object keeps its state, and any other state becomes Modified. So
            // even UpdateError's "HasErrors" notification marks the entity Modified.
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

        #region INotifyPropertyChanged

        private event PropertyChangedEventHandler _propertyChanged;
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        #endregion

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created so the key setter and OnPropertyChanged always find a tracker;
                // the deletion handler is subscribed at the moment of creation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribes from the outgoing tracker first, so a replaced tracker no longer
                // clears this entity's collection.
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
        /// Named fixed GUIDs, each parsed once when the type is initialized.
        /// </summary>
        public static Guid SnapshotId = Guid.Parse("C78A6C1F-AF61-4F50-9158-D726D32E33AD");
        public static Guid TodayId = Guid.Parse("C78A6C1F-AF61-4F50-9158-D726D32E33A9");
        public static Guid WeekId = Guid.Parse("C78A6C1F-AF61-4F50-9158-D726D32E33AA");
        public static Guid MonthId = Guid.Parse("C78A6C1F-AF61-4F50-9158-D726D32E33AB");
        public static Guid YearId = Guid.Parse("C78A6C1F-AF61-4F50-9158-D726D32E33AC");
        
        #region ChangeTracking Methods

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the transition into Deleted triggers cleanup; every other state change passes
            // through.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before the serializer fills members, so collection events raised while
            // ProviderStatus is populated return early in FixupProviderStatus. They neither
            // rewrite back-references nor log additions.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is enabled only after every member is set, so the deserialized values are
            // not recorded as edits.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties()
        {
            ProviderStatus.Clear();
        }

        private void FixupProviderStatus(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // Each added item is pointed back at this Granularity. With tracking on, an
                // untracked item is started first so its own edits are tracked, and then the
                // addition is logged under the "ProviderStatus" key.
                foreach (ProviderStatus item in e.NewItems)
                {
                    item.Granularity = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderStatus", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProviderStatus item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another Granularity keeps its new parent. The removal is
                    // logged only while tracking is on.
                    if (ReferenceEquals(item.Granularity, this))
                    {
                        item.Granularity = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderStatus", item);
                    }
                }
            }
        }
        
        #endregion

        #endregion

        #region Validation

        /// <summary>
        /// Gets a value indicating whether this instance has validation errors.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get
            {
                // Counts dictionary entries. UpdateError never stores an empty list, so any entry
                // means at least one error.
                return Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>The errors.</value>
        Dictionary<String, IEnumerable<ValidationResult>> Errors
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


        Dictionary<String, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {
                IEnumerable<ValidationResult> result;
                // A missing key leaves result null, so a property that was never validated, or
                // that passed, yields null.
                Errors.TryGetValue(columnName, out result);

                if (result == null) return null;

                // Only the first message is exposed, even when several results exist for the
                // column.
                return result.Select(r=> r.ErrorMessage).FirstOrDefault();
            }
        }


        void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Removing first lets the Add below replace the list, since Dictionary.Add throws on a
            // duplicate key.
            var containsKey = Errors.ContainsKey(propertyName);

            if (containsKey)
            {
                Errors.Remove(propertyName);
            }

            // An empty or null result stores nothing, which clears the property's error state.
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            OnPropertyChanged("HasErrors");
        }
        
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();

            // Looks up a public property on the runtime type, so a derived type's properties and
            // attributes are validated too. A name with no matching property returns null rather
            // than an empty list.
            var property = this.GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }

                // Checks the property's data-annotation attributes against its current value.
                // Failures are appended to errors, which is returned even when empty; a write-only
                // property is validated as null.
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);

                return errors;
            } 
            return null;

        }

        IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // Validates and stores the outcome in one step. A null result for an unknown name just
            // removes any stale entry.
            var result = ValidateProperty(propertyName);
            this.UpdateError(propertyName, result);
            return result;
        }


        string IDataErrorInfo.Error
        {
            // The object-level error is whatever the indexer finds under the empty-string key, and
            // null when nothing is stored there.
            get { return this[string.Empty]; }
        }

        #endregion


        #region IDatabaseEntity

        public object PrimaryKey
        {
            // The GUID key, boxed as object for IDatabaseEntity.
            get { return this.GranularityId; }
        }

        #endregion
    }
}
