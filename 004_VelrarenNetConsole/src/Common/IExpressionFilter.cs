/*
 * Declares one method that returns a boolean predicate expression over items of type T.
 */
using System;
using System.Linq.Expressions;

namespace Velraren.Net.Console.Common
{
    public interface IExpressionFilter<T>
    {
        Expression<Func<T, bool>> GetFilterExpression();
    }
}
