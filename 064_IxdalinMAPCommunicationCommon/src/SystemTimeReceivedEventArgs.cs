using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the SystemTimeReceivedEventArgs.
    /// </summary>
    [Serializable]
    public class SystemTimeReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Defines the m_Timestamp.
        /// </summary>
        private DateTime m_Timestamp;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemTimeReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="timestamp">The timestamp<see cref="DateTime"/>.</param>
        public SystemTimeReceivedEventArgs(DateTime timestamp)
        {
            // The timestamp is kept exactly as passed, including its Kind; nothing here converts
            // it to local time or UTC.
            m_Timestamp = timestamp;
        }

        /// <summary>
        /// Gets the Timestamp.
        /// </summary>
        public DateTime Timestamp => m_Timestamp;

    }
}
