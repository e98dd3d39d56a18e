using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Packet framing (see Packet) over a SocketBase connection: Send wraps a payload in a packet,
    /// and the bytes read are joined and cut into packets, each raised as PacketReceived.
    /// </summary>
    public abstract class PacketProtocol : SocketBase
    {
        public delegate void BadDataReceivedHandler(object sender, Packet packet);

        /// <summary>
        /// Raised for each complete packet, on the socket's read thread.
        /// </summary>
        public event PacketReceivedHandler PacketReceived;

        /// <summary>
        /// Raised for each packet handed to the socket to be written.
        /// </summary>
        public event PacketSentHandler PacketSent;

        /// <summary>
        /// Raised for a packet whose payload does not fit its message type.
        /// </summary>
        public event BadDataReceivedHandler BadDataReceived;

        /// <summary>
        /// Bytes read but not yet cut into packets (a packet split over reads).
        /// </summary>
        private readonly List<byte> m_ReceiveBuffer = new List<byte>();

        /// <summary>
        /// The panel connection that opened this socket (set for the real-time socket), so that a
        /// handler of BadDataReceived can tell which connection the bad packet came on.
        /// </summary>
        public Connection Connection { get; internal set; }

        protected PacketProtocol()
        {
            DataReceived += new DataReceivedHandler(PacketProtocol_DataReceived);
        }

        internal override void Open(string hostName, int port)
        {
            lock (m_ReceiveBuffer)
            {
                m_ReceiveBuffer.Clear();
            }
            base.Open(hostName, port);
        }

        private void PacketProtocol_DataReceived(object sender, DataReceivedEventArgs e)
        {
            List<Packet> packets = new List<Packet>();

            lock (m_ReceiveBuffer)
            {
                m_ReceiveBuffer.AddRange(e.Data);

                while (m_ReceiveBuffer.Count >= Packet.HeaderLength)
                {
                    ushort messageType = (ushort)((m_ReceiveBuffer[0] << 8) | m_ReceiveBuffer[1]);
                    uint dataLength = ((uint)m_ReceiveBuffer[2] << 24) | ((uint)m_ReceiveBuffer[3] << 16) |
                                      ((uint)m_ReceiveBuffer[4] << 8) | m_ReceiveBuffer[5];

                    if (m_ReceiveBuffer.Count - Packet.HeaderLength < dataLength)
                        break;

                    byte[] data = m_ReceiveBuffer.GetRange(Packet.HeaderLength, (int)dataLength).ToArray();
                    m_ReceiveBuffer.RemoveRange(0, Packet.HeaderLength + (int)dataLength);
                    packets.Add(new Packet(messageType, data));
                }
            }

            foreach (Packet packet in packets)
            {
                PacketReceivedEventArgs args = new PacketReceivedEventArgs(packet);

                if (PacketReceived != null)
                    PacketReceived(this, args);

                // One packet whose handler masks its own log entry keeps the whole read out of
                // the raw session log.
                if (!args.AllowLogging)
                    e.AllowLogging = false;
            }
        }

        protected void OnBadDataReceived(object sender, Packet packet)
        {
            if (m_Logger.IsErrorEnabled)
                m_Logger.ErrorFormat("Bad data received [type=0x{0:X4}, length={1}]: {2}",
                    packet.MessageType, packet.DataLength, Ixdalin.Utilities.Convert.ByteArrayToString(packet.Data));

            if (BadDataReceived != null)
                BadDataReceived(sender, packet);
        }

        protected void Send(ushort messageType)
        {
            Send(messageType, new byte[0]);
        }

        protected void Send(ushort messageType, byte[] data)
        {
            Send(messageType, data, data);
        }

        /// <summary>
        /// logData is what the session log shows in place of data (e.g. with a passcode masked).
        /// </summary>
        protected void Send(ushort messageType, byte[] data, byte[] logData)
        {
            Packet packet = new Packet(messageType, data);

            Send(packet.ToArray(), new Packet(messageType, logData).ToArray());

            if (PacketSent != null)
                PacketSent(this, packet);
        }
    }
}
