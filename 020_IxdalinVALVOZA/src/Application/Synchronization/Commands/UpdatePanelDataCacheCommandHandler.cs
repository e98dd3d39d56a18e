/*
 * Keeps a per-device cache of user and range data in line with the devices named in an
 * UpdatePanelDataCacheCommand. For each device with ranges, Handle starts a create task when there
 * is no cache entry yet, or an update task when an entry exists and sync IDs were supplied. It
 * runs these tasks together, then deletes the entries of devices whose ranges are null and returns
 * the entries of the rest. Updates compare sync IDs and fetch only user changes since the cached
 * ID. Each task logs its own failures, so one device failing does not stop the others.
 */
using Ixdalin.VALVOZA.Application.Synchronization.Queries;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Providers;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;
internal sealed class UpdatePanelDataCacheCommandHandler : IRequestHandler<UpdatePanelDataCacheCommand, IReadOnlyDictionary<Device, DeviceData>>
{
    private readonly ILogger<UpdatePanelDataCacheCommandHandler> _logger;
    private readonly IPanelCache _panelCache;
    private readonly IDeviceProvider _deviceProvider;
    private readonly IMapper _mapper;

    public UpdatePanelDataCacheCommandHandler(ILogger<UpdatePanelDataCacheCommandHandler> logger,
        IPanelCache panelCache, IDeviceProvider deviceProvider, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _panelCache = panelCache ?? throw new ArgumentNullException(nameof(panelCache));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<IReadOnlyDictionary<Device, DeviceData>> Handle(UpdatePanelDataCacheCommand request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdatePanelDataCacheCommandHandler));
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }
        try
        {
            var tasks = new List<Task>();
            // Devices with null ranges are left out here and are removed from the cache after the
            // tasks finish.
            foreach (var deviceAndRanges in request.DevicesAndRanges.Where(x => x.Value is not null))
            {
                var cachedData = _panelCache.Get(deviceAndRanges.Key);
                if (cachedData is null && deviceAndRanges.Value is not null)
                {
                    // With no entry yet, the full user list is read from the device and stored
                    // together with the given ranges.
                    tasks.Add(CreateCacheAsync(deviceAndRanges.Key, request.Context.DeviceMaxResponseTime, deviceAndRanges.Value, cancellationToken));
                }
                // When no sync-ID pair matches this device, FirstOrDefault returns a default pair
                // whose Value is null, so no update task is started and the cached entry is
                // returned as it is.
                var syncIds = request.DevicesAndSyncIds.FirstOrDefault(x => x.Key.Equals(deviceAndRanges.Key)).Value;
                if (cachedData is not null && deviceAndRanges.Value is not null && syncIds is not null)
                {
                    tasks.Add(UpdateCacheAsync(cachedData, deviceAndRanges.Key, syncIds, request.Context.DeviceMaxResponseTime, deviceAndRanges.Value, cancellationToken));
                }
            }
            // Every task catches and logs its own exceptions, so WhenAll waits for all devices and
            // does not throw because one of them failed.
            await Task.WhenAll(tasks);

            // This runs only after all tasks have finished, so removals never overlap the writes
            // still in progress.
            _panelCache.Delete(request.DevicesAndRanges.Where(x => x.Value is null).Select(x => x.Key).ToList());
            // The result is read back from the cache, so a device whose create step failed gets no
            // freshly stored data.
            return _panelCache.Get(request.DevicesAndRanges.Where(x => x.Value is not null).Select(x => x.Key).ToList());
        }
        catch (Exception ex)
        {
            // Errors outside the per-device tasks, such as a null DevicesAndRanges, are logged and
            // rethrown to the caller.
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePanelDataCacheCommandHandler));
            throw;
        }
    }

    private async Task CreateCacheAsync(Device device, uint deviceMaxResponseTime, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        try
        {
            // A failed device read is reported through isSuccess rather than an exception, and in
            // that case nothing is written to the cache.
            var deviceData = await GetDeviceDataAsync(device, deviceMaxResponseTime, ranges, cancellationToken);
            if (deviceData.isSuccess)
            {
                await _panelCache.UpdateAsync(deviceData.value.Key, deviceData.value.Value, cancellationToken);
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
            var syncSuccess = true;
            // Each part is refreshed only when the supplied sync ID differs from the cached one.
            // For example, cached UserModelSyncID 5 and supplied 7 trigger a fetch of the changes
            // since 5.
            if (synchronizationIDs.UserModelSyncID != currentCachedData.UserData.UserModelSyncID)
            {
                syncSuccess = await UpdateUserDataCacheAsync(currentCachedData, device, deviceMaxResponseTime, cancellationToken);
            }
            // Range data is only touched after a successful user sync. A failed sync has already
            // deleted the device's entry, and skipping here keeps UpdateAsync from being called
            // with that entry's data.
            if (syncSuccess && synchronizationIDs.MumusergroupSyncID != currentCachedData.RangeData.MultiDeviceUserRangeSyncID)
            {
                await UpdateMultiDeviceUserRangeCache(currentCachedData, device, ranges, cancellationToken);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePanelDataCacheCommandHandler));
        }
    }

    private async Task<bool> UpdateUserDataCacheAsync(DeviceData currentCachedData, Device device, uint deviceMaxResponseTime, CancellationToken cancellationToken)
    {
        // Asks the device for changes since the cached UserModelSyncID rather than for the full
        // list.
        var userModelList = await GetAllDeviceUsersChangesFromUserModelListAsync(device, currentCachedData.UserData.UserModelSyncID,
            deviceMaxResponseTime, cancellationToken);
        // The merge needs both user dictionaries. If either is null the cached entry is left
        // untouched, although a failed fetch still deletes it below.
        if (userModelList.isSuccess && userModelList.value.Value.Users is not null && currentCachedData.UserData.Users is not null)
        {
            currentCachedData.UserData.UserModelSyncID = userModelList.value.Value.UserModelSyncID;
            // The returned users are treated as the current set, keyed by user. For example,
            // cached {1,2} and returned {2,3} remove 1, add 3 and treat 2 as modified.
            var removedCachedUsers = currentCachedData.UserData.Users.Where(x => !userModelList.value.Value.Users.ContainsKey(x.Key));
            var addedDeviceUsers = userModelList.value.Value.Users.Where(x => !currentCachedData.UserData.Users.ContainsKey(x.Key));
            var modifiedUsers = userModelList.value.Value.Users.Where(x => currentCachedData.UserData.Users.ContainsKey(x.Key));

            foreach (var removeCachedUser in removedCachedUsers)
            {
                currentCachedData.UserData.Users.Remove(removeCachedUser.Key);
            }
            foreach (var addedDeviceUser in addedDeviceUsers)
            {
                currentCachedData.UserData.Users.Add(addedDeviceUser.Key, addedDeviceUser.Value);
            }
            foreach (var modifiedDeviceUser in modifiedUsers)
            {
                // A modified user is mapped onto the existing cached object only when both first
                // and last name are present; otherwise the cached user stays as it is.
                if (modifiedDeviceUser.Value.FirstName is not null
                    && modifiedDeviceUser.Value.LastName is not null)
                {
                    currentCachedData.UserData.Users[modifiedDeviceUser.Key] = _mapper.Map(
                        modifiedDeviceUser.Value, currentCachedData.UserData.Users[modifiedDeviceUser.Key]);
                }
            }

            await _panelCache.UpdateAsync(device, currentCachedData, cancellationToken);
        }
        // A failed fetch drops the device's cache entry rather than keeping data that could not be
        // brought up to date.
        if (!userModelList.isSuccess)
        {
            _panelCache.Delete(device);
        }
        return userModelList.isSuccess;
    }

    /// <summary>
    /// Copies the new range sync ID and user IDs into the cached object and writes that object back
    /// under the device.
    /// </summary>
    private Task UpdateMultiDeviceUserRangeCache(DeviceData currentCachedData, Device device, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        currentCachedData.RangeData.MultiDeviceUserRangeSyncID = ranges.MultiDeviceUserRangeSyncID;
        currentCachedData.RangeData.UserIds = ranges.UserIds;
        return _panelCache.UpdateAsync(device, currentCachedData, cancellationToken);
    }

    private async Task<(bool isSuccess, KeyValuePair<Device, DeviceData> value)> GetDeviceDataAsync(Device device,
        uint deviceMaxResponseTime, MapMultiDeviceUserRange ranges, CancellationToken cancellationToken)
    {
        try
        {
            // deviceMaxResponseTime is in seconds, so a value of 30 becomes a 30-second TimeSpan.
            var users = await _deviceProvider.GetAllDeviceUsersFromUserModelListAsync(device,
                TimeSpan.FromSeconds(deviceMaxResponseTime), cancellationToken);
            return (true, new KeyValuePair<Device, DeviceData>(device, new DeviceData(ranges, users)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            // On failure an empty DeviceData is returned with isSuccess false, and
            // CreateCacheAsync checks the flag and ignores the value.
            return (false, new KeyValuePair<Device, DeviceData>(device, new DeviceData(new(), new())));
        }
    }

    private async Task<(bool isSuccess, KeyValuePair<Device, MapUserModelList> value)> GetAllDeviceUsersChangesFromUserModelListAsync(Device device,
        long userModelSyncID, uint deviceMaxResponseTime, CancellationToken cancellationToken)
    {
        try
        {
            // Uses the same success-flag pattern as GetDeviceDataAsync, here for the list of
            // changes since userModelSyncID.
            return (true, new(device, await _deviceProvider.GetAllDeviceUsersChangesFromUserModelListAsync(device, userModelSyncID,
                TimeSpan.FromSeconds(deviceMaxResponseTime), cancellationToken)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            // The empty MapUserModelList is never merged, because UpdateUserDataCacheAsync checks
            // isSuccess before using the value.
            return (false, new(device, new()));
        }
    }
}
