using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAlreadyExistsException : Exception
{
    public DeviceAlreadyExistsException()
    {
    }

    public DeviceAlreadyExistsException(string message)
        : base(message)
    {
    }

    public DeviceAlreadyExistsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
