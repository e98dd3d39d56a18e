/*
 * A MediatR request asking for the sync IDs of several devices at once; its response maps each
 * device to a possibly null sync-IDs model paired with the result of the read.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed record GetAllMap5000SyncIdsQuery : IRequest<IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>>
{
    /// <summary>
    /// Both arguments are required and a null one throws ArgumentNullException, so a handler can
    /// read Devices and Context without checking them.
    /// </summary>
    public GetAllMap5000SyncIdsQuery(IReadOnlyList<Device> devices, SynchronizationContext context)
    {
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IReadOnlyList<Device> Devices { get; }

    public SynchronizationContext Context { get; }
}
