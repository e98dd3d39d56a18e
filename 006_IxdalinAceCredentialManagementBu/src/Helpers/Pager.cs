/*
 * Zero-based paging helpers for queries and lists: number times size items are skipped and size
 * items taken, so size 10 and number 2 gives items 20 to 29.
 */
using System.Linq;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class Pager
    {
        public static IQueryable<TEntity> Page<TEntity>(this IQueryable<TEntity> entities, int size = 10, int number = 0)
        {
            var skipAmount = number * size;
            var takeAmount = size;
            return entities.Skip(skipAmount).Take(takeAmount);
        }

        public static List<TEntity> PageForList<TEntity>(this List<TEntity> entities, int size = 10, int number = 0)
        {
            var skipAmount = number * size;
            var takeAmount = size;
            // Materializes the page as a new list.
            return entities.Skip(skipAmount).Take(takeAmount).ToList();
        }
    }
}
