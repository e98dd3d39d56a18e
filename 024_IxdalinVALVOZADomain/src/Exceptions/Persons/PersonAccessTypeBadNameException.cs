using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessTypeBadNameException : Exception
{
    public PersonAccessTypeBadNameException()
    {
    }

    public PersonAccessTypeBadNameException(string message)
        : base(message)
    {
    }

    public PersonAccessTypeBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
