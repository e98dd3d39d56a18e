using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.Models;
using Xunit;

namespace Ixdalin.VALVOZA.Domain.Tests;

public sealed class SettingsRulesTests
{
    [Fact]
    public void RangeCoversItsEndsOrOneId()
    {
        Assert.Equal<uint>([20, 21, 22], new MultiUserRange(20, 22).GetRange());
        Assert.Equal<uint>([7], new MultiUserRange(7, null).GetRange());
    }

    [Fact]
    public void BackupsAreKeptAtLeastOneIntervalAndTheFolderDefaultsWhenNotCustom()
    {
        Assert.Throws<BackupRestoreConfigurationBadRetentionPolicyException>(() => new BackupConfiguration("Backup-pass1", 24, 12, false, null));
        Assert.False(BackupConfiguration.ValidateUnhashedPassword("short"));
        Assert.True(BackupConfiguration.ValidateUnhashedPassword("Backup-pass1"));

        var custom = new BackupConfiguration("Backup-pass1", 24, 24, true, "/srv/backups");
        custom.SetDefaultBackupFolderValue();
        Assert.Equal("/srv/backups", custom.CustomBackupFolder);

        var standard = new BackupConfiguration("Backup-pass1", 24, 24, false, null);
        standard.SetDefaultBackupFolderValue();
        Assert.Equal(BackupConfiguration.DefaultBackupFolder, standard.CustomBackupFolder);
        standard.CleanBackupFolderIfDefaultValue();
        Assert.Equal(string.Empty, standard.CustomBackupFolder);
    }
}
