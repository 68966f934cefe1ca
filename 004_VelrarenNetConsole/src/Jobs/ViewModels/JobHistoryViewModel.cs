/*
 * Shows job session history as a list that the server pages and sorts, with one filter on the job
 * result status. The constructor wires a LoadOperation that uses three delegates: CreateQuery
 * starts a remote query, FilterExpression builds the predicate, and ServerCall sends the query and
 * paging info to the async service. OnGetJobSessionsHistoryCompleted feeds the reply back into
 * LoadOperation and updates the item counts. The busy indicator is started in ServerCall and
 * stopped in the completion handler on both its success and failure paths. ShowDetailCommand opens
 * a separate detail window for a chosen row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Jobs.Views;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;

namespace Velraren.Net.Console.Jobs.ViewModels
{
	public class JobHistoryViewModel : ServerFilteredViewModel<JobSession, JobSessionDataItem>
	{
		private ItemsFilter<TaskResultStatus> _jobResultFilter;
		private ICommand _showDetailsCommand;

		public ItemsFilter<TaskResultStatus> JobResultFilter
		{
			get { return _jobResultFilter; }
			set
			{
				_jobResultFilter = value;
				RaisePropertyChanged("JobResultFilter");
				RaisePropertyChanged("Filters");
			}
		}

		/// <summary>
		/// A new collection is built on each read, so the JobResultFilter setter raises "Filters"
		/// as well to make bindings read it again.
		/// </summary>
		public override ObservableCollection<FilterViewModel> Filters
		{
			get
			{
				return new ObservableCollection<FilterViewModel> { JobResultFilter };
			}
		}

		public ICommand ShowDetailCommand
		{
			get
			{
				// The command is created on first read and then reused for every later binding.
				if (_showDetailsCommand == null)
				{
					_showDetailsCommand = new DelegateCommand<JobSessionDataItem>(ShowDetail);
				}
				return _showDetailsCommand;
			}
		}

		public JobHistoryViewModel()
		{
			RegisterServices();

			// The filter is created after RegisterServices, and its setter raises change
			// notifications for both JobResultFilter and Filters.
			JobResultFilter = new ItemsFilter<TaskResultStatus, JobSession>(EnumHelper.GetValues<TaskResultStatus>(),
				Strings.Strings.L0924,
				x => ResourceMapper.GetLocalizedEnum(typeof (TaskResultStatus).Name, (int) x))
			                  	{
			                  		// The status is cast to int? so the predicate compares
			                  		// directly against the nullable JobResultStatusInt column that
			                  		// is sent to the server.
			                  		ItemEqualExpression = status =>
			                  		                      jobSession => jobSession.JobResultStatusInt == (int?) status,
			                  		ItemNotEqualExpression = status =>
			                  		                         jobSession => jobSession.JobResultStatusInt != (int?) status,
			                  	};
		}

		private void RegisterServices()
		{
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("jobHistory");
			ZalrivoApplication.ZalrivoConnectionPoint.GetJobSessionsHistoryCompleted += OnGetJobSessionsHistoryCompleted;

			LoadOperation = new LoadOperation<JobSession, JobSessionDataItem>();
			CollectionView = new RemoteCollectionView<JobSessionDataItem>(LoadOperation, true, new SortDescription("EndTime", ListSortDirection.Descending));
			LoadOperation.CreateQuery = () => new Velraren.Zalrivo.Model.Queries.RemoteQueryable<JobSession>();
			LoadOperation.FilterExpression = () =>
			                            	{
			                            		// The predicate starts as True so that ANDing
			                            		// nothing onto it still matches every row: with no
			                            		// dirty filters, the server returns unfiltered
			                            		// pages.
			                            		Expression<Func<JobSession, bool>> mainFilterExpression = Velraren.Net.Console.Infrastructure.Utilities.PredicateBuilder.True<JobSession>();
			                            		if (IsFiltering)
			                            		{
			                            			// Only filters the user has changed take part, and
			                            			// each one is cast to IExpressionFilter<JobSession>
			                            			// in the foreach loop, so every dirty filter must
			                            			// implement that interface or the loop throws.
			                            			List<FilterViewModel> usedFilters = Filters.Where(x => x.IsDirty).ToList();
			                            			foreach (IExpressionFilter<JobSession> quickFilter in usedFilters)
			                            			{
			                            				Expression<Func<JobSession, bool>> expression = quickFilter.GetFilterExpression();
			                            				mainFilterExpression = Velraren.Net.Console.Infrastructure.Utilities.PredicateBuilder.And(mainFilterExpression, expression);
			                            			}
			                            		}
			                            		return mainFilterExpression;
			                            	};

			LoadOperation.ServerCall = (query, pagingInfo) =>
			                      	{
			                      		// This call is paired with NotifyWorkDone in
			                      		// OnGetJobSessionsHistoryCompleted.
			                      		BusyIndicator.NotifyWorkStarted();
			                      		// The LINQ expression is converted with
			                      		// ToEditableExpression so that it travels to the server
			                      		// inside the RemoteQuery together with the paging info.
			                      		var remoteQuery = new Velraren.Zalrivo.Model.RemoteQuery { PagingInfo = pagingInfo, EditableExpression = query.Expression.ToEditableExpression() };
			                      		ZalrivoApplication.ZalrivoConnectionPoint.GetJobSessionsHistoryAsync(remoteQuery);
			                      	};

			// The first page, newest first, loads at once.
			LoadOperation.Load();
		}

		private void OnGetJobSessionsHistoryCompleted(object sender, GetJobSessionsHistoryCompletedEventArgs e)
		{
			// On error or cancellation the busy state is cleared, but the rows, the counts and
			// CanFilter are all left as they were.
			if (e.Error != null || e.Cancelled)
			{
				BusyIndicator.NotifyWorkDone();
				return;
			}
			LoadOperation.OperationCompleted(e.Result, e.remoteQueryResult);
			// ResultCount holds the number of rows that match the filter, and TotalCount holds the
			// number of rows without it.
			FilteredItemsCount = e.remoteQueryResult.ResultCount;
			TotalItemsCount = e.remoteQueryResult.TotalCount;
			// Filtering stays disabled until the first successful load has arrived.
			CanFilter = true;

			BusyIndicator.NotifyWorkDone();
		}

		private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
		{
			// The handler removes itself before checking the reply, so it runs only once even when
			// the call fails.
			ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;
			if (e.Error != null || e.Cancelled)
			{
				return;
			}
			ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
		}

		private void ShowDetail(JobSessionDataItem jobSession)
		{
			var jobSessionDetailView = new JobSessionDetailView(jobSession);
			jobSessionDetailView.Show();
		}


		/// <summary>
		/// Unhooking the history handler stops the shared connection point from calling into this
		/// view model after it has been disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ZalrivoApplication.ZalrivoConnectionPoint.GetJobSessionsHistoryCompleted -= OnGetJobSessionsHistoryCompleted;
				base.Dispose(disposing);
			}
		}
	}
}
