using System.Net;
using Ixdalin.VALVOZA.Application.SmartKeyProfiles.Queries;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.SmartKeyProfiles;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Endpoint that manages SmartKeyProfiles.
/// </summary>
[ApiController]
[Authorize(Policy = "Has access to persons")]
[Route("api/[controller]")]
public sealed class SmartKeyProfileController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartKeyProfileController"/> class.
    /// </summary>
    /// <param name="mediator"> The Request Handler </param>
    public SmartKeyProfileController(IMediator mediator)
    {
        // A null mediator fails at construction instead of on the first request.
        this._mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    /// <summary>
    /// Gets all SmartKeyProfiles.
    /// </summary>
    /// <param name="filter"> The paging and filter request. </param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> SmartKey profile found. </response>
    /// <response code="400"> Bad request.</response>
    [HttpPost("GetList")]
    [ProducesResponseType(typeof(SmartKeyProfileListModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    public Task<IActionResult> GetList([FromBody] GetSmartKeyProfilesQuery filter, CancellationToken cancellationToken)
    {
        // The body is both the paging filter and the MediatR request; a failed result maps to 400.
        return _mediator.Send(filter, cancellationToken)
            .MatchAsync<SmartKeyProfileListModel>(Ok, BadRequest);
    }
}
