using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.BackupRestore;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.BackupRestore;
using Commands = Ixdalin.VALVOZA.BackupRestore.Commands;
using Queries = Ixdalin.VALVOZA.BackupRestore.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers;

/// <summary>
/// This class represents a backup and restore controller
/// </summary>
[Authorize(Policy = "AdministratorPolicyName")]
[ApiController]
[Route("api/[controller]")]
[Produces("application/json")]
public sealed class BackupRestoreController : ControllerBase
{
    /// <summary>
    /// Every endpoint forwards its work through this mediator as a command or query. The
    /// constructor rejects null, so it is never null after construction.
    /// </summary>
    private readonly IMediator _mediator;
    /// <summary>
    /// Upload limit for restore files, applied to both the multipart body and single form values:
    /// 0x12C0_0000 = 314,572,800 bytes, which is 300 × 1,048,576, or 300 MiB. Both limits in the
    /// OnDemandRestore attribute read this constant, so changing it moves them together. A request
    /// body larger than this is rejected before the action runs.
    /// </summary>
    private const int _importBackupFileSize = 0x12C0_0000;

    /// <summary>
    /// Initializes a new instance of the <see cref="BackupRestoreController"/> class.
    /// </summary>
    /// <param name="mediator">Mediator.</param>
    /// <exception cref="ArgumentNullException">Raise exception when mediator is null.</exception>
    public BackupRestoreController(IMediator mediator) =>
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));


    /// <summary>
    /// Initiate a new backup.
    /// </summary>
    /// <param name="model">The password for encrypting the backup.</param>
    /// <param name="cancellationToken"></param>
    [HttpPost("OnDemandBackup", Name = "OnDemandBackup")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public Task<IActionResult> OnDemandBackup([FromBody] InitOnDemandBackupModel model, CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.InitOnDemandBackupCommand(model.Password), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, _ => StatusCode(StatusCodes.Status500InternalServerError));

    /// <summary>
    /// Cancel an ongoing backup or restore
    /// </summary>
    /// <param name="cancellationToken"></param>
    [HttpPost("Cancel", Name = "Cancel")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public Task<IActionResult> Cancel(CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.CancelOngoingBackupRestoreCommand(), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, _ => StatusCode(StatusCodes.Status500InternalServerError));

    /// <summary>
    /// Initiate a new restore from a file.
    /// </summary>
    /// <param name="model">The password for decrypting the backup and the backup file.</param>
    /// <param name="cancellationToken"></param>
    [HttpPost("OnDemandRestore", Name = "OnDemandRestore")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [Consumes("multipart/form-data")]
    [RequestFormLimits(MultipartBodyLengthLimit = _importBackupFileSize, ValueLengthLimit = _importBackupFileSize)]
    public Task<IActionResult> OnDemandRestore([FromForm] InitOnDemandRestoreFromFileModel model, CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.InitOnDemandRestoreFromFileCommand(model.Password, model.BackupFile), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, _ => StatusCode(StatusCodes.Status500InternalServerError));

    /// <summary>
    /// Initiate a new restore from a name.
    /// </summary>
    /// <param name="model">The password for decrypting the backup and the backup name.</param>
    /// <param name="cancellationToken"></param>
    [HttpPost("OnDemandRestoreFromName", Name = "OnDemandRestoreFromName")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public Task<IActionResult> OnDemandRestoreFromName([FromBody] InitOnDemandRestoreFromNameModel model, CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.InitOnDemandRestoreFromNameCommand(model.Password, model.BackupName), cancellationToken)
            .MatchAsync(Ok, BadRequest, null, _ => StatusCode(StatusCodes.Status500InternalServerError));

    /// <summary>
    /// Gets a paginated list of backups.
    /// </summary>
    /// <param name="filter">The backup filter.</param>
    /// <param name="cancellationToken"></param>
    [HttpPost("Backups", Name = "Backups")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public Task<IActionResult> Backups([FromBody] Queries.GetBackupsQuery filter, CancellationToken cancellationToken) =>
        _mediator
            .Send(filter, cancellationToken)
            .MatchAsync(Ok, BadRequest, null, _ => StatusCode(StatusCodes.Status500InternalServerError));

    /// <summary>
    /// Checks if a backup or restore is already running.
    /// </summary>
    /// <param name="cancellationToken"></param>
    [HttpGet("IsRunning", Name = "IsRunning")]
    [ProducesResponseType(typeof(Queries.CheckBackupRestoreIsRunningQuery), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    public Task<IActionResult> IsRunning(CancellationToken cancellationToken) =>
        _mediator
            .Send(new Queries.CheckBackupRestoreIsRunningQuery(), cancellationToken)
            .MatchAsync((IActionResult (BackupRestoreIsRunningModel status) => Ok(status)), BadRequest, null, null);

    /// <summary>
    /// Downloads a backup file specified by backup name.
    /// </summary>
    /// <param name="backupName">The backup name.</param>
    /// <param name="cancellationToken"></param>
    [HttpGet("DownloadBackup", Name = "DownloadBackup")]
    [ProducesResponseType(typeof(FileContentResult), StatusCodes.Status200OK, "application/octet-stream")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> DownloadBackup([FromQuery] string backupName, CancellationToken cancellationToken)
    {
        // The result is mapped into an action result first and inspected below, rather than
        // returned directly. The second and third handlers map to 400 and 404. The last handler
        // maps to a 500 status code.
        IActionResult result = await _mediator
            .Send(new Queries.GetBackupToDownloadQuery(backupName), cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound, _ => StatusCode(StatusCodes.Status500InternalServerError));

        // Only a successful result carrying a BackupDownloadModel becomes a file download. It uses
        // a generic binary content type, and the model's Name becomes the download file name. Any
        // other result is returned unchanged. This includes an OK result holding a different value
        // type, as well as the 400, 404 and 500 results.
        return result is OkObjectResult okResult
            && okResult.Value is BackupDownloadModel fileContent
            ? File(fileContent.Content.ToArray(), "application/octet-stream", fileContent.Name)
            : result;
    }

    /// <summary>
    /// Delete a backup file specified by backup name.
    /// </summary>
    /// <param name="backupName">The backup name.</param>
    /// <param name="cancellationToken"></param>
    [HttpDelete("DeleteBackup", Name = "DeleteBackup")]
    [ProducesResponseType(typeof(FileContentResult), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public Task<IActionResult> DeleteBackup([FromQuery] string backupName, CancellationToken cancellationToken) =>
        _mediator
            .Send(new Commands.DeleteBackupCommand(backupName), cancellationToken)
            .MatchAsync(Ok, BadRequest, NotFound, _ => StatusCode(StatusCodes.Status500InternalServerError));
}
