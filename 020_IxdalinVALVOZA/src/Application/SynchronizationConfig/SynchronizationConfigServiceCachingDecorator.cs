/*
 * Wraps another synchronization configuration service and keeps its last read result, the config
 * plus its concurrency token, in the memory cache under one fixed key. Reads are served from the
 * cache until an update passes through this wrapper. The update drops the entry, so the next read
 * reloads from the inner service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.Extensions.Caching.Memory;

namespace Ixdalin.VALVOZA.Application.SynchronizationConfig
{
    internal sealed class SynchronizationConfigServiceCachingDecorator : ISynchronizationConfigurationService
    {
        internal const string CacheKey = "SYNCHRONIZATIONCONFIGURATION";

        private readonly ISynchronizationConfigurationService _inner;
        private readonly IMemoryCache _cache;

        public SynchronizationConfigServiceCachingDecorator(ISynchronizationConfigurationService inner, IMemoryCache cache)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        /// <inheritdoc/>
        public async Task<(SynchronizationConfiguration, byte[])> GetAsync(CancellationToken cancellationToken)
        {
            // Only an entry holding exactly this tuple type counts as a hit; on a miss the inner
            // service is asked.
            if (_cache.TryGetValue(CacheKey, out (SynchronizationConfiguration config, byte[] concurrencyToken) cacheResponse))
            {
                return cacheResponse;
            }

            var response = await _inner.GetAsync(cancellationToken);

            // The entry is stored without expiration options, so it stays until UpdateAsync
            // removes it or the cache evicts it.
            _cache.Set(CacheKey, response);

            return response;
        }

        /// <inheritdoc/>
        public async Task<(DomainResponse, byte[])> UpdateAsync(SynchronizationConfiguration config, byte[] concurrencyToken, CancellationToken cancellationToken)
        {
            var response = await _inner.UpdateAsync(config, concurrencyToken, cancellationToken);

            // The cached copy is dropped whatever the DomainResponse says, so the next read loads
            // the stored config and its current concurrency token from the inner service.
            _cache.Remove(CacheKey);

            return response;
        }
    }
}
