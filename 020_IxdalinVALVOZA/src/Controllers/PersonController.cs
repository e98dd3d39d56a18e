using System.Net;
using Ixdalin.VALVOZA.Application.Persons.Commands;
using Ixdalin.VALVOZA.Application.Persons.Queries;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// Endpoint that manages VALVOZA persons. It resolves the persons to, create, update or delete.
/// </summary>
[ApiController]
[Authorize(Policy = "Has access to persons")]
[Route("api/[controller]")]
public sealed class PersonController : ControllerBase
{
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonController"/> class.
    /// </summary>
    /// <param name="mediator"> The Request Handler </param>
    public PersonController(IMediator mediator)
    {
        // A null mediator fails at construction instead of on the first request.
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    /// <summary>
    ///  Gets all Persons.
    /// </summary>
    /// <param name="filter"> The paging and filter request. </param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    [HttpPost("GetList")]
    [ProducesResponseType(typeof(PersonListModel), (int)HttpStatusCode.OK)]
    public Task<IActionResult> GetList([FromBody] GetPersonsQuery filter, CancellationToken cancellationToken)
    {
        // The query object is the request body itself and is sent to the handler unchanged; a
        // failed result maps to 400, and this overload has no 404 branch.
        return _mediator.Send(filter, cancellationToken)
            .MatchAsync<PersonListModel>(Ok, BadRequest);
    }

    /// <summary>
    /// Deletes person with specified identifier.
    /// </summary>
    /// <param name="personID"> The person to delete.</param>
    /// <param name="concurrencyToken"> The concurrency token for person. </param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person deleted. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    [HttpDelete("{personID}")]
    [ProducesResponseType((int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
    public Task<IActionResult> Delete(Guid personID, [FromQuery] byte[] concurrencyToken, CancellationToken cancellationToken)
    {
        // The concurrency token is bound from the query string as a byte array and passed on with
        // the id, so the handler can compare it with the stored person's token.
        var request = new DeletePersonCommand(personID, concurrencyToken);

        return _mediator.Send(request, cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound);
    }

    /// <summary>
    /// Gets person with specified identifier.
    /// </summary>
    /// <param name="personID">The person identifier.</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person found. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    [HttpGet("{personID}", Name = "Get")]
    [ProducesResponseType(typeof(PersonModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
    public Task<IActionResult> Get(Guid personID, CancellationToken cancellationToken)
    {
        var request = new GetPersonByIdQuery(personID);

        // A failed lookup maps to 400 and a missing person to 404.
        return _mediator.Send(request, cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound);
    }

    /// <summary>
    /// Updates person.
    /// </summary>
    /// <param name="request"> The new person information. </param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person updated. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    /// <remarks>
    /// Sample request:
    /// PUT /person
    /// {
    ///        "avatar": "Image",
    ///        "personInformation": {
    ///             "personID": "c0937407-8218-417b-a7bf-724016d1d1be",
    ///             "personName": "John",
    ///             "personSurname": "Brown",
    ///             "userID": 65535,
    ///             "politeFormID": 0,
    ///             "titleBefore": "Prof.",
    ///             "titleAfter": "title after",
    ///             "mediaData": "media data",
    ///             "personNumber": "24210654321",
    ///             "modificationCount": 0
    ///     }
    /// }
    /// </remarks>
    [HttpPut(Name = "Edit")]
    [ProducesResponseType(typeof(PersonModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
    [Consumes("application/json")]
    public async Task<IActionResult> Edit([FromBody] PersonModel request, CancellationToken cancellationToken)
    {
        // An absent or empty JSON body binds to null; this check returns 400 with a message before
        // any command is built.
        if (request == null)
        {
            return BadRequest("Request body cannot be null or empty.");
        }

        // The person from the body goes to the handler as one unit; a failed result becomes 400
        // and a missing person 404.
        ResultModel<PersonModel> result = await _mediator.Send(new UpdatePersonCommand(request), cancellationToken);
        return result.Match(Ok, BadRequest, NotFound);
    }

    /// <summary>
    /// Creates new person.
    /// </summary>
    /// <param name="request">The person to create.</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="201"> New person created. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <remarks>
    /// Sample request:
    /// 
    ///     POST /person
    ///     {
    ///        "avatar": "Image",
    ///        "personInformation": {
    ///             "personID": "c0937407-8218-417b-a7bf-724016d1d1be",
    ///             "personName": "John",
    ///             "personSurname": "Brown",
    ///             "userID": 65535,
    ///             "politeFormID": 0,
    ///             "titleBefore": "Prof.",
    ///             "titleAfter": "title after",
    ///             "mediaData": "media data",
    ///             "personNumber": "24210654321",
    ///             "modificationCount": 0
    ///     }
    /// </remarks>
    [HttpPost(Name = "Create")]
    [ProducesResponseType((int)HttpStatusCode.Created)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [Consumes("application/json")]
    public async Task<IActionResult> Create([FromBody] PersonModel request, CancellationToken cancellationToken)
    {
        // As in Edit, a null body returns 400 here so the command never receives a null model.
        if (request == null)
        {
            return BadRequest("Request body cannot be null or empty.");
        }

        ResultModel<Guid> result = await _mediator.Send(new CreatePersonCommand(request), cancellationToken);
        // The new person's id feeds the "Get" route, so the Location header points at GET
        // api/Person/{personID}; the route value name must match that action's parameter name or
        // link generation fails.
        return result.Match(x => CreatedAtRoute("Get", new {personID = x}, null), BadRequest, NotFound);
    }

    /// <summary>
    /// Reset passcode of person with specified identifier.
    /// </summary>
    /// <param name="personID">The person identifier.</param>
    /// <param name="model">Contains concurrency token of target</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person found. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    [HttpPatch("{personID}/passcode", Name = "ResetPasscode")]
    [ProducesResponseType((int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType((int)HttpStatusCode.NotFound)]
    [Consumes("application/json")]
    public Task<IActionResult> ResetPasscode(
        [FromRoute] Guid personID,
        [FromBody] ResetPasscodeModel model,
        CancellationToken cancellationToken)
    {
        // The body is dereferenced without a null check, so the concurrency token must come in the
        // request body for the command to be built.
        return _mediator.Send(new ResetPersonPasscodeCommand(personID, model.ConcurrencyToken), cancellationToken)
            .MatchAsync<ResetPersonPasscodeResponse>(Ok, BadRequest, NotFound);
    }

    /// <summary>
    /// Gets the first available UserId for multi-device usage.
    /// </summary>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> First available User Id for multi-device usage. </response>
    /// <response code="400"> Bad request, additonaly check the reason in response body.  </response>
    /// <response code="404"> Not Found. </response>
    /// <response code="403"> Not authorized, you do not have permission to use this request. </response>
    [HttpGet("FreeUserIdMultiDeviceUser", Name = "FreeUserIdMultiDeviceUser")]
    [ProducesResponseType(typeof(FreeUserIdModel), (int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType((int)HttpStatusCode.NotFound)]

    public Task<IActionResult> FreeUserIdMultiDeviceUser(CancellationToken cancellationToken)
    {
        // The query takes no input; choosing the free user id is left wholly to the handler.
        return _mediator.Send(new GetNextFreeUserIdForMultiDeviceUserQuery(), cancellationToken)
            .MatchAsync<FreeUserIdModel>(Ok, BadRequest, NotFound);
    }


    /// <summary>
    /// Promotes the person.
    /// </summary>
    /// <param name="personID">The person identifier.</param>
    /// <param name="amsAction">AMS action model</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person found and promoted in AMS. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    [HttpPatch("{personID}/Promote", Name = "Promote")]
    [ProducesResponseType((int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType((int)HttpStatusCode.NotFound)]
    [Consumes("application/json")]
    public Task<IActionResult> Promote(
        [FromRoute] Guid personID,
        [FromBody] AmsActionModel amsAction,
        CancellationToken cancellationToken)
    {
        // Promote keys on the person's Guid from the route and returns the resulting
        // AcePersonModel on success; the body must carry the concurrency token.
        return _mediator.Send(new PromotePersonCommand(personID, amsAction.ConcurrencyToken), cancellationToken)
            .MatchAsync<AcePersonModel>(Ok, BadRequest, NotFound);
    }

    /// <summary>
    /// Demotes the person.
    /// </summary>
    /// <param name="acePersonId">Ace person identifier.</param>
    /// <param name="amsAction">AMS action model</param>
    /// <param name="cancellationToken">Propagates a notification that request operations should be cancelled.</param>
    /// <response code="200"> Person found and demoted in AMS. </response>
    /// <response code="400"> Bad request. Check the response message for error(s).</response>
    /// <response code="404"> Person not found. </response>
    [HttpPatch("{acePersonId}/Demote", Name = "Demote")]
    [ProducesResponseType((int)HttpStatusCode.OK)]
    [ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
    [ProducesResponseType((int)HttpStatusCode.NotFound)]
    [Consumes("application/json")]
    public Task<IActionResult> Demote(
        [FromRoute] string acePersonId,
        [FromBody] AmsActionModel amsAction,
        CancellationToken cancellationToken)
    {
        // Demote keys on a string ace person id rather than the person Guid, so callers use the id
        // returned by Promote, not the one used by the other person endpoints.
        return _mediator.Send(new DemotePersonCommand(acePersonId, amsAction.ConcurrencyToken), cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound);
    }
}
