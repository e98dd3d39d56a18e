using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadPortException : Exception
{
    public DeviceBadPortException()
    {
    }

    public DeviceBadPortException(string message)
        : base(message)
    {
    }

    public DeviceBadPortException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
