using System;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Base contract for alarm rule changes. Check Successful before anything else; Exception
    /// carries the failure when it is false.
    /// </summary>
    public interface IAlarmRuleModifiedResponse : IResponse
    {
        /// <summary>
        /// Gets a value indicating whether Modifying Alarm rule was successful.
        /// </summary>
        [Required]
        bool Successful { get; }

        /// <summary>
        /// Gets exception.
        /// </summary>
        Exception Exception { get; }
    }
}
