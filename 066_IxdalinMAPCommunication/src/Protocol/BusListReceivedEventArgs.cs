using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Event arguments for the BusListReceived event.
    /// </summary>
    public class BusListReceivedEventArgs : EventArgs
    {
        private DiscoverySocket.ListTypes m_ListType;
        private DiscoverySocket.BusTypes m_BusType;
        /// <summary>
        /// The list built by the receive handler is stored as given, not copied, and every
        /// subscriber shares it.
        /// </summary>
        private List<DiscoverySocket.BusDevice> m_BusDevices;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="listType">Type of the list.</param>
        /// <param name="busType">Type of the bus the devices are located on.</param>
        /// <param name="busDevices">Device list.</param>
        public BusListReceivedEventArgs(DiscoverySocket.ListTypes listType, DiscoverySocket.BusTypes busType, List<DiscoverySocket.BusDevice> busDevices)
        {
            m_ListType = listType;
            m_BusType = busType;
            // Each device's BusType is set to the same value as m_BusType by the receive handler.
            m_BusDevices = busDevices;
        }

        /// <summary>
        /// Indicates if the list is a full list.
        /// </summary>
        public DiscoverySocket.ListTypes ListType
        {
            get { return m_ListType; }
        }

        /// <summary>
        /// Indicates the type of the bus the devices are located on.
        /// </summary>
        public DiscoverySocket.BusTypes BusType
        {
            get { return m_BusType; }
        }

        /// <summary>
        /// Device list.
        /// </summary>
        public List<DiscoverySocket.BusDevice> BusDevices
        {
            get { return m_BusDevices; }
        }
    }
}
