using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessDoesNotAcceptAnEndDateException : Exception
{
    public PersonAccessDoesNotAcceptAnEndDateException()
    {
    }

    public PersonAccessDoesNotAcceptAnEndDateException(string message)
        : base(message)
    {
    }

    public PersonAccessDoesNotAcceptAnEndDateException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
