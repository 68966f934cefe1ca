/*
 * Stores one configuration record as a serializable entity keyed by ItemId, with three string
 * fields and change tracking but no navigation properties. Every setter ignores an equal value;
 * otherwise it calls OnPropertyChanged, which marks the ObjectChangeTracker Modified unless it is
 * Added or Deleted, then raises PropertyChanged. The serialization callbacks set IsDeserializing
 * for the duration of deserialization and turn tracking on afterwards. Per-property validation
 * results sit in a lazily created dictionary that is read through IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model.Validation;
namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// There are no comments for Velraren.Zalrivo.Model.Configuration in the schema.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Configuration: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid ItemId
        {
            get
            {
                return _itemId;
            }
            set
            {
                // An equal key returns at once with no state change and no event.
                if (_itemId != value)
                {
                    // With tracking enabled, the key may change only in the Added state; any other
                    // state throws and leaves _itemId unchanged.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new System.InvalidOperationException("The property 'ItemId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _itemId = value;
                    OnPropertyChanged("ItemId");
                }
            }
        }
        private global::System.Guid _itemId;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigurationClass
        {
            get
            {
                return _configurationClass;
            }
            set
            {
                // String != compares contents, so assigning an equal string from another source is
                // ignored and the entity stays Unchanged.
                if (_configurationClass != value)
                {
                    _configurationClass = value;
                    OnPropertyChanged("ConfigurationClass");
                }
            }
        }
        private string _configurationClass;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigurationItem
        {
            get
            {
                return _configurationItem;
            }
            set
            {
                if (_configurationItem != value)
                {
                    _configurationItem = value;
                    OnPropertyChanged("ConfigurationItem");
                }
            }
        }
        private string _configurationItem;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ConfigurationValue
        {
            get
            {
                return _configurationValue;
            }
            set
            {
                if (_configurationValue != value)
                {
                    _configurationValue = value;
                    OnPropertyChanged("ConfigurationValue");
                }
            }
        }
        private string _configurationValue;

        #endregion

        #region Changed Event Handling

        /// <summary>
        /// Added and Deleted are preserved so that an insert or delete is not turned into an
        /// update; Unchanged or Modified becomes Modified before subscribers are told.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && 
                ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers attach only through an INotifyPropertyChanged reference because the public
        /// event is implemented explicitly.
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
        /// The getter creates and hooks a tracker on first read, so callers never see null. The
        /// setter moves the state handler from the old tracker to the new one.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        /// Deleted leads to ClearNavigationProperties, which is empty here, so deleting a
        /// Configuration changes no references.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Set only by the serialization callbacks below; it marks the window in which members are
        /// being restored.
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
            // Every deserialized Configuration resumes with tracking on, so its key becomes fixed
            // unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empty because Configuration holds no references to other entities; being virtual, a
        /// subclass can add clearing here.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
        
        #endregion
                            
        #region Validation

        public bool HasErrors 
        {
            // Any stored entry counts as an error, because UpdateError never keeps an empty
            // result.
            get { return Errors.Values.Count > 0; }
        }
        
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }

        string IDataErrorInfo.Error
        {
            get 
            { 
                // The entity-level message is the one stored under the empty key, or null if there
                // is none.
                return this[string.Empty];
            }
        }

        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                    return null;
                // Returns only the first message even when a property has several results.
                return errors.Select(error => error.ErrorMessage).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hasPreviousError = Errors.ContainsKey(propertyName);
            if (hasPreviousError)
                Errors.Remove(propertyName);
            // A null or empty list removes the property's entry. Raising "HasErrors" through
            // OnPropertyChanged also moves an Unchanged entity to Modified.
            if (errors != null && errors.Count() > 0)
                Errors.Add(propertyName, errors);
            OnPropertyChanged("HasErrors");
        }

        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var errors = new List<ValidationResult>();
            // An unknown property name returns null instead of a list. An unreadable property is
            // validated as null.
            var propertyInfo = GetType().GetProperty(propertyName);
            object propertyValue = null;
            if (propertyInfo != null)
            {
                if (propertyInfo.CanRead)
                {
                    propertyValue = propertyInfo.GetValue(this, null);
                }
                Validator.TryValidateProperty(propertyValue, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);
                return errors;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Validates and records the result in one step, so HasErrors follows the most recent
        /// check.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = ValidateProperty(propertyName);
            UpdateError(propertyName, errors);
            return errors;
        }

        #endregion
        
        #region IDatabaseEntity Members

        /// <summary>
        /// Exposes ItemId boxed as object for the entity-level key.
        /// </summary>
        public object PrimaryKey
        {
            get { return ItemId; }
        }

        #endregion
    }
}
