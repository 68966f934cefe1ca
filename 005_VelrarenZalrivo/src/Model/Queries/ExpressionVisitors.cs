/*
 * Converts a LINQ expression tree into an editable form and back. ToEditableExpression swaps each
 * constant node whose value implements IQueryTarget for an empty QueryTargetBase, so the root
 * query source does not stay in the tree; Apply puts a real IQueryable into those placeholders and
 * builds a query through that source's provider. RemoteQueryProvider lets operators chained on a
 * RemoteQueryable keep producing RemoteQueryable instances that carry the growing tree.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.ExpressionBuilder.Extensions;

namespace Velraren.Zalrivo.Model.Queries
{
    public static class ExpressionExtensions
    {
        public static EditableExpression ToEditableExpression(this Expression expression)
        {
            EditableExpression expr = EditableExpression.CreateEditableExpression(expression);
            foreach (EditableExpression current in expr.Nodes())
            {
                if (current is EditableConstantExpression)
                {
                    EditableConstantExpression constExpr = (EditableConstantExpression)current;

                    // Matched by interface, so both QueryTarget<T> roots and QueryTargetBase
                    // placeholders are replaced.
                    if (constExpr.Value != null && typeof(IQueryTarget).IsAssignableFrom(constExpr.Value.GetType()))
                    {
                        constExpr.Value = new QueryTargetBase();
                    }
                }
            }
            return expr;
        }

        public static IQueryable<T> Apply<T>(this EditableExpression expr, IQueryable<T> target)
        {
            foreach (EditableExpression current in expr.Nodes())
            {
                if (current is EditableConstantExpression)
                {
                    EditableConstantExpression constExpr = (EditableConstantExpression)current;
                    if (constExpr.Value != null && typeof(IQueryTarget).IsAssignableFrom(constExpr.Value.GetType()))
                    {
                        // The nodes of the passed expression are edited in place, so the caller's
                        // EditableExpression now holds the target too.
                        constExpr.Value = target.AsQueryable<T>();
                    }
                }
            }
            // The rebuilt tree goes to the target's own provider, so what the query does from here
            // depends on that provider.
            return (IQueryable<T>) target.Provider.CreateQuery(expr.ToExpression());
        }
    }

    public class RemoteQueryProvider : IQueryProvider
    {
        /// <summary>
        /// Queryable operators call this with the extended tree; wrapping it with this provider
        /// sends later operators back here as well.
        /// </summary>
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new RemoteQueryable<TElement>(this, expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
            throw new NotImplementedException();
        }

        public TResult Execute<TResult>(Expression expression)
        {
            throw new NotImplementedException();
        }

        public object Execute(Expression expression)
        {
            throw new NotImplementedException();
        }
    }
}
