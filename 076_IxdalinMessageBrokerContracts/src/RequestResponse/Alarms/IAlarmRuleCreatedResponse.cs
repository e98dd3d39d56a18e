using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Echoes the stored rule, so the caller learns its Id without a second request. Required marks
    /// Id, Name, AlarmCategory and DefaultPriority. The inherited Successful flag should be checked
    /// first, since the rule fields may be unset when creation failed.
    /// </summary>
    public interface IAlarmRuleCreatedResponse : IAlarmRuleModifiedResponse
    {
        /// <summary>
        /// Gets identifier.
        /// </summary>
        [Required]
        Guid Id { get; }

        /// <summary>
        /// Gets name.
        /// </summary>
        [Required]
        string Name { get; }

        /// <summary>
        /// Gets description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets instructions.
        /// </summary>
        string Instructions { get; }

        /// <summary>
        /// Gets alarm category.
        /// </summary>
        [Required]
        AlarmCategory AlarmCategory { get; }

        /// <summary>
        /// Gets event Tags.
        /// </summary>
        IList<string> Tags { get; }

        /// <summary>
        /// Gets default alarm priority.
        /// </summary>
        [Required]
        AlarmPriority DefaultPriority { get; }

        /// <summary>
        /// Gets event triggers.
        /// </summary>
        IList<AlarmEventTrigger> EventTriggers { get; }
    }
}
