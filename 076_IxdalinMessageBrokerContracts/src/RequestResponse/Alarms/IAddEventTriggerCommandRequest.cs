using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Adds triggers to an existing rule, named by AlarmRuleId. The trigger list is marked
    /// Required, so an empty or null list is expected to be rejected.
    /// </summary>
    public interface IAddEventTriggerCommandRequest : IRequest
    {
        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }

        /// <summary>
        /// Gets alarm rule identifier.
        /// </summary>
        [Required]
        Guid AlarmRuleId { get; }

        /// <summary>
        /// Gets event triggers.
        /// </summary>
        [Required]
        IList<AlarmEventTrigger> EventTriggers { get; }
    }
}
