using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceFailedToRequestSerialNumberException : Exception
{
    public DeviceFailedToRequestSerialNumberException()
    {
    }

    public DeviceFailedToRequestSerialNumberException(string message)
        : base(message)
    {
    }

    public DeviceFailedToRequestSerialNumberException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
