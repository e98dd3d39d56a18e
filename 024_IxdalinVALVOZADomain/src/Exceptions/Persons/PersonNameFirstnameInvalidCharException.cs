using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameFirstnameInvalidCharException : Exception
{
    public PersonNameFirstnameInvalidCharException()
    {
    }

    public PersonNameFirstnameInvalidCharException(string message)
        : base(message)
    {
    }

    public PersonNameFirstnameInvalidCharException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
