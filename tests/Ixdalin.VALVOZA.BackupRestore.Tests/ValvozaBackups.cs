using Autofac;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Queries;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.Misc;
using Ixdalin.VALVOZA.Common.Providers;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.VALVOZA.Tests;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixdalin.VALVOZA.BackupRestore.Tests;

/// <summary>
/// VALVOZA as its Program starts it (in-process, see <see cref="ValvozaFixture"/>), whose BackupRestoreService
/// runs each backup or restore asked for and whose history event handlers write its history entry. Given
/// here: a licence (AMS would answer it; the tests begin behind the check), the version, a clock and a
/// pass-through column encryption (the real one is Windows DPAPI).
/// </summary>
public sealed class ValvozaBackups : IAsyncLifetime
{
    private readonly TaskCompletionSource _startSynchronizationEnded = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly ValvozaFixture _valvoza;

    public ValvozaBackups() => _valvoza = new ValvozaFixture
    {
        ConfigureContainer = container =>
        {
            container.RegisterInstance(new GrantedLicense()).As<ILicensingService>();
            container.RegisterInstance(Version).As<IVersionProvider>();
            container.RegisterInstance(Clock).As<IDateTimeProvider>();
            container.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
            container.RegisterInstance(new StartSynchronizationEnd(_startSynchronizationEnded)).As<INotificationHandler<SynchronizationProcessDomainEvent>>();
        },
    };

    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "valvoza-backups-" + Guid.NewGuid().ToString("N"));

    public TestVersion Version { get; } = new();

    public TestClock Clock { get; } = new();

    public ISynchronizationLock Synchronization => _valvoza.Factory.Services.GetRequiredService<ISynchronizationLock>();

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(Folder);
        await _valvoza.InitializeAsync();
        // A backup is refused while a synchronization runs, the one at start included.
        await _startSynchronizationEnded.Task.WaitAsync(TimeSpan.FromSeconds(60));
    }

    public async Task DisposeAsync()
    {
        await _valvoza.DisposeAsync();
        Directory.Delete(Folder, recursive: true);
    }

    /// <summary>One scope stands for one request of the web service.</summary>
    public ILifetimeScope BeginRequest() => _valvoza.Factory.Services.GetRequiredService<ILifetimeScope>().BeginLifetimeScope();

    public async Task<T> SendAsync<T>(IRequest<T> request)
    {
        await using var scope = BeginRequest();
        return await scope.Resolve<IMediator>().Send(request);
    }

    /// <summary>
    /// Sends a backup or restore request (as the controllers do) and waits until VALVOZA's BackupRestoreService
    /// has run it: its history entry is written and the backup/restore lock is free again.
    /// </summary>
    public async Task<BackupRestoreHistoryModel> RunAsync<T>(IRequest<T> job) where T : ResultModel
    {
        var before = (await HistoryAsync()).Select(x => x.HistoryId).ToList();
        var sent = await SendAsync(job);
        Assert.True(sent.ResultCode == ResultCode.Success, sent.Exception?.ToString());
        var backupRestoreLock = _valvoza.Factory.Services.GetRequiredService<IBackupRestoreLock>();
        for (var attempt = 0; attempt < 200; attempt++)
        {
            var entry = (await HistoryAsync()).FirstOrDefault(x => !before.Contains(x.HistoryId));
            if (entry != null && !backupRestoreLock.IsRunning)
            {
                return entry;
            }

            await Task.Delay(50);
        }

        throw new TimeoutException("VALVOZA's backup/restore service did not run the job.");
    }

    private async Task<List<BackupRestoreHistoryModel>> HistoryAsync() =>
        (await SendAsync(new GetBackupRestoreHistoryQuery(new NextCursor { PageSize = 1000 }))).Model.History;

    public sealed class TestVersion : IVersionProvider
    {
        public string Version { get; set; } = "1.5.9.0";

        public VersionModel GetVersion() => new() { Version = Version };
    }

    public sealed class TestClock : IDateTimeProvider
    {
        public DateTimeOffset Now { get; set; } = new(2026, 3, 1, 2, 0, 0, TimeSpan.Zero);

        public DateTimeOffset DateTimeOffsetUtcNow => Now;
    }

    private sealed class StartSynchronizationEnd(TaskCompletionSource ended) : INotificationHandler<SynchronizationProcessDomainEvent>
    {
        private bool _running;

        public Task Handle(SynchronizationProcessDomainEvent notification, CancellationToken cancellationToken)
        {
            if (_running && notification.ProcessState == SynchronizationProcessState.Idle)
            {
                ended.TrySetResult();
            }

            _running = notification.ProcessState == SynchronizationProcessState.InProgress;
            return Task.CompletedTask;
        }
    }
}
