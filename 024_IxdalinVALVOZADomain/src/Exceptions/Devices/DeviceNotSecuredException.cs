using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceNotSecuredException : Exception
{
    public DeviceNotSecuredException()
    {
    }

    public DeviceNotSecuredException(string message)
        : base(message)
    {
    }

    public DeviceNotSecuredException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
