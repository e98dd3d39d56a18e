using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonPasscodeBadPasscodeException : Exception
{
    public PersonPasscodeBadPasscodeException()
    {
    }

    public PersonPasscodeBadPasscodeException(string message)
        : base(message)
    {
    }

    public PersonPasscodeBadPasscodeException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
