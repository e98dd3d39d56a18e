using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Matches events by type and domain against the listed sources. A null priority override means
    /// the rule's default priority applies.
    /// </summary>
    public class AlarmEventTrigger
    {
        /// <summary>
        /// Gets or sets list of Event SourceId for alert.
        /// </summary>
        public IList<string> EventSourceIds { get; set; }

        /// <summary>
        /// Gets or sets event type identifier.
        /// </summary>
        public string EventTypeId { get; set; }

        /// <summary>
        /// Gets or sets event domain identifier.
        /// </summary>
        public string EventDomainId { get; set; }

        /// <summary>
        /// Gets or sets priority override.
        /// </summary>
        public AlarmPriority? PriorityOverride { get; set; }
    }
}
