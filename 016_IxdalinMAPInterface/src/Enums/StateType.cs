/*
 * Names the states that can be reported, with alarm, arming, tamper, fault and mode states in one
 * flat list. Members take implicit values from zero in declaration order, so new ones keep
 * existing numbers only if added after PL.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum StateType
        {
            IntrusionAlarm,
            Active,
            Deactivated,
            Antimask,
            InternalAlarm,
            Normal,
            Bypass,
            Disabled,
            WalkTest,
            TamperInternal,
            TamperExternal,
            Fault,
            Holdup,
            Duress,
            FireInternal,
            FireExternal,
            Armed,
            Disarmed,
            TechnicalAlarm,
            Verification,
            InstallerMode,
            /// <summary>
            /// Unknown is 21, not 0, so an unset StateType reads as IntrusionAlarm.
            /// </summary>
            Unknown,
            PE,
            P4,
            G8,
            Trouble,
            TroubleAndDeactivated,
            Busy,
            Alarm,
            ArmingForced,
            Enabled,
            Error,
            FaultCleared,
            NotSupported,
            PL
        }
}
