using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonLoginCannotBeChangedException : Exception
{
    public PersonLoginCannotBeChangedException()
    {
    }

    public PersonLoginCannotBeChangedException(string message)
        : base(message)
    {
    }

    public PersonLoginCannotBeChangedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
