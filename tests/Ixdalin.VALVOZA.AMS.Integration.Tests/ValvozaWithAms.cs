using Autofac;
using Autofac.Extensions.DependencyInjection;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.KeyValues;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Options;
using Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Domain.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure.AutoMapper;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MassTransit;
using MediatR;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Stubs.AmsResponder;
using Xunit;

namespace Ixdalin.VALVOZA.AMS.Integration.Tests;

/// <summary>
/// VALVOZA's back end as its start (020) joins the AMS integration: Autofac with the domain, infrastructure,
/// AMS integration and authorization modules, the AutoMapper profiles, the message broker (093) with 020's
/// request clients, on this machine's RabbitMQ; the database is SQLite in memory. AMS is stubs/AmsResponder.
/// Both buses put a prefix of their own before the exchange names, so that only this run's responder answers.
/// </summary>
public sealed class ValvozaWithAms : IAsyncLifetime
{
    private const string Broker = "rabbitmq://127.0.0.1/";
    private readonly string _prefix = "valams-" + Guid.NewGuid().ToString("N")[..8] + "-";
    private readonly SqliteConnection _connection = new("Data Source=:memory:");

    public AmsResponder Ams { get; private set; }

    public IHost Host { get; private set; }

    public async Task InitializeAsync()
    {
        Ams = new AmsResponder(new Uri(Broker), "guest", "guest", _prefix);
        await Ams.StartAsync();

        _connection.Open();
        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
            .UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureLogging(logging => logging.ClearProviders())
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["MessageBrokerSettings:Address"] = Broker,
                ["MessageBrokerSettings:Username"] = "guest",
                ["MessageBrokerSettings:Password"] = "guest",
            }))
            .ConfigureServices((context, services) =>
            {
                services.AddOptions<MessageBrokerSettings>().Bind(context.Configuration.GetSection("MessageBrokerSettings"));
                services.AddHttpContextAccessor();
                services.AddMemoryCache();
                services.AddAutoMapper(typeof(MessageBrokerProfile), typeof(IntegrationProfile));
                services.AddDbContext<VALVOZAContext>(options => options.UseSqlite(_connection));
            })
            .ConfigureContainer<ContainerBuilder>(builder =>
            {
                builder.AddAmsAuthorizations();
                builder.RegisterModule<DomainModule>();
                builder.RegisterModule<InfrastructureModule>();
                builder.RegisterModule<IntegrationModule>();
                builder.RegisterType<PasswordHasher<string>>().As<IPasswordHasher<string>>();
                builder.RegisterInstance(new Mediator(new ServiceCollection().BuildServiceProvider())).As<IMediator>();
                builder.RegisterInstance(new RestoreModeOff()).As<IRestoreMode>();
                // The column encryption is Windows DPAPI; here the columns pass through (as in 025's design factory).
                builder.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
            })
            .UseMessageBroker(new ValvozaRequestClients(), null,
                cfg => cfg.MessageTopology.SetEntityNameFormatter(new PrefixEntityNameFormatter(cfg.MessageTopology.EntityNameFormatter, _prefix)))
            .Build();

        await Host.StartAsync();
        using var scope = Host.Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<VALVOZAContext>().Database.EnsureCreated();
    }

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
        await Ams.DisposeAsync();
        _connection.Dispose();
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
