/*
 * Carries a one-based page request and turns it into a Skip and Take over any query.
 */
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    [System.Runtime.Serialization.DataContract]
    public class PagingInfo
    {
        [System.Runtime.Serialization.DataMember]
        public int Page { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PageSize { get; set; }

        public PagingInfo(int page, int pageSize)
        {
            this.Page = page;
            this.PageSize = pageSize;
        }
    }

    public static class PagingExtenstions
    {
        public static IQueryable<T> Paginate<T>(this IQueryable<T> input, PagingInfo pagingInfo)
        {
            // Page is one-based: page 3 with size 20 skips 40 and takes 20, giving items 41 to 60.
            var skip = (pagingInfo.Page - 1) * pagingInfo.PageSize;

            return input.Skip(skip).Take(pagingInfo.PageSize);
        }
    }
}
