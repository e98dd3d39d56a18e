/*
 * Provides HTTP endpoints under api/Synchronization to start an on-demand synchronization, cancel
 * it and read its status. All of them require the "Has access to synchronization" authorization
 * policy. Each action creates an empty command or query and sends it through the mediator with the
 * request's cancellation token. MatchAsync then turns the mediator's result into an action result.
 */
using System.Net.Mime;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Synchronization.Commands;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.VALVOZA.Controllers
{
	/// <summary>
	/// Sync Controller
	/// </summary>
	[Authorize(Policy = "Has access to synchronization")]
	[ApiController]
	[Route("api/[controller]")]
	[Produces(MediaTypeNames.Application.Json)]
	public sealed class SynchronizationController : ControllerBase
	{
		private readonly IMediator _mediator;

		/// <summary>
		/// Initialize new instance of stucrure
		/// </summary>
		/// <param name="mediator">Mediator</param>
		/// <exception cref="ArgumentNullException"></exception>
		public SynchronizationController(IMediator mediator)
		{
			_mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
		}

		/// <summary>
		/// Request Sync
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[HttpPost(nameof(OnDemand), Name = nameof(OnDemand))]
		[ProducesResponseType(StatusCodes.Status200OK)]
		[ProducesResponseType(StatusCodes.Status400BadRequest)]
		public Task<IActionResult> OnDemand(CancellationToken cancellationToken)
		{
			// This action handles POST api/Synchronization/OnDemand. MatchAsync is typed with
			// SyncOnDemandModel and receives Ok, BadRequest, null and a factory that returns
			// status 500 as its handlers.
			InitOnDemandSynchronizationCommand command = new();
			return _mediator
				.Send(command, cancellationToken)
				.MatchAsync<SyncOnDemandModel>(Ok, BadRequest, null, _ => StatusCode(500));
		}

		/// <summary>
		/// Stop Sync
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[HttpPost(nameof(Stop), Name = nameof(Stop))]
		[ProducesResponseType(StatusCodes.Status200OK)]
		[ProducesResponseType(StatusCodes.Status400BadRequest)]
		public Task<IActionResult> Stop(CancellationToken cancellationToken)
		{
			// Stop handles POST api/Synchronization/Stop and passes the same four handlers, but
			// leaves the result type to inference.
			CancelSynchronizationCommand command = new();
			return _mediator
				.Send(command, cancellationToken)
				.MatchAsync(Ok, BadRequest, null, _ => StatusCode(500));
		}

		/// <summary>
		/// Get Sync Status
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[HttpGet(nameof(SyncStatus), Name = nameof(SyncStatus))]
		[ProducesResponseType(StatusCodes.Status200OK)]
		[ProducesResponseType(StatusCodes.Status500InternalServerError)]
		public Task<IActionResult> SyncStatus(CancellationToken cancellationToken)
		{
			// SyncStatus handles GET api/Synchronization/SyncStatus and passes only Ok and a 500
			// factory, which matches its declared 200 and 500 responses.
			GetSynchronizationStatusQuery query = new();
			return _mediator
				.Send(query, cancellationToken)
				.MatchAsync<SynchronizationStatus>(Ok, _ => StatusCode(500));
		}
	}
}
