/*
 * Serializable pair of a one-based page number and a page size, read by Paginate to choose which
 * slice to return.
 */
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class PagingInfo
    {
        [DataMember]
        public int Page { get; set; }
        [DataMember]
        public int PageSize { get; set; }

        public PagingInfo(int page, int pageSize)
        {
            this.Page = page;
            this.PageSize = pageSize;
        }
    }
}
