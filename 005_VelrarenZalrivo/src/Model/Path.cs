/*
 * Represents a named path that owns two child collections, scan results and provider results, with
 * the same tracking, notification and validation plumbing as the other entities. Each collection
 * is created on first read and hooked to its handler. Adding an item points its Path back here
 * and, when this path is tracked, starts tracking the item and records the addition; removing an
 * item undoes the back-reference and records the removal. The handlers do nothing during
 * deserialization, and a move to Deleted empties both collections. Once deserialized, tracking is
 * on, which locks PathId and forbids replacing either collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference lets the serializer write the cycle from path to result and back as references
    /// instead of recursing. The KnownType entries let items in the two collections be read back as
    /// ScanResult and ProviderResult.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ScanResult))]
    [KnownType(typeof(ProviderResult))]
    public class Path : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid PathId
        {
            get { return _pathId; }
            set
            {
                if (_pathId != value)
                {
                    // While tracking, only an Added path may take a new PathId; otherwise the
                    // setter throws before anything changes.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PathId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pathId = value;
                    OnPropertyChanged("PathId");
                }
            }
        }
        private System.Guid _pathId;
    
        [DataMember]
        public string Name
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
        private string _name;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Reading never returns null: the first read creates an empty collection and hooks
        /// FixupScanResults, so items added straight away are linked back to this path.
        /// </summary>
        [DataMember]
        public TrackableCollection<ScanResult> ScanResults
        {
            get
            {
                if(_scanResults == null)
                {
                    _scanResults = new TrackableCollection<ScanResult>();
                    _scanResults.CollectionChanged += FixupScanResults;
                }
                return _scanResults;
            }
            // Replacement is allowed only while tracking is off, because the swap itself records
            // no additions or removals. The handler moves to the new collection, but items already
            // in it are not linked back. Only PropertyChanged is raised, so the tracker state
            // stays as it is.
            set
            {
                if(!ReferenceEquals(_scanResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                 
                    if (_scanResults != null)
                    {
                        _scanResults.CollectionChanged -= FixupScanResults;
                    }
                    _scanResults = value;
                    if (_scanResults != null)
                    {
                        _scanResults.CollectionChanged += FixupScanResults;
                    }
                    OnNavigationPropertyChanged("ScanResults");
                }
            }
        }
        private TrackableCollection<ScanResult> _scanResults;
    
        /// <summary>
        /// Mirrors ScanResults, with FixupProviderResults as its handler and the same replacement
        /// rule.
        /// </summary>
        [DataMember]
        public TrackableCollection<ProviderResult> ProviderResults
        {
            get
            {
                if(_providerResults == null)
                {
                    _providerResults = new TrackableCollection<ProviderResult>();
                    _providerResults.CollectionChanged += FixupProviderResults;
                }
                return _providerResults;
            }
            set
            {
                if(!ReferenceEquals(_providerResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                 
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged -= FixupProviderResults;
                    }
                    _providerResults = value;
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged += FixupProviderResults;
                    }
                    OnNavigationPropertyChanged("ProviderResults");
                }
            }
        }
        private TrackableCollection<ProviderResult> _providerResults;

        #endregion
    	#region NotifyPropertyChanged implementation

        /// <summary>
        /// Only Name and PathId come through here; collection swaps use
        /// OnNavigationPropertyChanged, so they neither change the tracker state nor raise
        /// ErrorsChanged.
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
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
               return;
            }
            RaiseErrorsChanged(propertyName);
        }

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion
        #region ChangeTracking

        #region ChangeTracker
    
        /// <summary>
        /// Created lazily and re-hooked on assignment, so the Deleted handler follows whichever
        /// tracker is current.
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

        #endregion

        /// <summary>
        /// On a move to Deleted both result collections are emptied, so a deleted path holds no
        /// results.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Tracking starts only after the whole graph is read, so nothing is recorded for the
        /// loaded items, and collection replacement is refused from then on.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {        
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;        
        }
    
        /// <summary>
        /// Reading the properties first creates any missing collection, so Clear always has a
        /// target.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ScanResults.Clear();
            ProviderResults.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Returns at once while deserializing, so building the collections from the serialized
        /// graph neither rewrites back-references nor logs additions. For new items the
        /// back-reference is set first. Tracking is passed on only when this path is tracked, and
        /// an untracked item joining a tracked path starts tracking before its addition is
        /// recorded.
        /// </summary>
        private void FixupScanResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ScanResult item in e.NewItems)
                {
                    item.Path = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScanResults", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ScanResult item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another path keeps its new owner. The removal is still
                    // recorded, since this collection did lose the item.
                    if (ReferenceEquals(item.Path, this))
                    {
                        item.Path = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScanResults", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupScanResults for provider results, recorded under the name
        /// ProviderResults.
        /// </summary>
        private void FixupProviderResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProviderResult item in e.NewItems)
                {
                    item.Path = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderResults", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (ProviderResult item in e.OldItems)
                {
                    if (ReferenceEquals(item.Path, this))
                    {
                        item.Path = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderResults", item);
                    }
                }
            }
        }

        #endregion
        #region INotifyDataErrorInfo implementation

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on demand and caches the result; a null name is validated as the empty name.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        #endregion
        
        #region IDataErrorInfo implementation

        /// <summary>
        /// True when at least one property has a non-empty result list cached by GetErrors.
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
                {
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }
                return _errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Returns the first cached message for the column, or null; it never validates, so
        /// GetErrors must run first to refresh it.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                {
                    return null;
                }
                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates the errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errors">The errors.</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // Replace or drop. A property with two cached errors that now validates cleanly gets
            // an empty list, so its entry is removed, and HasErrors falls to false if it was the
            // only one.
            bool isInErrors = this.Errors.ContainsKey(propertyName);
            if (isInErrors)
            {
                this.Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            this.OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Lookup is by name on the runtime type, so the collection properties can be validated
        /// too; an unknown name returns null rather than an empty list.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            PropertyInfo pinfo = this.GetType().GetProperty(propertyName);
            object value = null;
            if (pinfo != null)
            {
                if (pinfo.CanRead)
                {
                    value = pinfo.GetValue(this, null);
                }
                System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
                return validationResults;
            }
            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = this.ValidateProperty(propertyName);
            this.UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Reads the empty-key entry, where GetErrors stores results when called with a null or
        /// empty name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty];  }
        }

        #endregion
        #region IDatabaseEntity implementation
        /// <summary>
        /// The boxed PathId. Path overrides no Equals, so instances still compare by reference.
        /// </summary>
        public object PrimaryKey
        {
            get { return PathId; }
        }
        #endregion
    }
}
