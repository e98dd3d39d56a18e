using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.SmartKeyProfiles;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class SmartKeyProfileBadNameException : Exception
{
    public SmartKeyProfileBadNameException()
    {
    }

    public SmartKeyProfileBadNameException(string message)
        : base(message)
    {
    }

    public SmartKeyProfileBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
