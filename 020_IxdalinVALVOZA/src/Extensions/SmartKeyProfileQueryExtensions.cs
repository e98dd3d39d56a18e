/*
 * Adds a sort step to smart key profile queries from a column choice and a direction. The public
 * entry passes both to a switch on the direction. That switch picks an ascending or a descending
 * helper, and each helper then switches on the column.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Models.SmartKeyProfiles;

namespace Ixdalin.VALVOZA.Extensions;

internal static class SmartKeyProfileQueryExtensions
{
    public static IQueryable<SmartKeyProfile> OrderByCriteria(this IQueryable<SmartKeyProfile> query,
        SmartKeyProfileOrderColumn criteria, SortingDirections direction)
    {
        return ApplyOrder(query, criteria, direction);
    }

    private static IQueryable<SmartKeyProfile> ApplyOrder(IQueryable<SmartKeyProfile> query,
        SmartKeyProfileOrderColumn criteria, SortingDirections direction)
    {
        // Only Ascending sorts ascending; every other direction value sorts descending.
        return direction switch
        {
            SortingDirections.Ascending => SortAscending(query, criteria),
            _ => SortDescending(query, criteria)
        };
    }

    private static IQueryable<SmartKeyProfile> SortAscending(IQueryable<SmartKeyProfile> query,
        SmartKeyProfileOrderColumn criteria)
    {
        // None orders by Id. A column not listed here returns the query unchanged, with no
        // ordering applied.
        return criteria switch
        {
            SmartKeyProfileOrderColumn.None => query.OrderBy(x => x.Id),
            SmartKeyProfileOrderColumn.Name => query.OrderBy(x => x.Name),
            _ => query
        };
    }

    private static IQueryable<SmartKeyProfile> SortDescending(IQueryable<SmartKeyProfile> query,
        SmartKeyProfileOrderColumn criteria)
    {
        // Mirrors the ascending cases, including leaving the query unordered for a column not
        // listed.
        return criteria switch
        {
            SmartKeyProfileOrderColumn.None => query.OrderByDescending(x => x.Id),
            SmartKeyProfileOrderColumn.Name => query.OrderByDescending(x => x.Name),
            _ => query
        };
    }
}
