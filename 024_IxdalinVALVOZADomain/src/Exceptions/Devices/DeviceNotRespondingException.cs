using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceNotRespondingException : Exception
{
    public DeviceNotRespondingException()
    {
    }

    public DeviceNotRespondingException(string message)
        : base(message)
    {
    }

    public DeviceNotRespondingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
