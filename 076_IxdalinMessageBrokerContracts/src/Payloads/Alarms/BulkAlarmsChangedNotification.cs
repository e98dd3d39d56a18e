using System;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Treat this as one change covering every alarm up to ChangedUntil, not a list of alarms.
    /// RequestId and SessionId are optional for correlation.
    /// </summary>
    public class BulkAlarmsChangedNotification
    {
        /// <summary>
        /// Gets or sets alarm change action.
        /// </summary>
        public AlarmChangeAction Action { get; set; }

        /// <summary>
        /// Gets or sets request identifier.
        /// </summary>
        public Guid? RequestId { get; set; }

        /// <summary>
        /// Gets or sets session identifier.
        /// </summary>
        public Guid? SessionId { get; set; }

        /// <summary>
        /// Gets or sets ChangedUntil.
        /// </summary>
        public DateTimeOffset ChangedUntil { get; set; }
    }
}
