using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Common
{
     /// <summary>
     /// Loads server data asynchronously and reports the results through Loaded.
     /// </summary>
     public interface ILoadOperation<TResult>
    {
        void Load();
        event EventHandler<LoadedEventArgs<TResult>> Loaded;

        /// <summary>
        /// Function generates SortDescriptions for querying purpuses.
        /// </summary>
        Func<SortDescriptionCollection> SortDescriptions { get; set; }

        /// <summary>
        /// Function generates paging info for querying purposes.
        /// </summary>
        Func<PagingInfo> PagingInfo { get; set; } 
    }

     /// <summary>
     /// Builds a query over TInput, filters it, sends it to the server through ServerCall and hands
     /// the results to OperationCompleted.
     /// </summary>
     public interface ILoadOperation<TInput, TResult> : ILoadOperation<TResult>
    {
        /// <summary>
        /// Receives the loaded items together with the server's query result details.
        /// </summary>
        void OperationCompleted(IEnumerable<TResult> result, RemoteQueryResult remoteQueryResult);

        /// <summary>
        /// Function generates query.
        /// </summary>
        Func<IQueryable<TInput>> CreateQuery { get; set; }

        /// <summary>
        /// Function generates client-side filter expressions.
        /// </summary>
        Func<Expression<Func<TInput, bool>>> FilterExpression { get; set; }

        /// <summary>
        /// Function which represents the call to server.
        /// </summary>
        Action<IQueryable<TInput>, PagingInfo> ServerCall { get; set; }
    }
}
