using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class BackupRestoreConfigurationNotFoundException : Exception
{
    public BackupRestoreConfigurationNotFoundException()
    {
    }

    public BackupRestoreConfigurationNotFoundException(string message)
        : base(message)
    {
    }

    public BackupRestoreConfigurationNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
