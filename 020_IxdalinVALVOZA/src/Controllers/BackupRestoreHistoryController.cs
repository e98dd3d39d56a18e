using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.BackupRestore;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;
using Commands = Ixdalin.VALVOZA.BackupRestore.Commands;
using Queries = Ixdalin.VALVOZA.BackupRestore.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// This class represents a backup and restore history controller.
/// </summary>
[Authorize(Policy = "AdministratorPolicyName")]
[ApiController]
[Route("api/[controller]")]
[Produces("application/json")]
public sealed class BackupRestoreHistoryController : ControllerBase
{
    /// <summary>
    /// Every endpoint here sends its request through this mediator and maps success to 200 and the
    /// second outcome to 400. They pass null as the last MatchAsync argument, unlike the backup
    /// controller, which maps that case to a 500 status code. Only the acknowledge endpoints also
    /// supply a 404 mapping. GetList and GetNumberOfUnacknowledged pass null in that position even
    /// though GetList declares a 404 response type. The constructor rejects a null mediator, so
    /// this field is always set once the controller exists. MarkAsAcknowledged forwards the
    /// caller's concurrency token together with the history id taken from the route.
    /// MarkAllAsAcknowledged binds the command straight from the request body and sends it
    /// unchanged. GetList forwards pageSize and cursor exactly as they arrive from the query
    /// string. A missing pageSize binds as zero and a missing cursor is left without a value, and
    /// neither is checked before the query is sent.
    /// </summary>
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="BackupRestoreHistoryController"/> class.
    /// </summary>
    /// <param name="mediator">Mediator.</param>
    /// <exception cref="ArgumentNullException">Raise exception when mediator is null.</exception>
    public BackupRestoreHistoryController(IMediator mediator) =>
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// Gets all backup restore history entries, ignoring or is archived.
    /// </summary>
    /// <param name="pageSize">Page size.</param>
    /// <param name="cursor">Next page cursor.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    [HttpGet("GetList", Name = "GetList")]
    [ProducesResponseType(typeof(BackupRestoreHistoryListModel), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public Task<IActionResult> GetList([FromQuery] int pageSize, [FromQuery] string cursor, CancellationToken cancellationToken) =>
        _mediator
            .Send(new Queries.GetBackupRestoreHistoryQuery(new NextCursor() { PageSize = pageSize, Cursor = cursor }), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, null);

    /// <summary>
    /// Mark an history as acknowledged.
    /// </summary>
    /// <param name="historyId">The history id.</param>
    /// <param name="model">ConcurrencyToken.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    [HttpPatch("{historyId}/MarkAsAcknowledged", Name = "MarkAsAcknowledged")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    public Task<IActionResult> MarkAsAcknowledged([FromRoute] Guid historyId, [FromBody] BackupRestoreHistoryAcknowledgeModel model,
    CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.MarkBackupRestoreHistoryAsAcknowledgedCommand(historyId, model.ConcurrencyToken), cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound, null);       

    /// <summary>
    /// Mark all unacknowledged history entries as acknowledged.
    /// </summary>
    /// <param name="command">Command.</param>
    /// <param name="cancellationToken">Cancellation Token.</param>
    [HttpPatch("MarkAllAsAcknowledged", Name = "MarkAllAsAcknowledged")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    public Task<IActionResult> MarkAllAsAcknowledged([FromBody] Commands.MarkAllBackupRestoreHistoryAsAcknowledgedCommand command, CancellationToken cancellationToken) =>
        _mediator
           .Send(command, cancellationToken)
           .MatchAsync(Ok, BadRequest, NotFound, null);

    /// <summary>
    /// Gets the number of not yet acknowledge history entries.
    /// </summary>
    /// <param name="cancellationToken"></param>
    [HttpGet("GetNumberOfUnacknowledged", Name = "GetNumberOfUnacknowledged")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> GetNumberOfUnacknowledged(CancellationToken cancellationToken) =>
        _mediator
            .Send(new Queries.GetNumberOfUnacknowledgedHistoryQuery(), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, null);
}
