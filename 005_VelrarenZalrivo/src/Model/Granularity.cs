namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Reflection;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [KnownType(typeof(ProviderStatus))]
    [DataContract(IsReference = true)]
    public class Granularity : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::System.Guid GranularityId
        {
            get
            {
                return _granularityId;
            }
            set
            {
                if (_granularityId != value)
                {
                    // The key may change only while tracking is off or the entity is still Added.
                    // Otherwise the setter throws, and the value stays as it was.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (ChangeTracker.State != ObjectState.Added)
                            throw new InvalidOperationException("The property '" + "GranularityId" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }

                    _granularityId = value;
                    OnPropertyChanged("GranularityId");
                }
            }
        }
        private global::System.Guid _granularityId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public string Period
        {
            get
            {
                return _period;
            }
            set
            {
                // An equal value skips OnPropertyChanged, so a no-op assignment does not move the
                // entity to Modified.
                if (_period != value)
                {
                    _period = value;
                    OnPropertyChanged("Period");
                }
            }
        }
        private string _period;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool Internal
        {
            get
            {
                return _internal;
            }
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public TrackableCollection<ProviderStatus> ProviderStatus
        {
            get
            {
                // The collection is created on first read, with the fixup handler attached at
                // once. Items added through the getter therefore get their back-reference and are
                // recorded.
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
                    // The whole collection may be swapped only with tracking off. With tracking on
                    // it throws, because additions and removals are recorded only in
                    // FixupProviderStatus as items pass through the collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    // The old collection is unhooked, so its later changes no longer fix up this
                    // entity.
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged -= FixupProviderStatus;
                    }
                    _providerStatus = value;
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged += FixupProviderStatus;
                    }
                    // A navigation change goes through OnNavigationPropertyChanged. That method
                    // neither sets Modified nor raises ErrorsChanged.
                    OnNavigationPropertyChanged("ProviderStatus");
                }
            }
        }
        private TrackableCollection<ProviderStatus> _providerStatus;

        #endregion
           
        #region ChangeTracking
    
        #region INotifyPropertyChanged Members
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept as they are. Any other state becomes Modified for every
            // name passed in here.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // HasErrors is raised from UpdateError, which runs inside GetErrors. Raising
            // ErrorsChanged for it would prompt a listener to call GetErrors again and revalidate
            // in a loop.
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            return;
            RaiseErrorsChanged(propertyName);
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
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

        #endregion
    
        #region ChangeTracking
    
         [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                //created on demand, since we are technically always change tracking
                if (_changeTracker == null)
                {
                    // The tracker is created on demand and hooked at once, so a later change to
                    // Deleted still clears the navigation properties.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The previous tracker is unhooked, so a state change on it no longer clears this
                // entity's links.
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

        #pragma warning disable 612, 618
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Clearing ProviderStatus runs FixupProviderStatus. That nulls each item's Granularity
            // and, while tracking, records each removal.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #pragma warning restore 612, 618

        bool _isDeserializing;
        protected bool IsDeserializing
        {
            get { return _isDeserializing; }
            private set { _isDeserializing = value; }
        }
        
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, FixupProviderStatus returns at once. Items the serializer
            // puts into the collection are then neither re-parented nor recorded as additions.
            IsDeserializing = true;
        }
        
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on only after all members are filled, so a received entity
            // starts tracked from its deserialized state.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Clears the collection properties and single-valued properties that represent relationships in the object.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ProviderStatus.Clear();
        }
    
        /// <summary>
        /// The set fixup method for one-to-many relationships.
        /// </summary>
        private void FixupProviderStatus(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ProviderStatus item in e.NewItems)
                {
                    // Each added item gets its back-reference to this Granularity.
                    item.Granularity = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An added item starts tracking when this entity tracks, so both ends of
                        // the link record their changes.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                            item.StartTracking();
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderStatus", item);
                    }
                }
            }
            
            if (e.OldItems != null)
            {
                foreach (ProviderStatus item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, since the item
                    // may already belong to another Granularity.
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
        #region INotifyDataErrorInfo Members
    
        /// <summary> 
        /// Raises the error event.
        /// </summary> 
        /// <remarks> 
        /// Called into by implementer of validation. 
        /// </remarks> 
        /// <param name="propertyName">Property to validate</param> 
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
    
        /// <summary> 
        /// Property that implements ErrorsChanged handler to maintain dictionary of errors.
        /// </summary>
        /// <remarks>
        /// Called from Silverlight framework. 
        /// </remarks>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    
        /// <summary> 
        /// Returns the errors for the property. 
        /// </summary> 
        /// <remarks> 
        /// Called from the Silverlight framework. It is used as callback from the Silverlight to query the errors. Callback responds with the 
        /// validation errors in ValidationResult objects 
        /// </remarks> 
        /// <param name="propertyName">Property whose errors should be returned</param> 
        /// <returns>Array of errors for the propety</returns> 
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }
    
        /// <summary> 
        /// Gets a value indicating whether if there are any validation errors.
        /// </summary> 
        /// <remarks>
        /// Called from the Silverlight framework. 
        /// </remarks> 
        public bool HasErrors
        {
            get
            {
                // This counts only properties validated through GetErrors so far. UpdateError
                // never stores an empty list, so every entry is at least one error.
                return Errors.Values.Count > 0;
            }
        }
    
        /// <summary>
        /// Gets the dictionary that is maintaining the errors.
        /// </summary> 
        /// <remarks>
        /// Returns dictionary that maintains the list of errors. 
        /// </remarks> 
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
        /// Checks if the given property value is valid and returns the error
        /// message if not.
        /// </summary> 
        /// <param name="columnName">Name of property (case-sensitive)</param> 
        /// <returns>Error message. NULL or empty if no errors.</returns> 
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                // TryGetValue leaves results null for a missing key, so a property that was never
                // validated or has no errors yields null.
                this.Errors.TryGetValue(columnName, out results);
                if (results == null)
                {
                    return null;
                }
                return (from e in results select e.ErrorMessage).FirstOrDefault();
            }
        }
    
        /// <summary>
        /// Replaces the stored validation errors of a property and raises the HasErrors change.
        /// </summary>
        /// <param name="propertyName">This instance property the errors belong to.</param>
        /// <param name="errors">Validation error messages.</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Any earlier entry is dropped first, so Add below cannot hit a duplicate key.
            bool hasChanged = this.Errors.ContainsKey(propertyName);
            if (hasChanged)
            {
                this.Errors.Remove(propertyName);
            }
            // Null or empty results leave the key absent. Errors therefore holds only properties
            // that currently fail.
            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            this.OnNavigationPropertyChanged("HasErrors");
        }
    
        /// <summary> 
        /// Validates current instance properties using Data Annotations. 
        /// </summary> 
        /// <param name="propertyName">This instance property to validate.</param> 
        /// <returns>Relevant ValidationResults</returns> 
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // An unknown property name returns null. UpdateError then removes any stored entry,
            // and GetErrors returns null.
            PropertyInfo p = this.GetType().GetProperty(propertyName);
            object value = null;
    
            if (p != null)
            {
                // A write-only property is validated with a null value.
                if (p.CanRead)
                {
                    value = p.GetValue(this, null);
                }
    
                Validator.TryValidateProperty(
                    value,
                    new ValidationContext(this, null, null) { MemberName = propertyName },
                    results);
                return results;
            }
            return null;
        }
    
        /// <summary>
        /// Wrapper for ValidateProperty. Validates current instance properties using
        /// Data Annotations and updates errors list. 
        /// </summary> 
        /// <param name="propertyName">This instance property to validate.</param> 
        /// <returns>Enumerable list of validation results.</returns> 
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> validationResults = this.ValidateProperty(propertyName);
            this.UpdateError(propertyName, validationResults);
            return validationResults;
        }
        #endregion
        #region IDataErrorInfo Members
    
        /// <summary> 
        /// Gets the first error message recorded for the object as a whole.
        /// </summary> 
        string IDataErrorInfo.Error
        {
            get
            {
                // Errors for the whole object are read from the String.Empty entry.
                return this[String.Empty];
            }//if error occurrs in the class, then give it to UI
        }
        #endregion
           
        #endregion
        
        public object PrimaryKey
        {
            // The Guid key is returned boxed as object.
            get { return GranularityId; }
        }
    }
}
