using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.AccessProfiles;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class AccessProfileBadNameException : Exception
{
    public AccessProfileBadNameException()
    {
    }

    public AccessProfileBadNameException(string message)
        : base(message)
    {
    }

    public AccessProfileBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
