using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Provides the data for the Software Update Complete messages received
    /// </summary>
    [Serializable]
    public class SoftwareUpdateCompleteReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// These private fields are what [Serializable] writes out, so renaming or retyping them
        /// stops earlier serialized instances from deserializing.
        /// </summary>
        private SoftwareUpdateCompleteTypes m_CompleteType;
        private string m_FailReason;

        /// <summary>
        /// Creates an instance of SoftwareUpdateCompleteReceivedEventArgs
        /// </summary>
        /// <param name="completeType">Parameter specifying the type of complete message</param>
        /// <param name="failReason">Parameter specifying the reason for failure</param>
        public SoftwareUpdateCompleteReceivedEventArgs (SoftwareUpdateCompleteTypes completeType, string failReason)
        {
            m_CompleteType = completeType;
            // Stored as given and never checked, so it may be null, or non-empty on success; read
            // CompleteType for the outcome.
            m_FailReason = failReason;
        }   //end ctor

        /// <summary>
        /// Read only property CompleteType which identifies type of complete message
        /// </summary>
        public SoftwareUpdateCompleteTypes CompleteType => m_CompleteType;
        /// <summary>
        /// Read only property FailReason that returns reason for failure
        /// </summary>
        public string FailReason => m_FailReason;
    }   //end class SoftwareUpdateCompleteReceivedEventArgs
}   //end namespace Ixdalin.MAP.Communication.Common
