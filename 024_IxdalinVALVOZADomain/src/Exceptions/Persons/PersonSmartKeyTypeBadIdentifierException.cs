using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyTypeBadIdentifierException : Exception
{
    public PersonSmartKeyTypeBadIdentifierException()
    {
    }

    public PersonSmartKeyTypeBadIdentifierException(string message)
        : base(message)
    {
    }

    public PersonSmartKeyTypeBadIdentifierException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
