using Autofac;
using Autofac.Extensions.DependencyInjection;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.VALVOZA.MAP5000.Client.Configurations;
using Ixdalin.VALVOZA.MAP5000.Client.Infrastructure.Autofac;
using Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.MAP5000.Integration.Infrastructure.AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Map5000Panel;
using Xunit;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Tests;

/// <summary>
/// The panel stand-in on a free port of 127.0.0.1, and the client, integration, domain and
/// infrastructure modules as VALVOZA's start joins them over an in-memory SQLite database. The host's
/// parts are given here: licence, restore mode off, pass-through column encryption (the real one is
/// Windows DPAPI).
/// </summary>
public sealed class PanelWorld : IAsyncLifetime
{
    public const string PanelUser = "installer";
    public const string PanelPassword = "Panel-Pass1234";

    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private IContainer _container = null!;

    public WebApplication Panel { get; private set; } = null!;

    public ushort Port { get; private set; }

    public string Thumbprint => Map5000PanelHost.Thumbprint(Panel);

    public PanelState State => Map5000PanelHost.State(Panel);

    public async Task InitializeAsync()
    {
        Panel = Map5000PanelHost.Create(new[]
        {
            "--Urls=https://127.0.0.1:0", $"--Username={PanelUser}", $"--Password={PanelPassword}", "--SerialNumber=SN-4711",
            "--AccessModels:0:accessModelID=Staff", "--AccessModels:0:accessProfileLevel=3", "--SmartkeyModels:0=Standard",
        });
        await Panel.StartAsync();
        Port = (ushort)new Uri(Panel.Urls.First()).Port;

        _connection.Open();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddMemoryCache();
        services.Configure<PanelOptions>(options => options.CallRateDelayInMs = 0);

        var builder = new ContainerBuilder();
        builder.Populate(services);
        builder.RegisterModule<DomainModule>();
        builder.RegisterModule<InfrastructureModule>();
        builder.RegisterModule<CommonModule>();
        builder.RegisterModule<Map5000ClientModule>();
        builder.RegisterModule<IntegrationModule>();
        builder.RegisterInstance(new MapperConfiguration(cfg => cfg.AddProfile<IntegrationProfile>()).CreateMapper()).As<IMapper>();
        builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();
        builder.RegisterInstance(new Licensed()).As<ILicensingService>();
        builder.RegisterInstance(new RestoreModeOff()).As<IRestoreMode>();
        builder.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
        builder.RegisterInstance(new Mediator(new ServiceCollection().BuildServiceProvider())).As<IMediator>();
        builder.RegisterInstance(new DbContextOptionsBuilder<VALVOZAContext>().UseSqlite(_connection).Options);
        builder.RegisterType<VALVOZAContext>().AsSelf().InstancePerLifetimeScope();
        _container = builder.Build();

        using var scope = _container.BeginLifetimeScope();
        scope.Resolve<VALVOZAContext>().Database.EnsureCreated();
    }

    /// <summary>One scope stands for one request of the web service.</summary>
    public ILifetimeScope BeginRequest() => _container.BeginLifetimeScope();

    /// <summary>Stores a panel device pointing at the stand-in, with the given pinned thumbprint.</summary>
    public async Task<Device> AddDeviceAsync(string thumbprint, string password = PanelPassword)
    {
        using var scope = BeginRequest();
        var repository = scope.Resolve<IDeviceRepository>();
        var device = NewDevice(thumbprint, password);
        await repository.AddAsync(device, CancellationToken.None);
        await repository.UnitOfWork.SaveEntitiesAsync(CancellationToken.None);
        return device;
    }

    /// <summary>A panel device pointing at the stand-in, not stored.</summary>
    public Device NewDevice(string thumbprint, string password = PanelPassword)
    {
        return new Device("Panel 1", "stand-in", 1, thumbprint, PanelUser, password, new DeviceGroup("Group", 1),
            new DeviceNetworkAddress("127.0.0.1", "localhost", Port), new DeviceProductId("12345.12345678901"),
            DeviceSynchronizationStatus.Pending, new List<Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate.DeviceAssignment>());
    }

    public async Task DisposeAsync()
    {
        _container.Dispose();
        _connection.Dispose();
        await Panel.StopAsync();
        await Panel.DisposeAsync();
    }

    private sealed class Licensed : ILicensingService
    {
        public Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken) =>
            Task.FromResult(new LicenseModel { HasLicense = true, NumberOfDevices = 10, NumberOfUsers = 10 });
    }

    private sealed class RestoreModeOff : IRestoreMode
    {
        public bool RestoreIsRunning => false;

        public CancellationToken RestoreCancellationToken => CancellationToken.None;
    }

    private sealed class PassThroughEncryption : IEncryptionProvider
    {
        public string Encrypt(string dataToEncrypt) => dataToEncrypt;

        public string Decrypt(string dataToDecrypt) => dataToDecrypt;
    }
}
