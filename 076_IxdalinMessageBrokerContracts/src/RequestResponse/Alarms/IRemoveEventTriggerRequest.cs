/*
 * Request to remove the given event triggers from one alarm rule, identified by its id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface IRemoveEventTriggerRequest : IRequest
    {
        [Required]
        Guid AlarmRuleId { get; }

        /// <summary>
        /// Required only checks that the list is not null; an empty list passes.
        /// </summary>
        [Required]
        IList<AlarmEventTrigger> EventTriggers { get; }

        UserContext UserContext { get; }
    }
}
