using System.Collections.ObjectModel;
using System.Windows.Input;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Infrastructure.Commands;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Prezentacny model pre zoznam vsetkych entit, ktore je mozne filtrovat, uchovavajuci metody pre ulozenie a vymazanie filtra
    /// </summary>
    public abstract class FilteredViewModel : ViewModelBase
    {
        /// <summary>
        /// Uchova logickú hodnotu zapnutia filtra
        /// </summary>
        private bool _isFiltering;

        /// <summary>
        /// Uchova pocet vsetkych prvkov
        /// </summary>
        private int _totalItemsCount;

        /// <summary>
        /// Uchova pocet filtrovanych prvkov
        /// </summary>
        private int _filteredItemsCount;

        /// <summary>
        /// Uchova príznak, či je možné vykonať filtrovanie
        /// </summary>
        private bool _canFilter;

        /// <summary>
        /// Filter commands
        /// </summary>
        private ICommand _clearFilterCommand;
        /// <summary>
        /// Kept as the concrete type so NotifyChanges and CanFilter can raise CanExecuteChanged on it.
        /// </summary>
        private DelegateCommand<object> _filterCommand;
        
        /// <summary>
        /// Dostupne definicie filtrov
        /// </summary>
        public abstract ObservableCollection<FilterViewModel> Filters { get; }

        /// <summary>
        /// Uchovava logicku hodnotu o aktivite filtra
        /// </summary>
        public bool IsFiltering
        {
            get
            {
                return _isFiltering;
            }
            set
            {
                _isFiltering = value;
                RaisePropertyChanged("IsFiltering");
            }
        }

        /// <summary>
        /// Uchova pocet vsetkych prvkov
        /// </summary>
        public virtual int TotalItemsCount
        {
            get
            {
                return _totalItemsCount;
            }
            protected set
            {
                _totalItemsCount = value;
                RaisePropertyChanged("TotalItemsCount");
            }
        }

        /// <summary>
        /// Uchova pocet filtrovanych prvkov
        /// </summary>
        public virtual int FilteredItemsCount
        {
            get
            {
                return _filteredItemsCount;
            }
            protected set
            {
                _filteredItemsCount = value;
                RaisePropertyChanged("FilteredItemsCount");
            }
        }

        /// <summary>
        /// Uchova príznak, či je možné vykonať filtrovanie
        /// </summary>
        public virtual bool CanFilter
        {
            get
            {
                return _canFilter;
            }
            protected set
            {
                _canFilter = value;
                RaisePropertyChanged("CanFilter");
                // The filter command can run only while CanFilter is true: its buttons ask again.
                if (_filterCommand != null)
                {
                    _filterCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Command for clearing current filter
        /// </summary>
        public ICommand ClearFilterCommand
        {
            get
            {
                if (_clearFilterCommand == null)
                {
                    // Created lazily and cached, so bindings always receive the same command
                    // instance.
                    _clearFilterCommand = new DelegateCommand<object>(execute =>
                    {
                        ClearAllFilters();
                    });
                }
                return _clearFilterCommand;
            }
        }

        /// <summary>
        /// Command for applying filter
        /// </summary>
        public ICommand FilterCommand
        {
            get
            {
                if (_filterCommand == null)
                {
                    _filterCommand = new DelegateCommand<object>(execute =>
                        {
                            ApplyFilter();
                        },
                        canFilter => CanFilter);
                }
                return _filterCommand;
            }
        }

        /// <summary>
        /// Notify about changes in the viewmodel
        /// </summary>
        protected void NotifyChanges()
        {
            // Raised without using the setters because subclasses may override the getters to
            // compute these values.
            RaisePropertyChanged("TotalItemsCount");
            RaisePropertyChanged("FilteredItemsCount");
            RaisePropertyChanged("CanFilter");

            // Null until FilterCommand is first read, so there is nothing to notify before then.
            if (_filterCommand != null)
            {
                _filterCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears the complex filter
        /// </summary>
        private void ClearAllFilters()
        {
            // zoznam vsetkych dostupnych aktualnych definicii filtrov
            foreach (FilterViewModel filter in Filters)
            {
                // Each filter definition is reset before filtering is switched off, so the view is
                // rebuilt without stale criteria. A filter whose items have not arrived is null.
                if (filter != null)
                {
                    filter.Clear();
                }
            }
            
            SuspendFilter();
        }

        /// <summary>
        /// Suspends filtering.
        /// </summary>
        protected void SuspendFilter()
        {
            // The hooks run in a fixed order around the flag: the -ing hook still sees the old
            // IsFiltering value and the -ed hook sees the new one.
            OnFilterSuspending();

            IsFiltering = false;

            OnFilterSuspended();
        }

        /// <summary>
        /// Applies filtering
        /// </summary>
        protected void ApplyFilter()
        {
            // Subclasses rely on IsFiltering still being false here on first application, to tell
            // a refresh from a first activation.
            OnFilterApplying();

            IsFiltering = true;

            OnFilterApplied();
        }

        /// <summary>
        /// Voverridnute pre inicializáciu tried s vlastným filtrom
        /// </summary>
        protected virtual void OnFilterSuspending()
        {
        }

        /// <summary>
        /// Voverridnute pre inicializáciu tried s vlastným filtrom
        /// </summary>
        protected virtual void OnFilterApplying()
        {
        }

        /// <summary>
        /// Voverridnute pre inicializáciu tried s vlastným filtrom
        /// </summary>
        protected virtual void OnFilterSuspended()
        {
        }

        /// <summary>
        /// Voverridnute pre inicializáciu tried s vlastným filtrom
        /// </summary>
        protected virtual void OnFilterApplied()
        {
        }
    }
}
