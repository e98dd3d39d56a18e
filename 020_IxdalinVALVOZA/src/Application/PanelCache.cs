/*
 * Keeps the latest panel data for each device in an in-memory cache, keyed by the device's Id.
 * Entries can be read for one device or a list, replaced on update with a sliding lifetime taken
 * from the synchronization interval, and deleted by Id. The interval is fetched on every update,
 * so a new interval applies only to entries written after the change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application
{
    internal sealed class PanelCache : IPanelCache
    {
        private readonly IMemoryCache _memoryCache;
        private readonly ISynchronizationConfigurationService _syncConfigurationService;
        /// <summary>
        /// This multiplier scales the synchronization interval into an entry lifetime. For example,
        /// an interval of 10 minutes gives 10 × 1.8 = 18 minutes.
        /// </summary>
        private const double _expirationTimePercent = 1.8;

        public PanelCache(IMemoryCache memoryCache, ISynchronizationConfigurationService syncConfigurationService)
        {
            _memoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
            _syncConfigurationService = syncConfigurationService ?? throw new ArgumentNullException(nameof(syncConfigurationService));
        }

        /// <summary>
        /// Returns null when the Id was never cached, and also when its entry has expired or been
        /// deleted.
        /// </summary>
        public DeviceData? Get(Device device)
        {
            _memoryCache.TryGetValue(device.Id, out DeviceData? result);
            return result;
        }

        /// <summary>
        /// Devices without cached data are left out, so the result can be smaller than the input. A
        /// device listed twice makes Dictionary.Add throw.
        /// </summary>
        public IReadOnlyDictionary<Device, DeviceData> Get(List<Device> devices)
        {
            var result = new Dictionary<Device, DeviceData>();

            foreach (var device in devices)
            {
                var deviceData = Get(device);

                if (deviceData is not null)
                {
                    result.Add(device, deviceData);
                }
            }

            return new ReadOnlyDictionary<Device, DeviceData>(result);
        }

        public async Task UpdateAsync(Device device, DeviceData deviceData, CancellationToken cancellationToken)
        {
            var prevValue = Get(device);
            // The sliding window restarts on every access, so reads through Get also keep an entry
            // alive, not only updates.
            var options = new MemoryCacheEntryOptions
            {
                SlidingExpiration = await GetExpirationTimeAsync(cancellationToken)
            };

            if (prevValue is null)
            {
                _memoryCache.Set(device.Id, deviceData, options);
            }
            else  // if the device already exists in the cache the old value should be removed before adding a new one.
            {
                _memoryCache.Remove(device.Id);
                _memoryCache.Set(device.Id, deviceData, options);
            }
        }

        public void Delete(Device device)
        {
            _memoryCache.Remove(device.Id);
        }

        public void Delete(List<Device> devices)
        {
            foreach (var device in devices)
            {
                Delete(device);
            }
        }

        private async Task<TimeSpan> GetExpirationTimeAsync(CancellationToken cancellationToken)
        {
            var (config, _) = await _syncConfigurationService.GetAsync(cancellationToken);

            return TimeSpan.FromMinutes(config.SynchronizationInterval * _expirationTimePercent); // the device's panel data will be removed from the cache if it isn't has been updated for last {_expirationTimePercent * synchronizationIterval} minutes..
        }
    }
}
