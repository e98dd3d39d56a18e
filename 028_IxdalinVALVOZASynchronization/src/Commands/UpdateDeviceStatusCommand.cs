/*
 * MediatR request carrying a required, read-only device list for a status update; its handler
 * returns Unit, so no data comes back.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record UpdateDeviceStatusCommand : IRequest<Unit>
{
    public UpdateDeviceStatusCommand(IReadOnlyList<Device> devices)
    {
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
    }

    public IReadOnlyList<Device> Devices { get; }
}
