/*
 * Exposes one authorized POST endpoint that sends the request body as a query through the mediator
 * and turns the returned result model into an HTTP response. Success returns the model with 200.
 * Not-found, internal-error and thrown-exception cases all go to 400 with the error text, because
 * only the success and error callbacks are passed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MediatR;

using static Ixdalin.VALVOZA.Extensions.ResultModelExtensions;

using Ixdalin.VALVOZA.Application.AccessProfiles.Queries;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.AccessProfiles;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Every action requires the named authorization policy, and the route resolves to
/// api/AccessProfile.
/// </summary>
[Authorize(Policy = "Has access to persons")]
[ApiController]
[Route("api/[controller]")]
public sealed class AccessProfileController : ControllerBase
{
    private readonly IMediator _mediator;
    public AccessProfileController(IMediator mediator) =>
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// Returns all the access profiles according to the criteria of the request.
    /// </summary>
    [ProducesResponseType(typeof(AccessProfileListModel), 200)]
    [ProducesResponseType(typeof(string), 400)]
    [HttpPost("GetList")]
    public Task<IActionResult> GetList([FromBody] GetAccessProfilesQuery filter, CancellationToken cancellationToken) =>
    _mediator.Send<ResultModel<AccessProfileListModel>>(filter, cancellationToken)
                .MatchAsync(
                    onSuccess: Ok,
                    onError: BadRequest
                    );
}
