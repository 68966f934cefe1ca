/*
 * Holds one operating-system record as a serializable entity that reports its own edits and
 * validation errors. Each property setter returns early on an equal value; otherwise it calls
 * OnPropertyChanged. That marks the lazily created ChangeTracker Modified unless it is Added or
 * Deleted, then raises PropertyChanged and then ErrorsChanged. A listener answering ErrorsChanged
 * calls GetErrors, which validates that one property with DataAnnotations, caches the results in
 * Errors and announces HasErrors. Identity rests on OsId alone: it is the primary key, the
 * equality key and the hash, and it may only change while untracked or Added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference makes the DataContract serializer write each instance once and refer back to it,
    /// so an operating system reached from several places in a graph comes back as one instance.
    /// </summary>
    [DataContract(IsReference = true)]
    public class OperatingSystem : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo, IEquatable<OperatingSystem>
    {
        #region Primitive Properties
    
        [DataMember]
        public System.Guid OsId
        {
            get { return _osId; }
            set
            {
                if (_osId != value)
                {
                    // Once tracking is on, the key may only move while the entity is still Added;
                    // for any other state the setter throws and the field keeps its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OsId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _osId = value;
                    OnPropertyChanged("OsId");
                }
            }
        }
        private System.Guid _osId;
    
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
        private int _platformId;
    
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by value here, so assigning the same text again raises nothing
                // and leaves the tracker state as it is.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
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
        private string _versionNumber;
    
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
        private string _servicePack;
    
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
        private string _versionString;
    
        [DataMember]
        public Nullable<bool> Obsolete
        {
            get { return _obsolete; }
            set
            {
                // Nullable comparison treats null and false as different, so moving between null
                // and any value counts as a change and marks the entity Modified.
                if (_obsolete != value)
                {
                    _obsolete = value;
                    OnPropertyChanged("Obsolete");
                }
            }
        }
        private Nullable<bool> _obsolete;
    
        [DataMember]
        public Nullable<int> ProductType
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
        private Nullable<int> _productType;

        #endregion
    	#region NotifyPropertyChanged implementation

        /// <summary>
        /// Added and Deleted are left as they are, so editing a new entity keeps it Added and
        /// editing a deleted one keeps it Deleted; any other state becomes Modified. The early
        /// return keeps the IsValid and HasErrors names from raising ErrorsChanged about
        /// themselves.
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
            if (propertyName == "IsValid" || propertyName == "HasErrors")
            {
               return;
            }
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Raises only PropertyChanged: it neither touches the tracker state nor raises
        /// ErrorsChanged, which is why UpdateError uses it to announce HasErrors without marking
        /// the entity Modified.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly, so subscribers attach through the INotifyPropertyChanged
        /// interface; both notifier methods invoke the private backing event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion
        #region ChangeTracking

        #region ChangeTracker
    
        /// <summary>
        /// The getter creates a tracker on first read and hooks HandleObjectStateChanging, so any
        /// read, including the one inside OnPropertyChanged during construction, leaves a hooked
        /// tracker in place. The setter moves the hook from the old tracker to the new one, so only
        /// the current tracker's state changes reach this entity; after assigning null, the next
        /// read creates a fresh tracker.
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

        #endregion

        /// <summary>
        /// A move to Deleted calls ClearNavigationProperties, which is empty in this class.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks of a serializer run.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// After the serializer has filled every member, tracking is switched on, so a deserialized
        /// entity records changes at once and the OsId key guard applies from then on.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {        
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;        
        }
    
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
        #region INotifyDataErrorInfo implementation

        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on every call instead of reading the cache: a null name becomes the empty
        /// name, and the results are both stored by UpdateError and returned, so the caller and the
        /// indexer see the same list.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return this.ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        #endregion
        
        #region IDataErrorInfo implementation

        /// <summary>
        /// Counts cached entries only; a property never validated through GetErrors adds nothing,
        /// whatever its value.
        /// </summary>
        public bool HasErrors
        {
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
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        /// <summary>
        /// Reads the cache without validating. It returns the first message stored for the column,
        /// or null when nothing is cached; after GetErrors stored two results for Name,
        /// this["Name"] gives the first one's message.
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
        /// Updates the errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errors">The errors.</param>
        private void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
        {
            // The old entry is removed first so Add cannot hit a duplicate key. A new entry is
            // stored only when at least one result exists, so a null or empty result drops the
            // property from Errors and lets HasErrors turn false.
            bool isInErrors = this.Errors.ContainsKey(propertyName);
            if (isInErrors)
            {
                this.Errors.Remove(propertyName);
            }
            if (errors != null && errors.Count() > 0)
            {
                this.Errors.Add(propertyName, errors);
            }
            this.OnNavigationPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Looks the name up on the runtime type, so a subclass's properties are found too, and an
        /// unreadable property is validated as null. TryValidateProperty applies that member's
        /// DataAnnotations attributes and adds failures to the list. A valid property thus yields
        /// an empty list, an unknown name yields null, and neither leaves anything cached.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            PropertyInfo pinfo = this.GetType().GetProperty(propertyName);
            object value = null;
            if (pinfo != null)
            {
                if (pinfo.CanRead)
                {
                    value = pinfo.GetValue(this, null);
                }
                System.ComponentModel.DataAnnotations.Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
                return validationResults;
            }
            return null;
        }

        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            var errors = this.ValidateProperty(propertyName);
            this.UpdateError(propertyName, errors);
            return errors;
        }

        /// <summary>
        /// Whole-object message for IDataErrorInfo, read from the cache under the empty key that
        /// GetErrors uses for a null name.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty];  }
        }

        #endregion
        #region IDatabaseEntity implementation
        /// <summary>
        /// Boxes OsId, the same Guid the key guard and Equals rely on.
        /// </summary>
        public object PrimaryKey
        {
            get { return OsId; }
        }
        #endregion
        #region Platform
        /// <summary>
        /// Casts both ways between the enum and PlatformId, so the enum's underlying number is what
        /// gets stored and serialized. The private setter still goes through PlatformId's change
        /// notification.
        /// </summary>
        public PlatformID Platform
        {
            get { return (PlatformID)PlatformId; }
            private set { PlatformId = (int)value; }
        }
        #endregion

        /// <summary>
        /// Private and parameterless, so outside code must supply at least a platform and a
        /// version.
        /// </summary>
        private OperatingSystem() { }

        public OperatingSystem(PlatformID platform, string version, Guid guid) : this(platform, version, null, guid)
        {           
        }        
        /// <summary>
        /// Chains through the three-argument constructor with a fresh random OsId; that constructor
        /// in turn passes a null service pack.
        /// </summary>
        public OperatingSystem(PlatformID platform, string version) : this(platform, version, System.Guid.NewGuid()){ }

        /// <summary>
        /// Only version is checked for null; Name and VersionString stay null until set. The
        /// assignments run through the public setters, so they raise notifications and create the
        /// tracker, and the OsId guard lets the id through only while tracking is off or the state
        /// is Added.
        /// </summary>
        public OperatingSystem(PlatformID platform, string version, string servicePack, Guid guid)
        {
            if (version == null) { throw new ArgumentNullException("version"); }
            this.OsId = guid;
            this.Platform = platform;
            this.VersionNumber = version;
            this.ServicePack = servicePack;
        }

        /// <summary>
        /// Fixed id parsed once at type initialization; any entity holding it as OsId equals every
        /// other that does, since equality compares OsId only.
        /// </summary>
        public static Guid UnknownOsId = Guid.Parse("D6BE88B5-9AAB-4AE3-B2F9-DEF28E694D80");

        #region Equatable<OperatingSystem> Implementation
        /// <summary>
        /// Compares keys only, so two instances with the same OsId but different names or versions
        /// are equal.
        /// </summary>
        public bool Equals(OperatingSystem other)
        {            
            return this.OsId == other.OsId;
        }

        /// <summary>
        /// A null argument goes to object.Equals, which returns false for null. Any other type also
        /// returns false; otherwise the typed key comparison decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj == null) { return base.Equals(obj); }
            if (obj is OperatingSystem == false) return false;

            return this.Equals(obj as OperatingSystem);
        }

        /// <summary>
        /// Hashes the same OsId that Equals compares, so equal instances share a hash; the hash
        /// moves whenever OsId does.
        /// </summary>
        public override int GetHashCode()
        {
            return this.OsId.GetHashCode();
        }
        #endregion        
    }
}
