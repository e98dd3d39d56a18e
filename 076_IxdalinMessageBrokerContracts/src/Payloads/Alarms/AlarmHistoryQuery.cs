using System;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Null or empty members are expected to mean no filter. Take and Skip default to 0 here,
    /// unlike AlarmQuery's 100, so a caller that forgets Take may get nothing back.
    /// </summary>
    public class AlarmHistoryQuery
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
        /// Gets or sets alarm created from time.
        /// </summary>
        public DateTimeOffset? CreatedFrom { get; set; }

        /// <summary>
        /// Gets or sets alarm created until time.
        /// </summary>
        public DateTimeOffset? CreatedUntil { get; set; }

        /// <summary>
        /// Gets or sets Take number of Alarms.
        /// </summary>
        public int Take { get; set; }

        /// <summary>
        /// Gets or sets skip number of alarms.
        /// </summary>
        public int Skip { get; set; }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets alarm category.
        /// </summary>
        public AlarmCategory[] Category { get; set; }
    }
}
