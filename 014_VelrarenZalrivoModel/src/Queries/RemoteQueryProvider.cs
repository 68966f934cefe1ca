/*
 * Query provider for RemoteQueryable. The generic CreateQuery, which Queryable operators call,
 * wraps each composed expression in a new RemoteQueryable that shares this provider, so chained
 * operators build up a tree without running it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Velraren.Zalrivo.Model.Queries
{
    public class RemoteQueryProvider : IQueryProvider
    {
        public IQueryable<TElement> CreateQuery<TElement>(System.Linq.Expressions.Expression expression)
        {
            return new RemoteQueryable<TElement>(this, expression);
        }

        public IQueryable CreateQuery(System.Linq.Expressions.Expression expression)
        {
            throw new NotImplementedException();
        }

        public TResult Execute<TResult>(System.Linq.Expressions.Expression expression)
        {
            throw new NotImplementedException();
        }

        public object Execute(System.Linq.Expressions.Expression expression)
        {
            throw new NotImplementedException();
        }
    }
}
