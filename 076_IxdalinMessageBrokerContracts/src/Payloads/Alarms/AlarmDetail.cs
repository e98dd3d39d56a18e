using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// One event that fed an alarm. The timestamp is not nullable, so an unset value is
    /// DateTimeOffset's minimum rather than null.
    /// </summary>
    public class AlarmDetail
    {
        /// <summary>
        /// Gets or sets event source identifier.
        /// </summary>
        public string EventSourceId { get; set; }

        /// <summary>
        /// Gets or sets event source name.
        /// </summary>
        public string EventSourceName { get; set; }

        /// <summary>
        /// Gets or sets event timestamp.
        /// </summary>
        public DateTimeOffset EventTimestamp { get; set; }

        /// <summary>
        /// Gets or sets event domain identifier.
        /// </summary>
        public string EventDomainId { get; set; }

        /// <summary>
        /// Gets or sets event type identifier.
        /// </summary>
        public string EventTypeId { get; set; }
    }
}
