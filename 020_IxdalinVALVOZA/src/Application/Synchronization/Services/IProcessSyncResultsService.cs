namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Synchronization;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Handles what comes back after a synchronization run: builds results from the mediator responses
/// for the given devices, then settles remaining passcode or data conflicts.
/// </summary>
internal interface IProcessSyncResultsService
{
    /// <summary>
    /// Processes the synchronization results.
    /// </summary>
    /// <param name="devices">The devices included in the synchronization.</param>
    /// <param name="mediatorResponses">The requireds parameters to build each synchronization result in the mediator.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task ProcessAsync(
        IReadOnlyList<Device> devices,
        IReadOnlyList<SynchronizationMediatorResponse> mediatorResponses,
        CancellationToken cancellationToken);

    /// <summary>
    /// Resolves the Data or Passcode conflicts that will remain.
    /// </summary>
    /// <param name="synchronizationResults">The synchronization results.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task ResolvesPasscodeAndDataChanges(
        IReadOnlyList<SynchronizationResult> synchronizationResults,
        CancellationToken cancellationToken);
}
