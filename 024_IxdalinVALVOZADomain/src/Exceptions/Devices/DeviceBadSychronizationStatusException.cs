using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadSychronizationStatusException : Exception
{
    public DeviceBadSychronizationStatusException()
    {
    }

    public DeviceBadSychronizationStatusException(string message)
        : base(message)
    {
    }

    public DeviceBadSychronizationStatusException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
