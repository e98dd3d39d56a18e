using MediatR;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when an entity has been modified.
    /// </summary>
    public abstract class EntityChangedDomainEvent : IDomainEvent, INotification
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="action">Entity's action</param>
        protected EntityChangedDomainEvent(EntityActions action) => Action = action;

        /// <summary>
        /// Gets the applied action over the artifact.
        /// </summary>
        public EntityActions Action { get; }
    }
}
