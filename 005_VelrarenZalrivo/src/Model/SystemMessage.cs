namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// There are no comments for Velraren.Zalrivo.Model.SystemMessage in the schema.
    /// </summary>
    [KnownType(typeof(SystemMessageArgument))]
    [DataContract(IsReference = true)]
    public class SystemMessage : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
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
                    // MessageId is the entity key. Once tracking is on, it may change only while
                    // the state is Added. An Unchanged or Modified message throws here instead of
                    // taking a new identity.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property '" + "MessageId" + "' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _messageId = value;
                    // Every primitive setter goes through OnPropertyChanged, which marks the
                    // entity Modified and raises ErrorsChanged. The equality check above keeps an
                    // identical value from doing either.
                    OnPropertyChanged("MessageId");
                }
            }
        }
        private global::System.Guid _messageId;
    
        /// <summary>
        /// There are no comments for MessageSubject in the schema.
        /// </summary>
        [DataMember]
        public global::System.String MessageSubject
        {
            get
            {
                return _messageSubject;
            }
            set
            {
                if (_messageSubject != value)
                {
                    _messageSubject = value;
                    OnPropertyChanged("MessageSubject");
                }
            }
        }
        private global::System.String _messageSubject;
    
        /// <summary>
        /// There are no comments for MessageText in the schema.
        /// </summary>
        [DataMember]
        public global::System.String MessageText
        {
            get
            {
                return _messageText;
            }
            set
            {
                if (_messageText != value)
                {
                    _messageText = value;
                    OnPropertyChanged("MessageText");
                }
            }
        }
        private global::System.String _messageText;
    
        /// <summary>
        /// There are no comments for Source in the schema.
        /// </summary>
        [DataMember]
        public global::System.String Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        private global::System.String _source;
    
        /// <summary>
        /// There are no comments for StartDateTime in the schema.
        /// </summary>
        [DataMember]
        public global::System.DateTime StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                if (_startDateTime != value)
                {
                    _startDateTime = value;
                    OnPropertyChanged("StartDateTime");
                }
            }
        }
        private global::System.DateTime _startDateTime;
    
        /// <summary>
        /// There are no comments for EndDateTime in the schema.
        /// </summary>
        [DataMember]
        public global::System.DateTime EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                if (_endDateTime != value)
                {
                    _endDateTime = value;
                    OnPropertyChanged("EndDateTime");
                }
            }
        }
        private global::System.DateTime _endDateTime;
    
        /// <summary>
        /// There are no comments for MessageLevel in the schema.
        /// </summary>
        [DataMember]
        public global::System.Int32 MessageLevel
        {
            get
            {
                return _messageLevel;
            }
            set
            {
                if (_messageLevel != value)
                {
                    _messageLevel = value;
                    OnPropertyChanged("MessageLevel");
                }
            }
        }
        private global::System.Int32 _messageLevel;

        /// <summary>
        /// There are no comments for IsRead in the schema.
        /// </summary>
        [DataMember]
        public global::System.Boolean IsRead
        {
            get
            {
                return _isRead;
            }
            set
            {
                if (_isRead != value)
                {
                    _isRead = value;
                    OnPropertyChanged("IsRead");
                }
            }
        }
        private global::System.Boolean _isRead;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for SystemMessageArguments in the schema.
        /// </summary>
        [DataMember]
        public TrackableCollection<SystemMessageArgument> SystemMessageArguments
        {
            get
            {
                // The collection is created on first read, so the getter returns null only if the
                // setter stored null. The fixup handler is attached at the same moment, so no
                // insertion escapes it.
                if (_systemMessageArguments == null)
                {
                    _systemMessageArguments = new TrackableCollection<SystemMessageArgument>();
                    _systemMessageArguments.CollectionChanged += FixupSystemMessageArguments;
                }
                return _systemMessageArguments;
            }
            set
            {
                if (!ReferenceEquals(_systemMessageArguments, value))
                {
                    // Replacing the whole collection would skip the per-item fixup and change
                    // recording, so it is allowed only before tracking starts.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }

                    if (_systemMessageArguments != null)
                    {
                        // The old collection is unhooked so later edits to it no longer rewrite
                        // back-references onto this message.
                        _systemMessageArguments.CollectionChanged -= FixupSystemMessageArguments;
                    }
                    _systemMessageArguments = value;
                    if (_systemMessageArguments != null)
                    {
                        _systemMessageArguments.CollectionChanged += FixupSystemMessageArguments;
                    }
                    // Navigation changes use the lighter notification: the state does not move to
                    // Modified and ErrorsChanged is not raised.
                    OnNavigationPropertyChanged("SystemMessageArguments");
                }
            }
        }
        private TrackableCollection<SystemMessageArgument> _systemMessageArguments;

        #endregion

        #region Complex Properties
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
                // This reflects only properties already validated through GetErrors. Nothing is
                // cached until something asks for a property's errors.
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
                // This reads the cache only and never validates. A property with no entry yields
                // null, and when there are several errors only the first message is returned.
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
            // Any previous entry is dropped first, so a null or empty result leaves no entry and
            // HasErrors can return to false.
            bool errorStateChanged = this.Errors.ContainsKey(propertyName);
            if (errorStateChanged)
            {
                this.Errors.Remove(propertyName);
            }

            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }

            // OnPropertyChanged does not raise ErrorsChanged for HasErrors; otherwise this notice
            // would prompt another GetErrors and loop. It still passes the state check there, so
            // validating an Unchanged entity marks it Modified.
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
            // A name with no matching public property returns null rather than an empty list. A
            // property without a getter is validated as null.
            System.Reflection.PropertyInfo property = this.GetType().GetProperty(propertyName);
            object value = null;

            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }

                // Only the attributes on this one member are checked; object-level rules are not
                // run here.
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
            // Object-level error text is looked up in the same cache the indexer reads.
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
            // Added and Deleted are kept as they are: a new entity stays an insert and a deleted
            // one stays a delete, even if properties change afterwards.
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
            // Raising ErrorsChanged leads a bound view to call GetErrors, which revalidates this
            // property and refreshes the cache.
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
                    // The handler is attached whenever a tracker is created or assigned, so
                    // deletion always clears the arguments. This includes a tracker restored by
                    // deserialization.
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
                // Deleting the message empties its argument collection through Clear, which raises
                // CollectionChanged on that collection.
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
            // While this is set, the fixup handlers do nothing. The serializer restores both ends
            // of every relation itself, and IsReference keeps shared instances shared.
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
            // Every deserialized message comes back with tracking on. A message created locally
            // stays untracked until tracking is started on it.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            SystemMessageArguments.Clear();
        }

        private void FixupSystemMessageArguments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
            if (e.NewItems != null)
            {
                foreach (SystemMessageArgument item in e.NewItems)
                {
                    // Setting the back-reference runs the argument's own fixup, and it also copies
                    // this message's key into the argument's MessageId. That fixup's Contains
                    // check finds the item already here, so it is not added twice.
                    item.SystemMessage = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An argument that joins a tracked message starts tracking too, so its
                            // later edits are recorded.
                            item.StartTracking();
                        }
                        _changeTracker.RecordAdditionToCollectionProperties("SystemMessageArguments", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (SystemMessageArgument item in e.OldItems)
                {
                    // An argument moved to another message already points there when this removal
                    // arrives, because its own fixup removed it from here. So only a reference
                    // still pointing at this message is cleared.
                    if (ReferenceEquals(item.SystemMessage, this))
                    {
                        item.SystemMessage = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        _changeTracker.RecordRemovalFromCollectionProperties("SystemMessageArguments", item);
                    }
                }
            }
        }

        #endregion
        #region IPrimaryKey Implementation

        /// <summary>
        /// Gets the primary key for Velraren.Zalrivo.Model.SystemMessage
        /// </summary>
        public object PrimaryKey
        {
            // Each read returns a new box around the Guid, so compare keys with Equals rather than
            // by reference.
            get { return MessageId; }
        }

        #endregion
        #region SystemMessageLevelEnum

        /// <summary>
        /// There are no comments for SystemMessageLevelEnum in the schema.
        /// </summary>
        public Velraren.Zalrivo.Model.SystemMessageLevel MessageLevelEnum
        {
            // The cast is unchecked. The default 0 on a new message, or any value outside 1 to 3,
            // gives an unnamed SystemMessageLevel rather than an exception.
            get { return (Velraren.Zalrivo.Model.SystemMessageLevel)MessageLevel; }
            // The write goes through MessageLevel, so it marks the entity Modified like a direct
            // write.
            set { MessageLevel = (int)value; }
        }

        #endregion
    }
}
