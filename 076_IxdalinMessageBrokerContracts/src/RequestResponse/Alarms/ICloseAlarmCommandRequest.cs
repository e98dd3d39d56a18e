/*
 * Command to close one alarm by its id, with a resolution.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface ICloseAlarmCommandRequest : IRequest
    {
        Guid RequestId { get; }

        UserContext UserContext { get; }

        [Required]
        Guid AlarmId { get; }

        /// <summary>
        /// Under DataAnnotations validation, Required rejects a null, empty or whitespace-only
        /// resolution.
        /// </summary>
        [Required]
        string Resolution { get; }
    }
}
