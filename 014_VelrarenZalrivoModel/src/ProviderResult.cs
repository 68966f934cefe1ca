/*
 * Represents an entity tied to one Node, one Path and one Shield, with a text field, four long
 * codes and a timestamp. It is a self-tracking entity that can cross a DataContract serialization
 * boundary. Scalar setters raise notifications and move the shared ObjectChangeTracker to
 * Modified, and the three foreign key setters also record originals and release a loaded reference
 * whose id no longer matches. The Node, Path and Shield setters run Fixup methods that move this
 * object between the parents' ProviderResults collections and copy the parent's id into the
 * matching key. Fixups stand aside during deserialization, OnDeserializedMethod then enables
 * tracking, and a move to Deleted clears every reference.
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
    /// IsReference=true makes the serializer write each object once and refer back to it
    /// afterwards, so the cycle from this entity to its Node and back through Node.ProviderResults
    /// round-trips without looping. KnownType admits the three related types in the graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Path))]
    [KnownType(typeof(Shield))]
    public class ProviderResult: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// This is the key property. Once tracking is on and the state is anything but Added,
        /// assigning a different Guid throws, so a ResultId must be set while the entity is
        /// untracked or Added. Assigning the value it already has does nothing and never throws.
        /// </summary>
        [DataMember]
        public System.Guid ResultId
        {
            get { return _resultId; }
            set
            {
                if (_resultId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ResultId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _resultId = value;
                    OnPropertyChanged("ResultId");
                }
            }
        }
        private System.Guid _resultId;
    
        /// <summary>
        /// The old id goes to the tracker's originals before the change. If a Shield is loaded
        /// whose ShieldID differs from the new value, the reference is dropped, and through
        /// FixupShield this entity leaves that shield's ProviderResults. When FixupShield itself
        /// assigns ShieldId the ids already match, so the reference it came from is kept.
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
                    // Skipped while deserializing, so that a key restored before or after its
                    // reference cannot clear that reference.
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
        /// Same rule as ShieldId, applied to Node: a loaded Node with a different NodeId is
        /// released before the new id is stored.
        /// </summary>
        [DataMember]
        public System.Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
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
        private System.Guid _nodeId;
    
        /// <summary>
        /// Plain scalar with no original value record. Only a real change notifies and, through
        /// OnPropertyChanged, marks the entity Modified.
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
        /// Same pattern for Path. For example, setting PathId to Guid.Empty while a Path is loaded
        /// drops that Path, which also loses this entity from its ProviderResults.
        /// </summary>
        [DataMember]
        public System.Guid PathId
        {
            get { return _pathId; }
            set
            {
                if (_pathId != value)
                {
                    ChangeTracker.RecordOriginalValue("PathId", _pathId);
                    if (!IsDeserializing && this.Path != null && this.Path.PathId != value)
                    {
                        this.Path = null;
                    }
                    _pathId = value;
                    OnPropertyChanged("PathId");
                }
            }
        }
        private System.Guid _pathId;
    
        /// <summary>
        /// Compared by string value, so assigning an equal string raises nothing. Null and empty
        /// are treated as different values.
        /// </summary>
        [DataMember]
        public string Virus
        {
            get { return _virus; }
            set
            {
                if (_virus != value)
                {
                    _virus = value;
                    OnPropertyChanged("Virus");
                }
            }
        }
        private string _virus;
    
        [DataMember]
        public long Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
        private long _type;
    
        /// <summary>
        /// This long is the public Error member. The string Error that IDataErrorInfo requires is
        /// implemented explicitly below, so the two can coexist.
        /// </summary>
        [DataMember]
        public long Error
        {
            get { return _error; }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    OnPropertyChanged("Error");
                }
            }
        }
        private long _error;
    
        [DataMember]
        public long Flags
        {
            get { return _flags; }
            set
            {
                if (_flags != value)
                {
                    _flags = value;
                    OnPropertyChanged("Flags");
                }
            }
        }
        private long _flags;
    
        [DataMember]
        public long VirusFlags
        {
            get { return _virusFlags; }
            set
            {
                if (_virusFlags != value)
                {
                    _virusFlags = value;
                    OnPropertyChanged("VirusFlags");
                }
            }
        }
        private long _virusFlags;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The field is assigned before FixupNode runs, so the fixup reads the new Node and
        /// receives the old one as its argument. Setting null leaves NodeId at its last value,
        /// because the fixup copies an id only from a non-null Node.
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
    
        /// <summary>
        /// Same sequence as Node, keeping Path.ProviderResults and PathId in step.
        /// </summary>
        [DataMember]
        public Path Path
        {
            get { return _path; }
            set
            {
                if (!ReferenceEquals(_path, value))
                {
                    var previousValue = _path;
                    _path = value;
                    FixupPath(previousValue);
                    OnNavigationPropertyChanged("Path");
                }
            }
        }
        private Path _path;
    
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
        /// An Added entity stays Added and a Deleted one stays Deleted, while any other state
        /// becomes Modified before listeners are told. Example: an Unchanged entity whose Flags go
        /// from 0 to 4 becomes Modified.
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
        /// Navigation changes only notify. The state change comes from the id setter that the fixup
        /// calls when the new reference carries a different id.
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
        /// Backing event for the explicit INotifyPropertyChanged implementation, so subscribers
        /// must go through that interface.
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
        /// The tracker is created lazily on first read, so any member that touches ChangeTracker,
        /// the setters included, brings one into being. Replacing it unhooks the old tracker first,
        /// so that a discarded tracker's state changes no longer clear this entity's references.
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
        /// On a move to Deleted, the references are cleared through their setters, so the fixups
        /// take this entity out of each parent's ProviderResults. NodeId, PathId and ShieldId keep
        /// their values.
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
        /// True only between the two serialization callbacks. Every fixup and every foreign key
        /// check reads it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Every deserialized instance turns tracking on here, so from then on a changed ResultId
        /// throws unless the state is Added.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// The references are cleared through their properties, not their fields, so the fixups
        /// update the parents' collections and record originals.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.Node = null;
            this.Path = null;
            this.Shield = null;
        }
    
        /// <summary>
        /// Keeps both sides of the Node link in step, adding this entity at most once. Example:
        /// moving from Node A to Node B removes it from A.ProviderResults, adds it to
        /// B.ProviderResults and sets NodeId to B.NodeId, which in turn records the old NodeId.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProviderResults.Contains(this))
            {
                previousValue.ProviderResults.Remove(this);
            }
    
            if (Node != null)
            {
                if (!Node.ProviderResults.Contains(this))
                {
                    Node.ProviderResults.Add(this);
                }
                NodeId = Node.NodeId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // When the reference returns to its recorded original, the entry is removed so the
                // association no longer counts as changed. Otherwise the previous Node is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == this.Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                // A Node linked to a tracked entity starts tracking too, so later edits on it are
                // recorded.
                if (this.Node != null && !this.Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Node.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupNode, for Path and Path.ProviderResults.
        /// </summary>
        private void FixupPath(Path previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProviderResults.Contains(this))
            {
                previousValue.ProviderResults.Remove(this);
            }
    
            if (Path != null)
            {
                if (!Path.ProviderResults.Contains(this))
                {
                    Path.ProviderResults.Add(this);
                }
                PathId = Path.PathId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: assigning Path B over an original Path A records A. Assigning A back
                // finds A as the stored original and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Path")
                    && ChangeTracker.OriginalValues["Path"] == this.Path)
                {
                    ChangeTracker.OriginalValues.Remove("Path");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Path", previousValue);
                }
                if (this.Path != null && !this.Path.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Path.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for Shield, with the id taken from the ShieldID property of Shield.
        /// </summary>
        private void FixupShield(Shield previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ProviderResults.Contains(this))
            {
                previousValue.ProviderResults.Remove(this);
            }
    
            if (Shield != null)
            {
                if (!Shield.ProviderResults.Contains(this))
                {
                    Shield.ProviderResults.Add(this);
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
        /// True when any property has a stored result set. UpdateError keeps only non-empty sets,
        /// so an entry always means at least one result.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }
    
        Dictionary<string, IEnumerable<ValidationResult>> _errors;
        /// <summary>
        /// Created on first use and keyed by property name.
        /// </summary>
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
        /// IDataErrorInfo lookup. Returns the first stored message for the named property, or null
        /// when it has no entry.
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
        /// Replaces rather than merges: the old entry goes, and only a non-null, non-empty set is
        /// stored. The HasErrors notification passes through OnPropertyChanged, so validating also
        /// marks an Unchanged entity Modified.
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
        /// Finds the property by name through reflection and runs its DataAnnotations attributes
        /// against its current value. An unknown name returns null, which UpdateError treats as no
        /// errors, and a property without a getter is validated as null.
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
        /// Validates, stores the outcome under the property name and returns the same results.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }
    
        /// <summary>
        /// Explicit so it does not clash with the long Error property. It reports whatever is
        /// stored under the empty key.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }
    
        #endregion

        #region Database Entity

        /// <summary>
        /// ResultId boxed as object, for IDatabaseEntity.
        /// </summary>
        public object PrimaryKey
        { 
            get
            {
                return ResultId;
            }
        }

        #endregion

        public ProviderResult()
        {
        }

        /// <summary>
        /// Node and Shield are set through their properties, so the fixups add this entity to both
        /// parents' ProviderResults and copy NodeId and ShieldId. Path, PathId and ResultId keep
        /// their defaults, and a null key throws NullReferenceException.
        /// </summary>
        public ProviderResult(ProviderKey key)
        {
            this.Node = key.Node;
            this.Shield = key.Shield;
        }
    }
}

#pragma warning restore 1591
