using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="DeviceAssignment">Device Assignment</see> has been modified.
    /// </summary>
    public sealed class DeviceAssignmentChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="assignment">Entity</param>
        /// <param name="action">Entity's action</param>
        public DeviceAssignmentChangedDomainEvent(DeviceAssignment assignment, EntityActions action)
            : base(action)
        {
            // Validations
            if (assignment == null)
                throw new ArgumentNullException(nameof(assignment));

            // Only reached for a non-null assignment, so DeviceAssignment is always set once the
            // event exists; the property has no setter, so the value is fixed for every handler.
            DeviceAssignment = assignment;
        }

        /// <summary>
        /// Gets the underlying <see cref="DeviceAssignment">Device Assignment</see> entity.
        /// </summary>
        public DeviceAssignment DeviceAssignment { get; }
    }
}
