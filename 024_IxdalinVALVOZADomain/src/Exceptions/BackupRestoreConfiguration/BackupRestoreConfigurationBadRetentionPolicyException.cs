using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class BackupRestoreConfigurationBadRetentionPolicyException : Exception
{
    public BackupRestoreConfigurationBadRetentionPolicyException()
    {
    }

    public BackupRestoreConfigurationBadRetentionPolicyException(string message)
        : base(message)
    {
    }

    public BackupRestoreConfigurationBadRetentionPolicyException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
