/*
 * Serializable summary of a query's outcome, with total and returned counts and paging
 * information. EmptyQueryResult is one shared static instance with both counts at zero.
 */
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class RemoteQueryResult
    {
        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int ResultCount { get; set; }

        [DataMember]
        public PagingInfo PagingInfo { get; set; }

        public static RemoteQueryResult EmptyQueryResult = new RemoteQueryResult { ResultCount = 0, TotalCount = 0 };
    }
}
