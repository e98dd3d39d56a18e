using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessRequiresAnEndDateException : Exception
{
    public PersonAccessRequiresAnEndDateException()
    {
    }

    public PersonAccessRequiresAnEndDateException(string message)
        : base(message)
    {
    }

    public PersonAccessRequiresAnEndDateException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
