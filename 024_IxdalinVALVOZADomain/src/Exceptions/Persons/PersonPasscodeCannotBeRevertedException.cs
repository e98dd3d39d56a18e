using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonPasscodeCannotBeRevertedException : Exception
{
    public PersonPasscodeCannotBeRevertedException()
    {
    }

    public PersonPasscodeCannotBeRevertedException(string message)
        : base(message)
    {
    }

    public PersonPasscodeCannotBeRevertedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
