/*
 * Accumulates an outgoing payload in memory as a list of bytes, written as length-tag-value
 * entries whose 2-byte length counts the 4 header bytes. The public WriteTagValue overloads pick
 * the header length from the value type and call the private writers. GetPayload returns the bytes
 * written so far, which the config classes nest as the value of a group tag.
 */
using System.Text;
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    internal class VcsStreamingGatewayOutStream
    {
        #region Private members

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(VcsStreamingGatewayOutStream));

        private List<byte> payloadStream = new List<byte>();

        #endregion

        #region Constants

        public const int LengthOfByte = 1;
        public const int LenghtOfShort = 2;
        public const int LengthOfTag = 2;
        public const int LengthOfLength = 2;
        public const int LengthOfTagAndLenght = 4;
        public const int LengthOfTagWithByteValue = 5;
        public const int LengthOfTagWithShortValue = 6;
        public const int MaxTagValueLength = 65532;
        private const byte null_char = 0;

        #endregion

        #region Constructor

        public VcsStreamingGatewayOutStream()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// ToArray returns a new array, so later writes do not change an earlier result.
        /// </summary>
        public byte[] GetPayload()
        {
            return payloadStream.ToArray();
        }

        public void WriteTagValue(ConfigTag configTag, byte value)
        {
            // 5 = 2 length bytes + 2 tag bytes + 1 value byte; the ushort overload uses 6 for its
            // 2-byte value.
            ushort length = LengthOfTagWithByteValue;
            WriteUShort(length);

            // Write TAG
            WriteUShort((ushort)configTag);
            WriteOctet(value);
        }

        public void WriteTagValue(ConfigTag configTag, ushort value)
        {
            ushort length = LengthOfTagWithShortValue;
            WriteUShort(length);

            // Write TAG
            WriteUShort((ushort)configTag);
            WriteUShort(value);
        }

        public void WriteTagValue(ConfigTag configTag, string value)
        {
            // Null, empty or whitespace-only strings write nothing at all, not even a header.
            if (string.IsNullOrWhiteSpace(value))
            {
                Logger.Debug($"Parameter {nameof(value)} is null or have empty string value.");
                return;
            }

            // One byte per character; for example, "cam1" gives length 8.
            ushort length = (ushort)(value.Length + LengthOfTagAndLenght);
            WriteUShort(length);

            // Write TAG
            WriteUShort((ushort)configTag);

            WriteFixedSizeString(value, value.Length);
        }


        public void WriteTagValue(ConfigTag configTag, byte[] value)
        {
            // Null, empty or values longer than MaxTagValueLength are skipped with a debug log,
            // which is how an empty child group disappears from the parent payload.
            if (value == null || value.Length == 0 || value.Length > VcsStreamingGatewayOutStream.MaxTagValueLength)
            {
                Logger.Debug($"Parameter {nameof(value)} is null or have out of range length. Range (1 to {VcsStreamingGatewayOutStream.MaxTagValueLength})");
                return;
            }

            ushort length = (ushort)(value.Length + LengthOfTagAndLenght);
            WriteUShort(length);

            // Write TAG
            WriteUShort((ushort)configTag);

            Write(value);
        }

        #endregion

        #region Private methods

        private void WriteUShort(ushort value)
        {
            // Big-endian, high byte first; for example, 0x1234 is written as 0x12 then 0x34.
            payloadStream.Add((byte)(value >> 8 & 0xFF));
            payloadStream.Add((byte)(value & 0xFF));
        }

        private void WriteOctet(byte value)
        {
            payloadStream.Add(value);
        }

        private void WriteFixedSizeString(string value, int length)
        {
            // Round-trips the text through ASCII, which turns characters outside ASCII into '?',
            // so each output character fits in one byte.
            string asciiValue = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(value));

            int i = 0;
            if (asciiValue != null)
            {
                while (i < length && i < asciiValue.Length)
                {
                    payloadStream.Add((byte)asciiValue[i]);
                    i++;
                }
            }

            // Pads with zero bytes when the text is shorter than length, so exactly length bytes
            // are written.
            while (i < length)
            {
                payloadStream.Add(null_char);
                i++;
            }
        }

        private void Write(byte[] buffer)
        {
            payloadStream.AddRange(buffer);
        }
        #endregion
    }
}
