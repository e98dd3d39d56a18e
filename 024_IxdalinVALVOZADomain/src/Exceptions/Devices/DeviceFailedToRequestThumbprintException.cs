using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceFailedToRequestThumbprintException : Exception
{
    public DeviceFailedToRequestThumbprintException()
    {
    }

    public DeviceFailedToRequestThumbprintException(string message)
        : base(message)
    {
    }

    public DeviceFailedToRequestThumbprintException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
