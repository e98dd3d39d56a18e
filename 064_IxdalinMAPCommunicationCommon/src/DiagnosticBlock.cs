/*
 * Parses diagnostic blocks from a byte buffer into typed objects. Each block starts with a size
 * byte and a type byte. The internal DiagnosticBlock constructor reads these, decodes the body by
 * type into a DiagnosticFunction, DiagnosticComplexValue, DiagnosticValue or
 * DiagnosticAutoDetectionElementClassic, and stores that object in Structure. The shared ref index
 * moves past each block, so a caller can parse blocks back to back, and complex values recurse to
 * parse their nested blocks from the same buffer. The two Ensure helpers throw ArgumentException
 * before reads that would run past the buffer or work from an undersized body.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// The ExpandableObjectConverter lets a PropertyGrid show the fields of these types as
    /// expandable nodes.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticAutoDetectionElementClassic
    {
        private byte m_CommunicationAddress;

        public byte CommunicationAddress
        {
            get { return m_CommunicationAddress; }
            set { m_CommunicationAddress = value; }
        }

        private LsnDiagnosticDeviceTypes m_DeviceType;

        public LsnDiagnosticDeviceTypes DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }

        private byte m_ElementRequiredCurrent;

        public byte ElementRequiredCurrent
        {
            get { return m_ElementRequiredCurrent; }
            set { m_ElementRequiredCurrent = value; }
        }

        private byte m_PreviousCommunicationAddress;

        public byte PreviousCommunicationAddress
        {
            get { return m_PreviousCommunicationAddress; }
            set { m_PreviousCommunicationAddress = value; }
        }

        private byte m_BranchCommunicationAddress;

        public byte BranchCommunicationAddress
        {
            get { return m_BranchCommunicationAddress; }
            set { m_BranchCommunicationAddress = value; }
        }
    }

    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticComplexValue
    {
        private LsnDiagnosticValueID m_ComplexValueID;

        public LsnDiagnosticValueID ComplexValueID
        {
            get { return m_ComplexValueID; }
            set { m_ComplexValueID = value; }
        }

        private List<DiagnosticBlock> m_Values = new List<DiagnosticBlock>();

        public List<DiagnosticBlock> Values
        {
            get { return m_Values; }
            set { m_Values = value; }
        }
    }

    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticFunction
    {
        private LsnDiagnosticFunctionID m_FunctionID;

        public LsnDiagnosticFunctionID FunctionID
        {
            get { return m_FunctionID; }
            set { m_FunctionID = value; }
        }

        private LsnDiagnosticFunctionTypes m_FunctionType;

        public LsnDiagnosticFunctionTypes FunctionType
        {
            get { return m_FunctionType; }
            set { m_FunctionType = value; }
        }
    }

    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DiagnosticBlock
    {
        private byte m_StructureSize;

        public byte StructureSize
        {
            get { return m_StructureSize; }
            set { m_StructureSize = value; }
        }

        private LsnDiagnosticStructureTypes m_StructureType;

        public LsnDiagnosticStructureTypes StructureType
        {
            get { return m_StructureType; }
            set { m_StructureType = value; }
        }

        private object m_Structure;

        public object Structure
        {
            get { return m_Structure; }
            set { m_Structure = value; }
        }

        public DiagnosticBlock Instance
        {
            get { return this; }
        }

        private static void EnsureAvailable(byte[] blockData, int startIndex, int count)
        {
            // Compares startIndex with Length - count rather than startIndex + count, so a large
            // count cannot overflow the sum. For example, with a 10-byte buffer and start 8, count
            // 2 passes (8 > 8 is false) while count 3 throws (8 > 7).
            if (blockData == null || startIndex < 0 || count < 0 || startIndex > blockData.Length - count)
            {
                throw new ArgumentException("Diagnostic block data is truncated or malformed.", "blockData");
            }
        }

        /// <summary>
        /// Guards bodies that have a fixed 6-byte header, so StructureSize - 6 below cannot go
        /// negative.
        /// </summary>
        private void EnsureStructureSize(int minimumSize)
        {
            if (m_StructureSize < minimumSize)
            {
                throw new ArgumentException("Diagnostic block structure size is invalid.", "blockData");
            }
        }

        /// <summary>
        /// Reads one block starting at startIndex and leaves startIndex on the byte after it.
        /// StructureSize counts only the body bytes after the size and type bytes. For example, a
        /// Value block with size 8 spans 10 bytes: size, type, a 6-byte header and 2 value bytes.
        /// </summary>
        internal DiagnosticBlock(byte[] blockData, ref int startIndex)
        {
            EnsureAvailable(blockData, startIndex, 2);
            m_StructureSize = blockData[startIndex++];
            m_StructureType = (LsnDiagnosticStructureTypes)blockData[startIndex++];
            switch (m_StructureType)
            {
                case LsnDiagnosticStructureTypes.Function:
                    EnsureAvailable(blockData, startIndex, 2);
                    DiagnosticFunction diagFunction = new DiagnosticFunction();
                    diagFunction.FunctionID = (LsnDiagnosticFunctionID)blockData[startIndex++];
                    diagFunction.FunctionType = (LsnDiagnosticFunctionTypes)blockData[startIndex++];
                    m_Structure = diagFunction;
                    break;
                case LsnDiagnosticStructureTypes.ComplexValue:
                    EnsureAvailable(blockData, startIndex, 3);
                    DiagnosticComplexValue diagComplexValue = new DiagnosticComplexValue();
                    // The two bytes form a big-endian ID. C# evaluates the left operand first, so
                    // the first byte is the high one; 0x01 followed by 0x2C gives 300.
                    diagComplexValue.ComplexValueID = (LsnDiagnosticValueID)((blockData[startIndex++] << 8) + blockData[startIndex++]);
                    Int32 nNumOfValues = blockData[startIndex++];
                    // Each nested block needs at least its size and type bytes, so count * 2 is a
                    // lower bound checked up front. Each nested call then checks its own body.
                    EnsureAvailable(blockData, startIndex, nNumOfValues * 2);
                    for (Int32 nIndex = 0; nIndex < nNumOfValues; ++nIndex)
                    {
                        // Nested blocks are parsed recursively from the same buffer, and the
                        // shared ref index carries on after each one.
                        diagComplexValue.Values.Add(new DiagnosticBlock(blockData, ref startIndex));
                    }
                    m_Structure = diagComplexValue;
                    break;
                case LsnDiagnosticStructureTypes.Value:
                    EnsureStructureSize(6);
                    // The whole body, header plus value bytes, must be in the buffer before any of
                    // it is read.
                    EnsureAvailable(blockData, startIndex, m_StructureSize);
                    DiagnosticValue diagValue = new DiagnosticValue();
                    diagValue.ValueID = (LsnDiagnosticValueID)((blockData[startIndex++] << 8) + blockData[startIndex++]);
                    diagValue.DataType = (LsnDiagnosticValueDataTypes)blockData[startIndex++];
                    // The prefix byte is a signed value. Bytes above 127 are sign-extended by
                    // setting the high byte; for example, 0xFD becomes 0xFFFD, which is -3 as a
                    // short.
                    diagValue.UnitPrefix = blockData[startIndex] <= 127 ? (short)blockData[startIndex++] : (short)(blockData[startIndex++] | 0xFF00);
                    diagValue.Unit = (LsnDiagnosticValueUnitTypes)blockData[startIndex++];
                    diagValue.ValueDisplayHint = (LsnDiagnosticValueDisplayHintTypes)blockData[startIndex++];
                    // The value bytes are whatever follows the 6-byte header, so their length is
                    // StructureSize - 6, which can be zero.
                    Byte[] data = new Byte[m_StructureSize - 6];
                    Array.Copy(blockData, startIndex, data, 0, data.Length);
                    diagValue.Value = data;
                    m_Structure = diagValue;
                    startIndex = startIndex + data.Length;
                    break;
                case LsnDiagnosticStructureTypes.AutoDetectionElement:
                    EnsureStructureSize(6);
                    EnsureAvailable(blockData, startIndex, 6);
                    DiagnosticAutoDetectionElementClassic diagAutoDetectEle = new DiagnosticAutoDetectionElementClassic();
                    diagAutoDetectEle.CommunicationAddress = blockData[startIndex++];
                    diagAutoDetectEle.DeviceType = (LsnDiagnosticDeviceTypes)((blockData[startIndex++] << 8) + blockData[startIndex++]);
                    diagAutoDetectEle.ElementRequiredCurrent = blockData[startIndex++];
                    diagAutoDetectEle.PreviousCommunicationAddress = blockData[startIndex++];
                    diagAutoDetectEle.BranchCommunicationAddress = blockData[startIndex++];
                    m_Structure = diagAutoDetectEle;
                    // Body bytes beyond the 6 decoded ones are skipped, so the index still lands
                    // after the block.
                    startIndex = startIndex + (m_StructureSize - 6);
                    break;
                // These types have no body that is decoded here; the index is moved past any body
                // bytes.
                case LsnDiagnosticStructureTypes.AutoDetectionStatus:
                case LsnDiagnosticStructureTypes.Count:
                default:
                    startIndex = startIndex + m_StructureSize;
                    break;
            }
        }
    }
}
