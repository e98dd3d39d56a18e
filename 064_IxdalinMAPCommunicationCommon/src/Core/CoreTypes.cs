using System;

namespace Ixdalin.MAP.Core
{
    // State and type codes the panel sends or stores as one byte (real-time messages) or as a
    // number in a user-database row. Members are those the MAP code names; the panel may send
    // other numbers, which are kept as they come (the callers cast without a range check).

    [Serializable]
    public enum ArmingStateTypes : byte
    {
        Disarmed = 0,
        Delayed = 1,
        Instant = 2
    }

    /// <summary>
    /// User type column of a user row; the order follows SystemUserTypes (manufacturer first).
    /// </summary>
    [Serializable]
    public enum UserTypes : byte
    {
        Manufacturer = 0,
        Installer = 1
    }

    /// <summary>
    /// Frequency column of a holiday row. 0 (also what a non-numeric column parses to) is none of
    /// them, so such a row is rejected by the user-database socket.
    /// </summary>
    [Serializable]
    public enum HolidayFrequencyTypes : byte
    {
        HolidaySpecific = 1,
        HolidayRecurring = 2,
        HolidayDateRange = 3
    }

    /// <summary>
    /// Physical state of a point or device; 0 is connected, the others say what is not connected.
    /// </summary>
    [Serializable]
    public enum PhysicalStateTypes : byte
    {
        NotConnectDev = 1,
        NotConnectSensors = 2,
        NotConnectAntiMask = 3,
        NotConnectExtDevOpenCircuit = 4,
        NotConnectExtDevShortCircuit = 5
    }

    [Serializable]
    public enum PanelStatusTypes : byte
    {
        BusyStatus = 0,
        RefreshRequestAccepted = 1,
        RefreshRequestInProgress = 2,
        RefreshRequestCompleted = 3
    }

    [Serializable]
    public enum LogicalStateTypes : byte
    {
        Normal = 0,
        Alarm = 1,
        Trouble = 2,
        Fault = 3,
        RemoteFault = 4,
        TamperInt = 5
    }

    [Serializable]
    public enum BusyStatusTypes : byte
    {
        NotBusy = 0,
        Busy = 1
    }

    [Serializable]
    public enum ArmingDeviceConditionTypes : byte
    {
        Disarmed = 0,
        Armed = 1,
        InternalDisarmed = 2,
        InternalArmed = 3
    }

    // The following are carried as numbers only; the MAP code names none of their values.

    [Serializable]
    public enum TestAlarmRequestStatusTypes : byte { }

    [Serializable]
    public enum SmartkeyArmAuthorityTypes : byte { }

    [Serializable]
    public enum SmartkeyDisarmAuthorityTypes : byte { }

    [Serializable]
    public enum PasscodeTypes : byte { }

    [Serializable]
    public enum WalkTestAdviseTypes : byte { }

    [Serializable]
    public enum SimPinStateTypes : byte { }

    [Serializable]
    public enum SimInsertedTypes : byte { }

    [Serializable]
    public enum SimGPRSRegistrationTypes : byte { }

    [Serializable]
    public enum SignalQualityTypes : byte { }

    [Serializable]
    public enum OperatingStateTypes : byte { }

    [Serializable]
    public enum LogicalStateModifierTypes : byte { }

    [Serializable]
    public enum EntryExitDelayStateTypes : byte { }

    [Serializable]
    public enum BypassConditionTypes : byte { }

    [Serializable]
    public enum ArmRequestStateTypes : byte { }

    [Serializable]
    public enum AlarmTypes : byte { }

    [Serializable]
    public enum ActivityStatusTypes : byte { }
}
