using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Extensions;
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Models.SynchronizationConfig;
using DomainModel = Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Application.SynchronizationConfig.Commands;

/// <summary>
/// Mediator command for updating the synchronization configuration.
/// </summary>
public sealed record UpdateSynchronizationConfigurationCommand : IRequest<ResultModel<SynchronizationConfigurationModel>>
{
    /// <summary>
    /// Gets the synchronization interval in seconds.
    /// </summary>
    public uint SynchronizationInterval { get; init; }

    /// <summary>
    /// Gets the maximum response time of the device in seconds.
    /// </summary>
    public uint DeviceMaxResponseTime { get; init; }

    /// <summary>
    /// Gets the batch device quantity.
    /// </summary>
    public ushort? BatchDeviceQuantity { get; init; } = 20;

    /// <summary>
    /// Gets the concurrency token when applies.
    /// </summary>
    public byte[] ConcurrencyToken { get; init; } = Array.Empty<byte>();
}

/// <summary>
/// Internal handler for <see cref="UpdateSynchronizationConfigurationCommand"/>.
/// </summary>
internal sealed class UpdateSynchronizationConfigurationCommandHandler : IRequestHandler<UpdateSynchronizationConfigurationCommand, ResultModel<SynchronizationConfigurationModel>>
{
    private readonly ILogger<UpdateSynchronizationConfigurationCommandHandler> _logger;
    private readonly ISynchronizationConfigurationService _syncConfigService;
    private readonly IMapper _mapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateSynchronizationConfigurationCommandHandler" /> class.
    /// </summary>
    /// <param name="logger">The command handler logger.</param>
    /// <param name="syncConfigService">The synchronization configuration service.</param>
    /// <param name="mapper">The object mapper.</param>
    /// <exception cref="ArgumentNullException">
    /// logger, syncConfigService or mapper parameters are null.
    /// </exception>
    public UpdateSynchronizationConfigurationCommandHandler(ILogger<UpdateSynchronizationConfigurationCommandHandler> logger,
        ISynchronizationConfigurationService syncConfigService,
        IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _syncConfigService = syncConfigService ?? throw new ArgumentNullException(nameof(syncConfigService));
    }

    /// <summary>
    /// Handle the given command.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken is to handle asynchronous operations cancelling.</param>
    /// <returns>
    /// A task with <see cref="ResultModel{T}" /> encapsulates the updated synchronization configuration or keeps the FailureResult in case of error.
    /// </returns>
    /// <exception cref="ArgumentNullException">The request is null.</exception>
    public async Task<ResultModel<SynchronizationConfigurationModel>> Handle(UpdateSynchronizationConfigurationCommand request, CancellationToken cancellationToken)
    {
        // A null request throws before the try block, so it is not turned into a failure result.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateSynchronizationConfigurationCommandHandler));

        try
        {
            // The command is mapped to the domain configuration, while the caller's concurrency
            // token goes to the service as a separate argument. The token defaults to an empty
            // array when the caller sends none.
            var config = _mapper.Map<DomainModel.SynchronizationConfiguration>(request);
            (var domainResponse, var newConcurrencyToken) = await _syncConfigService.UpdateAsync(config, request.ConcurrencyToken, cancellationToken);

            // An unsuccessful domain response becomes a failure result without an exception and
            // without the error log written in the catch block.
            if (!domainResponse.Successful)
            {
                return domainResponse.Error!.ToFailureModelResult<SynchronizationConfigurationModel>();
            }

            // The response echoes the mapped values rather than re-reading them, and it carries
            // the new token the caller must use for its next update. BatchDeviceQuantity, which
            // defaults to 20, is not part of the returned model.
            var model = new SynchronizationConfigurationModel()
            {
                ConcurrencyToken = newConcurrencyToken,
                DeviceMaxResponseTime = config.DeviceMaxResponseTime,
                SynchronizationInterval = config.SynchronizationInterval
            };

            return ResultModel<SynchronizationConfigurationModel>.SuccessModelResult(model);
        }
        catch (Exception ex)
        {
            // Exceptions, including cancellation, are logged and returned as a failure result
            // instead of being rethrown.
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdateSynchronizationConfigurationCommandHandler));
            return ResultModel<SynchronizationConfigurationModel>.FailureModelResult(ex);
        }
    }
}
