using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonLanguageBadNameException : Exception
{
    public PersonLanguageBadNameException()
    {
    }

    public PersonLanguageBadNameException(string message)
        : base(message)
    {
    }

    public PersonLanguageBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
