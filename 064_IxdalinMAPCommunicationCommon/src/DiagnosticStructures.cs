/*
 * Splits a raw diagnostic byte buffer into a list of blocks and turns each diagnostic value's raw
 * bytes into display text. The DiagnosticBlockCollection constructor calls the DiagnosticBlock
 * constructor over and over with one shared index passed by ref, then exposes the resulting list
 * through ICollection. DiagnosticValue holds an identifier, data type, power-of-ten unit prefix,
 * unit, display hint and raw bytes. ValueString decodes the bytes according to DataType and passes
 * numbers to a GetFormattedString overload, which scales them through GetConvertedValue and
 * formats them by display hint. Reading ValueString can change ConvertedUnit, so read
 * ConvertedUnit after ValueString. Setting Unit resets ConvertedUnit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Ixdalin.Utilities;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Diagnostic block collection
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticBlockCollection : ICollection<DiagnosticBlock>
    {
        /// <summary>
        /// Blocks in the order they were parsed from the buffer; the public Add appends to the same
        /// list.
        /// </summary>
        private List<DiagnosticBlock> m_Blocks = new List<DiagnosticBlock>();

        /// <summary>
        /// Diagnostic blocks constructor
        /// </summary>
        internal DiagnosticBlockCollection(byte[] blocks)
        {
            // The index is shared with every DiagnosticBlock constructor call through ref, so the
            // loop ends only when those calls move it forward.
            var index = 0;
            // Parsing continues only while more than two bytes remain, so a tail of 0 to 2 bytes
            // is ignored; with a 10-byte buffer and index 8, two bytes remain and the loop stops.
            while (blocks.Length - index > 2)
            {
                m_Blocks.Add(new DiagnosticBlock(blocks, ref index));
            }
        }

        #region IEnumerator implementation

        /// <summary>
        /// Explicit interface implementations: foreach over the collection works through
        /// IEnumerable, but GetEnumerator is not callable on the class type without a cast.
        /// </summary>
        System.Collections.Generic.IEnumerator<DiagnosticBlock> IEnumerable<DiagnosticBlock>.GetEnumerator()
        {
            return m_Blocks.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Blocks.GetEnumerator();
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="Ixdalin.MAP.Communication.Common.DiagnosticBlockCollection"/>.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return m_Blocks.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value> Always returns false</value>
        public bool IsReadOnly
        {
            get
            {
                // Reports false although the constructor is internal: Add, Remove and Clear all
                // change the parsed list in place.
                return false;
            }
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(DiagnosticBlock item)
        {
            m_Blocks.Add(item);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            m_Blocks.Clear();
        }

        /// <summary>
        /// Determines whether [contains] [the specified item].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(DiagnosticBlock item)
        {
            // Matching uses the list's default equality for DiagnosticBlock, as Remove does.
            return m_Blocks.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(DiagnosticBlock[] array, int arrayIndex)
        {
            // Follows List.CopyTo rules, so it throws if the array is null or too small from
            // arrayIndex.
            m_Blocks.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Remove(DiagnosticBlock item)
        {
            return m_Blocks.Remove(item);
        }

        #endregion
    }

    /// <summary>
    /// Diagnostic value
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticValue
    {
        private LsnDiagnosticValueID m_ValueID;

        /// <summary>
        /// Variable identifier
        /// </summary>
        /// <value>The value id.</value>
        public LsnDiagnosticValueID ValueID
        {
            get { return m_ValueID; }
            set { m_ValueID = value; }
        }

        private LsnDiagnosticValueDataTypes m_DataType;

        /// <summary>
        /// Data type of the variable
        /// </summary>
        /// <value>The data type.</value>
        public LsnDiagnosticValueDataTypes DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        /// <summary>
        /// Exponent of ten applied to numeric values in GetConvertedValue; a value of -3 multiplies
        /// the raw number by 0.001.
        /// </summary>
        private Int16 m_UnitPrefix;

        /// <summary>
        /// Unit prefix (e.g. 1E+1 = 1, 1E+3 = 3 , 1E- 1 = -1)
        /// </summary>
        /// <value>The unit prefix.</value>
        public Int16 UnitPrefix
        {
            get { return m_UnitPrefix; }
            set { m_UnitPrefix = value; }
        }

        /// <summary>
        /// Unit after any extra rescaling done by GetConvertedValue; starts equal to m_Unit and is
        /// only changed while formatting a nonzero value.
        /// </summary>
        private LsnDiagnosticValueUnitTypes m_ConvertedUnit;
        private LsnDiagnosticValueUnitTypes m_Unit;

        /// <summary>
        /// Unit of the variable
        /// </summary>
        /// <value>The unit.</value>
        public LsnDiagnosticValueUnitTypes Unit
        {
            get { return m_Unit; }
            set
            {
                m_Unit = value;
                // Resetting here keeps a unit left over from an earlier ValueString read from
                // outliving a change of base unit.
                m_ConvertedUnit = value;
            }
        }

        /// <summary>
        /// Unit of the variable
        /// </summary>
        /// <value>The unit.</value>
        public LsnDiagnosticValueUnitTypes ConvertedUnit
        {
            // Shows the rescaled unit only after ValueString has been read for a value that
            // triggered rescaling; otherwise it equals Unit.
            get { return m_ConvertedUnit; }
        }

        private LsnDiagnosticValueDisplayHintTypes m_ValueDisplayHint;

        /// <summary>
        /// Display hint of the variable
        /// </summary>
        /// <value>The value display hint.</value>
        public LsnDiagnosticValueDisplayHintTypes ValueDisplayHint
        {
            get { return m_ValueDisplayHint; }
            set { m_ValueDisplayHint = value; }
        }

        /// <summary>
        /// Raw bytes, most significant first for multi-byte types; ValueString reads fixed
        /// positions without length checks, so the array must hold as many bytes as DataType reads.
        /// </summary>
        private Byte[] m_Value;

        /// <summary>
        /// Data/value of the variable
        /// </summary>
        /// <value>The value.</value>
        public Byte[] Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// Value as string
        /// </summary>
        /// <value>The value string.</value>
        public string ValueString
        {
            get
            {
                // Each case decodes big-endian bytes into a typed value; types with no case fall
                // through to the hex dump after the switch.
                switch (m_DataType)
                {
                    case LsnDiagnosticValueDataTypes.UInt:
                        // Four bytes, most significant first: 00 00 01 2C gives 300.
                        uint uintValue = (uint)(m_Value[0] << 24) + (uint)(m_Value[1] << 16) + (uint)(m_Value[2] << 8) + m_Value[3];
                        return GetFormattedString(uintValue);

                    case LsnDiagnosticValueDataTypes.Int:
                        // The int shift of the first byte carries the sign: FF FF FF FE sums to
                        // -16777216 + 16711680 + 65280 + 254 = -2.
                        int intValue = (m_Value[0] << 24) + (m_Value[1] << 16) + (m_Value[2] << 8) + m_Value[3];
                        return GetFormattedString(intValue);

                    case LsnDiagnosticValueDataTypes.Binary:
                        // Binary data has variable length, so the bytes are accumulated from the
                        // last one, as least significant, to the first, each shifted 8 more bits:
                        // [01, 02] gives 0x0102 = 258.
                        Int64 longValue = 0;
                        int byteIndex = m_Value.Length - 1;
                        int bytesToShift = 0;
                        while (byteIndex >= 0)
                        {
                            longValue += (Int64)m_Value[byteIndex] << (1 * 8 * bytesToShift);
                            byteIndex--;
                            bytesToShift++;
                        }
                        return GetFormattedString(longValue);

                    case LsnDiagnosticValueDataTypes.Timestamp:
                        // Seconds counted from 1970-01-01; the DateTime has unspecified kind,
                        // which ToLocalTime in the formatter treats as UTC.
                        uint secondsSince1970 = (uint)(m_Value[0] << 24) + (uint)(m_Value[1] << 16) + (uint)(m_Value[2] << 8) + m_Value[3];
                        DateTime dateValue = new DateTime(1970, 1, 1);
                        dateValue = dateValue.AddSeconds((double)secondsSince1970);
                        return GetFormattedString(dateValue);

                    case LsnDiagnosticValueDataTypes.TimeSpan:
                        uint totalSeconds = (uint)(m_Value[0] << 24) + (uint)(m_Value[1] << 16) + (uint)(m_Value[2] << 8) + m_Value[3];
                        // Hours are not capped at 23; 90061 seconds gives 25 h 1 m 1 s, which the
                        // TimeSpan constructor stores as 1 day 01:01:01.
                        int hours = (int)(totalSeconds / 3600);
                        int minutes = (int)((totalSeconds % 3600) / 60);
                        int seconds = (int)((totalSeconds % 3600) % 60);

                        var timeStampValue = new TimeSpan(hours, minutes, seconds);
                        return GetFormattedString(timeStampValue);

                    case LsnDiagnosticValueDataTypes.ManagedItemAddress:
                        // The first two bytes form one big-endian number and the third byte stands
                        // alone: [01, 02, 05] gives "[258][5]".
                        return string.Format("[{0}][{1}]", ((ushort)(m_Value[0] << 8) + m_Value[1]), m_Value[2]);

                    case LsnDiagnosticValueDataTypes.PhysicalAddress:
                        // Three single-byte components, each in brackets: [01, 02, 03] gives
                        // "[1][2][3]".
                        return string.Format("[{0}][{1}][{2}]", m_Value[0], m_Value[1], m_Value[2]);

                    case LsnDiagnosticValueDataTypes.FirstEnum:
                        // Two-byte big-endian number, formatted through the ushort overload so
                        // display hints and the unit prefix apply.
                        ushort firstEnum = (ushort)((ushort)(m_Value[0] << 8) + m_Value[1]);
                        return GetFormattedString(firstEnum);

                    case LsnDiagnosticValueDataTypes.DeviceType:
                        // Enum ToString gives the member name, or the plain number when no member
                        // has that value.
                        var deviceType = (LsnDiagnosticDeviceTypes)(ushort)((ushort)(m_Value[0] << 8) + m_Value[1]);
                        return deviceType.ToString();

                    case LsnDiagnosticValueDataTypes.HeadingType:
                        var headingType = (LsnDiagnosticHeadingTypes)(byte)((byte)(m_Value[0] << 8) + m_Value[1]);
                        return headingType.ToString();

                    case LsnDiagnosticValueDataTypes.SensitivityType:
                        var sensitivityType = (LsnDiagnosticSensitivityTypes)(ushort)((ushort)(m_Value[0] << 8) + m_Value[1]);
                        return sensitivityType.ToString();

                    case LsnDiagnosticValueDataTypes.SeparatorType:
                        // Single-byte enum, read from the first byte only.
                        var seperatorType = (LsnDiagnosticSeparatorTypes)(byte)m_Value[0];
                        return seperatorType.ToString();

                    case LsnDiagnosticValueDataTypes.StatusType:
                        var statusType = (LsnDiagnosticValueStatusTypes)(ushort)((ushort)(m_Value[0] << 8) + m_Value[1]);
                        return statusType.ToString();

                    case LsnDiagnosticValueDataTypes.BusType:
                        var busType = (LsnDiagnosticBusTypes)(byte)m_Value[0];
                        return busType.ToString();
                }
                // Fallback for data types with no case above: each byte as two hex digits in
                // brackets, e.g. [0A][FF]; an empty array gives an empty string.
                var sb = new StringBuilder();
                foreach (byte b in m_Value)
                {
                    sb.AppendFormat("[{0}]", b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Applies UnitPrefix and, for Ampere, Volt, Ohm and Seconds, may move to a smaller unit so
        /// small readings stay readable, recording the new unit in m_ConvertedUnit.
        /// </summary>
        private double GetConvertedValue(double value)
        {
            // A zero prefix or a zero reading skips all scaling, so ConvertedUnit stays unchanged
            // for a zero value.
            if (m_UnitPrefix != 0 && value != 0)
            {
                value = value * Math.Pow(10, m_UnitPrefix);
                // -1 marks display hints with no fixed decimal count; those never get the extra
                // unit rescaling below.
                Int16 decimals = -1;

                if (m_ValueDisplayHint == LsnDiagnosticValueDisplayHintTypes.Decimal2Digits)
                {
                    decimals = 1;
                }
                else if (m_ValueDisplayHint == LsnDiagnosticValueDisplayHintTypes.Celsius1Digits || m_ValueDisplayHint == LsnDiagnosticValueDisplayHintTypes.Decimal1Digits)
                {
                    decimals = 0;
                }

                // Rescales only when the prefix is more than one step smaller than the shown
                // decimals allow, e.g. prefix -3 with Decimal1Digits gives -3 - 0 = -3.
                if (decimals >= 0 && (m_UnitPrefix - decimals) < -1)
                {
                    if (m_Unit == LsnDiagnosticValueUnitTypes.Ampere || m_Unit == LsnDiagnosticValueUnitTypes.Volt || m_Unit == LsnDiagnosticValueUnitTypes.Ohm || m_Unit == LsnDiagnosticValueUnitTypes.Seconds)
                    {
                        int prefix = 0;
                        // Picks a factor of 10^3, 10^6 or 10^9 from prefix plus decimals: -3 + 0 =
                        // -3 is above -5, so the factor is 10^3.
                        if (m_UnitPrefix + decimals > -5)
                        {
                            prefix = 3;
                        }
                        else if (m_UnitPrefix + decimals > -8)
                        {
                            prefix = 6;
                        }
                        else
                        {
                            prefix = 9;
                        }

                        value = value * Math.Pow(10, prefix);
                        // The converted unit is the base unit's enum value plus 30, 60 or 90 for
                        // the three factors. Example: Volt, prefix -3, Decimal1Digits and raw 1500
                        // scales to 1.5, then back to 1500, and the unit becomes Volt + 30.
                        m_ConvertedUnit = (LsnDiagnosticValueUnitTypes)(byte)((prefix * 10) + (byte)m_Unit);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// The value passes through a double; integer hints cast it back to uint, so any fraction
        /// left by the prefix is cut off. X4 pads to at least four hex digits and X8 to eight.
        /// </summary>
        private string GetFormattedString(uint uintValue)
        {
            var value = GetConvertedValue(uintValue);

            switch (m_ValueDisplayHint)
            {
                case LsnDiagnosticValueDisplayHintTypes.Binary:
                    return Convert.ToString((long)(uint)value, 2);
                case LsnDiagnosticValueDisplayHintTypes.Octal:
                    return Convert.ToString((long)(uint)value, 8);
                case LsnDiagnosticValueDisplayHintTypes.Decimal:
                    return string.Format("{0}", (uint)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal:
                    return string.Format("0x{0:X4}", (uint)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal2:
                    return string.Format("0x{0:X8}", (uint)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius:
                    return string.Format("{0} C", (uint)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius1Digits:
                    return string.Format("{0:#0.0} C", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Fahrenheit:
                    return string.Format("{0} F", (uint)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal1Digits:
                    return string.Format("{0:#0.0}", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal2Digits:
                    return string.Format("{0:#0.00}", (double)value);
            }
            // Hints without a case, including Date and Time, print the double with the current
            // culture's default formatting.
            return value.ToString();
        }

        /// <summary>
        /// For negative values the Binary, Octal and hex hints print the 32-bit two's-complement
        /// form, e.g. -2 gives 0xFFFFFFFE with Hexadecimal.
        /// </summary>
        private string GetFormattedString(int intValue)
        {
            var value = GetConvertedValue(intValue);

            switch (m_ValueDisplayHint)
            {
                case LsnDiagnosticValueDisplayHintTypes.Binary:
                    return Convert.ToString((int)value, 2);
                case LsnDiagnosticValueDisplayHintTypes.Octal:
                    return Convert.ToString((int)value, 8);
                case LsnDiagnosticValueDisplayHintTypes.Decimal:
                    return string.Format("{0}", (int)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal:
                    return string.Format("0x{0:X4}", (int)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal2:
                    return string.Format("0x{0:X8}", (int)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius:
                    return string.Format("{0} C", (int)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius1Digits:
                    return string.Format("{0:#0.0} C", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Fahrenheit:
                    return string.Format("{0} F", (int)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal1Digits:
                    return string.Format("{0:#0.0}", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal2Digits:
                    return string.Format("{0:#0.00}", (double)value);
            }
            return value.ToString();
        }

        /// <summary>
        /// Used for the variable-length Binary data type; the value goes through a double, so
        /// integers above 2^53 are rounded before formatting.
        /// </summary>
        private string GetFormattedString(Int64 longValue)
        {
            var value = GetConvertedValue(longValue);

            switch (m_ValueDisplayHint)
            {
                case LsnDiagnosticValueDisplayHintTypes.Binary:
                    return Convert.ToString((Int64)value, 2);
                case LsnDiagnosticValueDisplayHintTypes.Octal:
                    return Convert.ToString((Int64)value, 8);
                case LsnDiagnosticValueDisplayHintTypes.Decimal:
                    return string.Format("{0}", (Int64)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal:
                    return string.Format("0x{0:X4}", (Int64)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal2:
                    return string.Format("0x{0:X8}", (Int64)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius:
                    return string.Format("{0} C", (Int64)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius1Digits:
                    return string.Format("{0:#0.0} C", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Fahrenheit:
                    return string.Format("{0} F", (Int64)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal1Digits:
                    return string.Format("{0:#0.0}", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal2Digits:
                    return string.Format("{0:#0.00}", (double)value);
            }
            return value.ToString();
        }

        /// <summary>
        /// Used for the FirstEnum data type; scaling and formatting follow the uint overload, with
        /// the result cast back to UInt16.
        /// </summary>
        private string GetFormattedString(UInt16 ushortValue)
        {
            var value = GetConvertedValue(ushortValue);

            switch (m_ValueDisplayHint)
            {
                case LsnDiagnosticValueDisplayHintTypes.Binary:
                    return Convert.ToString((UInt16)value, 2);
                case LsnDiagnosticValueDisplayHintTypes.Octal:
                    return Convert.ToString((UInt16)value, 8);
                case LsnDiagnosticValueDisplayHintTypes.Decimal:
                    return string.Format("{0}", (UInt16)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal:
                    return string.Format("0x{0:X4}", (UInt16)value);
                case LsnDiagnosticValueDisplayHintTypes.Hexadecimal2:
                    return string.Format("0x{0:X8}", (UInt16)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius:
                    return string.Format("{0} C", (UInt16)value);
                case LsnDiagnosticValueDisplayHintTypes.Celsius1Digits:
                    return string.Format("{0:#0.0} C", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Fahrenheit:
                    return string.Format("{0} F", (UInt16)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal1Digits:
                    return string.Format("{0:#0.0}", (double)value);
                case LsnDiagnosticValueDisplayHintTypes.Decimal2Digits:
                    return string.Format("{0:#0.00}", (double)value);
            }
            return value.ToString();
        }

        /// <summary>
        /// Values are shown in local time; the Date and Time hints use fixed patterns, and any
        /// other hint uses the culture's default date and time text.
        /// </summary>
        private string GetFormattedString(DateTime value)
        {
            DateTime valueToConvert = value.ToLocalTime();

            switch (m_ValueDisplayHint)
            {
                case LsnDiagnosticValueDisplayHintTypes.Date:
                    return string.Format("{0:yyyy-MM-dd}", valueToConvert);
                case LsnDiagnosticValueDisplayHintTypes.Time:
                    return string.Format("{0:HH:mm:ss}", valueToConvert);
                default: //value display hint is DateAndTime
                    return valueToConvert.ToString();
            }
        }

        /// <summary>
        /// Every hint gives the standard TimeSpan text, [d.]hh:mm:ss, e.g. "1.01:01:01".
        /// </summary>
        private string GetFormattedString(TimeSpan value)
        {
            switch (m_ValueDisplayHint)
            {
                default: //value display hint is TimeSpan
                    return value.ToString();
            }
        }
    }
}
