using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameLastnameTooLongException : Exception
{
    public PersonNameLastnameTooLongException()
    {
    }

    public PersonNameLastnameTooLongException(string message)
        : base(message)
    {
    }

    public PersonNameLastnameTooLongException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
