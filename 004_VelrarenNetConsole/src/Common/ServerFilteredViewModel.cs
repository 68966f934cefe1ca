namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Prezentacny model pre zoznam vsetkych entit, kde sa filtrovanie vykonava na serveri
    /// </summary>
    public abstract class ServerFilteredViewModel<TInput, TResult> : FilteredViewModel
    {
        /// <summary>
        /// Uchova operaciu pre nacitavane detailnych dat
        /// </summary>
        protected ILoadOperation<TInput, TResult> LoadOperation { get; set; }

        /// <summary>
        /// Zoznam entit
        /// </summary>
        private IRemoteCollectionView<TResult> _collectionView;

        /// <summary>
        /// Zoznam entit
        /// </summary>
        public IRemoteCollectionView<TResult> CollectionView
        {
            get
            {
                return _collectionView;
            }
            set
            {
                _collectionView = value;
                RaisePropertyChanged("CollectionView");
            }
        }

        /// <summary>
        /// Metoda pre inicializovanie entit
        /// </summary>
        protected override void OnFilterApplied()
        {
            // When moving to the first page does not trigger a load by itself, the data is
            // reloaded explicitly so the new filter still reaches the server.
            if (CollectionView.MoveToFirstPage() == false)
            {
                LoadOperation.Load();
            }
        }

        /// <summary>
        /// Metoda pre inicializovanie entit
        /// </summary>
        protected override void OnFilterSuspended()
        {
            // Same rule as when applying: a reload must happen even if the view is already on the
            // first page.
            if (CollectionView.MoveToFirstPage() == false)
            {
                LoadOperation.Load();
            }
        }
    }
}
