/*
 * Keeps the latest DeviceData fetched for each device in an in-process IMemoryCache, keyed by the
 * device's Id, so two Device objects with the same Id share one entry. UpdateAsync writes entries
 * whose sliding lifetime comes from the synchronization interval in the configuration service, the
 * Get overloads read them back, and the Delete overloads evict them. An entry lives until it is
 * deleted or goes unread and unwritten for longer than that lifetime.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Microsoft.Extensions.Caching.Memory;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Services;

/// <summary>
/// Application memory cache service that is holding all information fetched from MAP panels.
/// </summary>
internal sealed class PanelCache : IPanelCache
{
    /// <summary>
    /// Multiplier applied to the synchronization interval, so an entry outlives a single sync cycle
    /// without being refreshed.
    /// </summary>
    private const double _expirationTimePercent = 1.8;
    private readonly IMemoryCache _memoryCache;
    private readonly ISynchronizationConfigurationService _syncConfigurationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="PanelCache"/> class.
    /// </summary>
    /// <param name="memoryCache"><see cref="IMemoryCache"/></param>
    /// <param name="syncConfigurationService"><see cref="ISynchronizationConfigurationService"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public PanelCache(IMemoryCache memoryCache, ISynchronizationConfigurationService syncConfigurationService)
    {
        ArgumentNullException.ThrowIfNull(memoryCache, nameof(memoryCache));
        ArgumentNullException.ThrowIfNull(syncConfigurationService, nameof(syncConfigurationService));

        _memoryCache = memoryCache;
        _syncConfigurationService = syncConfigurationService;
    }

    /// <inheritdoc cref="IPanelCache.Get(Device)"/>
    public DeviceData Get(Device device)
    {
        // When nothing is cached under the Id, deviceData stays null and null is returned. Each
        // successful read also restarts the entry's sliding expiration.
        _memoryCache.TryGetValue(device.Id, out DeviceData? deviceData);
        return deviceData;
    }

    /// <inheritdoc cref="IPanelCache.Get(List{Device})"/>
    public IReadOnlyDictionary<Device, DeviceData> Get(List<Device> devices)
    {
        Dictionary<Device, DeviceData> deviceToDeviceData = new Dictionary<Device, DeviceData>();

        // Devices with no cached data are skipped, so the result can hold fewer entries than the
        // input, and an empty list gives an empty dictionary. If two devices in the list are equal
        // as dictionary keys and both have data, Add throws.
        foreach (var device in devices)
        {
            var deviceData = Get(device);

            if (deviceData is not null)
            {
                deviceToDeviceData.Add(device, deviceData);
            }
        }

        return new ReadOnlyDictionary<Device, DeviceData>(deviceToDeviceData);
    }

    /// <inheritdoc cref="IPanelCache.UpdateAsync(Device, DeviceData, CancellationToken)"/>
    public async Task UpdateAsync(Device device, DeviceData deviceData, CancellationToken cancellationToken)
    {
        // The existing entry decides which branch runs below. The lookup also counts as an access
        // for the sliding expiration.
        var existingData = Get(device);

        // The lifetime is read from configuration on every update, so a changed interval takes
        // effect for entries written from then on.
        MemoryCacheEntryOptions cacheEntryOptions = new MemoryCacheEntryOptions
        {
            SlidingExpiration = await GetExpirationTimeAsync(cancellationToken),
        };

        if (existingData is null)
        {
            _memoryCache.Set(device.Id, deviceData, cacheEntryOptions);
        }
        else
        {
            // The old entry is removed before the new value is stored under the same Id.
            _memoryCache.Remove(device.Id);
            _memoryCache.Set(device.Id, deviceData, cacheEntryOptions);
        }

    }

    /// <inheritdoc cref="IPanelCache.Delete(Device)"/>
    public void Delete(Device device)
    {
        // Removing an Id that has no entry does nothing.
        _memoryCache.Remove(device.Id);
    }

    /// <inheritdoc cref="IPanelCache.Delete(List{Device})"/>
    public void Delete(List<Device> devices)
    {
        foreach (var device in devices)
        {
            Delete(device);
        }
    }

    /// <summary>
    /// Converts the configured interval to a lifetime in minutes, for example an interval of 10
    /// gives TimeSpan.FromMinutes(10 * 1.8), which is 18 minutes.
    /// </summary>
    private async Task<TimeSpan> GetExpirationTimeAsync(CancellationToken cancellationToken)
    {
        var configuration = await _syncConfigurationService.GetAsync(cancellationToken);
        // The configuration service returns a tuple, and the interval comes from its first item.
        var syncInterval = configuration.Item1.SynchronizationInterval;

        return TimeSpan.FromMinutes(syncInterval * _expirationTimePercent);
    }
}
