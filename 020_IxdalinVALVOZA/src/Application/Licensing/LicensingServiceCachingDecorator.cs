/*
 * Wraps another ILicensingService and keeps its result in the memory cache under one fixed key for
 * five minutes from the moment it is stored.
 */
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.Extensions.Caching.Memory;

namespace Ixdalin.VALVOZA.Application.Licensing;

internal sealed class LicensingServiceCachingDecorator : ILicensingService
{
    internal const string CacheKey = "License";

    private readonly ILicensingService _inner;
    private readonly IMemoryCache _cache;
    private readonly TimeSpan _expireTime;

    public LicensingServiceCachingDecorator(ILicensingService inner, IMemoryCache cache)
    {
        _inner = inner ?? throw new ArgumentNullException(nameof(inner));
        _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        _expireTime = TimeSpan.FromMinutes(5);
    }

    public async Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken)
    {
        if (_cache.TryGetValue<LicenseModel>(CacheKey, out var license))
        {
            return license;
        }
        license = await _inner.GetLicenseAsync(cancellationToken);
        // Only a model with HasLicense is cached. A lookup that came back without a license is
        // therefore retried on the next call instead of being remembered for five minutes.
        if (license.HasLicense)
        {
            _ = _cache.Set(CacheKey, license, _expireTime);
        }
        return license;
    }
}
