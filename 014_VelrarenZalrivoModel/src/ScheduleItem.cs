/*
 * Holds one self-tracking schedule entry for a Job and decides when that job is due to run. Each
 * primitive setter raises its change through OnPropertyChanged, which marks the tracker Modified
 * unless the item is Added or Deleted. Setting Job runs FixupJob, which keeps the job's
 * ScheduleItems collection and the JobId foreign key in step with the reference. The
 * TimePreference, Days, Months and Reoccurence properties are typed views over the stored
 * SystemTime and integer fields. CanExecute compares UTC now with the window from CurrentStartTime
 * to CurrentStartTime plus Span, and moves StartTime forward through NextPeriod and
 * FindPossibleStartTime; UpdateLastExecution then records the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// IsReference makes the data contract serializer keep object identity, so the Job and
    /// ScheduleItem references that point at each other are written once and not followed in a
    /// loop.
    /// </summary>
    [DataContract( IsReference = true ),
     KnownType( typeof( Job ) )]
    public class ScheduleItem : IObjectWithChangeTracker, INotifyPropertyChanged, IDataErrorInfo, IDatabaseEntity
    {
        #region Primitive Properties
    
        [DataMember]
        public global::System.Guid ItemId
        {
            get { return _itemId; }
            set
            {
                if (_itemId != value)
                {
                    // The key may change freely before tracking is enabled or while the item is
                    // still Added; once it is tracked in any other state, a new ItemId throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ItemId' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _itemId = value;
                    OnPropertyChanged("ItemId");
                }
            }
        }
        private global::System.Guid _itemId;
    
        [DataMember]
        public global::System.Guid JobId
        {
            get { return _jobId; }
            set
            {
                if (_jobId != value)
                {
                    // The old key is recorded before it is overwritten, so the tracker can still
                    // report the value this item had before the change.
                    ChangeTracker.RecordOriginalValue("JobId", _jobId);
                    // While deserializing, Job and JobId are restored one after another, so the
                    // mismatch check is skipped to keep a restored Job reference.
                    if (!IsDeserializing)
                    {
                        // A Job whose key no longer matches is detached. Its FixupJob pass leaves
                        // JobId untouched when Job is null, so this setter is not re-entered.
                        if (Job != null && Job.JobId != value)
                        {
                            Job = null;
                        }
                    }
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }
        private global::System.Guid _jobId;
    
        [DataMember]
        public global::System.DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }
        private global::System.DateTime _startTime;
    
        [DataMember]
        public global::System.TimeSpan Span
        {
            get { return _span; }
            set
            {
                if (_span != value)
                {
                    _span = value;
                    OnPropertyChanged("Span");
                }
            }
        }
        private global::System.TimeSpan _span;
    
        [DataMember]
        public Nullable<global::System.Boolean> SystemTime
        {
            get { return _systemTime; }
            set
            {
                if (_systemTime != value)
                {
                    _systemTime = value;
                    OnPropertyChanged("SystemTime");
                }
            }
        }
        private Nullable<global::System.Boolean> _systemTime;
    
        [DataMember]
        public Nullable<global::System.DateTime> LastExecution
        {
            get { return _lastExecution; }
            set
            {
                if (_lastExecution != value)
                {
                    _lastExecution = value;
                    OnPropertyChanged("LastExecution");
                }
            }
        }
        private Nullable<global::System.DateTime> _lastExecution;
    
        [DataMember]
        public Nullable<global::System.Int32> EntryType
        {
            get { return _entryType; }
            set
            {
                if (_entryType != value)
                {
                    _entryType = value;
                    OnPropertyChanged("EntryType");
                }
            }
        }
        private Nullable<global::System.Int32> _entryType;
    
        [DataMember]
        public Nullable<global::System.Int64> ReoccurenceMask
        {
            get { return _reoccurenceMask; }
            set
            {
                if (_reoccurenceMask != value)
                {
                    _reoccurenceMask = value;
                    OnPropertyChanged("ReoccurenceMask");
                }
            }
        }
        private Nullable<global::System.Int64> _reoccurenceMask;
    
        [DataMember]
        public Nullable<global::System.Boolean> Deleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    _deleted = value;
                    OnPropertyChanged("Deleted");
                }
            }
        }
        private Nullable<global::System.Boolean> _deleted;
    
        /// <summary>
        /// Both this initializer and the parameterless constructor start DayOfMonth at 1, which is
        /// the value an item keeps when built through the constructor that takes a Job.
        /// </summary>
        private int _dayOfMonth = 1;
        [DataMember]
        public int DayOfMonth
        {
            get { return _dayOfMonth; }
            set
            {
                if (_dayOfMonth != value)
                {
                    _dayOfMonth = value;
                    OnPropertyChanged("DayOfMonth");
                }
            }
        }
        /// <summary>
        /// Stored form of the Days flags. Days reads and writes through it by a plain cast.
        /// </summary>
        [DataMember]
        public int DaysInt
        {
            get { return _daysInt; }
            set
            {
                if (_daysInt != value)
                {
                    _daysInt = value;
                    OnPropertyChanged("DaysInt");
                }
            }
        }
        private int _daysInt;
    
        /// <summary>
        /// Stored form of Months, kept as an integer in the same way as DaysInt.
        /// </summary>
        [DataMember]
        public int MonthsInt
        {
            get { return _monthsInt; }
            set
            {
                if (_monthsInt != value)
                {
                    _monthsInt = value;
                    OnPropertyChanged("MonthsInt");
                }
            }
        }
        private int _monthsInt;
    
        /// <summary>
        /// Stored form of Reoccurence. A number that matches no ReoccurencePattern member makes
        /// CanExecute and NextPeriod throw.
        /// </summary>
        [DataMember]
        public int ReoccurenceInt
        {
            get { return _reoccurenceInt; }
            set
            {
                if (_reoccurenceInt != value)
                {
                    _reoccurenceInt = value;
                    OnPropertyChanged("ReoccurenceInt");
                }
            }
        }
        private int _reoccurenceInt;
    
        [DataMember]
        public bool IsSystemManaged
        {
            get { return _isSystemManaged; }
            set
            {
                if (_isSystemManaged != value)
                {
                    _isSystemManaged = value;
                    OnPropertyChanged("IsSystemManaged");
                }
            }
        }
        private bool _isSystemManaged;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Job Job
        {
            get { return _job; }
            set
            {
                // Only a different instance counts as a change, so assigning an equal but separate
                // Job still runs the fixup.
                if (!ReferenceEquals(_job, value))
                {
                    // The old job is kept so FixupJob can take this item out of that job's
                    // ScheduleItems.
                    var previousValue = _job;
                    _job = value;
                    FixupJob(previousValue);
                    OnNavigationPropertyChanged("Job");
                }
            }
        }
        private Job _job;

        #endregion

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // An Added item stays Added and a Deleted item stays Deleted when a property changes.
            // Only Unchanged or Modified items become Modified.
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
        /// Unlike OnPropertyChanged, this leaves the tracker state alone. A Job change marks the
        /// item Modified only through the JobId assignment in FixupJob.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is exposed only through INotifyPropertyChanged, and handlers are stored on the
        /// private event that both notify methods raise.
        /// </summary>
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
                // The tracker is created on first read and subscribed at once, so a deleted state
                // always clears navigation, even on an item that was never given a tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved from the old tracker to the new one, so a replaced tracker
                // can no longer clear this item's Job.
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
            // A move to Deleted sets Job to null. Through FixupJob this also removes the item from
            // that job's ScheduleItems.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

		/// <summary>
		/// This matches the ObjectStateChanging handler signature, so it can be attached to another
		/// object's tracker; once that object moves to Deleted, this item is marked deleted as
		/// well.
		/// </summary>
		internal void HandleCascadeDelete(object sender, Velraren.Zalrivo.Model.ObjectStateChangingEventArgs e)
		{
			if (e.NewState == Velraren.Zalrivo.Model.ObjectState.Deleted)
			{
				this.MarkAsDeleted();
			}
		}

		#endregion
		#region Deserialization Methods
		
		protected bool IsDeserializing { get; private set; }

		[OnDeserializing]
    	public void OnDeserializingMethod(StreamingContext context)
    	{
    		// Set before any member is read, so the JobId check and FixupJob stay inactive while
    		// fields arrive.
    		IsDeserializing = true;
    	}
    
    	[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context)
		{
			IsDeserializing = false;
			// Tracking is switched on only after every member is restored, so filling in the
			// fields is not recorded as a change.
			ChangeTracker.ChangeTrackingEnabled = true;
		}
		#endregion
		#region Navigation Fixup
	
		protected virtual void ClearNavigationProperties()
		{
		    Job = null;
		}
    
		// This entity type has a mapped set of navigation properties. Attach/detach the entity
		// being attached/detached to/from the other related entity and set the foreign key.
		// Attaching and detaching results in property change notifications that will perform
		// Associate and Unassociate operations.
    	private void FixupJob(Job previousValue)
    	{
    		// During deserialization both ends of the relation are restored from the stream, so no
    		// collection or key is touched.
    		if (IsDeserializing) return;
			if (previousValue != null && previousValue.ScheduleItems.Contains(this))
    		{
    			previousValue.ScheduleItems.Remove(this);
    		}
    		
    		if (Job != null)
    		{
    			// The Contains check keeps the item from being listed twice when the job's
    			// collection already holds it.
    			if (!Job.ScheduleItems.Contains(this))
    			{
    				Job.ScheduleItems.Add(this);
    			}
    			// JobId takes the job's key. Because the values now match, the JobId setter does
    			// not clear Job again.
    			JobId = Job.JobId;
    		}

			if (ChangeTracker.ChangeTrackingEnabled)
			{
				// Setting Job back to the instance stored as its original value removes that
				// entry, so the reference no longer counts as changed. Any other change passes the
				// previous job to RecordOriginalValue.
				if (ChangeTracker.OriginalValues.ContainsKey("Job") && ChangeTracker.OriginalValues["Job"] == Job)
				{
					ChangeTracker.OriginalValues.Remove("Job");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("Job", previousValue);
				}
				// A newly attached job that is not yet tracked starts tracking, so its later
				// changes are recorded too.
				if (Job != null && !Job.ChangeTracker.ChangeTrackingEnabled)
				{
					Job.StartTracking();
				}
			}
    	}

		#endregion

		public bool HasErrors
		{
			// Errors holds only properties with at least one result, so this is true whenever any
			// property currently has errors.
			get { return Errors.Values.Count > 0; }
		}

		/// <summary>
		/// Maps a property name to its latest validation results. It is created lazily by the
		/// Errors property below.
		/// </summary>
		Dictionary<string, IEnumerable<ValidationResult>> _errors;
		Dictionary<string, IEnumerable<ValidationResult>> Errors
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

		public string this[string columnName]
		{
			get
			{
				IEnumerable<ValidationResult> errors;
				Errors.TryGetValue(columnName, out errors);
				if (errors == null) return null;
				// Only the first message is returned. A property with no entry gives null, which
				// IDataErrorInfo treats as no error.
				return errors.Select(e => e.ErrorMessage).FirstOrDefault();
			}
		}

		void UpdateError(string propertyName, IEnumerable<ValidationResult> errors)
		{
			// The old entry is always dropped. A new one is stored only when the results are not
			// null and not empty, so a clean validation clears the property.
			bool hasErrors = Errors.ContainsKey(propertyName);
			if (hasErrors)
			{
				Errors.Remove(propertyName);
			}
			if (errors != null && errors.Count() > 0)
			{
				Errors.Add(propertyName, errors);
			}
			// Raising HasErrors goes through OnPropertyChanged, so validation alone can mark an
			// Unchanged item as Modified.
			OnPropertyChanged("HasErrors");
		}
		
		protected virtual IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> ValidateProperty(string propertyName)
		{
			List<ValidationResult> validationResults = new List<ValidationResult>();
			
			// The property is found by name among public instance properties. An unknown name
			// gives null rather than an empty list.
			PropertyInfo propertyInfo = GetType().GetProperty(propertyName);
			object value = null;
			if (propertyInfo != null)
			{
				if (propertyInfo.CanRead)
				{
					value = propertyInfo.GetValue(this, null);
				}
				// Validator checks the value against the data annotation attributes on that
				// member. A property that cannot be read is validated with a null value.
				Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, validationResults);
				return validationResults;
			}
			return null;
		}
		
        IEnumerable<ValidationResult> ValidatePropertyInternal(string propertyName)
        {
            // This is the step that both validates and stores the outcome, so the indexer and
            // HasErrors reflect it.
            var results = ValidateProperty(propertyName);
            UpdateError(propertyName, results);
            return results;
        }

		string IDataErrorInfo.Error
		{
			// Item-wide errors are read from the empty-string key. ValidateProperty finds no
			// property by that name and returns null, so only a direct UpdateError call could fill
			// that key.
			get { return this[string.Empty]; }
		}

        public object PrimaryKey
        {
            get { return ItemId; }
        }

		/// <summary>
		/// The new item gets a fresh Guid and a LastExecution of DateTime.MinValue, so its first
		/// window is not treated as already run.
		/// </summary>
		public ScheduleItem(Job job, DateTime startTime, ReoccurencePattern pattern)
				: this(job, Guid.NewGuid(), startTime, DateTime.MinValue, pattern)
		{ }

        /// <summary>
        /// This uses the one-hour DefaultDuration, the System time preference and a mask of zero
        /// for days and months.
        /// </summary>
        public ScheduleItem( Job job, Guid id, DateTime startTime, DateTime lastExecution, ReoccurencePattern pattern )
            : this(job, id, startTime, DefaultDuration, lastExecution, pattern, true, 0)
        { }

        public ScheduleItem(
            Job job, Guid id, DateTime startTime, TimeSpan duration, DateTime lastExecution, ReoccurencePattern pattern , bool systemTime, long mask)
        {
            if (job == null)
                throw new ArgumentNullException("job", "Scheduler data item must be created along with a job.");

            // An empty Guid is replaced, so every item created here has a non-empty key.
            ItemId = id == Guid.Empty ? Guid.NewGuid() : id;
            StartTime = startTime;
            LastExecution = lastExecution;
            Reoccurence = pattern;
            Span = duration;
            TimePreference = systemTime ? Model.TimePreference.System : Model.TimePreference.Server;
            // The single mask value holds both the week days and the months; the two extension
            // methods read each part out of it.
            Days = mask.GetDaysOfWeek();
            Months = mask.GetMonths();
        }

		[DataMember]
        public TimePreference? TimePreference
        {
            // true reads as System, false as Server, and null as no preference.
            get { return this.SystemTime.HasValue ? ((bool)this.SystemTime ? Model.TimePreference.System : Model.TimePreference.Server) : (TimePreference?)null; }
            set 
			{
				if (value.HasValue)
				{
					// Only the stored SystemTime changes value here. TimePreference is still
					// announced even when SystemTime was already equal.
					this.SystemTime = value == Model.TimePreference.System;
				}
				else
				{
					this.SystemTime = null;
				}
				
				OnPropertyChanged("TimePreference");
			}
        }

		[DataMember]
        public DaysOfWeek Days
        {
            get { return (DaysOfWeek)this.DaysInt; }
            set
            {
				// Days is announced on every set, while DaysInt announces only when the number
				// actually differs.
				this.DaysInt = (int)value;
				OnPropertyChanged("Days");
			}
        }

        [DataMember]
        public MonthsEnum Months
        {
            get { return (MonthsEnum)this.MonthsInt; }
            set
            {
                this.MonthsInt = (int)value;
                OnPropertyChanged("Months");
            }
        }

        [DataMember]
        public ReoccurencePattern Reoccurence
        {
            get { return (ReoccurencePattern)this.ReoccurenceInt; }
            set
            {
                this.ReoccurenceInt = (int)value;
                OnPropertyChanged("Reoccurence");
            }
        }
		
		/// <summary>
        /// Default length of a job execution; one hour.
        /// </summary>
        public static TimeSpan DefaultDuration = new TimeSpan(1, 0, 0);

		private DateTime CurrentStartTime
		{
			get
			{
				// The stored value is raised to StartTime whenever it falls behind, so this never
				// reads earlier than StartTime. For example, a stored 08:00 with a StartTime of
				// 10:00 becomes 10:00.
				if (_currentStartTime < this.StartTime)
					_currentStartTime = this.StartTime;

				return _currentStartTime == DateTime.MinValue ? this.StartTime : _currentStartTime;
			}
			set
			{
				_currentStartTime = value;
			}
		}
		/// <summary>
		/// This field is not a data member, so it returns to its default after serialization and
		/// CurrentStartTime then equals StartTime.
		/// </summary>
		private DateTime _currentStartTime;		

        /// <summary>
        /// Creates new scheduler data item from start time and duration.
        /// </summary>
        public ScheduleItem(DateTime startTime, TimeSpan duration)
            : this()
        {
            this.Span = duration;
            this.StartTime = startTime;
        }

        public ScheduleItem()
        {
            // A fresh key and a MinValue LastExecution make a new one-off item runnable once its
            // window opens.
            ItemId = Guid.NewGuid();
            LastExecution = DateTime.MinValue;
            Reoccurence = ReoccurencePattern.Once;
            DayOfMonth = 1;
        }

        /// <summary>
        /// Determines whether this schedule is due for execution now.
        /// </summary>
        public bool CanExecute()
        {
            // Items with Deleted set to true are never due. A null value does not count as
            // deleted.
            if (this.Deleted == true)
                return false;

            this.StartTracking();

			// Immediatelly is due on every call, whatever the time. UpdateLastExecution turns it
			// into Once after a run.
			if (Reoccurence == ReoccurencePattern.Immediatelly)
				return true;

			var now = DateTime.UtcNow;
			var end = CurrentStartTime.Add(Span);

			// A closed window on a repeating item jumps ahead. For example, Daily at Mon 10:00
			// with a 1h Span, checked on Wed 12:30, moves StartTime to Thu 10:00 and the window
			// becomes Thu 10:00 to 11:00.
			if (end < now && Reoccurence != Model.ReoccurencePattern.Once)
			{
				StartTime = this.NextPeriod();
				end = CurrentStartTime.Add(Span);
			}

			// Inside the window, the item runs once. A LastExecution of 10:05 in a 10:00 to 11:00
			// window gives false, and one from the day before gives true.
			if (CurrentStartTime < now && now < end)
			{
				if (CurrentStartTime <= LastExecution) return false;
				return (LastExecution ?? DateTime.MinValue) < StartTime;
			}

			// Outside the window, Once and Daily never report due. Daily only moves both start
			// times ahead by 24 hours after its window has closed.
			switch (Reoccurence)
			{
				case ReoccurencePattern.Once:
					return false;
				case ReoccurencePattern.Daily:
					if (end < now)
					{
						CurrentStartTime = CurrentStartTime.AddHours(24);
						StartTime = StartTime.AddHours(24);
					}
					return false;

				case ReoccurencePattern.Weekly:
					if (end < now)
					{
						CurrentStartTime = FindPossibleStartTime();
						// The new start is adopted into StartTime only when it falls on a
						// different day of the year.
						if (CurrentStartTime.DayOfYear != StartTime.DayOfYear)
							StartTime = CurrentStartTime;
					}

					end = CurrentStartTime.Add(Span);

					// A weekly item is due inside its window if it has not run since
					// CurrentStartTime. Otherwise it is due whenever now is at or past
					// CurrentStartTime.
					if (CurrentStartTime < now && now < end) return (LastExecution ?? DateTime.MinValue) < CurrentStartTime;
					return now >= CurrentStartTime;

				case ReoccurencePattern.Monthly:
					if (end < now)
					{
						CurrentStartTime = FindPossibleStartTime();
						// StartTime follows only when the new start has a greater month number.
						// The method returns false either way.
						if (CurrentStartTime.Month > StartTime.Month)
							StartTime = CurrentStartTime;
					}
					return false;
				default:
					throw new NotImplementedException("Unknown reoccurence pattern: " + Reoccurence.ToString());
			}
		}

		private DateTime FindPossibleStartTime()
        {
            DateTime now = DateTime.UtcNow;
            var result = StartTime;

            // A StartTime already in the past is handed to NextPeriod. CanExecute calls this only
            // for Weekly and Monthly items.
            if (result < now)
                return NextPeriod();

			var d = StartTime;
			
            // When StartTime is not before now, the loop body does not run, so d equals result and
            // StartTime itself is returned.
            while (now > d) 
			{
				d = d.AddSeconds(1);
			}
			
            return d > result ? NextPeriod() : d; // get the next possible time, if this is not the first presumable execution
        }

		private DateTime NextPeriod()
		{
			DateTime now = DateTime.UtcNow;
			var result = StartTime;

			switch (Reoccurence)
			{
				case ReoccurencePattern.Daily:
					// A MinValue start is returned as it is. Otherwise it moves in 24-hour steps
					// until it is not before now: 10:00 three days back, checked at 12:00, becomes
					// 10:00 tomorrow.
					if (result != DateTime.MinValue)
					while (result < now)
						result = result.AddHours(24);

					return result;
				case ReoccurencePattern.Weekly:
					// The first jump uses the days that Days.TillNext gives. After that, whole
					// weeks are added until the result is not before now.
					result = result.AddDays(Days.TillNext());					
					while (result < now)
						result = result.AddDays(7);

					return result;
				case ReoccurencePattern.Monthly:
					// Only one TillNext jump is made, with no catch-up loop, so the result can
					// still lie before now.
					return result.AddMonths(Months.TillNext());
				// These patterns have no next period. CanExecute returns before this point for
				// Immediatelly and skips it for Once.
				case ReoccurencePattern.Once:
				case ReoccurencePattern.Immediatelly:
					throw new InvalidOperationException("Fatal error in scheduler internal logic. This is an application error.");
				default:
					throw new InvalidOperationException("Fatal error in scheduler internal logic. This is an application error, unknown reoccurence: " + Reoccurence.ToString());
			}
		}

        /// <summary>
        /// Prepares a new or edited item for the scheduler. A local start time is turned into UTC,
        /// the time CanExecute compares with. A one-off item whose window has already closed
        /// without a run since its start is moved to now, as its window would never open again.
        /// </summary>
        public void FixStartupTime()
        {
            // Unspecified and Utc kinds are left as they are; only a Local time is converted.
            if (StartTime.Kind == DateTimeKind.Local)
            {
                StartTime = StartTime.ToUniversalTime();
            }

            var now = DateTime.UtcNow;
            // For example, a Once item starting at 09:00 UTC with a 1h Span and no run, prepared
            // at 12:00, gets StartTime 12:00, so its window runs from 12:00 to 13:00.
            if (Reoccurence == ReoccurencePattern.Once && StartTime.Add(Span) < now
                && (LastExecution ?? DateTime.MinValue) < StartTime)
            {
                StartTime = now;
            }
        }

        public void UpdateLastExecution(DateTime executionTime)
        {
            LastExecution = executionTime;
            // After a run, an Immediatelly item becomes Once, anchored at the run time. Its
            // LastExecution then equals its start, so CanExecute returns false from then on.
            if (Reoccurence == ReoccurencePattern.Immediatelly)
            {
                Reoccurence = ReoccurencePattern.Once;
                StartTime = executionTime;
				// A system-managed item is also soft-deleted, so CanExecute rejects it at its
				// first check.
				if (IsSystemManaged)
				{
					Deleted = true;
				}
            }
        }
    }
}
