using MediatR;
using Ixdalin.VALVOZA.Domain.Events.Changes;

namespace Ixdalin.VALVOZA.Domain.Events.Synchronization
{
    #region Other entities

    /// <summary>
    /// Domain event used when a Synchronization Process activity has been changed
    /// </summary>
    public sealed class SynchronizationProcessDomainEvent : IDomainEvent, INotification
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">Entity</param>
        public SynchronizationProcessDomainEvent(SynchronizationProcessState state)
        {
            // Unlike the entity change events, this constructor does not reject a null state, so
            // handlers cannot assume ProcessState is set.
            ProcessState = state;
        }

        /// <summary>
        /// Exposed read-only so every notification handler sees the same state object it was
        /// published with.
        /// </summary>
        public SynchronizationProcessState ProcessState { get; }        
    }

    #endregion
}
