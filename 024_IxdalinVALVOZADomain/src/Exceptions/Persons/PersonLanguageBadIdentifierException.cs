using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonLanguageBadIdentifierException : Exception
{
    public PersonLanguageBadIdentifierException()
    {
    }

    public PersonLanguageBadIdentifierException(string message)
        : base(message)
    {
    }

    public PersonLanguageBadIdentifierException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
