/*
 * Presents a fixed source collection as a list of checkable entries and tracks whether any are
 * checked. Each source item is wrapped in an ObservableMapping whose display text comes from the
 * supplied delegate. A change on any mapping re-raises IsDirty, so bindings see the filter become
 * active or inactive as entries are toggled. The two-parameter subclass turns the current
 * selection into a LINQ predicate over TExpression. It uses caller-supplied per-item equal and
 * not-equal expressions, combined according to FilterOption.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Infrastructure.Utilities;


namespace Velraren.Net.Console.Common
{
	public class ItemsFilter< T > : FilterViewModel
	{
		/// <summary>
		/// Kept for the object's lifetime so Clear can rebuild the mappings from the same items
		/// every time.
		/// </summary>
		private readonly IEnumerable< T > _sourceCollection;
		private readonly Func< T, string > _itemDisplayName;


		private FilterOption _filterOption;
		public FilterOption FilterOption
		{
			get
			{
				return _filterOption;
			}
			set
			{
				_filterOption = value;
				RaisePropertyChanged( "FilterOption" );
			}
		}


		/// <summary>
		/// True as soon as one mapping is selected; the filter option alone does not make it dirty.
		/// </summary>
		public override bool IsDirty
		{
			get
			{
				return SelectedItems.Count() > 0;
			}
		}

		private ObservableCollection< ObservableMapping< T > > _items;
		public ObservableCollection< ObservableMapping< T > > Items
		{
			get
			{
				if( _items == null )
				{
					_items = new ObservableCollection< ObservableMapping< T > >();
				}

				return _items;
			}
			// Mappings assigned through this setter are not subscribed here; only Clear attaches
			// OnMappingPropertyChanged to them.
			set
			{
				_items = value;
				RaisePropertyChanged( "Items" );
			}
		}

		public IEnumerable<T> SelectedItems
		{
			get
			{
				// Evaluated afresh on each access, so it always reflects the current Selected
				// flags.
				return Items.Where( x => x.Selected ).Select( x => x.Item );
			}
		}

		public ItemsFilter( IEnumerable< T > items, string displayName, Func< T, string > itemDisplayName ) : base( displayName )
		{
			// Both fields must be set before Clear runs, since Clear reads them.
			_sourceCollection = items;
			_itemDisplayName = itemDisplayName;
			// Clear is sealed, so this call from the constructor cannot reach a subclass override
			// that runs before the subclass is constructed.
			Clear();
		}

		/// <summary>
		/// Detaches handlers from the old mappings before rebuilding, so discarded mappings stop
		/// raising IsDirty. The filter option is reset to Included and all selections are cleared.
		/// </summary>
		public sealed override void Clear()
		{
			foreach( var item in Items )
			{
				item.PropertyChanged -= OnMappingPropertyChanged;
			}

			Items.Clear();
			FilterOption = FilterOption.Included;
			foreach( var item in _sourceCollection )
			{
				var mapping = new ObservableMapping< T >( item, _itemDisplayName( item ), false );
				mapping.PropertyChanged += OnMappingPropertyChanged;

				Items.Add( mapping );
			}

			RaisePropertyChanged( "IsDirty" );
		}

		/// <summary>
		/// Any property change on a mapping re-raises IsDirty, including DisplayName changes, not
		/// only Selected.
		/// </summary>
		private void OnMappingPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			RaisePropertyChanged( "IsDirty" );
		}
	}

	public class ItemsFilter< T, TExpression > : ItemsFilter< T >, IExpressionFilter< TExpression >
	{
		public ItemsFilter( IEnumerable< T > items, string displayName, Func< T, string > itemDisplayName ) : base( items,  displayName, itemDisplayName )
		{
		}

		/// <summary>
		/// Each delegate maps one selected item to a predicate; both must be assigned before
		/// GetFilterExpression is called.
		/// </summary>
		public Func< T, Expression< Func< TExpression, bool > > > ItemEqualExpression { get; set; }
		public Func< T, Expression< Func< TExpression, bool > > > ItemNotEqualExpression { get; set; }

		public Expression< Func< TExpression, bool > > GetFilterExpression()
		{
			if( ItemEqualExpression == null )
			{
				throw new InvalidOperationException( "You have to define ItemEqualExpression" );
			}

			if( ItemNotEqualExpression == null )
			{
				throw new InvalidOperationException( "You have to define ItemNotEqualExpression" );
			}

			// Snapshot of the selection so the combined expression is built from one consistent
			// set.
			var selectedItems = SelectedItems.ToList();

			// Included matches any selected item: the conditions are ORed starting from false. With
			// nothing selected the result matches no rows.
			if( this.FilterOption == FilterOption.Included )
			{
				var aggregatedExpression = PredicateBuilder.False< TExpression >();
				foreach( var item in selectedItems )
				{
					aggregatedExpression = aggregatedExpression.Or( ItemEqualExpression( item ) );
				}

				return aggregatedExpression;
			}
			else
			{
				// Any option other than Included excludes every selected item: not-equal
				// conditions are ANDed starting from true, so with nothing selected all rows
				// match. Example: items A and B selected gives true AND ItemNotEqualExpression(A)
				// AND ItemNotEqualExpression(B).
				var aggregatedExpression = PredicateBuilder.True< TExpression >();
				foreach( var item in selectedItems )
				{
					aggregatedExpression = aggregatedExpression.And( ItemNotEqualExpression( item ) );
				}
				return aggregatedExpression;
			}
		}
	}
}
