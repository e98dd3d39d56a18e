/*
 * Lets administrators read and replace multi-user ranges through api/MultiUserRange, where GET and
 * PUT share one route and are told apart only by HTTP verb. Each action hands its request to
 * MediatR and maps the ResultModel through MatchAsync to Ok, BadRequest or NotFound, so both
 * actions return the same list model on success.
 */
using Ixdalin.VALVOZA.Application.MultiUserRanges.Commands;
using Ixdalin.VALVOZA.Application.MultiUserRanges.Queries;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.MultiUserRanges;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// No action here opts out with AllowAnonymous, so every call needs the administrator policy.
/// </summary>
[Authorize(Policy = "AdministratorPolicyName")]
[ApiController]
[Route("api/[controller]")]
public sealed class MultiUserRangeController : ControllerBase
{
    private readonly IMediator _mediator;

    public MultiUserRangeController(IMediator mediator) => _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// Gets multiuser ranges
    /// </summary>
    [HttpGet]
    [ProducesResponseType(typeof(MultiUserRangesListModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public Task<IActionResult> MultiUserRange(CancellationToken cancellationToken)
    {
        Task<ResultModel<MultiUserRangesListModel>> result = _mediator.Send(new GetMultiUserRangesQuery(), cancellationToken);

        return result.MatchAsync(
            Ok,
            BadRequest,
            NotFound
        );
    }

    /// <summary>
    /// Update Multi User Range
    /// </summary>
    [HttpPut]
    [ProducesResponseType(typeof(MultiUserRangesListModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public Task<IActionResult> UpdateMultiUserRange([FromBody] UpdateMultiUserRangesCommand command, CancellationToken cancellationToken)
    {
        // The command bound from the request body goes to the mediator unchanged, and the
        // controller adds no validation of its own.
        Task<ResultModel<MultiUserRangesListModel>> result = _mediator.Send(command, cancellationToken);

        return result.MatchAsync(
            Ok,
            BadRequest,
            NotFound
        );
    }
}
