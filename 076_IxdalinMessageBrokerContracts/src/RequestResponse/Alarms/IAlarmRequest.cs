using System;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Fetches one alarm by id, within the caller's user context.
    /// </summary>
    public interface IAlarmRequest : IRequest
    {
        /// <summary>
        /// Gets alarm identifier.
        /// </summary>
        Guid AlarmId { get; }

        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }
    }
}
