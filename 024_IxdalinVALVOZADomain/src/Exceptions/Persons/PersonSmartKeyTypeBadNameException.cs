using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyTypeBadNameException : Exception
{
    public PersonSmartKeyTypeBadNameException()
    {
    }

    public PersonSmartKeyTypeBadNameException(string message)
        : base(message)
    {
    }

    public PersonSmartKeyTypeBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
