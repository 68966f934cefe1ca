using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Velraren.Net.Console.Infrastructure.Utilities
{
    public static class QueryHelper<T>
    {
        /// <summary>
        /// Appends the sort descriptions to the query in their order: the first one as OrderBy, the
        /// rest as ThenBy. A property name may be a dotted path ("Node.Name"); an empty one sorts
        /// by the item itself.
        /// </summary>
        public static IQueryable<T> BuildSortQueryForSortDescriptions(IQueryable<T> query,
                                                                      SortDescriptionCollection sortDescriptions)
        {
            if (query == null)
                throw new ArgumentNullException("query");
            if (sortDescriptions == null)
                throw new ArgumentNullException("sortDescriptions");

            bool first = true;
            foreach (var sortDescription in sortDescriptions)
            {
                var parameter = Expression.Parameter(typeof(T), "item");
                Expression key = parameter;
                if (!string.IsNullOrEmpty(sortDescription.PropertyName))
                {
                    foreach (var member in sortDescription.PropertyName.Split('.'))
                    {
                        key = Expression.PropertyOrField(key, member);
                    }
                }

                string methodName;
                if (sortDescription.Direction == ListSortDirection.Ascending)
                    methodName = first ? "OrderBy" : "ThenBy";
                else
                    methodName = first ? "OrderByDescending" : "ThenByDescending";

                // Built as a Queryable call on the query's own expression, so the sort travels with
                // the query to its provider.
                var call = Expression.Call(typeof(Queryable), methodName, new[] { typeof(T), key.Type },
                                           query.Expression,
                                           Expression.Quote(Expression.Lambda(key, parameter)));
                query = query.Provider.CreateQuery<T>(call);
                first = false;
            }
            return query;
        }
    }
}
