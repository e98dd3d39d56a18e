/*
 * Serves the device tree over HTTP by handing each request to MediatR. GET sends a tree query and
 * maps its outcome to 200 with the tree or 400 with the error. POST sends the posted save command,
 * then on success answers by running the same GET path.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Devices.Commands;
using Ixdalin.VALVOZA.Application.Devices.Queries;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user; each action also names its own policy.
    /// </summary>
    [Authorize]
    [ApiController]
    [Route("api/[controller]")]
    public sealed class DeviceTreeController : ControllerBase
    {
        private readonly IMediator _mediator;

        public DeviceTreeController(IMediator mediator)
        {
            // Failing at construction keeps every action from reaching a null mediator.
            _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
        }

        /// <summary>
        /// To get devices tree.
        /// </summary>
        /// <returns>The resultant devices tree.</returns>
        [Authorize(Policy = "AnyRolePolicyName")]
        [HttpGet]
        [ProducesResponseType(typeof(Tree), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        public Task<IActionResult> GetTree(CancellationToken cancellationToken)
            => _mediator.Send(new GetTreeQuery(), cancellationToken)
                        .MatchAsync<Tree>(@this => Ok(@this),
                                          error => BadRequest(error));

        /// <summary>
        /// To save devices tree.
        /// </summary>
        /// <returns>The resultant saved devices tree.</returns>
        [Authorize(Policy = "Has access to devices")]
        [HttpPost]
        [ProducesResponseType(typeof(Tree), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        public async Task<IActionResult> SaveTree([FromBody] SaveTreeCommand command, CancellationToken cancellationToken)
        {
            var result = await _mediator.Send(command, cancellationToken);

            // Any result code other than Success ends in a 400 carrying the command's error.
            if (result.ResultCode == ResultCode.Success)
            {
                // The response is the tree as the query reads it after saving, so a failed re-read
                // returns 400 even though the save succeeded.
                return await GetTree(cancellationToken);
            }

            return BadRequest(result.Error);
        }
    }
}
