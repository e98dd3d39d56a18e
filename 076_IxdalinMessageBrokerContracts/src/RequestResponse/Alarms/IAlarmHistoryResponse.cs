using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Each entry is one alarm with its history list.
    /// </summary>
    public interface IAlarmHistoryResponse : IResponse
    {
        /// <summary>
        /// Gets alarm audit trial list.
        /// </summary>
        IList<AlarmAuditTrail> AlarmAuditTrailModelList { get; }
    }
}
