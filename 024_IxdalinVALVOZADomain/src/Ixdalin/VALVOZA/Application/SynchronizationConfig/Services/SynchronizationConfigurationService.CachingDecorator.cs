/*
 * Wraps another synchronization configuration service with an in-memory cache that holds one
 * configuration and concurrency token pair under a fixed key. Reads return the cached pair when
 * present; otherwise they ask the inner service and store its result. Updates always go to the
 * inner service first, and the cache is changed only when the update succeeds.
 */
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.Extensions.Caching.Memory;

namespace Ixdalin.VALVOZA.Application.SynchronizationConfig.Services
{
    internal sealed class SynchronizationConfigServiceCachingDecorator : ISynchronizationConfigurationService
    {
        internal const string CacheKey = "SYNCHRONIZATIONCONFIGURATION";

        private readonly ISynchronizationConfigurationService _inner;
        private readonly IMemoryCache _cache;

        public SynchronizationConfigServiceCachingDecorator(
            ISynchronizationConfigurationService inner,
            IMemoryCache cache)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        public async Task<(SynchronizationConfiguration, byte[])> GetAsync(CancellationToken cancellationToken)
        {
            // A miss happens on the first read or after the cache has removed the entry; no
            // expiration options are passed to Set, so the entry carries no expiry from this
            // class.
            if (_cache.TryGetValue(CacheKey, out (SynchronizationConfiguration, byte[]) result))
            {
                return result;
            }

            // There is no lock, so two reads that miss at once each call the inner service, and
            // the later Set replaces the earlier entry.
            result = await _inner.GetAsync(cancellationToken);

            _cache.Set(CacheKey, result);

            return result;
        }

        public async Task<(DomainResponse, byte[])> UpdateAsync(SynchronizationConfiguration config, byte[]? concurrencyToken, CancellationToken cancellationToken)
        {
            var response = await _inner.UpdateAsync(config, concurrencyToken, cancellationToken);

            // The cache is refreshed only after a successful update, so a failed update leaves
            // the previous entry and token in place. The cached value is the caller's config
            // instance paired with the new token.
            if (response.Item1.Successful)
            {
                _cache.Set(CacheKey, (config, response.Item2));
            }

            return response;
        }
    }
}
