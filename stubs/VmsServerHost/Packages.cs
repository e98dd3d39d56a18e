// Stand-in for the configuration object types of the VMS server's object repository (part of the
// host program, not of this repository): plain data objects with the members the SSH-server config
// module reads, and the device kinds a host fills its broker with.
using System;
using System.Collections.Generic;
using Ixdalin.Utilities;
using ObjectRepository.Packages.Network;

namespace ObjectRepository.Packages.Core
{
    /// <summary>
    /// Base of every configuration object.
    /// </summary>
    public class CoreDataObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// The activated configuration's version.
    /// </summary>
    public class CurrentConfigVersion : CoreDataObject
    {
        public Guid ActivationId { get; set; }

        public DateTime TimeStamp { get; set; }

        public int VersionNumber { get; set; }
    }
}

namespace ObjectRepository.Packages.Network
{
    using ObjectRepository.Packages.Core;

    public enum Protocol
    {
        Unknown,
        Http,
        Https,
        Rcp
    }

    public class PortAndProtocol
    {
        public PortAndProtocol(int port, Protocol protocol)
        {
            Port = port;
            Protocol = protocol;
        }

        public int Port { get; }

        public Protocol Protocol { get; }
    }

    /// <summary>
    /// A device that is reached through the network address ("host" or "host:port").
    /// </summary>
    public interface IMappableNetworkDevice
    {
        string NetworkAddress { get; }
    }

    /// <summary>
    /// A device that names the ports (and protocols) it is reached through.
    /// </summary>
    public interface IExtendedMappableNetworkDevice : IMappableNetworkDevice
    {
        IEnumerable<PortAndProtocol> SupportedRoutedAccessPorts { get; }
    }

    /// <summary>
    /// A plain network device of the configuration.
    /// </summary>
    public class MappableNetworkDevice : CoreDataObject, IMappableNetworkDevice
    {
        public string NetworkAddress { get; set; }
    }

    /// <summary>
    /// A network device with its routed access ports.
    /// </summary>
    public class ExtendedMappableNetworkDevice : MappableNetworkDevice, IExtendedMappableNetworkDevice
    {
        public List<PortAndProtocol> SupportedRoutedAccessPorts { get; } = new List<PortAndProtocol>();

        IEnumerable<PortAndProtocol> IExtendedMappableNetworkDevice.SupportedRoutedAccessPorts => SupportedRoutedAccessPorts;
    }
}

namespace ObjectRepository.Packages.VideoSDK
{
    using ObjectRepository.Packages.Core;

    /// <summary>
    /// A device connected through the video SDK; its address is the one in the connection string.
    /// </summary>
    public class VideoSDKConnectable : CoreDataObject, IMappableNetworkDevice
    {
        public string ConnectionString { get; set; }

        public string NetworkAddress => new DeviceUrl(ConnectionString).NetworkAddress;
    }
}

namespace ObjectRepository.Packages
{
    /// <summary>
    /// A device's connection string ("protocol://user:password@host:port/path"), read as a URL.
    /// </summary>
    public class DeviceUrl : Url
    {
        public DeviceUrl(string connectionString)
            : base(connectionString)
        {
        }
    }
}
