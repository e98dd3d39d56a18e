/*
 * Names the requests that can be made over a panel connection; all but MaintenanceMode share a
 * name with an IQueueConnection method. Values are implicit, counting up from zero, so inserting
 * or reordering members changes the numbers of later ones.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum ActionType 
        {
            /// <summary>
            /// StartSession is 0, so an unset ActionType reads as StartSession.
            /// </summary>
            StartSession,
            EndSession,
            ResetInactivityWatchdog,
            Reset,
            RequestPanelStatus,
            RequestClearEventMemory,
            RequestAreaStatus,
            RequestBlockStatus,
            RequestBypassStatus,
            RequestDeviceStatus,
            RequestOutputStatus,
            RequestArmingDeviceStatus,
            RequestPointStatus,
            RequestDeactivateStatus,
            InternalProgram,
            SetSystemTime,
            Arm,
            BypassPoint,
            BlockPoint,
            ChangeOutputState,
            WalkTest,
            SetHeartbeatTimes,
            RequestPendingAlarmStatus,
            WatchMode,
            MaintenanceMode
        }
}
