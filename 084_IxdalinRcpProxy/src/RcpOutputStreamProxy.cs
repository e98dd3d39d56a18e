/*
 * Builds an outgoing RCP payload in memory as a growing list of bytes. The write methods append
 * big-endian integers, single-byte or two-byte strings, and fixed-width fields. The typed
 * constructors simply start the list with one value. PayloadBytes copies the list out, and
 * RcpPayload turns that copy into a fresh RcpOutputStream on every access. ToString gives a short
 * hex preview of the first bytes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.RcpProxy
{
    using Vcs.RcpPlus;

    /// <summary>
    /// Proxy class for RcpPlus.RcpOutputStream - used to aid Unit Testing using mocking frameworks
    /// </summary>
    [ExcludeFromCodeCoverage]
    class RcpOutputStreamProxy : IRcpOutputStream
    {
        private const byte null_char = 0;

        /// <summary>
        /// Holds the whole payload in write order; nothing is ever removed, so the bytes only grow.
        /// </summary>
        private readonly List<byte> payloadByteList = new List<byte>();

        /// <summary>
        /// Builds a new RcpOutputStream from a snapshot of the bytes on each get, so writes made
        /// afterwards do not show up in a stream already returned.
        /// </summary>
        internal RcpOutputStream RcpPayload
        {
            get
            {                
                byte[] bytes = this.PayloadBytes;
                RcpOutputStream rcpPayload = new RcpOutputStream();
                rcpPayload.write(bytes, 0, bytes.Length);
                return rcpPayload;
            }
        }

        /// <summary>
        /// ToArray copies the list, so changing the returned array leaves the payload untouched.
        /// </summary>
        internal byte[] PayloadBytes
        {
            get
            {
                return this.payloadByteList.ToArray();
            }
        }
        
        public RcpOutputStreamProxy()
        {}

        /// <summary>
        /// Each typed constructor starts the payload with that one value, encoded exactly as the
        /// matching Write method does.
        /// </summary>
        public RcpOutputStreamProxy(byte[] v)
        {
            this.Write(v, 0, v.Length);
        }

        public RcpOutputStreamProxy(char[] v)
        {
            this.Write(v, 0, v.Length);
        }

        public RcpOutputStreamProxy(bool v)
        {
            this.WriteFlag(v);
        }

        public RcpOutputStreamProxy(int v)
        {
            this.WriteInt(v);
        }

        public RcpOutputStreamProxy(byte v)
        {
            this.WriteOctet(v);
        }

        public RcpOutputStreamProxy(uint v)
        {
            this.WriteULong(v);
        }

        public RcpOutputStreamProxy(ushort v)
        {
            this.WriteUShort(v);
        }

        /// <summary>
        /// Chooses the encoding by the flag: true gives two bytes per char plus a two-byte
        /// terminator, and false gives one byte per char plus a one-byte terminator.
        /// </summary>
        public RcpOutputStreamProxy(string @string, bool unicode)
        {
            if (unicode)
            {
                this.WriteWString(@string);
            }
            else
            {
                this.WriteString(@string);
            }
            
        }

        /// <summary>
        /// Copies the slice into a temporary array before appending it. If index + count runs past
        /// the buffer, the exception comes before anything is added, so the payload is left
        /// unchanged.
        /// </summary>
        public void Write(byte[] buffer, int index, int count)
        {
            byte[] bytes = new byte[count];
            for(var i = index; i < (index + count); i++)
            {
                bytes[i - index] = buffer[i];
            }
            this.payloadByteList.AddRange(bytes);
        }

        /// <summary>
        /// Each char is cast to byte, so only its low 8 bits are kept; for example, 'é' (0xE9)
        /// stays 0xE9, but 0x0141 becomes 0x41.
        /// </summary>
        public void Write(char[] buffer, int index, int count)
        {
            byte[] bytes = new byte[count];
            for (var i = index; i < (index + count); i++)
            {
                bytes[i - index] = (byte)buffer[i];
            }
            this.payloadByteList.AddRange(bytes);
        }

        public void WriteFlag(bool v)
        {
            this.payloadByteList.Add(v ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Writes the value big-endian; 0x01020304 gives 01 02 03 04. A negative value works too,
        /// because the byte cast keeps only the low 8 bits: -1 gives ff ff ff ff.
        /// </summary>
        public void WriteInt(int v)
        {
            this.payloadByteList.Add((byte)(v >> 24));
            this.payloadByteList.Add((byte)((v >> 16) & 0xFF));
            this.payloadByteList.Add((byte)((v >> 8) & 0xFF));
            this.payloadByteList.Add((byte)(v & 0xFF));
        }

        public void WriteOctet(byte v)
        {
            this.payloadByteList.Add(v);
        }

        /// <summary>
        /// One byte per char, keeping the low 8 bits, followed by a 0x00 terminator; "AB" gives 41
        /// 42 00. A null string throws once the foreach starts.
        /// </summary>
        public void WriteString(string asciiString)
        {
            foreach (char character in asciiString)
            {
                this.payloadByteList.Add((byte)character);
            }
            // Null byte to terminate string
            this.payloadByteList.Add(0x00);
        }

        /// <summary>
        /// Same big-endian layout as WriteInt, but for an unsigned value: 0xA0B0C0D0 gives a0 b0 c0
        /// d0.
        /// </summary>
        public void WriteULong(uint v)
        {
            this.payloadByteList.Add((byte)(v >> 24));
            this.payloadByteList.Add((byte)((v >> 16) & 0xFF));
            this.payloadByteList.Add((byte)((v >> 8) & 0xFF));
            this.payloadByteList.Add((byte)(v & 0xFF));
        }

        /// <summary>
        /// Two bytes, high byte first: 0x1234 gives 12 34.
        /// </summary>
        public void WriteUShort(ushort v)
        {
            this.payloadByteList.Add((byte)(v >> 8));
            this.payloadByteList.Add((byte)(v & 0xFF));
        }

        /// <summary>
        /// Writes each UTF-16 code unit high byte first, then two zero bytes as the terminator; "A"
        /// gives 00 41 00 00.
        /// </summary>
        public void WriteWString(string unicodeString)
        {
            foreach (char character in unicodeString)
            {
                this.payloadByteList.Add((byte)(character >> 8));
                this.payloadByteList.Add((byte)(character & 0xFF));
            }

            // Null bytes to terminate string
            this.payloadByteList.Add(0x00);
            this.payloadByteList.Add(0x00);
        }

        /// <summary>
        /// Always writes exactly bufLength bytes (none when bufLength is 0 or less). The text is
        /// cut to fit or padded with zeros, and a null string gives all zeros. For example, "AB"
        /// with a length of 4 gives 41 42 00 00, and "ABCDE" with a length of 3 gives 41 42 43.
        /// </summary>
        public void WriteFixedSizeString(string s, int bufLength)
        {
            int i = 0;
            if (s != null)
            {
                for (; i < bufLength && i < s.Length; i++)
                {
                    this.payloadByteList.Add((byte)s[i]);
                }
            }

            for (; i < bufLength; i++)
            {
                this.payloadByteList.Add((byte)0);
            }
        }

        /// <summary>
        /// Hex preview of at most the first 16 bytes, with a space after every 4 and " ..." when
        /// more bytes exist; the bytes 01 through 05 give "01020304 05".
        /// </summary>
        public override string ToString()
        {
            string byteString = "";
            bool exceeded = false;
            int byteCount = this.payloadByteList.Count;
            if (byteCount > 16)
            {
                byteCount = 16;
                exceeded = true;
            }                
           
            for (int i = 0; i < byteCount; i++)
            {
                if (i % 4 == 0 && i != 0)
                {
                    byteString += " ";
                }
                byte b = this.payloadByteList[i];
                byteString += string.Format("{0:x2}", b);
            }
            if (exceeded)
            {
                byteString += " ...";
            }
                
            return byteString;
        }

        /// <summary>
        /// The current payload length, which matches PayloadBytes.Length.
        /// </summary>
        public int ByteCount
        {
            get { return this.payloadByteList.Count; }
        }
    }
}
