using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Event arguments for the QueryChangesReceived event.
    /// </summary>
    public class QueryChangesReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The list is held by reference, so a handler that changes it changes what later handlers
        /// see.
        /// </summary>
        private List<DiscoverySocket.DeviceTypes> m_DeviceTypes;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceTypes">Device types where changes were identified.</param>
        public QueryChangesReceivedEventArgs(List<DiscoverySocket.DeviceTypes> deviceTypes)
        {
            m_DeviceTypes = deviceTypes;
        }

        /// <summary>
        /// A list of device types where changes were identified.
        /// </summary>
        public List<DiscoverySocket.DeviceTypes> DeviceTypes
        {
            get { return m_DeviceTypes; }
        }
    }
}
