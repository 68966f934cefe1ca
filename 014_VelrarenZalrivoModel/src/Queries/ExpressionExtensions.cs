/*
 * Turns a LINQ expression tree into an editable, placeholder-based form and later binds it to a
 * real data source. ToEditableExpression wraps the tree and replaces every constant whose value
 * implements IQueryTarget with a new QueryTargetBase. Apply does the reverse: it points each such
 * constant at the supplied queryable and asks that queryable's provider to build the query. Both
 * methods walk the same node set and change constant values in place.
 */
using System.Linq;
using System.Linq.Expressions;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.ExpressionBuilder.Extensions;

namespace Velraren.Zalrivo.Model.Queries
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Converts the expression to an editable expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns></returns>
        public static EditableExpression ToEditableExpression(this Expression expression)
        {
            var queryTarget = typeof(IQueryTarget);
            var result = EditableExpression.CreateEditableExpression(expression);
            foreach (var expr in result.Nodes())
            {
                if (expr is EditableConstantExpression)
                {
                    var expr2 = (EditableConstantExpression)expr;
                    if (expr2.Value != null && queryTarget.IsAssignableFrom(expr2.Value.GetType()))
                    {
                        // Dropping the concrete source object leaves only a plain QueryTargetBase
                        // marker in the tree, which Apply can find again later.
                        expr2.Value = new QueryTargetBase();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets all QueryTargets to the provided target, and returns a queryable to query.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expr">The expr.</param>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        public static IQueryable<T> Apply<T>(this EditableExpression expr, IQueryable<T> target)
        {
            foreach (var expr2 in expr.Nodes())
            {
                if (expr2 is EditableConstantExpression)
                {
                    var constExpr = (EditableConstantExpression)expr2;
                    if (constExpr.Value != null && typeof(IQueryTarget).IsAssignableFrom(constExpr.Value.GetType()))
                    {
                        // This changes expr itself, so applying the same EditableExpression to a
                        // second target rebinds the same nodes again.
                        constExpr.Value = target.AsQueryable();
                    }
                }
            }

            // The target's own provider turns the rebuilt tree into its query, so execution
            // follows the target's rules.
            return (IQueryable<T>)target.Provider.CreateQuery(expr.ToExpression());
        }
    }
}
