using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Value type for ValueDataType for a certain ValueID-type used from OMR/Gateway.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticValueUnitTypes : byte
    {
        /// <summary>
        /// Units are grouped by scale: base units from 0x01, milli from 0x1F, micro from 0x3D, nano
        /// from 0x5B. The offset within a group stays the same, for example Volt 0x02, Millivolt
        /// 0x20 = 0x1E + 0x02, Microvolt 0x3E, Nanoovolt 0x5C.
        /// </summary>
        None = 0x00,

        Ampere = 0x01,
        Volt = 0x02,
        Ohm = 0x03,
        DegreeKelvin = 0x04,
        Seconds = 0x05,

        Milliampere = 0x1F,
        Millivolt = 0x20,
        Milliohm = 0x21,
        Millisecond = 0x23,

        Microampere = 0x3D,
        Microvolt = 0x3E,
        Microohm = 0x3F,
        Microsecond = 0x41,

        Nanoampere = 0x5B,
        Nanoovolt = 0x5C,
        Nanoohm = 0x5D,
        Nanosecond = 0x5F,
    }
}
