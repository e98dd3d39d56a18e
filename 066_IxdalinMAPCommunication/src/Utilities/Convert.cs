using System;
using System.Text;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Byte conversions of the panel protocol: integers big-endian (network order), and byte
    /// arrays as hex text for the session log.
    /// </summary>
    public static class Convert
    {
        public static byte[] ToByteArray(ushort value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        public static byte[] ToByteArray(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        public static byte[] ToByteArray(ulong value)
        {
            byte[] bytes = new byte[8];
            for (int i = 0; i < 8; i++)
                bytes[i] = (byte)(value >> (56 - 8 * i));
            return bytes;
        }

        /// <summary>
        /// Reads the first four bytes, high byte first.
        /// </summary>
        public static uint ToUInt32(byte[] bytes)
        {
            return ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
        }

        /// <summary>
        /// "00 1A FF" style; null gives an empty text.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            if (bytes == null)
                return String.Empty;

            StringBuilder sb = new StringBuilder(bytes.Length * 3);
            foreach (byte b in bytes)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
