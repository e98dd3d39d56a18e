/*
 * Declares the contracts between this proxy and the RCP transport. These are a sequential reader
 * over a response payload, a hook for handing such a payload to an object, and a client that sends
 * requests whose replies arrive through RcpCallback.
 */
using Vcs.RcpPlus;
using System;
using log4net;
using System.Net.NetworkInformation;

namespace Ixdalin.RcpProxy
{
    public interface IRcpInputStreamAssignable
    {
        void Assign(IRcpInputStream responsePayload);
    }

    public interface IRcpInputStream
    {
        /// <summary>
        /// TagNode parsing treats Available as the count of unread bytes left, and it reads lengths
        /// and tag codes with ReadUShort.
        /// </summary>
        int Available();
        int Read(byte[] buffer, int index, int count);
        int Read(char[] buffer, int index, int count);
        bool ReadFlag();
        int ReadInt();
        byte ReadOctet();
        bool TryReadOctet(out byte result);
        string ReadString();
        /// <summary>
        /// Reads a 32 bit unsigned integer value
        /// </summary>
        uint ReadULong();
        bool TryReadULong(out uint result);
        ushort ReadUShort();
        bool TryReadUShort(out ushort result);
        string ReadWString();
        string ReadFixedSizeString(int length);
    }
    public interface IRcpClientProvider
    {
        int SendGetSoftwareVersion(RcpCallback callback, object obj = null);
        int SendVsgGetLogging(RcpCallback callback, object obj = null);
        int SendGetDeviceConfigRequest(RcpCallback rcpCallback, object obj = null);
        int SendGetEventMappingConfigRequest(RcpCallback rcpCallback, UInt16 deviceId, object obj = null);
        int SendSetEventMappingConfigRequest(RcpCallback rcpCallback, RcpOutputStream payload, object obj = null);
        int SendGetCameraNameRequest(RcpCallback rcpCallback, UInt16 cameraId, object obj = null);
        void Disconnect();
        Int64 SubscribeEventMessages(RcpCallback rcpCallback, object obj = null);
        void UnSubscribeEventMessages(Int64 id);
    }
}
