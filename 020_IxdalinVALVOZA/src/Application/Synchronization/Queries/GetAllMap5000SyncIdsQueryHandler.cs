/*
 * Handles the multi-device sync-ID query by starting one status read per device and waiting for
 * all of them together. The reads run concurrently, and each read turns its own failure into a
 * failed result instead of throwing. As a result, one unreachable device never aborts the batch.
 * The handler then collects the per-device pairs into a dictionary keyed by device. Any exception
 * that still escapes the handler is logged and rethrown unchanged.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Providers;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed record GetAllMap5000SyncIdsQueryHandler : IRequestHandler<GetAllMap5000SyncIdsQuery, IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>>
{
    private readonly ILogger<GetAllMap5000SyncIdsQueryHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;

    public GetAllMap5000SyncIdsQueryHandler(ILogger<GetAllMap5000SyncIdsQueryHandler> logger, IDeviceProvider deviceProvider)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
    }

    public async Task<IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>> Handle(GetAllMap5000SyncIdsQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllMap5000SyncIdsQueryHandler));
        try
        {
            // Tasks are started as they are added, so every device read is already in flight
            // before anything is awaited.
            var syncIdTasks = new List<Task<KeyValuePair<Device, (MapSynchronizationIDsModel? result, SynchronizationResult)>>>();

            foreach (var device in request.Devices)
            {
                // DeviceMaxResponseTime is treated as seconds: a value of 30 becomes a 30-second
                // response limit for each device.
                syncIdTasks.Add(GetSyncIdAsync(device, request.Context.DeviceMaxResponseTime, cancellationToken));
            }

            // GetSyncIdAsync swallows per-device exceptions, so this await completes even when
            // some devices fail; those devices get null models instead.
            var results = await Task.WhenAll(syncIdTasks);

            // Two entries whose Device values compare equal make ToDictionary throw
            // ArgumentException, which the catch below logs and rethrows.
            return results.ToDictionary(x => x.Key, x => x.Value);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetAllMap5000SyncIdsQueryHandler));
            throw;
        }
    }

    private async Task<KeyValuePair<Device, (MapSynchronizationIDsModel? result, SynchronizationResult)>> GetSyncIdAsync(Device device, uint deviceMaxResponseTime, CancellationToken cancellation)
    {
        // The catch covers every exception, including OperationCanceledException from the token,
        // so cancellation is also reported as a Connection failure rather than propagated.
        try
        {
            return new KeyValuePair<Device, (MapSynchronizationIDsModel? result, SynchronizationResult)>
            (
                device,
                (await _deviceProvider.GetSyncStatusAsync(device, cancellation, TimeSpan.FromSeconds(deviceMaxResponseTime)), SynchronizationResult.Success(SynchronizationAction.Read))
            );
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            return new KeyValuePair<Device, (MapSynchronizationIDsModel? result, SynchronizationResult)>
            (
                device,
                (null, SynchronizationResult.Failed(SynchronizationAction.Read, SynchronizationErrorType.Connection, ex))
            );
        }
    }
}
