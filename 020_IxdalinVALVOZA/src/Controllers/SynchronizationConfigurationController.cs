using System.Net;
using Ixdalin.VALVOZA.Application.SynchronizationConfig.Commands;
using Ixdalin.VALVOZA.Application.SynchronizationConfig.Queries;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.SynchronizationConfig;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;


namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Endpoint that manages synchronization configuration.
/// </summary>
[ApiController]
[Authorize(Policy = "AdministratorPolicyName")]
[Route("api/[controller]")]
public sealed class SynchronizationConfigurationController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizationConfigurationController"/> class.
    /// </summary>
    /// <param name="mediator"> The Request Handler </param>
    public SynchronizationConfigurationController(IMediator mediator)
    {
        // A null mediator fails at construction; the whole controller needs the administrator
        // policy, unlike the person endpoints.
        this._mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    /// <summary>
    /// Gets the last saved synchronization configuration.
    /// </summary>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Found synchronization configuration. </response>
    /// <response code="400"> Bad request.</response>
    [HttpGet()]
    [ProducesResponseType(typeof(SynchronizationConfigurationModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    public Task<IActionResult> Get(CancellationToken cancellationToken)
    {
        var request = new GetSynchronizationConfigurationQuery();
        // Returns the last saved configuration; a failed result maps to 400 and there is no 404
        // branch.
        return _mediator.Send(request, cancellationToken).MatchAsync<SynchronizationConfigurationModel>(Ok, BadRequest);
    }

    /// <summary>
    /// Creates new synchronization configuration.
    /// </summary>
    /// <param name="command">Contains information about synchronization configuration situation.</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200">New synchronization configuration has been created. </response>
    /// <response code="400"> Bad request.</response>
    [HttpPost()]
    [ProducesResponseType(typeof(SynchronizationConfigurationModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    public Task<IActionResult> Update([FromBody] UpdateSynchronizationConfigurationCommand command, CancellationToken cancellationToken)
    {
        // Although the action is named Update, it is mapped to POST and the response documents a
        // newly created configuration; the command object from the body is sent as is.
        return _mediator.Send(command, cancellationToken).MatchAsync<SynchronizationConfigurationModel>(Ok, BadRequest);
    }
}
