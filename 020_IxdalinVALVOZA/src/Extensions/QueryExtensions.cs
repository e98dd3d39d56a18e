/*
 * Paging helpers for IQueryable with zero-based page numbers, plus a loader that reads a whole
 * query into memory page by page.
 */
using Microsoft.EntityFrameworkCore;
namespace Ixdalin.VALVOZA.Extensions
{
    internal static class QueryExtensions
    {
        public static IQueryable<T> Paging<T>(this IQueryable<T> query, (int page, int pageSize) pageData)
        {
            return Paging(query, pageData.page, pageData.pageSize);
        }

        public static IQueryable<T> Paging<T>(this IQueryable<T> query, int page, int pageSize)
        {
            // Pages are zero-based: page 2 with pageSize 10 skips 20 rows and takes rows 21 to 30.
            return query.Skip(page * pageSize).Take(pageSize);
        }

        public static async Task<IEnumerable<IEnumerable<T>>> PaginatedResultAsync<T>(this IQueryable<T> query, int pageSize, CancellationToken cancellationToken)
        {

            var page = 0;
            var result = new List<List<T>>();

            // Each pass runs a separate query. The loop ends at the first empty page, so a final
            // short page is still kept.
            while (true)
            {
                var items = await query.Paging(page, pageSize)
                     .ToListAsync(cancellationToken);

                if (items.Any())
                {
                    result.Add(items);
                }
                else
                {
                    return result;
                }

                page++;
            }
        }
    }
};
