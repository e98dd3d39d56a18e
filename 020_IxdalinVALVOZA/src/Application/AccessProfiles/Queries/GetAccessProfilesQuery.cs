/*
 * MediatR request for access profiles, with an optional sort order and optional cursor, answered
 * with a ResultModel wrapping an AccessProfileListModel.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.AccessProfiles;
using MediatR;

namespace Ixdalin.VALVOZA.Application.AccessProfiles.Queries;

public sealed record GetAccessProfilesQuery : IRequest<ResultModel<AccessProfileListModel>>
{
    public AccessProfileSortOrder? SortOrder { get; init; }

    public NextCursor? NextCursor { get; init; }
}
