using System;
using System.Collections.Generic;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;

using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>
/// Represents a command to update panel data cache for specified devices.
/// </summary>
internal sealed record UpdatePanelDataCacheCommand : IRequest<IReadOnlyDictionary<Device, DeviceData>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdatePanelDataCacheCommand"/> record.
    /// </summary>
    /// <param name="devicesAndSyncIds">The devices and their corresponding map synchronization IDs.</param>
    /// <param name="devicesAndRanges">The devices and their corresponding map multi device user ranges.</param>
    /// <param name="context">The synchronization context.</param>
    public UpdatePanelDataCacheCommand(
        IReadOnlyDictionary<Device, MapSynchronizationIDsModel> devicesAndSyncIds,
        IReadOnlyDictionary<Device, MapMultiDeviceUserRange> devicesAndRanges,
        SynchronizationContext context)
    {
        // Checks run in parameter order, so when several arguments are null the exception names
        // the first one. Empty maps are accepted, and each map is stored as given, not copied.
        DevicesAndSyncIds = devicesAndSyncIds ?? throw new ArgumentNullException(nameof(devicesAndSyncIds));
        // Nothing here requires this map to hold the same devices as the sync-ID map; either may
        // have keys the other lacks.
        DevicesAndRanges = devicesAndRanges ?? throw new ArgumentNullException(nameof(devicesAndRanges));
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    /// Gets the devices and their corresponding map synchronization IDs.
    /// </summary>
    public IReadOnlyDictionary<Device, MapSynchronizationIDsModel> DevicesAndSyncIds { get; }

    /// <summary>
    /// Gets the devices and their corresponding map multi device user ranges.
    /// </summary>
    public IReadOnlyDictionary<Device, MapMultiDeviceUserRange> DevicesAndRanges { get; }

    /// <summary>
    /// Gets the synchronization context.
    /// </summary>
    public SynchronizationContext Context { get; }
}
