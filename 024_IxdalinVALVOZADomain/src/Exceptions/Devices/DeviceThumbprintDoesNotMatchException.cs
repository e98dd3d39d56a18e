using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceThumbprintDoesNotMatchException : Exception
{
    public DeviceThumbprintDoesNotMatchException()
    {
    }

    public DeviceThumbprintDoesNotMatchException(string message)
        : base(message)
    {
    }

    public DeviceThumbprintDoesNotMatchException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
