/*
 * Paging helpers for IQueryable queries. They skip and take rows by a zero-based page number. One
 * helper also drains a query page by page into memory.
 */
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Common.Extensions;

public static class QueryExtensions
{
    public static IQueryable<T> Paging<T>(this IQueryable<T> query, (int Page, int PageSize) pageData)
    {
        return query.Paging(pageData.Page, pageData.PageSize);
    }

    public static IQueryable<T> Paging<T>(this IQueryable<T> query, int page, int pageSize)
    {
        // The page number is zero-based: page 2 with pageSize 10 skips 20 rows and takes rows 21
        // to 30.
        return query.Skip(page * pageSize)
                    .Take(pageSize);
    }

    /// <summary>
    /// Issues one database query per page until a page comes back empty, then returns all non-empty
    /// pages in order.
    /// </summary>
    public static async Task<IEnumerable<IEnumerable<T>>> PaginatedResultAsync<T>(this IQueryable<T> query, int pageSize, CancellationToken cancellationToken)
    {
        int page = 0;
        var result = new List<List<T>>();

        while (true)
        {
            var paginatedList = await query.Paging(page, pageSize).ToListAsync(cancellationToken);

            if (paginatedList.Count > 0)
            {
                result.Add(paginatedList);
            }
            else
            {
                // With pageSize 0, Take(0) returns nothing on the first query, so the result is an
                // empty list.
                return result;
            }

            page++;
        }
    }
}
