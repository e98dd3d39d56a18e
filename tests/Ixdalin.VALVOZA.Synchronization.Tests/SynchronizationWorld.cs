using Autofac;
using Autofac.Extensions.DependencyInjection;
using AutoMapper;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.KeyValues;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Options;
using Ixdalin.VALVOZA.BackupRestore.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using UserBasicDataLanguage = Ixdalin.VALVOZA.MAP5000.Client.UserBasicDataLanguage;
using UserBasicDataUserType = Ixdalin.VALVOZA.MAP5000.Client.UserBasicDataUserType;
using Ixdalin.VALVOZA.MAP5000.Client.Configurations;
using Ixdalin.VALVOZA.MAP5000.Client.Infrastructure.Autofac;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Configuration;
using Ixdalin.VALVOZA.Synchronization.Services;
using MassTransit;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Stubs.AmsResponder;
using Stubs.Map5000Panel;
using Xunit;
using AmsIntegrationModule = Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutofacModules.IntegrationModule;
using AmsProfile = Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutoMapper.IntegrationProfile;
using Map5000IntegrationModule = Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutofacModules.IntegrationModule;
using Map5000Profile = Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutoMapper.IntegrationProfile;
using SynchronizationModule = Ixdalin.VALVOZA.Synchronization.Infrastructure.AutofacModules.IntegrationModule;

namespace Ixdalin.VALVOZA.Synchronization.Tests;

/// <summary>
/// VALVOZA's back end as its start (020 ConfigureModules) joins synchronization: Autofac with the domain,
/// infrastructure, common, MAP5000 client/integration, AMS integration, synchronization and backup/restore
/// modules, MediatR as 020's MediatorModule registers it, the message broker (093) to AMS on this machine's
/// RabbitMQ (AMS = stubs/AmsResponder, own entity prefix), a MAP5000 panel = stubs/Map5000Panel on a free port
/// of 127.0.0.1, SQLite in memory. The host's parts given here: licence (tests begin behind the licence
/// check), pass-through column encryption (the real one is Windows DPAPI), an exception translator (020's
/// needs all of 020) and the person-to-panel-user map of 020's Map5000ClientProfile (020 does not build yet).
/// </summary>
public sealed class SynchronizationWorld : IAsyncLifetime
{
    public const string PanelUser = "installer";
    public const string PanelPassword = "Panel-Pass1234";
    private const string Broker = "rabbitmq://127.0.0.1/";

    private readonly string _prefix = "valsync-" + Guid.NewGuid().ToString("N")[..8] + "-";
    private readonly SqliteConnection _connection = new("Data Source=:memory:");

    public WebApplication Panel { get; private set; } = null!;

    public PanelState PanelState => Map5000PanelHost.State(Panel);

    public AmsResponder Ams { get; private set; } = null!;

    public IHost Host { get; private set; } = null!;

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

        Ams = new AmsResponder(new Uri(Broker), "guest", "guest", _prefix);
        await Ams.StartAsync();

        _connection.Open();
        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
            .UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureLogging(logging => logging.ClearProviders().AddProvider(new ProblemLog(Problems)))
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["MessageBrokerSettings:Address"] = Broker,
                ["MessageBrokerSettings:Username"] = "guest",
                ["MessageBrokerSettings:Password"] = "guest",
                ["SynchronizationOptions:CooldownPeriodInMinutes"] = "10",
                ["SynchronizationOptions:BatchDeviceQuantity"] = "5",
                ["SynchronizationOptions:PageSizeInGettingPersons"] = "50",
                ["PanelOptions:CallRateDelayInMs"] = "0",
            }))
            .ConfigureServices((context, services) =>
            {
                services.AddOptions<MessageBrokerSettings>().Bind(context.Configuration.GetSection("MessageBrokerSettings"));
                services.Configure<SynchronizationOptions>(context.Configuration.GetSection("SynchronizationOptions"));
                services.Configure<PanelOptions>(context.Configuration.GetSection("PanelOptions"));
                services.AddHttpContextAccessor();
                services.AddMemoryCache();
                services.AddAutoMapper(typeof(MessageBrokerProfile), typeof(AmsProfile), typeof(Map5000Profile), typeof(PanelUserProfile));
                services.AddDbContext<VALVOZAContext>(options => options.UseSqlite(_connection));
            })
            .ConfigureContainer<ContainerBuilder>(builder =>
            {
                builder.AddAmsAuthorizations();
                builder.RegisterAssemblyTypes(typeof(IMediator).Assembly).AsImplementedInterfaces();
                builder.RegisterModule<Map5000ClientModule>();
                builder.RegisterModule<DomainModule>();
                builder.RegisterModule<InfrastructureModule>();
                builder.RegisterModule<AmsIntegrationModule>();
                builder.RegisterModule<Map5000IntegrationModule>();
                builder.RegisterModule<SynchronizationModule>();
                builder.RegisterModule<BackupRestoreModule>();
                builder.RegisterModule<CommonModule>();
                builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();
                builder.RegisterInstance(new Licensed()).As<ILicensingService>();
                builder.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
                builder.RegisterType<MessageTranslator>().As<IExceptionTranslator>();
            })
            .UseMessageBroker(new ValvozaRequestClients(), null,
                cfg => cfg.MessageTopology.SetEntityNameFormatter(new PrefixEntityNameFormatter(cfg.MessageTopology.EntityNameFormatter, _prefix)))
            .Build();

        await Host.StartAsync();
        using var scope = BeginRequest();
        scope.Resolve<VALVOZAContext>().Database.EnsureCreated();
    }

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
        await Ams.DisposeAsync();
        _connection.Dispose();
        await Panel.StopAsync();
        await Panel.DisposeAsync();
    }

    /// <summary>One scope stands for one request of the web service.</summary>
    public ILifetimeScope BeginRequest() => Host.Services.GetRequiredService<ILifetimeScope>().BeginLifetimeScope();

    public Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request)
    {
        using var scope = BeginRequest();
        return scope.Resolve<IMediator>().Send(request);
    }

    /// <summary>
    /// One round of VALVOZA's background synchronization (020 ValvozaBackgroundService): start through the
    /// action starter, then, in a scope of its own, build the context and run every synchronization service.
    /// </summary>
    public async Task RunBackgroundSynchronizationAsync(Func<Task>? whileRunning = null)
    {
        var syncLock = Host.Services.GetRequiredService<ISynchronizationLock>();
        await Host.Services.GetRequiredService<IActionStarterFacade>().StartSynchronizationAsync(SynchronizationMode.Automatic, CancellationToken.None);
        try
        {
            syncLock.UpdateCancellationToken(CancellationToken.None);
            await (whileRunning?.Invoke() ?? Task.CompletedTask);
            await using var scope = BeginRequest();
            var context = await scope.Resolve<ISynchronizationContextBuilder>().BuildAsync(syncLock.CancellationToken);
            foreach (var service in scope.Resolve<IReadOnlyCollection<ISynchronizationService>>())
            {
                await service.SynchronizeAsync(context, syncLock.CancellationToken);
            }
        }
        finally
        {
            syncLock.ReleaseSynchronization(SynchronizationMode.Automatic);
        }
    }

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

    /// <summary>The request clients that VALVOZA's ConfigureMessageBroker registers for AMS, with its time-outs.</summary>
    private sealed class ValvozaRequestClients : IMessageBrokerConfiguration
    {
        public void ConfigureContainer(IBusRegistrationConfigurator config)
        {
            config.AddRequestClient<IKeyValueRequest>(timeout: RequestTimeout.After(s: 10));
            config.AddRequestClient<LicenseRequest>(timeout: RequestTimeout.After(s: 5));
            config.AddRequestClient<ICredentialHolderRequest>();
            config.AddRequestClient<IBulkCredentialHolderRequest>();
            config.AddRequestClient<AddPersonRequest>();
            config.AddRequestClient<UpdatePersonRequest>();
            config.AddRequestClient<DeletePersonRequest>();
        }

        public void ConfigureEndpoints(IRegistrationContext context, IRabbitMqBusFactoryConfigurator config)
        {
        }

        public void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config)
        {
        }
    }

    private sealed class ProblemLog(System.Collections.Concurrent.ConcurrentQueue<string> problems) : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Warning;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            // EF Core's notes about SQLite (no schemas, split queries) are no problem of the jobs.
            if (IsEnabled(logLevel) && eventId.Name?.StartsWith("Microsoft.EntityFrameworkCore", StringComparison.Ordinal) != true)
            {
                problems.Enqueue($"{logLevel}: {formatter(state, exception)} {exception}");
            }
        }

        public void Dispose()
        {
        }
    }

    private sealed class Licensed : ILicensingService
    {
        public Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new LicenseModel { HasLicense = true, NumberOfDevices = 10, NumberOfUsers = 100 });
    }

    private sealed class PassThroughEncryption : IEncryptionProvider
    {
        public string Encrypt(string dataToEncrypt) => dataToEncrypt;

        public string Decrypt(string dataToDecrypt) => dataToDecrypt;
    }

    /// <summary>No resource keys: every exception shows its own message.</summary>
    private sealed class MessageTranslator : IExceptionTranslator
    {
        public string GetTranslationResourceKey(Exception exception) => null!;

        public string Translate(Exception exception) => exception.Message;
    }

    /// <summary>The person-to-panel-user rules of 020's Map5000ClientProfile that the jobs use.</summary>
    private sealed class PanelUserProfile : Profile
    {
        public PanelUserProfile()
        {
            CreateMap<Person, MapUserModelPost>()
                .ForMember(d => d.Id, o => o.MapFrom(s => s.Access != null ? s.Access.LoginID : null))
                .ForMember(d => d.FirstName, o => o.MapFrom(s => s.Name.FirstName))
                .ForMember(d => d.LastName, o => o.MapFrom(s => s.Name.LastName))
                .ForMember(d => d.Passcode, o => o.MapFrom(s => s.Passcode != null ? s.Passcode.Value : string.Empty))
                .ForMember(d => d.AccessModel, o => o.MapFrom(s => s.Access != null && s.Access.AccessProfile != null ? s.Access.AccessProfile.Name : "notset"))
                .ForMember(d => d.Active, o => o.MapFrom(s => s.Access != null && s.Access.IsActive))
                .ForMember(d => d.ActiveFrom, o => o.MapFrom(s => s.Access != null ? s.Access.AccessStartDate.ToString("yyyy-MM-dd") : string.Empty))
                .ForMember(d => d.ActiveUntil, o => o.MapFrom(s => s.Access != null && s.Access.AccessEndDate != null ? s.Access.AccessEndDate.Value.ToString("yyyy-MM-dd") : string.Empty))
                .ForMember(d => d.UserType, o => o.MapFrom(s => UserBasicDataUserType.UserStandard))
                .ForMember(d => d.Language, o => o.MapFrom(s => UserBasicDataLanguage.EnUS))
                .ForMember(d => d.SmartkeyModelName, o => o.MapFrom(s => string.Empty))
                .ForMember(d => d.SmartkeyAccessType, o => o.Ignore())
                .ForMember(d => d.SmartkeyToken, o => o.Ignore())
                .ForMember(d => d.UserModelSyncID, o => o.Ignore());
            // A user found on a panel (local user import).
            CreateMap<MapUserType, PersonAccessType>().ConvertUsing(s => s == MapUserType.InstallerStandard ? PersonAccessType.InstallerStandard
                : s == MapUserType.InstallerOneTimeUse ? PersonAccessType.InstallerOneTime : s == MapUserType.InstallerTemporary ? PersonAccessType.InstallerTemporary
                : s == MapUserType.UserOneTimeUse ? PersonAccessType.UserOneTime : s == MapUserType.UserTemporary ? PersonAccessType.UserTemporary
                : PersonAccessType.UserStandard);
            CreateMap<MapUserLanguage, PersonLanguage>().ConvertUsing(s => s == MapUserLanguage.DeDE ? PersonLanguage.DE : PersonLanguage.EN);
        }
    }
}
