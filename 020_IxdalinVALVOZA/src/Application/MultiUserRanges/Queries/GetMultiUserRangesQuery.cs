/*
 * Defines a parameterless MediatR request for all multi-user ranges, answered with a result model.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.MultiUserRanges;
using MediatR;

namespace Ixdalin.VALVOZA.Application.MultiUserRanges.Queries;

[EmptyMediatorRequest]
internal sealed record GetMultiUserRangesQuery() : IRequest<ResultModel<MultiUserRangesListModel>>;
