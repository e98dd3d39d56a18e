/*
 * Brings a cache of per-device panel data up to date for the devices in an
 * UpdatePanelDataCacheCommand and returns their cached entries. Handle starts one task per device
 * that has a range. A device with no cache entry gets a full user read from the device. A cached
 * device is refreshed only where its user-model or range sync ID differs from the IDs in the
 * request. All tasks share the IPanelCache and are awaited together before devices without a range
 * are removed. Failures reading a device are logged and leave no cache entry for it.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed class UpdatePanelDataCacheCommandHandler : IRequestHandler<UpdatePanelDataCacheCommand, IReadOnlyDictionary<Device, DeviceData>>
{
    private readonly ILogger<UpdatePanelDataCacheCommandHandler> _logger;
    /// <summary>
    /// Shared by all the concurrent per-device tasks started in Handle; each task writes or deletes
    /// only the entry for its own device.
    /// </summary>
    private readonly IPanelCache _panelCache;
    private readonly IDeviceProvider _deviceProvider;
    private readonly IMapper _mapper;

    public UpdatePanelDataCacheCommandHandler(ILogger<UpdatePanelDataCacheCommandHandler> logger, IPanelCache panelCache,
            IDeviceProvider deviceProvider, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _panelCache = panelCache ?? throw new ArgumentNullException(nameof(panelCache));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<IReadOnlyDictionary<Device, DeviceData>> Handle(UpdatePanelDataCacheCommand request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdatePanelDataCacheCommandHandler));
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            // Only devices with a non-null range are loaded or refreshed; devices with a null
            // range are removed from the cache after the tasks finish.
            var devicesWithSyncIDInMultiDeviceUserRangeSyncIDRequest = request.DevicesAndRanges.Where(x => x.Value != null);

            var tasks = new List<Task>();

            foreach (var deviceAndRanges in devicesWithSyncIDInMultiDeviceUserRangeSyncIDRequest)
            {
                var cachedPayload = _panelCache.Get(deviceAndRanges.Key);

                // No cache entry yet: build a fresh one from a full user read of the device.
                if (cachedPayload is null && deviceAndRanges.Value != null)
                {
                    tasks.Add(CreateCacheAsync(deviceAndRanges.Key, request.Context.DeviceMaxResponseTime, deviceAndRanges.Value,
                        cancellationToken));
                }

                // This is a linear search. If the device is missing from DevicesAndSyncIds,
                // FirstOrDefault yields a default pair whose Value is null, so a cached device
                // without sync IDs is left as it is.
                var syncIDOfDevice = request.DevicesAndSyncIds
                    .FirstOrDefault(x => x.Key.Equals(deviceAndRanges.Key)).Value;

                // Only an already cached device reaches this branch, so one device never gets both
                // a create task and an update task.
                if (cachedPayload != null && deviceAndRanges.Value != null && syncIDOfDevice != null)
                {
                    tasks.Add(UpdateCacheAsync(cachedPayload, deviceAndRanges.Key, syncIDOfDevice, request.Context.DeviceMaxResponseTime,
                        deviceAndRanges.Value, cancellationToken));
                }
            }

            // The create and update tasks log their own exceptions, including cancellation, so a
            // failure on one device does not stop the others.
            await Task.WhenAll(tasks);

            // This eviction runs only after every task has finished.
            _panelCache.Delete(request.DevicesAndRanges.Where(x => x.Value == null).Select(x => x.Key).ToList());

            // A device whose read failed has no cache entry at this point.
            return _panelCache.Get(request.DevicesAndRanges.Where(x => x.Value != null).Select(x => x.Key).ToList());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePanelDataCacheCommandHandler));
            // Rethrows after logging, so the caller still sees the failure.
            throw;
        }
    }

    /// <summary>
    /// A failed read returns a placeholder that is ignored here, so nothing is cached for that
    /// device.
    /// </summary>
    private async Task CreateCacheAsync(Device device, uint deviceMaxResponseTime, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        try
        {
            (bool succeeded, KeyValuePair<Device, DeviceData> data) =
                await GetDeviceDataAsync(device, deviceMaxResponseTime, ranges, cancellationToken);

            if (succeeded)
            {
                await _panelCache.UpdateAsync(data.Key, data.Value, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePanelDataCacheCommandHandler));
        }
    }

    private async Task UpdateCacheAsync(DeviceData currentCachedData, Device device, MapSynchronizationIDsModel synchronizationIDs,
        uint deviceMaxResponseTime, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        try
        {
            var updateSucceeded = true;

            // Example: a cached UserModelSyncID of 10 and a requested one of 12 trigger a read of
            // the changes since 10; equal IDs skip the device read.
            if (synchronizationIDs.UserModelSyncID != currentCachedData.UserData.UserModelSyncID)
            {
                updateSucceeded = await UpdateUserDataCacheAsync(currentCachedData, device, deviceMaxResponseTime, cancellationToken);
            }

            // The range step is skipped after a failed user read, because that read has already
            // deleted the cache entry.
            if (updateSucceeded && synchronizationIDs.MumusergroupSyncID != currentCachedData.RangeData.MultiDeviceUserRangeSyncID)
            {
                // The new range sync ID is copied from ranges, not from the sync ID compared
                // above.
                await UpdateMultiDeviceUserRangeCache(currentCachedData, device, ranges, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePanelDataCacheCommandHandler));
        }
    }

    /// <summary>
    /// Merges the users returned since the cached sync ID into the cached entry and stores it. On a
    /// failed read the whole entry is deleted, so the next run rebuilds it through the full-read
    /// path.
    /// </summary>
    private async Task<bool> UpdateUserDataCacheAsync(DeviceData currentCachedData, Device device,
        uint deviceMaxResponseTime, CancellationToken cancellationToken)
    {
        (bool succeeded, KeyValuePair<Device, MapUserModelList> data) =
            await GetAllDeviceUsersChangesFromUserModelListAsync(device, currentCachedData.UserData.UserModelSyncID,
                deviceMaxResponseTime, cancellationToken);

        // If the read succeeded but either user dictionary is null, nothing is merged, yet true is
        // returned, so the range step still runs.
        if (succeeded && data.Value.Users != null && currentCachedData.UserData.Users != null)
        {
            currentCachedData.UserData.UserModelSyncID = data.Value.UserModelSyncID;

            // Example: cached keys {1, 2} and returned keys {2, 3} remove 1, add 3, and map the
            // returned entry for 2 onto the cached one.
            var usersToRemove = currentCachedData.UserData.Users.Where(x => !data.Value.Users.ContainsKey(x.Key));
            var usersToAdd = data.Value.Users.Where(x => !currentCachedData.UserData.Users.ContainsKey(x.Key));
            var usersToUpdate = data.Value.Users.Where(x => currentCachedData.UserData.Users.ContainsKey(x.Key));

            foreach (var user in usersToRemove)
            {
                currentCachedData.UserData.Users.Remove(user.Key);
            }

            foreach (var user in usersToAdd)
            {
                currentCachedData.UserData.Users.Add(user.Key, user.Value);
            }

            foreach (var user in usersToUpdate)
            {
                // An existing user is mapped over only when both names came back non-null;
                // otherwise the cached user stays unchanged.
                if (user.Value.FirstName != null && user.Value.LastName != null)
                {
                    currentCachedData.UserData.Users[user.Key] = _mapper.Map(user.Value, currentCachedData.UserData.Users[user.Key]);
                }
            }

            await _panelCache.UpdateAsync(device, currentCachedData, cancellationToken);
        }

        if (!succeeded)
        {
            _panelCache.Delete(device);
        }

        return succeeded;
    }

    private Task UpdateMultiDeviceUserRangeCache(DeviceData currentCachedData, Device device, MapMultiDeviceUserRange ranges,
        CancellationToken cancellationToken)
    {
        currentCachedData.RangeData.MultiDeviceUserRangeSyncID = ranges.MultiDeviceUserRangeSyncID;
        currentCachedData.RangeData.UserIds = ranges.UserIds;

        return _panelCache.UpdateAsync(device, currentCachedData, cancellationToken);
    }

    /// <summary>
    /// Waits up to deviceMaxResponseTime seconds. Any exception becomes (false, placeholder), so
    /// callers branch on the flag instead of catching.
    /// </summary>
    private async Task<(bool succeeded, KeyValuePair<Device, DeviceData> data)> GetDeviceDataAsync(Device device,
        uint deviceMaxResponseTime, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        try
        {
            var userModelList = await _deviceProvider.GetAllDeviceUsersFromUserModelListAsync(device, TimeSpan.FromSeconds(deviceMaxResponseTime),
                cancellationToken);

            return (true, new KeyValuePair<Device, DeviceData>(device, new DeviceData(ranges, userModelList)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            return (false, new KeyValuePair<Device, DeviceData>(device, new DeviceData(new MapMultiDeviceUserRange(), new MapUserModelList())));
        }
    }

    /// <summary>
    /// Reads the changes since userModelSyncID. On failure it logs the device name and returns
    /// false with an empty list.
    /// </summary>
    private async Task<(bool succeeded, KeyValuePair<Device, MapUserModelList> data)> GetAllDeviceUsersChangesFromUserModelListAsync(Device device,
        long userModelSyncID, uint deviceMaxResponseTime, CancellationToken cancellationToken)
    {
        try
        {
            var returnDevice = device;
            var userModelList = await _deviceProvider.GetAllDeviceUsersChangesFromUserModelListAsync(device, userModelSyncID,
                TimeSpan.FromSeconds(deviceMaxResponseTime),
                cancellationToken);

            return (true, new KeyValuePair<Device, MapUserModelList>(returnDevice, userModelList));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            return (false, new KeyValuePair<Device, MapUserModelList>(device, new MapUserModelList()));
        }
    }
}
