using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceThumbprintMissingException : Exception
{
    public DeviceThumbprintMissingException()
    {
    }

    public DeviceThumbprintMissingException(string message)
        : base(message)
    {
    }

    public DeviceThumbprintMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
