/*
 * Defines a [Flags] set of 32-bit alarm bits with one bit per member, so values combine with
 * bitwise OR and are tested with masks or HasFlag.
 */
using System;

namespace Ixdalin.RcpProxy
{
    /// <summary>
    /// AUPROC alarm flag values from datasheet
    /// </summary>
    [Flags]
    enum AuprocAlarmFlag: uint
    {
        /// <summary>
        /// Members run from bit 31 down to bit 18 without gaps, and bits 17 to 0 have no member.
        /// </summary>
        AuprocAlarmFreq0_220 = 0x80000000,
        AuprocAlarmFreq110_360 = 0x40000000,
        AuprocAlarmFreq220_500 = 0x20000000,
        AuprocAlarmFreq360_690 = 0x10000000,
        AuprocAlarmFreq500_890 = 0x8000000,
        AuprocAlarmFreq690_1110 = 0x4000000,
        AuprocAlarmFreq890_1375 = 0x2000000,
        AuprocAlarmFreq1110_1690 = 0x1000000,
        AuprocAlarmFreq1375_2030 = 0x800000,
        AuprocAlarmFreq1690_2420 = 0x400000,
        AuprocAlarmFreq2030_2875 = 0x200000,
        AuprocAlarmFreq2420_3400 = 0x100000,
        AuprocAlarmFreq2875_4000 = 0x80000,
        AuprocAlarmFreqEntire = 0x40000,
    }
}
