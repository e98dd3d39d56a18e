using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Polls for incoming alarms from CCTV host.
    /// </summary>
    public interface IAlarmPullClient
    {
        /// <summary>
        /// Subscribes a given callback to receive alarms.
        /// </summary>
        /// <param name="onAlarm">Callback.</param>
        void Subscribe(Action<IEnumerable<IAlarmItem>> onAlarm);

        /// <summary>
        /// Unsubscribes a given callback to receive alarms.
        /// </summary>
        /// <param name="onAlarm">Callback.</param>
        void Unsubscribe(Action<IEnumerable<IAlarmItem>> onAlarm);
    }
}
