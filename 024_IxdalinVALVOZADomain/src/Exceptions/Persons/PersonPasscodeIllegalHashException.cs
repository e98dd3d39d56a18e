using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonPasscodeIllegalHashException : Exception
{
    public PersonPasscodeIllegalHashException()
    {
    }

    public PersonPasscodeIllegalHashException(string message)
        : base(message)
    {
    }

    public PersonPasscodeIllegalHashException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
