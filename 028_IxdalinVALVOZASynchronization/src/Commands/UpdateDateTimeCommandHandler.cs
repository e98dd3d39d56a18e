/*
 * Synchronizes the date and time of a set of panel devices concurrently and returns one success or
 * failure result per device. Handle starts one UpdateDateTime call per device and awaits them
 * together. Each call catches its own errors, so a device that cannot be reached yields a failed
 * result instead of stopping the others.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    internal sealed class UpdateDateTimeCommandHandler : IRequestHandler<UpdateDateTimeCommand, IReadOnlyDictionary<Device, SynchronizationResult>>
    {
        #region Fields
        private readonly ILogger<UpdateDateTimeCommandHandler> _logger;
        private readonly IDeviceProvider _deviceProvider;
        #endregion

        #region Constructors
        public UpdateDateTimeCommandHandler(ILogger<UpdateDateTimeCommandHandler> logger, IDeviceProvider deviceProvider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        }
        #endregion

        #region Methods
        public async Task<IReadOnlyDictionary<Device, SynchronizationResult>> Handle(UpdateDateTimeCommand request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateDateTimeCommandHandler));
            ArgumentNullException.ThrowIfNull(request);

            try
            {
                var tasks = new List<Task<KeyValuePair<Device, SynchronizationResult>>>();

                foreach (Device device in request.Devices)
                {
                    // Each call starts at once; none is awaited until WhenAll, whose results keep
                    // the order of the devices in the request.
                    tasks.Add(UpdateDateTime(device, cancellationToken));
                }
                var synchronizationResults = await Task.WhenAll(tasks);

                // request.Devices must not contain the same device twice, because ToDictionary
                // throws on a duplicate key; an empty device list gives an empty dictionary.
                return synchronizationResults.ToDictionary(x => x.Key, x => x.Value);
            }
            catch (Exception exception)
            {
                // Unlike the per-device failures, an exception that reaches this point is logged
                // and then rethrown to the caller.
                _logger.LogError(exception, "{Handler} failed.", nameof(UpdateDateTimeCommandHandler));
                throw;
            }
        }

        private async Task<KeyValuePair<Device, SynchronizationResult>> UpdateDateTime(Device device, CancellationToken cancellation)
        {
            try
            {
                await _deviceProvider.SynchronizeDateTimeAsync(device, cancellation);

                return new KeyValuePair<Device, SynchronizationResult>(device, SynchronizationResult.Success(SynchronizationAction.UpdateDateTime));
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Failed to connect to device {Device}.", device.Name);

                // The failed result keeps the original exception and is classed as
                // PanelRequestError whatever its cause.
                return new KeyValuePair<Device, SynchronizationResult>(device, SynchronizationResult.Failed(SynchronizationAction.UpdateDateTime, SynchronizationErrorType.PanelRequestError, exception));
            }
        }
        #endregion
    }
}
