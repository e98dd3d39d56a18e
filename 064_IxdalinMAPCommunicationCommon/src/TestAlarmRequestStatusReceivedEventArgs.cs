using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the TestAlarmRequestStatusReceivedEventArgs.
    /// </summary>
    [Serializable]
    public class TestAlarmRequestStatusReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Defines the m_Status.
        /// </summary>
        private TestAlarmRequestStatus m_Status;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestAlarmRequestStatusReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="status">The m_Status<see cref="TestAlarmRequestStatus"/>.</param>
        public TestAlarmRequestStatusReceivedEventArgs( TestAlarmRequestStatus status )
        {
            // The status object is held by reference. Changes made to it later show up in any
            // handler that still holds these arguments.
            m_Status = status;
        }

        /// <summary>
        /// Gets the Status.
        /// </summary>
        public TestAlarmRequestStatus Status => m_Status;

    }
}
