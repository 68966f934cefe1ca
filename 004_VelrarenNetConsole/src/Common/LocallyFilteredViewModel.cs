using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Prezentacny model pre zoznam vsetkych entit, ktore je mozne filtrovat
    /// </summary>
    public abstract class LocallyFilteredViewModel<T> : FilteredViewModel where T : class
    {
        /// <summary>
        /// Uchova zdrojovy zoznam vsetkych entit
        /// </summary>
        private ObservableCollection<T> _sourceCollection;

        /// <summary>
        /// Uchova filtrovanu a strankovanu kolekciu
        /// </summary>
        private PagedCollectionView _collectionView;

        /// <summary>
        /// Uchova zdrojovy zoznam vsetkych entit
        /// </summary>
        public ObservableCollection<T> SourceCollection
        {
            get
            {
                if (_sourceCollection == null)
                {
                    // Goes through the setter so the change handler is attached and the view is
                    // built over the new collection.
                    SourceCollection = new ObservableCollection<T>();
                }

                return _sourceCollection;
            }
            set
            {
                _sourceCollection = value;
                // A replaced collection keeps this handler attached, and a null value throws here.
                _sourceCollection.CollectionChanged += OnSourceCollectionChanged;
                UpdateCollectionView();
                RaisePropertyChanged("SourceCollection");
            }
        }

        /// <summary>
        /// Uchova filtrovanu a strankovanu kolekciu
        /// </summary>
        public ICollectionView CollectionView
        {
            get
            {
                if (_collectionView == null)
                {
                    UpdateCollectionView();
                }

                return _collectionView;
            }
            private set
            {
                if (_collectionView != null)
                {
                    _collectionView.CollectionChanged -= OnCollectionViewCollectionChanged;
                }
               
                // Any ICollectionView other than PagedCollectionView becomes null and the next
                // line throws.
                _collectionView = value as PagedCollectionView;
                _collectionView.CollectionChanged += OnCollectionViewCollectionChanged;
                RaisePropertyChanged("CollectionView");
            }
        }

        /// <summary>
        /// Uchova príznak, či je možné vykonať filtrovanie
        /// </summary>
        public override bool CanFilter
        {
            get
            {
                // Computed from the source, so the base setter is never used and NotifyChanges
                // must be raised to refresh bindings.
                return SourceCollection.Count > 0;
            }
        }

        /// <summary>
        /// Uchova pocet filtrovanych prvkov
        /// </summary>
        public override int FilteredItemsCount
        {
            get
            {
                if (_collectionView == null)
                {
                    return 0;
                }
                 
                // TotalItemCount of the paged view counts items that pass the filter across all
                // pages, not just the current page.
                return _collectionView.TotalItemCount;
            }
        }

        /// <summary>
        /// Uchova pocet vsetkych prvkov
        /// </summary>
        public override int TotalItemsCount
        {
            get
            {
                return SourceCollection.Count;
            }
        }

        /// <summary>
        /// Method for updating collection view
        /// </summary>
        private void UpdateCollectionView()
        {
            CollectionView = new PagedCollectionView(SourceCollection);
            if (IsFiltering)
            {
                _collectionView.Filter = item => DoFilter(item as T);
            }
            NotifyChanges();
        }

        /// <summary>
        /// Handles collection view change event
        /// </summary>
        private void OnCollectionViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionViewChanged(sender, e);
            NotifyChanges();
        }

        /// <summary>
        /// Handles collection view change event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnCollectionViewChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        /// <summary>
        /// Replaces item in source collection
        /// </summary>
        /// <param name="oldItem">Old source item</param>
        /// <param name="newItem">New source item</param>
        protected void ReplaceItem(T oldItem, T newItem)
        {
            var index = SourceCollection.IndexOf(oldItem);

            // An item currently hidden by the filter is replaced with the filter off and then
            // re-applied, so the new item is tested against the filter again.
            if (IsFiltering && _collectionView.PassesFilter(oldItem) == false)
            {
                // prve odstranenie filtra
                _collectionView.CollectionChanged -= OnCollectionViewCollectionChanged;
                SuspendFilter();
                    
                // nahradenie
                SourceCollection[index] = newItem;

                // novo obnovenie
                ApplyFilter();
                // The apply step runs with IsFiltering false, so it installs the filter again
                // rather than only refreshing.
                _collectionView.CollectionChanged += OnCollectionViewCollectionChanged;
            }
            else
            {
                // nahradenie
                SourceCollection[index] = newItem;
            }
        }
        
        /// <summary>
        /// Adds item to source collection
        /// </summary>
        /// <param name="item">New source item</param>
        protected void AddItem(T item)
        {
           SourceCollection.Add(item);
        }

        /// <summary>
        /// Removes item from source collection
        /// </summary>
        /// <param name="item">Item to remove</param>
        protected void RemoveItem(T item)
        {
            SourceCollection.Remove(item);
        }
        
        protected void UpdateItem(T item)
        {
            // The view refreshes when the edited item now passes the filter or is still shown, so
            // an item that stops matching is hidden and one that starts matching is shown.
            if (IsFiltering && (_collectionView.PassesFilter(item) || _collectionView.Contains(item)))
            {
                CollectionView.Refresh();
            }
        }

        /// <summary>
        /// Sorts the entities by provided column and direction
        /// </summary>
        /// <param name="column">Column of view model</param>
        /// <param name="sortDirection">Sorting direction</param>
        public void SortBy(string column, ListSortDirection sortDirection)
        {
            if (CollectionView == null)
            {
                return;
            }

            // Deferring the refresh merges clearing and adding the sort into one re-sort; only one
            // sort column is ever kept.
            using (CollectionView.DeferRefresh())
            {
                if (CollectionView.SortDescriptions.Count > 0)
                {
                    // Detached during the clear so the intermediate reset does not run the view
                    // handler.
                    CollectionView.CollectionChanged -= OnCollectionViewCollectionChanged;
                    CollectionView.SortDescriptions.Clear();
                    CollectionView.CollectionChanged += OnCollectionViewCollectionChanged;
                }

                CollectionView.SortDescriptions.Add(new SortDescription(column, sortDirection));
            }
        }

        /// <summary>
        /// Handles source collection change event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyChanges();
        }
        
        /// <summary>
        /// Overridnute metody pre definovanie logiky filtrovania
        /// </summary>        
        /// <param name="item">Položka nad ktorou sa robí filter</param>
        /// <returns>True, ak daná položka vyhovuje filtru</returns>
        protected virtual bool DoFilter(T item)
        {
            // The default rejects every item, so a subclass that does not override this shows an
            // empty list whenever filtering is on.
            return false;
        }

        /// <summary>
        /// Handler for applying the filtering
        /// </summary>
        protected override void OnFilterApplying()
        {
            // if filtering is already active, just refresh the view
            if (IsFiltering)
            {
                // The filter delegate is already installed and reads the current criteria, so a
                // refresh re-evaluates them.
                CollectionView.Refresh();
            }
            else
            {
                // otherwise perform classical setting of the filter, the collectionview will do the update after pagination etc.
                _collectionView.Filter = item => DoFilter(item as T);
            }
        }

        /// <summary>
        /// Handler for suspending the filtering
        /// </summary>
        protected override void OnFilterSuspending()
        {
            _collectionView.Filter = null;
        }
    }
}
