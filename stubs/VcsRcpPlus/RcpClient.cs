// Stand-in for Vcs.RcpPlus.RcpClient (the RCP+ client library is not served). Speaks RCP+ over plain TCP
// to the host and port of the URL (1756 when the URL names none), whatever the URL's scheme; no TLS.
// Each frame is a 4-byte TPKT header (3, 0, total length), the 16-byte RcpHeader and the payload.
// On the first request the client connects and registers (tag 0xFF00, write) with the URL's user and
// password: payload octet 1, octet 0, client id, "user:password" zero-terminated; the reply payload is
// octet 1 (accepted) or 0 (refused), octet 0, the client id given; its header carries the session id.
// Replies are matched to the oldest open request of the same tag and num; messages go to every
// subscribed callback. A request that gets no reply ends in a callback with action Error and status
// 0x101 (timeout), 0x103 (registration refused), 0x107 (connection lost) or 0x108 (no connection).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Vcs.RcpPlus
{
    public class RcpClient
    {
        internal const ushort RegistrationTag = 0xFF00;
        private const int DefaultPort = 1756;
        private const int DefaultTimeout = 5000;
        private const byte ActionRequest = 0x00;
        private const byte ActionReply = 0x01;
        private const byte ActionMessage = 0x02;
        private const byte ActionError = 0x03;
        private const int StatusResponseTimeout = 0x101;
        private const int StatusRegistrationFailed = 0x103;
        private const int StatusConnectionReset = 0x107;
        private const int StatusConnectionError = 0x108;

        private readonly string host;
        private readonly int port;
        private readonly string credentials;
        private readonly object connectionSync = new object();
        private readonly List<PendingRequest> pending = new List<PendingRequest>();
        private readonly Dictionary<long, Subscription> subscriptions = new Dictionary<long, Subscription>();
        private TcpClient tcpClient;
        private NetworkStream stream;
        private ushort clientId;
        private uint sessionId;
        private int lastRequestId;
        private long lastSubscriptionId;

        public RcpClient(string url, uint sessionId, ushort clientId)
        {
            var uri = new Uri(url);
            host = uri.Host;
            port = uri.Port > 0 ? uri.Port : DefaultPort;
            credentials = Uri.UnescapeDataString(uri.UserInfo);
            this.sessionId = sessionId;
            this.clientId = clientId;
        }

        public int sendRequest(int timeout, OpCode opCode, RcpCallback callback, object obj)
        {
            return Send(timeout, opCode, 0, 0, new byte[0], callback, obj);
        }

        public int sendRequest(int timeout, OpCode opCode, uint requestSessionId, ushort num, RcpCallback callback, object obj)
        {
            return Send(timeout, opCode, requestSessionId, num, new byte[0], callback, obj);
        }

        public int sendRequest(int timeout, OpCode opCode, RcpOutputStream payload, RcpCallback callback, object obj)
        {
            return Send(timeout, opCode, 0, 0, payload?.ToArray() ?? new byte[0], callback, obj);
        }

        public long subscribeMessageCallback(RcpCallback callback, object obj)
        {
            lock (subscriptions)
            {
                long id = ++lastSubscriptionId;
                subscriptions[id] = new Subscription { Callback = callback, Obj = obj };
                return id;
            }
        }

        public void unsubscribeMessageCallback(long id)
        {
            lock (subscriptions)
            {
                subscriptions.Remove(id);
            }
        }

        public void disconnect()
        {
            lock (connectionSync)
            {
                CloseConnection();
            }
            // Requests still open are dropped without a callback: the caller asked for the end.
            foreach (var request in TakeAllPending())
            {
                request.Timer?.Dispose();
            }
        }

        private int Send(int timeout, OpCode opCode, uint requestSessionId, ushort num, byte[] payload, RcpCallback callback, object obj)
        {
            var request = new PendingRequest
            {
                Id = Interlocked.Increment(ref lastRequestId),
                Tag = (ushort)((uint)opCode >> 16),
                Num = num,
                OpCode = opCode,
                Callback = callback,
                Obj = obj
            };

            int failure;
            lock (connectionSync)
            {
                failure = EnsureConnected();
                if (failure == 0)
                {
                    var header = new RcpHeader
                    {
                        opCode = opCode,
                        action = ActionRequest,
                        clientId = clientId,
                        sessionId = requestSessionId != 0 ? requestSessionId : sessionId,
                        num = num,
                        length = (ushort)payload.Length
                    };
                    lock (pending)
                    {
                        pending.Add(request);
                    }
                    request.Timer = new Timer(_ => Fail(request, StatusResponseTimeout), null, timeout > 0 ? timeout : DefaultTimeout, Timeout.Infinite);
                    try
                    {
                        WriteFrame(stream, header, payload);
                    }
                    catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                    {
                        CloseConnection();
                        failure = StatusConnectionReset;
                    }
                }
            }

            if (failure != 0)
            {
                ThreadPool.QueueUserWorkItem(_ => Fail(request, failure));
            }
            return request.Id;
        }

        /// <summary>
        /// Connects and registers when no connection is open; returns 0 or the status of the failure.
        /// Runs under connectionSync.
        /// </summary>
        private int EnsureConnected()
        {
            if (stream != null)
            {
                return 0;
            }

            var client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(host, port).Wait(DefaultTimeout))
                {
                    client.Close();
                    return StatusConnectionError;
                }
            }
            catch (Exception)
            {
                client.Close();
                return StatusConnectionError;
            }

            var newStream = client.GetStream();
            try
            {
                var registration = new MemoryStream();
                registration.WriteByte(1);
                registration.WriteByte(0);
                registration.WriteByte((byte)(clientId >> 8));
                registration.WriteByte((byte)clientId);
                var credentialBytes = Encoding.UTF8.GetBytes(credentials);
                registration.Write(credentialBytes, 0, credentialBytes.Length);
                registration.WriteByte(0);
                var payload = registration.ToArray();

                WriteFrame(newStream, new RcpHeader
                {
                    opCode = (OpCode)((uint)RegistrationTag << 16 | 0x0C31),
                    action = ActionRequest,
                    clientId = clientId,
                    sessionId = sessionId,
                    length = (ushort)payload.Length
                }, payload);

                newStream.ReadTimeout = DefaultTimeout;
                var reply = ReadFrame(newStream, out byte[] replyPayload);
                newStream.ReadTimeout = Timeout.Infinite;
                if (reply.action != ActionReply || replyPayload.Length < 4 || replyPayload[0] != 1)
                {
                    client.Close();
                    return StatusRegistrationFailed;
                }
                clientId = (ushort)(replyPayload[2] << 8 | replyPayload[3]);
                sessionId = reply.sessionId;
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                client.Close();
                return StatusConnectionError;
            }

            tcpClient = client;
            stream = newStream;
            var reader = new Thread(() => ReadLoop(newStream)) { IsBackground = true, Name = "RCP+ reader " + host + ":" + port };
            reader.Start();
            return 0;
        }

        private void ReadLoop(NetworkStream connection)
        {
            try
            {
                while (true)
                {
                    var header = ReadFrame(connection, out byte[] payload);
                    if (header.action == ActionMessage)
                    {
                        List<Subscription> receivers;
                        lock (subscriptions)
                        {
                            receivers = new List<Subscription>(subscriptions.Values);
                        }
                        foreach (var subscription in receivers)
                        {
                            Deliver(subscription.Callback, subscription.Obj, header, payload);
                        }
                        continue;
                    }

                    PendingRequest request;
                    lock (pending)
                    {
                        request = pending.Find(r => r.Tag == header.Tag && r.Num == header.num);
                        if (request == null)
                        {
                            continue;
                        }
                        pending.Remove(request);
                    }
                    request.Timer?.Dispose();
                    if (Interlocked.Exchange(ref request.Completed, 1) != 0)
                    {
                        continue;
                    }
                    header.status = header.action == ActionError ? (payload.Length > 0 ? payload[0] : 0xFF) : 0;
                    Deliver(request.Callback, request.Obj, header, payload);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidDataException)
            {
                bool lost;
                lock (connectionSync)
                {
                    // The connection is lost only if it is still the current one; disconnect() has
                    // already closed and forgotten it otherwise.
                    lost = ReferenceEquals(stream, connection);
                    if (lost)
                    {
                        CloseConnection();
                    }
                }
                if (lost)
                {
                    foreach (var request in TakeAllPending())
                    {
                        Fail(request, StatusConnectionReset);
                    }
                }
            }
        }

        private void Fail(PendingRequest request, int status)
        {
            lock (pending)
            {
                pending.Remove(request);
            }
            if (Interlocked.Exchange(ref request.Completed, 1) != 0)
            {
                return;
            }
            request.Timer?.Dispose();
            var header = new RcpHeader { opCode = request.OpCode, action = ActionError, clientId = clientId, sessionId = sessionId, num = request.Num, status = status };
            Deliver(request.Callback, request.Obj, header, new byte[0]);
        }

        private void Deliver(RcpCallback callback, object obj, RcpHeader header, byte[] payload)
        {
            try
            {
                callback?.Invoke(obj, header, new RcpInputStream(payload));
            }
            catch (Exception ex)
            {
                Trace.TraceError("RCP+ callback for 0x{0:X8} failed: {1}", (uint)header.opCode, ex);
            }
        }

        private List<PendingRequest> TakeAllPending()
        {
            lock (pending)
            {
                var all = new List<PendingRequest>(pending);
                pending.Clear();
                return all;
            }
        }

        private void CloseConnection()
        {
            stream = null;
            tcpClient?.Close();
            tcpClient = null;
        }

        private static void WriteFrame(Stream target, RcpHeader header, byte[] payload)
        {
            int total = 4 + RcpHeader.Size + payload.Length;
            var frame = new byte[total];
            frame[0] = 3;
            frame[2] = (byte)(total >> 8);
            frame[3] = (byte)total;
            header.length = (ushort)payload.Length;
            Array.Copy(header.ToBytes(), 0, frame, 4, RcpHeader.Size);
            Array.Copy(payload, 0, frame, 4 + RcpHeader.Size, payload.Length);
            target.Write(frame, 0, frame.Length);
        }

        private static RcpHeader ReadFrame(Stream source, out byte[] payload)
        {
            var tpkt = ReadExactly(source, 4);
            if (tpkt[0] != 3 || (tpkt[2] << 8 | tpkt[3]) < 4 + RcpHeader.Size)
            {
                throw new InvalidDataException("Not an RCP+ frame.");
            }
            var header = RcpHeader.FromBytes(ReadExactly(source, RcpHeader.Size));
            payload = ReadExactly(source, header.length);
            return header;
        }

        private static byte[] ReadExactly(Stream source, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = source.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException("RCP+ connection closed.");
                }
                read += n;
            }
            return buffer;
        }

        private class PendingRequest
        {
            public int Id;
            public ushort Tag;
            public ushort Num;
            public OpCode OpCode;
            public RcpCallback Callback;
            public object Obj;
            public Timer Timer;
            public int Completed;
        }

        private class Subscription
        {
            public RcpCallback Callback;
            public object Obj;
        }
    }
}
