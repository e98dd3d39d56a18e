/*
 * Carries the column and direction for sorting an access profile list; both start at their enum
 * default.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.AccessProfiles;

namespace Ixdalin.VALVOZA.Application.AccessProfiles.Queries;

public sealed record AccessProfileSortOrder
{
    public AccessProfileOrderColumn OrderColumn { get; init; } = default;

    public SortingDirections SortingDirection { get; init; } = default;
}
