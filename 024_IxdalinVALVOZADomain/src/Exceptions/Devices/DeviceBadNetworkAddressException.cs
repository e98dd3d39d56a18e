using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadNetworkAddressException : Exception
{
    public DeviceBadNetworkAddressException()
    {
    }

    public DeviceBadNetworkAddressException(string message)
        : base(message)
    {
    }

    public DeviceBadNetworkAddressException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
