using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Same fields as Alarm plus its history. Here status, priority and category are explicitly
    /// written as enum names in JSON. The enum types already carry that converter, so both routes
    /// give names, not numbers.
    /// </summary>
    public class AlarmAuditTrail
    {
        /// <summary>
        /// Gets or sets identifier.
        /// </summary>
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets event source identifier.
        /// </summary>
        [Required]
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets detail list.
        /// </summary>
        public IList<AlarmDetail> AlarmDetails { get; set; }

        /// <summary>
        /// Gets or sets Alarm status.
        /// </summary>
        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public AlarmStatus AlarmStatus { get; set; }

        /// <summary>
        /// Gets or sets Alarm priority.
        /// </summary>
        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public AlarmPriority AlarmPriority { get; set; }

        /// <summary>
        /// Gets or sets owner.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets creating time  stamp.
        /// </summary>
        [Required]
        public DateTimeOffset CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets creator.
        /// </summary>
        [Required]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets Timestamp of operator action either assigning an alarm and/or changing the status of the alarm.
        /// </summary>
        public DateTimeOffset? LastUpdatedOn { get; set; }

        /// <summary>
        ///  Gets or sets user name who assigned the alarm.
        /// </summary>
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets Timestamp of operator action when the alarm was Closed.
        /// </summary>
        public DateTimeOffset? ResolvedOn { get; set; }

        /// <summary>
        /// Gets or sets user name who resolved the alarm.
        /// </summary>
        public string ResolvedBy { get; set; }

        /// <summary>
        /// Gets or sets resolution notes provided by operator.
        /// </summary>
        public string Resolution { get; set; }

        /// <summary>
        /// Gets or sets alarm history items.
        /// </summary>
        public IList<AlarmHistory> AlarmHistories { get; set; }

        /// <summary>
        /// Gets or sets alarm category.
        /// </summary>
        [Required]
        [JsonConverter(typeof(StringEnumConverter))]
        public AlarmCategory AlarmCategory { get; set; }
    }
}
