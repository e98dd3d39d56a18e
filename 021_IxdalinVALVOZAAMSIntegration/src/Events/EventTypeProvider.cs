using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.Common.Languages;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// The event types for this VALVOZA instance that shall be published as topics on message broker are finally stored in this object. 
/// To be more precisely, all <see cref="EventType"/>s that are introduced in IXDALIN ACE or MessageBroker in the meaning of
/// "global" events are not represented in this object.
/// </summary>
/// <remarks>
/// The declared localized event texts must be provided for languages "en-US" and "de-DE". This requirement doesn't apply to
/// English texts that are automatically used as fallback when the localized text doesn't exist for certain language.
/// </remarks>
internal sealed class EventTypeProvider : IEventTypeProvider
{
    /// <summary>
    /// Holds the registered event types for our domain.
    /// </summary>
    private readonly Dictionary<string, EventType> _eventTypes;

    /// <summary>
    /// Creates a new instance of <see cref="EventTypeProvider"/>.
    /// </summary>
    public EventTypeProvider()
    {
        var eventTypes = BuildEventTypes();
        foreach (var eventType in eventTypes)
        {
            // In the meaning of error prone design - just to be sure...
            if (eventType.Id.Length > 32)
            {
                // These length caps are checked when the provider is constructed. An over-long id
                // or domain therefore fails at startup, not when an event is published. For
                // example, "CONFIGURATION.EV.IMPORTREFDEVICE" is exactly 32 characters, the
                // current maximum.
                throw new NotSupportedException("Max. event type identifier length exceeded");
            }

            if (eventType.DomainId.Length > 8)
            {
                throw new NotSupportedException("Max. domain length exceeded");
            }

            // Ensure the event type will be visible in "AMS Operator" application.
            if (!eventType.Properties.ContainsKey(EventTypeConstants.EventProperty_IsVisible))
            {
                // Any IsVisible value already present on an event type is kept; "True" is added
                // only when the key is absent.
                eventType.Properties.Add(EventTypeConstants.EventProperty_IsVisible, Boolean.TrueString);
            }

            // Ensure VALVOZA specific category is used when filtering in "AMS Operator"
            // This is needed because the shown categories in "AMS Operator" filters are defined in this property
            // otherwise we will always show the "standard/commonEvents" category which is confusing
            if (!eventType.Properties.ContainsKey(EventTypeConstants.EventCategoryJson))
            {
                // The category JSON is composed by hand. A localized category name containing a
                // quote or backslash would produce invalid JSON. An existing category property is
                // never replaced.
                eventType.Properties.Add(
                    EventTypeConstants.EventCategoryJson,
                    $"{{\"Symbol\":\"VALVOZA\",\"Name\":\"{Resources.EventTypesCategoryName}\",\"Number\":\"6666\",\"IsVisible\":true}}");
            }
        }
        // ToDictionary throws on a duplicate Id, so two event types sharing one constant make
        // construction fail.
        _eventTypes = eventTypes.ToDictionary(x => x.Id);
    }

    /// <summary>
    /// Returns an <see cref="EventType"/> for given event type id.
    /// </summary>
    /// <param name="eventTypeId">The event type identifier.</param>
    /// <returns>The found <see cref="EventType"/>.</returns>
    public EventType GetEventType(string eventTypeId)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(eventTypeId, nameof(eventTypeId));
        // An unknown id returns null despite the non-nullable return type, so callers must check
        // the result. A blank id throws instead.
        return _eventTypes.TryGetValue(eventTypeId, out EventType? value) ? value : null!;
    }

    /// <summary>
    /// Returns all registered event types of the calling domain.
    /// </summary>
    public IEnumerable<EventType> GetEventTypes()
    {
        return _eventTypes.Values;
    }

    /// <summary>
    /// Builds the domain specific <see cref="EventType"/>s that are introduced in AMS standard events.
    /// </summary>
    /// <returns>A set of built event types.</returns>
    private static EventType[] BuildEventTypes()
    {
        // Each event type is passed "VALVOZA" as its domain. It must stay within the 8-character
        // domain limit checked in the constructor.
        return
        [
            // VALVOZA Person Data
            new EventType(
                EventTypeConstants.EventTypeId_ValvozaPerson_Created,
                "VALVOZA",
                Resources.EventTypeId_ValvozaPerson_Created),

            new EventType(
                EventTypeConstants.EventTypeId_ValvozaPerson_Updated,
                "VALVOZA",
                Resources.EventTypeId_ValvozaPerson_Updated),

            new EventType(
                EventTypeConstants.EventTypeId_ValvozaPerson_Deleted,
                "VALVOZA",
                Resources.EventTypeId_ValvozaPerson_Deleted),

            new EventType(
                EventTypeConstants.EventTypeId_ValvozaPerson_PasscodeUpdated,
                "VALVOZA",
                Resources.EventTypeId_ValvozaPerson_PasscodeUpdated),

            // Device Data
            new EventType(
                EventTypeConstants.EventTypeId_Device_Created,
                "VALVOZA",
                Resources.EventTypeId_Device_Created),

            new EventType(
                EventTypeConstants.EventTypeId_Device_Updated,
                "VALVOZA",
                Resources.EventTypeId_Device_Updated),

            new EventType(
                EventTypeConstants.EventTypeId_Device_Deleted,
                "VALVOZA",
                Resources.EventTypeId_Device_Deleted),

            new EventType(
                EventTypeConstants.EventTypeId_Device_ChangedToSecure,
                "VALVOZA",
                Resources.EventTypeId_Device_ChangedToSecure),

            // Device Group Data
            new EventType(
                EventTypeConstants.EventTypeId_DeviceGroup_Created,
                "VALVOZA",
                Resources.EventTypeId_DeviceGroup_Created),

            new EventType(
                EventTypeConstants.EventTypeId_DeviceGroup_Updated,
                "VALVOZA",
                Resources.EventTypeId_DeviceGroup_Updated),

            new EventType(
                EventTypeConstants.EventTypeId_DeviceGroup_Deleted,
                "VALVOZA",
                Resources.EventTypeId_DeviceGroup_Deleted),

            // Configuration Data
            new EventType(
               EventTypeConstants.EventTypeId_Configuration_ImportFromRefDevice,
               "VALVOZA",
               Resources.EventTypeId_Configuration_ImportFromRefDevice),

            new EventType(
                EventTypeConstants.EventTypeId_Configuration_Created,
                "VALVOZA",
                Resources.EventTypeId_Configuration_Created),

            new EventType(
                EventTypeConstants.EventTypeId_Configuration_Updated,
                "VALVOZA",
                Resources.EventTypeId_Configuration_Updated),

            new EventType(
                EventTypeConstants.EventTypeId_Configuration_Deleted,
                "VALVOZA",
                Resources.EventTypeId_Configuration_Deleted),

            // Backup Data
            new EventType(
                EventTypeConstants.EventTypeId_Backup_CancelationRequested,
                "VALVOZA",
                Resources.EventTypeId_Backup_CancelationRequested),

            new EventType(
                EventTypeConstants.EventTypeId_Backup_Canceled,
                "VALVOZA",
                Resources.EventTypeId_Backup_Canceled),

            new EventType(
                EventTypeConstants.EventTypeId_Backup_Failed,
                "VALVOZA",
                Resources.EventTypeId_Backup_Failed),

            new EventType(
                EventTypeConstants.EventTypeId_Backup_Started,
                "VALVOZA",
                Resources.EventTypeId_Backup_Started),

            new EventType(
                EventTypeConstants.EventTypeId_Backup_Completed,
                "VALVOZA",
                Resources.EventTypeId_Backup_Stopped),

            // Restore Data
            new EventType(
                EventTypeConstants.EventTypeId_Restore_CancelationRequested,
                "VALVOZA",
                Resources.EventTypeId_Restore_CancelationRequested),

            new EventType(
                EventTypeConstants.EventTypeId_Restore_Canceled,
                "VALVOZA",
                Resources.EventTypeId_Restore_Canceled),

            new EventType(
                EventTypeConstants.EventTypeId_Restore_Failed,
                "VALVOZA",
                Resources.EventTypeId_Restore_Failed),

            new EventType(
                EventTypeConstants.EventTypeId_Restore_Started,
                "VALVOZA",
                Resources.EventTypeId_Restore_Started),

            new EventType(
                EventTypeConstants.EventTypeId_Restore_Completed,
                "VALVOZA",
                Resources.EventTypeId_Restore_Stopped),
        ];
    }
}
