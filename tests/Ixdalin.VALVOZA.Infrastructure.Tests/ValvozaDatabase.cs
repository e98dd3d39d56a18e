using Autofac;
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
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

/// <summary>
/// The domain and infrastructure modules as VALVOZA's start joins them, over an in-memory SQLite
/// database whose schema comes from the model. The host's parts are given here: the licence that
/// AMS would answer, a restore mode that is off, and a pass-through column encryption, because the
/// real one is Windows DPAPI.
/// </summary>
internal sealed class ValvozaDatabase : IDisposable
{
    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private readonly IContainer _container;

    public ValvozaDatabase()
    {
        _connection.Open();

        var builder = new ContainerBuilder();
        builder.RegisterModule<DomainModule>();
        builder.RegisterModule<InfrastructureModule>();
        builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();
        builder.Register(_ => License).As<ILicensingService>();
        builder.RegisterInstance(new MemoryCache(new MemoryCacheOptions())).As<IMemoryCache>();
        builder.RegisterInstance(new RestoreModeOff()).As<IRestoreMode>();
        builder.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
        builder.RegisterInstance(new Mediator(new ServiceCollection().BuildServiceProvider())).As<IMediator>();
        builder.RegisterInstance(NullLogger<VALVOZAContext>.Instance).As<ILogger<VALVOZAContext>>();
        builder.RegisterInstance(new DbContextOptionsBuilder<VALVOZAContext>().UseSqlite(_connection).Options);
        builder.RegisterType<VALVOZAContext>().AsSelf().InstancePerLifetimeScope();
        _container = builder.Build();

        using var scope = _container.BeginLifetimeScope();
        scope.Resolve<VALVOZAContext>().Database.EnsureCreated();
    }

    public TestLicense License { get; } = new();

    /// <summary>
    /// One scope stands for one request of the web service.
    /// </summary>
    public ILifetimeScope BeginRequest() => _container.BeginLifetimeScope();

    public void Dispose()
    {
        _container.Dispose();
        _connection.Dispose();
    }

    internal sealed class TestLicense : ILicensingService
    {
        public LicenseModel Model { get; set; } = new() { HasLicense = true, NumberOfDevices = 10, NumberOfUsers = 10 };

        public Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken) => Task.FromResult(Model);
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
