using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonBadAceIdentifierException : Exception
{
    public PersonBadAceIdentifierException()
    {
    }

    public PersonBadAceIdentifierException(string message)
        : base(message)
    {
    }

    public PersonBadAceIdentifierException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
