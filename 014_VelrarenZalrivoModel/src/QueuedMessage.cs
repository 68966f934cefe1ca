/*
 * A tracked, serializable entity for a message queued toward a Node, with delivery flags, send
 * timestamps and payload bytes. Property setters raise change notifications and, through
 * OnPropertyChanged, mark the ChangeTracker state Modified. The Node navigation property and
 * NodeId are kept in step by FixupNode and the NodeId setter, and this message is added to or
 * removed from Node.QueuedMessages. While DataContract deserialization runs, IsDeserializing
 * suppresses that fixup, and change tracking is switched on once it ends. Validation results are
 * kept per property and exposed through IDataErrorInfo.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;


/// <summary>
/// IsReference=true makes the serializer keep object identity, so the cycle from this message to
/// its Node and back through Node.QueuedMessages is written once instead of recursing.
/// </summary>
[DataContract(IsReference=true)]
[KnownType(typeof(Node))]
public class QueuedMessage: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
{
    #region Primitive Properties
    [DataMember]
    public System.Guid MessageId
    {
        get { return _messageId; }
        set
        {
            if (_messageId != value)
            {
                // MessageId is the key: it can be changed freely before tracking starts or while
                // the object is Added, and otherwise the setter throws.
                if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                {
                    throw new InvalidOperationException("The property 'MessageId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                }
                _messageId = value;
                OnPropertyChanged("MessageId");
            }
        }
    }
    private System.Guid _messageId;
    [DataMember]
    public System.Guid CorrelationId
    {
        get { return _correlationId; }
        set
        {
            if (_correlationId != value)
            {
                _correlationId = value;
                OnPropertyChanged("CorrelationId");
            }
        }
    }
    private System.Guid _correlationId;
    [DataMember]
    public System.Guid NodeId
    {
        get { return _nodeId; }
        set
        {
            if (_nodeId != value)
            {
                // The old value is recorded before the change so the tracker keeps what the key
                // was before this edit.
                ChangeTracker.RecordOriginalValue("NodeId", _nodeId);
                // A Node whose own NodeId no longer matches is dropped so the navigation and
                // foreign key don't disagree. FixupNode assigns Node.NodeId here, which matches,
                // so it never clears the Node it just set.
                if (!IsDeserializing && Node != null && Node.NodeId != value)
                {
                    Node = null;
                }
                _nodeId = value;
                OnPropertyChanged("NodeId");
            }
        }
    }
    private System.Guid _nodeId;
    [DataMember]
    public bool RequiresDelivery
    {
        get { return _requiresDelivery; }
        set
        {
            if (_requiresDelivery != value)
            {
                _requiresDelivery = value;
                OnPropertyChanged("RequiresDelivery");
            }
        }
    }
    private bool _requiresDelivery;
    [DataMember]
    public bool RequiresConfirmation
    {
        get { return _requiresConfirmation; }
        set
        {
            if (_requiresConfirmation != value)
            {
                _requiresConfirmation = value;
                OnPropertyChanged("RequiresConfirmation");
            }
        }
    }
    private bool _requiresConfirmation;
    [DataMember]
    public bool Delivered
    {
        get { return _delivered; }
        set
        {
            if (_delivered != value)
            {
                _delivered = value;
                OnPropertyChanged("Delivered");
            }
        }
    }
    private bool _delivered;
    [DataMember]
    public System.DateTime FirstSendAttempt
    {
        get { return _firstSendAttempt; }
        set
        {
            if (_firstSendAttempt != value)
            {
                _firstSendAttempt = value;
                OnPropertyChanged("FirstSendAttempt");
            }
        }
    }
    private System.DateTime _firstSendAttempt;
    [DataMember]
    public System.DateTime LastSendAttempt
    {
        get { return _lastSendAttempt; }
        set
        {
            if (_lastSendAttempt != value)
            {
                _lastSendAttempt = value;
                OnPropertyChanged("LastSendAttempt");
            }
        }
    }
    private System.DateTime _lastSendAttempt;
    [DataMember]
    public byte[] RawData
    {
        get { return _rawData; }
        set
        {
            // Byte arrays are compared by reference here, so assigning a new array with the same
            // bytes still raises a change.
            if (_rawData != value)
            {
                _rawData = value;
                OnPropertyChanged("RawData");
            }
        }
    }
    private byte[] _rawData;
    [DataMember]
    public string MessageName
    {
        get { return _messageName; }
        set
        {
            if (_messageName != value)
            {
                _messageName = value;
                OnPropertyChanged("MessageName");
            }
        }
    }
    private string _messageName;
    [DataMember]
    public byte[] BodyData
    {
        get { return _bodyData; }
        set
        {
            if (_bodyData != value)
            {
                _bodyData = value;
                OnPropertyChanged("BodyData");
            }
        }
    }
    private byte[] _bodyData;
    [DataMember]
    public byte[] BodyDataHash
    {
        get { return _bodyDataHash; }
        set
        {
            if (_bodyDataHash != value)
            {
                _bodyDataHash = value;
                OnPropertyChanged("BodyDataHash");
            }
        }
    }
    private byte[] _bodyDataHash;

    #endregion
    #region Navigation Properties
    [DataMember]
    public Node Node
    {
        get { return _node; }
        set
        {
            if (!ReferenceEquals(_node, value))
            {
                var previousValue = _node;
                // _node is assigned before FixupNode runs, so the NodeId write inside FixupNode
                // sees the new Node and keeps it.
                _node = value;
                FixupNode(previousValue);
                OnNavigationPropertyChanged("Node");
            }
        }
    }
    private Node _node;

    #endregion
    #region ChangeTracking
    protected virtual void OnPropertyChanged(String propertyName)
    {
        // Added and Deleted are kept as they are, because an insert or delete must not be
        // downgraded to an update. Any other state, including Unchanged, becomes Modified, even
        // when tracking is off.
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
    /// Navigation changes only notify listeners; the object's state is left alone here, and
    /// FixupNode records the original value instead.
    /// </summary>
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
    /// The event is exposed only through the explicit INotifyPropertyChanged implementation, so
    /// listeners must subscribe through the interface.
    /// </summary>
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
            // A tracker is created on first access and wired to HandleObjectStateChanging, so
            // reading ChangeTracker never returns null.
            if (_changeTracker == null)
            {
                _changeTracker = new ObjectChangeTracker();
                _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
            }
            return _changeTracker;
        }
        set
        {
            // The handler is moved from the old tracker to the new one, so state changes on a
            // replaced tracker no longer reach this object.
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

    void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
    {
        // Moving to Deleted clears Node, which through FixupNode also removes this message from
        // that Node's QueuedMessages.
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

    [OnDeserialized]
    public void OnDeserializedMethod(StreamingContext context)
    {
        IsDeserializing = false;
        // Tracking is switched on only after every member has been read, so assignments made
        // during deserialization are not recorded as edits.
        ChangeTracker.ChangeTrackingEnabled = true;
    }

    protected virtual void ClearNavigationProperties()
    {
    Node = null;
    }

    private void FixupNode(Node previousValue)
    {
        // While deserializing, the serializer restores both sides of the relationship itself, so
        // adding or removing here would create duplicates or stray edits.
        if (IsDeserializing)
        {
            return;
        }

        if (previousValue != null && previousValue.QueuedMessages.Contains(this))
        {
            previousValue.QueuedMessages.Remove(this);
        }

        if (Node != null)
        {
            if (!Node.QueuedMessages.Contains(this))
            {
                Node.QueuedMessages.Add(this);
            }
            // Writing NodeId through its setter also records the old key value with the tracker.
            NodeId = Node.NodeId;
        }

        if (ChangeTracker.ChangeTrackingEnabled)
        {
            // If the new Node equals the recorded original, the relationship is back where it
            // started and the entry is dropped. Otherwise the previous Node is recorded.
            if (ChangeTracker.OriginalValues.ContainsKey("Node") && ChangeTracker.OriginalValues["Node"] == Node)
            {
                ChangeTracker.OriginalValues.Remove("Node");
            }
            else
            {
                ChangeTracker.RecordOriginalValue("Node", previousValue);
            }
            if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
            {
                // Tracking is started on a Node that is not yet tracked, so edits made through
                // this relationship are not missed.
                Node.StartTracking();
            }
        }
    }

    #region "IDataErrorInfo"

    /// <summary>
    /// Gets a value indicating if the the current object has any validation errors.
    /// </summary>
    public bool HasErrors
    {
        get
        {
            return this.Errors.Values.Count > 0;
        }
    }
    /// <summary>
    /// Gets the dictionary of invalid properties and their respective errors.
    /// </summary>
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
    /// Returns the validation errors for the current property, if any.
    /// </summary>
    public string this[string columnName]
    {
        get 
        {
            IEnumerable<ValidationResult> results;
            // TryGetValue leaves results null for a property with no entry, and the indexer then
            // returns null.
            this.Errors.TryGetValue(columnName, out results);

            if (results == null)
            {
                return null;
            }

            // Only the first message is reported, even when a property has several.
            return results.Select(error => error.ErrorMessage).FirstOrDefault();
        }
    }

    private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
    {
        var valChanged = this.Errors.ContainsKey(propertyName);

        // Any earlier entry is removed first, so a property that now validates with no errors
        // loses its entry, and Add never meets a duplicate key.
        if (valChanged)
        {
            this.Errors.Remove(propertyName);
        }

        if (errors != null && errors.Count() > 0)
        {
            this.Errors.Add(propertyName, errors);
        }

        // Raising HasErrors goes through OnPropertyChanged, so a validation pass can also move the
        // tracker state to Modified.
        OnPropertyChanged("HasErrors");
    }

    /// <summary>
    /// Validates the values for the current property.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
    {
        var errors = new List<ValidationResult>();

        // The property is looked up by name on the runtime type. An unknown name returns null,
        // which UpdateError treats as no errors.
        var info = this.GetType().GetProperty(propertyName);
        object value = null;

        if (info != null)
        {
            // A write-only property is validated against a null value.
            if(info.CanRead)
                value = info.GetValue(this, null);

            Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
            return errors;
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
        // The object-level error is whatever message the indexer finds under an empty property
        // name.
        get { return this[string.Empty]; }
    }

    #endregion

    public object PrimaryKey
    {
        // MessageId serves as the database key.
        get { return this.MessageId; }
    }

    #region Equality check
    public bool Equals(QueuedMessage other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;
        // RawData is compared by content with SequenceEqual, and two null arrays count as equal.
        return other._messageId.Equals(_messageId) && other._correlationId.Equals(_correlationId) && other._nodeId.Equals(_nodeId) && other._requiresDelivery.Equals(_requiresDelivery) && other._requiresConfirmation.Equals(_requiresConfirmation) && other._delivered.Equals(_delivered) && other._firstSendAttempt.Equals(_firstSendAttempt) && other._lastSendAttempt.Equals(_lastSendAttempt) && (other._rawData == null ? _rawData == null : _rawData != null && other._rawData.SequenceEqual(_rawData)) && Equals(other._messageName, _messageName);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // An exact type check is used, so an instance of a derived type is never equal to a
        // QueuedMessage.
        if (obj.GetType() != typeof(QueuedMessage)) return false;
        return Equals((QueuedMessage)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply and XOR steps wrap around instead of throwing on overflow.
        unchecked
        {
            var result = _messageId.GetHashCode();
            result = (result * 397) ^ _correlationId.GetHashCode();
            result = (result * 397) ^ _nodeId.GetHashCode();
            result = (result * 397) ^ _requiresDelivery.GetHashCode();
            result = (result * 397) ^ _requiresConfirmation.GetHashCode();
            result = (result * 397) ^ _delivered.GetHashCode();
            result = (result * 397) ^ _firstSendAttempt.GetHashCode();
            result = (result * 397) ^ _lastSendAttempt.GetHashCode();
            // The bytes are folded by content so equal arrays hash equally, matching Equals. For
            // bytes {1, 2}: 0*31+1 = 1, then 1*31+2 = 33.
            result = (result * 397) ^ (_rawData != null ? _rawData.Aggregate(0, (h, b) => unchecked((h * 31) + b)) : 0);
            result = (result * 397) ^ (_messageName != null ? _messageName.GetHashCode() : 0);
            return result;
        }
    }
    #endregion
    #region ExtendedProperties
    #endregion
}
}
