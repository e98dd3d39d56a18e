/*
 * Holds a network device's id, display name, address and ports, each port pairing a number with a
 * protocol string.
 */
using System;

namespace Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

public class NetworkDevice
{
    public Guid Id { get; set; }

    public string DisplayName { get; set; }

    public string NetworkAddress { get; set; }

    public PortInfo[] Ports { get; set; }
}

public struct PortInfo
{
    public int Port { get; }
    public string Protocol { get; }

    public PortInfo(int port, string protocol)
    {
        Port = port;
        // A null protocol is stored as an empty string by this constructor.
        Protocol = protocol ?? string.Empty;
    }
}
