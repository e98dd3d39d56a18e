using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ixdalin.MAP.Communication.Tests
{
    /// <summary>
    /// One panel socket on 127.0.0.1 for the tests: reads packets in the framing of Packet
    /// (ushort type, uint length, payload, big-endian), records them and writes what the
    /// responder returns, chunk by chunk, so replies may be split or joined across reads.
    /// </summary>
    internal sealed class FakePanel : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly Func<ushort, byte[], IEnumerable<byte[]>> m_Responder;
        private TcpClient m_Client;

        public readonly BlockingCollection<KeyValuePair<ushort, byte[]>> Received = new BlockingCollection<KeyValuePair<ushort, byte[]>>();

        public FakePanel(Func<ushort, byte[], IEnumerable<byte[]>> responder)
        {
            m_Responder = responder;
            m_Listener = new TcpListener(IPAddress.Loopback, 0);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// The RPC texts received (payload without its terminating zero byte).
        /// </summary>
        public List<string> Commands()
        {
            List<string> commands = new List<string>();
            foreach (KeyValuePair<ushort, byte[]> packet in Received)
                if (packet.Key == 0x0100 || packet.Key == 0x0001)
                    commands.Add(Encoding.UTF8.GetString(packet.Value).TrimEnd('\0'));
            return commands;
        }

        public static byte[] Frame(ushort type, byte[] data)
        {
            byte[] bytes = new byte[6 + data.Length];
            bytes[0] = (byte)(type >> 8);
            bytes[1] = (byte)type;
            bytes[2] = (byte)(data.Length >> 24);
            bytes[3] = (byte)(data.Length >> 16);
            bytes[4] = (byte)(data.Length >> 8);
            bytes[5] = (byte)data.Length;
            Array.Copy(data, 0, bytes, 6, data.Length);
            return bytes;
        }

        /// <summary>
        /// An RPC reply line as the panel sends it: message-class bit set, text ended by a zero.
        /// </summary>
        public static byte[] Rpc(string text)
        {
            return Frame(0x8100, Encoding.UTF8.GetBytes(text + "\0"));
        }

        public static byte[] Join(params byte[][] parts)
        {
            List<byte> bytes = new List<byte>();
            foreach (byte[] part in parts)
                bytes.AddRange(part);
            return bytes.ToArray();
        }

        private void Serve()
        {
            try
            {
                m_Client = m_Listener.AcceptTcpClient();
                NetworkStream stream = m_Client.GetStream();
                while (true)
                {
                    byte[] header = ReadExactly(stream, 6);
                    ushort type = (ushort)((header[0] << 8) | header[1]);
                    int length = (header[2] << 24) | (header[3] << 16) | (header[4] << 8) | header[5];
                    byte[] data = ReadExactly(stream, length);
                    Received.Add(new KeyValuePair<ushort, byte[]>(type, data));

                    foreach (byte[] chunk in m_Responder(type, data))
                    {
                        stream.Write(chunk, 0, chunk.Length);
                        stream.Flush();
                        Thread.Sleep(20);
                    }
                }
            }
            catch (Exception)
            {
                // connection closed
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                    throw new EndOfStreamException();
                offset += read;
            }
            return buffer;
        }

        public void Dispose()
        {
            m_Listener.Stop();
            if (m_Client != null)
                m_Client.Close();
        }
    }
}
