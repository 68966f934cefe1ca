/*
 * Represents an entity with two long counters, an int status and an aggregated flag, tied to a
 * Granularity, a Shield and optionally a Node. It is a self-tracking entity that crosses a
 * DataContract boundary. Scalar setters notify and move the ObjectChangeTracker to Modified, and
 * the three foreign key setters also record originals and release a loaded reference whose id no
 * longer matches. The Granularity, Node and Shield setters call Fixup methods that keep each
 * parent's ProviderStatus collection and the matching id in step. Fixups stand aside during
 * deserialization, OnDeserializedMethod then enables tracking, and a move to Deleted clears every
 * reference.
 */
#pragma warning disable 1591

namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference=true keeps a single copy of each object in the serialized graph, so the loops
    /// through the Granularity, Node and Shield collections back to this entity round-trip.
    /// KnownType admits those three types.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Granularity))]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Shield))]
    public class ProviderStatus: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// This is the key property. With tracking enabled and a state other than Added, changing
        /// the Guid throws InvalidOperationException, while equal values pass without effect.
        /// Example: a deserialized Unchanged row cannot take a new StatusId.
        /// </summary>
        [DataMember]
        public System.Guid StatusId
        {
            get { return _statusId; }
            set
            {
                if (_statusId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'StatusId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _statusId = value;
                    OnPropertyChanged("StatusId");
                }
            }
        }
        private System.Guid _statusId;
    
        /// <summary>
        /// The old value goes to the tracker's originals first. A loaded Granularity with another
        /// id is then released, which takes this entity out of that Granularity's ProviderStatus
        /// collection. FixupGranularity sets this key only once the reference is in place and the
        /// ids match, so no clearing loop follows.
        /// </summary>
        [DataMember]
        public System.Guid GranularityId
        {
            get { return _granularityId; }
            set
            {
                if (_granularityId != value)
                {
                    ChangeTracker.RecordOriginalValue("GranularityId", _granularityId);
                    // Skipped while deserializing, so that a key restored before or after its
                    // reference cannot null that reference.
                    if (!IsDeserializing && this.Granularity != null && this.Granularity.GranularityId != value)
                    {
                        this.Granularity = null;
                    }
                    _granularityId = value;
                    OnPropertyChanged("GranularityId");
                }
            }
        }
        private System.Guid _granularityId;
    
        /// <summary>
        /// Same rule for Shield, comparing against ShieldID.
        /// </summary>
        [DataMember]
        public System.Guid ShieldId
        {
            get { return _shieldId; }
            set
            {
                if (_shieldId != value)
                {
                    ChangeTracker.RecordOriginalValue("ShieldId", _shieldId);
                    if (!IsDeserializing && this.Shield != null && this.Shield.ShieldID != value)
                    {
                        this.Shield = null;
                    }
                    _shieldId = value;
                    OnPropertyChanged("ShieldId");
                }
            }
        }
        private System.Guid _shieldId;
    
        /// <summary>
        /// Nullable comparison with a loaded Node's Guid uses lifted operators. So setting null
        /// while a Node is loaded counts as a mismatch and releases the Node.
        /// </summary>
        [DataMember]
        public Nullable<System.Guid> NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // Null on the aggregate rows, which hold the totals of a shield across all
                    // nodes. The same rule as GranularityId applies, this time for Node.
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    if (!IsDeserializing && this.Node != null && this.Node.NodeId != value)
                    {
                        this.Node = null;
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private Nullable<System.Guid> _nodeId;
    
        /// <summary>
        /// Plain scalar with no original value record. A real change notifies and marks the entity
        /// Modified unless it is Added or Deleted.
        /// </summary>
        [DataMember]
        public System.DateTime TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }
        private System.DateTime _timeStamp;
    
        /// <summary>
        /// Counter stored as a long. As with the other scalars, only a differing value notifies.
        /// </summary>
        [DataMember]
        public long Scanned
        {
            get { return _scanned; }
            set
            {
                if (_scanned != value)
                {
                    _scanned = value;
                    OnPropertyChanged("Scanned");
                }
            }
        }
        private long _scanned;
    
        [DataMember]
        public long Infected
        {
            get { return _infected; }
            set
            {
                if (_infected != value)
                {
                    _infected = value;
                    OnPropertyChanged("Infected");
                }
            }
        }
        private long _infected;
    
        /// <summary>
        /// Raw number behind ProviderStatusEnum, and the member that is actually serialized.
        /// </summary>
        [DataMember]
        public int Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private int _status;
    
        /// <summary>
        /// Set on a node row once its counts are summed into the aggregate rows, so the next run
        /// does not add them again.
        /// </summary>
        [DataMember]
        public bool aggregated
        {
            get { return _aggregated; }
            set
            {
                if (_aggregated != value)
                {
                    _aggregated = value;
                    // The notification keeps the lowercase property name, so listeners must match
                    // that spelling.
                    OnPropertyChanged("aggregated");
                }
            }
        }
        private bool _aggregated;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The field changes before FixupGranularity runs, and the fixup receives the old value.
        /// Assigning null leaves GranularityId at its last value, because the fixup copies an id
        /// only from a non-null Granularity.
        /// </summary>
        [DataMember]
        public Granularity Granularity
        {
            get { return _granularity; }
            set
            {
                if (!ReferenceEquals(_granularity, value))
                {
                    var previousValue = _granularity;
                    _granularity = value;
                    FixupGranularity(previousValue);
                    OnNavigationPropertyChanged("Granularity");
                }
            }
        }
        private Granularity _granularity;
    
        /// <summary>
        /// Assigning null leaves NodeId unchanged for the same reason, so clearing the reference
        /// alone does not make NodeId null.
        /// </summary>
        [DataMember]
        public Node Node
        {
            get { return _node; }
            set
            {
                if (!ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    _node = value;
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
        private Node _node;
    
        [DataMember]
        public Shield Shield
        {
            get { return _shield; }
            set
            {
                if (!ReferenceEquals(_shield, value))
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

        /// <summary>
        /// Added and Deleted survive any property change, and other states become Modified. This
        /// also runs for the HasErrors and ProviderStatusEnum notifications, which therefore mark
        /// the entity as well.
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
    
        /// <summary>
        /// No state change happens here. The id setters called from the fixups move the state when
        /// the ids differ.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Reachable only through the explicit interface event, so subscribers must cast to
        /// INotifyPropertyChanged.
        /// </summary>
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
    
        /// <summary>
        /// The tracker is lazily created and hooked. The setter moves the hook from the old tracker
        /// to the new one, so only the current tracker's Deleted transition clears references. A
        /// deserialized tracker arrives through this setter and is hooked the same way.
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
    
        /// <summary>
        /// On a move to Deleted, the references are dropped through their setters, so each parent's
        /// ProviderStatus collection loses this entity while the three ids stay set.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
        
        #region Association Fixup
    
        /// <summary>
        /// Set only by the two callbacks below. The fixups and the id setters consult it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// From here on the instance tracks changes, so a later StatusId change throws unless the
        /// state is Added.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Going through the properties runs the fixups, which update the parents and record each
        /// previous reference.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.Granularity = null;
            this.Node = null;
            this.Shield = null;
        }
    
        /// <summary>
        /// Moves this entity from the old Granularity's ProviderStatus collection to the new one,
        /// adding it at most once, then copies the id. Example: switching from G1 to G2 removes it
        /// from G1, adds it to G2 and sets GranularityId to G2's id, which records G1's id as the
        /// original.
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
                GranularityId = Granularity.GranularityId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Restoring the recorded original removes the entry, and any other change records
                // the previous Granularity.
                if (ChangeTracker.OriginalValues.ContainsKey("Granularity")
                    && ChangeTracker.OriginalValues["Granularity"] == this.Granularity)
                {
                    ChangeTracker.OriginalValues.Remove("Granularity");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Granularity", previousValue);
                }
                // A Granularity linked to a tracked entity starts tracking as well.
                if (this.Granularity != null && !this.Granularity.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Granularity.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for Node. The Guid from Node.NodeId is widened into the nullable NodeId.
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
                NodeId = Node.NodeId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: replacing N1 by N2 records N1. Putting N1 back finds it as the original
                // and drops the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == this.Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                if (this.Node != null && !this.Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Node.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for Shield and Shield.ProviderStatus, taking the id from ShieldID.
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
                ShieldId = Shield.ShieldID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Shield")
                    && ChangeTracker.OriginalValues["Shield"] == this.Shield)
                {
                    ChangeTracker.OriginalValues.Remove("Shield");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Shield", previousValue);
                }
                if (this.Shield != null && !this.Shield.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Shield.StartTracking();
                }
            }
        }
    
        #endregion
        #region Validation (using System.ComponentModel.DataAnnotations)
    
        /// <summary>
        /// True while any property has a stored, non-empty result set.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }
    
        Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }
    
        /// <summary>
        /// First message stored for the property, or null when it has no entry.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                    return null;
                return (from error in results
                        select error.ErrorMessage).FirstOrDefault();
            }
        }
    
        /// <summary>
        /// An entry is replaced wholesale, and null or empty results simply remove it. The
        /// HasErrors notification passes through OnPropertyChanged, which marks an Unchanged entity
        /// Modified.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool hasKey = Errors.ContainsKey(propertyName);
            if (hasKey)
                Errors.Remove(propertyName);
    
            if (errors != null && errors.Count() > 0)
                Errors.Add(propertyName, errors);
    
            OnPropertyChanged("HasErrors");
        }
    
        /// <summary>
        /// Reflection finds the property by name, and DataAnnotations validates its current value.
        /// An unknown name yields null rather than an empty list, and a property without a getter
        /// is validated as null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var validationResults = new List<ValidationResult>();
    
            var propertyInfo = GetType().GetProperty(propertyName);
            object value = null;
            if (propertyInfo != null)
            {
                if (propertyInfo.CanRead)
                {
                    value = propertyInfo.GetValue(this, null);
                }
                var validationContext = new ValidationContext(this, null, null);
                validationContext.MemberName = propertyName;
                Validator.TryValidateProperty(value, validationContext, validationResults);
                return validationResults;
            }
            return null;
        }
    
        /// <summary>
        /// Validates, then records the outcome under the same name before returning it.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }
    
        /// <summary>
        /// Returns whatever is stored under the empty key, or null.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }
    
        #endregion

        #region Database Entity

        /// <summary>
        /// StatusId boxed as object, for IDatabaseEntity.
        /// </summary>
        public object PrimaryKey
        { 
            get
            {
                return StatusId;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the ProviderStatus class.
        /// </summary>
        /// <param name="key">Provider key.</param>
        public ProviderStatus(ProviderKey key)
        {
            // Node is set before Shield, and each setter's fixup adds this entity to the parent's
            // ProviderStatus and copies its id. Granularity and StatusId stay at their defaults,
            // and a null key throws NullReferenceException.
            this.Node = key.Node;
            this.Shield = key.Shield;
        }

        /// <summary>
        /// Leaves every Guid at Guid.Empty, NodeId null and all references unset.
        /// </summary>
        public ProviderStatus()
        {
        }

        /// <summary>
        /// Gets or sets the provider status enum which represents status.
        /// </summary>
        public ProviderStatusEnum ProviderStatusEnum 
        { 
            get
            {
                // Not a DataMember, so only Status crosses serialization. The cast is unchecked,
                // so a Status with no matching member still yields an enum value of that number.
                return (ProviderStatusEnum)Status;
            }

            set
            {
                // Status notifies only when the number changes. The next line raises
                // ProviderStatusEnum on every assignment and, through OnPropertyChanged, marks the
                // entity Modified unless it is Added or Deleted.
                Status = (int)value;
                this.OnPropertyChanged("ProviderStatusEnum");
            }
        }
    }
}

#pragma warning restore 1591
