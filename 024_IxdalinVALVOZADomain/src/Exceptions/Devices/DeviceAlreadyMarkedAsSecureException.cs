using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAlreadyMarkedAsSecureException : Exception
{
    public DeviceAlreadyMarkedAsSecureException()
    {
    }

    public DeviceAlreadyMarkedAsSecureException(string message)
        : base(message)
    {
    }

    public DeviceAlreadyMarkedAsSecureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
