using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Tags and EventTriggers have no initializer and stay null unless set. The default priority
    /// applies when a trigger gives no override.
    /// </summary>
    public class AlarmRule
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
        /// Gets or sets instructions.
        /// </summary>
        public string Instructions { get; set; }

        /// <summary>
        /// Gets or sets alarm category.
        /// </summary>
        [Required]
        public AlarmCategory AlarmCategory { get; set; }

        /// <summary>
        /// Gets or sets tags.
        /// </summary>
        public IList<string> Tags { get; set; }

        /// <summary>
        /// Gets or sets priority level.
        /// </summary>
        [Required]
        public AlarmPriority DefaultPriority { get; set; }

        /// <summary>
        /// Gets or sets event triggers.
        /// </summary>
        public IList<AlarmEventTrigger> EventTriggers { get; set; }
    }
}
