namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// There are no comments for Velraren.Zalrivo.Model.SystemMessageArgument in the schema.
    /// </summary>
    [KnownType(typeof(SystemMessage))]
    [DataContract(IsReference = true)]
    public class SystemMessageArgument : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for ArgumentId in the schema.
        /// </summary>
        [DataMember]
        public global::System.Guid ArgumentId
        {
            get
            {
                return _argumentId;
            }
            set
            {
                if (_argumentId != value)
                {
                    // ArgumentId is the entity key. Under tracking, it may change only while the
                    // argument is Added; otherwise this throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "ArgumentId" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _argumentId = value;
                    OnPropertyChanged("ArgumentId");
                }
            }
        }
        private global::System.Guid _argumentId;
    
        /// <summary>
        /// There are no comments for MessageId in the schema.
        /// </summary>
        [DataMember]
        public global::System.Guid MessageId
        {
            get
            {
                return _messageId;
            }
            set
            {
                if (_messageId != value)
                {
                    // The previous foreign key value is recorded before the change so the tracker
                    // can report what it was.
                    ChangeTracker.RecordOriginalValue("MessageId", _messageId);
                    // Outside deserialization, a key that no longer matches the attached message
                    // detaches that message. Detaching also removes this argument from its
                    // collection. Example: when attached to message A, setting MessageId to B
                    // clears SystemMessage, while setting it to A keeps it.
                    if (!IsDeserializing)
                    {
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
        private global::System.Guid _messageId;
    
        /// <summary>
        /// There are no comments for SequenceNumber in the schema.
        /// </summary>
        [DataMember]
        public global::System.Int32 SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                if (_sequenceNumber != value)
                {
                    _sequenceNumber = value;
                    OnPropertyChanged("SequenceNumber");
                }
            }
        }
        private global::System.Int32 _sequenceNumber;

        #endregion

        #region Complex Properties
    
        /// <summary>
        /// There are no comments for Value in the schema.
        /// </summary>
        [DataMember]
        public Velraren.Zalrivo.Model.GenericType Value
        {
            get
            {
                // After the first read or any set, the getter stops creating instances. A null
                // stored by the setter is then returned as null.
                if (!_valueInitialized)
                {
                    if (_value == null)
                    {
                        // The new instance is subscribed so edits made directly on it mark this
                        // argument Modified.
                        _value = new Velraren.Zalrivo.Model.GenericType();
                        ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging += HandleValueChanging;
                    }
                    _valueInitialized = true;
                }
                return _value;
            }
            set
            {
                // This is set first so that a later read never replaces the assigned value, null
                // included.
                _valueInitialized = true;
                if (!Equals(_value, value))
                {
                    if (_value != null)
                    {
                      ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging -= HandleValueChanging;
                    }
                    // The entity is marked Modified before the swap, following the same state rule
                    // as OnPropertyChanged.
                    HandleValueChanging(this, null);
                    _value = value;
                    OnPropertyChanged("Value");
                    // The subscription moves to the new instance, so only its in-place edits
                    // affect this argument from now on.
                    if (value != null)
                    {
                        ((INotifyComplexPropertyChanging)_value).ComplexPropertyChanging += HandleValueChanging;
                    }
                }
            }
        }
        private Velraren.Zalrivo.Model.GenericType _value;
        private bool _valueInitialized;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for SystemMessage in the schema.
        /// </summary>
        [DataMember]
        public Velraren.Zalrivo.Model.SystemMessage SystemMessage
        {
            get
            {
                return _systemMessage;
            }
            set
            {
                if (!ReferenceEquals(_systemMessage, value))
                {
                    // The previous value is kept so the fixup can remove this argument from the
                    // old message's collection.
                    var previousValue = _systemMessage;
                    _systemMessage = value;
                    FixupSystemMessage(previousValue);
                    OnNavigationPropertyChanged("SystemMessage");
                }
            }
        }
        private Velraren.Zalrivo.Model.SystemMessage _systemMessage;

        #endregion

        #region Data attribute related validation

        /// <summary>
        /// Raised when the validation errors of a property change.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Raises the ErrorsChanged event for a specific property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Retrieves the errors associated with a specific property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The errors associated with a specific property.</returns>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// Gets the validation erros.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // This counts only properties validated so far through GetErrors.
                return this.Errors.Values.Count > 0;
            }
        }

        /// <summary>
        /// Validated errors dictionary.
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
        /// Error message indexer.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>The error message for the specified column.</returns>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> validationResults;
                // This reads the cache without validating: it returns null when there is no entry,
                // otherwise the first message only.
                Errors.TryGetValue(columnName, out validationResults);
                if (validationResults == null)
                {
                    return null;
                }

                return validationResults.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates the validation errors.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="errors">Validation erros.</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // The old entry is removed first, so a null or empty result clears the property's
            // errors.
            bool errorStateChanged = this.Errors.ContainsKey(propertyName);
            if (errorStateChanged)
            {
                this.Errors.Remove(propertyName);
            }

            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }

            // This notice does not raise ErrorsChanged, which avoids a GetErrors loop. It does
            // move an Unchanged argument to Modified.
            OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Validates current object.
        /// </summary>
        /// <param name="propertyName">The property to validate.</param>
        /// <returns></returns>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            // A name with no matching public property gives null; a property without a getter is
            // validated as null.
            System.Reflection.PropertyInfo property = this.GetType().GetProperty(propertyName);
            object value = null;

            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }

                Validator.TryValidateProperty(
                    value,
                    new ValidationContext(this, null, null) { MemberName = propertyName },
                    validationResults);

                return validationResults;
            }
            return null;
        }

        /// <summary>
        /// Internal validation method.
        /// </summary>
        /// <param name="propertyName">Property to validate.</param>
        /// <returns></returns>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var validationResults = ValidateProperty(propertyName);
            UpdateError(propertyName, validationResults);
            return validationResults;
        }

      
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion
        #region ObjectState

        /// <summary>
        /// Occurs when a PropertyChanged event is raised
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept, so later edits cannot turn an insert or a delete into an
            // update.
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
                // these propertynames don't need to be validated.
                return;
            }
            // A bound view reacts by calling GetErrors, which revalidates and refreshes the cache.
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Raises the PropertyChanged event by passing the specified property name
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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
        /// An implementation of INotifyPropertyChanged interface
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

        #endregion

        #region Change Tracking

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        // This method is called during the object graph deserialization.
        // Important: Because this method does not perform any actions on the object; there is no reason to override this method when extending objects.
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Fixups are skipped while this is set, because the serializer rebuilds the
            // message-argument links itself.
            IsDeserializing = true;
        }

        [OnDeserialized]
        // This method is called after the object graph has been deserialized. 
        // During entity dematerialization (during serialization) we should not be tracking the properties. This method turns on the tracking 
        // after the properties are set back on the object.
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Set IsDeserializing to false, so any subsequent changes to the entity
            // or its properties are properly tracked (if needed).
            IsDeserializing = false;
            // Deserialized arguments always come back tracked; local ones need tracking started on
            // them.
            ChangeTracker.ChangeTrackingEnabled = true;
        }


        private void HandleValueChanging(object sender, EventArgs args)
        {
            // In-place edits of Value arrive here. The state becomes Modified unless the argument
            // is Added or Deleted.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
        }
        protected virtual void ClearNavigationProperties()
        {
            // Detaching on delete runs FixupSystemMessage, which takes this argument out of the
            // message's collection.
            SystemMessage = null;
        }

        private void FixupSystemMessage(SystemMessage previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
            // These checks keep the two-way fixup from recursing. The message's collection handler
            // sets SystemMessage back to the same message, which the setter ignores, and Add is
            // skipped when the item is already present.
            if (previousValue != null && previousValue.SystemMessageArguments.Contains(this))
            {
                previousValue.SystemMessageArguments.Remove(this);
            }
            if (SystemMessage != null)
            {
                if (!SystemMessage.SystemMessageArguments.Contains(this))
                {
                    SystemMessage.SystemMessageArguments.Add(this);
                }
                // The key follows the navigation. Because it now matches, the MessageId setter
                // leaves SystemMessage attached.
                MessageId = SystemMessage.MessageId;
            } 
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original removes the record, so the relation reads as
                // unchanged. Example: with original A, setting B records A, and setting A again
                // drops the record. The comparison is by reference.
                if (_changeTracker.OriginalValues.ContainsKey("SystemMessage") 
                    && (_changeTracker.OriginalValues["SystemMessage"] == SystemMessage))
                {
                    _changeTracker.OriginalValues.Remove("SystemMessage");
                }
                else
                {
                    _changeTracker.RecordOriginalValue("SystemMessage", previousValue);
                }
                if (SystemMessage != null && !SystemMessage.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A tracked argument attached to an untracked message starts tracking the
                    // message as well.
                    SystemMessage.StartTracking();
                }
            }
        }

        #endregion
        #region IPrimaryKey Implementation

        /// <summary>
        /// Gets the primary key for Velraren.Zalrivo.Model.SystemMessageArgument
        /// </summary>
        public object PrimaryKey
        {
            get { return ArgumentId; }
        }

        #endregion
        #region ArgumentValue

        /// <summary>
        /// There are no comments for ArgumentValue in the schema.
        /// </summary>
        public object ArgumentValue
        {
            get 
            {
                // Slots are tried in a fixed order: long, double, date, then text. The setter
                // writes only one slot, so an earlier slot that still holds a value wins over a
                // later one.
                if (Value.LongValue.HasValue)
                {
                    // The result is a boxed long even when an int was stored: setting 5 reads back
                    // as 5L.
                    return Value.LongValue;
                }
                if (Value.DoubleValue.HasValue)
                {
                    return Value.DoubleValue;
                }
                if (Value.DateTimeValue.HasValue)
                {
                    return Value.DateTimeValue;
                }
                return Value.TextValue;
            }
            set
            {
                // int and long share the long slot, and float and double share the double slot.
                // Any other type, decimal included, is stored as its ToString text under the
                // current culture. A null value throws NullReferenceException here.
                if (value is int || value is long)
                {
                    Value.LongValue = Convert.ToInt64(value);
                }
                else if (value is double || value is float)
                {
                    Value.DoubleValue = Convert.ToDouble(value);
                }
                else if (value is DateTime)
                {
                    Value.DateTimeValue = Convert.ToDateTime(value);
                }
                else
                {
                    Value.TextValue = value.ToString();
                }
            }
        }

        /// <summary>
        /// Utility function for converting a numeric data type to an allowed class form
        /// </summary>
        static public object ConvertValue(object value)
        {
            // This mirrors the ArgumentValue setter's mapping without touching an entity. For
            // example, 5 becomes 5L and 2.5f becomes 2.5d. A DateTime is returned unchanged,
            // anything else becomes its string, and null throws.
            if (value is int || value is long)
            {
                value = Convert.ToInt64(value);

            }
            else if (value is double || value is float)
            {
                value = Convert.ToDouble(value);
            }
            else if (value is DateTime)
            {
                value = Convert.ToDateTime(value);
            }
            else
            {
                value = value.ToString();
            }
            return value;
        }
        #endregion
    }
}
