using System;
using Microsoft.Win32.SafeHandles;

namespace Ixdalin.RcpProxy
{
    //! Interface to the RCP Output Data Stream
    public interface IRcpOutputStream
    {
        //! Writes a section of a byte-array to the stream.
        void Write(byte[] buffer, int index, int count);
        
        //! Writes a section of a char-array to the stream
        void Write(char[] buffer, int index, int count);

        //! Writes a byte that can assume one of two values, often used to map true and false.
        void WriteFlag(bool value);

        //! Writes a four-octet to the stream
        void WriteInt(int value);

        //! Writes an octet to the stream
        void WriteOctet(byte value);

        //! Writes a String to the stream
        void WriteString(string asciiString);

        //! Writes an unsigned four-octet to the stream
        void WriteULong(uint value);

        //! Writes a two-octet to the stream
        void WriteUShort(ushort value);

        //! Writes a Unicode-String to the stream
        void WriteWString(string unicodeString);

        //! Writes a fixed sized string to the stream
        void WriteFixedSizeString(string s, int bufLength);

        //! Count of bytes written to the stream
        int ByteCount { get; }
    }
}
