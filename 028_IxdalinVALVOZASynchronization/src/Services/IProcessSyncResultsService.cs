/*
 * Declares the service that acts on the outcome of a synchronization run. It takes devices paired
 * with mediator responses, or a list of synchronization results, and has a separate entry point
 * for a cancelled run.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal interface IProcessSyncResultsService
{
    Task ProcessAsync(IReadOnlyList<Device> devices, IReadOnlyList<SynchronizationMediatorResponse> mediatorResponses, CancellationToken cancellationToken);
    Task ResolvesPasscodeAndDataChanges(IReadOnlyList<SynchronizationResult> synchronizationResults, CancellationToken cancellationToken);

    /// <summary>
    /// Reverts the synchronization status of affected person if synchronization is terminated.
    /// </summary>
    Task RevertSynchronizationStatusDueToCancellationAsync(CancellationToken cancellationToken);
}
