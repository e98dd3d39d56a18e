using Autofac;
using Autofac.Extensions.DependencyInjection;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Models.Misc;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Providers;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MediatR;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Tests;

/// <summary>
/// VALVOZA's back end as its start (020) joins backup/restore: Autofac with the domain, infrastructure,
/// backup/restore and common modules, MediatR, the AutoMapper profile, the authorization client, over an
/// in-memory SQLite database. The host's parts are given here: a licence (AMS would answer it; the tests
/// begin behind the check), the version, a clock, no synchronization running, a pass-through column
/// encryption (the real one is Windows DPAPI), an exception translator, and <see cref="RunNextAsync"/>, which does for one request
/// what VALVOZA's background BackupRestoreService does for each.
/// </summary>
public sealed class ValvozaBackups : IDisposable
{
    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private readonly AutofacServiceProvider _services;

    public ValvozaBackups()
    {
        _connection.Open();
        Directory.CreateDirectory(Folder);

        var services = new ServiceCollection();
        services.AddLogging();
        services.AddHttpContextAccessor();
        services.AddMemoryCache();
        services.AddAutoMapper(typeof(BackupRestoreProfile));
        services.AddDbContext<VALVOZAContext>(options => options.UseSqlite(_connection));

        var builder = new ContainerBuilder();
        builder.Populate(services);
        builder.RegisterAssemblyTypes(typeof(IMediator).Assembly).AsImplementedInterfaces();
        builder.AddAmsAuthorizations();
        builder.RegisterModule<DomainModule>();
        builder.RegisterModule<InfrastructureModule>();
        builder.RegisterModule<BackupRestoreModule>();
        builder.RegisterModule<CommonModule>();
        builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();
        builder.RegisterInstance(License).As<ILicensingService>();
        builder.RegisterInstance(Version).As<IVersionProvider>();
        builder.RegisterInstance(Clock).As<IDateTimeProvider>();
        builder.RegisterInstance(Synchronization).As<ISynchronizationLock>();
        builder.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
        builder.RegisterInstance(new MessageTranslator()).As<IExceptionTranslator>();
        _services = new AutofacServiceProvider(builder.Build());

        using var scope = BeginRequest();
        scope.Resolve<VALVOZAContext>().Database.EnsureCreated();
    }

    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "valvoza-backups-" + Guid.NewGuid().ToString("N"));

    public TestVersion Version { get; } = new();

    public TestClock Clock { get; } = new();

    public NoSynchronization Synchronization { get; } = new();

    private TestLicense License { get; } = new();

    /// <summary>One scope stands for one request of the web service.</summary>
    public ILifetimeScope BeginRequest() => _services.LifetimeScope.BeginLifetimeScope();

    public async Task<T> SendAsync<T>(IRequest<T> request)
    {
        await using var scope = BeginRequest();
        return await scope.Resolve<IMediator>().Send(request);
    }

    /// <summary>
    /// Takes the request that a command handed to the notifier and runs it as VALVOZA's BackupRestoreService
    /// does: checked by the action starter, under the backup/restore lock, with the lock's cancellation token.
    /// </summary>
    public async Task RunNextAsync()
    {
        var root = _services.LifetimeScope;
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        var bag = await root.Resolve<IBackupRestoreNotifier>().WaitAsync(timeout.Token);
        await root.Resolve<IActionStarterFacade>().ValidateBackupRestoreAsync(bag, timeout.Token);
        var backupRestoreLock = root.Resolve<IBackupRestoreLock>();
        var state = root.Resolve<IBackupRestoreState>();
        try
        {
            await using var releaser = await backupRestoreLock.RequestAsync(bag, timeout.Token);
            backupRestoreLock.UpdateCancellationToken(timeout.Token);
            await using var scope = BeginRequest();
            if (bag is BackupBag backup)
            {
                state.Update(BackupRestoreMode.OnDemandBackup);
                await scope.Resolve<IBackupService>().OnDemandBackupAsync(backup.Password, backup.UserContext?.UserName ?? string.Empty, backupRestoreLock.CancellationToken);
            }
            else if (bag is RestoreBag restore)
            {
                state.Update(BackupRestoreMode.Restore);
                await scope.Resolve<IRestoreService>().RestoreAsync(restore.Password, restore.BackupFile, backupRestoreLock.CancellationToken);
            }
        }
        finally
        {
            state.Clear();
        }
    }

    public void Dispose()
    {
        _services.Dispose();
        _connection.Dispose();
        Directory.Delete(Folder, recursive: true);
    }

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

    public sealed class NoSynchronization : ISynchronizationLock
    {
        public bool IsSynchronizationRunning { get; set; }

        public CancellationToken CancellationToken => CancellationToken.None;

        public Task ListenToOnDemandSynchronizationAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public void RequestSynchronization(SynchronizationMode mode) => IsSynchronizationRunning = true;

        public void ReleaseSynchronization(SynchronizationMode mode) => IsSynchronizationRunning = false;

        public (bool CanStart, TimeSpan? Delay) CanStartSynchronization(SynchronizationMode mode) => (!IsSynchronizationRunning, null);

        public void UpdateCancellationToken(CancellationToken cancellationToken)
        {
        }

        public void CancelSynchronization(TimeSpan? delay = null)
        {
        }

        public void Dispose()
        {
        }
    }

    private sealed class TestLicense : ILicensingService
    {
        public Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new LicenseModel { HasLicense = true, NumberOfDevices = 10, NumberOfUsers = 10 });
    }

    /// <summary>VALVOZA's own translator turns exceptions into operator texts; here the message is kept.</summary>
    private sealed class MessageTranslator : IExceptionTranslator
    {
        public string GetTranslationResourceKey(Exception exception) => exception.GetType().Name;

        public string Translate(Exception exception) => exception.Message;
    }

    private sealed class PassThroughEncryption : IEncryptionProvider
    {
        public string Encrypt(string dataToEncrypt) => dataToEncrypt;

        public string Decrypt(string dataToDecrypt) => dataToDecrypt;
    }
}
