/*
 * Path is a self-tracking entity keyed by PathId that owns two child collections, ScanResults and
 * ProviderResults. Scalar setters raise PropertyChanged and move the shared ObjectChangeTracker to
 * Modified. Edits to either collection pass through a fixup handler that points each child's Path
 * back at this object and, once tracking is on, records the addition or removal. Deserialization
 * suspends the fixups and switches tracking on at the end. Validation results are kept per
 * property name and read back through the IDataErrorInfo indexer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProviderResult))]
    [KnownType(typeof(ScanResult))]
    public partial class Path : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        private Guid _pathId;
        private string _name;
        private TrackableCollection<ScanResult> _scanResults;
        private TrackableCollection<ProviderResult> _providerResults;
        private ObjectChangeTracker _changeTracker;
        /// <summary>
        /// Created on first use by Errors; holds only non-empty result sets, keyed by property
        /// name.
        /// </summary>
        private Dictionary<string, IEnumerable<ValidationResult>> _errors;

        [DataMember]
        public Guid PathId
        {
            get { return _pathId; }
            set
            {
                // Assigning the current value does nothing, so no event fires and the state stays
                // as it was.
                if (_pathId != value)
                {
                    // The key is frozen only while tracking is on and the object is not Added: a
                    // tracked Unchanged Path throws here, while an untracked or newly Added one
                    // accepts the new id.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PathId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pathId = value;
                    OnPropertyChanged("PathId");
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
        public TrackableCollection<ScanResult> ScanResults
        {
            get
            {
                // Created lazily with the fixup handler already attached, so items added through
                // the getter get their back-reference set.
                if (_scanResults == null)
                {
                    _scanResults = new TrackableCollection<ScanResult>();
                    _scanResults.CollectionChanged += FixupScanResults;
                }
                return _scanResults;
            }
            set
            {
                // Reference comparison: reassigning the same collection instance is a no-op, even
                // while tracking is on.
                if (!ReferenceEquals(_scanResults, value))
                {
                    // While tracking is on the whole collection cannot be swapped; callers add or
                    // remove items instead, so each change is recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_scanResults != null)
                    {
                        // Detach from the old collection so later edits to it no longer touch this
                        // Path.
                        _scanResults.CollectionChanged -= FixupScanResults;
                    }
                    _scanResults = value;
                    if (_scanResults != null)
                    {
                        _scanResults.CollectionChanged += FixupScanResults;
                    }
                    OnNavigationPropertyChanged("ScanResults");
                }
            }
        }

        [DataMember]
        public TrackableCollection<ProviderResult> ProviderResults
        {
            get
            {
                if (_providerResults == null)
                {
                    _providerResults = new TrackableCollection<ProviderResult>();
                    _providerResults.CollectionChanged += FixupProviderResults;
                }
                return _providerResults;
            }
            set
            {
                if (!ReferenceEquals(_providerResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged -= FixupProviderResults;
                    }
                    _providerResults = value;
                    if (_providerResults != null)
                    {
                        _providerResults.CollectionChanged += FixupProviderResults;
                    }
                    OnNavigationPropertyChanged("ProviderResults");
                }
            }
        }

        /// <summary>
        /// Added and Deleted are kept as they are; any other state becomes Modified, then the event
        /// fires. UpdateError also comes through here, so recording validation results moves an
        /// Unchanged Path to Modified.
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
        /// Used for collection swaps: subscribers are told, but the tracker state is left
        /// untouched.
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
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Move the state-change subscription from the old tracker to the new one, so only
                // the current tracker can trigger the clearing of collections.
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
        /// When the state is about to become Deleted, both child collections are emptied.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; the fixup handlers
        /// return early meanwhile, so serializer-filled collections neither rewrite item.Path nor
        /// record changes.
        /// </summary>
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
            // Tracking is on after every deserialization, so from then on key changes throw unless
            // the state is Added, and collections cannot be replaced.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            ScanResults.Clear();
            ProviderResults.Clear();
        }

        private void FixupScanResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ScanResult item in e.NewItems)
                {
                    // The back-reference is set for every added item, whether or not tracking is
                    // on.
                    item.Path = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child not yet tracked is started, so its own later edits are recorded
                        // too.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ScanResults", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ScanResult item in e.OldItems)
                {
                    // Only clear the back-reference if it still points here; if the item already
                    // belongs to another Path, nulling it would detach it from that parent.
                    if (ReferenceEquals(item.Path, this))
                    {
                        item.Path = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The removal is recorded even when the item's Path pointed elsewhere.
                        ChangeTracker.RecordRemovalFromCollectionProperties("ScanResults", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as FixupScanResults, applied to ProviderResults items.
        /// </summary>
        private void FixupProviderResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ProviderResult item in e.NewItems)
                {
                    item.Path = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ProviderResults", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProviderResult item in e.OldItems)
                {
                    if (ReferenceEquals(item.Path, this))
                    {
                        item.Path = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ProviderResults", item);
                    }
                }
            }
        }

        public bool HasErrors
        {
            // Since UpdateError stores only non-empty result sets, any entry means at least one
            // property failed.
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
        /// Returns the first message stored for the named property, or null when none; with two
        /// results stored for Name, this["Name"] gives the first one's ErrorMessage.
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
        /// Replaces rather than merges: the old entry is removed, and a new one is added only if
        /// the results are non-null and non-empty, so null or an empty list clears the property.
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
        /// Looks the property up by name through reflection and runs its DataAnnotations attributes
        /// via Validator.TryValidateProperty. A name with no public property gives null, which
        /// UpdateError treats as no errors; a property without a getter is validated with a null
        /// value.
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
        /// Validates and stores the outcome in one step, so Errors and HasErrors reflect the latest
        /// run.
        /// </summary>
        private IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            IEnumerable<ValidationResult> results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

        /// <summary>
        /// Reads the entry stored under the empty string, so it gives a message only when results
        /// were stored under that key.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this[string.Empty]; }
        }
    }
}
