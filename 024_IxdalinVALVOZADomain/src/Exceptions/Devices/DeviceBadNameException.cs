using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadNameException : Exception
{
    public DeviceBadNameException()
    {
    }

    public DeviceBadNameException(string message)
        : base(message)
    {
    }

    public DeviceBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
