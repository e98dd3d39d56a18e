/*
 * Asks, through a MediatR request that carries no data, for an on-demand synchronization to start.
 * The handler checks the shared synchronization lock in a fixed order: first whether a run is
 * already going, then whether the on-demand cooldown allows a start, and only then does it request
 * the run. Errors thrown inside these checks are logged and returned as a failure result instead
 * of propagating.
 */
using Ixdalin.VALVOZA.Common.Models;
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Models.Enums;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed record InitOnDemandSynchronizationCommand : IRequest<ResultModel<SyncOnDemandModel>>
    {
    }

    internal sealed class InitOnDemandSynchronizationCommandHandler :
        IRequestHandler<InitOnDemandSynchronizationCommand, ResultModel<SyncOnDemandModel>>
    {
        private readonly ILogger<InitOnDemandSynchronizationCommandHandler> _logger;
        private readonly ISynchronizationLock _synchronizationLock;

        public InitOnDemandSynchronizationCommandHandler(
            ILogger<InitOnDemandSynchronizationCommandHandler> logger,
            ISynchronizationLock synchronizationLock)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
        }

        public Task<ResultModel<SyncOnDemandModel>> Handle(InitOnDemandSynchronizationCommand request,
            CancellationToken cancellationToken)
        {
            // A null request throws here, unlike errors inside the lock checks, which become
            // failure results.
            if (request == null) throw new ArgumentNullException(nameof(request));

            _logger.LogInformation("Called Handle for {Handler}.",
                nameof(InitOnDemandSynchronizationCommandHandler));

            // All the work runs synchronously; Task.FromResult only wraps the finished result to
            // fit the handler signature.
            return Task.FromResult(TriggerOnDemandSynchronization());
        }

        private ResultModel<SyncOnDemandModel> TriggerOnDemandSynchronization()
        {
            try
            {
                // An ongoing run is reported as a failure with SynchronizationOngoingException,
                // whereas a cooldown block below is reported as a success.
                if (_synchronizationLock.IsSynchronizationRunning)
                    return ResultModel<SyncOnDemandModel>.FailureModelResult(
                        new SynchronizationOngoingException(), false);

                var (isSyncPossible, blockPeriod) =
                    _synchronizationLock.CanStartSynchronization(SynchronizationMode.OnDemand);

                // On cooldown the result is a success whose model carries false and the block
                // period, which tells the caller when an on-demand sync can next start.
                if (!isSyncPossible)
                {
                    _logger.LogInformation("Can't start synchronization due to cooldown period. Next available sync on demand: {TimeSpan}", blockPeriod);
                    return ResultModel<SyncOnDemandModel>.SuccessModelResult(new SyncOnDemandModel(isSyncPossible, blockPeriod));
                }

                // This is reached only after both checks pass, so the returned model carries true
                // and no block period.
                _synchronizationLock.RequestSynchronization(SynchronizationMode.OnDemand);
                return ResultModel<SyncOnDemandModel>.SuccessModelResult(new SyncOnDemandModel(true, default(TimeSpan?)));
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "{Handler} failed.", nameof(InitOnDemandSynchronizationCommandHandler));
                return ResultModel<SyncOnDemandModel>.FailureModelResult(exception, false);
            }
        }
    }
}
