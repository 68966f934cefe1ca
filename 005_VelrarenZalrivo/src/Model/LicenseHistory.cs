/*
 * Stores one stored licence record: its key, file bytes, insert time and an optional timestamp,
 * with self-tracking change state. Each setter notifies through OnPropertyChanged, which marks the
 * tracker Modified (unless Added or Deleted) and raises PropertyChanged and ErrorsChanged.
 * Validation runs only through GetErrors, which checks one property by reflection and caches the
 * results that the indexer and HasErrors read. There are no navigation links, so moving to Deleted
 * clears nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference = true keeps object identity when a graph holding the same instance more than
    /// once is serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    public class LicenseHistory : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid LicenseId
        {
            get { return _licenseId; }
            set
            {
                if (_licenseId != value)
                {
                    // The key throws on change once tracked, unless the object is in the Added
                    // state.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'LicenseId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _licenseId = value;
                    OnPropertyChanged("LicenseId");
                }
            }
        }
        private System.Guid _licenseId;
    
        [DataMember]
        public byte[] FileContent
        {
            get { return _fileContent; }
            set
            {
                // Byte arrays are compared by reference: assigning a new array with the same bytes
                // still counts as a change, while editing the stored array in place raises
                // nothing.
                if (_fileContent != value)
                {
                    _fileContent = value;
                    OnPropertyChanged("FileContent");
                }
            }
        }
        private byte[] _fileContent;
    
        [DataMember]
        public System.DateTime InsertTimestamp
        {
            get { return _insertTimestamp; }
            set
            {
                // InsertTimestamp is not nullable, so a new instance starts at DateTime's default
                // until set.
                if (_insertTimestamp != value)
                {
                    _insertTimestamp = value;
                    OnPropertyChanged("InsertTimestamp");
                }
            }
        }
        private System.DateTime _insertTimestamp;
    
        [DataMember]
        public Nullable<System.DateTime> LowLicenseHit
        {
            get { return _lowLicenseHit; }
            set
            {
                if (_lowLicenseHit != value)
                {
                    _lowLicenseHit = value;
                    OnPropertyChanged("LowLicenseHit");
                }
            }
        }
        private Nullable<System.DateTime> _lowLicenseHit;

        #endregion
        #region ChangeTracking
    
        #region INotifyPropertyChanged
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Any state other than Added or Deleted becomes Modified on a property change.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // ErrorsChanged is raised for every changed property except the two validation-status
            // names.
            if (propertyName != "IsValid" && propertyName != "HasErrors")
            {
                RaiseErrorsChanged(propertyName);
            }
        }
    
        /// <summary>
        /// Notifies without touching tracker state or raising ErrorsChanged.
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
    
        #endregion
        #region ObjectWithChangeTracker
        /// <summary>
        /// Gets or sets a value indicating whether this object is deserializing.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, the object is being filled by the serializer.
            IsDeserializing = true;
        }
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Deserialized objects always come back with tracking enabled.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    // Created on first access, with the Deleted handler attached at once.
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the old tracker and attached to the new one.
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
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// Left empty because the type has no navigation properties to unlink.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
    
        #endregion
    
        #endregion
        #region ComplexTypes

        #endregion
        #region Validation
    
        #region INotifyDataErrorInfo implementation
    
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (_errorsChanged != null)
            {
                _errorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { _errorsChanged += value; }
            remove { _errorsChanged -= value; }
        }
        private EventHandler<DataErrorsChangedEventArgs> _errorsChanged;
        /// <summary>
        /// A null name is validated as the empty name, which matches no property, so null is
        /// returned.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }
    
        /// <summary>
        /// True only if some property validated through GetErrors still has cached errors.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }    

        #endregion //INotifyDataErrorInfo
        #region IDataErrorInfo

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
        /// Returns the first cached message for the name without running validation; null when
        /// nothing is cached.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors = null;
                Errors.TryGetValue(columnName, out errors);
                return errors == null ? null : errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }
        
        #endregion //IDataErrorInfo

        #region Validation Implementation

        /// <summary>
        /// Replaces the cached entry; a null or empty result leaves the property absent.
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
        /// Validation uses the data-annotation attributes on the named property of the runtime
        /// type; an unknown name yields null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
    
            PropertyInfo property = this.GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
                return validationResults;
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
        /// Reads the empty-name entry, which the shown validation never fills, so it stays null
        /// unless an override of ValidateProperty supplies results for it.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        #endregion //Validation Implementation

        #endregion //Validation
        #region PrimaryKey

        /// <summary>
        /// Returns the Guid key boxed as object.
        /// </summary>
        public object PrimaryKey
        {
            get { return LicenseId; }
        }

        #endregion
    }
}
