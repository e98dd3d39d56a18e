using System.Net;
using Ixdalin.VALVOZA.Application.Resources.Queries;
using Ixdalin.VALVOZA.Extensions;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Endpoint that allow you to get resources for specific language.
/// </summary>
[ApiController]
[Route("api/[controller]")]
public sealed class ResourcesController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourcesController"/> class.
    /// </summary>
    /// <param name="mediator"> The Request Handler. </param>
    public ResourcesController(IMediator mediator)
    {
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    /// <summary>
    /// Gets resources for specific language.
    /// </summary>
    /// <param name="lng">The language short name.</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200">Resources found. </response>
    /// <response code="400">Bad request. Check the response message for error(s).</response>
    [HttpGet]
    [AllowAnonymous]
    [Route("GetResources/{lng}")]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    public Task<IActionResult> GetResources(string lng, CancellationToken cancellationToken)
    {
        // The language name comes straight from the route and is passed on unchecked; validating
        // it is left to the handler.
        GetResourcesQuery request = new GetResourcesQuery(lng);
        // This controller has no Authorize attribute and the action is AllowAnonymous, so text can
        // be fetched before a user signs in.
        return _mediator.Send(request, cancellationToken)
            .MatchAsync<string>(Ok, BadRequest);
    }
}
