/*
 * Expands user ranges into a flat list of distinct ids; a null input gives an empty list.
 */
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Extensions;

internal static class MultiUserRangesExtensions
{
    public static IReadOnlyList<int> GetMultiUserIds(this IEnumerable<MultiUserRange> userRanges)
    {
        if (userRanges == null) return new List<int>();

        // Duplicates from overlapping ranges are removed before the cast to int.
        return userRanges
        .SelectMany(range => range.GetRange())
        .Distinct()
        .Select(static x => (int)x)
        .ToList();
    }
}
