/*
 * Wraps an RcpInputStream behind the IRcpInputStream interface so that callers can read protocol
 * fields without touching the concrete stream. Each fixed-width read first checks Available()
 * against the field's byte width. A short stream is logged rather than read, and the method
 * returns a default value. The Try variants report that case through their bool result instead of
 * logging it as an error. ReadFixedSizeString consumes a whole fixed-width field and keeps only
 * the text before the first zero byte.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Vcs.RcpPlus;

namespace Ixdalin.RcpProxy
{
    using Ixdalin.Infrastructure.ArgumentGuard;
    using log4net;

    /// <summary>
    /// Proxy class for RcpPlus.RcpInputStream - used to aid Unit Testing using mocking frameworks
    /// </summary>
    [ExcludeFromCodeCoverage]
    class RcpInputStreamProxy : IRcpInputStream
    {
        /// <summary>
        /// Shared by all instances; short-stream cases are logged here instead of being thrown.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(RcpInputStreamProxy));

        /// <summary>
        /// Every call on the proxy goes straight through to this stream, so the proxy holds no read
        /// position of its own.
        /// </summary>
        private readonly RcpInputStream inputStream;

        public RcpInputStreamProxy(RcpInputStream inputStream)
        {
            // Rejects a null stream up front so that later reads never have to check it.
            ArgumentGuard.VerifyNullObject(inputStream, "inputStream");
            this.inputStream = inputStream;
        }
        public int Available()
        {
            return inputStream.available();
        }

        public int Read(byte[] buffer, int index, int count)
        {
            return inputStream.read(buffer, index, count);
        }

        public int Read(char[] buffer, int index, int count)
        {
            return inputStream.read(buffer, index, count);
        }

        /// <summary>
        /// Needs one byte; on a short stream it logs and returns false, which looks the same as a
        /// real false flag.
        /// </summary>
        public bool ReadFlag()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 1)
            {
                return inputStream.readFlag();
            }
            logger.ErrorFormat("Error during readFlag: only {0} bytes in RcpInputStream", bytesInStream);
            return default(bool);
        }

        /// <summary>
        /// A 4-byte field: with 0 to 3 bytes left nothing is read and 0 is returned, so the
        /// remaining bytes stay in the stream.
        /// </summary>
        public int ReadInt()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 4)
            {
                return inputStream.readInt();
            }
            logger.ErrorFormat("Error during readInt: only {0} bytes in RcpInputStream", bytesInStream);
            return default(int);
            
        }

        public byte ReadOctet()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 1)
            {
                return inputStream.readOctet();
            }
            logger.ErrorFormat("Error during readOctet: only {0} bytes in RcpInputStream", bytesInStream);
            return default(byte);
            
        }

        /// <summary>
        /// Sets result to 0 before the check so the out value is defined on failure; a short stream
        /// is only a debug message here, because the caller is expected to handle false.
        /// </summary>
        public bool TryReadOctet(out byte result)
        {
            result = 0;
            int bytesInStream = inputStream.available();
            if (bytesInStream >= 1)
            {
                result = inputStream.readOctet();
                return true;
            }
            logger.DebugFormat("tryReadOctet: only {0} bytes in RcpInputStream", bytesInStream);
            return false;
        }

        /// <summary>
        /// Only checks that at least one byte remains before handing the whole string read to the
        /// wrapped stream; an empty stream yields string.Empty.
        /// </summary>
        public string ReadString()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 1)
            {
                return inputStream.readString();
            }
            logger.ErrorFormat("Error during readString: only {0} bytes in RcpInputStream", bytesInStream);
            return string.Empty;
        }

        public uint ReadULong()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 4)
            {
                return inputStream.readULong();
            }
            logger.ErrorFormat("Error during readULong: only {0} bytes in RcpInputStream", bytesInStream);
            return default(uint);

        }

        /// <summary>
        /// Same pattern as TryReadOctet, but with a 4-byte width: for example, with 3 bytes
        /// available it returns false and consumes nothing.
        /// </summary>
        public bool TryReadULong(out uint result)
        {
            result = 0;
            int bytesInStream = inputStream.available();
            if (bytesInStream >= 4)
            {
                result = inputStream.readULong();
                return true;
            }
            logger.DebugFormat("tryReadULong: only {0} bytes in RcpInputStream", bytesInStream);
            return false;
        }

        public ushort ReadUShort()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 2)
            {
                return inputStream.readUShort();
            }
            logger.ErrorFormat("Error during readUShort: only {0} bytes in RcpInputStream", bytesInStream);
            return default(ushort);
           
        }

        /// <summary>
        /// Needs 2 bytes; result stays 0 and nothing is consumed when fewer remain.
        /// </summary>
        public bool TryReadUShort(out ushort result)
        {
            result = 0;
            int bytesInStream = inputStream.available();
            if (bytesInStream >= 2)
            {
                result = inputStream.readUShort();
                return true;
            }
            logger.DebugFormat("tryReadUShort: only {0} bytes in RcpInputStream", bytesInStream);
            return false;
        }

        /// <summary>
        /// Like ReadString, only one byte is required before delegating; an empty stream gives
        /// string.Empty.
        /// </summary>
        public string ReadWString()
        {
            int bytesInStream = inputStream.available();
            if(bytesInStream >= 1)
            {
                return inputStream.readWString();
            }
            logger.ErrorFormat("Error during readWString: only {0} bytes in RcpInputStream", bytesInStream);
            return string.Empty;
        }

        /// <summary>
        /// Reads a NUL-padded field of exactly length bytes and returns the text before the first
        /// zero byte.
        /// </summary>
        public string ReadFixedSizeString(int length)
        {
            int bytesInStream = inputStream.available();
            // When the field is longer than the data left, it logs and shrinks length to what is
            // available, so it never reads past the end; with length 8 and 5 bytes left, only 5
            // bytes are read.
            if(bytesInStream < length)
            {
                logger.ErrorFormat("Error during readFixedSizeString: only {0} bytes in RcpInputStream", bytesInStream);
                length = bytesInStream;
            }
            
            StringBuilder stringBuilder = new StringBuilder(length);
            bool isNull = false;
            // Every byte of the field is consumed even after the terminator, which keeps the
            // stream aligned on the next field; for example, bytes 41 42 00 43 with length 4 give
            // "AB" and advance 4 bytes.
            for (int i = 0; i < length; i++)
            {
                // Each octet widens directly to a char with the same code value (0 to 255); no
                // text decoding is applied.
                char val = (char)inputStream.readOctet();
                if (!isNull)
                {
                    if (val == 0)
                    {
                        isNull = true;
                    }
                    else
                    {
                        stringBuilder.Append(val);
                    }
                }
            }
            return stringBuilder.ToString();
        }
    }
}
