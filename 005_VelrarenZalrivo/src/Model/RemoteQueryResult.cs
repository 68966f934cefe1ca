/*
 * Reports how many items a remote query returned and how many matched in total, together with the
 * paging used.
 */
using System.Runtime.Serialization;
using System.Windows;
using Velraren.ExpressionBuilder.Expressions;
using Velraren.Zalrivo.Model.Queries;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class RemoteQueryResult
    {
        /// <summary>
        /// One shared static instance whose properties are settable, so a change made to it is seen
        /// by every caller.
        /// </summary>
        public static RemoteQueryResult EmptyQueryResult = new RemoteQueryResult(){ResultCount = 0, TotalCount = 0};

        [DataMember]
        public int TotalCount { get; set; }
        
        [DataMember]
        public int ResultCount { get; set; }

        [DataMember]
        public PagingInfo PagingInfo { get; set; }
    }
}
