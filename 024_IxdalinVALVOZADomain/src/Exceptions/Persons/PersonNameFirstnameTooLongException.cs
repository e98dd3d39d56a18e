using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameFirstnameTooLongException : Exception
{
    public PersonNameFirstnameTooLongException()
    {
    }

    public PersonNameFirstnameTooLongException(string message)
        : base(message)
    {
    }

    public PersonNameFirstnameTooLongException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
