using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Enums;
using System.Runtime.Serialization;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Required marks Id, Name, SourceId, status, priority, category, creation time and creator.
    /// Resolution fields stay null until the alarm is closed. Owner carries DataMember, which only
    /// affects DataContract serialization.
    /// </summary>
    public class Alarm
    {
        /// <summary>
        /// Gets or sets Unique Id for alarm.
        /// </summary>
        [Required]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets alarm name.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets alarm description.
        /// </summary>        
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets instructions.
        /// </summary>
        public string Instructions { get; set; }

        /// <summary>
        /// Gets or sets notes.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets EventSourceId.
        /// </summary>
        [Required]
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets alarm details.
        /// </summary>
        public IList<AlarmDetail> AlarmDetails { get; set; }

        /// <summary>
        /// Gets or sets alarm status.
        /// </summary>
        [Required]
        public AlarmStatus AlarmStatus { get; set; }

        /// <summary>
        /// Gets or sets alarm priority.
        /// </summary>
        [Required]
        public AlarmPriority AlarmPriority { get; set; }

        /// <summary>
        /// Gets or sets alarm category.
        /// </summary>
        [Required]
        public AlarmCategory AlarmCategory { get; set; }

        /// <summary>
        /// Gets or sets person or group to whom the alert has been assigned.
        /// </summary>
        [DataMember]
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets On Timestamp for the alert.
        /// </summary>
        [Required]
        public DateTimeOffset CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets created by.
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
    }
}
