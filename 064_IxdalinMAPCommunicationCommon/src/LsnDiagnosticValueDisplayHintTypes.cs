using System;

namespace Ixdalin.MAP.Communication.Common
{

    /// <summary>
    /// Display hints for printing/output usage.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticValueDisplayHintTypes : byte
    {
        /// <summary>
        /// The members are numbered 0 to 13 in order, with no explicit values. Inserting one shifts
        /// every later code.
        /// </summary>
        None = 0,
        Binary,
        Octal,
        /// <summary>
        /// Decimal and Hexadecimal apply to 32-bit values. Hexadecimal2 pads narrower 16 and 8 bit
        /// values.
        /// </summary>
        Decimal, // UINT32
        Hexadecimal, // UINT32
        Hexadecimal2, // padding for UINT16 and UINT8
        Celsius,
        Celsius1Digits,
        Fahrenheit,
        Date,
        Time,
        TimeSpan,
        Decimal1Digits,
        Decimal2Digits,
    }
}
