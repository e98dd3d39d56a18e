using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// Provides access to domain specific event types.
/// </summary>
public interface IEventTypeProvider
{
    /// <summary>
    /// Returns all registered event types of the calling domain.
    /// </summary>
    IEnumerable<EventType> GetEventTypes();

    /// <summary>
    /// Returns the <see cref="EventType"/> specified by the event type id.
    /// </summary>
    /// <param name="eventTypeId">The event type identifier.</param>
    /// <returns>The found registered <see cref="EventType"/>.</returns>
    EventType GetEventType(string eventTypeId);
}
