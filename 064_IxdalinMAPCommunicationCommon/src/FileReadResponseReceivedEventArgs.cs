using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// The event arguments necessary for event notification when a File Read response is received
    /// </summary>
    [Serializable()]
    public class FileReadResponseReceivedEventArgs : EventArgs
    {
        private FileReadStatusTypes m_FileReadStatusType;
        private byte[] m_FileData;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileReadResponseReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="fileReadStatusType">The file read status type.</param>
        /// <param name="fileData">The file data.</param>
        public FileReadResponseReceivedEventArgs(FileReadStatusTypes fileReadStatusType, byte[] fileData)
        {
            m_FileReadStatusType = fileReadStatusType;
            // The array is kept by reference, not copied. Changes made by the caller or by any
            // handler are visible to everyone holding these args. There is no null check, so
            // FileData can be null.
            m_FileData = fileData;
        }

        /// <summary>
        /// Gets the file read status type received
        /// </summary>
        /// <value>The file read status type received.</value>
        public FileReadStatusTypes FileReadStatusType
        {
            get { return m_FileReadStatusType; }
        }

        /// <summary>
        /// Gets the file data received
        /// </summary>
        /// <value>The file data received.</value>
        public byte[] FileData
        {
            get { return m_FileData; }
        }
    }
}
