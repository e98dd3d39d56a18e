/*
 * Provides the receive and reply side of a DHCP server over a BroadcastSocket bound to port 67 and
 * sending to port 68. Each received datagram is parsed into a DhcpStruct and its message-type
 * option is read. The client hardware address is formatted as a dash-separated hex string, and an
 * event is raised for discover, request or inform messages; other types are ignored. Subscribers
 * answer by calling SendMessage with the received struct. SendMessage turns it into a reply,
 * rebuilds its options from DhcpData and the client's parameter request list, serializes it and
 * broadcasts it. No addresses are allocated here; the caller supplies every address.
 */
using System;
using Ixdalin.UtilitiesComm;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using log4net;

namespace Ixdalin.MAP.Communication.DHCP
{
    public class DhcpServer
    {
        #region Delegates & Events

        public delegate void DhcpDiscoverReceivedHandler(DhcpStruct dhcpStruct, string macId);
        public event DhcpDiscoverReceivedHandler DhcpDiscoverReceived;

        public delegate void DhcpRequestReceivedHandler(DhcpStruct dhcpStruct, string macId);
        public event DhcpRequestReceivedHandler DhcpRequestReceived;

        public delegate void DhcpInformReceivedHandler(DhcpStruct dhcpStruct, string macId);
        public event DhcpInformReceivedHandler DhcpInformReceived;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Only wires the receive handler; nothing listens until Start is called.
        /// </summary>
        public DhcpServer()
        {
            m_DhcpSocket = new BroadcastSocket(DhcpReceivePort, DhcpSendPort);
            m_DhcpSocket.DataReceived += new BroadcastSocket.DataReceivedHandler(DhcpSocket_DataReceived);
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Garbage collection function.
        /// 
        /// If somehow our Dispose Function is not called, make sure we break any 
        /// existing linkages that may be caused by our event handlers/delegates by
        /// calling Dispose from our Finalizer.
        /// 
        /// </summary>
        ///
        ///////////////////////////////////////////////////////////////////////////////
        ~DhcpServer()
        {
            // Releases the socket when the owner never called Dispose.
            Dispose();
        }
        #endregion

        #region  Private Methods

        private void DhcpSocket_DataReceived(object sender, byte[] data)
        {
            // 240 bytes is the fixed header through the magic cookie: four 1-byte fields, 4+2+2
            // for xid, secs and flags, four 4-byte addresses, 16 for chaddr, 64 for sname, 128 for
            // file and 4 for the cookie. Anything shorter cannot be parsed.
            if (data == null || data.Length < 240)
                return;

            DhcpStruct dhcpStruct = ToDhcpStruct(data);

            //
            // If this is one of the DHCP messages we are interested in...
            //
            byte[] opts = GetOptions(DhcpOptionTypes.DHCPMessageTYPE, dhcpStruct);

            // GetOptions returns null when the message-type option is absent or the options cannot
            // be walked, so such packets are dropped without an event.
            if (opts != null)
            {
                StringBuilder sb = new StringBuilder();

                // Uses only the first D_hlen bytes of the 16-byte chaddr field; for a client with
                // hlen 6 this gives a string such as 00-1A-2B-3C-4D-5E. An exception here
                // propagates into BroadcastSocket's receive callback, which logs it and keeps
                // listening.
                for (int i = 0; i < dhcpStruct.D_hlen; i++)
                {
                    if (sb.Length > 0)
                        sb.Append("-");

                    sb.AppendFormat("{0:X2}", dhcpStruct.D_chaddr[i]);
                }

                // Only the first byte of the option value is examined, and message types not
                // listed raise no event.
                switch (opts[0])
                {
                    //
                    // Discover.
                    //
                    case (int)DhcpMsgTypes.DHCPDISCOVER:
                        if (DhcpDiscoverReceived != null)
                            DhcpDiscoverReceived(dhcpStruct, sb.ToString());
                        break;

                    //
                    // Request.
                    //
                    case (int)DhcpMsgTypes.DHCPREQUEST:
                        if (DhcpRequestReceived != null)
                            DhcpRequestReceived(dhcpStruct, sb.ToString());
                        break;

                    //
                    // Inform.
                    //
                    case (int)DhcpMsgTypes.DHCPINFORM:
                        if (DhcpInformReceived != null)
                            DhcpInformReceived(dhcpStruct, sb.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the header fields in wire order. Multi-byte fields stay as raw network-order byte
        /// arrays and are never converted to integers.
        /// </summary>
        private static DhcpStruct ToDhcpStruct(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data, 0, data.Length);
            BinaryReader br = new BinaryReader(ms);

            DhcpStruct dhcpStruct;

            dhcpStruct.D_op = br.ReadByte();
            dhcpStruct.D_htype = br.ReadByte();
            dhcpStruct.D_hlen = br.ReadByte();
            dhcpStruct.D_hops = br.ReadByte();
            dhcpStruct.D_xid = br.ReadBytes(4);
            dhcpStruct.D_secs = br.ReadBytes(2);
            dhcpStruct.D_flags = br.ReadBytes(2);
            dhcpStruct.D_ciaddr = br.ReadBytes(4);
            dhcpStruct.D_yiaddr = br.ReadBytes(4);
            dhcpStruct.D_siaddr = br.ReadBytes(4);
            dhcpStruct.D_giaddr = br.ReadBytes(4);
            dhcpStruct.D_chaddr = br.ReadBytes(16);
            dhcpStruct.D_sname = br.ReadBytes(64);
            dhcpStruct.D_file = br.ReadBytes(128);
            dhcpStruct.M_Cookie = br.ReadBytes(4);

            // Everything after offset 240 is kept as the raw options area. The caller has already
            // checked that the packet is at least 240 bytes, so this count is never negative.
            dhcpStruct.D_options = br.ReadBytes(data.Length - 240);

            if (ms != null)
                ms.Dispose();

            return dhcpStruct;
        }

        /// <summary>
        /// Concatenates the fields in the same order ToDhcpStruct reads them, so a parsed packet
        /// serializes back to its original bytes; every array field must be non-null.
        /// </summary>
        private static byte[] FromDhcpStruct(DhcpStruct dhcpStruct)
        {
            List<byte> bytes = new List<byte>();

            bytes.Add(dhcpStruct.D_op);
            bytes.Add(dhcpStruct.D_htype);
            bytes.Add(dhcpStruct.D_hlen);
            bytes.Add(dhcpStruct.D_hops);
            bytes.AddRange(dhcpStruct.D_xid);
            bytes.AddRange(dhcpStruct.D_secs);
            bytes.AddRange(dhcpStruct.D_flags);
            bytes.AddRange(dhcpStruct.D_ciaddr);
            bytes.AddRange(dhcpStruct.D_yiaddr);
            bytes.AddRange(dhcpStruct.D_siaddr);
            bytes.AddRange(dhcpStruct.D_giaddr);
            bytes.AddRange(dhcpStruct.D_chaddr);
            bytes.AddRange(dhcpStruct.D_sname);
            bytes.AddRange(dhcpStruct.D_file);
            bytes.AddRange(dhcpStruct.M_Cookie);
            bytes.AddRange(dhcpStruct.D_options);

            return bytes.ToArray();
        }

        /// <summary>
        /// Replaces the reply's options area with, in order: the message type, the server
        /// identifier and host name when set, the subnet mask and router only if the client
        /// requested them, then the lease, renewal and rebinding times, closed by the end byte.
        /// </summary>
        private static void CreateOptions(DhcpMsgTypes replyMsg, DhcpData dhcpData, ref DhcpStruct dhcpStruct)
        {
            List<byte> optionsAsBytes = new List<byte>();

            optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.DHCPMessageTYPE, new[] { (byte)replyMsg }));

            if (!String.IsNullOrEmpty(dhcpData.ServerIpAddress))
                optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.ServerIdentifier,
                                                     IPAddress.Parse(dhcpData.ServerIpAddress).GetAddressBytes()));

            if (!String.IsNullOrEmpty(dhcpData.HostName))
                optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.HostName,
                                                     UTF8Encoding.UTF8.GetBytes(dhcpData.HostName)));

            // Must run before D_options is overwritten below, because the client's request list is
            // read from the same struct that receives the reply options. A missing list yields no
            // extra options.
            byte[] requestedOptions = GetOptions(DhcpOptionTypes.ParameterRequestList, dhcpStruct) ?? new byte[0];

            foreach (byte opts in requestedOptions)
            {
                byte[] bytes = null;

                // Only subnet mask and router are answered. Other requested codes are skipped, and
                // so are these two when DhcpData leaves them empty.
                switch ((DhcpOptionTypes)opts)
                {
                    case DhcpOptionTypes.SubnetMask:
                        if (!String.IsNullOrEmpty(dhcpData.SubnetMask))
                            bytes = IPAddress.Parse(dhcpData.SubnetMask).GetAddressBytes();
                        break;

                    case DhcpOptionTypes.Router:
                        if (!String.IsNullOrEmpty(dhcpData.DefaultGateway))
                            bytes = IPAddress.Parse(dhcpData.DefaultGateway).GetAddressBytes();
                        break;
                }

                if (bytes != null)
                    optionsAsBytes.AddRange(CreateOption((DhcpOptionTypes)opts, bytes));
            }

            //
            // https://msdn.microsoft.com/en-us/library/cc227274.aspx
            //
            // Lease time is in seconds, 4-bytes.
            //
            byte[] leaseTimeBytes = new byte[4];
            // Big-endian encoding of the lease: 3600 seconds is 0x00000E10, giving the bytes 00 00
            // 0E 10.
            leaseTimeBytes[3] = (byte)((dhcpData.LeaseTimeSeconds));
            leaseTimeBytes[2] = (byte)((dhcpData.LeaseTimeSeconds) >> 8);
            leaseTimeBytes[1] = (byte)((dhcpData.LeaseTimeSeconds) >> 16);
            leaseTimeBytes[0] = (byte)((dhcpData.LeaseTimeSeconds) >> 24);

            optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.IPAddressLeaseTime, leaseTimeBytes));
            // T1 is half the lease and T2 is seven eighths; for 3600 seconds these are 1800 and
            // 3150. The arithmetic is done in long before ToNetworkBytes keeps the low 4 bytes.
            optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.RenewalTimeValue_T1,
                                                 ToNetworkBytes((long)dhcpData.LeaseTimeSeconds / 2)));
            optionsAsBytes.AddRange(CreateOption(DhcpOptionTypes.RebindingTimeValue_T2,
                                                 ToNetworkBytes((long)dhcpData.LeaseTimeSeconds * 7 / 8)));

            // 255 is the DHCP end option and has no length byte.
            optionsAsBytes.Add((byte)255);

            dhcpStruct.D_options = optionsAsBytes.ToArray();

            return;
        }

        /// <summary>
        /// Writes the low 32 bits most significant byte first and drops any higher bits, so 1800
        /// becomes 00 00 07 08.
        /// </summary>
        private static byte[] ToNetworkBytes(long value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// Builds one code-length-value entry; a 4-byte address yields 6 bytes. The length is a
        /// single byte, so data must not exceed 255 bytes.
        /// </summary>
        private static byte[] CreateOption(DhcpOptionTypes code, byte[] data)
        {
            List<byte> bytes = new List<byte>();

            bytes.Add((byte)code);
            bytes.Add((byte)data.Length);
            bytes.AddRange(data);

            return bytes.ToArray();
        }

        #endregion

        #region Public Methods

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to start listening for Camera connections and messages.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void Start()
        {
            // m_DhcpSocket is null after Dispose, so Start then does nothing.
            if (m_DhcpSocket != null)
                m_DhcpSocket.StartListener();
        }

        public void SendMessage(DhcpMsgTypes msgType, DhcpData dhcpData, DhcpStruct dhcpStruct)
        {
            // Op 2 marks a reply. The struct arrives as a copy, so reassigning its fields here
            // leaves the caller's value unchanged. The xid, flags and chaddr are kept from the
            // request so the client can match the reply.
            dhcpStruct.D_op = 2; // response
            // IpAddress must be a valid dotted address; IPAddress.Parse throws otherwise, and
            // nothing here catches it.
            dhcpStruct.D_yiaddr = IPAddress.Parse(dhcpData.IpAddress).GetAddressBytes();

            CreateOptions(msgType, dhcpData, ref dhcpStruct);

            //
            // Now send it down the pipe.
            //
            m_DhcpSocket.SendData(FromDhcpStruct(dhcpStruct));
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to stop this instance from acting as a DHCP Server and release all
        /// of its resources.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void Dispose()
        {
            //
            // If we have a data socket...
            //
            if (m_DhcpSocket != null)
            {
                //
                // Stop listening.
                //
                m_DhcpSocket.StopListener();

                //
                // Release the socket.
                //
                m_DhcpSocket = null;
            }
        }

        /// <summary>
        /// Walks the code-length-value entries from the start. On a mismatch, i skips the length
        /// byte and the value, and the loop's i++ lands on the next code. For entries
        /// [53,1,5,54,4,...] searched for code 54, i goes 0, then 0+1+1=2, then 3 after the
        /// increment. Any exception during the walk, such as indexing past the end, is swallowed
        /// and gives null, the same as not found.
        /// </summary>
        public static byte[] GetOptions(DhcpOptionTypes dhcpOption, DhcpStruct dhcpStruct)
        {
            try
            {
                for (int i = 0; i < dhcpStruct.D_options.Length; i++)
                {
                    byte optionLength = dhcpStruct.D_options[i + 1];

                    if (dhcpStruct.D_options[i] == (int)dhcpOption)
                    {
                        byte[] responseBytes = new byte[optionLength];
                        Array.Copy(dhcpStruct.D_options, i + 2, responseBytes, 0, responseBytes.Length);

                        return responseBytes;
                    }
                    else
                        i += 1 + optionLength;
                }
            }
            catch
            { }

            return null;
        }
        #endregion

        #region Constants

        /// <summary>
        /// DHCP listener port.
        /// </summary>
        private const int DhcpReceivePort = 67;

        /// <summary>
        /// DHCP send port.
        /// </summary>
        private const int DhcpSendPort = 68;
        #endregion

        #region Class Member Declarations

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// This is the UDP socket we use to listen for and send (broadcast) DHCP 
        /// messages across our subnet.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        private BroadcastSocket m_DhcpSocket;
        #endregion
    };

}
