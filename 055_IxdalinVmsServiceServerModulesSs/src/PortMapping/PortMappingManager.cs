/*
 * Turns mappable network devices into DeviceInformation records that pair each device with its
 * address and a single private port and protocol. The enumerable overload keeps the first device
 * seen for each exact address string and resolves its port. It then sorts the records by IP
 * address and port, falling back to string order when an address does not parse. The broker
 * overload passes in every IMappableNetworkDevice the broker holds. VideoSDK-connectable devices
 * take their address from their connection string; all others use NetworkAddress.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Net;
using Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer;
using ObjectRepository;
using ObjectRepository.Packages;
using ObjectRepository.Packages.Network;
using ObjectRepository.Packages.VideoSDK;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.PortMapping
{
    public class DeviceInformation
    {
        public IMappableNetworkDevice Device { get; }
        public string Address { get; }
        /// <summary>
        /// These setters are usable within this assembly, so PrivatePort and Protocol can change
        /// after construction while Device and Address stay fixed.
        /// </summary>
        public int PrivatePort { get; internal set; }
        public Protocol Protocol { get; internal set; }

        public DeviceInformation(IMappableNetworkDevice device, string address, int privatePort, Protocol protocol)
        {
            Device = device;
            Address = address;
            PrivatePort = privatePort;
            Protocol = protocol;
        }
    }

    public class PortMappingManager
    {
        public static IList<DeviceInformation> GetRelevantNetworkDevices(IObjectBroker broker)
        {
            ArgumentGuard.VerifyNullObject(broker, nameof(broker));
            var relevantDevices = new List<DeviceInformation>();
            if (broker != null)
            {
                relevantDevices = GetRelevantNetworkDevices(broker[typeof(IMappableNetworkDevice)].Cast<IMappableNetworkDevice>()).ToList();
            }
            return relevantDevices;
        }

        public static IList<DeviceInformation> GetRelevantNetworkDevices(IEnumerable<IMappableNetworkDevice> mappableDevices)
        {
            ArgumentGuard.VerifyNullObject(mappableDevices, nameof(mappableDevices));
            var result = new List<DeviceInformation>();
            var addresses = new HashSet<string>();
            foreach (var device in mappableDevices)
            {
                var networkAddress = GetNetworkAddress(device);
                // Devices without an address are left out entirely.
                if (!string.IsNullOrEmpty(networkAddress) && !addresses.Contains(networkAddress))
                {
                    var portInformation = GetPrivatePortAndProtocol(device);
                    addresses.Add(networkAddress);
                    result.Add(new DeviceInformation(device, networkAddress, portInformation.PrivatePort,
                        portInformation.Protocol));
                }
            }
            result.Sort((a, b) => IpAddressStringComparer.Instance.Compare(a.Address, b.Address));
            return result;
        }

        /// <summary>
        /// Resolves the port in this order: the first supported routed port of an extended device,
        /// then a positive port parsed from the address, then 443. An unknown protocol is then
        /// derived from the port, so an address whose parsed port is 80 yields (80, Http) and a
        /// bare host yields (443, Https).
        /// </summary>
        private static PortInformation GetPrivatePortAndProtocol(IMappableNetworkDevice device)
        {
            int privatePort = 0;
            Protocol protocol = Protocol.Unknown;
            if (device is IExtendedMappableNetworkDevice extendedDevice)
            {
                var extendedPorts = new List<PortAndProtocol>(extendedDevice.SupportedRoutedAccessPorts);
                if (extendedPorts.Count > 0)
                {
                    privatePort = extendedPorts[0].Port;
                    protocol = extendedPorts[0].Protocol;
                }
            }
            // This also runs when the extended list starts with port 0, so a zero first port still
            // defers to the address.
            if (privatePort == 0 && FullNetworkAddress.TryParse(GetNetworkAddress(device), 0, out var networkAddress) && networkAddress.Port > 0)
            {
                privatePort = networkAddress.Port;
            }
            if (privatePort == 0)
            {
                privatePort = 443;
            }
            if (protocol == Protocol.Unknown)
            {
                // Only 80 and 1756 get their own protocol; 8080 or any other port, including the
                // 443 fallback, becomes Https.
                switch (privatePort)
                {
                    case 80:
                        protocol = Protocol.Http;
                        break;
                    case 1756:
                        protocol = Protocol.Rcp;
                        break;
                    default:
                        protocol = Protocol.Https;
                        break;
                }
            }

            return new PortInformation(privatePort, protocol);
        }

        private static string GetNetworkAddress(IMappableNetworkDevice device)
        {
            if (device is VideoSDKConnectable videoSdkConnectable)
            {
                // The address comes from the parsed connection string, so NetworkAddress is
                // ignored for these devices.
                return new DeviceUrl(videoSdkConnectable.ConnectionString).NetworkAddress;
            }

            return device.NetworkAddress;
        }

        internal struct PortInformation
        {
            public int PrivatePort { get; private set; }
            public Protocol Protocol { get; private set; }
            public PortInformation(int privatePort, Protocol protocol)
                : this()
            {
                PrivatePort = privatePort;
                Protocol = protocol;
            }
        }
    }
}
