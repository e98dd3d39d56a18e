/*
 * Answers a status request by reading the synchronization lock's running flag and returning
 * InProgress or Idle as a successful ResultModel. Nothing is awaited, so the result is wrapped in
 * an already completed task. An exception raised while reading the lock is logged and turned into
 * a failure result instead of propagating.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using SynchronizationProcessState = Ixdalin.VALVOZA.Domain.Events.Synchronization.SynchronizationProcessState;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

internal sealed class GetSynchronizationStatusQueryHandler(
    ILogger<GetSynchronizationStatusQueryHandler> logger,
    ISynchronizationLock synchronizationLock)
    : IRequestHandler<GetSynchronizationStatusQuery, ResultModel<SynchronizationStatus>>
{
    private readonly ILogger<GetSynchronizationStatusQueryHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly ISynchronizationLock _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));

    public Task<ResultModel<SynchronizationStatus>> Handle(GetSynchronizationStatusQuery request, CancellationToken cancellationToken)
    {
        // This check runs outside the try block, so a null request throws rather than producing a
        // failure result.
        ArgumentNullException.ThrowIfNull(request, nameof(request));
        return Task.FromResult(TriggerOnDemandSynchronization());
    }

    private ResultModel<SynchronizationStatus> TriggerOnDemandSynchronization()
    {
        try
        {
            // Idle is the default and is replaced only when the lock reports that a run is in
            // progress.
            SynchronizationProcessState currentState = SynchronizationProcessState.Idle;
            if (_synchronizationLock.IsSynchronizationRunning)
            {
                currentState = SynchronizationProcessState.InProgress;
                return ResultModel<SynchronizationStatus>.SuccessModelResult(new(){ Status = currentState });
            }
            else
            {
                return ResultModel<SynchronizationStatus>.SuccessModelResult(new(){ Status = currentState });
            }
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetSynchronizationStatusQueryHandler));
            return ResultModel<SynchronizationStatus>.FailureModelResult(exception);
        }
    }
}
