using System;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.DHCP;
using Ixdalin.UtilitiesComm;

namespace Ixdalin.MAP.Communication.Example
{
    /// <summary>
    /// Example of the commissioning servers of Ixdalin.MAP.Communication, which no program of the
    /// repo starts (both need root for their UDP ports and a LAN for the broadcasts):
    ///   dhcp IP MASK GATEWAY SERVERIP [SECONDS]   offer IP to each panel that asks (DISCOVER),
    ///                                             acknowledge its REQUEST
    ///   ping [SECONDS]                            broadcast PING and print each answer
    /// Both run for SECONDS (default 60).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length >= 5 && args[0] == "dhcp")
                return Dhcp(args);
            if (args.Length >= 1 && args[0] == "ping")
                return Ping(args);

            Console.Error.WriteLine("usage: dhcp IP MASK GATEWAY SERVERIP [SECONDS] | ping [SECONDS]");
            return 2;
        }

        private static int Seconds(string[] args, int index)
        {
            return args.Length > index ? int.Parse(args[index]) : 60;
        }

        private static int Dhcp(string[] args)
        {
            DhcpData data = new DhcpData
            {
                IpAddress = args[1],
                SubnetMask = args[2],
                DefaultGateway = args[3],
                ServerIpAddress = args[4],
                LeaseTimeSeconds = 86400
            };

            DhcpServer server = new DhcpServer();
            server.DhcpDiscoverReceived += (dhcp, mac) =>
            {
                Console.WriteLine("DISCOVER from {0}: offering {1}", mac, data.IpAddress);
                server.SendMessage(DhcpMsgTypes.DHCPOFFER, data, dhcp);
            };
            server.DhcpRequestReceived += (dhcp, mac) =>
            {
                Console.WriteLine("REQUEST from {0}: acknowledging {1}", mac, data.IpAddress);
                server.SendMessage(DhcpMsgTypes.DHCPACK, data, dhcp);
            };
            server.Start();
            Thread.Sleep(Seconds(args, 5) * 1000);
            server.Dispose();
            return 0;
        }

        private static int Ping(string[] args)
        {
            PingServer server = new PingServer();
            server.PingRequestSent += () => Console.WriteLine("PING sent");
            server.PingResponseReceived += data => Console.WriteLine("answer: " + Encoding.UTF8.GetString(data));
            server.Start();
            Thread.Sleep(Seconds(args, 1) * 1000);
            server.Dispose();
            return 0;
        }
    }
}
