/*
 * Skips (Page - 1) * PageSize items and takes PageSize, so page 3 of size 20 returns items 41 to
 * 60.
 */
using System.Linq;
using System.Linq.Expressions;

namespace Velraren.Zalrivo.Model
{
    public static class PagingExtenstions
    {
        public static IQueryable<T> Paginate<T>(this IQueryable<T> input, PagingInfo pagingInfo)
        {
            int skipItems = (pagingInfo.Page - 1) * pagingInfo.PageSize;
            return input.Skip(skipItems).Take(pagingInfo.PageSize);
        }
    }
}
