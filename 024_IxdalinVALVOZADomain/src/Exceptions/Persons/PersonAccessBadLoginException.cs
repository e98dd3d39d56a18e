using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessBadLoginException : Exception
{
    public PersonAccessBadLoginException()
    {
    }

    public PersonAccessBadLoginException(string message)
        : base(message)
    {
    }

    public PersonAccessBadLoginException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
