using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameLastnameInvalidCharException : Exception
{
    public PersonNameLastnameInvalidCharException()
    {
    }

    public PersonNameLastnameInvalidCharException(string message)
        : base(message)
    {
    }

    public PersonNameLastnameInvalidCharException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
