/*
 * Carries a client-built filter expression and paging settings across a data contract boundary,
 * and applies the expression to a query on the receiving side.
 */
using System.Runtime.Serialization;
using System.Windows;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.Zalrivo.Model.Queries;
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    [KnownType(typeof (QueryTargetBase))]
    [KnownType(typeof(SystemMessageLevel))]
    [KnownType(typeof(TaskResultStatus))]
    [KnownType(typeof(Shield))]
    public class RemoteQuery
    {
        [DataMember]
        public PagingInfo PagingInfo { get; set; }

        [DataMember]
        public EditableExpression EditableExpression { get; set; }

        /// <summary>
        /// Passes the query to EditableExpression, which must be set; PagingInfo plays no part
        /// here.
        /// </summary>
        public IQueryable<T> Apply<T>(IQueryable<T> target)
        {
            return EditableExpression.Apply(target);
        }
    }
}
