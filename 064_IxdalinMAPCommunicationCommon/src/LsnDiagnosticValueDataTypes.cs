using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Value type for ValueDataType for a certain ValueID (provides type casting in raw memory).
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticValueDataTypes : byte
    {
        /// <summary>
        /// This selects how the raw value bytes are cast. Values from FirstEnum (7) on mean the raw
        /// number is a member of the enum named beside it.
        /// </summary>
        UInt = 0,
        Int = 1,
        Binary = 2,
        Timestamp = 3,
        TimeSpan = 4,
        ManagedItemAddress = 5,
        PhysicalAddress = 6,
        /// <summary>
        /// FirstEnum marks where the enum-typed kinds begin, so a check of the form "&gt;=
        /// FirstEnum" finds them. New plain kinds must go below it.
        /// </summary>
        FirstEnum = 7,
        DeviceType = 8, // LsnDiagnosticDeviceTypes
        HeadingType = 9, // LsnDiagnosticHeadingTypes
        SensitivityType = 10, // LsnDiagnosticSensitivityTypes
        SeparatorType = 11, // LsnDiagnosticSeparatorTypes
        StatusType = 12, // LsnDiagnosticStatusTypes
        BusType = 13, // LsnDiagnosticBusTypes
    }
}
