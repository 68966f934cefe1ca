/*
 * Models a localized resource text entity keyed by a key string and a language, which tracks its
 * own state. Value changes mark the attached change tracker Modified, key changes are refused once
 * tracked unless the entity is still Added, and a move to Deleted triggers clearing of navigation
 * properties. Property validation runs DataAnnotations rules through reflection and stores any
 * failures per property name, which the IDataErrorInfo indexer and Error property read back.
 * Deserialization through the data contract ends by switching change tracking on, so later key
 * edits follow the tracking rules.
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
    /// Defines a mutable object that is capable of notifying clients about property and state changes.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ResourceString : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public string KeyString
        {
            get { return _keyString; }
            set
            {
                if (_keyString != value)
                {
                    // Inequality is checked first, so reassigning the same value never throws. A
                    // different value throws while tracking is enabled in any state other than
                    // Added, for example Unchanged or Modified.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'KeyString' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _keyString = value;
                    OnPropertyChanged("KeyString");
                }
            }
        }
        private string _keyString;
    
        [DataMember]
        public string Language
        {
            get { return _language; }
            set
            {
                if (_language != value)
                {
                    // Same key guard as KeyString: Language can change freely only while untracked
                    // or in the Added state.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Language' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _language = value;
                    OnPropertyChanged("Language");
                }
            }
        }
        private string _language;
    
        /// <summary>
        /// Not a key, so it can change in any state, and each real change goes through
        /// OnPropertyChanged and so marks the entity Modified.
        /// </summary>
        [DataMember]
        public string ResourceValue
        {
            get { return _resourceValue; }
            set
            {
                if (_resourceValue != value)
                {
                    _resourceValue = value;
                    OnPropertyChanged("ResourceValue");
                }
            }
        }
        private string _resourceValue;

        #endregion

		#region ChangeTracking
    
        /// <summary>
        /// Added and Deleted are kept as they are, so a new entity stays an insert and a deleted
        /// one stays a delete. Unchanged or Modified becomes Modified before listeners are told.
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
        }
        
        /// <summary>
        /// Raises the event without touching the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Implemented explicitly, so handlers attach through an INotifyPropertyChanged reference.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        
        private event PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Created on first read and hooked to HandleObjectStateChanging. The setter unhooks the
        /// old tracker before hooking the new one, so a replaced tracker no longer reaches this
        /// entity.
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
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted clears navigation properties. The base
            // ClearNavigationProperties is empty and virtual.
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
            // From here on, the key property setters enforce their guard in every state but Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        protected virtual void ClearNavigationProperties() {
        }
        
        #endregion
        
        #region Data Error Info
        
        public bool HasErrors
        {
            // True when at least one property has a stored error list. UpdateError stores only
            // non-empty lists.
            get { return Errors.Values.Count > 0; }
        }
        
        Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                return _errors;
            }
        }
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        
        /// <summary>
        /// Returns the first error message recorded for the column, or null when no entry is
        /// stored.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                return results == null ? null : results.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        #region Error update helpers
        
        /// <summary>
        /// Replaces rather than merges: the old entry is removed, and the new one is added only if
        /// it has at least one result. Passing null or an empty list therefore clears that
        /// property's errors. The HasErrors change is announced through OnPropertyChanged.
        /// </summary>
        void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var exists = Errors.ContainsKey(propertyName);
            if (exists)
            {
                Errors.Remove(propertyName);
            }
            
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }
        
            OnPropertyChanged("HasErrors");
        }
        
        #endregion
        
        #region Information Validation
        
        /// <summary>
        /// Reads the property's current value by reflection and checks it against its
        /// DataAnnotations attributes. An unknown property name yields null, and a valid value
        /// yields an empty list. A property that cannot be read is validated as null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var result = new List<ValidationResult>();
            var value = GetType().GetProperty(propertyName);
            object val = null;
            if (value != null)
            {
                if (value.CanRead)
                {
                    val = value.GetValue(this, null);
                }
                Validator.TryValidateProperty(val, new ValidationContext(this, null, null) { MemberName = propertyName }, result);
                return result;
            }
            return null;
        }
        
        /// <summary>
        /// Validates the property and records the outcome in Errors in one step, returning the same
        /// results.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            
            return results;
        }
        
        #endregion
        
        #region IDataErrorInfo
        
        string IDataErrorInfo.Error
        {
            // Reports whatever is stored under the empty-name entry, through the same indexer.
            get { return this[string.Empty]; }
        }
        
        #endregion
        
        #endregion
        #region IDatabaseEntity
    
        public object PrimaryKey
        {
            // Exposes KeyString as the entity's key value.
            get { return KeyString; }
        }
    
        #endregion
    }
}
