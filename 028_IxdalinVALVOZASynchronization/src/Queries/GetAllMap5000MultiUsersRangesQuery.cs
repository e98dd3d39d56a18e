using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

/// <summary>
/// Represents a query to get all Multi Users Ranges.
/// </summary>
internal sealed record GetAllMap5000MultiUsersRangesQuery : IRequest<IReadOnlyDictionary<Device, (MapMultiDeviceUserRange UserRanges, Domain.Events.Synchronization.SynchronizationResult Result)>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GetAllMap5000MultiUsersRangesQuery"/> class.
    /// </summary>
    /// <param name="devicesAndSyncIds">The devices and their synchronization IDs.</param>
    /// <exception cref="ArgumentNullException"><paramref name="devicesAndSyncIds"/> is null.</exception>
    public GetAllMap5000MultiUsersRangesQuery(IReadOnlyDictionary<Device, MapSynchronizationIDsModel> devicesAndSyncIds)
    {
        // Rejecting null here lets the handler enumerate the map without a check. An empty map
        // gives an empty result. A null sync ID value is allowed and makes any cached range count
        // as current.
        DevicesAndSyncIds = devicesAndSyncIds ?? throw new ArgumentNullException(nameof(devicesAndSyncIds));
    }

    /// <summary>
    /// Gets the devices and their synchronization IDs.
    /// </summary>
    public IReadOnlyDictionary<Device, MapSynchronizationIDsModel> DevicesAndSyncIds { get; }
}
