using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="Device">Device</see> has been modified.
    /// </summary>
    public sealed class DeviceChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="device">Entity</param>
        /// <param name="action">Entity's action</param>
        public DeviceChangedDomainEvent(Device device, EntityActions action)
            : base(action)
        {
            // Validations
            if (device == null)
                throw new ArgumentNullException(nameof(device));

            // Assigned after validation, so any constructed event always holds a device; the base
            // class already holds the action, letting handlers branch on it and the entity.
            Device = device;
        }

        /// <summary>
        /// Gets the underlying <see cref="Device">Device</see> entity.
        /// </summary>
        public Device Device { get; }
    }
}
