using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>
/// Defines the <see cref="UpdateDeviceStatusCommandHandler" />
/// </summary>
internal sealed class UpdateDeviceStatusCommandHandler : IRequestHandler<UpdateDeviceStatusCommand, Unit>
{
    /// <summary>
    /// Defines the _logger
    /// </summary>
    private readonly ILogger<UpdateDeviceStatusCommandHandler> _logger;

    /// <summary>
    /// Defines the _deviceRepository
    /// </summary>
    private readonly IDeviceRepository _deviceRepository;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateDeviceStatusCommandHandler"/> class.
    /// </summary>
    /// <param name="logger">The logger<see cref="ILogger{UpdateDeviceStatusCommandHandler}"/></param>
    /// <param name="deviceRepository">The deviceRepository<see cref="IDeviceRepository"/></param>

    public UpdateDeviceStatusCommandHandler(ILogger<UpdateDeviceStatusCommandHandler> logger,
        IDeviceRepository deviceRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }

    /// <summary>
    /// The Handle
    /// </summary>
    /// <param name="request">The request<see cref="UpdateDeviceStatusCommand"/></param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
    /// <returns>The <see cref="Task{Unit}"/></returns>
    public async Task<Unit> Handle(UpdateDeviceStatusCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        // The doubled braces keep {Handler} as a literal placeholder, so the logger fills it from
        // the argument.
        _logger.LogInformation($"Called Handle for {{Handler}}.", nameof(UpdateDeviceStatusCommandHandler));

        try
        {
            foreach (var device in request.Devices)
            {
                device.ChangeSynchronizationStatus(DeviceSynchronizationStatus.InProgress);

                // Passing the RowVersion read with the device lets the store reject the write if
                // another writer changed the row since it was loaded; such a conflict surfaces at
                // save time, not here.
                await _deviceRepository.UpdateAsync(device, device.RowVersion, cancellationToken);
            }

            // Saving once after the loop commits every device's status together, so a failure
            // leaves none of the batch marked in progress. An empty device list reaches this save
            // with nothing staged.
            await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(UpdateDeviceStatusCommandHandler));
            // Rethrowing with "throw;" keeps the original stack trace after logging, and the
            // caller still sees the failure.
            throw;
        }

        return Unit.Value;
    }
}
