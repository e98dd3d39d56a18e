/*
 * Reports whether a synchronization is currently running by reading the flag on the shared
 * synchronization lock and wrapping it in a ResultModel. The work is synchronous, so the handler
 * returns an already completed task.
 */
using Ixdalin.VALVOZA.Common.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Services;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed record GetSynchronizationStatusQuery : IRequest<ResultModel<SynchronizationStatus>>;

internal sealed class GetSynchronizationStatusQueryHandler : IRequestHandler<GetSynchronizationStatusQuery, ResultModel<SynchronizationStatus>>
{
    private readonly ILogger<GetSynchronizationStatusQueryHandler> _logger;
    private readonly ISynchronizationLock _synchronizationLock;

    public GetSynchronizationStatusQueryHandler(ILogger<GetSynchronizationStatusQueryHandler> logger, ISynchronizationLock synchronizationLock)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
    }

    public Task<ResultModel<SynchronizationStatus>> Handle(GetSynchronizationStatusQuery request, CancellationToken cancellationToken)
    {
        // The null check sits outside the try block, so a null request throws instead of becoming
        // a failure result.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }
        
        return Task.FromResult(TriggerOnDemandSynchronization());
    }
    
    private ResultModel<SynchronizationStatus> TriggerOnDemandSynchronization()
    {
        try
        {
            // The status defaults to Stopped and changes to Running only when the lock reports a
            // run in progress.
            SynchronizationProcessState syncProcessState = SynchronizationProcessState.Stopped;
            if (_synchronizationLock.IsSynchronizationRunning)
            {
                syncProcessState = SynchronizationProcessState.Running;
            }
            
            return ResultModel<SynchronizationStatus>.SuccessModelResult(new SynchronizationStatus
            {
               Status = syncProcessState
            });
        }
        catch (Exception e)
        {
            // Errors are logged and returned as a failure result instead of being thrown, so
            // callers must check the ResultModel rather than catch an exception.
            _logger.LogError(e, "{Handler} failed.", nameof(GetSynchronizationStatusQueryHandler));
            return ResultModel<SynchronizationStatus>.FailureModelResult(e, false);
        }
    }
}
