using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the SerialNumberReceivedEventArgs.
    /// </summary>
    [Serializable]
    public class SerialNumberReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Defines the m_SerialNumber.
        /// </summary>
        private byte[] m_SerialNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialNumberReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="serialNumber">The serialNumber<see cref="byte[]"/>.</param>
        public SerialNumberReceivedEventArgs(byte[] serialNumber)
        {
            // The array reference is stored as given, so a caller that changes the array
            // afterwards changes what handlers see. A null array is accepted.
            m_SerialNumber = serialNumber;
        }

        /// <summary>
        /// Gets the SerialNumber.
        /// </summary>
        public byte[] SerialNumber => m_SerialNumber;

    }
}
