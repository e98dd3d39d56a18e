using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using MediatR;

namespace Ixdalin.VALVOZA.Domain.Events.Synchronization
{
    /// <summary>
    /// Domain event published for each synchronization result of a device (panel).
    /// </summary>
    public sealed class SynchronizationDeviceDomainEvent : IDomainEvent, INotification
    {
        public SynchronizationDeviceDomainEvent(Device device, SynchronizationResult result)
        {
            Device = device ?? throw new ArgumentNullException(nameof(device));
            Result = result ?? throw new ArgumentNullException(nameof(result));
        }

        public Device Device { get; }

        public SynchronizationResult Result { get; }
    }

    /// <summary>
    /// Domain event published for each synchronization result of an AMS person.
    /// </summary>
    public sealed class SynchronizationAcePersonDomainEvent : IDomainEvent, INotification
    {
        public SynchronizationAcePersonDomainEvent(string acePersonId, SynchronizationResult result)
        {
            AcePersonId = acePersonId ?? throw new ArgumentNullException(nameof(acePersonId));
            Result = result ?? throw new ArgumentNullException(nameof(result));
        }

        public string AcePersonId { get; }

        public SynchronizationResult Result { get; }
    }
}
