namespace Ixdalin.VALVOZA.Application.Synchronization.Queries
{
    using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
    using Ixdalin.VALVOZA.Domain.Events.Synchronization;
    using Ixdalin.VALVOZA.Models.Maps;
    using MediatR;

    /// <summary>
    /// Request used to fetch the ranges from all database valvoza users from all manageable devices.
    /// </summary>
    internal sealed record GetAllMap5000MultiUsersRangesQuery : IRequest<IReadOnlyDictionary<Device, (MapMultiDeviceUserRange Ranges, SynchronizationResult Result)>>
    {
        public GetAllMap5000MultiUsersRangesQuery(IReadOnlyDictionary<Device, MapSynchronizationIDsModel> devicesAndSyncIds)
        {
            // Rejecting null here lets the handler enumerate DevicesAndSyncIds without a check. An
            // empty map is allowed and yields an empty result.
            this.DevicesAndSyncIds = devicesAndSyncIds ?? throw new ArgumentNullException(nameof(devicesAndSyncIds));
        }

        /// <summary>
        /// Gets the collection of devices and their VALVOZA users group sync id.
        /// </summary>
        public IReadOnlyDictionary<Device, MapSynchronizationIDsModel> DevicesAndSyncIds { get; }
    }
}
