/*
 * MediatR request that bundles two per-device maps, one of synchronization ID models and one of
 * user ranges, with a synchronization context; its handler answers with a map from each device to
 * its DeviceData.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record UpdatePanelDataCacheCommand : IRequest<IReadOnlyDictionary<Device, DeviceData>>
{
    /// <summary>
    /// A null argument throws an ArgumentNullException naming that argument; the two dictionaries
    /// are not checked for matching keys.
    /// </summary>
    public UpdatePanelDataCacheCommand(IReadOnlyDictionary<Device, MapSynchronizationIDsModel> devicesAndSyncIds, IReadOnlyDictionary<Device, MapMultiDeviceUserRange> devicesAndRanges, SynchronizationContext context)
    {
        DevicesAndSyncIds = devicesAndSyncIds ?? throw new ArgumentNullException(nameof(devicesAndSyncIds));
        DevicesAndRanges = devicesAndRanges ?? throw new ArgumentNullException(nameof(devicesAndRanges));
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IReadOnlyDictionary<Device, MapSynchronizationIDsModel> DevicesAndSyncIds { get; }

    public IReadOnlyDictionary<Device, MapMultiDeviceUserRange> DevicesAndRanges { get; }

    public SynchronizationContext Context { get; }
}
