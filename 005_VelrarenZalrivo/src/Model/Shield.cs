/*
 * Shield is a serializable entity that tracks its own changes: its scalar setters raise change
 * notices, which mark the tracker Modified and raise ErrorsChanged. Its two child collections keep
 * each child's Shield back-reference in step through CollectionChanged handlers, and they record
 * additions and removals in the tracker once tracking is on. Validation runs only when GetErrors
 * is called; the indexer and HasErrors read the results cached by the last such call.
 * Deserialization switches the fixup off while it runs and turns tracking on when it ends.
 * Equality and hashing rest on ShieldID alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// The KnownType entries let the data contract serializer resolve the collection element types,
    /// and IsReference = true writes shared objects once, so the cycle between a Shield and its
    /// children's Shield references can round-trip.
    /// </summary>
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ProviderStatus))]
    [DataContract(IsReference = true)]
    public class Shield : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo, IEquatable<Shield>
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid ShieldID
        {
            get { return _shieldID; }
            set
            {
                // Assigning the value already held raises no notice, so it does not move the
                // tracker to Modified.
                if (_shieldID != value)
                {
                    // A key change is allowed only while tracking is off or the object is Added;
                    // for example, assigning a new Guid to a tracked, loaded object throws and
                    // leaves _shieldID unchanged.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ShieldID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _shieldID = value;
                    OnPropertyChanged("ShieldID");
                }
            }
        }
        private System.Guid _shieldID;
    
        [DataMember]
        public string ShieldName
        {
            get { return _shieldName; }
            set
            {
                // String != compares by value, so assigning an equal string raises no notice;
                // replacing null with an empty string does raise one.
                if (_shieldName != value)
                {
                    _shieldName = value;
                    OnPropertyChanged("ShieldName");
                }
            }
        }
        private string _shieldName;
    
        [DataMember]
        public string Description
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
        private string _description;
    
        [DataMember]
        public string VelrarenName
        {
            get { return _velrarenName; }
            set
            {
                if (_velrarenName != value)
                {
                    _velrarenName = value;
                    OnPropertyChanged("VelrarenName");
                }
            }
        }
        private string _velrarenName;
    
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
        public TrackableCollection<ProviderResult> ProviderResults
        {
            get
            {
                // The collection is created on first read, and the fixup handler is attached at
                // once, so items added through this getter always get their back-reference set.
                if (_providerResults == null)
                {
                    _providerResults = new TrackableCollection<ProviderResult>();
                    _providerResults.CollectionChanged += FixupProviderResults;
                }
                return _providerResults;
            }
            set
            {
                if (!ReferenceEquals(_providerResults, value))
                {
                    // The whole collection can be swapped only while tracking is off. The handler
                    // moves from the old collection to the new one, and items already in the new
                    // one are not fixed up, because the handler only sees later changes.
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
                    // The navigation notice leaves the tracker state alone and raises no
                    // ErrorsChanged, unlike OnPropertyChanged.
                    OnNavigationPropertyChanged("ProviderResults");
                }
            }
        }
        private TrackableCollection<ProviderResult> _providerResults;
    
        [DataMember]
        public TrackableCollection<ProviderStatus> ProviderStatus
        {
            get
            {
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
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged -= FixupProviderStatus;
                    }
                    _providerStatus = value;
                    if (_providerStatus != null)
                    {
                        _providerStatus.CollectionChanged += FixupProviderStatus;
                    }
                    OnNavigationPropertyChanged("ProviderStatus");
                }
            }
        }
        private TrackableCollection<ProviderStatus> _providerStatus;

        #endregion
        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Any change notice moves an Unchanged object to Modified; the HasErrors notice from
            // UpdateError does not come through here, so running validation through GetErrors
            // leaves the state. Added and Deleted are kept as they are.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // No ErrorsChanged is raised for the error-state properties themselves, which would
            // otherwise prompt listeners to validate those names too.
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
                return;
            }

            // Each scalar change raises ErrorsChanged for that name; a listener that then calls
            // GetErrors re-validates and refreshes the cache.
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
        /// The event is implemented explicitly, so handlers can be attached only through an
        /// INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
    
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is created on first access, and this happens for any scalar assignment,
        /// including those in the constructor. The setter moves the ObjectStateChanging
        /// subscription to the new tracker so that deletion still clears the collections.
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

        /// <summary>
        /// A move to Deleted clears both collections. Their fixup handlers then null each child's
        /// back-reference and, when tracking is on, record the removals.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// While this flag is true the fixup handlers return at once, so the serializer can fill
        /// the collections without touching back-references or the tracker.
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
            // A freshly deserialized object therefore always starts with tracking on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ProviderResults.Clear();
            ProviderStatus.Clear();
        }
        /// <summary>
        /// For added items, the handler points each item at this Shield. When tracking is on, it
        /// also starts the item's own tracking if needed and records the addition under the
        /// "ProviderResults" key. For removed items, the back-reference is cleared only if it still
        /// points here, so an item already moved to another Shield keeps its new owner.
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
                    item.Shield = this;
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
                    if (ReferenceEquals(item.Shield, this))
                    {
                        item.Shield = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderResults", item);
                    }
                }
            }
        }
        /// <summary>
        /// This handler follows the same steps as FixupProviderResults and records changes under
        /// the "ProviderStatus" key.
        /// </summary>
        private void FixupProviderStatus(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (ProviderStatus item in e.NewItems)
                {
                    item.Shield = this;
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
                    if (ReferenceEquals(item.Shield, this))
                    {
                        item.Shield = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderStatus", item);
                    }
                }
            }
        }

        #endregion
        #region INotifyDataErrorInfo
    
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// A null name is validated as the empty string. Each call re-runs validation and replaces
        /// the cached entry, so the result also drives the indexer and HasErrors.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }
    
        /// <summary>
        /// This is true when at least one property holds a non-empty result from its last GetErrors
        /// call; properties never validated do not count.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return (Errors.Values.Count > 0);                
            }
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
        
        #endregion

        #region IDataErrorInfo
    
        /// <summary>
        /// The indexer does not validate. It returns the first cached message for the name, or null
        /// if the name has no entry.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
    
                if (results == null)
                {
                    return null;
                }

                return results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
    
        /// <summary>
        /// Any old entry is dropped first, and a new one is stored only when results are non-empty,
        /// so an empty or null result clears the property's errors. The HasErrors notice goes
        /// through OnNavigationPropertyChanged, which leaves the tracker state unchanged.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool removed = Errors.ContainsKey(propertyName);
            if (removed)
            {
                Errors.Remove(propertyName);
            }
    
            // Count() enumerates the sequence; for the List built by ValidateProperty this is
            // cheap.
            var hasErrors = errors != null && errors.Count() > 0;
            if (hasErrors)
            {
                Errors.Add(propertyName, errors);
            }
            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// The property is found by name through reflection, and its DataAnnotations attributes are
        /// checked with Validator.TryValidateProperty. The result is a list, empty when all checks
        /// pass, or null when the type has no public property with that name.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            var validationContext = new ValidationContext(this, null, null)
            {
                MemberName = propertyName
            };

            // GetType() is used so that properties declared on a subclass are found too.
            var propertyInfo = GetType().GetProperty(propertyName);
            object value = null;
            if (propertyInfo != null)
            {
                if (propertyInfo.CanRead)
                {
                    // A write-only property is validated with a null value.
                    value = propertyInfo.GetValue(this, null);
                }
                Validator.TryValidateProperty(
                    value,
                    validationContext,
                    results);
                return results;
            }
            return null;
            
        }
        #endregion

        #region Private Helpers
    
        /// <summary>
        /// The same sequence is cached and returned, so the caller and the cache see identical
        /// results.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }
    
        string IDataErrorInfo.Error
        {
            // This reads the entry cached under the empty name, which only GetErrors(null) or
            // GetErrors("") can fill.
            get { return this[string.Empty]; }
        }

        #endregion

        #region IDatabaseEntity

        public object PrimaryKey
        {
            // The Guid is boxed on each read.
            get { return ShieldID; }
        }

        /// <summary>
        /// The initial values go through the setters, so they raise change notices and update the
        /// tracker state just as any other assignment does.
        /// </summary>
        public Shield()
        {
            ShieldName = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// Only ShieldID is compared, so two instances with the same key are equal even if other
        /// fields differ; two instances both holding the default Guid also compare equal.
        /// </summary>
        public bool Equals(Shield other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ShieldID == other.ShieldID)
            {
                return true;
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            // For null, base.Equals compares references and so returns false for this non-null
            // instance.
            if (obj == null)
            {
                return base.Equals(obj);
            }
            if (!(obj is Shield))
            {
                return false;
            }
            return Equals(obj as Shield);
        }

        public override int GetHashCode()
        {
            // The hash follows ShieldID, matching Equals. The key guard on ShieldID restricts
            // changes once tracking is on.
            return ShieldID.GetHashCode();
        }

        #endregion
    
        #region Additional Fields
        /// <summary>
        /// These are fixed ShieldID values for comparing against loaded records; they are parsed
        /// once, when the type is first used.
        /// </summary>
        public static Guid FileSystemShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC22");
        public static Guid EmailShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC23");
        public static Guid WebShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC24");
        public static Guid P2PShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC25");
        public static Guid IMShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC26");
        public static Guid NetworkShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC27");
        public static Guid ScriptShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC28");
        public static Guid BerhaviorShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC29");
        public static Guid AntiSpamShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC2A");
        public static Guid ExchangeShieldId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC2B");
        public static Guid SharepointId = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC2C");
        public static Guid FirewallShieldId = Guid.Parse(@"C0E54545-72A0-409D-833F-68B5572229D2");
        public static Guid AllShields = Guid.Parse(@"74031770-C6BE-47E8-AB4B-FA83708ECC2D");
        #endregion
    
    }
}
