/*
 * Stands as the root source in a RemoteQueryable's expression tree and holds no data. Implementing
 * IQueryTarget is what lets ExpressionExtensions find this constant and replace it with a
 * placeholder or a real queryable.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
namespace Velraren.Zalrivo.Model.Queries
{
    public class QueryTarget<T> : IQueryable<T>, IQueryTarget
    {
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
            get { throw new NotImplementedException(); }
        }

        public Expression Expression
        {
            get { throw new NotImplementedException(); }
        }

        public IQueryProvider Provider
        {
            get { throw new NotImplementedException(); }
        }
    }
}
