/*
 * Handles the cancel-synchronization request by asking the shared synchronization lock whether a
 * run is in progress and, if so, telling it to cancel. Handle checks the request, logs the call
 * and then does the cancellation synchronously, handing back an already-completed task. Outcomes
 * are reported as a ResultModel rather than by throwing: both the no-running-synchronization case
 * and any exception from the lock become failure results.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Application.Synchronization.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Models;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    /// <summary>
    /// The <see cref="CancelSynchronizationCommandHandler"/> type defines the handler for the
    /// <see cref="CancelSynchronizationCommand"/> type.
    /// </summary>
    internal sealed class CancelSynchronizationCommandHandler : IRequestHandler<CancelSynchronizationCommand, ResultModel>
    {
        private readonly ILogger<CancelSynchronizationCommandHandler> _logger;
        private readonly ISynchronizationLock _synchronizationLock;

        /// <summary>
        /// Initializes a new instance of the <see cref="CancelSynchronizationCommandHandler"/> class.
        /// </summary>
        /// <param name="logger"><see cref="Microsoft.Extensions.Logging.ILogger"/></param>
        /// <param name="synchronizationLock"><see cref="ISynchronizationLock"/></param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any argument is <see langword="null"/>.
        /// </exception>
        public CancelSynchronizationCommandHandler(ILogger<CancelSynchronizationCommandHandler> logger, ISynchronizationLock synchronizationLock)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
        }

        /// <inheritdoc/>
        public Task<ResultModel> Handle(CancelSynchronizationCommand request, CancellationToken cancellationToken)
        {
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(CancelSynchronizationCommand));

            // The work finishes inline, so Task.FromResult wraps the ready ResultModel to fit the
            // MediatR async signature.
            return Task.FromResult(CancelSynchronization());
        }

        private ResultModel CancelSynchronization()
        {
            try
            {
                // With no synchronization running there is nothing to cancel, so a failure
                // carrying SynchronizationNoSynchronizationOngoingException is returned and the
                // lock's CancelSynchronization is not called.
                if (!_synchronizationLock.IsSynchronizationRunning)
                {
                    return ResultModel.FailureResult(new SynchronizationNoSynchronizationOngoingException());
                }

                _synchronizationLock.CancelSynchronization();
            }
            catch (Exception ex)
            {
                // Any exception from the lock, including one thrown while reading
                // IsSynchronizationRunning, is logged and turned into a failure result, so it does
                // not escape to the caller of Handle.
                _logger.LogError(ex, "{Handler} failed.", nameof(CancelSynchronizationCommandHandler));

                return ResultModel.FailureResult(ex);
            }

            return ResultModel.SuccessResult();
        }
    }
}
