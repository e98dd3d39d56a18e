using System;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Carries both an error response and an Exception. The Exception may not survive serialization
    /// between services.
    /// </summary>
    public interface IAlarmModifiedResponse : IResponse, IErrorResponse
    {
        /// <summary>
        /// Gets a value indicating whether assigning alarm successful.
        /// </summary>
        [Required]
        bool Successful { get; }

        /// <summary>
        /// Gets exception
        /// </summary>
        Exception Exception { get; }
    }
}
