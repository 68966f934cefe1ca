/*
 * Supplies the client-side query pieces: QueryTargetBase is an empty data-contract marker used as
 * a placeholder source, and RemoteQueryable<T> holds an expression tree plus the provider that
 * extends it. New instances start from a constant QueryTarget<T> root; RemoteQueryProvider creates
 * further instances through the two-argument constructor as operators are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Linq.Expressions;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.ExpressionBuilder.Extensions;

namespace Velraren.Zalrivo.Model.Queries
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class QueryTargetBase : IQueryTarget { }

    public class RemoteQueryable<T> : IOrderedQueryable<T>
    {
        private Type _elementType;
        private Expression _expression;
        private IQueryProvider _provider;

        public RemoteQueryable()
        {
            // The root constant is typed IQueryable<T> so Queryable operators accept it as their
            // source.
            _expression = Expression.Constant((new QueryTarget<T>()), typeof(IQueryable<T>));
            _provider = new RemoteQueryProvider();
        }

        public RemoteQueryable(IQueryProvider provider)
        {
            _expression = Expression.Constant((new QueryTarget<T>()), typeof(IQueryable<T>));
            _provider = provider;
        }

        public RemoteQueryable(IQueryProvider provider, Expression expression)
        {
            _provider = provider;
            _expression = expression;
        }

        /// <summary>
        /// Wraps the current tree as it is; placeholder substitution is done by
        /// ToEditableExpression, not here.
        /// </summary>
        public EditableExpression GetRemoteExpression()
        {
            var exp = EditableExpression.CreateEditableExpression(this.Expression);
            return exp;
        }

        public IEnumerator<T> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        public Type ElementType
        {
            get { return _elementType; }
        }

        public Expression Expression
        {
            get { return _expression; }
        }


        public IQueryProvider Provider
        {
            get { return _provider; }
        }
    }
}
