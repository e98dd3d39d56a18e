using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// The request to mark alarms for delete
    /// </summary>
    public interface IMarkDeleteAlarmRequest : IRequest
    {
        /// <summary>
        /// AlarmIds for alarms that will be marked for delete
        /// </summary>
        IList<Guid> AlarmIds { get; }

        /// <summary>
        /// Mark alarms older than as marked for delete
        /// </summary>
        DateTimeOffset? DeleteOlderThan { get; }

        /// <summary>
        /// resolution
        /// </summary>
        [Required]
        string Resolution { get; }

        /// <summary>
        /// UserContext
        /// </summary>

        UserContext UserContext { get; }

        /// <summary>
        /// RequestId
        /// </summary>
        Guid RequestId { get; }
    }
}
