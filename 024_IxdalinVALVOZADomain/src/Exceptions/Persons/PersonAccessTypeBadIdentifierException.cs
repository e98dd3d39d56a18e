using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessTypeBadIdentifierException : Exception
{
    public PersonAccessTypeBadIdentifierException()
    {
    }

    public PersonAccessTypeBadIdentifierException(string message)
        : base(message)
    {
    }

    public PersonAccessTypeBadIdentifierException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
