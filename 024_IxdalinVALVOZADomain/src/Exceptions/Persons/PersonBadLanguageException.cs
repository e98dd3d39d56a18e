using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonBadLanguageException : Exception
{
    public PersonBadLanguageException()
    {
    }

    public PersonBadLanguageException(string message)
        : base(message)
    {
    }

    public PersonBadLanguageException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
