using System;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Take defaults to 100 results when the caller leaves it unset. There is no Skip, so only the
    /// first page can be asked for.
    /// </summary>
    public class AlarmQuery
    {
        /// <summary>
        /// Gets or sets alarm rule identifier.
        /// </summary>
        public Guid? AlarmRuleId { get; set; }

        /// <summary>
        /// Gets or sets source identifier.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets alarm priority.
        /// </summary>
        public AlarmPriority? Priority { get; set; }

        /// <summary>
        /// Gets or sets alarm status.
        /// </summary>
        public AlarmStatus[] Status { get; set; }

        /// <summary>
        /// Gets or sets alarm Owner.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        ///  Gets or sets alarm created from time.
        /// </summary>
        public DateTimeOffset? CreatedFrom { get; set; }

        /// <summary>
        /// Gets or sets alarm created until time.
        /// </summary>
        public DateTimeOffset? CreatedUntil { get; set; }

        /// <summary>
        /// Gets or sets Take number of Alarms.
        /// </summary>
        public int Take { get; set; } = 100;
    }
}
