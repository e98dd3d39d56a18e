using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonBadNameException : Exception
{
    public PersonBadNameException()
    {
    }

    public PersonBadNameException(string message)
        : base(message)
    {
    }

    public PersonBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
