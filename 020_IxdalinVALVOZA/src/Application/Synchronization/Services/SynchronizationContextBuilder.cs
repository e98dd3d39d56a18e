/*
 * Gathers what one synchronization run needs into a single SynchronizationContext. BuildAsync
 * awaits four sources one after another: the stored synchronization configuration, the multi-user
 * ranges, the access profiles and the smart key profiles. It then combines them with values from
 * the options snapshot. Two values are normalized on the way: an empty range set becomes null, and
 * a batch quantity below 1 becomes 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Models.Synchronization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

internal sealed class SynchronizationContextBuilder : ISynchronizationContextBuilder {
    private readonly IAccessProfileRepository _accessProfileRepository;
    private readonly IMultiUserRangesService _multiUserRangesService;
    private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
    /// <summary>
    /// A snapshot, so option values are those of the current scope; BuildAsync reads Value twice.
    /// </summary>
    private readonly IOptionsSnapshot<SynchronizationOptions> _syncOptions;
    private readonly ISynchronizationConfigurationService _synchronizationConfigurationService;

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

    public async Task<SynchronizationContext> BuildAsync(CancellationToken cancellationToken)
    {
        var syncConfig = await _synchronizationConfigurationService.GetAsync(cancellationToken);
        var rangesConfig = await _multiUserRangesService.GetAsync(cancellationToken);
        var accessProfiles = await GetAccessProfilesAsync(cancellationToken);
        var smartKeyProfiles = await GetSmartKeyProfilesAsync(cancellationToken);
        // SynchronizationService treats a null MultiUserRanges as the signal to skip the whole
        // run. For example, zero configured ranges give null, while three ranges give the same
        // three-element array. The cast gives both branches of the conditional the nullable type.
        var multiUserRanges = rangesConfig.Ranges.Length > 0 ? (ImmutableArray<MultiUserRange>?)rangesConfig.Ranges : null;
        // The batch size reaches Chunk in the scheduler, which throws for a size of 0. So a
        // configured 0 runs as one device per batch, while 25 stays 25.
        var batchSize = _syncOptions.Value.BatchDeviceQuantity < 1 ? (ushort)1 : _syncOptions.Value.BatchDeviceQuantity;
        
        return new SynchronizationContext {
            DeviceMaxResponseTime = syncConfig.Configuration.DeviceMaxResponseTime,
            BatchDeviceQuantity = batchSize,
            PageSizeInGettingPersons = _syncOptions.Value.PageSizeInGettingPersons,
            MultiUserRanges = multiUserRanges,
            AccessProfiles = accessProfiles.AsReadOnly(),
            SmartKeyProfiles = smartKeyProfiles.AsReadOnly()
        };
    }

    /// <summary>
    /// Untracked query: the profiles are loaded as read-only data for the context, and the change
    /// tracker does not pick up changes made to them.
    /// </summary>
    private Task<List<SmartKeyProfile>> GetSmartKeyProfilesAsync(CancellationToken cancellationToken) =>
        _smartKeyProfileRepository.AllSmartKeyProfiles.AsNoTracking().ToListAsync(cancellationToken);

    private Task<List<AccessProfile>> GetAccessProfilesAsync(CancellationToken cancellationToken) =>
        _accessProfileRepository.AllAccessProfiles.AsNoTracking().ToListAsync(cancellationToken);
}
