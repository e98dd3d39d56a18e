using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceSerialNumberDoesNotMatchException : Exception
{
    public DeviceSerialNumberDoesNotMatchException()
    {
    }

    public DeviceSerialNumberDoesNotMatchException(string message)
        : base(message)
    {
    }

    public DeviceSerialNumberDoesNotMatchException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
