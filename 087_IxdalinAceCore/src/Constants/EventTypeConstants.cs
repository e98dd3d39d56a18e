using Ixdalin.Ace.Core.Entities.Events;

namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Constants for values found in <see cref="EventType"/> entities.
    /// </summary>
    public static class EventTypeConstants
    {
        /// <summary>
        /// Common prefix for all event type categories/keys.
        /// </summary>
        public const string EventCategoryPrefix = "AmsEventCategories";

        /// <summary>
        /// Separator for the event type categories/keys.
        /// </summary>
        public const string EventCategorySeparator = ".";

        /// <summary>
        /// Special suffix for events with a JSON control object that's illegal in the translation file.
        /// </summary>
        public const string EventCategoryJsonSuffix = "EventCategoryJson";

        /// <summary>
        /// The formatting string for event messages.
        /// </summary>
        public const string EventTypeFormatKey = "AmsEventType.Format";

        /// <summary>
        /// The event's symbol compiled into the event type property.
        /// </summary>
        public const string EventTypeSymbolKey = "AmsEventType.Symbol";

        /// <summary>
        /// Whether the event is visible in event manager.
        /// </summary>
        public const string EventTypeIsVisibleKey = "AmsEventType.IsVisible";
    }
}
