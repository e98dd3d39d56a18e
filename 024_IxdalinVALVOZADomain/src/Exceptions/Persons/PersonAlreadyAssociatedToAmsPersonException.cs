using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAlreadyAssociatedToAmsPersonException : Exception
{
    public PersonAlreadyAssociatedToAmsPersonException()
    {
    }

    public PersonAlreadyAssociatedToAmsPersonException(string message)
        : base(message)
    {
    }

    public PersonAlreadyAssociatedToAmsPersonException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
