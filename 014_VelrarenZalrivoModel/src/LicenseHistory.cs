/*
 * Self-tracking data-contract entity for one stored licence-file record, keyed by a Guid, holding
 * the file bytes, their hash and several timestamps. Each property setter ignores an equal value;
 * otherwise it calls OnPropertyChanged, which updates a lazily created ObjectChangeTracker and
 * then notifies PropertyChanged subscribers. The tracker reports state changes back through
 * HandleObjectStateChanging, so a move to Deleted reaches an overridable cleanup hook. Change
 * tracking is switched on only after deserialization has finished. An IDataErrorInfo layer keeps
 * DataAnnotations validation results per property name in a dictionary that is created on first
 * use.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Util;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference makes the serializer write each instance once and refer back to it afterwards,
    /// so shared or cyclic references survive a round trip.
    /// </summary>
    [DataContract(IsReference=true)]
    public class LicenseHistory: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        private System.Guid _licenseId;
        private byte[] _fileContent;
        private System.DateTime _insertTimestamp;
        private Nullable<System.DateTime> _lowLicenseHit;
        private byte[] _fileContentHash;
        private Nullable<System.DateTime> _firstInsertTimestamp;
        [DataMember]
        public System.Guid LicenseId
        {
            get { return _licenseId; }
            set
            {
                // LicenseId is the key. It can be reassigned while tracking is off or the entity
                // is still Added, but in any other tracked state a different value throws.
                // Assigning the current value again returns early and never throws.
                if(_licenseId != value)
                {
                    if(ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'LicenseId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _licenseId = value;
                    OnPropertyChanged("LicenseId");
                }
            }
        }
        [DataMember]
        public byte[] FileContent
        {
            get { return _fileContent; }
            set
            {
                // byte[] is compared by reference here. A new array with identical contents still
                // counts as a change and marks the entity Modified, while editing the existing
                // array in place raises nothing.
                if(_fileContent != value)
                {
                    _fileContent = value;
                    OnPropertyChanged("FileContent");
                }
            }
        }
        [DataMember]
        public System.DateTime InsertTimestamp
        {
            get { return _insertTimestamp; }
            set
            {
                if(_insertTimestamp != value)
                {
                    _insertTimestamp = value;
                    OnPropertyChanged("InsertTimestamp");
                }
            }
        }
        [DataMember]
        public byte[] FileContentHash
        {
            get { return _fileContentHash; }
            set
            {
                if(_fileContentHash != value)
                {
                    _fileContentHash = value;
                    OnPropertyChanged("FileContentHash");
                }
            }
        }
        [DataMember]
        public Nullable<System.DateTime> FirstInsertTimestamp
        {
            get { return _firstInsertTimestamp; }
            set
            {
                // The nullable comparison is lifted: null to null is no change, and null to a
                // value is a change.
                if(_firstInsertTimestamp != value)
                {
                    _firstInsertTimestamp = value;
                    OnPropertyChanged("FirstInsertTimestamp");
                }
            }
        }
        [DataMember]
        public Nullable<System.DateTime> LowLicenseHit
        {
            get { return _lowLicenseHit; }
            set
            {
                if(_lowLicenseHit != value)
                {
                    _lowLicenseHit = value;
                    OnPropertyChanged("LowLicenseHit");
                }
            }
        }
    
        /// <summary>
        /// Reading ChangeTracker here creates a tracker if none exists yet. Added and Deleted are
        /// left as they are, so a pending insert or delete stays one; any other state becomes
        /// Modified.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Unlike OnPropertyChanged, this only notifies subscribers and leaves the tracker state
        /// alone, so a navigation change does not by itself mark the entity Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Because the interface is implemented explicitly, handlers can subscribe only through an
        /// INotifyPropertyChanged reference. They are stored in the private _propertyChanged event.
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
        private ObjectChangeTracker _changeTracker;
        
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The handler is hooked as soon as the tracker is created, so even an entity built
                // without a tracker reacts to being marked Deleted.
                if(_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooking the old tracker before hooking the new one stops a replaced tracker
                // from calling back into this entity. Assigning null leaves no tracker until the
                // next read creates a fresh one.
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
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a change into Deleted triggers ClearNavigationProperties; every other state
            // change is ignored.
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
    
        /// <summary>
        /// This runs after all members, including ChangeTracker, have been read. The deserialized
        /// entity therefore tracks changes made from this point on, and IsDeserializing is true
        /// only between the two callbacks.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// This hook does nothing in this class. Derived types may override it to detach related
        /// objects when the entity is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
        /// <summary>
        /// UpdateError never stores an empty sequence, so any entry in the dictionary means at
        /// least one failing property.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Errors.Values.Count > 0;
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                if (this._errors == null)
                {
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }
                return _errors;
            }
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // Uses the same indexer with the empty key. It returns null unless a result
                // sequence has been stored under that key.
                return this[string.Empty];
            }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified column name.
        /// </summary>
        public string this[string columnName]
        {
            // Returns the first message of the stored results, or null when the name has no entry.
            // A null columnName makes the dictionary lookup throw.
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                    return null;
                return results.Select(p => p.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Results are replaced rather than merged: the old entry is removed first, and the new one
        /// is stored only if it holds at least one result. Revalidating a property that is now
        /// valid therefore clears its error. HasErrors is always raised, which through
        /// OnPropertyChanged also marks the entity Modified unless it is Added or Deleted.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var hasError = Errors.ContainsKey(propertyName);
            if (hasError)
            {
                Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0)
            {
                Errors.Add(propertyName, errors);
            }
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            // GetType() gives the runtime type, so properties declared in a derived class are
            // found too. A name with no matching public property returns null instead of an empty
            // list. A property without a getter is validated as null. TryValidateProperty checks
            // that property's DataAnnotations attributes and appends each failure to errors.
            var errors = new List<ValidationResult>();
            var type = GetType();

            PropertyInfo pi = type.GetProperty(propertyName);
            object obj = null;
            if (pi == null)
                return null;

            if (pi.CanRead)
            {
                obj = pi.GetValue(this, null);
            }
            Validator.TryValidateProperty(obj, new ValidationContext(this, null, null) { MemberName = propertyName }, errors);

            return errors;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // Validates and records in one step. For an unknown name the null result removes any
            // stale entry under that name and still raises HasErrors.
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        public object PrimaryKey 
        { 
            // Supplies the key to IDatabaseEntity as an object; here it is the boxed Guid
            // LicenseId.
            get { return LicenseId; } 
        } 
    }
}
