using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonToSyncNoEntryForPersonExistsException : Exception
{
    public PersonToSyncNoEntryForPersonExistsException()
    {
    }

    public PersonToSyncNoEntryForPersonExistsException(string message)
        : base(message)
    {
    }

    public PersonToSyncNoEntryForPersonExistsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
