using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.SynchronizationConfig;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.SynchronizationConfig.Queries;

/// <summary>
/// Mediator query for getting the synchronization configuration.
/// </summary>
[EmptyMediatorRequest]
internal sealed record GetSynchronizationConfigurationQuery : IRequest<ResultModel<SynchronizationConfigurationModel>>;

/// <summary>
/// Internal handler for getting the synchronization configuration.
/// </summary>
internal sealed class GetSynchronizationConfigurationQueryHandler : IRequestHandler<GetSynchronizationConfigurationQuery, ResultModel<SynchronizationConfigurationModel>>
{
    private readonly ILogger<GetSynchronizationConfigurationQueryHandler> _logger;
    private readonly ISynchronizationConfigurationService _syncConfigService;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetSynchronizationConfigurationQueryHandler" /> class.
    /// </summary>
    /// <param name="logger">The handler logger.</param>
    /// <param name="syncConfigService">The synchronization configuration service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logger or syncConfigService parameters are null.
    /// </exception>
    public GetSynchronizationConfigurationQueryHandler(ILogger<GetSynchronizationConfigurationQueryHandler> logger,
        ISynchronizationConfigurationService syncConfigService)
    {
        _logger = logger ?? throw new System.ArgumentNullException(nameof(logger));
        _syncConfigService = syncConfigService ?? throw new System.ArgumentNullException(nameof(syncConfigService));
    }

    /// <summary>
    /// Handle the given query.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken is to handle asynchronous operations cancelling.</param>
    /// <returns>
    /// A task with <see cref="ResultModel{T}" /> encapsulate the synchronization configuration.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">The query is null.</exception>
    public async Task<ResultModel<SynchronizationConfigurationModel>> Handle(GetSynchronizationConfigurationQuery request, CancellationToken cancellationToken)
    {
        // The null check sits outside the try block, so a null request throws instead of becoming
        // a failure result.
        if (request is null)
        {
            throw new System.ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetSynchronizationConfigurationQueryHandler));

        try
        {
            (var synchronizationConfiguration, var concurrencyToken) = await _syncConfigService.GetAsync(cancellationToken);

            // The concurrency token returned with the configuration travels in the model next to
            // the two settings, so the caller can send it back with an update.
            var model = new SynchronizationConfigurationModel()
            {
                ConcurrencyToken = concurrencyToken,
                DeviceMaxResponseTime = synchronizationConfiguration.DeviceMaxResponseTime,
                SynchronizationInterval = synchronizationConfiguration.SynchronizationInterval
            };

            return ResultModel<SynchronizationConfigurationModel>.SuccessModelResult(model);
        }
        catch (Exception ex)
        {
            // Cancellation also lands here, because OperationCanceledException is an Exception,
            // and it is reported as a failure result like any other error.
            _logger.LogError(ex, "{Handler} failed.", nameof(GetSynchronizationConfigurationQueryHandler));
            return ResultModel<SynchronizationConfigurationModel>.FailureModelResult(ex);
        }
    }
}
