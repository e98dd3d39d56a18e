using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonNotFoundInAmsException : Exception
{
    public PersonNotFoundInAmsException()
    {
    }

    public PersonNotFoundInAmsException(string message)
        : base(message)
    {
    }

    public PersonNotFoundInAmsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
