/*
 * Response contract holding Alarm payloads; the interface declares only a getter, so callers
 * cannot replace the list.
 */
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface IActiveAlarmsResponse : IResponse
    {
        /// <summary>
        /// Gets active alarm list.
        /// </summary>
        IList<Alarm> ActiveAlarmList { get; }
    }
}
