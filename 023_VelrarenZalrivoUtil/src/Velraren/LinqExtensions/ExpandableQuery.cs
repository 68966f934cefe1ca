/*
 * Wraps a query so that every expression tree built on it passes through Expand before it reaches
 * the wrapped provider. ExpandableQuery forwards its tree, enumeration and text to the inner query
 * and hands out ExpandableQueryProvider as its provider. That provider expands each tree it gets
 * in CreateQuery or Execute, and wraps new queries again, so operators chained on the result stay
 * expandable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Velraren.LinqExtensions
{
    /// <summary>
    /// A query whose provider expands invocations before passing a tree to the inner query's
    /// provider. The tree of the inner query is already expanded.
    /// </summary>
    internal class ExpandableQuery<T> : IOrderedQueryable<T>
    {
        private readonly IQueryable<T> _inner;
        private readonly ExpandableQueryProvider _provider;

        public ExpandableQuery(IQueryable<T> inner)
        {
            _inner = inner;
            // The inner provider is kept so that expanded trees still go to the original query
            // source.
            _provider = new ExpandableQueryProvider(inner.Provider);
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public Expression Expression
        {
            // Operators chain onto the inner query's tree; the provider expands the whole new tree
            // again when it is created.
            get { return _inner.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumeration runs the inner query directly, since its tree was expanded when it was
            // created.
            return _inner.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return _inner.ToString();
        }
    }

    internal class ExpandableQueryProvider : IQueryProvider
    {
        private readonly IQueryProvider _inner;

        public ExpandableQueryProvider(IQueryProvider inner)
        {
            _inner = inner;
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            // Expands, lets the inner provider build the query, then wraps it so the next operator
            // is expanded too.
            return new ExpandableQuery<TElement>(_inner.CreateQuery<TElement>(expression.Expand()));
        }

        public IQueryable CreateQuery(Expression expression)
        {
            var query = _inner.CreateQuery(expression.Expand());
            // Here the element type is known only at run time, so the generic wrapper is built by
            // reflection through its constructor that takes the inner query.
            var queryType = typeof(ExpandableQuery<>).MakeGenericType(query.ElementType);
            return (IQueryable)Activator.CreateInstance(queryType, query);
        }

        public TResult Execute<TResult>(Expression expression)
        {
            // Terminal operators such as Count or First arrive here; their tree is expanded the
            // same way but yields a value rather than a query.
            return _inner.Execute<TResult>(expression.Expand());
        }

        public object Execute(Expression expression)
        {
            return _inner.Execute(expression.Expand());
        }
    }
}
