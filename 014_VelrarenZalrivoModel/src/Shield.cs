/*
 * Holds one shield record as a serializable, self-tracking entity. Scalar edits and collection
 * edits report to an ObjectChangeTracker, and two child collections, provider results and provider
 * statuses, are kept linked back to their shield. Every scalar setter goes through
 * OnPropertyChanged, which raises PropertyChanged and sets the tracker to Modified unless the
 * entity is Added or Deleted. Collection events go through the fixup handlers, which set each
 * child's Shield reference and, once tracking is on, record additions and removals. The fixup
 * handlers do nothing while the object is being deserialized, and tracking is switched on when
 * deserialization ends; after that, changing the key outside the Added state and replacing a whole
 * collection both throw. A fixed set of static shield IDs decides, through IsObsolete, whether a
 * record is one the code still manages.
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
    /// IsReference keeps object identity in the serialized graph, so a shield reached both directly
    /// and through each child's back-reference is written once and comes back as one instance. The
    /// KnownType entries let both child types appear in that graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProviderStatus))]
    [KnownType(typeof(ProviderResult))]
    public class Shield : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid ShieldID
        {
            get { return _shieldID; }
            set
            {
                // Equal values return here with no side effects, so assigning the current ID never
                // throws and never changes the tracker state.
                if (_shieldID != value)
                {
                    // A different ID is refused only while tracking is on and the entity is not
                    // Added. For example, a tracked shield in the Modified state that is given a
                    // new ID throws before the field is written, so the old ID stays.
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
                // Strings compare by value here, so reassigning equal text raises no notification
                // and leaves the tracker state alone.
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
                // The collection is created on first read and wired to FixupProviderResults at
                // once, so every later Add or Remove on the returned instance passes through the
                // fixup handler.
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
                    // Whole-collection replacement is allowed only before tracking starts.
                    // Swapping the instance raises no CollectionChanged event, so no addition or
                    // removal would be recorded for the items involved.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so the old
                    // instance stops updating this shield. Items already inside the assigned
                    // collection are not fixed up, because only later CollectionChanged events
                    // reach the handler.
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged -= FixupProviderResults;
                    }
                    _providerResults = value;
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged += FixupProviderResults;
                    }
                    // OnNavigationPropertyChanged notifies listeners without setting the tracker
                    // to Modified, unlike the scalar setters.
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
                // The ProviderStatus collection follows the same lazy creation and wiring as
                // ProviderResults, with FixupProviderStatus as its handler.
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
                    // The same rule as ProviderResults applies here: replacing the collection
                    // throws once tracking is enabled.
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
        #region Change Tracking

        /// <summary>
        /// Reading ChangeTracker here creates a tracker if none exists yet. An Added or Deleted
        /// entity keeps that state through later edits, and every other state becomes Modified. The
        /// state is set even when ChangeTrackingEnabled is false.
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

        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This is an explicit interface event backed by a private field. Subscribers attach
        /// through INotifyPropertyChanged, and both notification helpers raise the same field.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The tracker is serialized with the entity, so its state travels with it. The getter
        /// builds a tracker on demand. The setter moves the HandleObjectStateChanging subscription,
        /// so this entity reacts only to the tracker it currently holds.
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
        /// This runs on each ObjectStateChanging event from the current tracker. Only a new state
        /// of Deleted acts, by emptying both child collections so that a deleted shield lists no
        /// results or statuses.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// The flag is true only between the OnDeserializing and OnDeserialized callbacks below.
        /// The fixup handlers check it and skip their work while the object graph is being rebuilt.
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
            // Tracking is enabled at the end of deserialization. From then on, key changes outside
            // the Added state and collection replacement throw, and collection edits are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Clearing the existing instances keeps their fixup handlers attached, so the same
            // collections go on serving the entity afterwards.
            ProviderResults.Clear();
            ProviderStatus.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps each ProviderResult's Shield reference in step with this collection and, once
        /// tracking is on, records the change on this shield's tracker.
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
                    // The back-reference is set on every added item whether or not tracking is on.
                    // Tracking only adds the bookkeeping below.
                    item.Shield = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked child is started before its addition is recorded, so any
                        // child added to a tracked shield ends up tracked itself.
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
                    // The back-reference is cleared only if it still points here. An item whose
                    // Shield is already another shield B keeps B when it is removed from this
                    // collection. The removal is recorded either way.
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
        /// Works like FixupProviderResults, but for ProviderStatus children, and records its
        /// changes under the name ProviderStatus.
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


        #region IDataErrorInfo

        /// <summary>
        /// True when at least one property has a stored error list. Entries are added only for
        /// non-empty lists, so the dictionary count equals the number of properties with errors.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }

        Dictionary<string, IEnumerable<ValidationResult>> Errors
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
        Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Returns the first stored message for the named property, or null. An unknown name also
        /// yields null, because TryGetValue leaves the out value null.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {
                IEnumerable<ValidationResult> validationResults;
                Errors.TryGetValue(columnName, out validationResults);

                if(validationResults != null)
                {
                    return validationResults.Select(e => e.ErrorMessage).FirstOrDefault();
                }
                return null;
            }
        }

        /// <summary>
        /// Any earlier entry for the property is removed first. A new entry is added only when the
        /// list holds at least one result, so passing null or an empty list clears that property's
        /// errors. Count() enumerates the sequence to decide.
        /// </summary>
        void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var containsKeyError = Errors.ContainsKey(propertyName);
            if(containsKeyError)
            {
                Errors.Remove(propertyName);    
            }
            if(errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);    
            }

            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Finds the property by name on the runtime type and runs its DataAnnotations attributes
        /// against its current value. An unknown name returns null, while a known property that
        /// passes returns an empty list, so callers can tell the two apart. A write-only property
        /// is validated with a null value.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            var property = GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) {MemberName = propertyName}, errors);
                return errors;
            }
            return null;
        }

        IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// The object-level error comes from the entry stored under the empty-string key, which is
        /// null unless an error list was stored under that key.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[String.Empty]; }
        }

        #endregion
        #region IDatabaseEntity

        public object PrimaryKey
        {
            // The Guid is returned boxed, so two PrimaryKey values must be compared with Equals;
            // == on object compares references and is false even for equal IDs.
            get { return ShieldID; }
        }

        #endregion
        #region Predefined properties

        /// <summary>
        /// Both fields start null, so each assignment passes through its setter, raises
        /// PropertyChanged, and creates the change tracker on first access. DataContractSerializer
        /// does not run constructors, so a deserialized shield gets these fields only from the
        /// payload.
        /// </summary>
        public Shield()
        {
           ShieldName = string.Empty;
           Description = string.Empty;
        }


        #endregion
        #region Velraren Shields Guids
        // for uniform placement of user-visible shields in availability charts, settings etc.
        public static Guid FileSystemShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC22");
        public static Guid EmailShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC23");
        public static Guid WebShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC24");
        public static Guid P2PShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC25");
        public static Guid IMShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC26");
        public static Guid NetworkShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC27");
        public static Guid ScriptShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC28");
        public static Guid BerhaviorShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC29");
        public static Guid AntiSpamShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC2A");
        public static Guid ExchangeShieldId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC2B");
        public static Guid SharepointId = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC2C");
        public static Guid FirewallShieldId = Guid.Parse("C0E54545-72A0-409D-833F-68B5572229D2");
        /// <summary>
        /// This ID is not in ManagedShieldIds below, so IsObsolete returns true for a shield
        /// carrying it.
        /// </summary>
        public static Guid AllShields = Guid.Parse("74031770-C6BE-47E8-AB4B-FA83708ECC2D");

        /// <summary>
        /// The shields above; AllShields stands for all of them and is no shield itself.
        /// </summary>
        private static readonly Guid[] ManagedShieldIds =
        {
            FileSystemShieldId, EmailShieldId, WebShieldId, P2PShieldId, IMShieldId, NetworkShieldId, ScriptShieldId,
            BerhaviorShieldId, AntiSpamShieldId, ExchangeShieldId, SharepointId, FirewallShieldId
        };
        #endregion

        /// <summary>
        /// Whether the edition carries this shield; see ProductEdition.Includes.
        /// </summary>
        public bool BelongsToEdition(ProductEdition edition)
        {
            return edition.Includes(ShieldID);
        }

        /// <summary>
        /// A shield that is none of the shields listed above is left from an older program version.
        /// The console does not manage it, so the server neither offers, starts nor stops it.
        /// </summary>
        public bool IsObsolete()
        {
            // Array.IndexOf compares Guids by value and returns -1 when the ID is absent. Any ID
            // outside the twelve listed ones, AllShields included, therefore counts as obsolete. A
            // newly managed shield needs its ID added to ManagedShieldIds as well as declared
            // above.
            return Array.IndexOf(ManagedShieldIds, ShieldID) < 0;
        }
    }
    
}
