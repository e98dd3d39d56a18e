/*
 * Declares the operations for driving a panel session: open it with StartSession, send status
 * requests and commands, then close it with EndSession. It extends IDisposable, so whoever creates
 * an instance owns it and disposes it. Requests name their targets with string identifiers for
 * areas, points, outputs and devices, and commands pair these with a condition value.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.AccessControl;

using System.Net.Mail;

using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.Utilities.Base;

using log4net;

using System.Xml.Serialization;

namespace Ixdalin.MAP.Interface
{
    public interface IQueueConnection : IDisposable
    {
        /// <summary>
        /// All the other methods return void and take no callback, so the EventListener given here
        /// is the only path back to the caller.
        /// </summary>
        string StartSession(EventListener listener, ConnectionInfo connectionInfo);

        void EndSession();

        void ResetInactivityWatchdog();

        void Reset(String areaSIID, String pointSIID);

        void RequestPanelStatus();

        void RequestPendingAlarmStatus(String areaSIID);

        void RequestClearEventMemory(String areaSIID);

        void RequestAreaStatus(String areaSIID);

        void RequestBlockStatus(String areaSIID);

        void RequestBypassStatus(String areaSIID);

        void RequestDeviceStatus(String deviceSIID);

        void RequestOutputStatus(String outputSIID);

        void RequestArmingDeviceStatus(String armingDeviceSIID);

        void RequestPointStatus(String pointSIID);

        void RequestDeactivateStatus(String deviceSIID);

        void InternalProgram(OnOffConditionTypes condition, String areaSIID, byte internalProgramNumber);

        void SetSystemTime(DateTime newTimestamp);

        void SetHeartbeatTimes(int heartbeatInterval, int heartbeatTimeout, uint heartbeatPeriod);

        void Arm(ArmConditionTypes condition, String areaSIID);

        void BypassPoint(ConditionTypes condition, String areaSIID, String pointSIID);

        void BlockPoint(ConditionTypes condition, String areaSIID, String pointSIID);

        void ChangeOutputState(OutputPatternTypes condition, String outputSIID);

        void WalkTest(OnOffConditionTypes condition, String areaSIID, String pointSIID);

        /// <summary>
        /// StopQueueThread, ResetPanelBusyState and ResendPanelBusyRequest have no matching
        /// ActionType member.
        /// </summary>
        void StopQueueThread();

        void ResetPanelBusyState();

        void ResendPanelBusyRequest();

        void WatchMode(OnOffConditionTypes condition, String areaSIID);
    }
}
