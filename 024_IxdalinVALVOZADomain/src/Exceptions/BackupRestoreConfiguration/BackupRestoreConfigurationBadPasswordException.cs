using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class BackupRestoreConfigurationBadPasswordException : Exception
{
    public BackupRestoreConfigurationBadPasswordException()
    {
    }

    public BackupRestoreConfigurationBadPasswordException(string message)
        : base(message)
    {
    }

    public BackupRestoreConfigurationBadPasswordException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
