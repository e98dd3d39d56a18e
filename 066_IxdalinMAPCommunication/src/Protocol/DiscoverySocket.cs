using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// This socket is used by software to request for additional data. It reacts to what is received with its PacketReceived event.
    /// </summary>
    public class DiscoverySocket : PacketProtocol
    {
        #region delegates

        /// <summary>
        /// Handler for the QueryChangesReceived event.
        /// </summary>
        public delegate void QueryChangesReceivedHandler(object sender, QueryChangesReceivedEventArgs e);

        /// <summary>
        /// Handler for the BusListReceived event.
        /// </summary>
        public delegate void BusListReceivedHandler(object sender, BusListReceivedEventArgs e);

        #endregion delegates

        #region events

        /// <summary>
        /// Triggered when value changes packet is received.
        /// </summary>
        public event QueryChangesReceivedHandler QueryChangesReceived;

        /// <summary>
        /// Triggered when bus lists packet is received.
        /// </summary>
        public event BusListReceivedHandler BusListReceived;

        #endregion events

        #region enums

        /// <summary>
        /// All possible Discovery request types.
        /// </summary>
        public enum RequestTypes : byte
        {
            /// <summary>
            /// Request a ValueChanges packet.
            /// </summary>
            QueryChanges = 1,

            /// <summary>
            /// Request a PeripheralBusFullList packet.
            /// </summary>
            PeripheralBusFullList = 2,

            /// <summary>
            /// Request a PeripheralBusDifferenceList packet.
            /// </summary>
            PeripheralBusDifferenceList = 3,

            /// <summary>
            /// Request a LsnBusFullList packet.
            /// </summary>
            LSNiBusFullList = 4,

            /// <summary>
            /// Request a LsnBusDifferenceList packet.
            /// </summary>
            LSNiBusDifferenceList = 5
        }

        /// <summary>
        /// All possible Discovery device types.
        /// </summary>
        public enum DeviceTypes : byte
        {
            /// <summary>
            /// Indicates that a device can be found on the first peripheral bus.
            /// </summary>
            FirstPeripheralBus = 1,

            /// <summary>
            /// Indicates that a device can be found on the second peripheral bus.
            /// </summary>
            SecondPeripheralBus = 2,

            /// <summary>
            /// Indicates that a device can be found on the first LSN bus.
            /// </summary>
            FirstLSNiBus = 11,

            /// <summary>
            /// Indicates that a device can be found on the second LSN bus.
            /// </summary>
            SecondLSNiBus = 12,

            /// <summary>
            /// Indicates that a device can be found on the third LSN bus.
            /// </summary>
            ThirdLSNiBus = 13,

            /// <summary>
            /// Indicates that a device can be found on the fourth LSN bus.
            /// </summary>
            FourthLSNiBus = 14,

            /// <summary>
            /// Indicates that a device can be found on the fifth LSN bus.
            /// </summary>
            FifthLSNiBus = 15,

            /// <summary>
            /// Indicates that a device can be found on the sixth LSN bus.
            /// </summary>
            SixthLSNiBus = 16,

            /// <summary>
            /// Indicates that a device can be found on the seventh LSN bus.
            /// </summary>
            SeventhLSNiBus = 17,

            /// <summary>
            /// Indicates that a device can be found on the eighth LSN bus.
            /// </summary>
            EighthLSNiBus = 18
        }

        /// <summary>
        /// All possible Discovery list types.
        /// </summary>
        public enum ListTypes : byte
        {
            /// <summary>
            /// Indicates that the list is a full list.
            /// </summary>
            FullList = 1,

            /// <summary>
            /// Indicates that the list is a difference list.
            /// </summary>
            DifferenceList = 2
        }

        /// <summary>
        /// All possible Discovery bus types.
        /// </summary>
        public enum BusTypes : byte
        {
            /// <summary>
            /// Indicates that the list is a peripheral bus.
            /// </summary>
            PeripheralBus = 1,

            /// <summary>
            /// Indicates that the list is an LSN bus.
            /// </summary>
            LSNiBus = 2
        }

        #endregion enums

        #region struct

        /// <summary>
        /// Device description definition.
        /// </summary>
        public struct BusDevice
        {
            #region private variables

            private BusTypes _busType;
            private string _deviceType;
            private string _serialNumber;
            /// <summary>
            /// Filled only when a device entry carries a third comma-separated field; otherwise it
            /// stays an empty string, never null, when built by the receive handler.
            /// </summary>
            private string _busAddress; // used only with peripheral bus

            #endregion private variables

            #region public properties

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="busType">Bus type on which the device resides.</param>
            /// <param name="deviceType">Type of the device.</param>
            /// <param name="serialNumber">Serial number of the device.</param>
            public BusDevice(BusTypes busType, string deviceType, string serialNumber) : this(busType, deviceType, serialNumber, string.Empty) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="busType">Bus type on which the device resides.</param>
            /// <param name="deviceType">Type of the device.</param>
            /// <param name="serialNumber">Serial number of the device.</param>
            /// <param name="busAddress">Bus address of the device.</param>
            public BusDevice(BusTypes busType, string deviceType, string serialNumber, string busAddress)
            {
                _busType = busType;
                _deviceType = deviceType;
                _serialNumber = serialNumber;
                _busAddress = busAddress;
            }

            /// <summary>
            /// Bus type on which the device resides.
            /// </summary>
            public BusTypes BusType
            {
                get { return _busType; }
                set { _busType = value; }
            }

            /// <summary>
            /// Type of the device.
            /// </summary>
            public string DeviceType
            {
                get { return _deviceType; }
                set { _deviceType = value; }
            }

            /// <summary>
            /// Serial number of the device.
            /// </summary>
            public string SerialNumber
            {
                get { return _serialNumber; }
                set { _serialNumber = value; }
            }

            /// <summary>
            /// Bus address of the device (only exists for peripheral bus).
            /// </summary>
            public string BusAddress
            {
                get { return _busAddress; }
                set { _busAddress = value; }
            }

            #endregion public properties
        }


        #endregion struct

        #region internal methods

        /// <summary>
        /// Internal so only the owning protocol layer creates discovery sockets. The handler is
        /// wired once here, so every packet from PacketProtocol goes through
        /// DiscoverySocket_DataReceived.
        /// </summary>
        internal DiscoverySocket()
        {
            PacketReceived += new PacketReceivedHandler(DiscoverySocket_DataReceived);
        }

        #endregion internal methods

        #region private methods

        void DiscoverySocket_DataReceived(object sender, PacketReceivedEventArgs e)
        {
            // Each packet is parsed on its own new thread, so QueryChangesReceived and
            // BusListReceived are raised off the receive thread and may arrive out of order or at
            // the same time.
            new Thread(() =>
            {
                // The top bit of the message type is masked off, so a reply is matched on its
                // request code; for example 0x82 and 0x02 both map to 2.
                byte responseType = (byte)(e.Packet.MessageType & 0x7F);
                switch (responseType)
                {
                    case 1:
                        // A changes reply holds one byte per changed bus, so at most ten entries
                        // fit the ten bus values in DeviceTypes. An empty payload is accepted and
                        // gives an empty list.
                        if (e.Packet.DataLength >= 0 && e.Packet.DataLength <= 10)
                        {
                            // When nobody is subscribed the payload is not parsed at all, and a
                            // bad-data report is only made for a wrong length.
                            if (QueryChangesReceived != null)
                            {
                                List<DeviceTypes> deviceTypes = new List<DeviceTypes>(0);
                                // Bytes are cast without a range check, so a value not defined in
                                // DeviceTypes passes through as a raw number.
                                foreach (var item in e.Packet.Data)
                                    deviceTypes.Add((DeviceTypes)item);
                                QueryChangesReceived?.Invoke(this, new QueryChangesReceivedEventArgs(deviceTypes));
                            }
                        }
                        else
                            OnBadDataReceived(this, e.Packet);
                        break;

                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        // The first eight bytes hold the bus SIID; a shorter payload cannot hold
                        // it and is reported as bad data. Exactly eight bytes gives an empty
                        // device list.
                        if (e.Packet.DataLength >= 8)
                        {
                            if (BusListReceived != null)
                            {
                                ListTypes listType = ListTypes.FullList;
                                BusTypes busType = BusTypes.PeripheralBus;
                                // Codes 3 and 5 are difference lists and codes 4 and 5 are LSN bus
                                // lists, matching RequestTypes; for example code 5 gives a
                                // difference list on an LSN bus.
                                if (responseType == 3 || responseType == 5)
                                    listType = ListTypes.DifferenceList;
                                if (responseType == 4 || responseType == 5)
                                    busType = BusTypes.LSNiBus;
                                List<BusDevice> busDevices = new List<BusDevice>(0);
                                // Retrieve device SIID from packet
                                ulong deviceSIID = BitConverter.ToUInt64(e.Packet.Data, 0);
                                // Retrieve devices' description from packet
                                string deviceDesc = Encoding.UTF8.GetString(e.Packet.Data, 8, e.Packet.DataLength - 8);

                                // Parse devices list
                                string[] descList = deviceDesc.Split('\r');
                                // Parse each device
                                foreach (var item in descList)
                                {
                                    // Each carriage-return separated entry is "type,serial" or
                                    // "type,serial,address". Entries with fewer than two or more
                                    // than three fields, including the empty piece after a
                                    // trailing separator, are skipped without a report.
                                    string[] devTmp = item.Split(',');
                                    if (devTmp.Length >= 2 && devTmp.Length <= 3)
                                    {
                                        string deviceType = devTmp[0];
                                        string serialNo = devTmp[1];
                                        string busAddress = String.Empty;
                                        if (devTmp.Length == 3)
                                            busAddress = devTmp[2];

                                        // Add device to list
                                        busDevices.Add(new BusDevice(busType, deviceType, serialNo, busAddress));
                                    }
                                }
                                // Raise the BusListReceived event
                                BusListReceived?.Invoke(this, new BusListReceivedEventArgs(listType, busType, busDevices));
                            }
                        }
                        else
                            OnBadDataReceived(this, e.Packet);
                        break;
                    // Unknown response codes are ignored and not reported as bad data.
                    default:
                        break;
                }
            }).Start();
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// Send a request.
        /// </summary>
        /// <param name="requestType">Request type.</param>
        /// <param name="busSIID">BUS SIID.</param>
        public void SendRequest(RequestTypes requestType, ulong busSIID)
        {
            // MUST send bus SIID along
            Send((ushort)requestType, Ixdalin.Utilities.Convert.ToByteArray(busSIID));
        }

        /// <summary>
        /// Send a value changes request.
        /// </summary>
        public void RequestChanges()
        {
            // The changes query carries no payload, unlike the list requests, which must send a
            // bus SIID.
            Send((ushort)RequestTypes.QueryChanges);
        }

        /// <summary>
        /// Send a peripheral bus full list request.
        /// </summary>
        public void RequestPeripheralBusFullList(ulong peripheralBusSIID)
        {
            // Code 2 asks for a full peripheral bus list; the reply comes back through
            // BusListReceived.
            SendRequest(RequestTypes.PeripheralBusFullList, peripheralBusSIID);
        }

        /// <summary>
        /// Send a peripheral bus difference list request.
        /// </summary>
        public void RequestPeripheralBusDifferenceList(ulong peripheralBusSIID)
        {
            // Code 3 asks for only the peripheral bus entries that changed; the reply is flagged
            // DifferenceList.
            SendRequest(RequestTypes.PeripheralBusDifferenceList, peripheralBusSIID);
        }

        /// <summary>
        /// Send a LSN bus full list request.
        /// </summary>
        public void RequestLSNiBusFullList(ulong lsniBusSIID)
        {
            // Code 4 asks for a full LSN bus list; the reply is flagged LSNiBus.
            SendRequest(RequestTypes.LSNiBusFullList, lsniBusSIID);
        }

        /// <summary>
        /// Send a LSN bus difference list request.
        /// </summary>
        public void RequestLSNiBusDifferenceList(ulong lsniBusSIID)
        {
            // Code 5 asks for a difference list on an LSN bus.
            SendRequest(RequestTypes.LSNiBusDifferenceList, lsniBusSIID);
        }

        #endregion public methods
    }
}
