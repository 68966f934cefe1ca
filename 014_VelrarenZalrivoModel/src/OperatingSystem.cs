/*
 * Entity describing an operating system by platform, version and service pack, with the same
 * change-tracking, notification and validation plumbing as NodeGroup but no collections. Each
 * public constructor funnels into the four-argument one, which rejects a null version and then
 * assigns through the setters. Every assignment therefore passes the key check and
 * OnPropertyChanged. The platform is stored as the integer PlatformId and exposed through Platform
 * as a PlatformID cast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference = true lets several records share one OperatingSystem instance, which is then
    /// written once.
    /// </summary>
    [DataContract(IsReference = true)]
    public class OperatingSystem : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        /// <summary>
        /// Fixed key for an unknown operating system; nothing in this class reads it.
        /// </summary>
        public static Guid UnknownOsId = Guid.Parse("D6BE88B5-9AAB-4AE3-B2F9-DEF28E694D80");

        /// <summary>
        /// Only PlatformId is a DataMember, so the platform travels as an int. The getter casts any
        /// stored int, including one that matches no PlatformID member, without checking it.
        /// </summary>
        public PlatformID Platform 
        {
            get { return (PlatformID)PlatformId; }
            private set { PlatformId = (int)value; }
        }


        /// <summary>
        /// Leaves every field at its default and can be reached only inside the class, so outside
        /// code must supply a platform and version.
        /// </summary>
        private OperatingSystem()
        {
        }

        /// <summary>
        /// Passes null as the service pack.
        /// </summary>
        public OperatingSystem(PlatformID platform, string version, Guid guid)
            : this(platform, version, null, guid)
        {
        }

        /// <summary>
        /// Generates a fresh random key.
        /// </summary>
        public OperatingSystem(PlatformID platform, string version)
            : this(platform, version, Guid.NewGuid())
        {
        }

        /// <summary>
        /// The version check runs before any assignment, so a null version throws before the object
        /// is filled in. servicePack may be null, and Name, VersionString, Obsolete and ProductType
        /// stay unset.
        /// </summary>
        public OperatingSystem(PlatformID platform, string version, string servicePack, Guid guid)
        {
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            OsId = guid;
            Platform = platform;
            VersionNumber = version;
            ServicePack = servicePack;
        }

        private Guid _osId;
        private int _platformId;
        private string _name;
        private string _versionNumber;
        private string _servicePack;
        private string _versionString;
        private bool? _obsolete;
        private int? _productType;
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public Guid OsId
        {
            get { return _osId; }
            set
            {
                if (_osId != value)
                {
                    // Same key rule as NodeGroupId: the key can change only while tracking is off
                    // or the state is Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OsId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _osId = value;
                    OnPropertyChanged("OsId");
                }
            }
        }

        [DataMember]
        public int PlatformId
        {
            get { return _platformId; }
            set
            {
                if (_platformId != value)
                {
                    _platformId = value;
                    OnPropertyChanged("PlatformId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string VersionNumber
        {
            get { return _versionNumber; }
            set
            {
                if (_versionNumber != value)
                {
                    _versionNumber = value;
                    OnPropertyChanged("VersionNumber");
                }
            }
        }

        [DataMember]
        public string ServicePack
        {
            get { return _servicePack; }
            set
            {
                if (_servicePack != value)
                {
                    _servicePack = value;
                    OnPropertyChanged("ServicePack");
                }
            }
        }

        [DataMember]
        public string VersionString
        {
            get { return _versionString; }
            set
            {
                if (_versionString != value)
                {
                    _versionString = value;
                    OnPropertyChanged("VersionString");
                }
            }
        }

        /// <summary>
        /// For bool? the != comparison is lifted, so moving between null and false counts as a
        /// change and raises a notification.
        /// </summary>
        [DataMember]
        public bool? Obsolete
        {
            get { return _obsolete; }
            set
            {
                if (_obsolete != value)
                {
                    _obsolete = value;
                    OnPropertyChanged("Obsolete");
                }
            }
        }

        [DataMember]
        public int? ProductType
        {
            get { return _productType; }
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    OnPropertyChanged("ProductType");
                }
            }
        }

        /// <summary>
        /// Every scalar setter calls this; it marks the tracker Modified unless the state is Added
        /// or Deleted, then notifies listeners.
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
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Unhooks the old tracker first, so only the current one can trigger the delete
            // cleanup.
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

        /// <summary>
        /// Entering Deleted calls ClearNavigationProperties, which is empty here.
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

        /// <summary>
        /// Tracking is switched on after reading, so from then on OsId can change only while the
        /// state is Added.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empty because this entity holds no collections; it is virtual so a derived type can add
        /// cleanup.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        /// <summary>
        /// True when any property has a stored, non-empty error list.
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
                if (_errors == null)
                {
                    _errors = new Dictionary<string, IEnumerable<ValidationResult>>();
                }

                return _errors;
            }
        }

        /// <summary>
        /// Returns the first stored message for the column, or null; it does not validate on its
        /// own.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errors;
                Errors.TryGetValue(columnName, out errors);
                if (errors == null)
                {
                    return null;
                }

                return errors.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Drops the old entry, stores only non-empty results, then raises HasErrors through
        /// OnPropertyChanged, which can mark the object Modified.
        /// </summary>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            var propertyHasErrors = Errors.ContainsKey(propertyName);
            if (propertyHasErrors)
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
        /// Uses the runtime type, so attributes declared on a derived type's properties are checked
        /// as well. The properties declared here carry no validation attributes, so they validate
        /// to an empty list. An unknown name returns null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var results = new List<ValidationResult>();
            var t = this.GetType();
            var mi = t.GetProperty(propertyName);
            object value = null;
            if (mi != null)
            {
                if (mi.CanRead)
                {
                    value = mi.GetValue(this, null);
                }
                Validator.TryValidateProperty(value,
                    new ValidationContext(
                        this,
                        null,
                        null)
                    {
                        MemberName = propertyName
                    },
                    results);
                return results;
            }
            return null;
        }

        /// <summary>
        /// Validates one property and stores the outcome for the indexer and HasErrors.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = this.ValidateProperty(propertyName);
            this.UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Reads the entry under the empty key, which stays null unless UpdateError stored errors
        /// there.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return this[string.Empty];
            }
        }

        /// <summary>
        /// Returns OsId boxed as object.
        /// </summary>
        public object PrimaryKey
        {
            get
            {
                return OsId;
            }
        }
    }
}
