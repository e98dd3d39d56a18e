using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadIpAddressException : Exception
{
    public DeviceBadIpAddressException()
    {
    }

    public DeviceBadIpAddressException(string message)
        : base(message)
    {
    }

    public DeviceBadIpAddressException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
