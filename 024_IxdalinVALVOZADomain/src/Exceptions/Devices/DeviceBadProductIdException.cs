using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadProductIdException : Exception
{
    public DeviceBadProductIdException()
    {
    }

    public DeviceBadProductIdException(string message)
        : base(message)
    {
    }

    public DeviceBadProductIdException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
