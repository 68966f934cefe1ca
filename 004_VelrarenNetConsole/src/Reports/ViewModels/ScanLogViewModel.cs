/*
 * Shows a paged list of scan results that is filtered and sorted on the server. Three text filters
 * are AND-ed into one predicate. The load operation wraps that predicate in a remote query and
 * sends it to the connection point. The completion handler then passes the page of results and the
 * counts back to the collection view. The constructor sets up the filters and the load pipeline,
 * then asks for the "scanLog" help steps. That help handler detaches itself after its first reply.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Utilities;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;
using Velraren.Net.Console.Strings;

namespace Velraren.Net.Console.Reports.ViewModels
{
    public class ScanLogViewModel : ServerFilteredViewModel<ScanResult, ScanResultDataItem>
    {
        private TextFilter<ScanResult> _virusNameFilter;
        public TextFilter<ScanResult> VirusNameFilter
        {
            get { return _virusNameFilter; }
            set
            {
                _virusNameFilter = value;
                RaisePropertyChanged("VirusNameFilter");
                // "Filters" is raised as well because its getter builds a new collection from
                // these fields on every read, so bindings must fetch it again to see the replaced
                // filter.
                RaisePropertyChanged("Filters");
            }
        }

        private TextFilter<ScanResult> _computerNameFilter;
        public TextFilter<ScanResult> ComputerNameFilter
        {
            get { return _computerNameFilter; }
            set
            {
                _computerNameFilter = value;
                RaisePropertyChanged("ComputerNameFilter");
                RaisePropertyChanged("Filters");
            }
        }

        private TextFilter<ScanResult> _pathFilter;
        public TextFilter<ScanResult> PathFilter
        {
            get { return _pathFilter; }
            set
            {
                _pathFilter = value;
                RaisePropertyChanged("PathFilter");
                RaisePropertyChanged("Filters");
            }
        }

        public override ObservableCollection<FilterViewModel> Filters
        {
            get
            {
                // A new collection is built on every read, in the order computer name, path, virus
                // name. Adding to or removing from it does not change the stored filters.
                var result = new ObservableCollection<FilterViewModel>();
                result.Add(ComputerNameFilter);
                result.Add(PathFilter);
                result.Add(VirusNameFilter);
                return result;
            }
        }

        public ScanLogViewModel()
        {
            // Each TextFilterExpression turns the typed text into a predicate. For example, typing
            // "abc" into the computer name filter yields scan => scan.Node.Name.Contains("abc").
            VirusNameFilter = new TextFilter<ScanResult>(Strings.Strings.L0474) { TextFilterExpression = (text => scan => scan.Virus.Contains(text)) };
            ComputerNameFilter = new TextFilter<ScanResult>(Strings.Strings.L0475) { TextFilterExpression = (text => scan => scan.Node.Name.Contains(text)) };
            PathFilter = new TextFilter<ScanResult>(Strings.Strings.L0476) { TextFilterExpression = (text => scan => scan.Path.Name.Contains(text)) };

            RegisterServices();

            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("scanLog");
        }

        private void OnGetHelpStepsCompleted(object sender, ZalrivoServiceConnectionPoint.GetHelpStepsCompletedEventArgs e)
        {

            // The handler unsubscribes before it checks the outcome, so it runs once per
            // subscription, even on error or cancellation.
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;

            if (e.Error != null || e.Cancelled)
                return;

            ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
        }

        private void RegisterServices()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetScanResultsCompleted += OnGetScanResultsCompleted;

            LoadOperation = new LoadOperation<ScanResult, ScanResultDataItem>();
            // Rows start sorted by "Time", newest first.
            CollectionView = new RemoteCollectionView<ScanResultDataItem>(LoadOperation, true, new SortDescription("Time", ListSortDirection.Descending));

            LoadOperation.CreateQuery = () => new RemoteQueryable<ScanResult>();
            LoadOperation.FilterExpression = () =>
            {
                // The predicate starts from an always-true one. With no dirty filters it matches
                // every scan. With two dirty filters it becomes True AND f1 AND f2.
                Expression<Func<ScanResult, bool>> filter = Infrastructure.Utilities.PredicateBuilder.True<ScanResult>();
                if (this.IsFiltering)
                {
                    // Only filters marked IsDirty contribute, and only while IsFiltering is set.
                    var filters = Filters.Where(x => x.IsDirty).ToList();
                    // The foreach casts each FilterViewModel to IExpressionFilter<ScanResult>, so
                    // any filter in Filters that lacks that interface throws InvalidCastException
                    // here.
                    foreach (IExpressionFilter<ScanResult> filterExpressionFilter in filters)
                    {
                        var current = filterExpressionFilter.GetFilterExpression();
                        filter = Infrastructure.Utilities.PredicateBuilder.And<ScanResult>(filter, current);
                    }
                }

                return filter;
            };
            LoadOperation.ServerCall = (query, pagingInfo) =>
            {
                // The work started here is ended in OnGetScanResultsCompleted, on both its error
                // path and its success path.
                BusyIndicator.NotifyWorkStarted();
                var rq = new RemoteQuery { PagingInfo = pagingInfo, EditableExpression = query.Expression.ToEditableExpression() };

                // This call returns at once. Results arrive through the GetScanResultsCompleted
                // handler that RegisterServices subscribes before any call is made.
                ZalrivoApplication.ZalrivoConnectionPoint.GetScanResultsAsync(rq);
            };
        }

        void OnGetScanResultsCompleted(object sender, ZalrivoServiceConnectionPoint.GetScanResultsCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                // On error or cancellation only the busy indicator is cleared. The view and both
                // counts keep their previous values.
                BusyIndicator.NotifyWorkDone();
                return;
            }

            LoadOperation.OperationCompleted(e.Result, e.queryResult);
            FilteredItemsCount = e.queryResult.ResultCount;
            TotalItemsCount = e.queryResult.TotalCount;
            // CanFilter becomes true only after a load succeeds.
            CanFilter = true;

            BusyIndicator.NotifyWorkDone();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both the unsubscribe and the base cleanup run only when disposing is true.
                ZalrivoApplication.ZalrivoConnectionPoint.GetScanResultsCompleted -= OnGetScanResultsCompleted;
                base.Dispose(disposing);
            }
        }
    }
}
