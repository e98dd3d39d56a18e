using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameBadFirstnameException : Exception
{
    public PersonNameBadFirstnameException()
    {
    }

    public PersonNameBadFirstnameException(string message)
        : base(message)
    {
    }

    public PersonNameBadFirstnameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
