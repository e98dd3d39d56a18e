using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceWithSameNetworkAddressAlreadyExistsException : Exception
{
    public DeviceWithSameNetworkAddressAlreadyExistsException()
    {
    }

    public DeviceWithSameNetworkAddressAlreadyExistsException(string message)
        : base(message)
    {
    }

    public DeviceWithSameNetworkAddressAlreadyExistsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
