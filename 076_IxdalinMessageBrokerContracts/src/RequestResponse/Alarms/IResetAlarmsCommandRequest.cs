/*
 * Command to reset alarms; it carries a Username along with the sender's user context and a
 * request id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface IResetAlarmsCommandRequest : IRequest
    {
        Guid RequestId { get; }

        UserContext UserContext { get; }

        [Required]
        string Username { get; }
    }
}
