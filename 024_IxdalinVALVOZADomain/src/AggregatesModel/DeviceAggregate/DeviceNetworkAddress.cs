/*
 * Holds a device's IPv4 address, hostname and port as a value object whose components are those
 * three fields. The constructor rejects null or empty strings before checking the address format
 * and requiring a non-zero port.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

public sealed class DeviceNetworkAddress : ValueObject
{
    private static readonly Regex _ipv4Regex = new("^(?!0\\.0\\.0\\.0|255\\.255\\.255\\.255)(25[0-5]|2[0-4]\\d|[01]?\\d{1,2})(\\.(25[0-5]|2[0-4]\\d|[01]?\\d{1,2})){3}$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

    private DeviceNetworkAddress() { }

    public DeviceNetworkAddress(string ipv4, string hostname, ushort port)
    {
        if (string.IsNullOrEmpty(ipv4))
        {
            throw new DeviceBadIpAddressException("ipv4 cannot be null or empty.");
        }

        if (string.IsNullOrEmpty(hostname))
        {
            throw new DeviceBadHostnameException("hostname cannot be null or empty.");
        }

        IPV4 = ValidateIpv4(ipv4);
        Port = ValidatePort(port);
        Hostname = hostname;
    }

    public string IPV4 { get; private set; }

    public string Hostname { get; private set; }

    public ushort Port { get; private set; }

    /// <summary>
    /// Yields the three components in a fixed order for the value comparison.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return IPV4;
        yield return Hostname;
        yield return Port;
    }

    private static string ValidateIpv4(string ipv4)
    {
        if (_ipv4Regex.IsMatch(ipv4))
        {
            return ipv4;
        }

        throw new DeviceBadIpAddressException("IPv4 address is misformed");
    }

    /// <summary>
    /// Port is a ushort, so only 0 can fail and every value from 1 to 65535 passes.
    /// </summary>
    private static ushort ValidatePort(ushort port)
    {
        if (port > 0)
        {
            return port;
        }

        throw new DeviceBadPortException("The specified port does not correspond to a valid port number.");
    }
}
