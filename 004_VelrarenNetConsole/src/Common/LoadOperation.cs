/*
 * Describes a paged, sorted, filtered query as a set of delegates and runs it in two halves. Load
 * validates the delegates and builds the query from CreateQuery, the optional FilterExpression and
 * the required sort order. It then passes that query and paging info to ServerCall. The result
 * comes back separately: whoever completes the server call invokes OperationCompleted, which
 * raises Loaded with the entities and the remote query result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Net.Console.Infrastructure.Utilities;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Common
{
	public class LoadOperation< TInput, TResult > : ILoadOperation< TInput, TResult >
	{
		public Func< IQueryable< TInput > > CreateQuery { get; set; }

		public Func< System.Linq.Expressions.Expression< Func< TInput, bool > > > FilterExpression { get; set; }

		public Func< System.ComponentModel.SortDescriptionCollection > SortDescriptions { get; set; }
		public Func< PagingInfo > PagingInfo { get; set; }
		/// <summary>
		/// Receives the finished query and paging info; it is expected to lead to
		/// OperationCompleted when results arrive.
		/// </summary>
		public Action< IQueryable< TInput >, PagingInfo > ServerCall { get; set; }

		public LoadOperation()
		{
			// Default used until a caller replaces it: first page, 100 items.
			PagingInfo = () => new PagingInfo( 1, 100 );
		}
		public void Load()
		{
			// All required delegates are checked before CreateQuery is invoked, so a missing one
			// throws without building a query.
			if( CreateQuery == null )
			{
				throw new InvalidOperationException( "You must specify CreateQuery delegate" );
			}

			if( ServerCall == null )
			{
				throw new InvalidOperationException( "You must specify server action to call" );
			}

			if( SortDescriptions == null )
			{
				throw new InvalidOperationException( "You must SortDescriptions delegate" );
			}
			var query = CreateQuery();

			if( FilterExpression != null )
			{
				// The filter is applied before sorting, so sorting operates on the filtered query.
				query = query.Where( FilterExpression() );
			}

			var sortDescriptions = SortDescriptions();
			// An empty sort collection throws only after the query has been created and filtered.
			if( sortDescriptions.Count == 0 )
			{
				throw new InvalidOperationException( "You must specify at least one sort description" );
			}

			query = QueryHelper< TInput >.BuildSortQueryForSortDescriptions( query, sortDescriptions );

			var pagingInfo = PagingInfo();

			ServerCall( query, pagingInfo );
		}

		#region ILoadOperation

		public event EventHandler< LoadedEventArgs< TResult > > Loaded;

		public void OperationCompleted( IEnumerable< TResult > items, RemoteQueryResult queryResult )
		{
			var handler = Loaded;
			if( handler != null )
			{
				handler( this, new LoadedEventArgs< TResult >( items, queryResult ) );
			}
		}

		#endregion
	}

	/// <summary>
	/// Shorthand for an operation whose result type equals its query type.
	/// </summary>
	public class LoadOperation< T > : LoadOperation< T, T >
	{
	}

	public class LoadedEventArgs< T > : EventArgs
	{
		public IEnumerable< T > Entities { get; private set; }
		public RemoteQueryResult QueryResult{ get; set; }

		public LoadedEventArgs( IEnumerable< T > items, RemoteQueryResult queryResult )
		{
			Entities = items;
			QueryResult = queryResult;
		}
	}
}
