using System;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// One message on a panel socket (real-time, database or discovery).
    /// Wire format, all integers big-endian (network order, as the SIIDs are):
    /// <code>
    ///   offset 0  ushort  MessageType  command, response or event code; bit 0x8000 is the message
    ///                                  class (set on events and replies from the panel)
    ///   offset 2  uint    DataLength   number of payload bytes that follow
    ///   offset 6  byte[]  Data         payload (e.g. RPC text ended by a zero byte)
    /// </code>
    /// A packet may arrive split over several reads or several packets in one read;
    /// PacketProtocol joins and splits them. The stand-in panel speaks the same framing.
    /// </summary>
    [Serializable]
    public class Packet
    {
        /// <summary>
        /// Bytes in front of the payload: type (2) and length (4).
        /// </summary>
        public const int HeaderLength = 6;

        private ushort m_MessageType;
        private byte[] m_Data;

        public Packet(ushort messageType, byte[] data)
        {
            m_MessageType = messageType;
            m_Data = data ?? new byte[0];
        }

        public ushort MessageType
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }

        public byte[] Data
        {
            get { return m_Data; }
            set { m_Data = value ?? new byte[0]; }
        }

        public int DataLength
        {
            get { return m_Data.Length; }
        }

        /// <summary>
        /// The packet as it goes on the wire: header, then payload.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] bytes = new byte[HeaderLength + m_Data.Length];
            bytes[0] = (byte)(m_MessageType >> 8);
            bytes[1] = (byte)m_MessageType;
            bytes[2] = (byte)(m_Data.Length >> 24);
            bytes[3] = (byte)(m_Data.Length >> 16);
            bytes[4] = (byte)(m_Data.Length >> 8);
            bytes[5] = (byte)m_Data.Length;
            Array.Copy(m_Data, 0, bytes, HeaderLength, m_Data.Length);
            return bytes;
        }
    }

    /// <summary>
    /// Message types every panel socket shares.
    /// </summary>
    public enum CommonMessageTypes : ushort
    {
        /// <summary>
        /// Heartbeat command on the real-time socket and the panel's reply to it.
        /// </summary>
        HEARTBEAT = Ixdalin.MAP.Communication.Common.CommandTypes.Heartbeat
    }

    /// <summary>
    /// Flags of a message type.
    /// </summary>
    public enum ProductDataMessageTypes : ushort
    {
        /// <summary>
        /// Message-class bit set by the panel on what it sends (events and replies); the code
        /// itself is the type without it.
        /// </summary>
        EVENT = 0x8000
    }

    public class PacketReceivedEventArgs : EventArgs
    {
        private Packet m_Packet;
        /// <summary>
        /// On by default; a handler that logs a masked copy itself clears it so that the raw
        /// bytes are kept out of the session log.
        /// </summary>
        private bool m_AllowLogging = true;

        public PacketReceivedEventArgs(Packet packet)
        {
            m_Packet = packet;
        }

        public Packet Packet
        {
            get { return m_Packet; }
        }

        public bool AllowLogging
        {
            get { return m_AllowLogging; }
            set { m_AllowLogging = value; }
        }
    }

    public delegate void PacketReceivedHandler(object sender, PacketReceivedEventArgs e);

    public delegate void PacketSentHandler(object sender, Packet packet);
}
