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
    /// Self-tracking latest status of one shield on one node. Snapshots are kept in a cache and
    /// written back in batches, so the tracked state shows which of them changed since the last
    /// write.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Shield))]
    public class ProviderStatusSnapshot : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties

        [DataMember]
        public Guid SnapshotId
        {
            get { return _snapshotId; }
            set
            {
                if (_snapshotId != value)
                {
                    // SnapshotId is the key. It may change only while untracked or Added, so a
                    // stored row keeps its identity.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'SnapshotId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _snapshotId = value;
                    OnPropertyChanged("SnapshotId");
                }
            }
        }
        private Guid _snapshotId;

        [DataMember]
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                if (_nodeId != value)
                {
                    // The node the snapshot belongs to; the in-memory cache is keyed by it.
                    _nodeId = value;
                    OnPropertyChanged("NodeId");
                }
            }
        }
        private Guid _nodeId;

        [DataMember]
        public Guid ShieldId
        {
            get { return _shieldId; }
            set
            {
                if (_shieldId != value)
                {
                    // The old key is recorded before the change. A loaded Shield with another id
                    // would contradict the new key, so it is dropped, except while deserializing.
                    ChangeTracker.RecordOriginalValue("ShieldId", _shieldId);
                    if (!IsDeserializing && Shield != null && Shield.ShieldID != value)
                    {
                        Shield = null;
                    }
                    _shieldId = value;
                    OnPropertyChanged("ShieldId");
                }
            }
        }
        private Guid _shieldId;

        [DataMember]
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                if (_timeStamp != value)
                {
                    // UTC time of the last status report; it is refreshed on every report, even
                    // when the status is unchanged.
                    _timeStamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }
        private DateTime _timeStamp;

        [DataMember]
        public int Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private int _status;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Shield Shield
        {
            get { return _shield; }
            set
            {
                if (!ReferenceEquals(_shield, value))
                {
                    var previousValue = _shield;
                    // The field is assigned before the fixup, so the ShieldId setter called from
                    // the fixup finds the ids equal and keeps the new reference.
                    _shield = value;
                    FixupShield(previousValue);
                    OnNavigationPropertyChanged("Shield");
                }
            }
        }
        private Shield _shield;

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
            // On deletion the Shield reference is cleared.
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
            // Tracking starts after every member is set, so a snapshot received over the wire
            // records later edits but not the values it arrived with.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Only the Shield reference is nulled; ShieldId keeps its value.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Shield = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Shield keeps no list of snapshots, so only the key is kept in step here. Setting Shield
        /// to null leaves ShieldId as it was, which is what lets a cached snapshot drop its Shield
        /// before it is saved.
        /// </summary>
        private void FixupShield(Shield previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (Shield != null)
            {
                ShieldId = Shield.ShieldID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original drops the entry; any other
                // change records the previous shield.
                if (ChangeTracker.OriginalValues.ContainsKey("Shield")
                    && ChangeTracker.OriginalValues["Shield"] == Shield)
                {
                    ChangeTracker.OriginalValues.Remove("Shield");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Shield", previousValue);
                }
                // A shield attached to a tracked snapshot starts tracking too.
                if (Shield != null && !Shield.ChangeTracker.ChangeTrackingEnabled)
                {
                    Shield.StartTracking();
                }
            }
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
            get { return SnapshotId; }
        }

        #endregion
    }
}
