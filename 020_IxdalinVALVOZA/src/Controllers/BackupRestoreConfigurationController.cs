using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MediatR;

using static Ixdalin.VALVOZA.Extensions.ResultModelExtensions;

using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Queries;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Controllers
{
    /// <summary>
    /// Controller class for Backup Restore configuration endpoints
    /// </summary>
    [Authorize(Policy = "AdministratorPolicyName")]
    [ApiController]
    [Route("api/[controller]")]
    [Produces("application/json")]
    public class BackupRestoreConfigurationController : ControllerBase
    {
        /// <summary>
        /// The mediator
        /// </summary>
        private readonly IMediator _mediator;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupRestoreConfigurationController"/> class.
        /// </summary>
        /// <param name="mediator">The mediator.</param>
        public BackupRestoreConfigurationController(IMediator mediator) =>
            _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

        /// <summary>
        /// Gets backup configuration
        /// </summary>
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [HttpGet]
        public Task<IActionResult> Get(CancellationToken cancellationToken) =>
            _mediator.Send<ResultModel<BackupConfigurationModel>>(new GetBackupConfigurationQuery(), cancellationToken)
                .MatchAsync(
                    onSuccess: Ok,
                    onError: BadRequest,
                    onNotFound: NotFound,
                    onInternalError: _ => StatusCode(StatusCodes.Status500InternalServerError)
                );

        /// <summary>
        /// Updates backup configuration
        /// </summary>
        /// <param name="model">Backup configuration model</param>
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [HttpPost("Update", Name = nameof(Update))]
        public Task<IActionResult> Update([FromBody] BackupConfigurationModel model,
            CancellationToken cancellationToken) =>
        _mediator.Send<ResultModel<BackupConfigurationModel>>(new UpdateBackupConfigurationCommand(model.Password,
                        model.BackupInterval, model.RetentionPolicyInterval, model.IsCustomBackupFolder,
                        model.CustomBackupFolder, model.ConcurrencyToken), cancellationToken)
                    .MatchAsync(
                        onSuccess: Ok,
                        onError: BadRequest,
                        onInternalError: _ => StatusCode(StatusCodes.Status500InternalServerError)
                    );

        /// <summary>
        /// Partially updates backup configuration
        /// </summary>
        /// <param name="model">Backup partial configuration model</param>
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [HttpPatch("Patch", Name = nameof(Patch))]
        public Task<IActionResult> Patch([FromBody] BackupPartialConfigurationModel model,
            CancellationToken cancellationToken) =>
        _mediator.Send<ResultModel<BackupConfigurationModel>>(new PatchBackupConfigurationCommand(
                        model.BackupInterval, model.RetentionPolicyInterval, model.IsCustomBackupFolder,
                        model.CustomBackupFolder, model.ConcurrencyToken), cancellationToken)
                    .MatchAsync(
                        onSuccess: Ok,
                        onError: BadRequest,
                        onInternalError: _ => StatusCode(StatusCodes.Status500InternalServerError)
                    );

        /// <summary>
        /// Partially updates backup configuration password
        /// </summary>
        /// <param name="model">Backup password configuration model</param>
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [HttpPatch("PatchPassword", Name = nameof(PatchPassword))]
        public Task<IActionResult> PatchPassword([FromBody] BackupPasswordConfigurationModel model,
            CancellationToken cancellationToken) =>
            _mediator.Send<ResultModel<BackupConfigurationModel>>(
                    new PatchBackupConfigurationPasswordCommand(model.Password, model.ConcurrencyToken),
                    cancellationToken)
                .MatchAsync(
                    onSuccess: Ok,
                    onError: BadRequest,
                    onInternalError: _ => StatusCode(StatusCodes.Status500InternalServerError)
                );
    }
}
