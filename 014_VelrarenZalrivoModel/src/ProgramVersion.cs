/*
 * ProgramVersion is a self-tracking entity whose key is the Version string and whose only other
 * value is DownloadTimestamp; it has no child collections. Each setter that changes a value raises
 * PropertyChanged and marks the shared ObjectChangeTracker Modified unless it is Added or Deleted.
 * Deserialization switches tracking on, after which the key can change only in the Added state.
 * Validation results are kept per property name and read through the IDataErrorInfo indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract(IsReference = true)]
    public partial class ProgramVersion : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        private string _version;
        private DateTime _downloadTimestamp;
        private ObjectChangeTracker _changeTracker;
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        [DataMember]
        public string Version
        {
            get { return _version; }
            set
            {
                // Equal strings compare as equal here, so reassigning the same text skips both the
                // key guard and the event.
                if (_version != value)
                {
                    // A tracked object outside Added refuses a new key: changing Version on a
                    // tracked Unchanged row throws, while an Added row takes the new value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Version' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _version = value;
                    OnPropertyChanged("Version");
                }
            }
        }

        [DataMember]
        public DateTime DownloadTimestamp
        {
            get { return _downloadTimestamp; }
            set
            {
                // Only a real change of timestamp raises the event and marks the row Modified.
                if (_downloadTimestamp != value)
                {
                    _downloadTimestamp = value;
                    OnPropertyChanged("DownloadTimestamp");
                }
            }
        }

        /// <summary>
        /// Added and Deleted survive an edit; any other state becomes Modified before subscribers
        /// hear of it.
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
        /// Notifies subscribers without changing the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Built on first use, with this object listening for its state changes.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the subscription, so the old one no longer reaches
                // this object.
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

        /// <summary>
        /// A change to Deleted calls ClearNavigationProperties, which is empty here since this
        /// entity has no collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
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
            // Every deserialized ProgramVersion ends with tracking on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
        }

        public bool HasErrors
        {
            // Entries exist only for properties whose last results were non-empty, so any entry
            // means an error.
            get { return Errors.Values.Count > 0; }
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
        /// Gives the first stored message for a property, or null if it has none.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                {
                    return null;
                }
                return results.Select(r => r.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Removes any old entry, then stores the new results only if there is at least one; null
        /// or empty clears the property. The HasErrors notification goes through OnPropertyChanged,
        /// so it also marks an Unchanged row Modified.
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
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Validates the named public property with its DataAnnotations attributes; an unknown name
        /// yields null, and a write-only property is checked as null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            PropertyInfo property = GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);
                return results;
            }
            return null;
        }

        /// <summary>
        /// Runs ValidateProperty and records its outcome in Errors.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        /// <summary>
        /// Reads whatever is stored under the empty string as the object-level error.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }
    }
}
