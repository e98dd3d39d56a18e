using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadThumbprintException : Exception
{
    public DeviceBadThumbprintException()
    {
    }

    public DeviceBadThumbprintException(string message)
        : base(message)
    {
    }

    public DeviceBadThumbprintException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
