/*
 * MediatR request that carries a device list; its handler answers with a read-only dictionary
 * mapping each Device key to a SynchronizationResult.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed record UpdateDateTimeCommand : IRequest<IReadOnlyDictionary<Device, SynchronizationResult>>
{
    /// <summary>
    /// A null list throws ArgumentNullException at construction, but an empty list is accepted.
    /// </summary>
    public UpdateDateTimeCommand(IReadOnlyList<Device> devices) => this.Devices = devices ?? throw new ArgumentNullException(nameof(devices));

    public IReadOnlyList<Device> Devices { get; }
}
