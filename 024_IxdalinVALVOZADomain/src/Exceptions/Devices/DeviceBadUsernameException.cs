using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadUsernameException : Exception
{
    public DeviceBadUsernameException()
    {
    }

    public DeviceBadUsernameException(string message)
        : base(message)
    {
    }

    public DeviceBadUsernameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
