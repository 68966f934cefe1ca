/*
 * Defines a serializable, change-tracked entity keyed by ResultId that links one result to a Node,
 * a Path and a Shield, both through a Guid foreign key and through an object reference. The two
 * forms are kept in step. Assigning a reference runs a Fixup method that moves this result between
 * the parents' ProviderResults collections, copies the parent's id into the foreign key and
 * updates the tracker's original values. Assigning a foreign key that no longer matches the loaded
 * parent drops the reference. Scalar changes go through OnPropertyChanged, validation is computed
 * per property on request, and both fixup and key-driven clearing are suspended while
 * deserializing.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Reflection;


    /// <summary>
    /// Node, Path and Shield are registered as known types. Together with IsReference, a parent
    /// shared by several results and the back-references in its ProviderResults collection come
    /// through serialization as single instances, not copies.
    /// </summary>
    [KnownType(typeof(Node))]
    [KnownType(typeof(Path))]
    [KnownType(typeof(Shield))]
    [DataContract(IsReference = true)]
    public class ProviderResult : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        private Guid _resultId;
        [DataMember()]
        public Guid ResultId
        {
            get
            {
                return _resultId;
            }
            set
            {
                // Equal ids return early. Otherwise a tracked object in any state other than Added
                // rejects a new ResultId.
                if (_resultId != value)
                {
                    // disallow changes to the key when we're being tracked
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ResultId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _resultId = value;
                    OnPropertyChanged("ResultId");
                }
            }
        }
    
        private Guid _shieldId;
        [DataMember()]
        public Guid ShieldId
        {
            get
            {
                return _shieldId;
            }
            set
            {
                if (_shieldId != value)
                {
                    // The old foreign key is handed to RecordOriginalValue before the reference is
                    // checked or the field is overwritten.
                    ChangeTracker.RecordOriginalValue("ShieldId", _shieldId);
                    // Skipped while deserializing, so an id read from the stream never discards a
                    // Shield reference that was also read from it.
                    if (!IsDeserializing)
                    {
                        // A loaded Shield whose ShieldID differs from the new key is dropped, and
                        // setting it to null runs FixupShield, which removes this result from that
                        // shield's ProviderResults. For example, if Shield.ShieldID is A and
                        // ShieldId is set to B, Shield becomes null. If the new key equals
                        // Shield.ShieldID, the reference stays, which is what lets FixupShield
                        // assign ShieldId without undoing its own work.
                        if (Shield != null && Shield.ShieldID != value)
                        {
                            Shield = null;
                        }
                    }
                    _shieldId = value;
                    OnPropertyChanged("ShieldId");
                }
            }
        }
    
        private Guid _nodeId;
        [DataMember()]
        public Guid NodeId
        {
            get
            {
                return _nodeId;
            }
            set
            {
                if (_nodeId != value)
                {
                    // Same steps as ShieldId, applied to the Node reference and its NodeId.
                    ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                    if (!IsDeserializing)
                    {
                        if (Node != null && Node.NodeId != value)
                        {
                            Node = null;
                        }
                    }
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
    
        private DateTime _timeStamp;
        [DataMember()]
        public DateTime TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }
    
        private Guid _pathId;
        [DataMember()]
        public Guid PathId
        {
            get
            {
                return _pathId;
            }
            set
            {
                if (_pathId != value)
                {
                    // Same steps as ShieldId, applied to the Path reference and its PathId.
                    ChangeTracker.RecordOriginalValue("PathId", _pathId);
                    if (!IsDeserializing)
                    {
                        if (Path != null && Path.PathId != value)
                        {
                            Path = null;
                        }
                    }
                    _pathId = value;
                    OnPropertyChanged("PathId");
                }
            }
        }
    
        private string _virus;
        [DataMember()]
        public string Virus
        {
            get
            {
                return _virus;
            }
            set
            {
                if (_virus != value)
                {
                    _virus = value;
                    OnPropertyChanged("Virus");
                }
            }
        }
    
        private long _type;
        [DataMember()]
        public long Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }
    
        private long _error;
        [DataMember()]
        public long Error
        {
            get
            {
                return _error;
            }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    OnPropertyChanged("Error");
                }
            }
        }
    
        private long _flags;
        [DataMember()]
        public long Flags
        {
            get
            {
                return _flags;
            }
            set
            {
                if (_flags != value)
                {
                    _flags = value;
                    OnPropertyChanged("Flags");
                }
            }
        }
    
        private long _virusFlags;
        [DataMember()]
        public long VirusFlags
        {
            get
            {
                return _virusFlags;
            }
            set
            {
                if (_virusFlags != value)
                {
                    _virusFlags = value;
                    OnPropertyChanged("VirusFlags");
                }
            }
        }
    
        private Node _node;
        [DataMember()]
        public Node Node
        {
            get
            {
                return _node;
            }
            set
            {
                // References are compared by identity, so assigning a distinct but equal Node
                // still counts as a change. The previous value is kept because FixupNode needs it
                // to detach this result from the old parent. OnNavigationPropertyChanged does not
                // mark the object Modified; the NodeId change made during fixup does, when the id
                // differs.
                if (!ReferenceEquals(_node, value))
                {
                    var previousValue = _node;
                    _node = value;
                    FixupNode(previousValue);
                    OnNavigationPropertyChanged("Node");
                }
            }
        }
    
        private Path _path;
        [DataMember()]
        public Path Path
        {
            get
            {
                return _path;
            }
            set
            {
                // Same pattern as Node: identity comparison, old value handed to FixupPath, then
                // notification without a state change.
                if (!ReferenceEquals(_path, value))
                {
                    var previousValue = _path;
                    _path = value;
                    FixupPath(previousValue);
                    OnNavigationPropertyChanged("Path");
                }
            }
        }
    
        private Shield _shield;
        [DataMember()]
        public Shield Shield
        {
            get
            {
                return _shield;
            }
            set
            {
                // Same pattern as Node: identity comparison, old value handed to FixupShield, then
                // notification without a state change.
                if (!ReferenceEquals(_shield, value))
                {
                    var previousValue = _shield;
                    _shield = value;
                    FixupShield(previousValue);
                    OnNavigationPropertyChanged("Shield");
                }
            }
        }

    
        
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Added and Deleted states are kept as they are; any other state becomes Modified.
        /// ErrorsChanged follows for every name except IsValid and HasErrors.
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

            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
                return;
            }

            RaiseErrorsChanged(propertyName);
        }
    
        /// <summary>
        /// Raises PropertyChanged only. It is used for the three references and for HasErrors, so
        /// neither marks the object Modified on its own.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
    
        /// <summary>
        /// Each null assignment runs its Fixup method, which removes this result from the old
        /// parent's ProviderResults and updates original values. NodeId, PathId and ShieldId keep
        /// their values, because fixup copies an id only from a non-null parent.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Node = null;
            Path = null;
            Shield = null;
        }
    
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily and hooked up at once, so the setters and Fixup methods can read
                // ChangeTracker without a null check.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is unhooked from the old tracker before the new one is hooked, so
                // only the current tracker can trigger the Deleted cleanup.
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
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Moving to Deleted detaches this result from Node, Path and Shield through
            // ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Runs from the Node setter after the field already holds the new value. It leaves the old
        /// parent's collection, then joins the new one; the Contains check keeps the entry from
        /// being added twice. It then copies the new parent's id and updates original values. For
        /// example, moving from node X to node Y removes this result from X.ProviderResults, adds
        /// it to Y.ProviderResults and sets NodeId to Y's id. The NodeId setter keeps Node because
        /// the ids now match.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
            // While deserializing, nothing here runs, so a Node read from the stream neither edits
            // its ProviderResults nor overwrites NodeId or original values.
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
                // NodeId is assigned after Node is set, so the setter's mismatch check sees
                // matching ids and keeps the reference. When Node is null, NodeId keeps its
                // previous value.
                NodeId = Node.NodeId;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the entry for Node already holds the new Node, the change has been reverted
                // and the entry is removed; otherwise the previous reference is recorded. For
                // example, going from X to Y records X, and going back from Y to X finds X and
                // removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Node")
                    && ChangeTracker.OriginalValues["Node"] == Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                // A newly attached Node whose tracker is off has StartTracking called on it, but
                // only while this result's own tracking is enabled.
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupNode for Path: move between ProviderResults collections, copy PathId,
        /// update the Path original value and call StartTracking on an untracked new parent.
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
                if (ChangeTracker.OriginalValues.ContainsKey("Path")
                    && ChangeTracker.OriginalValues["Path"] == Path)
                {
                    ChangeTracker.OriginalValues.Remove("Path");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Path", previousValue);
                }
                if (Path != null && !Path.ChangeTracker.ChangeTrackingEnabled)
                {
                    Path.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupNode for Shield, copying the parent's ShieldID into ShieldId.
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

        #region Deserialization handling
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Runs after the serializer has set the members. Tracking is enabled only now, so the
            // assignments made during reading are not checked by the key guard or recorded by
            // fixup, since fixup returned early.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion

        #region INotifyDataErrorInfo

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on demand: a null name becomes the empty string, the named property is
        /// checked, and the result replaces that name's cached entry. For example,
        /// GetErrors("Virus") stores failures under Virus, or clears Virus's entry if there are
        /// none.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return (IEnumerable<ValidationResult>)this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        public bool HasErrors
        {
            get
            {
                // True when any property has a stored entry; empty result sets are never stored,
                // so this reflects only properties already checked through GetErrors.
                return this.Errors.Values.Count > 0;
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                return this._errors ?? (this._errors = new Dictionary<string, IEnumerable<ValidationResult>>());
            }
        }

        public string this[string columnName]
        {
            // Reads the cache without validating and returns the first message for the column, or
            // null when it has no entry.
            get
            {
                IEnumerable<ValidationResult> errors = null;
                if (this.Errors.TryGetValue(columnName, out errors))
                {
                    return errors != null ? errors.Select(e => e.ErrorMessage).FirstOrDefault() : null;
                }
                return null;
            }
        }

        /// <summary>
        /// The old entry is always removed first, and the new results are added only when
        /// non-empty, so the dictionary never holds an empty set. HasErrors is announced on each
        /// call.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool hasExistingErrors = this.Errors.ContainsKey(propertyName);

            if (hasExistingErrors)
            {
                this.Errors.Remove(propertyName);
            }

            if ((errors != null) && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            
            this.OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Finds the property by name on the runtime type, reads it if it has a getter (otherwise
        /// null is validated) and applies its data-annotation attributes through
        /// Validator.TryValidateProperty. Unknown names return null, which counts as no errors.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();

            PropertyInfo propInfo = this.GetType().GetProperty(propertyName);
            object value = null;

            if (null != propInfo)
            {
                if (propInfo.CanRead)
                {
                    value = propInfo.GetValue(this, null);
                }

                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);

                return results;
            }

            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            this.UpdateError(propertyName, errors);
            return errors;
        }
        
        string IDataErrorInfo.Error
        {
            // The object-level message is the cached entry under the empty name.
            get { return this[string.Empty]; }
        }
        #endregion

        public object PrimaryKey
        {
            get
            {
                // The tracking key is ResultId, the same value the ResultId setter guards.
                return ResultId;
            }
        }
    }
}
