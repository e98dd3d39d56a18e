using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceNotAvailableException : Exception
{
    public DeviceNotAvailableException()
    {
    }

    public DeviceNotAvailableException(string message)
        : base(message)
    {
    }

    public DeviceNotAvailableException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
