using System;
using System.Linq;
using System.Linq.Expressions;

namespace Velraren.LinqExtensions
{
    public static class ExpandableQueryExtensions
    {
        /// <summary>
        /// Wraps the query so that every invocation of a lambda expression in its tree, as left by
        /// predicates combined with Expression.Invoke, is replaced by the lambda's body before the
        /// underlying provider sees the tree. LINQ to Entities cannot translate such invocations.
        /// Operators applied to the result are expanded the same way.
        /// </summary>
        public static IQueryable<T> AsExpandable<T>(this IQueryable<T> query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (query is ExpandableQuery<T>)
            {
                return query;
            }

            var expanded = query.Expression.Expand();
            if (expanded != query.Expression)
            {
                query = query.Provider.CreateQuery<T>(expanded);
            }
            return new ExpandableQuery<T>(query);
        }

        /// <summary>
        /// Returns the expression with each invoked lambda expression inlined, its parameters
        /// replaced by the invocation's arguments.
        /// </summary>
        internal static Expression Expand(this Expression expression)
        {
            return expression == null ? null : new InvocationExpander().Visit(expression);
        }
    }
}
