/*
 * Caches the wrapped ILicensingService's result in IMemoryCache under one fixed key for five
 * minutes.
 */
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.Extensions.Caching.Memory;

namespace Ixdalin.VALVOZA.AMS.Integration.Licensing;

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
        // A cached entry is returned without calling the inner service.
        if (_cache.TryGetValue<LicenseModel>(CacheKey, out var license) && license is not null)
        {
            return license;
        }

        license = await _inner.GetLicenseAsync(cancellationToken);

        // Only licensed results are cached, so an unlicensed or failed lookup is repeated on every
        // call until a license appears.
        if (license.HasLicense)
        {
            // The TimeSpan overload sets an absolute expiry from now, so a license change becomes
            // visible only after up to five minutes.
            _cache.Set(CacheKey, license, _expireTime);
        }

        return license;
    }
}
