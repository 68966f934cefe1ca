/*
 * Edits a job's ScheduleItem. The launch date, hour and minute are kept as local-time fields, and
 * each change writes them back to Scheduler.StartTime converted to server time, but only when
 * IsValid holds. The duration fields rebuild Scheduler.Span, and changing the recurrence pattern
 * resets DayOfMonth and sets default Days and Months. The constructor fills the choice lists, sets
 * Scheduler, and then seeds the launch fields directly from StartTime converted to local time.
 * Because it bypasses the setters, no write-back happens during construction.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Jobs.ViewModels
{
	public class JobSchedulingViewModel : ViewModelBase
	{
		private ScheduleItem _scheduler;
		private int _launchHour;
		private int _launchMinute;
		private DateTime _launchDate;
		private ObservableCollection<DaysOfWeek> _daysofWeekCollection;
		private ObservableCollection<ReoccurencePattern> _reoccurencePatternCollection;

		public ScheduleItem Scheduler
		{
			get { return _scheduler; }
			set
			{
				_scheduler = value;
				((System.ComponentModel.INotifyPropertyChanged)_scheduler).PropertyChanged += HandleHasErrorsChanged;
				RaisePropertyChanged("Scheduler");
			}
		}

		public ReoccurencePattern CurrentReocurrance
		{
			get { return Scheduler.Reoccurence; }
			set
			{
				Scheduler.Reoccurence = value;
				RaisePropertyChanged("CurrentReocurrance");
				// The new pattern is stored before OnReocurranceChanged reads it back through
				// CurrentReocurrance.
				OnReocurranceChanged();
			}
		}
		 
		[Range(0, 23)]
		public int LaunchHour
		{
			get { return _launchHour; }
			set
			{
				_launchHour = value;
				RaisePropertyChanged("LaunchHour");
				// Every change to the hour, minute or date recomputes the server start time
				// through AdjustStartDate.
				AdjustStartDate();
			}
		}
		[Range(0, 59)]
		public int LaunchMinute
		{
			get { return _launchMinute; }
			set
			{
				_launchMinute = value;
				RaisePropertyChanged("LaunchMinute");
				AdjustStartDate();
			}
		}
		public DateTime LaunchDate
		{
			get { return _launchDate; }
			set
			{
				_launchDate = value;
				RaisePropertyChanged("LaunchDate");
				AdjustStartDate();
			}
		}

		[Range(0, 23)]
		public int DurationHours
		{
			get
			{
				return Scheduler.Span.Hours;
			}
			set
			{
				// Only hours and minutes are kept. For example, a Span of 1.02:30:15 with
				// DurationHours set to 4 becomes 04:30:00, which drops both the days and the
				// seconds.
				Scheduler.Span = new TimeSpan(value, Scheduler.Span.Minutes, 0);
				RaisePropertyChanged("DurationHours");
			}
		}
		[Range(0, 59)]
		public int DurationMinutes
		{
			get
			{
				return Scheduler.Span.Minutes;
			}
			set
			{
				Scheduler.Span = new TimeSpan(Scheduler.Span.Hours, value, 0);
				RaisePropertyChanged("DurationMinutes");
			}
		}
		[Range(1, 31)]
		public int DayOfMonth
		{
			get { return Scheduler.DayOfMonth; }
			set 
			{
				Scheduler.DayOfMonth = value;
				RaisePropertyChanged("DayOfMonth"); 
			}
		}

		public ObservableCollection<DaysOfWeek> DaysOfWeekCollection
		{
			get
			{
				if (_daysofWeekCollection == null)
				{
					_daysofWeekCollection = new ObservableCollection<DaysOfWeek>();
				}
				return _daysofWeekCollection;
			}
			set
			{
				_daysofWeekCollection = value;
				RaisePropertyChanged("DaysOfWeekCollection");
			}
		}

		public ObservableCollection<ReoccurencePattern> ReoccurencePatternCollection
		{
			get
			{
				if (_reoccurencePatternCollection == null)
				{
					_reoccurencePatternCollection = new ObservableCollection<ReoccurencePattern>();
				}
				return _reoccurencePatternCollection;
			}
			set
			{
				_reoccurencePatternCollection = value;
				RaisePropertyChanged("ReoccurencePatternCollection");
			}
		}

		public JobSchedulingViewModel(ScheduleItem scheduleItem)
		{
			DaysOfWeekCollection =
				EnumHelper.GetValues<DaysOfWeek>(DaysOfWeek.All, DaysOfWeek.None).ToObservableCollection();
			ReoccurencePatternCollection = EnumHelper.GetValues<ReoccurencePattern>().ToObservableCollection();

			Scheduler = scheduleItem;
			// The backing fields are set directly, so AdjustStartDate does not run during
			// construction.
			var localStartTime = DateTimeUtil.ConvertServerTimeToLocalTime(Scheduler.StartTime);
			_launchDate = localStartTime;
			_launchHour = localStartTime.Hour;
			_launchMinute = localStartTime.Minute;
		}

		private void OnReocurranceChanged()
		{
			// The DayOfMonth setter writes Scheduler.DayOfMonth and raises its change
			// notification. Daily selects all days, Weekly selects Sunday only, and Monthly
			// selects all months and days; any other pattern leaves Days and Months unchanged.
			DayOfMonth = 1;
			switch (CurrentReocurrance)
			{
				case ReoccurencePattern.Daily:
					Scheduler.Days = DaysOfWeek.All;
					break;
				case ReoccurencePattern.Weekly:
					Scheduler.Days = DaysOfWeek.Sunday;
					break;
				case ReoccurencePattern.Monthly:
					Scheduler.Months = MonthsEnum.All;
					Scheduler.Days = DaysOfWeek.All;
					break;
			}
		}

		private void AdjustStartDate()
		{
			if (IsValid)
			{
				// Only the calendar day is taken from LaunchDate. For example, a LaunchDate
				// holding 10:45 with LaunchHour 8 and LaunchMinute 15 gives 08:15:00 on that day,
				// and seconds are always 0.
				DateTime localStartTime = new DateTime(LaunchDate.Year, LaunchDate.Month, LaunchDate.Day, LaunchHour, LaunchMinute, 0);
				Scheduler.StartTime = DateTimeUtil.ConvertLocalTimeToServerTime(localStartTime);
			}
		}

		public override bool IsValid
		{
			get
			{
				// With no schedule item the model is invalid; otherwise it needs both the base
				// validation and no errors on the item.
				if (Scheduler == null)
				{
					return false;
				}
				return base.IsValid && !Scheduler.HasErrors;
			}
		}




	}
}
