using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadPasswordException : Exception
{
    public DeviceBadPasswordException()
    {
    }

    public DeviceBadPasswordException(string message)
        : base(message)
    {
    }

    public DeviceBadPasswordException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
