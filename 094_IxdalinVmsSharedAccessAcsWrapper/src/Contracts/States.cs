using System;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States
{
    /// <summary>
    /// Access mode of a door.
    /// </summary>
    public enum AcsDoorState
    {
        Unknown,
        /// <summary>Blocked: no access.</summary>
        Locked,
        /// <summary>Normal: access with a valid credential.</summary>
        Access,
        /// <summary>Permanently open.</summary>
        Unlocked
    }

    public enum AcsDoorContactState
    {
        Unknown,
        Closed,
        Open
    }

    public enum AcsDoorOperationMode
    {
        Unknown,
        Manual
    }

    public class AcsDoorStateChangedEvent : AcsDeviceEvent
    {
        public AcsDoorStateChangedEvent(string deviceId, DateTime timeUtc, AcsDoorState state) : base(deviceId, timeUtc)
        {
            State = state;
        }

        public AcsDoorState State { get; }
    }

    public class AcsDoorContactStateChangedEvent : AcsDeviceEvent
    {
        public AcsDoorContactStateChangedEvent(string deviceId, DateTime timeUtc, AcsDoorContactState state) : base(deviceId, timeUtc)
        {
            State = state;
        }

        public AcsDoorContactState State { get; }
    }

    public class AcsDoorOperationModeChangedEvent : AcsDeviceEvent
    {
        public AcsDoorOperationModeChangedEvent(string deviceId, DateTime timeUtc, AcsDoorOperationMode mode) : base(deviceId, timeUtc)
        {
            Mode = mode;
        }

        public AcsDoorOperationMode Mode { get; }
    }
}
