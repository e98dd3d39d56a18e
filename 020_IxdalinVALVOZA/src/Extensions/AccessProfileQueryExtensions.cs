/*
 * Adds an ordering step to access-profile queries. OrderByCriteria hands off to ApplyOrder, which
 * picks a direction and then a column-specific OrderBy or OrderByDescending. It only composes the
 * IQueryable, so nothing runs until the caller enumerates it.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Models.AccessProfiles;
using System.Linq;

namespace Ixdalin.VALVOZA.Extensions
{
    internal static class AccessProfileQueryExtensions
    {
        public static IQueryable<AccessProfile> OrderByCriteria(this IQueryable<AccessProfile> query,
            AccessProfileOrderColumn criteria,
            SortingDirections direction)
        {
            return ApplyOrder(query, criteria, direction);
        }

        #region Private Methods

        private static IQueryable<AccessProfile> ApplyOrder(IQueryable<AccessProfile> query,
            AccessProfileOrderColumn criteria,
            SortingDirections direction)
        {
            // Only Ascending sorts ascending. Descending, and any other enum value including an
            // undefined cast number, falls to the descending branch.
            return direction switch
            {
                not SortingDirections.Ascending => SortDescending(query, criteria),
                _ => SortAscending(query, criteria)
            };
        }

        private static IQueryable<AccessProfile> SortAscending(IQueryable<AccessProfile> query,
            AccessProfileOrderColumn criteria)
        {
            // None falls back to Id, so the result still has a defined order. A column not listed
            // returns the query untouched, with no ordering added.
            return criteria switch
            {
                AccessProfileOrderColumn.None => query.OrderBy(x => x.Id),
                AccessProfileOrderColumn.Name => query.OrderBy(x => x.Name),
                _ => query,
            };
        }

        private static IQueryable<AccessProfile> SortDescending(IQueryable<AccessProfile> query,
            AccessProfileOrderColumn criteria)
        {
            return criteria switch
            {
                AccessProfileOrderColumn.None => query.OrderByDescending(x => x.Id),
                AccessProfileOrderColumn.Name => query.OrderByDescending(x => x.Name),
                _ => query,
            };
        }
        #endregion
    }
}
