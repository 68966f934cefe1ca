/*
 * Self-tracking data-contract entity recording one login attempt: an integer key, optional user
 * and node Guids, the user name, a success flag, the attempt time and a reason. Each setter
 * ignores an equal value; otherwise it calls OnPropertyChanged, which moves a lazily created
 * change tracker to Modified (except from Added or Deleted) and then notifies subscribers. The
 * tracker calls back through HandleObjectStateChanging, which runs an empty, overridable cleanup
 * hook when the entity is deleted. Tracking starts once deserialization completes, and validation
 * results from DataAnnotations attributes are stored per property name and exposed through
 * IDataErrorInfo.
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
    /// IsReference keeps object identity during serialization: an instance reached twice is written
    /// once and referenced afterwards.
    /// </summary>
    [DataContract(IsReference=true)]
    public class LoginAuditTrail: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        private int _id;
        private Nullable<System.Guid> _userId;
        private string _userName;
        private bool _success;
        private System.DateTime _attemptDateTime;
        private string _reason;
        private Nullable<System.Guid> _nodeId;
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Id is the key. For example, on a tracked Modified entity, setting Id from 5 to 6
                // throws, while setting it to 5 again does nothing. Outside tracking, or in the
                // Added state, any value is accepted.
                if(_id != value)
                {
                    if(ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Id' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        [DataMember]
        public Nullable<System.Guid> UserId
        {
            get { return _userId; }
            set
            {
                // The lifted nullable comparison treats null to null as unchanged and null to any
                // Guid as a change.
                if(_userId != value)
                {
                    _userId = value;
                    OnPropertyChanged("UserId");
                }
            }
        }
        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set
            {
                // String inequality compares contents, so an equal string from another source
                // raises no notification. Null and the empty string count as different.
                if(_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }
        [DataMember]
        public bool Success
        {
            get { return _success; }
            set
            {
                if(_success != value)
                {
                    _success = value;
                    OnPropertyChanged("Success");
                }
            }
        }
        [DataMember]
        public System.DateTime AttemptDateTime
        {
            get { return _attemptDateTime; }
            set
            {
                if(_attemptDateTime != value)
                {
                    _attemptDateTime = value;
                    OnPropertyChanged("AttemptDateTime");
                }
            }
        }
        [DataMember]
        public string Reason
        {
            get { return _reason; }
            set
            {
                if(_reason != value)
                {
                    _reason = value;
                    OnPropertyChanged("Reason");
                }
            }
        }
        [DataMember]
        public Nullable<System.Guid> NodeId
        {
            get { return _nodeId; }
            set
            {
                if(_nodeId != value)
                {
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
    
    	/// <summary>
    	/// Leaves every field at its default and creates no tracker; one appears the first time
    	/// ChangeTracker is read.
    	/// </summary>
    	public LoginAuditTrail()
    	{
    	}
    
        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so a new or deleted entity keeps
        /// its pending insert or delete. Touching ChangeTracker here can itself create the tracker.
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
        /// Only notifies subscribers; the tracker state is not changed by navigation updates.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit implementation: callers subscribe through an INotifyPropertyChanged reference,
        /// and the handlers are kept in the private _propertyChanged event.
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
                // Hooking the handler at creation means an entity that never had a tracker
                // assigned still reacts to deletion.
                if(_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooking before replacing stops the old tracker from calling this entity. A
                // null assignment leaves the field empty until the getter builds a new tracker.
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
            // Only the transition into Deleted runs ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// The serializer does not run the constructor. This flag marks the period in which members
        /// are being assigned and stays true until OnDeserializedMethod clears it.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // All members, including ChangeTracker, have been read by now. Enabling tracking here
            // makes later edits tracked and the key rule on Id apply.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Empty in this class; derived types may override it to release related objects on delete.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
        public bool HasErrors
        {
            get
            {
                // Only non-empty result sequences are ever stored, so a non-zero entry count means
                // at least one property failed.
                return Errors.Values.Count > 0;
            }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get
            {
                // The dictionary is created on first access. HasErrors therefore never sees null,
                // even for an entity built by deserialization.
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
                // Reads the entry under the empty key through the indexer; it is null unless
                // results were stored under that key.
                return this[string.Empty];
            }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified column name.
        /// </summary>
        public string this[string columnName]
        {
            // Gives the first error message for the name, or null when nothing is stored. A null
            // name makes the dictionary lookup throw.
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
        /// Removal comes before the optional Add, so a property that validates cleanly loses its
        /// old entry. HasErrors is raised every time, and that notification also marks the entity
        /// Modified unless it is Added or Deleted.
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
            // The runtime type is inspected, so derived-class properties are validated too. An
            // unknown name returns null, not an empty list. An unreadable property is checked as
            // the value null against its DataAnnotations attributes, and each failure is added to
            // errors.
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
            // Runs validation and stores the outcome. A null result for an unknown name clears any
            // entry under that name and still raises HasErrors.
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        public object PrimaryKey 
        { 
            // The int Id is boxed as object for IDatabaseEntity.
            get { return Id; } 
        } 
    }
}
