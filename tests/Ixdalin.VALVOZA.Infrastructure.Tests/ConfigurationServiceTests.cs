using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

/// <summary>
/// The settings kept as configuration rows: multi-user ranges, synchronization and backup
/// settings, each written with the concurrency token read before.
/// </summary>
public sealed class ConfigurationServiceTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task NewRangesRemovePersonsOnTheWrongSide()
    {
        await CreatePersonAsync("Outside", "010", isMultiDeviceUser: true);
        await CreatePersonAsync("Inside", "021", isMultiDeviceUser: true);
        await CreatePersonAsync("Local", "025", isMultiDeviceUser: false);

        var (result, _) = await UpdateRangesAsync([new MultiUserRange(20, 30)], []);

        Assert.True(result.Successful);
        using var scope = _database.BeginRequest();
        Assert.Equal(["Inside"], await scope.Resolve<IPersonRepository>().AllPersons.Select(x => x.Name.LastName).ToListAsync());
        var (ranges, _) = await scope.Resolve<IMultiUserRangesService>().GetAsync(CancellationToken.None);
        Assert.Equal<uint>([20, 30], [ranges.Single().InitialValue, ranges.Single().FinalValue!.Value]);
    }

    [Fact]
    public async Task RangesWrittenWithAStaleTokenAreRefused()
    {
        var (_, first) = await UpdateRangesAsync([new MultiUserRange(20, 30)], []);
        var (second, _) = await UpdateRangesAsync([new MultiUserRange(20, 40)], first);
        var (stale, _) = await UpdateRangesAsync([new MultiUserRange(50, null)], first);

        Assert.True(second.Successful);
        Assert.False(stale.Successful);
        Assert.Equal(409, stale.Error!.Code);
    }

    [Fact]
    public async Task LoginsMustFitTheUserKind()
    {
        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IMultiUserRangesService>();
            Assert.False(await service.IsLoginInRangeAsync("007", true, CancellationToken.None));
            Assert.True(await service.IsLoginInRangeAsync("007", false, CancellationToken.None));
            Assert.False(await service.IsLoginInRangeAsync("004", false, CancellationToken.None));
        }

        await UpdateRangesAsync([new MultiUserRange(5, 10)], []);

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IMultiUserRangesService>();
            Assert.True(await service.IsLoginInRangeAsync("007", true, CancellationToken.None));
            Assert.False(await service.IsLoginInRangeAsync("007", false, CancellationToken.None));
        }
    }

    [Fact]
    public async Task SynchronizationSettingsStartWithDefaultsAndKeepTheLastSavedOnes()
    {
        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<ISynchronizationConfigurationService>();
            var (defaults, token) = await service.GetAsync(CancellationToken.None);
            Assert.Equal((60u, 30u), (defaults.SynchronizationInterval, defaults.DeviceMaxResponseTime));

            var (saved, newToken) = await service.UpdateAsync(new SynchronizationConfiguration(15, 10), token, CancellationToken.None);
            Assert.True(saved.Successful);

            var (stale, _) = await service.UpdateAsync(new SynchronizationConfiguration(99, 99), token, CancellationToken.None);
            Assert.False(stale.Successful);
            Assert.NotEqual(token, newToken);
        }

        using (var scope = _database.BeginRequest())
        {
            var (current, _) = await scope.Resolve<ISynchronizationConfigurationService>().GetAsync(CancellationToken.None);
            Assert.Equal((15u, 10u), (current.SynchronizationInterval, current.DeviceMaxResponseTime));
        }
    }

    [Fact]
    public async Task BackupSettingsKeepThePasswordHashAndHideTheDefaultFolder()
    {
        using var scope = _database.BeginRequest();
        var service = scope.Resolve<IBackupRestoreConfigurationService>();
        await Assert.ThrowsAsync<BackupRestoreConfigurationNotFoundException>(() => service.GetAsync(CancellationToken.None));

        var (_, token) = await service.UpdateAsync(new BackupConfiguration("Backup-pass1", 24, 72, false, null), [], CancellationToken.None);
        var (patched, _) = await service.UpdateAsync(false, null!, 12, 48, token, CancellationToken.None);

        var (stored, _) = await service.GetAsync(CancellationToken.None);
        var (exposed, _) = await service.GetAsync(CancellationToken.None, exposeDefaultBackupFolderValue: true);
        Assert.Equal((12, 48), (stored.BackupInterval, stored.RetentionPolicyInterval));
        Assert.NotEqual("Backup-pass1", stored.Password);
        Assert.Equal(stored.Password, patched.Password);
        Assert.Equal(string.Empty, stored.CustomBackupFolder);
        Assert.Equal(BackupConfiguration.DefaultBackupFolder, exposed.CustomBackupFolder);
    }

    [Fact]
    public async Task BackupSettingsRefuseAShortPassword()
    {
        using var scope = _database.BeginRequest();
        var service = scope.Resolve<IBackupRestoreConfigurationService>();

        await Assert.ThrowsAsync<BackupRestoreConfigurationBadPasswordException>(
            () => service.UpdateAsync(new BackupConfiguration("short", 24, 72, false, null), [], CancellationToken.None));
    }

    private async Task<(DomainResponse, byte[])> UpdateRangesAsync(IEnumerable<MultiUserRange> ranges, byte[] token)
    {
        using var scope = _database.BeginRequest();
        return await scope.Resolve<IMultiUserRangesService>().UpdateAsync(ranges, token, CancellationToken.None);
    }

    private async Task CreatePersonAsync(string lastName, string loginId, bool isMultiDeviceUser)
    {
        using var scope = _database.BeginRequest();
        var access = new PersonAccess(DateTime.UtcNow, null, true, false, false, loginId, PersonAccessType.UserStandard);
        await scope.Resolve<IPersonService>().CreateAsync(new PersonName(lastName), isMultiDeviceUser: isMultiDeviceUser, personAccess: access, effectivateChanges: true);
    }
}
