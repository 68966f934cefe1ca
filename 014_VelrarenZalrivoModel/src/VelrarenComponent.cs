using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Self-tracking entry of the installable product component list, read once into a cache and
    /// offered to the console for exclusion from the mirror download.
    /// </summary>
    [DataContract(IsReference = true)]
    public class VelrarenComponent : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties

        [DataMember]
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Id is the key. It may change only while untracked or Added, so a stored row
                    // keeps its identity.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private Guid _id;

        [DataMember]
        public string InstallerName
        {
            get { return _installerName; }
            set
            {
                if (_installerName != value)
                {
                    // Excluded components are stored as a list of these names, so it identifies the
                    // component outside the database.
                    _installerName = value;
                    OnPropertyChanged("InstallerName");
                }
            }
        }
        private string _installerName;

        [DataMember]
        public bool Internal
        {
            get { return _internal; }
            set
            {
                if (_internal != value)
                {
                    // Internal components are never offered to the console.
                    _internal = value;
                    OnPropertyChanged("Internal");
                }
            }
        }
        private bool _internal;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Scalar changes mark the record Modified. Added and Deleted are kept, so a new record
        /// is still inserted and a removed one still deleted.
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

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first use, so ChangeTracker never reads as null.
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
            // Tracking starts after every member is set, so a component received over the wire
            // records later edits but not the values it arrived with.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// A component has no navigation properties, so there is nothing to clear.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion

        #region IDataErrorInfo

        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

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

        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }

        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> results;
                Errors.TryGetValue(columnName, out results);
                if (results == null)
                    return null;
                return results.Select(r => r.ErrorMessage).FirstOrDefault();
            }
        }

        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            if (Errors.ContainsKey(propertyName))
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
        /// Returns null for a name that is not a public property. A write-only property is
        /// validated with a null value.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            PropertyInfo pi = GetType().GetProperty(propertyName);
            object value = null;
            if (pi == null)
                return null;

            if (pi.CanRead)
            {
                value = pi.GetValue(this, null);
            }
            Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, results);
            return results;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        #endregion

        #region IDatabaseEntity Members

        public object PrimaryKey
        {
            get { return Id; }
        }

        #endregion

        /// <summary>
        /// Components are matched to editions by id, as shields are (see ProductEdition.Includes):
        /// a component with the id of a shield only some editions carry belongs to those editions,
        /// any other component to all.
        /// </summary>
        public bool BelongsToEdition(ProductEdition edition)
        {
            return edition.Includes(Id);
        }
    }
}
