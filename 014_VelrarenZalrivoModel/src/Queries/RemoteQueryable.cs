/*
 * A queryable that only records a LINQ expression tree. With no expression given, the tree starts
 * as a constant holding a new QueryTarget<T>, typed as IQueryable<T> so Queryable operators accept
 * it as a source. Each operator applied through the provider yields a new RemoteQueryable with a
 * larger tree. GetRemoteExpression wraps that tree as an EditableExpression as it stands, without
 * the placeholder swap that ToEditableExpression performs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Velraren.ExpressionBuilder.Expressions;

namespace Velraren.Zalrivo.Model.Queries
{
    public class RemoteQueryable<T> : IOrderedQueryable<T>
    {
        private Type _elementType;
        private Expression _expression;
        private IQueryProvider _provider;

        public RemoteQueryable()
        {
            // The constant's declared type is IQueryable<T> rather than QueryTarget<T>, so
            // operator calls built on it have the right static type.
            _expression = Expression.Constant(new QueryTarget<T>(), typeof(IQueryable<T>));
            _provider = new RemoteQueryProvider();
        }

        public RemoteQueryable(IQueryProvider provider)
        {
            _expression = Expression.Constant(new QueryTarget<T>(), typeof(IQueryable<T>));
            _provider = provider;
        }

        /// <summary>
        /// Used by RemoteQueryProvider.CreateQuery to carry an already composed tree forward.
        /// </summary>
        public RemoteQueryable(IQueryProvider provider, Expression expression)
        {
            _provider = provider;
            _expression = expression;
        }

        public EditableExpression GetRemoteExpression()
        {
            return EditableExpression.CreateEditableExpression(Expression);
        }

        public IEnumerator<T> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        public Type ElementType
        {
            get
            {
                return _elementType;
            }
        }

        public System.Linq.Expressions.Expression Expression 
        {
            get
            {
                return _expression;
            }
        }

        public IQueryProvider Provider
        {
            get
            {
                return _provider;
            }
        }
    }
}
