using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyRequiresSmartKeyProfileException : Exception
{
    public PersonSmartKeyRequiresSmartKeyProfileException()
    {
    }

    public PersonSmartKeyRequiresSmartKeyProfileException(string message)
        : base(message)
    {
    }

    public PersonSmartKeyRequiresSmartKeyProfileException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
