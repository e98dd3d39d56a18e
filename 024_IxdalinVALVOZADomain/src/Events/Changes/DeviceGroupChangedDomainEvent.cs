using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="DeviceGroup">Device Group</see> has been modified.
    /// </summary>
    public sealed class DeviceGroupChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceGroup">Entity</param>
        /// <param name="action">Entity's action</param>
        public DeviceGroupChangedDomainEvent(DeviceGroup deviceGroup, EntityActions action)
            : base(action)
        {
            // Validations
            if (deviceGroup == null)
                throw new ArgumentNullException(nameof(deviceGroup));

            // The guard above means a null group throws instead of producing an event, so
            // DeviceGroup is always non-null for handlers; it stays fixed after construction.
            DeviceGroup = deviceGroup;
        }

        /// <summary>
        /// Gets the underlying <see cref="DeviceGroup">Device Group</see> entity.
        /// </summary>
        public DeviceGroup DeviceGroup { get; }
    }
}
