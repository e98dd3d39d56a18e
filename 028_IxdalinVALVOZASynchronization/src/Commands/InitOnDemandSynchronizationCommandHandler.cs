/*
 * Starts an on-demand synchronization through the action starter facade and wraps the outcome in a
 * ResultModel. A refusal to start is reported as a successful result whose model says it was not
 * started and gives the waiting time. Any other exception is logged and returned as a failure
 * result instead of being thrown.
 */
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    internal sealed class InitOnDemandSynchronizationCommandHandler : IRequestHandler<InitOnDemandSynchronizationCommand, ResultModel<SyncOnDemandModel>>
    {
        private readonly ILogger<InitOnDemandSynchronizationCommandHandler> _logger;
        private readonly IActionStarterFacade _actionStarterFacade;

        public InitOnDemandSynchronizationCommandHandler(ILogger<InitOnDemandSynchronizationCommandHandler> logger, IActionStarterFacade actionStarterFacade)
        {
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this._actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));
        }

        public Task<ResultModel<SyncOnDemandModel>> Handle(InitOnDemandSynchronizationCommand request, CancellationToken cancellationToken)
        {
            this._logger.LogInformation("Called Handle for {Handler}.", nameof(InitOnDemandSynchronizationCommandHandler));

            // Validate request.
            ArgumentNullException.ThrowIfNull(request, nameof(request));

            // Handle is not async, so a null request throws straight to the caller rather than
            // inside the returned task.
            return TriggerOnDemandSynchronization(cancellationToken);
        }

        private async Task<ResultModel<SyncOnDemandModel>> TriggerOnDemandSynchronization(CancellationToken cancellationToken)
        {
            try
            {
                await this._actionStarterFacade.StartSynchronizationAsync(SynchronizationMode.OnDemand, cancellationToken);
                return ResultModel<SyncOnDemandModel>.SuccessModelResult(new SyncOnDemandModel(isStarted: true));
            }
            catch (SynchronizationCannotBeStartedException e)
            {
                // A refusal is an expected outcome. It yields a success result with isStarted
                // false and the exception's WaitingTimeToStart, and nothing is logged.
                return ResultModel<SyncOnDemandModel>.SuccessModelResult(new SyncOnDemandModel(isStarted: false, e.WaitingTimeToStart));
            }
            catch (Exception e)
            {
                this._logger.LogError(e, "{Handler} failed.", nameof(InitOnDemandSynchronizationCommandHandler));
                // The exception is returned inside the failure result, so callers must inspect the
                // result rather than catch.
                return ResultModel<SyncOnDemandModel>.FailureModelResult(e);
            }
        }
    }
}
