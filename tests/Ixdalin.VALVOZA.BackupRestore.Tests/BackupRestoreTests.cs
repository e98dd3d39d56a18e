using System.Text;
using Autofac;
using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.BackupRestore.Exceptions;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Queries;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Infrastructure.Exceptions;
using K4os.Compression.LZ4.Streams;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixdalin.VALVOZA.BackupRestore.Tests;

public sealed class BackupRestoreTests : IAsyncLifetime
{
    private const string Password = "backup-pass-1";
    private readonly ValvozaBackups _valvoza = new();

    public Task InitializeAsync() => _valvoza.InitializeAsync();

    public Task DisposeAsync() => _valvoza.DisposeAsync();

    [Fact]
    public async Task BackupIsWrittenListedDownloadedRestoredAndDeleted()
    {
        await ConfigureAsync();
        await CreatePersonAsync("Smith");
        await OnDemandBackupAsync();

        var backup = Assert.Single(Ok(await _valvoza.SendAsync(new GetBackupsQuery { NextCursor = new NextCursor() })).Model.Backups);
        Assert.Equal(("backup-2026-03-01_02_00_00.mbkp", false), (backup.Name, backup.MetaData.IsAutomaticBackup));
        var file = await File.ReadAllBytesAsync(Path.Combine(_valvoza.Folder, backup.Name));
        Assert.Equal((ulong)file.Length, backup.Size);
        Assert.Contains("\"Smith\"", DecryptedPersons(file));

        var download = await _valvoza.SendAsync(new GetBackupToDownloadQuery(backup.Name));
        Assert.Equal(file, download.Model.Content.ToArray());

        await CreatePersonAsync("Jones");
        Assert.Equal("RestoreSuccess", (await _valvoza.RunAsync(new InitOnDemandRestoreFromNameCommand(Password, backup.Name))).ActionType);
        Assert.Equal(["Smith"], await PersonLastNamesAsync());

        Ok(await _valvoza.SendAsync(new DeleteBackupCommand(backup.Name)));
        Assert.Empty(Directory.GetFiles(_valvoza.Folder));
        Assert.True((await _valvoza.SendAsync(new DeleteBackupCommand(backup.Name))).IsNotFound);
    }

    [Fact]
    public async Task HistoryIsListedAndAcknowledged()
    {
        // VALVOZA's history event handlers write an entry when a backup or restore ends.
        await ConfigureAsync();
        var name = await OnDemandBackupAsync();
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddHours(1);
        await _valvoza.RunAsync(new InitOnDemandRestoreFromNameCommand("wrong-password", name));

        var list = Ok(await _valvoza.SendAsync(new GetBackupRestoreHistoryQuery(new NextCursor()))).Model;
        Assert.Equal(2, list.TotalNumberOfRecords);
        Assert.Equal(["RestoreFailed", "OnDemandBackupSuccess"], list.History.Select(x => x.ActionType));
        Assert.Equal(2, Ok(await _valvoza.SendAsync(new GetNumberOfUnacknowledgedHistoryQuery())).Model.Count);

        var newest = list.History[0];
        Ok(await _valvoza.SendAsync(new MarkBackupRestoreHistoryAsAcknowledgedCommand(newest.HistoryId, newest.ConcurrencyToken)));
        Assert.Equal(1, Ok(await _valvoza.SendAsync(new GetNumberOfUnacknowledgedHistoryQuery())).Model.Count);

        Ok(await _valvoza.SendAsync(new MarkAllBackupRestoreHistoryAsAcknowledgedCommand()));
        Assert.Equal(0, Ok(await _valvoza.SendAsync(new GetNumberOfUnacknowledgedHistoryQuery())).Model.Count);
        Assert.All(Ok(await _valvoza.SendAsync(new GetBackupRestoreHistoryQuery(new NextCursor()))).Model.History, x => Assert.True(x.Acknowledged));
    }

    [Fact]
    public async Task RestoreWithWrongPasswordOrFromAnotherMajorVersionLeavesTheData()
    {
        await ConfigureAsync();
        await CreatePersonAsync("Smith");
        var name = await OnDemandBackupAsync();
        await CreatePersonAsync("Jones");

        var wrongPassword = await _valvoza.RunAsync(new InitOnDemandRestoreFromNameCommand("wrong-password", name));
        Assert.Equal(("RestoreFailed", "Error_AuthenticationTagMismatchException"), (wrongPassword.ActionType, wrongPassword.ErrorLocalizationKey));
        Assert.Equal(["Jones", "Smith"], await PersonLastNamesAsync());

        _valvoza.Version.Version = "2.0.0.0";
        var otherVersion = await _valvoza.RunAsync(new InitOnDemandRestoreFromNameCommand(Password, name));
        Assert.Equal(("RestoreFailed", "Error_BackupNotCompatibleWithCurrentVersion"), (otherVersion.ActionType, otherVersion.ErrorLocalizationKey));
        Assert.Equal(["Jones", "Smith"], await PersonLastNamesAsync());
    }

    [Fact]
    public async Task AutomaticBackupFollowsTheIntervalAndUploadedCopyRestoresWithTheConfiguredPassword()
    {
        await ConfigureAsync();
        await CreatePersonAsync("Smith");

        Assert.True(await AutomaticBackupAsync());
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddHours(23);
        Assert.False(await AutomaticBackupAsync());
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddHours(1);
        Assert.True(await AutomaticBackupAsync());
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddSeconds(1);
        await OnDemandBackupAsync("operator-pass");

        var automatic = Ok(await _valvoza.SendAsync(new GetBackupsQuery { NextCursor = new NextCursor(), BackupTypeFilter = new BackupTypeFilter { Automatic = true } })).Model;
        Assert.Equal(2, automatic.TotalNumberOfRecords);
        Assert.All(automatic.Backups, x => Assert.True(x.MetaData.IsAutomaticBackup));
        Assert.Single(Ok(await _valvoza.SendAsync(new GetBackupsQuery { NextCursor = new NextCursor(), BackupTypeFilter = new BackupTypeFilter { OnDemand = true } })).Model.Backups);

        await CreatePersonAsync("Jones");
        var upload = (await _valvoza.SendAsync(new GetBackupToDownloadQuery(automatic.Backups[0].Name))).Model.Content.ToArray();
        await _valvoza.RunAsync(new InitOnDemandRestoreFromFileCommand(Password, new FormFile(new MemoryStream(upload), 0, upload.Length, "backupFile", "upload.mbkp")));
        Assert.Equal(["Smith"], await PersonLastNamesAsync());
    }

    [Fact]
    public async Task RetentionPolicyDeletesOnlyBackupsOlderThanIt()
    {
        await ConfigureAsync();
        var old = await OnDemandBackupAsync();
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddHours(48);
        var recent = await OnDemandBackupAsync();
        _valvoza.Clock.Now = _valvoza.Clock.Now.AddHours(25);

        await using var scope = _valvoza.BeginRequest();
        var deleted = await scope.Resolve<IBackupService>().ApplyRetentionPolicyAsync(CancellationToken.None);

        Assert.Equal([old], deleted.Keys.Select(x => x.Name));
        Assert.Null(deleted.Values.Single());
        Assert.Equal([Path.Combine(_valvoza.Folder, recent)], Directory.GetFiles(_valvoza.Folder));
    }

    [Fact]
    public async Task OnDemandJobIsRefusedForShortPasswordOrWhileAnotherJobRuns()
    {
        await ConfigureAsync();

        var shortPassword = await _valvoza.SendAsync(new InitOnDemandBackupCommand("short"));
        Assert.IsType<BackupRestoreConfigurationBadPasswordException>(shortPassword.Exception);

        _valvoza.Synchronization.RequestSynchronization(SynchronizationMode.Automatic);
        var duringSynchronization = await _valvoza.SendAsync(new InitOnDemandBackupCommand(Password));
        Assert.IsType<SynchronizationOngoingWhenTryingStartRestoreException>(duringSynchronization.Exception);
        _valvoza.Synchronization.ReleaseSynchronization(SynchronizationMode.Automatic);

        await using var scope = _valvoza.BeginRequest();
        var running = scope.Resolve<IBackupRestoreLock>();
        await using (await running.RequestAsync(new RestoreBag { Password = Password }, CancellationToken.None))
        {
            running.UpdateCancellationToken(CancellationToken.None);
            var duringRestore = await _valvoza.SendAsync(new InitOnDemandBackupCommand(Password));
            Assert.IsType<BackupRestoreOngoingException>(duringRestore.Exception);
            var state = Ok(await _valvoza.SendAsync(new CheckBackupRestoreIsRunningQuery())).Model;
            Assert.Equal((true, BackupRestoreMode.Restore), (state.IsRunning, state.RunningMode));
            await Assert.ThrowsAsync<RestoreModeException>(() => CreatePersonAsync("Smith"));
        }

        Assert.False(Ok(await _valvoza.SendAsync(new CheckBackupRestoreIsRunningQuery())).Model.IsRunning);
    }

    [Fact]
    public async Task RestoreQueuedBehindABackupIsReportedOnlyOnceItRuns()
    {
        await using var scope = _valvoza.BeginRequest();
        var backupRestoreLock = scope.Resolve<IBackupRestoreLock>();
        var backup = await backupRestoreLock.RequestAsync(new BackupBag { Password = Password }, CancellationToken.None);
        var restore = backupRestoreLock.RequestAsync(new RestoreBag { Password = Password }, CancellationToken.None);

        var state = Ok(await _valvoza.SendAsync(new CheckBackupRestoreIsRunningQuery())).Model;
        Assert.Equal((false, true, BackupRestoreMode.Backup), (restore.IsCompleted, state.IsRunning, state.RunningMode));

        await backup.DisposeAsync();
        await using (await restore)
        {
            state = Ok(await _valvoza.SendAsync(new CheckBackupRestoreIsRunningQuery())).Model;
            Assert.Equal((true, BackupRestoreMode.Restore), (state.IsRunning, state.RunningMode));
        }
    }

    [Fact]
    public async Task ConfigurationIsRefusedForBadRetentionMissingFolderOrShortPassword()
    {
        var retention = await _valvoza.SendAsync(new UpdateBackupConfigurationCommand(Password, 24, 12, true, _valvoza.Folder, null));
        Assert.IsType<BackupRestoreConfigurationBadRetentionPolicyException>(retention.Exception);
        var folder = await _valvoza.SendAsync(new UpdateBackupConfigurationCommand(Password, 24, 72, true, Path.Combine(_valvoza.Folder, "missing"), null));
        Assert.IsType<BackupRestoreUnauthorizedAccessException>(folder.Exception);
        var password = await _valvoza.SendAsync(new UpdateBackupConfigurationCommand("short", 24, 72, true, _valvoza.Folder, null));
        Assert.IsType<BackupRestoreConfigurationBadPasswordException>(password.Exception);

        Assert.Null(Ok(await _valvoza.SendAsync(new GetBackupConfigurationQuery())).Model.ConcurrencyToken);
        await ConfigureAsync();
        var stored = Ok(await _valvoza.SendAsync(new GetBackupConfigurationQuery())).Model;
        Assert.Equal((24, 72, _valvoza.Folder), (stored.BackupInterval, stored.RetentionPolicyInterval, stored.CustomBackupFolder));
    }

    [Fact]
    public async Task ConfigurationPatchesNeedTheCurrentTokenAndTheNewPasswordKeysAutomaticBackups()
    {
        var first = (await ConfigureAsync()).Model.ConcurrencyToken;
        var patched = Ok(await _valvoza.SendAsync(new PatchBackupConfigurationCommand(12, 48, true, _valvoza.Folder, first))).Model;
        Assert.Equal((12, 48), (patched.BackupInterval, patched.RetentionPolicyInterval));
        Assert.IsType<DbUpdateConcurrencyException>((await _valvoza.SendAsync(new PatchBackupConfigurationCommand(6, 48, true, _valvoza.Folder, first))).Exception);

        Ok(await _valvoza.SendAsync(new PatchBackupConfigurationPasswordCommand("new-password-2", patched.ConcurrencyToken)));
        await CreatePersonAsync("Smith");
        Assert.True(await AutomaticBackupAsync());
        await CreatePersonAsync("Jones");

        await _valvoza.RunAsync(new InitOnDemandRestoreFromNameCommand("new-password-2", "backup-2026-03-01_02_00_00.mbkp"));
        Assert.Equal(["Smith"], await PersonLastNamesAsync());
    }

    [Fact]
    public async Task ListingSkipsUnreadableFilesAndUnknownBackupsAreNotFound()
    {
        await ConfigureAsync();
        var name = await OnDemandBackupAsync();
        await File.WriteAllTextAsync(Path.Combine(_valvoza.Folder, "backup-damaged.mbkp"), "not a backup");

        Assert.Equal([name], Ok(await _valvoza.SendAsync(new GetBackupsQuery { NextCursor = new NextCursor() })).Model.Backups.Select(x => x.Name));
        Assert.True((await _valvoza.SendAsync(new GetBackupToDownloadQuery("backup-unknown.mbkp"))).IsNotFound);
        Assert.True((await _valvoza.SendAsync(new InitOnDemandRestoreFromNameCommand(Password, "backup-unknown.mbkp"))).Exception is BackupNotFoundException);
    }

    private async Task<string> OnDemandBackupAsync(string password = Password)
    {
        Assert.Equal("OnDemandBackupSuccess", (await _valvoza.RunAsync(new InitOnDemandBackupCommand(password))).ActionType);
        return "backup-" + _valvoza.Clock.Now.ToString("yyyy-MM-dd_HH_mm_ss") + ".mbkp";
    }

    private async Task<bool> AutomaticBackupAsync()
    {
        await using var scope = _valvoza.BeginRequest();
        return await scope.Resolve<IBackupService>().AutomaticBackupAsync(CancellationToken.None);
    }

    private async Task<ResultModel<BackupConfigurationModel>> ConfigureAsync()
        => Ok(await _valvoza.SendAsync(new UpdateBackupConfigurationCommand(Password, 24, 72, true, _valvoza.Folder, null)));

    private static T Ok<T>(T result) where T : ResultModel
    {
        Assert.True(result.ResultCode == ResultCode.Success, result.Exception?.ToString());
        return result;
    }

    private async Task CreatePersonAsync(string lastName)
    {
        await using var scope = _valvoza.BeginRequest();
        await scope.Resolve<IPersonService>().CreateAsync(new PersonName("Ann", lastName), effectivateChanges: true);
    }

    private async Task<List<string>> PersonLastNamesAsync()
    {
        await using var scope = _valvoza.BeginRequest();
        return await scope.Resolve<IPersonRepository>().AllPersons.Select(x => x.Name.LastName).OrderBy(x => x).ToListAsync();
    }

    /// <summary>
    /// Reads the file's data part (after the header delimiter) as the format is: AES-GCM with the hashed
    /// password around a JSON object whose sections are LZ4 frames in Base64.
    /// </summary>
    private string DecryptedPersons(byte[] file)
    {
        using var scope = _valvoza.BeginRequest();
        var delimiter = Encoding.UTF8.GetBytes("[B!\\//@@~Dº]");
        var start = file.AsSpan().IndexOf(delimiter) + delimiter.Length;
        var json = scope.Resolve<IEncryption>().DecryptWithAuthentication(scope.Resolve<IHashing>().DeterministicHash(Password), file[start..]);
        var persons = Convert.FromBase64String((string)JObject.Parse(Encoding.UTF8.GetString(json))["Persons"]);
        Assert.Equal([0x04, 0x22, 0x4D, 0x18], persons[..4]);
        using var lz4 = LZ4Stream.Decode(new MemoryStream(persons));
        using var reader = new StreamReader(lz4);
        return reader.ReadToEnd();
    }
}
