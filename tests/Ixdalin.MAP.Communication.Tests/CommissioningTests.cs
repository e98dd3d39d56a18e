using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.DHCP;
using Ixdalin.UtilitiesComm;
using Xunit;

namespace Ixdalin.MAP.Communication.Tests
{
    /// <summary>
    /// DHCP and ping servers for commissioning, on this machine's UDP ports 67/68 and 6801/6802
    /// (binding 67 and 68 needs root, as CI runs). Broadcasts come back to this machine.
    /// </summary>
    [Collection("udp")]
    public class CommissioningTests
    {
        private static readonly byte[] Mac = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 };

        private static byte[] Discover()
        {
            List<byte> bytes = new List<byte> { 1, 1, 6, 0 };
            bytes.AddRange(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });  // xid
            bytes.AddRange(new byte[2 + 2 + 4 * 4]);                 // secs, flags, ciaddr..giaddr
            bytes.AddRange(Mac);
            bytes.AddRange(new byte[10 + 64 + 128]);                 // chaddr padding, sname, file
            bytes.AddRange(new byte[] { 99, 130, 83, 99 });          // magic cookie
            bytes.AddRange(new byte[] { 53, 1, 1 });                 // DHCPDISCOVER
            bytes.AddRange(new byte[] { 55, 2, 1, 3 });              // wants subnet mask, router
            bytes.Add(255);
            return bytes.ToArray();
        }

        [Fact]
        public void DhcpServer_AnswersADiscoverWithAnOffer()
        {
            using (UdpClient client = new UdpClient())
            {
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                client.Client.Bind(new IPEndPoint(IPAddress.Any, 68));
                client.Client.ReceiveTimeout = 5000;

                DhcpServer server = new DhcpServer();
                DhcpStruct discover = new DhcpStruct();
                string mac = null;
                ManualResetEvent received = new ManualResetEvent(false);
                server.DhcpDiscoverReceived += (dhcp, macId) => { discover = dhcp; mac = macId; received.Set(); };
                server.Start();
                try
                {
                    byte[] request = Discover();
                    client.Send(request, request.Length, new IPEndPoint(IPAddress.Loopback, 67));
                    Assert.True(received.WaitOne(5000));
                    Assert.Equal("00-11-22-33-44-55", mac);

                    server.SendMessage(DhcpMsgTypes.DHCPOFFER, new DhcpData
                    {
                        IpAddress = "192.168.1.50",
                        SubnetMask = "255.255.255.0",
                        DefaultGateway = "192.168.1.1",
                        ServerIpAddress = "192.168.1.2",
                        LeaseTimeSeconds = 3600
                    }, discover);

                    IPEndPoint from = null;
                    byte[] offer = client.Receive(ref from);

                    Assert.Equal(2, offer[0]);                                              // reply
                    Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, Slice(offer, 4, 4));   // same transaction
                    Assert.Equal(new byte[] { 192, 168, 1, 50 }, Slice(offer, 16, 4));         // yiaddr
                    byte[] options = Slice(offer, 240, offer.Length - 240);
                    DhcpStruct reply = new DhcpStruct { D_options = options };
                    Assert.Equal(new byte[] { (byte)DhcpMsgTypes.DHCPOFFER }, DhcpServer.GetOptions(DhcpOptionTypes.DHCPMessageTYPE, reply));
                    Assert.Equal(new byte[] { 255, 255, 255, 0 }, DhcpServer.GetOptions(DhcpOptionTypes.SubnetMask, reply));
                    Assert.Equal(new byte[] { 192, 168, 1, 1 }, DhcpServer.GetOptions(DhcpOptionTypes.Router, reply));
                    Assert.Equal(new byte[] { 0, 0, 0x0E, 0x10 }, DhcpServer.GetOptions(DhcpOptionTypes.IPAddressLeaseTime, reply));
                }
                finally
                {
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void PingServer_BroadcastsPingAndReportsReplies()
        {
            using (UdpClient panel = new UdpClient())
            {
                panel.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                panel.Client.Bind(new IPEndPoint(IPAddress.Any, PingServer.PingSendPort));
                panel.Client.ReceiveTimeout = 5000;

                PingServer server = new PingServer();
                byte[] response = null;
                ManualResetEvent received = new ManualResetEvent(false);
                server.PingResponseReceived += data => { response = data; received.Set(); };
                server.Start();
                try
                {
                    IPEndPoint from = null;
                    Assert.Equal("PING", Encoding.UTF8.GetString(panel.Receive(ref from)));

                    byte[] pong = Encoding.UTF8.GetBytes("MAP 00-11-22-33-44-55");
                    panel.Send(pong, pong.Length, new IPEndPoint(IPAddress.Loopback, PingServer.PingReceivePort));
                    Assert.True(received.WaitOne(5000));
                    Assert.Equal(pong, response);
                }
                finally
                {
                    server.Dispose();
                }
            }
        }

        private static byte[] Slice(byte[] bytes, int offset, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(bytes, offset, part, 0, count);
            return part;
        }
    }
}
