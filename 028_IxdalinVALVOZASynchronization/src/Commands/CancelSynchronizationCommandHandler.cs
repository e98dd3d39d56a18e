using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    /// <summary>
    /// Handler for the <see cref="CancelSynchronizationCommand"/>.
    /// </summary>
    internal sealed class CancelSynchronizationCommandHandler : IRequestHandler<CancelSynchronizationCommand, ResultModel>
    {
        private readonly ILogger<CancelSynchronizationCommandHandler> _logger;
        private readonly ISynchronizationLock _synchronizationLock;

        /// <summary>
        /// Initializes a new instance of the <see cref="CancelSynchronizationCommandHandler"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="synchronizationLock">A service providing information about the one synchronization process.</param>
        /// <exception cref="ArgumentNullException"><paramref name="logger"/> or <paramref name="synchronizationLock"/> is null.</exception>
        public CancelSynchronizationCommandHandler(ILogger<CancelSynchronizationCommandHandler> logger,
                                                   ISynchronizationLock synchronizationLock)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
        }

        /// <summary>
        /// Handles the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A <see cref="ResultModel"/> representing the success or failure of the operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="request"/> is null.</exception>
        public Task<ResultModel> Handle(CancelSynchronizationCommand request, CancellationToken cancellationToken)
        {
            // A null request throws before anything is logged. Every other failure comes back as a
            // failure result instead.
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(CancelSynchronizationCommand));

            // The work is synchronous and finishes before the task is returned. The cancellation
            // token is never consulted.
            return Task.FromResult(CancelSynchronization());
        }

        private ResultModel CancelSynchronization()
        {
            try
            {
                // Cancelling when nothing is running counts as a failure, not a no-op. The caller
                // gets SynchronizationNoSynchronizationOngoingException inside the result.
                if (!_synchronizationLock.IsSynchronizationRunning)
                {
                    return ResultModel.FailureResult(new SynchronizationNoSynchronizationOngoingException());
                }

                _synchronizationLock.CancelSynchronization();
            }
            catch (Exception e)
            {
                // Exceptions from the lock are logged and returned as a failure result, so Handle
                // never throws for them.
                _logger.LogError(e, "{Handler} failed.", nameof(CancelSynchronizationCommandHandler));
                return ResultModel.FailureResult(e);
            }
            return ResultModel.SuccessResult();
        }
    }
}
