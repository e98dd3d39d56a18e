using System;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Looks up a single rule by its id, within the caller's user context.
    /// </summary>
    public interface IAlarmRuleRequest : IRequest
    {
        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }

        /// <summary>
        /// Gets alarm rule Id.
        /// </summary>
        Guid AlarmRuleId { get; }
    }
}
