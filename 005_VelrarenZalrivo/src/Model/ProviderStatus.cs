/*
 * Holds one status record keyed by StatusId that points to a Granularity, a Shield and a Node both
 * by Guid foreign key and by object reference, and carries a timestamp, scanned and infected
 * counts and an integer status. A scalar setter that changes a value raises PropertyChanged and
 * ErrorsChanged and moves the attached ObjectChangeTracker to Modified unless the entity is Added
 * or Deleted; the foreign-key setters also record the old value. Assigning a reference runs a
 * fixup that moves this record between the parents' ProviderStatus collections, copies the
 * parent's id into the foreign key and records original values. While data-contract
 * deserialization runs, the fixups and key-driven clearing are skipped, and tracking is switched
 * on when it finishes. Validation runs through data annotations only when GetErrors is called, and
 * its results are cached per property name.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model;
namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference keeps object identity during data-contract serialization, which this graph needs
    /// because each parent's ProviderStatus collection refers back to this instance; the KnownType
    /// entries list the related types that can appear in it.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownTypeAttribute(typeof(Shield))]
    [KnownTypeAttribute(typeof(Granularity))]
    [KnownTypeAttribute(typeof(Node))]
    public class ProviderStatus : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        [DataMemberAttribute()]
        public Guid StatusId
        {
            get
            {
                return _statusId;
            }
            set
            {
                if (_statusId != value)
                {
                    // A key may only be reassigned while tracking is off or the entity is still
                    // Added; a tracked entity in any other state, such as Modified, throws here
                    // instead of taking the new key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'StatusId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _statusId = value;
                    OnPropertyChanged("StatusId");
                }
            }
        }
        private Guid _statusId;
    
        [DataMemberAttribute()]
        public Guid GranularityId
        {
            get
            {
                return _granularityId;
            }
            set
            {
                if(_granularityId != value)
                {
                    // The value before the change is handed to the tracker first, so it can still
                    // be reported after the field is overwritten.
                    ChangeTracker.RecordOriginalValue("GranularityId", _granularityId);
                    // A loaded Granularity whose id differs from the new key is dropped so
                    // reference and key cannot disagree, and that assignment runs
                    // FixupGranularity, which takes this record out of that parent's collection.
                    // When FixupGranularity itself calls this setter the ids already match, so
                    // nothing is cleared. During deserialization reference and key are restored
                    // separately, so neither may clear the other.
                    if (!IsDeserializing && Granularity != null && Granularity.GranularityId != value)
                    {                        Granularity = null;
                    }
                    _granularityId = value;
                    OnPropertyChanged("GranularityId");
                }
            }
        }
        private Guid _granularityId;
    
        [DataMemberAttribute()]
        public Guid ShieldId
        {
            get
            {
                return _shieldId;
            }
            set
            {
                if(_shieldId != value)
                {
                    ChangeTracker.RecordOriginalValue("ShieldId", _shieldId);
                    // Same pattern as GranularityId: the old key is recorded first, then a Shield
                    // whose ShieldID no longer matches is dropped.
                    if (!IsDeserializing && Shield != null && Shield.ShieldID != value)
                    {                        Shield = null;
                    }
                    _shieldId = value;
                    OnPropertyChanged("ShieldId");
                }
            }
        }
        private Guid _shieldId;
    
        [DataMemberAttribute()]
        public Guid NodeId
        {
            get
            {
                return _nodeId;
            }
            set
            {
                if(_nodeId != value)
                {
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    // Same pattern as GranularityId, for the Node reference.
                    if (!IsDeserializing && Node != null && Node.NodeId != value)
                    {                        Node = null;
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private Guid _nodeId;
    
        [DataMemberAttribute()]
        public DateTime TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                // TimeStamp, Scanned, Infected and Status record no original value with the
                // tracker; a change only marks the entity Modified through OnPropertyChanged.
                if(_timeStamp != value)
                {
                    _timeStamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }
        private DateTime _timeStamp;
    
        [DataMemberAttribute()]
        public long Scanned
        {
            get
            {
                return _scanned;
            }
            set
            {
                if(_scanned != value)
                {
                    _scanned = value;
                    OnPropertyChanged("Scanned");
                }
            }
        }
        private long _scanned;
    
        [DataMemberAttribute()]
        public long Infected
        {
            get
            {
                return _infected;
            }
            set
            {
                if(_infected != value)
                {
                    _infected = value;
                    OnPropertyChanged("Infected");
                }
            }
        }
        private long _infected;
    
        /// <summary>
        /// Stored as a plain integer; ProviderStatusEnum at the end of the class casts to and from
        /// it.
        /// </summary>
        [DataMemberAttribute()]
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                if(_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private int _status;

        #endregion
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public Granularity Granularity
        {
            get
            {
                return _granularity;
            }
            set
            {
                // Compared by reference, so reassigning the same instance does nothing; the
                // previous instance is kept so the fixup can take this record out of its
                // collection.
                if(!object.ReferenceEquals(_granularity, value))
                {
                    var previousValue = _granularity;
                    _granularity = value;
                    FixupGranularity(previousValue);
                    // Navigation changes notify listeners but leave tracker state and
                    // ErrorsChanged alone; the move to Modified comes from the foreign-key setter,
                    // which the fixup calls only when the new parent's id differs from the stored
                    // key.
                    OnNavigationPropertyChanged("Granularity");
                }
            }
        }
        private Granularity _granularity;
    
        [DataMemberAttribute()]
        public Node Node
        {
            get
            {
                return _node;
            }
            set
            {
                if(!object.ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    _node = value;
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
        private Node _node;
    
        [DataMemberAttribute()]
        public Shield Shield
        {
            get
            {
                return _shield;
            }
            set
            {
                if(!object.ReferenceEquals(_shield, value))
                {
                    var previousValue = _shield;
                    _shield = value;
                    FixupShield(previousValue);
                    OnNavigationPropertyChanged("Shield");
                }
            }
        }
        private Shield _shield;

        #endregion

    
        #region ChangeTracking

        /// <summary>
        /// Added and Deleted are left as they are, so a pending insert or delete is not
        /// overwritten; any other state becomes Modified.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // IsValid and HasErrors never raise ErrorsChanged. The error cache is not refreshed
            // here; a listener that reacts by calling GetErrors revalidates the property and
            // updates the cache.
            if (propertyName != "IsValid" && propertyName != "HasErrors")
            {
                this.RaiseErrorsChanged(propertyName);
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Implemented explicitly, so callers subscribe through an INotifyPropertyChanged
        /// reference.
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
        #endregion
    
        /// <summary>
        /// Created on first access. When the tracker is replaced, for instance by deserialization,
        /// the state handler is moved from the old instance to the new one, so only the current
        /// tracker's change to Deleted clears the references.
        /// </summary>
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker { get { if(_changeTracker == null) { _changeTracker = new ObjectChangeTracker(); _changeTracker.ObjectStateChanging += HandleObjectStateChanging; } return _changeTracker; } set { if(_changeTracker != null) { _changeTracker.ObjectStateChanging -= HandleObjectStateChanging; } _changeTracker = value; if(_changeTracker != null) { _changeTracker.ObjectStateChanging += HandleObjectStateChanging; } } }
        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// On a change to Deleted the three references are set to null, and their fixups take this
        /// record out of each parent's ProviderStatus collection; the Guid foreign keys keep their
        /// values because the fixups copy ids only when a reference is non-null.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; the fixups and the
        /// foreign-key setters check it so they do not react while members are being restored.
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
            // A deserialized entity starts with tracking on, so later edits are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            Granularity = null;
            Node = null;
            Shield = null;
        }

    
        #region Association Fixup
    
        /// <summary>
        /// Keeps both sides of the Granularity link in step: the old parent loses this record, the
        /// new one gains it once thanks to the Contains check, and GranularityId takes the parent's
        /// id. With tracking on, the original reference is recorded, but a change back to the
        /// recorded original removes the entry instead. Example: A to B records A; B back to A
        /// finds A recorded and equal to the current value, so the entry goes and the link counts
        /// as unchanged.
        /// </summary>
        private void FixupGranularity(Granularity previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ProviderStatus.Contains(this))
            {
                previousValue.ProviderStatus.Remove(this);
            }
            if (Granularity != null)
            {
                if (!Granularity.ProviderStatus.Contains(this))
                {
                    Granularity.ProviderStatus.Add(this);
                }
                if (GranularityId != Granularity.GranularityId)
                {
                    GranularityId = Granularity.GranularityId;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Granularity")
                    && ChangeTracker.OriginalValues["Granularity"] == Granularity)
                {
                    ChangeTracker.OriginalValues.Remove("Granularity");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Granularity", previousValue);
                }
                if (Granularity != null && !Granularity.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A newly linked parent that is not yet tracking is made to start, so its own
                    // changes are recorded alongside this one.
                    Granularity.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupGranularity, for the Node reference and NodeId.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ProviderStatus.Contains(this))
            {
                previousValue.ProviderStatus.Remove(this);
            }
            if (Node != null)
            {
                if (!Node.ProviderStatus.Contains(this))
                {
                    Node.ProviderStatus.Add(this);
                }
                if (NodeId != Node.NodeId)
                {
                    NodeId = Node.NodeId;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupGranularity, for the Shield reference and ShieldId, taking the id
        /// from ShieldID.
        /// </summary>
        private void FixupShield(Shield previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (previousValue != null && previousValue.ProviderStatus.Contains(this))
            {
                previousValue.ProviderStatus.Remove(this);
            }
            if (Shield != null)
            {
                if (!Shield.ProviderStatus.Contains(this))
                {
                    Shield.ProviderStatus.Add(this);
                }
                if (ShieldId != Shield.ShieldID)
                {
                    ShieldId = Shield.ShieldID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Shield")
                    && ChangeTracker.OriginalValues["Shield"] == Shield)
                {
                    ChangeTracker.OriginalValues.Remove("Shield");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Shield", previousValue);
                }
                if (Shield != null && !Shield.ChangeTracker.ChangeTrackingEnabled)
                {
                    Shield.StartTracking();
                }
            }
        }

        #endregion

        #region Implementation of INotifyDataErrorInfo

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (this.ErrorsChanged != null)
            {
                this.ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }


        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// A null name becomes the empty string because Type.GetProperty throws on null; the empty
        /// name matches no property, so ValidateProperty yields null and UpdateError drops any
        /// entry stored under it. Each call revalidates the property and refreshes its cache entry.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// Reflects only what the last validation of each property stored, not the current values;
        /// UpdateError stores only non-empty result sets, so any entry means a failure.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return this.Errors.Values.Count > 0;
            }
        }

        Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (this._errors == null)
                {
                    this._errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }

                return this._errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;


        /// <summary>
        /// Reads the cache without validating: a property that was never passed to GetErrors, or
        /// that passed its last check, gives null; otherwise the first stored message is returned.
        /// </summary>
        public string this[string columnName]
        {

            get
            {
                IEnumerable<ValidationResult> validationResults;
                this.Errors.TryGetValue(columnName, out validationResults);

                if (validationResults != null)
                {
                    return validationResults.Select(e => e.ErrorMessage).FirstOrDefault();
                }

                return null;
            }
        }


        /// <summary>
        /// The old entry is removed first because Dictionary.Add throws on a duplicate key; a null
        /// or empty result leaves no entry. HasErrors is announced on every call, whether or not it
        /// changed.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool hasBeenAdded = this.Errors.ContainsKey(propertyName);
            if (hasBeenAdded)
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
        /// Finds the property on the runtime type by name; an unknown name returns null, not an
        /// empty list. A readable property's value is checked against its data-annotation
        /// attributes by Validator.TryValidateProperty, which appends failures to the list; a
        /// write-only property is checked with null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            var prop = this.GetType().GetProperty(propertyName);

            object value = null;
            if (prop != null)
            {
                if (prop.CanRead)
                {
                    value = prop.GetValue(this, null);
                }

                Validator.TryValidateProperty(
                    value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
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

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns whatever message the indexer finds under the empty name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion

        #region IDatabaseEntity Members

        /// <summary>
        /// Exposes the boxed StatusId as the entity's key.
        /// </summary>
        public object PrimaryKey
        {
            get
            {
                return StatusId;
            }
        }

        #endregion


        #region Status mapping

        public ProviderStatus()
        {
        }

        /// <summary>
        /// Setting goes through Status, which notifies only when the integer differs, then raises
        /// ProviderStatusEnum in every case, so the entity is marked Modified even when the value
        /// is unchanged, unless it is Added or Deleted. An integer with no matching enum member
        /// casts to an unnamed enum value.
        /// </summary>
        public ProviderStatusEnum ProviderStatusEnum
        {
            get { return (ProviderStatusEnum)this.Status; }
            set { this.Status = (int)value; this.OnPropertyChanged("ProviderStatusEnum"); }
        }

        #endregion
    }
}
