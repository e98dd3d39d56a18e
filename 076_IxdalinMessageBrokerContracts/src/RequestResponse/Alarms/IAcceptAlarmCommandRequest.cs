using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Only AlarmId is marked Required. RequestId lets the caller tie the reply and any bulk
    /// notification back to this call.
    /// </summary>
    public interface IAcceptAlarmCommandRequest : IRequest
    {
        /// <summary>
        /// Gets the request identifier.
        /// </summary>
        Guid RequestId { get; }

        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }

        /// <summary>
        /// Gets alarm identifier.
        /// </summary>
        [Required]
        Guid AlarmId { get; }
    }
}
