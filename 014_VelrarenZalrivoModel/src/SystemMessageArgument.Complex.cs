/*
 * Holds one argument of a system message as a serializable entity that tracks its own changes and
 * keeps its link to the parent message consistent. Each scalar setter goes through
 * OnPropertyChanged, which raises PropertyChanged and moves the tracker to Modified unless the
 * entity is Added or Deleted. Setting SystemMessage runs FixupSystemMessage, which moves this
 * argument between the parents' SystemMessageArguments collections and copies the parent's
 * MessageId. Setting a MessageId that differs from the attached message's id detaches that
 * message. While IsDeserializing is true the fixup is skipped, and OnDeserializedMethod then turns
 * tracking on. ArgumentValue stores one boxed value in exactly one of the four typed slots of
 * Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference=true makes DataContractSerializer keep object identity, so the argument and its
    /// SystemMessage can refer to each other without being duplicated; KnownType lets a
    /// SystemMessage be read back for the SystemMessage member.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(SystemMessage))]
    public class SystemMessageArgument: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        Guid _argumentId;
        Guid _messageId;
        Int32 _sequenceNumber;
        GenericType _value;
        /// <summary>
        /// Set by both the Value getter and setter, so the getter creates a default GenericType at
        /// most once; after Value is set to null, reads return null instead of a new instance.
        /// </summary>
        Boolean _valueInitialized;
        SystemMessage _systemMessage;

        [DataMember]
        public Guid ArgumentId
        {
            get { return _argumentId; }
            set
            {
                if (_argumentId != value)
                {
                    // The key may change freely while tracking is off, for example before
                    // OnDeserializedMethod runs; once tracking is on, it may change only in the
                    // Added state and otherwise throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "ArgumentId" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _argumentId = value;
                    OnPropertyChanged("ArgumentId");
                }
            }
        }

        [DataMember]
        public Guid MessageId
        {
            get { return _messageId; }
            set
            {
                if (_messageId != value)
                {
                    // The old key is handed to the tracker before it is overwritten.
                    ChangeTracker.RecordOriginalValue("MessageId", _messageId);
                    // Skipped while deserializing, because the members can arrive in any order and
                    // the link must not be cut then.
                    if (!IsDeserializing)
                    {
                        // Example: the attached message has MessageId A and this is set to B, so
                        // the link is dropped. That setter's fixup removes this argument from A's
                        // collection and leaves _messageId alone, because the new parent is null.
                        if (SystemMessage != null && SystemMessage.MessageId != value)
                        {
                            SystemMessage = null;
                        }
                    }
                    _messageId = value;
                    OnPropertyChanged("MessageId");
                }
            }
        }

        [DataMember]
        public Int32 SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                if (_sequenceNumber != value)
                {
                    // No original value is recorded here; OnPropertyChanged still marks the entity
                    // Modified.
                    _sequenceNumber = value;
                    OnPropertyChanged("SequenceNumber");
                }
            }
        }

        [DataMember]
        public GenericType Value
        {
            get
            {
                // Lazily creates an empty GenericType and subscribes to its
                // ComplexPropertyChanging, so edits inside Value mark this entity Modified.
                if (!_valueInitialized && _value == null)
                {
                    _value = new GenericType();
                    ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging += HandleValueChanging;
                }
                _valueInitialized = true;
                return _value;
            }
            set
            {
                _valueInitialized = true;
                // When the new value equals the current one by Object.Equals, nothing changes
                // except that the value counts as initialized.
                if (!Object.Equals(_value, value))
                {
                    // Unsubscribing the old instance stops its later edits from changing this
                    // entity's state.
                    if (_value != null)
                    {
                        ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging -= HandleValueChanging;
                    }
                    // Marks the entity Modified before the swap, exactly as an edit inside Value
                    // would.
                    HandleValueChanging(this, null);
                    _value = value;
                    OnPropertyChanged("Value");
                    if (value != null)
                    {
                        ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging += HandleValueChanging;
                    }
                }
            }
        }


        [DataMember]
        public SystemMessage SystemMessage
        {
            get { return _systemMessage; }
            set
            {
                // Compares by reference, so a different but equal message instance still counts as
                // a change.
                if (!ReferenceEquals(_systemMessage, value))
                {
                    // The previous parent is passed to the fixup, so this argument can be removed
                    // from that parent's collection.
                    var previousValue = _systemMessage;
                    _systemMessage = value;
                    FixupSystemMessage(previousValue);
                    // Navigation changes only notify listeners; the Modified state comes from the
                    // MessageId assignment inside the fixup.
                    OnNavigationPropertyChanged("SystemMessage");
                }
            }
        }

        #region ChangeTracking
    
        #region Simple Properties
    
        /// <summary>
        /// State rule: Unchanged or Modified becomes Modified, while Added and Deleted stay as they
        /// are, so a new or removed entity keeps its pending operation.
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
    
        #endregion

        #region Navigation Properties
    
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
        /// Implemented explicitly, so handlers can subscribe only through an INotifyPropertyChanged
        /// reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
    
        #endregion

        #region ChangeTracking information management
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first access and subscribed to state changes, so a Deleted transition
                // can clear the navigation property.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so only the current
                // tracker can trigger ClearNavigationProperties.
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
    
        void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Moving to Deleted sets SystemMessage to null, and through the fixup this removes the
            // argument from its parent's collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected Boolean IsDeserializing { get; private set; }
    
        /// <summary>
        /// Raised by the serializer before any member is set; it turns off fixup and the MessageId
        /// detaching.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // After every member is read, fixup is allowed again and tracking starts, so from then
            // on key changes throw unless the entity is Added.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            SystemMessage = null;
        }
    
        #endregion

        #region Association Fixup
    
        private void HandleValueChanging(object sender, EventArgs args)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
        }
    
        private void FixupSystemMessage(SystemMessage previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check means an argument that is no longer in the old parent's
            // collection is left as it is.
            if (previousValue != null && previousValue.SystemMessageArguments.Contains(this))
            {
                previousValue.SystemMessageArguments.Remove(this);
            }
    
            if (SystemMessage != null)
            {
                // Adds this argument only when it is missing, so the parent's collection never
                // holds it twice.
                if (!SystemMessage.SystemMessageArguments.Contains(this))
                {
                    SystemMessage.SystemMessageArguments.Add(this);
                }
                // Copies the key through the MessageId setter, so the foreign key matches the new
                // parent and its change is recorded.
                MessageId = SystemMessage.MessageId;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Assigning back the originally recorded parent drops the record instead of
                // storing a new one. Example: A to B records A; B back to A finds A equal to the
                // current value and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("SystemMessage")
                    && (ChangeTracker.OriginalValues["SystemMessage"] == SystemMessage))
                {
                    ChangeTracker.OriginalValues.Remove("SystemMessage");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("SystemMessage", previousValue);
                }
                // A newly attached parent that is not yet tracked starts tracking, so the parent
                // and this argument are tracked together.
                if (SystemMessage != null && !SystemMessage.ChangeTracker.ChangeTrackingEnabled)
                {
                    SystemMessage.StartTracking();
                }
            }
        }
    
        #endregion

        #endregion

        #region IDataErrorInfo Members
    
        public bool HasErrors
        {
            // True when any property has stored validation results.
            get { return (Errors.Values.Count > 0); }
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
    
        /// <summary>
        /// Returns only the first message stored for the given property, or null when nothing is
        /// stored for it.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null) return null;
    
                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        /// <summary>
        /// Replaces the property's entry. Null or empty results leave no entry, so HasErrors falls
        /// back to false. The HasErrors notification also marks the entity Modified unless it is
        /// Added or Deleted.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hasErrorBefore = Errors.ContainsKey(propertyName);
            if (hasErrorBefore)
                Errors.Remove(propertyName);
    
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }
            OnPropertyChanged("HasErrors");
        }
    
        /// <summary>
        /// Looks up a public property of the runtime type by name and runs its data-annotation
        /// validators. It returns null for an unknown name, and a property without a getter is
        /// validated as null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            var pi = GetType().GetProperty(propertyName);
            object propertyValue = null;
    
            if (pi != null)
            {
                if (pi.CanRead)
                {
                    propertyValue = pi.GetValue(this, null);
                }
                Validator.TryValidateProperty(propertyValue, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
    
            return null;
        }
    
        /// <summary>
        /// Validates the property, then stores the result so the indexer and HasErrors reflect it.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }
    
        #region IDataErrorInfo Members
    
        string IDataErrorInfo.Error
        {
            // Gives the message stored under the empty-string key, which is set only if some
            // property was validated under that name.
            get { return this[string.Empty]; }
        }
    
        #endregion
    
        #endregion

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        #region IDatabaseEntity Members

        public Object PrimaryKey
        {
            get { return ArgumentId; }
        }

        #endregion

        /// <summary>
        /// The getter checks the slots in order long, double, DateTime, then text; because the
        /// setter clears all four first, at most one slot holds a value.
        /// </summary>
        public Object ArgumentValue 
        {
            get
            {
                if (Value.LongValue != null)
                {
                    return Value.LongValue;
                }
                else if (Value.DoubleValue != null)
                {
                    return Value.DoubleValue;
                }
                else if (Value.DateTimeValue != null)
                {
                    return Value.DateTimeValue;
                }
                else
                {
                    return Value.TextValue;
                }
            }
            set
            {
                Value.LongValue = null;
                Value.DoubleValue = null;
                Value.DateTimeValue = null;
                Value.TextValue = null;
                // Mapping example: 5 (Int32) becomes LongValue 5L, 2.5f becomes DoubleValue 2.5,
                // and a decimal 1.5m falls to its ToString text; null leaves every slot null, so
                // the getter returns the null TextValue.
                if (value is Int32 || value is Int64)
                {
                    Value.LongValue = Convert.ToInt64(value);
                }
                else if (value is Double || value is Single)
                {
                    Value.DoubleValue = Convert.ToDouble(value);
                }
                else if (value is DateTime)
                {
                    Value.DateTimeValue = Convert.ToDateTime(value);
                }
                else
                {
                    Value.TextValue = value == null ? null : value.ToString();
                }
            }
        }

        /// <summary>
        /// Applies the same mapping as the ArgumentValue setter without storing anything: an Int32
        /// 5 returns 5L, a Single returns a Double, a DateTime is returned as itself, and any other
        /// value returns its ToString text or null.
        /// </summary>
        public static Object ConvertValue(Object value)
        {
            if (value is Int32 || value is Int64)
            {
                return Convert.ToInt64(value);
            }
            else if (value is Double || value is Single)
            {
                return Convert.ToDouble(value);
            }
            else if (value is DateTime)
            {
                return Convert.ToDateTime(value);
            }
            else
            {
                return value == null ? null : value.ToString();
            }
        }
    }
}
