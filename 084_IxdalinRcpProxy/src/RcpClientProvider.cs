/*
 * Wraps a single RcpClient built from a connection string. Each Send method issues a request with
 * a fixed opcode, passes the caller's callback and state object through, and returns the client's
 * int result. Event subscription returns a long id, which the caller later hands back to
 * unsubscribe. Disconnect closes and drops the client, so it must be the last call. ToString
 * formats the URL's host and port.
 */
using Ixdalin.Infrastructure.ArgumentGuard;
using System.Diagnostics.CodeAnalysis;
using Vcs.RcpPlus;

namespace Ixdalin.RcpProxy
{
    [ExcludeFromCodeCoverage]
    public class RcpClientProvider : IRcpClientProvider
    {
        private RcpClient client;
        private System.Uri rcpUrl;

        public RcpClientProvider(string connectionString)
        {
            ArgumentGuard.VerifyNullOrEmpty(connectionString, nameof(connectionString));
            // The string is parsed as a Uri only to keep its host and port for ToString; the
            // client itself receives the raw string.
            rcpUrl = new System.Uri(connectionString);
            client = new RcpClient(connectionString, 0u, (ushort)0);
        }

        public int SendHardwareVersionRequest(RcpCallback callback, object obj = null)
        {
            return client.sendRequest(0, (OpCode)3018800, callback, obj);
        }

        public int SendVsgGetLogging(RcpCallback callback, object obj = null)
        {
            // unchecked lets the negative constant be cast to OpCode without a compile-time
            // overflow error; the other negative opcodes rely on the same thing.
            return client.sendRequest(0, unchecked((OpCode)(-788463568)), callback, obj);
        }

        public int SendGetSoftwareVersion(RcpCallback callback, object obj = null)
        {
            return client.sendRequest(0, (OpCode)3084336, callback, obj);
        }

        public int SendGetDeviceConfigRequest(RcpCallback rcpCallback, object obj = null)
        {
            return client.sendRequest(0, unchecked((OpCode)(-787477456)), rcpCallback, obj);
        }

        public int SendGetEventMappingConfigRequest(RcpCallback rcpCallback, ushort deviceId, object obj = null)
        {
            return client.sendRequest(0, unchecked((OpCode)(-787084240)), 0u, deviceId, rcpCallback, obj);
        }

        public int SendSetEventMappingConfigRequest(RcpCallback rcpCallback, RcpOutputStream payload, object obj = null)
        {
            return client.sendRequest(0, unchecked((OpCode)(-787084239)), payload, rcpCallback, obj);
        }

        public int SendGetCameraNameRequest(RcpCallback rcpCallback, ushort cameraId, object obj = null)
        {
            return client.sendRequest(0, (OpCode)1643568, 0u, cameraId, rcpCallback, obj);
        }

        public void Disconnect()
        {
            client.disconnect();
            // After the client is set to null, any later Send or Subscribe call dereferences null,
            // so Disconnect must come after every other call.
            client = null;
        }

        public long SubscribeEventMessages(RcpCallback rcpCallback, object obj = null)
        {
            return client.subscribeMessageCallback(rcpCallback, obj);
        }

        public void UnSubscribeEventMessages(long id)
        {
            // An id of 0 is skipped instead of being passed to the client, so callers can pass an
            // id that was never set.
            if (id != 0)
                client.unsubscribeMessageCallback(id);
        }

        public override string ToString()
        {
            return $"{rcpUrl.Host}:{rcpUrl.Port}";
        }
    }
}
