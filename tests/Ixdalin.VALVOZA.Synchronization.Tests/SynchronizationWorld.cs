using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.VALVOZA.Synchronization.Commands;
using SynchronizationContext = Ixdalin.VALVOZA.Synchronization.Models.Synchronization.SynchronizationContext;
using Ixdalin.VALVOZA.Synchronization.Services;
using Ixdalin.VALVOZA.Tests;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Stubs.AmsResponder;
using Stubs.Map5000Panel;
using Xunit;

namespace Ixdalin.VALVOZA.Synchronization.Tests;

/// <summary>
/// VALVOZA as its Program starts it (in-process, see <see cref="ValvozaFixture"/>: SQLite, RabbitMQ, AMS stand-in),
/// with a MAP5000 panel = stubs/Map5000Panel on a free port of 127.0.0.1. Its background service synchronizes
/// once at start and then on each on-demand request. Given here: a licence (tests begin behind the licence
/// check; AMS refuses), pass-through column encryption (the real one is Windows DPAPI), the end of each
/// round (from the process state VALVOZA publishes) and a hook that runs while a round builds its context.
/// </summary>
public sealed class SynchronizationWorld(int cooldownInMinutes = 0) : IAsyncLifetime
{
    public const string PanelUser = "installer";
    public const string PanelPassword = "Panel-Pass1234";

    private readonly SemaphoreSlim _roundsEnded = new(0);
    private ValvozaFixture _valvoza = null!;
    private Func<Task>? _whileRunning;

    public WebApplication Panel { get; private set; } = null!;

    public PanelState PanelState => Map5000PanelHost.State(Panel);

    public AmsResponder Ams => _valvoza.Ams;

    /// <summary>When set, linking a person to a panel device fails with it (e.g. the database is unavailable).</summary>
    public Exception? PanelLinkFailure { get; set; }

    /// <summary>Warnings and errors that VALVOZA's code logged (its handlers log and swallow most failures).</summary>
    public System.Collections.Concurrent.ConcurrentQueue<string> Problems { get; } = new();

    public async Task InitializeAsync()
    {
        Panel = Map5000PanelHost.Create(new[]
        {
            "--Urls=https://127.0.0.1:0", $"--Username={PanelUser}", $"--Password={PanelPassword}", "--SerialNumber=SN-4711",
            "--AccessModels:0:accessModelID=Staff", "--AccessModels:0:accessProfileLevel=3", "--SmartkeyModels:0=Standard",
        });
        await Panel.StartAsync();

        _valvoza = new ValvozaFixture { Configure = Configure, ConfigureContainer = ConfigureContainer };
        await _valvoza.InitializeAsync();
        await WaitForRoundAsync(); // the one at start
    }

    private void Configure(IWebHostBuilder builder)
    {
        builder.UseSetting("SynchronizationOptions:CooldownPeriodInMinutes", cooldownInMinutes.ToString());
        builder.UseSetting("PanelOptions:CallRateDelayInMs", "0");
        builder.ConfigureTestServices(services => services.AddSingleton<ILoggerFactory>(new LoggerFactory([new ProblemLog(Problems)])));
    }

    private void ConfigureContainer(ContainerBuilder container)
    {
        container.RegisterInstance(new GrantedLicense()).As<ILicensingService>();
        container.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
        container.RegisterInstance(new RoundEnd(_roundsEnded)).As<INotificationHandler<SynchronizationProcessDomainEvent>>();
        container.RegisterDecorator<ISynchronizationContextBuilder>((_, _, inner) => new WhileRunning(inner, () => _whileRunning?.Invoke() ?? Task.CompletedTask));
        container.RegisterDecorator<IDeviceAssignmentService>((_, _, inner) => new FailingPanelLinks(inner, () => PanelLinkFailure));
    }

    public async Task DisposeAsync()
    {
        await _valvoza.DisposeAsync();
        await Panel.StopAsync();
        await Panel.DisposeAsync();
    }

    /// <summary>One scope stands for one request of the web service.</summary>
    public ILifetimeScope BeginRequest() => _valvoza.Factory.Services.GetRequiredService<ILifetimeScope>().BeginLifetimeScope();

    public Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request)
    {
        using var scope = BeginRequest();
        return scope.Resolve<IMediator>().Send(request);
    }

    /// <summary>
    /// Asks for a synchronization on demand (api/Synchronization) and waits until VALVOZA's background
    /// service has run it; <paramref name="whileRunning"/> runs while the round builds its context.
    /// </summary>
    public async Task RunBackgroundSynchronizationAsync(Func<Task>? whileRunning = null)
    {
        _whileRunning = whileRunning;
        Assert.True((await SendAsync(new InitOnDemandSynchronizationCommand())).Model.IsStarted);
        await WaitForRoundAsync();
    }

    private async Task WaitForRoundAsync() => Assert.True(await _roundsEnded.WaitAsync(TimeSpan.FromSeconds(60)));

    /// <summary>The multi-device user ranges set in VALVOZA (api/MultiUserRange PUT).</summary>
    public async Task SetRangesAsync(params MultiUserRange[] ranges)
    {
        using var scope = BeginRequest();
        var service = scope.Resolve<IMultiUserRangesService>();
        var (_, token) = await service.GetAsync(CancellationToken.None);
        var (result, _) = await service.UpdateAsync(ranges, token, CancellationToken.None);
        Assert.True(result.Successful);
    }

    /// <summary>A device group with one panel device pointing at the stand-in (thumbprint pinned).</summary>
    public async Task<(DeviceGroup Group, Device Device)> AddPanelAsync(string password = PanelPassword)
    {
        using var scope = BeginRequest();
        var groups = scope.Resolve<IDeviceGroupRepository>();
        var group = await groups.AddAsync(new DeviceGroup("Floor 1", 1), CancellationToken.None);
        await groups.UnitOfWork.SaveEntitiesAsync();
        var device = await scope.Resolve<IDeviceService>().CreateDeviceAsync("Panel 1", "stand-in", 1, Map5000PanelHost.Thumbprint(Panel),
            PanelUser, password, group, new DeviceNetworkAddress("127.0.0.1", "localhost", (ushort)new Uri(Panel.Urls.First()).Port),
            new DeviceProductId("12345.12345678901"), effectivateChanges: true);
        return (group, device);
    }

    /// <summary>A person created in VALVOZA as a multi-device user of a device group (api/Person POST Create).</summary>
    public async Task<Person> CreateMultiDeviceUserAsync(DeviceGroup group, string loginId, string passcode, string lastName = "Smith")
    {
        using var scope = BeginRequest();
        var (person, _) = await scope.Resolve<IPersonDeviceAssignmentService>().CreatePersonAndDeviceAssignmentsAsync(
            new PersonName("Ann", lastName), null, [group], passcode, isMultiDeviceUser: true,
            personAccess: new PersonAccess(DateTime.UtcNow.Date, null, true, false, false, loginId, PersonAccessType.UserStandard));
        return person;
    }

    /// <summary>A person's passcode changed in VALVOZA (api/Person PATCH {id}/passcode, 020 ResetPersonPasscodeCommandHandler).</summary>
    public async Task ChangePasscodeAsync(Guid personId, string passcode)
    {
        using var scope = BeginRequest();
        var service = scope.Resolve<IPersonDeviceAssignmentService>();
        var person = await service.GetValvozaPersonAsync(personId);
        await service.UpdatePersonAndDeviceAssignmentsAsync(person: person, concurrencyToken: person.RowVersion, passcode: passcode);
    }

    public async Task<Device> GetDeviceAsync(Guid id)
    {
        using var scope = BeginRequest();
        return (await scope.Resolve<IDeviceRepository>().GetAsync(id, CancellationToken.None))!;
    }

    /// <summary>Counts the rounds that ended: Idle after InProgress.</summary>
    private sealed class RoundEnd(SemaphoreSlim ended) : INotificationHandler<SynchronizationProcessDomainEvent>
    {
        private bool _running;

        public Task Handle(SynchronizationProcessDomainEvent notification, CancellationToken cancellationToken)
        {
            if (_running && notification.ProcessState == SynchronizationProcessState.Idle)
            {
                ended.Release();
            }

            _running = notification.ProcessState == SynchronizationProcessState.InProgress;
            return Task.CompletedTask;
        }
    }

    private sealed class WhileRunning(ISynchronizationContextBuilder inner, Func<Task> hook) : ISynchronizationContextBuilder
    {
        public async Task<SynchronizationContext> BuildAsync(CancellationToken cancellationToken)
        {
            await hook();
            return await inner.BuildAsync(cancellationToken);
        }
    }

    private sealed class FailingPanelLinks(IDeviceAssignmentService inner, Func<Exception?> failure) : IDeviceAssignmentService
    {
        public Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, Device device, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            failure() is { } exception ? throw exception : inner.CreateDeviceAssignmentAsync(person, device, effectivateChanges, cancellationToken);

        public Task<IReadOnlyList<DeviceAssignment>> GetDeviceAssignmentForSpecificPersonAsync(Person person, CancellationToken cancellationToken) => inner.GetDeviceAssignmentForSpecificPersonAsync(person, cancellationToken);

        public Task<DeviceAssignment?> GetAssignmentContainingDeviceAsync(IEnumerable<DeviceAssignment> deviceAssignments, Device device, CancellationToken cancellationToken) =>
            inner.GetAssignmentContainingDeviceAsync(deviceAssignments, device, cancellationToken);

        public Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, DeviceGroup deviceGroup, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            inner.CreateDeviceAssignmentAsync(person, deviceGroup, effectivateChanges, cancellationToken);

        public Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, DeviceGroup deviceGroup, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            inner.UpdateDeviceAssignmentAsync(deviceAssignment, deviceGroup, effectivateChanges, cancellationToken);

        public Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, Device device, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            inner.UpdateDeviceAssignmentAsync(deviceAssignment, device, effectivateChanges, cancellationToken);

        public Task DeleteDeviceAssignmentAsync(DeviceAssignment deviceAssignment, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            inner.DeleteDeviceAssignmentAsync(deviceAssignment, effectivateChanges, cancellationToken);

        public Task DeleteDeviceAssignmentsAsync(IEnumerable<DeviceAssignment> deviceAssignments, bool effectivateChanges = false, CancellationToken cancellationToken = default) =>
            inner.DeleteDeviceAssignmentsAsync(deviceAssignments, effectivateChanges, cancellationToken);

        public Task<bool> IsLocalDeviceLoginIdAlreadyInUseAsync(string loginId, Guid personId, CancellationToken cancellationToken) =>
            inner.IsLocalDeviceLoginIdAlreadyInUseAsync(loginId, personId, cancellationToken);
    }

    private sealed class ProblemLog(System.Collections.Concurrent.ConcurrentQueue<string> problems) : ILoggerProvider, ILogger
    {
        // VALVOZA's code; the other background services' notes (no backup configured yet, the backup loop
        // stopping) are no problem of the synchronization jobs.
        public ILogger CreateLogger(string categoryName) =>
            categoryName.StartsWith("Ixdalin.", StringComparison.Ordinal) && !categoryName.EndsWith(".CleanupService", StringComparison.Ordinal)
            && !categoryName.EndsWith(".BackupRestoreService", StringComparison.Ordinal) ? this : Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance;

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Warning;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            if (IsEnabled(logLevel))
            {
                problems.Enqueue($"{logLevel}: {formatter(state, exception)} {exception}");
            }
        }

        public void Dispose()
        {
        }
    }
}
