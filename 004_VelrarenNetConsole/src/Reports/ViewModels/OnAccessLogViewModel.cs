/*
 * Shows the on-access detection log as a list that the server pages and filters. The constructor
 * wires up the connection point. It asks once for shields and help steps, and each of those
 * handlers detaches itself after its reply; the provider-results handler stays attached until
 * disposal. The LoadOperation joins the dirty filters into one predicate, and its ServerCall sends
 * that query and the paging info asynchronously. The reply arrives in
 * OnGetProviderResultsCompleted, which passes the page to the LoadOperation, updates the counts
 * and stops the busy indicator that ServerCall started.
 */
namespace Velraren.Net.Console.Reports.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Velraren.Net.Console.Common;
    using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
    using Velraren.Net.Console.Strings;
    using System.Linq.Expressions;
    using Velraren.Zalrivo.Model;
    using Velraren.Zalrivo.Model.Queries;
    using Velraren.Net.Console.Infrastructure.Utilities;
    using Velraren.Net.Console.Controls;

    /// <summary>
    /// Lists the detection log page by page from the server; the query is built over ProviderResult
    /// and the server sends each page back as ProviderResultDataItem.
    /// </summary>
    public class OnAccessLogViewModel : ServerFilteredViewModel<ProviderResult, ProviderResultDataItem>
    {
        #region Filters
        private TextFilter _virusNameFilter;
        public TextFilter VirusNameFilter
        {
            get { return this._virusNameFilter; }
            set
            {
                this._virusNameFilter = value;
                this.RaisePropertyChanged("VirusNameFilter");
                // Filters is rebuilt on every read, so raising this change makes bindings fetch a
                // fresh list that holds the new filter.
                this.RaisePropertyChanged("Filters");
            }
        }

        private TextFilter _computerNameFilter;
        public TextFilter ComputerNameFilter
        {
            get { return this._computerNameFilter; }
            set
            {
                this._computerNameFilter = value;
                this.RaisePropertyChanged("ComputerNameFilter");
                this.RaisePropertyChanged("Filters");
            }
        }

        private TextFilter _pathFilter;
        public TextFilter PathFilter
        {
            get { return this._pathFilter; }
            set
            {
                this._pathFilter = value;
                this.RaisePropertyChanged("PathFilter");
                this.RaisePropertyChanged("Filters");
            }
        }

        private ItemsFilter<Shield> _shieldsFilter;
        public ItemsFilter<Shield> ShieldsFilter
        {
            get { return this._shieldsFilter; }
            set
            {
                this._shieldsFilter = value;
                this.RaisePropertyChanged("ShieldsFilter");
                this.RaisePropertyChanged("Filters");
            }
        }

        /// <summary>
        /// Builds a new collection on each read, in a fixed order: computer name, path, virus name,
        /// shields. ShieldsFilter is null until the shields reply arrives, and stays null if that
        /// call fails, so the list can hold a null entry.
        /// </summary>
        public override ObservableCollection<FilterViewModel> Filters
        {
            get
            {
                var filters = new ObservableCollection<FilterViewModel>();

                filters.Add(this.ComputerNameFilter);
                filters.Add(this.PathFilter);
                filters.Add(this.VirusNameFilter);

                filters.Add(this.ShieldsFilter);

                return filters;
            }
        }
        #endregion Filters

        public OnAccessLogViewModel()
        {
            this.RegisterServices();
            // Each TextFilterExpression turns the typed text into a predicate; for the text "abc"
            // the virus filter yields result => result.Virus.Contains("abc").
            this.VirusNameFilter = new TextFilter<ProviderResult>(Strings.L0474) { TextFilterExpression = text => result => result.Virus.Contains(text) };
            this.ComputerNameFilter = new TextFilter<ProviderResult>(Strings.L0475) { TextFilterExpression = text => result => result.Node.Name.Contains(text) };
            this.PathFilter = new TextFilter<ProviderResult>(Strings.L0476) { TextFilterExpression = text => result => result.Path.Name.Contains(text) };
        }

        private void RegisterServices()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted += this.OnGetShieldsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsAsync();

            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += this.OnGetHelpStepsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("onAccessLog");

            // This event has to stay for itself because of possible multiple running of query
            ZalrivoApplication.ZalrivoConnectionPoint.GetProviderResultsCompleted += this.OnGetProviderResultsCompleted;

            this.LoadOperation = new LoadOperation<ProviderResult, ProviderResultDataItem>();
            // Rows are sorted by TimeStamp, descending, so the newest detections come first.
            this.CollectionView = new RemoteCollectionView<ProviderResultDataItem>(this.LoadOperation, true, new SortDescription("TimeStamp", ListSortDirection.Descending));

            this.LoadOperation.CreateQuery = () => new RemoteQueryable<ProviderResult>();

            this.LoadOperation.FilterExpression = () =>
                {
                    // Starts from an always-true predicate, so the query is unfiltered when
                    // IsFiltering is false or no filter is dirty, and each added filter narrows it
                    // with AND.
                    Expression<Func<ProviderResult, bool>> filterexpression = PredicateBuilder.True<ProviderResult>();

                    if (this.IsFiltering)
                    {
                        // Null filters, such as the shields filter before it loads, and untouched
                        // filters are skipped. For example, with only the virus text "abc" entered
                        // and one shield chosen, the result is true AND Virus.Contains("abc") AND
                        // the shield condition.
                        var filters = Filters.Where(x => x != null && x.IsDirty).ToList();
                        foreach (IExpressionFilter<ProviderResult> filter in filters)
                        {
                            Expression<Func<ProviderResult, bool>> currentFilter = filter.GetFilterExpression();
                            filterexpression = PredicateBuilder.And(filterexpression, currentFilter);
                        }
                    }
                    return filterexpression;
                };

            this.LoadOperation.ServerCall = (query, pagingInfo) =>
                {
                    // Work is marked as started here and marked as done in
                    // OnGetProviderResultsCompleted, whether the call succeeds or fails.
                    this.BusyIndicator.NotifyWorkStarted();

                    // The LINQ expression is converted to an editable form so it can be sent along
                    // with the paging info; this call returns before the data arrives.
                    var remoteQuery = new RemoteQuery { PagingInfo = pagingInfo, EditableExpression = query.Expression.ToEditableExpression() };
                    ZalrivoApplication.ZalrivoConnectionPoint.GetProviderResultsAsync(remoteQuery);
                };
        }

        private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
        {
            // Detaching first makes this a one-shot handler; if the call failed, no help is shown.
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= this.OnGetHelpStepsCompleted;
            if (e.Error == null)
            {
                ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
            }
        }

        void OnGetShieldsCompleted(object sender, GetShieldsCompletedEventArgs e)
        {
            // One-shot, like the help handler; on error ShieldsFilter stays null and is skipped
            // when the filter expression is built.
            ZalrivoApplication.ZalrivoConnectionPoint.GetShieldsCompleted -= this.OnGetShieldsCompleted;
            if (e.Error != null)
            {
                return;
            }
            // Shields flagged Internal are left out of the choices. Each shield is labelled by
            // ShieldName.Lookup() and matched against a result by ShieldID, in both an equal and a
            // not-equal form.
            this.ShieldsFilter = new ItemsFilter<Shield, ProviderResult>(e.Result.Where(s => !s.Internal), Strings.L0067, shield => shield.ShieldName.Lookup())
            {
                ItemEqualExpression = shield => result => result.Shield.ShieldID == shield.ShieldID,
                ItemNotEqualExpression = shield => result => result.Shield.ShieldID != shield.ShieldID
            };
        }

        void OnGetProviderResultsCompleted(object sender, GetProviderResultsCompletedEventArgs e)
        {
            // On error or cancellation no page is passed to the LoadOperation, but filtering is
            // enabled again and the busy indicator is stopped so the view does not stay locked.
            if (e.Error != null || e.Cancelled)
            {
                this.CanFilter = true;
                this.BusyIndicator.NotifyWorkDone();
                return;
            }

            this.LoadOperation.OperationCompleted(e.Result, e.queryResult);

            this.FilteredItemsCount = e.queryResult.ResultCount;
            this.TotalItemsCount = e.queryResult.TotalCount;
            this.CanFilter = true;
            this.BusyIndicator.NotifyWorkDone();
        }

        /// <summary>
        /// Disposes the expensive resources and event handlers.
        /// </summary>
        /// <param name="disposing">
        /// true if disposing; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler that RegisterServices left attached, so later replies no
                // longer reach this view model; the shields and help handlers detach themselves.
                ZalrivoApplication.ZalrivoConnectionPoint.GetProviderResultsCompleted -= this.OnGetProviderResultsCompleted;
                base.Dispose(disposing);
            }
        }
    }
}
