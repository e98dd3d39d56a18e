using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyBadTokenException : Exception
{
    public PersonSmartKeyBadTokenException()
    {
    }

    public PersonSmartKeyBadTokenException(string message)
        : base(message)
    {
    }

    public PersonSmartKeyBadTokenException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
