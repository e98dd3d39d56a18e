/*
 * Skip/Take paging helpers for queries and lists with zero-based page numbers: size 10 and number
 * 2 skip 20 items and return items 21 to 30.
 */
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class Pager
    {
        public static IQueryable<TEntity> Page<TEntity>(this IQueryable<TEntity> entities, int size = 10, int number = 0)
        {
            var skip = number * size;
            var take = size;
            return entities.Skip(skip).Take(take);
        }

        public static List<TEntity> PageForList<TEntity>(this List<TEntity> entities, int size = 10, int number = 0)
        {
            var skip = number * size;
            var take = size;
            return entities.Skip(skip).Take(take).ToList();
        }
    }
}
