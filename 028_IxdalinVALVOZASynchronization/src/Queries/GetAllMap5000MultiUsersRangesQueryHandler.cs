/*
 * Collects multi-device user ranges for a set of devices. Each device is served from the panel
 * cache while its sync ID still matches; the rest are fetched from the device provider
 * concurrently. Handle sorts each device into a cached hit or a fetch task, awaits all fetches
 * together, then merges both groups into one dictionary keyed by device. A failed fetch does not
 * throw out of Handle; it yields a null range paired with a failed result.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

/// <summary>
/// MediatR request handler for <see cref="GetAllMap5000MultiUsersRangesQuery"/>.
/// </summary>
internal sealed record GetAllMap5000MultiUsersRangesQueryHandler : IRequestHandler<GetAllMap5000MultiUsersRangesQuery, IReadOnlyDictionary<Device, (MapMultiDeviceUserRange UserRanges, SynchronizationResult Result)>>
{
    private readonly ILogger<GetAllMap5000MultiUsersRangesQueryHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;
    private readonly IPanelCache _panelCache;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetAllMap5000MultiUsersRangesQueryHandler"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="deviceProvider">The device provider.</param>
    /// <param name="panelCache">The panel cache.</param>
    /// <exception cref="ArgumentNullException">Any of the specified arguments is null.</exception>
    public GetAllMap5000MultiUsersRangesQueryHandler(ILogger<GetAllMap5000MultiUsersRangesQueryHandler> logger, IDeviceProvider deviceProvider, IPanelCache panelCache)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _panelCache = panelCache ?? throw new ArgumentNullException(nameof(panelCache));
    }

    /// <inheritdoc/>
    public async Task<IReadOnlyDictionary<Device, (MapMultiDeviceUserRange UserRanges, SynchronizationResult Result)>> Handle(GetAllMap5000MultiUsersRangesQuery request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllMap5000MultiUsersRangesQueryHandler));
        ArgumentNullException.ThrowIfNull(request);

        var succesSyncResult = SynchronizationResult.Success(SynchronizationAction.GetRanges);
        var ranges = new Dictionary<Device, (MapMultiDeviceUserRange UserRanges, SynchronizationResult Result)>();

        var tasksToExecute = new List<Task<(bool Success, KeyValuePair<Device, MapMultiDeviceUserRange> Range)>>();
        foreach (var d in request.DevicesAndSyncIds)
        {
            var cachedValue = _panelCache.Get(d.Key);
            // A device is refetched when it has no cache entry, or when the request carries a sync
            // model whose group sync ID differs from the cached range's ID. A null sync model with
            // a cache entry counts as a hit. For example, a cached ID of 7 against a requested ID
            // of 8 triggers a fetch.
            if (cachedValue is null || (d.Value is not null && d.Value.MumusergroupSyncID != cachedValue.RangeData.MultiDeviceUserRangeSyncID))
            {
                tasksToExecute.Add(GetDeviceUserRangesAsync(d.Key, cancellationToken));
            }
            else
            {
                // Each device lands in exactly one branch, so this Add and the later Adds never
                // collide on a key.
                ranges.Add(d.Key, (cachedValue.RangeData, succesSyncResult));
            }
        }

        // GetDeviceUserRangesAsync catches every exception, including cancellation, so this await
        // does not fault because of a single device.
        var results = await Task.WhenAll(tasksToExecute);

        foreach (var result in results)
        {
            if (result.Success)
            {
                ranges.Add(result.Range.Key, (result.Range.Value, succesSyncResult));
            }
            else
            {
                // The empty placeholder range from the failed fetch is dropped here. Callers see
                // null together with a failed result instead.
                ranges.Add(result.Range.Key, (null, SynchronizationResult.Failed(SynchronizationAction.GetRanges, SynchronizationErrorType.PanelRequestError, new DeviceFailedToRequestRangesFromPanelException())));
            }
        }

        return ranges;
    }

    private async Task<(bool Success, KeyValuePair<Device, MapMultiDeviceUserRange> Range)> GetDeviceUserRangesAsync(Device device, CancellationToken cancellationToken)
    {
        try
        {
            var ranges = await _deviceProvider.GetAllMultiDeviceUserRangesAsync(device, cancellationToken);

            return (true, new KeyValuePair<Device, MapMultiDeviceUserRange>(device, ranges));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            // Returning a flag instead of rethrowing keeps one unreachable device from discarding
            // the other devices' results in Task.WhenAll.
            return (false, new KeyValuePair<Device, MapMultiDeviceUserRange>(device, new MapMultiDeviceUserRange()));
        }
    }
}
