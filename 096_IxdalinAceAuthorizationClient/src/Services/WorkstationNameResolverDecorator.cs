/*
 * Caching decorator around the real resolver: results are kept in IMemoryCache keyed by the IP
 * text, so repeated requests from one address skip DNS until the entry expires.
 */
using System;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.Authorization.Client.Services
{
    internal sealed class WorkstationNameResolverDecorator : IWorkstationNameResolver
    {
        private readonly IWorkstationNameResolver _inner;
        private readonly ILogger<WorkstationNameResolverDecorator> _logger;
        private readonly IMemoryCache _cache;

        public WorkstationNameResolverDecorator(
            IWorkstationNameResolver inner,
            ILogger<WorkstationNameResolverDecorator> logger,
            IMemoryCache cache)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        public string GetHostName(string ipAddress)
        {
            // Null or empty input returns null without touching the cache or the inner resolver.
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }

            if (_cache.TryGetValue(ipAddress, out string cachedHostName))
            {
                _logger.LogInformation(
                    "Middleware: Resolved host '{HostName}' for '{IpAddress}' from cache.",
                    cachedHostName,
                    ipAddress);

                return cachedHostName;
            }

            var hostName = _inner.GetHostName(ipAddress);

            // A name equal to the input means the lookup failed or returned only the address, so
            // it is cached for one minute to retry soon; resolved names stay for 15 minutes.
            var cacheDuration = ipAddress == hostName
                ? TimeSpan.FromMinutes(1)
                : TimeSpan.FromMinutes(15);

            _cache.Set(ipAddress, hostName, cacheDuration);

            return hostName;
        }
    }
}
