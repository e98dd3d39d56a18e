/*
 * Gathers everything a synchronization run needs into one SynchronizationContext: the stored sync
 * configuration, the multi-user ranges, all access profiles, all smart-key profiles, and batch and
 * paging sizes from the options snapshot. Each source is awaited one after another, so a failure
 * or cancellation in any step stops the build before the context exists. Two values are normalized
 * on the way: the batch size is raised to at least 1, and an empty range array becomes null, which
 * SynchronizationService treats as "not configured" and skips.
 */
using System.Collections.Immutable;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Configuration;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Synchronization.Services;

/// <summary>
/// Represents the services that build the synchronization context.
/// </summary>
internal sealed class SynchronizationContextBuilder : ISynchronizationContextBuilder
{
    private readonly ISynchronizationConfigurationService _synchronizationConfigurationService;
    private readonly IMultiUserRangesService _multiUserRangesService;
    private readonly IAccessProfileRepository _accessProfileRepository;
    private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
    private readonly IOptionsSnapshot<SynchronizationOptions> _syncOptions;
    
    public SynchronizationContextBuilder(
        ISynchronizationConfigurationService synchronizationConfigurationService,
        IMultiUserRangesService multiUserRangesService,
        IAccessProfileRepository accessProfileRepository,
        ISmartKeyProfileRepository smartKeyProfileRepository,
        IOptionsSnapshot<SynchronizationOptions> syncOptions)
    {
        _synchronizationConfigurationService = synchronizationConfigurationService ?? throw new ArgumentNullException(nameof(synchronizationConfigurationService));
        _multiUserRangesService = multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));
        _accessProfileRepository = accessProfileRepository ?? throw new ArgumentNullException(nameof(accessProfileRepository));
        _smartKeyProfileRepository = smartKeyProfileRepository ?? throw new ArgumentNullException(nameof(smartKeyProfileRepository));
        _syncOptions = syncOptions ?? throw new ArgumentNullException(nameof(syncOptions));
    }
    
    /// <inheritdoc />
    public async Task<SynchronizationContext> BuildAsync(CancellationToken cancellationToken)
    {
        // Only the first element of the returned tuple is used; the second is discarded.
        var (syncConfiguration, _) = await _synchronizationConfigurationService.GetAsync(cancellationToken);
        
        var (multiUserRanges, _) = await _multiUserRangesService.GetAsync(cancellationToken);
        
        var accessProfiles = await GetAccessProfilesAsync(cancellationToken);
        
        var smartKeyProfiles = await GetSmartKeyProfilesAsync(cancellationToken);
        
        return new SynchronizationContext()
        {
            DeviceMaxResponseTime = syncConfiguration.DeviceMaxResponseTime,
            BatchDeviceQuantity = (ushort)(_syncOptions.Value.BatchDeviceQuantity < 1 
                ? 1 
                : _syncOptions.Value.BatchDeviceQuantity),
            PageSizeInGettingPersons = _syncOptions.Value.PageSizeInGettingPersons,
            MultiUserRanges = multiUserRanges.Length > 0 ? multiUserRanges : null,
            AccessProfiles = accessProfiles.AsReadOnly(),
            SmartKeyProfiles = smartKeyProfiles.AsReadOnly()
        };
    }

    /// <summary>
    /// Reads all smart-key profiles without change tracking, so the entities are detached snapshots
    /// for this run.
    /// </summary>
    private Task<List<SmartKeyProfile>> GetSmartKeyProfilesAsync(CancellationToken cancellationToken)
    {
        return _smartKeyProfileRepository.AllSmartKeyProfiles.AsNoTracking().ToListAsync(cancellationToken);
    }
    
    private Task<List<AccessProfile>> GetAccessProfilesAsync(CancellationToken cancellationToken)
    {
        return _accessProfileRepository.AllAccessProfiles.AsNoTracking().ToListAsync(cancellationToken);
    }
}
