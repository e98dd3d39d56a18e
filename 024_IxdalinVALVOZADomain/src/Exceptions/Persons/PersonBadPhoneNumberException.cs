using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonBadPhoneNumberException : Exception
{
    public PersonBadPhoneNumberException()
    {
    }

    public PersonBadPhoneNumberException(string message)
        : base(message)
    {
    }

    public PersonBadPhoneNumberException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
