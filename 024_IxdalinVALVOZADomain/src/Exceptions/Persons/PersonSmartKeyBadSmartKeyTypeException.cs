using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyBadSmartKeyTypeException : Exception
{
    public PersonSmartKeyBadSmartKeyTypeException()
    {
    }

    public PersonSmartKeyBadSmartKeyTypeException(string message)
        : base(message)
    {
    }

    public PersonSmartKeyBadSmartKeyTypeException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
