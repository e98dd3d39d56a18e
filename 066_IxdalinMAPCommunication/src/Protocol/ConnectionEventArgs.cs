using System;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Args of Connection.HeartbeatSent: when the heartbeat went out.
    /// </summary>
    public class HeartbeatSentEventArgs : EventArgs
    {
        private readonly DateTime m_SentTimestamp;

        public HeartbeatSentEventArgs(DateTime sentTimestamp)
        {
            m_SentTimestamp = sentTimestamp;
        }

        public DateTime SentTimestamp
        {
            get { return m_SentTimestamp; }
        }
    }

    /// <summary>
    /// Args of Connection.HeartbeatAckReceived: when the heartbeat it answers went out.
    /// </summary>
    public class HeartbeatAckReceivedEventArgs : HeartbeatSentEventArgs
    {
        public HeartbeatAckReceivedEventArgs(DateTime sentTimestamp) : base(sentTimestamp)
        {
        }
    }

    /// <summary>
    /// Args of Connection.HeartbeatTimeout.
    /// </summary>
    public class HeartbeatTimeoutEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Args of Connection.ConnectionLost.
    /// </summary>
    public class ConnectionLostEventArgs : EventArgs
    {
    }
}
