/*
 * Marks each device in the command as synchronization in progress, stages each update through the
 * repository together with the device's row version, then commits them all with one save. Any
 * exception is logged and rethrown unchanged.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
///     A task handler to handle the <see cref="UpdateDeviceStatusCommand" /> task.
/// </summary>
internal sealed class UpdateDeviceStatusCommandHandler : IRequestHandler<UpdateDeviceStatusCommand, Unit>
{
    private readonly IDeviceRepository _deviceRepository;
    private readonly ILogger<UpdateDeviceStatusCommandHandler> _logger;

    /// <summary>
    ///     Creates a new instance of <see cref="UpdateDeviceStatusCommandHandler" />.
    /// </summary>
    /// <param name="logger">The logger service to use.</param>
    /// <param name="deviceRepository">The device repository service to use.</param>
    public UpdateDeviceStatusCommandHandler(
        ILogger<UpdateDeviceStatusCommandHandler> logger,
        IDeviceRepository deviceRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }

    /// <inheritdoc />
    public async Task<Unit> Handle(UpdateDeviceStatusCommand request,
        CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateDeviceStatusCommandHandler));

        // The entry log is written before this check, so a null request is still logged before it
        // throws.
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            // An empty device list skips the loop but still calls the save below.
            foreach (Device device in request.Devices)
            {
                device.ChangeSynchronizationStatus(DeviceSynchronizationStatus.InProgress);
                await _deviceRepository.UpdateAsync(device, device.RowVersion, cancellationToken);
            }

            // The save runs once after the loop, so if any update throws, this call commits none
            // of the staged changes.
            await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(UpdateDeviceStatusCommandHandler));

            // The bare throw keeps the original stack trace for the caller.
            throw;
        }

        return Unit.Value;
    }
}
