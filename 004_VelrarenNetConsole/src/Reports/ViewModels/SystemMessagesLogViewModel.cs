/*
 * Shows a paged system message log whose filtering and sorting run on the server. Services are set
 * up only after login, either at once or on the first LoginSuccess. The read and level filters are
 * built in the constructor. The source filter is built only when the source list arrives
 * asynchronously. Each page request combines the dirty filters into one expression and sends it as
 * a remote query. The completion handler feeds the results and counts back into the LoadOperation.
 * Read events from the manager mark the matching loaded row as read.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Utilities;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;
using System.Windows;
using Velraren.Net.Console.Reports.Views;
using Velraren.Net.Console.Resources.Converters;
using Velraren.Net.Console.Services;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Reports.ViewModels
{
	public class SystemMessagesLogViewModel : ServerFilteredViewModel<SystemMessage, SystemMessageViewModel>
	{
		private readonly ISystemMessageManager _systemMessageManager;
		private DelegateCommand<SystemMessageViewModel> _markAsReadCommand;
		private ICommand _showDetailCommand;
		private BooleanFilter<SystemMessage> _isReadFilter;
		private ItemsFilter<SystemMessageLevel, SystemMessage> _messageLevelFilter;
		private ItemsFilter<string, SystemMessage> _messageSourceFilter;

		public ICommand MarkAsReadCommand
		{
			get { return _markAsReadCommand ?? (_markAsReadCommand = new DelegateCommand<SystemMessageViewModel>(MarkAsRead)); }
		}

		public ICommand ShowDetailCommand
		{
			get { return _showDetailCommand ?? (_showDetailCommand = new DelegateCommand<SystemMessageViewModel>(ShowDetail)); }
		}

		public BooleanFilter<SystemMessage> IsReadFilter
		{
			get { return _isReadFilter; }
			set
			{
				_isReadFilter = value;
				RaisePropertyChanged("IsReadFilter");
			}
		}

		public ItemsFilter<SystemMessageLevel, SystemMessage> MessageLevelFilter
		{
			get { return _messageLevelFilter; }
			set
			{
				_messageLevelFilter = value;
				RaisePropertyChanged("MessageLevelFilter");
				RaisePropertyChanged("Filters");
			}
		}

		public ItemsFilter<string, SystemMessage> MessageSourceFilter
		{
			get { return _messageSourceFilter; }
			set
			{
				_messageSourceFilter = value;
				RaisePropertyChanged("MessageSourceFilter");
				RaisePropertyChanged("Filters");
			}
		}

		/// <summary>
		/// A new collection is built on every get, and the filter setters raise Filters so bindings
		/// read it again. MessageSourceFilter stays null until the sources call succeeds, so
		/// consumers must skip null entries.
		/// </summary>
		public override ObservableCollection<FilterViewModel> Filters
		{
			get
			{
				var filters = new ObservableCollection<FilterViewModel>();
				filters.Add(IsReadFilter);
				filters.Add(MessageLevelFilter);
				filters.Add(MessageSourceFilter);
				return filters;
			}
		}

		public SystemMessagesLogViewModel(ISystemMessageManager systemMessageManager)
		{
			_systemMessageManager = systemMessageManager;
			_systemMessageManager.SystemMessageRead += OnSystemMessageRead;

			// A checked box selects unread messages: isChecked true gives message =>
			// message.IsRead == false.
			IsReadFilter = new BooleanFilter<SystemMessage>(Strings.Strings.L1041, Strings.Strings.L1042)
			{
				IsCheckedFilterExpression = isChecked => (message => message.IsRead == !isChecked)
			};

			MessageLevelFilter = new ItemsFilter<SystemMessageLevel, SystemMessage>(
				EnumHelper.GetValues<SystemMessageLevel>(new[] { default(SystemMessageLevel) }).ToList(),
				Strings.Strings.L1044,
				x => ResourceMapper.GetLocalizedEnum(typeof (SystemMessageLevel).Name, (int) x))
			{
				// MessageLevel is stored as an int, so the selected enum value is cast before
				// comparing.
				ItemEqualExpression = selectedLevel => message => message.MessageLevel == (int) selectedLevel,
				ItemNotEqualExpression = selectedLevel => message => message.MessageLevel != (int) selectedLevel
			};

			// Server calls need a logged-in session, so setup waits for LoginSuccess if the user
			// is not logged in yet.
			if(!ZalrivoApplication.Current.IsLogged)
			{
				ZalrivoApplication.Current.LoginSuccess += OnLoginSuccess;
			}
			else
			{
				RegisterServices();
			}
		}

		private void OnLoginSuccess()
		{
			// Unsubscribing first means RegisterServices runs only once, even if login succeeds
			// again.
			ZalrivoApplication.Current.LoginSuccess -= OnLoginSuccess;

			RegisterServices();
		}

		private void RegisterServices()
		{
			// The handler is attached before the async call starts so that the completion cannot
			// be missed.
			ZalrivoApplication.ZalrivoConnectionPoint.GetSystemMessageSourcesCompleted += OnGetSysstemMessageSources;
			ZalrivoApplication.ZalrivoConnectionPoint.GetSystemMessageSourcesAsync();

			ZalrivoApplication.ZalrivoConnectionPoint.GetAllSystemMessageExtCompleted += OnGetAllSystemMessageExtCompleted;

			LoadOperation = new LoadOperation<SystemMessage, SystemMessageViewModel>();
			// Rows are sorted by EndDateTime, newest first.
			CollectionView = new RemoteCollectionView<SystemMessageViewModel>(LoadOperation, true, new SortDescription("EndDateTime", ListSortDirection.Descending));

			LoadOperation.CreateQuery = () => new RemoteQueryable<SystemMessage>();
			LoadOperation.FilterExpression = () =>
			{
				// Starting from True lets each filter be ANDed on. With no dirty filters, every
				// message matches. With two dirty filters, the result is True AND f1 AND f2.
				Expression<Func<SystemMessage, bool>> baseExpression = PredicateBuilder.True<SystemMessage>();
				if (IsFiltering)
				{
					var filters = Filters.Where(x => x != null && x.IsDirty).ToList();
					// Each FilterViewModel is cast to IExpressionFilter<SystemMessage>. An entry
					// that does not implement it throws here.
					foreach (IExpressionFilter<SystemMessage> expressionFilter in filters)
					{
						var expression = expressionFilter.GetFilterExpression();
						baseExpression = PredicateBuilder.And(baseExpression, expression);
					}
				}
				return baseExpression;
			};

			// This only starts the request. The page arrives in OnGetAllSystemMessageExtCompleted,
			// which ends the busy state started here on both the success and the failure path.
			LoadOperation.ServerCall = (query, pagingInfo) =>
			{
				BusyIndicator.NotifyWorkStarted();
				var remoteQuery = new RemoteQuery
				{
					PagingInfo = pagingInfo,
					EditableExpression = query.Expression.ToEditableExpression()
				};

				ZalrivoApplication.ZalrivoConnectionPoint.GetAllSystemMessageExtAsync(remoteQuery);
			};

			// The first page is asked for as the paging asks for the next ones.
			LoadOperation.Load();
		}
		private void OnGetSysstemMessageSources(object sender, ZalrivoServiceConnectionPoint.GetSystemMessageSourcesCompletedEventArgs e)
		{
			// The source list is requested once, so the handler detaches itself. On error or
			// cancellation, MessageSourceFilter stays null.
			ZalrivoApplication.ZalrivoConnectionPoint.GetSystemMessageSourcesCompleted -= OnGetSysstemMessageSources;
			if (e.Error != null || e.Cancelled)
			{
				return;
			}
	
			MessageSourceFilter = new ItemsFilter<string, SystemMessage>(e.Result, Strings.Strings.L1043, x => ResourceLookupConverter.Convert(x))
			{
				ItemEqualExpression = source => x => x.Source == source,
				ItemNotEqualExpression = source => x => x.Source != source 
			};
				
		}

		private void OnGetAllSystemMessageExtCompleted(object sender, ZalrivoServiceConnectionPoint.GetAllSystemMessageExtCompletedEventArgs e)
		{
			if (e.Error != null || e.Cancelled)
			{
				BusyIndicator.NotifyWorkDone();
				return;
			}
			// The page is wrapped into row view models before being handed to the LoadOperation.
			// The server's result and total counts then update the shown figures, and filtering is
			// enabled once a page has loaded.
			LoadOperation.OperationCompleted(e.Result.Select(x => new SystemMessageViewModel(x)).ToList(), e.remoteQueryResult);
			FilteredItemsCount = e.remoteQueryResult.ResultCount;
			TotalItemsCount = e.remoteQueryResult.TotalCount;
			CanFilter = true;
			BusyIndicator.NotifyWorkDone();
		}

		void MarkAsRead(SystemMessageViewModel viewModel)
		{
			_systemMessageManager.MarkMessageAsRead(viewModel.SystemMessage);

			// The row is marked at once, without waiting for the manager's read event.
			viewModel.IsRead = true;
		}

		void OnSystemMessageRead(object sender, SystemMessageRecievedEventArgs e)
		{
			// Only rows already loaded into the view are searched, so a read message on an
			// unloaded page is not marked here.
			var messageViewModel = CollectionView.SingleOrDefault(x => x.SystemMessage.MessageId == e.SystemMessage.MessageId);

			if (messageViewModel != null)
			{
				messageViewModel.IsRead = true;
			}
		}

		void ShowDetail(SystemMessageViewModel viewModel)
		{
			_systemMessageManager.ShowMessageDetail(viewModel.SystemMessage);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handlers that outlive a single call; the source list handler has
				// already detached itself.
				_systemMessageManager.SystemMessageRead -= OnSystemMessageRead;
				ZalrivoApplication.ZalrivoConnectionPoint.GetAllSystemMessageExtCompleted -= OnGetAllSystemMessageExtCompleted;
			}
			base.Dispose(disposing);
		}
	}
}
