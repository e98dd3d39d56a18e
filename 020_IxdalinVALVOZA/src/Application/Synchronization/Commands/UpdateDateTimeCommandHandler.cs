/*
 * Asks every device in the request to synchronize its date and time, contacting all devices
 * concurrently. Each per-device call turns its own failure into a failed result, so one
 * unreachable device does not stop the others, and Handle returns one result per device.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Providers;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed class UpdateDateTimeCommandHandler : IRequestHandler<UpdateDateTimeCommand, IReadOnlyDictionary<Device, SynchronizationResult>>
    {
        private readonly ILogger<UpdateDateTimeCommandHandler> _logger;
        private readonly IDeviceProvider _deviceProvider;
        public UpdateDateTimeCommandHandler(
            ILogger<UpdateDateTimeCommandHandler> logger,
            IDeviceProvider deviceProvider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        }

        /// <summary>
        /// Results are keyed by device, so a device listed twice in request.Devices makes
        /// ToDictionary throw.
        /// </summary>
        public async Task<IReadOnlyDictionary<Device, SynchronizationResult>> Handle(UpdateDateTimeCommand request, CancellationToken cancellationToken)
        {
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateDateTimeCommandHandler));

            try
            {
                var tasks = new List<Task<KeyValuePair<Device, SynchronizationResult>>>();
                // Do not add SynchronizeDateTimeCommand but call Method itself here without Mediatr
                foreach (Device device in request.Devices)
                {
                    // Each call starts right away and all are awaited together below, so the
                    // device calls overlap.
                    tasks.Add(UpdateDateTime(device, cancellationToken));
                }

                KeyValuePair<Device, SynchronizationResult>[] results = await Task.WhenAll(tasks);

                return results.ToDictionary(x => x.Key, x => x.Value);
            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(UpdateDateTimeCommandHandler));
                // Errors that reach this level, such as the duplicate-device case, are logged and
                // rethrown instead of being reported as results.
                throw;
            }
        }

        /// <summary>
        /// Does not throw: success gives a Success result for UpdateLocalTime, and any exception,
        /// including cancellation, is logged with the device name and returned as a Failed panel
        /// API result.
        /// </summary>
        private async Task<KeyValuePair<Device, SynchronizationResult>> UpdateDateTime(Device device, CancellationToken cancellation)
        {
            try
            {
                await _deviceProvider.SynchronizeDateTimeAsync(device, cancellation);
                return new (device, SynchronizationResult.Success(SynchronizationAction.UpdateLocalTime));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
                return new (device, SynchronizationResult.Failed(SynchronizationAction.UpdateLocalTime, SynchronizationErrorType.SynchronizationApiPanel, ex));
            }
        }
    }
}
