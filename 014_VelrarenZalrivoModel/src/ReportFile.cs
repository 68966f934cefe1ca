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
    /// Self-tracking record of one generated report file on disk. It belongs to a Report and, when
    /// a job produced it, to that Job; IsReference lets both owners' ReportFiles collections point
    /// back at the same instance.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Job))]
    [KnownType(typeof(Report))]
    public class ReportFile : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties

        [DataMember]
        public Guid ReportFileId
        {
            get { return _reportFileId; }
            set
            {
                if (_reportFileId != value)
                {
                    // ReportFileId is the key. It may change only while untracked or Added, which
                    // is how AddReportFile can still fill in an empty id.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ReportFileId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _reportFileId = value;
                    OnPropertyChanged("ReportFileId");
                }
            }
        }
        private Guid _reportFileId;

        [DataMember]
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                if (_filePath != value)
                {
                    // Relative to the reports directory; readers combine it with that directory or
                    // with the reports address.
                    _filePath = value;
                    OnPropertyChanged("FilePath");
                }
            }
        }
        private string _filePath;

        [DataMember]
        public int ReportFormat
        {
            get { return _reportFormat; }
            set
            {
                if (_reportFormat != value)
                {
                    // The ReportFormat value stored as a number.
                    _reportFormat = value;
                    OnPropertyChanged("ReportFormat");
                }
            }
        }
        private int _reportFormat;

        [DataMember]
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                if (_timestamp != value)
                {
                    // UTC time the file was generated; old files are selected by it.
                    _timestamp = value;
                    OnPropertyChanged("Timestamp");
                }
            }
        }
        private DateTime _timestamp;

        [DataMember]
        public Nullable<Guid> JobId
        {
            get { return _jobId; }
            set
            {
                if (_jobId != value)
                {
                    // Null for a file generated on request rather than by a job. The old key is
                    // recorded first, and a loaded Job with another id is dropped, except while
                    // deserializing.
                    ChangeTracker.RecordOriginalValue("JobId", _jobId);
                    if (!IsDeserializing && Job != null && Job.JobId != value)
                    {
                        Job = null;
                    }
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }
        private Nullable<Guid> _jobId;

        [DataMember]
        public Guid ReportId
        {
            get { return _reportId; }
            set
            {
                if (_reportId != value)
                {
                    // Same rule as JobId, this time for Report.
                    ChangeTracker.RecordOriginalValue("ReportId", _reportId);
                    if (!IsDeserializing && Report != null && Report.ReportId != value)
                    {
                        Report = null;
                    }
                    _reportId = value;
                    OnPropertyChanged("ReportId");
                }
            }
        }
        private Guid _reportId;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Job Job
        {
            get { return _job; }
            set
            {
                if (!ReferenceEquals(_job, value))
                {
                    var previousValue = _job;
                    // The field is assigned before the fixup, so the JobId setter called from the
                    // fixup finds the ids equal and keeps the new reference.
                    _job = value;
                    FixupJob(previousValue);
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
        private Job _job;

        [DataMember]
        public Report Report
        {
            get { return _report; }
            set
            {
                if (!ReferenceEquals(_report, value))
                {
                    var previousValue = _report;
                    _report = value;
                    FixupReport(previousValue);
                    OnNavigationPropertyChanged("Report");
                }
            }
        }
        private Report _report;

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
            // On deletion both references are cleared, so the job and the report stop listing this
            // file.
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
            // Tracking starts after every member is set, so a file received over the wire records
            // later edits but not the values it arrived with.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Both references are nulled, and their fixups take this file out of the Job and Report
        /// ReportFiles collections.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Job = null;
            Report = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Moves this file from the old job's ReportFiles into the new one's. The key follows the
        /// reference; clearing the reference also clears JobId unless skipKeys is set.
        /// </summary>
        private void FixupJob(Job previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ReportFiles.Contains(this))
            {
                previousValue.ReportFiles.Remove(this);
            }

            if (Job != null)
            {
                if (!Job.ReportFiles.Contains(this))
                {
                    Job.ReportFiles.Add(this);
                }
                JobId = Job.JobId;
            }
            else if (!skipKeys)
            {
                JobId = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original drops the entry; any other
                // change records the previous job.
                if (ChangeTracker.OriginalValues.ContainsKey("Job")
                    && ChangeTracker.OriginalValues["Job"] == Job)
                {
                    ChangeTracker.OriginalValues.Remove("Job");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Job", previousValue);
                }
                // A job attached to a tracked file starts tracking too.
                if (Job != null && !Job.ChangeTracker.ChangeTrackingEnabled)
                {
                    Job.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same as FixupJob for the owning report, except that ReportId is not nullable, so
        /// clearing the reference leaves the key as it was.
        /// </summary>
        private void FixupReport(Report previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.ReportFiles.Contains(this))
            {
                previousValue.ReportFiles.Remove(this);
            }

            if (Report != null)
            {
                if (!Report.ReportFiles.Contains(this))
                {
                    Report.ReportFiles.Add(this);
                }
                ReportId = Report.ReportId;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Report")
                    && ChangeTracker.OriginalValues["Report"] == Report)
                {
                    ChangeTracker.OriginalValues.Remove("Report");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Report", previousValue);
                }
                if (Report != null && !Report.ChangeTracker.ChangeTrackingEnabled)
                {
                    Report.StartTracking();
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
            get { return ReportFileId; }
        }

        #endregion
    }
}
