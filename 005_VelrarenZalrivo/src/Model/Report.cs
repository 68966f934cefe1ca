/*
 * Describes a report definition (names, template path, optional lifetime, data source key) as a
 * self-tracking entity that owns a collection of ReportFile items. Primitive setters ignore equal
 * values, then OnPropertyChanged marks the ObjectChangeTracker Modified and raises PropertyChanged
 * and ErrorsChanged. Adding or removing ReportFile items runs FixupReportFiles, which sets or
 * clears each item's Report back-reference and records the change while tracking is on. Validation
 * runs on demand through GetErrors and is cached for HasErrors and the indexer, and reports sort
 * by Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference=true keeps object identity in the serialized graph, so a report and its files
    /// that refer back to it are written once; KnownType lets ReportFile appear in that graph.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(ReportFile))]
    public class Report: IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity, INotifyDataErrorInfo, IComparable<Report>, IComparable
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property: once tracking is on, it can change only in the Added state; the check runs
        /// before the write, so a rejected value leaves the old key.
        /// </summary>
        [DataMember]
        public System.Guid ReportId
        {
            get { return _reportId; }
            set
            {
                if (_reportId != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ReportId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _reportId = value;
                    OnPropertyChanged("ReportId");
                }
            }
        }
        private System.Guid _reportId;
    
        /// <summary>
        /// Strings compare by value with !=, so assigning an equal string raises nothing and leaves
        /// the state as it was.
        /// </summary>
        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }
        private string _displayName;
    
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
        private string _name;
    
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        [DataMember]
        public string TemplatePath
        {
            get { return _templatePath; }
            set
            {
                if (_templatePath != value)
                {
                    _templatePath = value;
                    OnPropertyChanged("TemplatePath");
                }
            }
        }
        private string _templatePath;
    
        /// <summary>
        /// Lifted comparison on the nullable: null to null counts as equal, and null to any
        /// TimeSpan as a change; for example, null then TimeSpan.Zero marks the object Modified.
        /// </summary>
        [DataMember]
        public Nullable<System.TimeSpan> Lifetime
        {
            get { return _lifetime; }
            set
            {
                if (_lifetime != value)
                {
                    _lifetime = value;
                    OnPropertyChanged("Lifetime");
                }
            }
        }
        private Nullable<System.TimeSpan> _lifetime;
    
        [DataMember]
        public string DataSourceKey
        {
            get { return _dataSourceKey; }
            set
            {
                if (_dataSourceKey != value)
                {
                    _dataSourceKey = value;
                    OnPropertyChanged("DataSourceKey");
                }
            }
        }
        private string _dataSourceKey;

        #endregion



        #region Navigation Properties

        /// <summary>
        /// Created on first read with FixupReportFiles attached, so items added to the default
        /// collection set their back-reference without extra setup.
        /// </summary>
        [DataMember]
        public TrackableCollection<ReportFile> ReportFiles
        {
            get
            {
                if (_reportFiles == null)
                {
                    _reportFiles = new TrackableCollection<ReportFile>();
                    _reportFiles.CollectionChanged += FixupReportFiles;
                }
                return _reportFiles;
            }
            // Replacing the collection is allowed only while tracking is off, for instance while
            // the serializer fills the object before OnDeserializedMethod. The handler moves from
            // the old collection to the new one, so edits to a discarded collection no longer
            // reach this report.
            set
            {
                if (!ReferenceEquals(_reportFiles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    
                    if (_reportFiles != null)
                    {
                        _reportFiles.CollectionChanged -= FixupReportFiles;
                    }
                    _reportFiles = value;
                    if (_reportFiles != null)
                    {
                        _reportFiles.CollectionChanged += FixupReportFiles;
                    }
                    OnNavigationPropertyChanged("ReportFiles");
                }
            }
        }
        private TrackableCollection<ReportFile> _reportFiles;

        #endregion
    
        /// <summary>
        /// State moves to Modified only from states other than Added and Deleted. ErrorsChanged is
        /// raised for every name except IsValid and HasErrors, which prompts bound views to call
        /// GetErrors.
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

            if(propertyName == "IsValid" || propertyName == "HasErrors") return;
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged only and leaves the tracker state and ErrorsChanged alone;
        /// UpdateError uses it for HasErrors.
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

        #region ChangeTracking
    
        /// <summary>
        /// Runs when the report is about to become Deleted; how each removed file reaches
        /// FixupReportFiles depends on the notification Clear raises on TrackableCollection.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            ReportFiles.Clear();
        }

        /// <summary>
        /// Created on first read and subscribed so that a move to Deleted clears the files. The
        /// setter moves the subscription to the new tracker, and null leaves none until the next
        /// read.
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
        private ObjectChangeTracker _changeTracker;
        
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        

        /// <summary>
        /// An implementation of INotifyPropertyChanged will usually call handlers
        /// hooked up to the PropertyChanged event whenever a property value is set.
        /// Normally, we do not want it to behave this way when the object's properties
        /// are set from deserialization, so we set this flag and check it in On[Property]Changing.
        /// After deserialization, it is the responsibility of the ObjectContext or ObjectSet 
        /// to which the object is attached to set this back to false.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Invoked by the data contract serializer before members are set; while the flag is up,
        /// FixupReportFiles returns at once.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Clears the flag and turns tracking on; from here a ReportId change throws unless the
        /// state is Added, and ReportFiles can no longer be replaced.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// For each added item it points the item's Report at this report, starts the item's
        /// tracking if needed, and records the addition. For each removed item it clears the
        /// back-reference and records the removal. Nothing is done during deserialization.
        /// </summary>
        private void FixupReportFiles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (ReportFile item in e.NewItems)
                {
                    item.Report = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("ReportFiles", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (ReportFile item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another report keeps its new owner.
                    if (ReferenceEquals(item.Report, this))
                    {
                        item.Report = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("ReportFiles", item);
                    }
                }
            }
        }

        #endregion

        #region IDataErrorInfo Members
        protected void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #region INotifyDataErrorInfo Members
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Validates on each call. A null name becomes the empty string, which matches no property,
        /// so ValidateProperty returns null and any cached entry for that key is removed.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return ValidatePropertyInternal(propertyName ?? string.Empty);
        }

        /// <summary>
        /// True when any property has a non-empty cached result; only properties already checked
        /// through GetErrors count.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Count > 0; }
        }

        private Dictionary<string, IEnumerable<ValidationResult>> _errors;
        private Dictionary<string, IEnumerable<ValidationResult>> Errors
        {
            get { return _errors ?? (_errors = new Dictionary<string, IEnumerable<ValidationResult>>()); }
        }
        #endregion
        #region IDataErrorInfo Members
        /// <summary>
        /// Reads only the cache and returns the first message for the name, or null when none is
        /// stored.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                IEnumerable<ValidationResult> errorsForName;
                Errors.TryGetValue(columnName, out errorsForName);
                return errorsForName == null ? null : errorsForName.Select(e => e.ErrorMessage).FirstOrDefault();
            }
        }

        /// <summary>
        /// Removes the old entry, then stores the new results only if there is at least one, so an
        /// empty result clears the property's errors.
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
        /// Runs the data-annotation attributes of the named public property through
        /// Validator.TryValidateProperty. A known name yields a list, empty when valid; an unknown
        /// name yields null.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> ValidateProperty(string propertyName)
        {
            var result = new List<ValidationResult>();
            var property = GetType().GetProperty(propertyName);
            object value = null;
            if (property != null)
            {
                if (property.CanRead)
                {
                    value = property.GetValue(this, null);
                }
                Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, result);
                return result;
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
        /// Read from the empty-string key, which the base ValidateProperty never fills, so this
        /// returns null unless an override does.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                return this[string.Empty];
            }
        }

        #endregion
        #endregion

         #region IDatabaseEntity Members
        /// <summary>
        /// Exposes ReportId boxed as the IDatabaseEntity key.
        /// </summary>
        public object PrimaryKey
        {
            get { return ReportId; }
        }
         #endregion
        /// <summary>
        /// Orders by Name with the culture-sensitive string comparison; this Name must be non-null,
        /// and a null other.Name sorts first.
        /// </summary>
        public int CompareTo(Report other)
        {
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Any object that is not a Report, null included, compares as equal (0).
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Report)
                return CompareTo(obj as Report);

            return 0;
        }
    }
}
