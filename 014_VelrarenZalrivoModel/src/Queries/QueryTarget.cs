/*
 * Declares an empty data contract class implementing IQueryTarget, and a generic IQueryable<T>
 * whose every member throws NotSupportedException.
 */
namespace Velraren.Zalrivo.Model.Queries
{
    using System.Runtime.Serialization;
   
    [DataContract]
    public class QueryTargetBase : IQueryTarget
    {    
    }

    /// <typeparam name="T">Type of the queried entity.</typeparam>
    public class QueryTarget<T> : System.Linq.IQueryable<T>, System.Collections.Generic.IEnumerable<T>, System.Linq.IQueryable, System.Collections.IEnumerable, IQueryTarget
    {
        /// <summary>
        /// Queryable operators read Provider and foreach calls GetEnumerator, so applying either to
        /// an instance throws NotSupportedException.
        /// </summary>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator() { throw new System.NotSupportedException(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { throw new System.NotSupportedException(); }
        public System.Type ElementType { get { throw new System.NotSupportedException(); } }
        public System.Linq.Expressions.Expression Expression { get { throw new System.NotSupportedException(); } }
        public System.Linq.IQueryProvider Provider { get { throw new System.NotSupportedException(); } }
    }
}
