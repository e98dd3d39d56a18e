/*
 * Exposes read-only GET endpoints under api/Misc. Each endpoint sends one parameterless MediatR
 * query and turns the returned ResultModel into an HTTP response through the MatchAsync extension.
 * The controller holds no state beyond the injected mediator, and each action passes the request's
 * cancellation token through to Send. Two endpoints accept anonymous callers, and the other two
 * require the class-level policy.
 */
using Ixdalin.VALVOZA.Application.Misc.Queries;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Models.Misc;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Every action must satisfy this policy unless it is marked AllowAnonymous, as GetIdentityServer
/// and GetLanguages are.
/// </summary>
[Authorize(Policy = "AnyRolePolicyName")]
[ApiController]
[Route("api/[controller]")]
public sealed class MiscController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// A null mediator fails when the controller is constructed instead of on the first request.
    /// </summary>
    public MiscController(IMediator mediator) => _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// AllowAnonymous overrides the class policy, so this route, api/Misc/GetIdentityServer,
    /// answers unauthenticated requests.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("GetIdentityServer")]
    [ProducesResponseType(typeof(IdentityServerModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> GetIdentityServer(CancellationToken cancellationToken)
    {
        Task<ResultModel<IdentityServerModel>> result = _mediator.Send(new GetIdentityServerQuery(), cancellationToken);

        // Unlike the other actions, this one supplies four handlers to MatchAsync: the third is
        // passed as null and the fourth yields a bare 500 status with no body.
        return result.MatchAsync(
            Ok,
            BadRequest,
            null,
            (_) => StatusCode(StatusCodes.Status500InternalServerError)
        );
    }

    [HttpGet("GetCurrentUser")]
    [ProducesResponseType(typeof(CurrentUserModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> GetCurrentUser(CancellationToken cancellationToken)
    {
        // Because of the class policy, this query runs only for an authorized caller.
        Task<ResultModel<CurrentUserModel>> result = _mediator.Send(new GetCurrentUserQuery(), cancellationToken);

        return result.MatchAsync(
            Ok,
            BadRequest
        );
    }

    [AllowAnonymous]
    [HttpGet("GetLanguages")]
    [ProducesResponseType(typeof(LanguagesModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> GetLanguages(CancellationToken cancellationToken)
    {
        Task<ResultModel<LanguagesModel>> result = _mediator.Send(new GetLanguagesQuery(), cancellationToken);

        return result.MatchAsync(
            Ok,
            BadRequest
        );
    }

    [HttpGet("GetSystemInformation")]
    [ProducesResponseType(typeof(SystemInformationModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> GetSystemInformation(CancellationToken cancellationToken)
    {
        Task<ResultModel<SystemInformationModel>> result = _mediator.Send(new GetSystemInformationQuery(), cancellationToken);
        return result.MatchAsync(
            Ok,
            BadRequest
        );
    }
}
