/*
 * Shows the node sessions of a single job session. The constructor requests help steps and loads
 * the node sessions once by JobSessionId into SourceCollection. Rows are then filtered locally in
 * DoFilter by node name text and by node result, with the matching done through
 * JobNodeSessionsFilter. RunTime formats the session's duration, or returns a fixed string when
 * the end time is missing. The jobSession argument must not be null, because the constructor reads
 * its JobSessionId.
 */
using System;
using System.Collections.ObjectModel;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Jobs.ViewModels
{
	public class JobSessionDetailViewModel : LocallyFilteredViewModel<JobNodeSessionDataItem>
	{
		private TextFilter _nodeNameFilter;
		private ItemsFilter<NodeSessionResult> _nodeSessionResultFilter;
		private JobSessionDataItem _jobSession;
		private readonly JobNodeSessionsFilter _filter = new JobNodeSessionsFilter();

		public TextFilter NodeNameFilter
		{
			get { return _nodeNameFilter; }
			set
			{
				_nodeNameFilter = value;
				RaisePropertyChanged("NodeNameFilter");
				RaisePropertyChanged("Filters");
			}
		}

		public ItemsFilter<NodeSessionResult> NodeSessionResultFilter
		{
			get { return _nodeSessionResultFilter; }
			set
			{
				_nodeSessionResultFilter = value;
				RaisePropertyChanged("NodeSessionResultFilter");
				RaisePropertyChanged("Filters");
			}
		}

		public string RunTime
		{
			get
			{
				if (JobSession != null)
				{
					if (JobSession.StartTime != null && JobSession.EndTime.HasValue)
					{
						TimeSpan? span = JobSession.EndTime - JobSession.StartTime;
						// The "hh" format shows only the hours component, so a span of 26:05:00 is
						// shown as "02:05:00".
						return span.Value.ToString("hh\\:mm\\:ss");
					}
				}
				return Strings.Strings.L0914;
			}
		}

		public override ObservableCollection<FilterViewModel> Filters
		{
			get
			{
				return new ObservableCollection<FilterViewModel>{ NodeNameFilter, NodeSessionResultFilter};
			}
		}

		public JobSessionDataItem JobSession
		{
			get { return _jobSession; }
			set
			{
				_jobSession = value;
				RaisePropertyChanged("JobSession");
			}
		}


		public JobSessionDetailViewModel(JobSessionDataItem jobSession)
		{
			JobSession = jobSession;

			NodeNameFilter = new TextFilter(Strings.Strings.L0936);
			NodeSessionResultFilter = new ItemsFilter<NodeSessionResult>(EnumHelper.GetValues<NodeSessionResult>(),
				Strings.Strings.L0937,
				x => ResourceMapper.GetLocalizedEnum(typeof(NodeSessionResult).Name, (int)x));

			// Both service handlers unsubscribe themselves on their first reply, which makes each
			// request one-shot.
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("jobNodeSessionDetail");

			ZalrivoApplication.ZalrivoConnectionPoint.GetNodeSessionsByJobSessionIdCompleted += OnGetNodeSessionsByJobSessionIdCompleted;
			ZalrivoApplication.ZalrivoConnectionPoint.GetNodeSessionsByJobSessionIdAsync(JobSession.JobSessionId);
		}

		private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;
			if (e.Error == null)
			{
				ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
			}
		}

		private void OnGetNodeSessionsByJobSessionIdCompleted(object sender,
			GetNodeSessionsByJobSessionIdCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetNodeSessionsByJobSessionIdCompleted -= OnGetNodeSessionsByJobSessionIdCompleted;
			// When the call fails, SourceCollection is not set and no rows are shown.
			if (e.Error == null)
			{
				SourceCollection = e.Result;
			}
		}

		protected override bool DoFilter(JobNodeSessionDataItem item)
		{
			// A row must pass both the name filter and the result filter to be kept.
			return _filter.ByComputerName(item, NodeNameFilter.TextPattern, NodeNameFilter.MatchCase) &&
			       _filter.ByJobResult(item, NodeSessionResultFilter.SelectedItems, NodeSessionResultFilter.FilterOption);
		}
	}
}
