/*
 * Decides whether a backup can be restored by comparing major versions, the text before the first
 * '.', of the running system and of the backup. For example, "3.2.1" and "3.0" match, while "4.0"
 * and "3.9" do not. If either major part is null or not numeric, the method throws instead of
 * returning false.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Providers;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

internal sealed class VersionCompatibilityChecker : IVersionCompatibilityChecker
{
    private readonly IVersionProvider _versionProvider;

    public VersionCompatibilityChecker(IVersionProvider versionProvider)
    {
        _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
    }

    public bool IsBackupRestorable(BackupData backupData)
    {
        ArgumentNullException.ThrowIfNull(backupData);

        string currentVersion = _versionProvider.GetVersion().Version;

        if (!int.TryParse(currentVersion?.Split(".").FirstOrDefault(), out int currentMajor))
        {
            throw new InvalidOperationException("Unable to determine major version from current running system");
        }

        string backupVersion = backupData.Version;

        if (!int.TryParse(backupVersion?.Split(".").FirstOrDefault(), out int backupMajor))
        {
            throw new InvalidOperationException("Unable to determine major version from backup metadata");
        }

        return currentMajor == backupMajor;
    }
}
