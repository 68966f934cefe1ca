/*
 * Represents a system message as a serializable, self-tracking entity whose ordered arguments live
 * in a child collection. Scalar setters call OnPropertyChanged, which notifies listeners and sets
 * the tracker to Modified unless the entity is Added or Deleted. Changes to the argument
 * collection go through FixupSystemMessageArguments, which points each argument back at this
 * message and, once tracking is on, records the change. Fixup is suspended while the object is
 * being deserialized, and tracking is switched on when deserialization completes.
 * FixSystemMessageArguments renumbers the arguments by position, and Validate throws on the first
 * missing required text.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model.Validation;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference lets each argument's back-reference and this message share one serialized
    /// instance. KnownType admits SystemMessageArgument into the graph.
    /// </summary>
    [KnownType(typeof(SystemMessageArgument))]
    [DataContract(IsReference = true)]
    public class SystemMessage : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, IValidatable
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid MessageId
        {
            get { return _messageId; }
            set
            {
                // Assigning the current ID stops at this equality test, so it never throws or
                // changes the tracker state.
                if (_messageId != value)
                {
                    // A different ID is refused while tracking is on unless the entity is still
                    // Added. The exception fires before the field is written.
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
        public string MessageSubject
        {
            get { return _messageSubject; }
            set
            {
                if (_messageSubject != value)
                {
                    _messageSubject = value;
                    OnPropertyChanged("MessageSubject");
                }
            }
        }
        private string _messageSubject;
        
        [DataMember]
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                if (_messageText != value)
                {
                    _messageText = value;
                    OnPropertyChanged("MessageText");
                }
            }
        }
        private string _messageText;
        
        [DataMember]
        public string Source
        {
            get { return _source; }
            set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        private string _source;
        
        [DataMember]
        public System.DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs just in Kind
                // counts as unchanged and raises no notification.
                if (_startDateTime != value)
                {
                    _startDateTime = value;
                    OnPropertyChanged("StartDateTime");
                }
            }
        }
        private System.DateTime _startDateTime;
        
        [DataMember]
        public System.DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                if (_endDateTime != value)
                {
                    _endDateTime = value;
                    OnPropertyChanged("EndDateTime");
                }
            }
        }
        private System.DateTime _endDateTime;
        
        [DataMember]
        public int MessageLevel
        {
            get { return _messageLevel; }
            set
            {
                // The raw level number is stored here. MessageLevelEnum below reads and writes
                // this same field, so setting either one raises the MessageLevel notification.
                if (_messageLevel != value)
                {
                    _messageLevel = value;
                    OnPropertyChanged("MessageLevel");
                }
            }
        }
        private int _messageLevel;
        
        [DataMember]
        public bool IsRead
        {
            get { return _isRead; }
            set
            {
                if (_isRead != value)
                {
                    _isRead = value;
                    OnPropertyChanged("IsRead");
                }
            }
        }
        private bool _isRead;
    
        #endregion
        #region Navigation Properties
    
        [DataMember]
        public TrackableCollection<SystemMessageArgument> SystemMessageArguments
        {
            get
            {
                // The collection is built on first read and wired to FixupSystemMessageArguments
                // straight away, so every later edit to it is fixed up.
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
                    // Swapping the whole collection raises no CollectionChanged event and so
                    // records nothing, which is why it throws once tracking is on.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler follows the instance: the old collection is unhooked and the new
                    // one hooked. Arguments already inside the new collection get no
                    // back-reference from this step.
                    if (_systemMessageArguments != null)
                    {
                        _systemMessageArguments.CollectionChanged -= FixupSystemMessageArguments;
                    }
                    _systemMessageArguments = value;
                    if (_systemMessageArguments != null)
                    {
                        _systemMessageArguments.CollectionChanged += FixupSystemMessageArguments;
                    }
                    OnNavigationPropertyChanged("SystemMessageArguments");
                }
            }
        }
        private TrackableCollection<SystemMessageArgument> _systemMessageArguments;

        #endregion
        #region Change Tracking

        /// <summary>
        /// The tracker is created here if missing. Added and Deleted entities keep their state, and
        /// any other state becomes Modified, whether or not ChangeTrackingEnabled is set.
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
        /// Listeners are told of a collection replacement without the entity being marked Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// The getter creates a tracker on demand. The setter unhooks the old tracker and hooks the
        /// new one, so only the current tracker's state changes reach HandleObjectStateChanging.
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
        /// A change of state to Deleted empties the argument collection. Other states are ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// The flag is set only between the OnDeserializing and OnDeserialized callbacks, which
        /// lets the fixup handler stand aside while the graph is rebuilt.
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
            // Tracking begins once deserialization ends. Later key changes outside the Added state
            // and collection replacement throw, and argument edits are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Clearing the existing collection keeps its handler attached for later use.
            SystemMessageArguments.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Keeps each argument's SystemMessage reference matched to this collection and, with
        /// tracking on, records the change under SystemMessageArguments.
        /// </summary>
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
                    // The back-reference is set on every added argument regardless of tracking.
                    item.SystemMessage = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An argument that is not yet tracked starts tracking before its addition
                        // is recorded.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("SystemMessageArguments", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (SystemMessageArgument item in e.OldItems)
                {
                    // A removed argument loses its back-reference only if it still points at this
                    // message. One already attached elsewhere keeps that link, but the removal is
                    // still recorded.
                    if (ReferenceEquals(item.SystemMessage, this))
                    {
                        item.SystemMessage = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("SystemMessageArguments", item);
                    }
                }
            }
        }

        #endregion


        #region IDataErrorInfo

        public bool HasErrors
        {
            // Counts the properties with stored errors. Empty error lists are never stored, so
            // they never count.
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
        /// Yields the first stored message for the property, or null when nothing is stored under
        /// that name.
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
        /// The old entry is dropped first, then a new one is added only for a non-empty list, so
        /// null or empty input clears the property's errors.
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
        /// Runs the property's DataAnnotations attributes, found by reflection on the runtime type,
        /// against its current value. The result is null for an unknown property name and an empty
        /// list when validation passes.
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

        string IDataErrorInfo.Error
        {
            // Reads the entry stored under the empty-string key, so it is null unless such an
            // entry exists.
            get { return this[String.Empty]; }
        }

        #endregion
        #region IDatabaseEntity

        public object PrimaryKey
        {
            // The Guid comes back boxed, so compare keys with Equals; == on object compares
            // references.
            get { return MessageId; }
        }

        #endregion
        #region Properties

        public SystemMessageLevel MessageLevelEnum
        {
            // The cast does no range check, so any stored int, even one with no named
            // SystemMessageLevel member, reads back as that enum value.
            get { return (SystemMessageLevel)MessageLevel; }
            // Writing goes through MessageLevel, so the usual equality check and Modified rule
            // apply.
            set { MessageLevel = (int) value; }
        }

        #endregion

        public void FixSystemMessageArguments()
        {
            // SequenceNumber is set to each argument's current index, so three arguments get 0, 1
            // and 2 in collection order. Call this after adding, removing or reordering arguments
            // so the numbers match their positions.
            for (int i = 0; i < SystemMessageArguments.Count; i++)
            {
                SystemMessageArguments[i].SequenceNumber = i;
            }
        }

        #region Validate
        public void Validate()
        {
            // Source is checked before MessageText and the first null or empty one throws, so a
            // message missing both reports only Source. Whitespace-only text passes, because only
            // null and empty are rejected.
            if(string.IsNullOrEmpty(this.Source))
            {
                throw new CustomValidationException(this, "Source");
            }
            if(string.IsNullOrEmpty(this.MessageText))
            {
                throw new CustomValidationException(this, "MessageText");
            }
        }
        #endregion
    }
    
}
