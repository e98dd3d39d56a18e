using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonDeleteInAmsException : Exception
{
    public PersonDeleteInAmsException()
    {
    }

    public PersonDeleteInAmsException(string message)
        : base(message)
    {
    }

    public PersonDeleteInAmsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
