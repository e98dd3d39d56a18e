using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessBadAccessTypeException : Exception
{
    public PersonAccessBadAccessTypeException()
    {
    }

    public PersonAccessBadAccessTypeException(string message)
        : base(message)
    {
    }

    public PersonAccessBadAccessTypeException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
