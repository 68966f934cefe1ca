/*
 * Holds one queued message (identifiers, delivery flags, send-attempt times and payload bytes) as
 * a self-tracking entity that records its own edits for later persistence. Each primitive setter
 * ignores equal values, then calls OnPropertyChanged, which marks the shared ObjectChangeTracker
 * Modified and raises PropertyChanged and ErrorsChanged. The Node reference and the NodeId foreign
 * key are kept in step: assigning either one adjusts the other and the Node's QueuedMessages
 * collection through FixupNode. The IsDeserializing flag turns that fixup off while the serializer
 * fills the object. Validation is pull-based: GetErrors runs data-annotation checks for one
 * property and caches what HasErrors and the indexer read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference=true makes DataContractSerializer keep object identity, so a Node and its
    /// messages that point at each other form one graph instead of repeated copies; KnownType lets
    /// Node appear in that graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Node))]
    public class QueuedMessage: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: once tracking is on, it can change only while the object is in the Added
        /// state. The check runs before the field is written, so a rejected assignment leaves the
        /// old key in place.
        /// </summary>
        [DataMember]
        public System.Guid MessageId
        {
            get { return _messageId; }
            set
            {
                if (_messageId != value)
                {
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
    
        /// <summary>
        /// Unlike NodeId, no original value is recorded here; the tracker only learns that the
        /// object became Modified.
        /// </summary>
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
    
        /// <summary>
        /// Foreign key to Node. The original value is recorded before anything changes. Outside
        /// deserialization, an attached Node whose own NodeId differs from the new key is detached,
        /// which runs FixupNode and removes this message from that Node's QueuedMessages. During
        /// deserialization Node is left as delivered.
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
                    if (!IsDeserializing)
                    {
                        // Example: Node has NodeId A and the key is set to B, so Node becomes null
                        // before the field holds B; FixupNode then leaves NodeId alone because
                        // Node is null.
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
        private System.Guid _nodeId;
    
        /// <summary>
        /// The boolean flags below only mark the object Modified; no setter here adjusts another
        /// flag, so setting Delivered leaves RequiresDelivery and RequiresConfirmation as they
        /// were.
        /// </summary>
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
    
        /// <summary>
        /// DateTime inequality compares ticks only, so a value that differs from the stored one
        /// only in Kind counts as equal and is not stored.
        /// </summary>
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
    
        /// <summary>
        /// Arrays are compared by reference: a different array with identical bytes still counts as
        /// a change and marks the object Modified, while editing bytes inside the stored array
        /// raises nothing.
        /// </summary>
        [DataMember]
        public byte[] RawData
        {
            get { return _rawData; }
            set
            {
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
    
        /// <summary>
        /// Stored as given; nothing here derives it from BodyData or checks that the two match.
        /// </summary>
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

        /// <summary>
        /// The field is written before FixupNode runs, so the fixup sees the new Node and gets the
        /// old one as its argument. The ReferenceEquals guard makes assigning the same instance
        /// again a no-op. The reference change itself goes through OnNavigationPropertyChanged; any
        /// move to Modified comes from the NodeId update inside the fixup.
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

        #endregion
    
        /// <summary>
        /// State moves to Modified only from states other than Added and Deleted, so a new object
        /// stays Added and a deleted one stays Deleted. ErrorsChanged is raised for every name
        /// except IsValid and HasErrors, which prompts bound views to call GetErrors; validation
        /// runs only when they do.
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

            if(propertyName == "IsValid" || propertyName == "HasErrors") return;
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged only and leaves the tracker state and ErrorsChanged alone, which
        /// is why UpdateError uses it for HasErrors.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit implementation over a private event, so handlers attach through the
        /// INotifyPropertyChanged interface.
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

        #region ChangeTracking
    
        /// <summary>
        /// Runs when the object is about to become Deleted; setting Node to null goes through
        /// FixupNode and removes this message from that Node's QueuedMessages.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Node = null;
        }

        /// <summary>
        /// Created on first read and subscribed so that a move to Deleted detaches the Node. The
        /// setter moves the subscription from the old tracker to the new one, so a replaced tracker
        /// no longer calls this object's handler. Assigning null leaves no tracker until the next
        /// read creates a fresh one.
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
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        

        /// <summary>
        /// An implementation of INotifyPropertyChanged will usually call handlers
        /// hooked up to the PropertyChanged event whenever a property value is set.
        /// Normally, we do not want it to behave this way when the object's properties
        /// are set from deserialization, so we set this flag and check it in On[Property]Changing.
        /// After deserialization, it is the responsibility of the ObjectContext or ObjectSet 
        /// to which the object is attached to set this back to false.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Invoked by the data contract serializer before members are set; while the flag is up,
        /// the NodeId setter keeps Node and FixupNode returns at once.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Invoked after all members are set: clears the flag and turns tracking on, so from here a
        /// MessageId change throws unless the state is Added.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Outside deserialization it removes this message from the old Node's collection, adds it
        /// to the new Node's collection if missing, copies the new Node's key into NodeId, then
        /// updates the recorded original Node when tracking is on. The Contains checks stop
        /// duplicate adds and removals of absent items.
        /// </summary>
        private void FixupNode(Node previousValue)
        {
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
                if (NodeId != Node.NodeId)
                {
                    NodeId = Node.NodeId;
                }
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new Node, the reference is back where it
                // started and the entry is dropped; otherwise previousValue goes to
                // RecordOriginalValue. Example: from N1, setting N2 passes N1; if N1 was stored,
                // setting N1 again finds it and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Node") && ChangeTracker.OriginalValues["Node"] == Node)
                {
                    ChangeTracker.OriginalValues.Remove("Node");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Node", previousValue);
                }
                // A newly attached Node that is not tracking yet is started here, so it begins
                // tracking together with this message.
                if (Node != null && !Node.ChangeTracker.ChangeTrackingEnabled)
                {
                    Node.StartTracking();
                }
            }
        }

        #endregion

        #region IDataErrorInfo Members
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #region INotifyDataErrorInfo Members
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on each call instead of reading the cache. A null name becomes the empty
        /// string, which matches no property, so ValidateProperty returns null and any cached entry
        /// for that key is removed. A valid known property returns an empty list.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// True when at least one property has a non-empty cached result. Only properties already
        /// validated through GetErrors count, so an object on which GetErrors has not yet been
        /// called reports false.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        /// <summary>
        /// Created on first use; keys are property names, values the failed results from the last
        /// validation of that property.
        /// </summary>
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get { return _errors ?? (_errors = new Dictionary<string, IEnumerable<ValidationResult>>()); }
        }
        #endregion
        #region IDataErrorInfo Members
        /// <summary>
        /// Reads only the cache filled by GetErrors and returns the first message, or null when the
        /// name has no stored errors; it does not run validation itself.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errorsForName;
                Errors.TryGetValue(columnName, out errorsForName);
                return errorsForName == null ? null : errorsForName.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Replaces rather than merges: the old entry is removed first, and a null or empty result
        /// stores nothing, so HasErrors means some property currently has errors. Count()
        /// enumerates the sequence, which from the base ValidateProperty is a List.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool exists = Errors.ContainsKey(propertyName);
            if (exists)
            {
                Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }

            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Finds a public property by name through reflection and runs its data-annotation
        /// attributes with Validator.TryValidateProperty, collecting failures in result. A known
        /// name yields a list, empty when valid; an unknown name yields null. A property without a
        /// getter is validated with null as its value.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var result = new List<ValidationResult>();
            var property = GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, result);
                return result;
            }

            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Object-level error read from the empty-string key. With the base ValidateProperty that
        /// key never receives an entry, so this returns null unless an override returns results for
        /// the empty name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return this[string.Empty];
            }
        }

        #endregion
        #endregion

         #region IDatabaseEntity Members
        /// <summary>
        /// Exposes MessageId as the IDatabaseEntity key; the Guid is boxed, so each read returns a
        /// new object and comparisons need Equals rather than ==.
        /// </summary>
        public object PrimaryKey
        {
            get { return MessageId; }
        }
        #endregion
    }
}
