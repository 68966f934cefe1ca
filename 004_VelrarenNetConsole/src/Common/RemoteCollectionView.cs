/*
 * Exposes server-loaded data as a bindable collection view with current-item tracking and optional
 * paging. It does not filter or group locally; sorting and paging are delegated to an
 * ILoadOperation. The constructor points that operation's sort and paging delegates back at this
 * view and subscribes to Loaded. A sort change or page move calls Load, and the Loaded result
 * replaces the local items inside DeferRefresh. The per-item change events are therefore
 * suppressed and replaced by a single Reset. The current item is reset to before-first after each
 * load, and all navigation goes through MoveCurrentToPosition, which raises the cancelable
 * CurrentChanging and then CurrentChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Common
{

public class RemoteCollectionView< T > : ObservableObject, IRemoteCollectionView< T >
{
	private readonly ILoadOperation< T > _loadOperation;

	private readonly SortDescription _defaultSortDescription;
	private readonly ObservableCollection< T > _sourceCollection;
	public RemoteCollectionView( ILoadOperation< T > loadOperation, bool usePaging, SortDescription defaultSortDescription )
	{
		_loadOperation = loadOperation;
		_defaultSortDescription = defaultSortDescription;
		_sourceCollection = CreateSourceCollection();
		// Starts before-first: no current item and position -1.
		CurrentItem = null;
		CurrentPosition = -1;

		// The load operation reads this view's sort collection at load time, so later sort changes
		// are picked up by the next Load.
		_loadOperation.SortDescriptions = () => SortDescriptions;

		if( usePaging )
		{
			_canChangePage = true;
			_pageSize = 100;
			pageIndex = 0;
			// PageIndex is zero-based while the value passed here is PageIndex + 1; page index 2
			// with size 100 gives PagingInfo(3, 100). Without paging, the operation's own
			// PagingInfo delegate is left in place.
			_loadOperation.PagingInfo = () => new Velraren.Zalrivo.Model.PagingInfo( PageIndex + 1, PageSize );
		}


		_loadOperation.Loaded += OnDataRefreshed;
	}

	private ObservableCollection< T > CreateSourceCollection()
	{
		var sourceCollection = new ObservableCollection< T >();
		// Forwards local collection changes to view subscribers with the view as sender, except
		// while a deferred refresh is open.
		sourceCollection.CollectionChanged += ( s, args ) =>
			{
				if( _isInDeferRefresh )
				{
					return;
				}
				
				var handler = _collectionChangedHandler;
				if( handler != null )
				{
					handler( this, args );
				}
			};

		return sourceCollection;
	}

	private void RefreshData()
	{
		_loadOperation.Load();
	}

	/// <summary>
	/// Runs when the load operation reports results; the deferral turns the clear and re-add into
	/// one Reset raised when the using block ends.
	/// </summary>
	private void OnDataRefreshed( object sender, LoadedEventArgs< T > e )
	{
		using( DeferRefresh() )
		{
			_sourceCollection.Clear();

			var items = e.Entities.ToList();

			foreach( T item in items )
			{
				_sourceCollection.Add( item );
			}
			// Both counts take the server's ResultCount, so page navigation is computed from the
			// total reported by the server, not from the items on this page.
			ItemCount = e.QueryResult.ResultCount;
			TotalItemCount = e.QueryResult.ResultCount;

			// New items replace the old ones, so the view returns to before-first.
			CurrentItem = null;
			CurrentPosition = -1;
			RaisePropertyChanged( "CurrentItem" );
			RaisePropertyChanged( "CurrentPosition" );
			RaisePropertyChanged( "IsCurrentBeforeFirst" );
			var currentChangedHandler = _currentChanged;
			if( currentChangedHandler != null )
			{
				currentChangedHandler( this, EventArgs.Empty );
			}
		}
	}

	private CurrentChangingEventHandler _currentChanging;
	private EventHandler _currentChanged;

	public void Add( T item )
	{
		_sourceCollection.Add( item );
	}

	public void Remove( T item )
	{
		_sourceCollection.Remove( item );
		if( IsEmpty )
		{
			// move to state before first
			CurrentItem = null;
			CurrentPosition = -1;

			// Non-cancelable changing notification: emptying the list forces the before-first
			// state.
			var currentChangingHandler = _currentChanging;
			if( currentChangingHandler != null )
			{
				currentChangingHandler( this, new CurrentChangingEventArgs( false ) );
			}

			RaisePropertyChanged( "CurrentItem" );
			RaisePropertyChanged( "CurrentPosition" );
			RaisePropertyChanged( "IsCurrentBeforeFirst" );

			var currentChangedHandler = _currentChanged;
			if( currentChangedHandler != null )
			{
				currentChangedHandler( this, EventArgs.Empty );
			}
		}
		else
		{
			int count = Count;
			// Follows the current item when it is still present; otherwise keeps the position when
			// it is still in range, or clamps it to the last item.
			// Example: with 3 items left and position 3, it becomes 2.
			int newPosition = CurrentPosition < count ? CurrentPosition : count - 1;
			int index = CurrentItem is T ? _sourceCollection.IndexOf( (T)CurrentItem ) : -1;
			if( index >= 0 )
			{
				newPosition = index;
			}
			else if( newPosition == CurrentPosition && newPosition >= 0 )
			{
				// Forcing the position to -1 makes the call below move even though the index is
				// unchanged, so CurrentItem is reloaded with the item now at that index instead of
				// keeping the removed one.
				CurrentPosition = -1;
			}

			MoveCurrentToPosition( newPosition );
		}
	}

	#region ICollectionView

	public void Add( object item )
	{
		Add( (T)item );
	}

	public void Remove( object item )
	{
		Remove( (T)item );
	}

	public int Count
	{
		get { return _sourceCollection.Count; }
	}

	public bool CanFilter
	{
		get { return false; }
	}

	public bool CanGroup
	{
		get { return false; }
	}

	public bool CanSort
	{
		get { return true; }
	}

	public bool Contains( object item )
	{
		// Items of another type are reported absent rather than cast.
		return item is T && _sourceCollection.Contains( (T)item );
	}

	public CultureInfo Culture
	{
		get { return Thread.CurrentThread.CurrentCulture; }
		set { throw new NotSupportedException(); }
	}

	public event EventHandler CurrentChanged
	{
		add { _currentChanged += value; }
		remove { _currentChanged -= value; }
	}

	public event CurrentChangingEventHandler CurrentChanging
	{
		add { _currentChanging += value; }
		remove { _currentChanging -= value; }
	}

	public object CurrentItem
	{
		get;
		private set;
	}

	public int CurrentPosition
	{
		get;
		private set;
	}

	private bool _isInDeferRefresh;

	public IDisposable DeferRefresh()
	{
		// Disposing the returned object clears the flag and calls Refresh, producing one Reset for
		// everything changed in between.
		_isInDeferRefresh = true;

		return new DeferRefreshHelper(
			() =>
				{
					_isInDeferRefresh = false;
					Refresh();
				} );
	}

	public Predicate< object > Filter
	{
		get { return null; }
		set { throw new NotSupportedException( "Use ILoadOperation.FilterExpression instead" ); }
	}

	public ObservableCollection< GroupDescription > GroupDescriptions
	{
		get { return null; }
	}

	public ReadOnlyObservableCollection< object > Groups
	{
		get { return null; }
	}

	public bool IsCurrentAfterLast
	{
		// Also true whenever the list is empty and there is no current item.
		get { return CurrentItem == null && ( Count == 0 || CurrentPosition >= Count ); }
	}

	public bool IsCurrentBeforeFirst
	{
		get { return CurrentItem == null && CurrentPosition == -1; }
	}

	public bool IsEmpty
	{
		get { return _sourceCollection.Count == 0; }
	}

	/// <summary>
	/// Returns false for objects that are not T or not in the list, leaving the current item
	/// unchanged.
	/// </summary>
	public bool MoveCurrentTo( object item )
	{
		if( item is T )
		{
			var entity = (T)item;
			if( entity == null )
			{
				return MoveCurrentToPosition( -1 ); // state before first
			}
			if( _sourceCollection.Contains( entity ) )
			{
				return MoveCurrentToPosition( _sourceCollection.IndexOf( entity ) );
			}
		}

		return false;
	}

	public bool MoveCurrentToFirst()
	{
		if( CurrentPosition == 0 )
		{
			return false;
		}

		return MoveCurrentToPosition( 0 );
	}

	public bool MoveCurrentToLast()
	{
		if( CurrentPosition == Count - 1 )
		{
			return false;
		}

		return MoveCurrentToPosition( Count - 1 );
	}

	public bool MoveCurrentToNext()
	{
		if( CurrentPosition == Count - 1 )
		{
			return false;
		}

		// From before-first (-1) this moves to the first item.
		return MoveCurrentToPosition( CurrentPosition + 1 );
	}

	public bool MoveCurrentToPosition( int position )
	{
		// Returns false when already at the position or when the list is empty, without raising
		// any event.
		if( position == CurrentPosition )
		{
			return false;
		}

		if( IsEmpty )
		{
			return false;
		}

		var args = new CurrentChangingEventArgs( true );

		var currentChangingHandler = _currentChanging;
		if( currentChangingHandler != null )
		{
			currentChangingHandler( this, args );
		}

		// A CurrentChanging handler can veto the move; nothing changes and false is returned.
		if( args.Cancel )
		{
			return false;
		}

		if( position == -1 )
		{
			CurrentItem = null;
		}
		else
		{
			CurrentItem = _sourceCollection.ElementAt( position );
		}

		CurrentPosition = position;

		RaisePropertyChanged( "CurrentItem" );
		RaisePropertyChanged( "CurrentPosition" );
		RaisePropertyChanged( "IsCurrentBeforeFirst" );

		var currentChangedHandler = _currentChanged;
		if( currentChangedHandler != null )
		{
			currentChangedHandler( this, EventArgs.Empty );
		}

		return true;
	}

	public bool MoveCurrentToPrevious()
	{
		if( CurrentPosition <= 0 )
		{
			return false;
		}

		return MoveCurrentToPosition( CurrentPosition - 1 );
	}

	public void Refresh()
	{
		if( _isInDeferRefresh )
		{
			// Refresh may not be called while a deferral is open; the deferral's own Dispose
			// clears the flag before calling it.
			throw new InvalidOperationException();
		}

		var handler = _collectionChangedHandler;
		if( handler != null )
		{
			handler( this, new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );
		}
	}

	private SortDescriptionCollection _sortDescriptions;

	public SortDescriptionCollection SortDescriptions
	{
		get
		{
			if( _sortDescriptions == null )
			{
				_sortDescriptions = new SortDescriptionCollection();
				// The default sort is added before the change handler is attached, so creating the
				// collection does not trigger a load.
				_sortDescriptions.Add( _defaultSortDescription );
				( (INotifyCollectionChanged)_sortDescriptions ).CollectionChanged += ( s, e ) =>
					{
						// Any non-Reset change returns to the first page, which reloads; when
						// MoveToFirstPage returns false, for example when already on page 0, the
						// data is reloaded directly.
						if( e.Action != NotifyCollectionChangedAction.Reset && !MoveToFirstPage() )
						{
							RefreshData();
						}
					};
			}
			return _sortDescriptions;
		}
	}

	public IEnumerable SourceCollection
	{
		get { return _sourceCollection; }
	}

	public IEnumerator GetEnumerator()
	{
		return _sourceCollection.GetEnumerator();
	}

	#endregion

	#region INotifyCollectionChanged
		
	private NotifyCollectionChangedEventHandler _collectionChangedHandler;

	public event NotifyCollectionChangedEventHandler CollectionChanged
	{
		add { _collectionChangedHandler += value; }
		remove { _collectionChangedHandler -= value; }
	}

	#endregion

	#region IPagedCollectionView

	private bool _canChangePage;

	public bool CanChangePage
	{
		get { return _canChangePage; }
		set
		{
			_canChangePage = value;
			RaisePropertyChanged( "CanChangePage" );
		}
	}

	private bool _isPageChanging;

	public bool IsPageChanging
	{
		get { return _isPageChanging; }
		private set
		{
			if( _isPageChanging != value )
			{
				_isPageChanging = value;
				RaisePropertyChanged( "IsPageChanging" );
			}
		}
	}

	private int _itemCount;

	public int ItemCount
	{
		get { return _itemCount; }
		set
		{
			if( _itemCount != value )
			{
				_itemCount = value;
				RaisePropertyChanged( "ItemCount" );
			}
		}
	}

	public bool MoveToFirstPage()
	{
		return MoveToPage( 0 );
	}
	
	public bool MoveToLastPage()
	{
		// Zero-based index of the last non-empty page: 250 items at size 100 gives 2, 200 gives 1.
		// With no items the result is -1, which MoveToPage rejects.
		var result = TotalItemCount % PageSize == 0 ? TotalItemCount / PageSize - 1 : TotalItemCount / PageSize;
		return MoveToPage( result );
	}

	public bool MoveToNextPage()
	{
		return MoveToPage( PageIndex + 1 );
	}

	public bool MoveToPage( int index )
	{
		// The upper bound is the integer page count rounded down; for example 250 items at size
		// 100 allows index 2.
		if( index == PageIndex || index < 0 || index > TotalItemCount / PageSize )
		{
			return false;
		}

		//doesn't contain existing elements
		if( index == TotalItemCount / PageSize && TotalItemCount % PageSize == 0 )
		{
			return false;
		}

		var args = new PageChangingEventArgs( index );
		try
		{
			// IsPageChanging is true for the whole move and is cleared in finally, even when the
			// move is cancelled or the load throws.
			IsPageChanging = true;
			var handler = PageChanging;
			if( handler != null )
			{
				handler( this, args );
			}
			if( args.Cancel )
			{
				return false;
			}

			// The field is set before RefreshData so the paging delegate built in the constructor
			// reads the new index.
			pageIndex = index;

			RefreshData();
			RaisePropertyChanged( "PageIndex" );

			var pageChangedHandler = PageChanged;
			if( pageChangedHandler != null )
			{
				pageChangedHandler( this, EventArgs.Empty );
			}
		}
		finally
		{
			IsPageChanging = false;
		}

		return true;
	}

	public bool MoveToPreviousPage()
	{
		return MoveToPage( PageIndex - 1 );
	}

	public event EventHandler< EventArgs > PageChanged;
	public event EventHandler< PageChangingEventArgs > PageChanging;

	private int pageIndex;

	public int PageIndex
	{
		get
		{
			return pageIndex;
		}
		set
		{
			if( pageIndex < 0 || pageIndex > _totalItemCount / PageSize )
			{
				throw new ArgumentOutOfRangeException( "PageIndex must be greater than or equal to 0 and less than the page count" );
			}

			MoveToPage( value );
		}
	}

	private int _pageSize;

	public int PageSize
	{
		get { return _pageSize; }
		set
		{
			if( _pageSize != value )
			{
				_pageSize = value;
				RaisePropertyChanged( "PageSize" );
				// Changing the size reloads immediately with the current page index.
				RefreshData();

			}
		}
	}

	private int _totalItemCount;

	public int TotalItemCount
	{
		get { return _totalItemCount; }
		set
		{
			if( _totalItemCount != value )
			{
				_totalItemCount = value;
				RaisePropertyChanged( "TotalItemCount" );
			}
		}
	}

	#endregion

	#region IEnumerable<T>

	IEnumerator< T > IEnumerable<T>.GetEnumerator()
	{
		return _sourceCollection.GetEnumerator();
	}

	#endregion
}

/// <summary>
/// Runs the given callback when disposed; DeferRefresh uses it to end the deferral.
/// </summary>
internal class DeferRefreshHelper : IDisposable
{
	private Action _callback;

	public DeferRefreshHelper( Action callback )
	{
		_callback = callback;
	}

	public void Dispose()
	{
		_callback.Invoke();
	}
}

}
