/*
 * Defines a serializable, change-tracked entity keyed by its Version string that also holds a
 * download timestamp. Scalar setters ignore equal values; otherwise they store the new value and
 * call OnPropertyChanged, which moves the tracker to Modified unless it is Added or Deleted, then
 * raises PropertyChanged and ErrorsChanged. Validation is computed only on request: GetErrors
 * checks one property's data-annotation attributes and caches any failures per property, and both
 * HasErrors and the IDataErrorInfo indexer read only that cache. Deserialization callbacks flag
 * the object while it is being filled and enable tracking once it is done.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Reflection;


    /// <summary>
    /// IsReference makes the data contract serializer write this object once and refer back to it,
    /// so an instance reached twice in a graph is still one instance after deserialization.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ProgramVersion : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo
    {
        private string _version;
        [DataMember()]
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                // Equal values return early, so assigning the same version neither throws nor
                // marks the object Modified.
                if (_version != value)
                {
                    // disallow changes to the key when we're being tracked
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        // For example, with tracking enabled and any state other than Added,
                        // changing the value throws here. The same change goes through when the
                        // object is Added or tracking is off.
                        throw new InvalidOperationException("The property 'Version' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _version = value;
                    OnPropertyChanged("Version");
                }
            }
        }
    
        private DateTime _downloadTimestamp;
        [DataMember()]
        public DateTime DownloadTimestamp
        {
            get
            {
                return _downloadTimestamp;
            }
            set
            {
                // The timestamp is not part of the key, so it may change in any state; the change
                // marks the object Modified through OnPropertyChanged unless it is Added or
                // Deleted.
                if (_downloadTimestamp != value)
                {
                    _downloadTimestamp = value;
                    OnPropertyChanged("DownloadTimestamp");
                }
            }
        }

    
        
        #region INotifyPropertyChanged Members
    
        /// <summary>
        /// Added and Deleted are left alone so that a new object is not turned into Modified and a
        /// deleted one is not revived. ErrorsChanged is raised for every name except IsValid and
        /// HasErrors, so listeners can ask GetErrors about the changed property again.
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

            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
                return;
            }

            RaiseErrorsChanged(propertyName);
        }
    
        /// <summary>
        /// Raises PropertyChanged only, without touching tracking state or ErrorsChanged.
        /// UpdateError announces HasErrors through this method, so validating never marks the
        /// object Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is reachable only through the interface; both raise helpers invoke the private
        /// backing delegate.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// This type has no navigation properties, so there is nothing to clear;
        /// HandleObjectStateChanging calls this when the state moves to Deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
    
        [DataMember()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first access and hooked up at once, so any read of
                // ChangeTracker, including the ones inside the setters, sees a live tracker with
                // the Deleted handler attached.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is unhooked from the old tracker before the new one is hooked, so a
                // replaced tracker no longer triggers this object's Deleted handling and
                // reassigning the same tracker leaves exactly one subscription.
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

        #region Deserialization handling
    
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Runs after the serializer has set the members; once tracking is on, later key
            // changes are checked by the Version setter.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        #endregion

        #region INotifyDataErrorInfo

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on demand instead of reading the cache. A null name becomes the empty string,
        /// the property is validated, and the result replaces its entry in Errors. For example, if
        /// a validation attribute on Version fails, one result is stored under Version, HasErrors
        /// turns true and this["Version"] returns that message.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return (IEnumerable<ValidationResult>)this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        public bool HasErrors
        {
            get
            {
                // Counts stored entries. UpdateError stores only non-empty result sets, so any
                // entry means at least one failure, but only for properties already checked
                // through GetErrors.
                return this.Errors.Values.Count > 0;
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                return this._errors ?? (this._errors = new Dictionary<string, IEnumerable<ValidationResult>>());
            }
        }

        public string this[string columnName]
        {
            // Reads only the cache and never validates, so a property not yet passed to GetErrors
            // reads as null, meaning no error. When a property has several failures, the first
            // message is returned.
            get
            {
                IEnumerable<ValidationResult> errors = null;
                if (this.Errors.TryGetValue(columnName, out errors))
                {
                    return errors != null ? errors.Select(e => e.ErrorMessage).FirstOrDefault() : null;
                }
                return null;
            }
        }

        /// <summary>
        /// Replaces rather than merges: the old entry is dropped, and new results are stored only
        /// when non-empty, so null or an empty list clears the property. HasErrors is announced
        /// after every call, even if nothing changed.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            bool hasExistingErrors = this.Errors.ContainsKey(propertyName);

            if (hasExistingErrors)
            {
                this.Errors.Remove(propertyName);
            }

            if ((errors != null) && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            
            this.OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Finds the property by name on the runtime type and reads it if it has a getter,
        /// otherwise validating null. It then runs the property's attributes through
        /// Validator.TryValidateProperty. An unknown name returns null, which UpdateError treats as
        /// no errors.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();

            PropertyInfo propInfo = this.GetType().GetProperty(propertyName);
            object value = null;

            if (null != propInfo)
            {
                if (propInfo.CanRead)
                {
                    value = propInfo.GetValue(this, null);
                }

                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);

                return results;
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
            // The object-level message is whatever the cache holds under the empty name.
            get { return this[string.Empty]; }
        }
        #endregion

        public object PrimaryKey
        {
            get
            {
                // The tracking key is the Version string itself.
                return Version;
            }
        }
    }
}
