using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonAccessCannotBeRevertedException : Exception
{
    public PersonAccessCannotBeRevertedException()
    {
    }

    public PersonAccessCannotBeRevertedException(string message)
        : base(message)
    {
    }

    public PersonAccessCannotBeRevertedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
