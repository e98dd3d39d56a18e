using System.Net.Http.Headers;
using System.Text.Json;
using Autofac;
using MassTransit;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Stubs.AmsResponder;
using Xunit;

namespace Ixdalin.VALVOZA.Tests;

/// <summary>
/// VALVOZA as its Program starts it (in-process), with Provider=Sqlite in a temporary folder (column
/// encryption passed through: DPAPI is Windows only), this machine's RabbitMQ, the identity server
/// stand-in (tokens) and the AMS stand-in (licence refused).
/// A second bus stands for the other back ends that talk to VALVOZA over the broker. The run has a
/// RabbitMQ virtual host of its own (made with rabbitmqctl, removed at the end), so no other test's
/// responder or consumer answers its messages.
/// </summary>
public class ValvozaFixture : IAsyncLifetime
{
    private readonly string _virtualHost = "valvoza-tests-" + Guid.NewGuid().ToString("N")[..8];
    public const string AdministratorClaim = "http://boschsecurity.com/claims/mmum_administrator";

    private readonly string _folder = Path.Combine(Path.GetTempPath(), "valvoza-tests-" + Guid.NewGuid().ToString("N")[..8]);
    private WebApplication _identityServer;

    public WebApplicationFactory<Program> Factory { get; private set; }

    public AmsResponder Ams { get; private set; }

    public IBusControl OtherBackEnd { get; private set; }

    public string Authority { get; private set; }

    public string Broker => $"rabbitmq://127.0.0.1/{_virtualHost}";

    /// <summary>What a test adds to VALVOZA's start (settings, test container registrations).</summary>
    public Action<IWebHostBuilder> Configure { get; init; } = _ => { };

    /// <summary>Registrations a test puts after the start's own (the later one wins in Autofac).</summary>
    public Action<Autofac.ContainerBuilder> ConfigureContainer { get; init; } = _ => { };

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(_folder);
        RabbitMqCtl("add_vhost", _virtualHost);
        RabbitMqCtl("set_permissions", "-p", _virtualHost, "guest", ".*", ".*", ".*");

        _identityServer = Stubs.IdentityServer.IdentityServerHost.Create(new[]
        {
            $"--contentRoot={_folder}", "--Urls=http://127.0.0.1:0",
            "--Clients:0:ClientId=mumapiClient", "--Clients:0:AllowedGrantTypes:0=password", "--Clients:0:AllowedScopes:0=mumapi",
            "--Users:0:Username=admin", "--Users:0:Password=admin-secret",
            $"--Users:0:Claims:0:Type={AdministratorClaim}", "--Users:0:Claims:0:Value=True",
            "--Users:0:Claims:1:Type=given_name", "--Users:0:Claims:1:Value=Ada", "--Users:0:Claims:2:Type=family_name", "--Users:0:Claims:2:Value=Admin",
            "--Users:1:Username=viewer", "--Users:1:Password=viewer-secret", $"--Users:1:Claims:0:Type={AdministratorClaim}", "--Users:1:Claims:0:Value=False",
        });
        await _identityServer.StartAsync();
        Authority = _identityServer.Urls.First();

        Ams = new AmsResponder(new Uri(Broker), "guest", "guest");
        await Ams.StartAsync();

        OtherBackEnd = Bus.Factory.CreateUsingRabbitMq(cfg =>
        {
            cfg.Host(new Uri(Broker), h =>
            {
                h.Username("guest");
                h.Password("guest");
            });
            cfg.ConfigureJsonSerializerOptions(options =>
            {
                options.Converters.Add(new EventTypeJsonConverter());
                return options;
            });
        });
        await OtherBackEnd.StartAsync();

        Factory = new ValvozaFactory(this).WithWebHostBuilder(builder =>
        {
            builder.UseEnvironment("Development");
            builder.UseSetting("DatabaseOptions:Provider", "Sqlite");
            builder.UseSetting("DatabaseOptions:ConnectionString", $"Data Source={Path.Combine(_folder, "valvoza.sqlite")}");
            builder.UseSetting("IdentityServer:Authority", Authority);
            builder.UseSetting("MessageBrokerSettings:Address", Broker);
            builder.UseSetting("MessageBrokerSettings:Username", "guest");
            builder.UseSetting("MessageBrokerSettings:Password", "guest");
            Configure(builder);
        });
        // Starts the host: database, bus and background services.
        _ = Factory.Server;
    }

    public async Task DisposeAsync()
    {
        await Factory.DisposeAsync();
        await OtherBackEnd.StopAsync();
        await Ams.DisposeAsync();
        await _identityServer.StopAsync();
        await _identityServer.DisposeAsync();
        // Not waited for: nothing uses the virtual host any more.
        System.Diagnostics.Process.Start("rabbitmqctl", ["-q", "delete_vhost", _virtualHost]).Dispose();
        try
        {
            Directory.Delete(_folder, true);
        }
        catch (IOException)
        {
            // The database file may still be held by a pooled connection.
        }
    }

    /// <summary>ConfigureTestContainer does not reach a Program with top-level statements; the host builder does.</summary>
    private sealed class ValvozaFactory(ValvozaFixture fixture) : WebApplicationFactory<Program>
    {
        protected override Microsoft.Extensions.Hosting.IHost CreateHost(Microsoft.Extensions.Hosting.IHostBuilder builder)
        {
            builder.ConfigureContainer<Autofac.ContainerBuilder>((_, container) =>
            {
                // EF Core builds the model, column encryption included, once per context type for all hosts of a test run.
                container.RegisterInstance(new PassThroughEncryption()).As<IEncryptionProvider>();
                fixture.ConfigureContainer(container);
            });
            // The start waits for VALVOZA's bus: a bus stopped while its endpoints are still being set up can wait for them for ever.
            builder.ConfigureServices((_, services) => services.Configure<MassTransitHostOptions>(options => options.WaitUntilStarted = true));
            return base.CreateHost(builder);
        }
    }

    private static void RabbitMqCtl(params string[] arguments)
    {
        using var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("rabbitmqctl", ["-q", .. arguments])
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        process.WaitForExit();
        if (process.ExitCode != 0)
        {
            throw new InvalidOperationException($"rabbitmqctl {string.Join(' ', arguments)}: {process.StandardError.ReadToEnd()}");
        }
    }

    /// <summary>An access token of the identity server stand-in for the administrator (or another of its users).</summary>
    public async Task<string> GetTokenAsync(string username = "admin", string password = "admin-secret")
    {
        using var http = new HttpClient();
        var response = await http.PostAsync($"{Authority}/connect/token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "password",
            ["client_id"] = "mumapiClient",
            ["username"] = username,
            ["password"] = password,
            ["scope"] = "mumapi",
        }));
        response.EnsureSuccessStatusCode();
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        return json.RootElement.GetProperty("access_token").GetString();
    }

    public async Task<HttpClient> CreateAuthorizedClientAsync()
    {
        var client = Factory.CreateClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await GetTokenAsync());
        return client;
    }

    /// <summary>A SignalR connection to one of VALVOZA's hubs, through the in-process server.</summary>
    public HubConnection CreateHubConnection(string path, string token) =>
        new HubConnectionBuilder()
            .WithUrl(new Uri(Factory.Server.BaseAddress, path), options =>
            {
                options.HttpMessageHandlerFactory = _ => Factory.Server.CreateHandler();
                options.Transports = Microsoft.AspNetCore.Http.Connections.HttpTransportType.LongPolling;
                options.AccessTokenProvider = () => Task.FromResult(token);
            })
            .Build();
}

/// <summary>VALVOZA behind the tests' own granted licence (AMS grants none).</summary>
public sealed class LicensedValvozaFixture : ValvozaFixture
{
    public LicensedValvozaFixture() => ConfigureContainer = container => container.RegisterInstance(new GrantedLicense()).As<ILicensingService>();
}

[CollectionDefinition(Name)]
public sealed class ValvozaCollection : ICollectionFixture<LicensedValvozaFixture>
{
    public const string Name = "VALVOZA";
}

/// <summary>A granted licence for the tests that begin behind VALVOZA's licence check (AMS grants none).</summary>
internal sealed class GrantedLicense : ILicensingService
{
    public Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken) =>
        Task.FromResult(new LicenseModel { HasLicense = true, NumberOfDevices = 10, NumberOfUsers = 100 });
}

/// <summary>Column encryption without DPAPI (Windows only), as the design-time context factory does it.</summary>
internal sealed class PassThroughEncryption : IEncryptionProvider
{
    public string Encrypt(string dataToEncrypt) => dataToEncrypt;

    public string Decrypt(string dataToDecrypt) => dataToDecrypt;
}
