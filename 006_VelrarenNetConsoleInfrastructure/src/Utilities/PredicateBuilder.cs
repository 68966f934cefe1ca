using System;
using System.Linq.Expressions;

namespace Velraren.Net.Console.Infrastructure.Utilities
{
    /// <summary>
    /// Builds filter predicates piece by piece: start from True (for And) or False (for Or) and
    /// join the conditions on.
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>()
        {
            return item => true;
        }

        public static Expression<Func<T, bool>> False<T>()
        {
            return item => false;
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left,
                                                       Expression<Func<T, bool>> right)
        {
            return Combine(left, right, Expression.AndAlso);
        }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left,
                                                      Expression<Func<T, bool>> right)
        {
            return Combine(left, right, Expression.OrElse);
        }

        /// <summary>
        /// The right body is rewritten onto the left lambda's parameter, so the result is one
        /// plain lambda with no invocation in it: the query provider and the editable expression
        /// sent to the server see ordinary member accesses.
        /// </summary>
        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> left,
                                                            Expression<Func<T, bool>> right,
                                                            Func<Expression, Expression, BinaryExpression> merge)
        {
            if (left == null)
                throw new ArgumentNullException("left");
            if (right == null)
                throw new ArgumentNullException("right");

            var parameter = left.Parameters[0];
            var rightBody = new ParameterReplacer(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(merge(left.Body, rightBody), parameter);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : node;
            }
        }
    }
}
