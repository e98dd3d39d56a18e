using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNameBadLastnameException : Exception
{
    public PersonNameBadLastnameException()
    {
    }

    public PersonNameBadLastnameException(string message)
        : base(message)
    {
    }

    public PersonNameBadLastnameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
