using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// The event arguments necessary for event notification when a Bypass status response is received
    /// </summary>
    [Serializable()]
    public class BypassStatusReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Bypass Id used to keep track of each unique bypass request 
        /// </summary>
        private byte m_BypassId;

        /// <summary>
        /// The AreaSIID that the bypass status and information applies to 
        /// </summary>
        private string m_AreaSIID;

        /// <summary>
        /// List of BypassInfo 
        /// </summary>
        private List<BypassInfo> m_BypassInfos;

        /// <summary>
        /// Initializes a new instance of the BypassStatusReceivedEventArgs class
        /// </summary>
        /// <param name="bypassId">Bypass Id used to keep track of each unique bypass request </param>
        /// <param name="areaSIID"> The AreaSIID that the bypass status and information applies to </param>
        /// <param name="bypassInfos"> List of BypassInfo, which contains bypass status and information for each bypassable device</param>
        public BypassStatusReceivedEventArgs(byte bypassId, string areaSIID, List<BypassInfo> bypassInfos)
        {
            // BypassId is a byte, so only 256 distinct IDs exist. Repeated requests must
            // eventually reuse a value.
            m_BypassId = bypassId;
            m_AreaSIID = areaSIID;
            // The list is kept by reference, not copied, and is not checked for null. Later
            // changes by the sender stay visible through BypassInfos.
            m_BypassInfos = bypassInfos;
        }

        /// <summary>
        /// Gets the Bypass Id used to keep track of each unique bypass request 
        /// </summary>
        /// <value> Bypass Id used to keep track of each unique bypass request </value>
        public byte BypassId
        {
            get { return m_BypassId; }
        }

        /// <summary>
        /// Gets the AreaSIID that the bypass status and information applies to 
        /// </summary>
        /// <value>The AreaSIID that the bypass status and information applies to</value>
        public string AreaSIID
        {
            get { return m_AreaSIID; }
        }

        /// <summary>
        /// Gets the List of BypassInfo received 
        /// </summary>
        /// <value> List of BypassInfo, which contains bypass status and information for each bypassable device</value>
        public List<BypassInfo> BypassInfos
        {
            // Returns the stored list itself, not a copy. A handler that adds or removes items
            // changes what every other handler of the same event sees.
            get { return m_BypassInfos; }
        }
    }
}
