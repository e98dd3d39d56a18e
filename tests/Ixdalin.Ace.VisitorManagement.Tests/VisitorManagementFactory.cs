using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.VisitorManagement.Tests;

/// <summary>
/// Starts the service as Program builds it, with Provider=Sqlite (a temporary file), the ACE SDK
/// stand-in loaded with <see cref="AceSeed"/>, and a token endpoint on 127.0.0.1 for the engine
/// log-in. Requests name their user in the X-Test-User header and their role in X-Test-Role
/// (test authentication instead of identity server tokens; the claims are those the tokens carry).
/// </summary>
public sealed class VisitorManagementFactory : WebApplicationFactory<Program>
{
    /// <summary>One visitor in the engine, changed recently: what WorkerSync's first pass picks up.</summary>
    public static readonly string AceSeed = $@"
INSERT INTO PERSONS (PERSID, PERSCLASS, FIRSTNAME, LASTNAME, EMAIL, DATECREATED) VALUES ('00000000000000V1', 'V', 'Vera', 'Visitor', 'vera@example.com', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');
INSERT INTO ACPERSONS (PERSID, DATECREATED) VALUES ('00000000000000V1', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');
INSERT INTO VISITORS (VISID, PERSID, REASON, LOCATION, DATECREATED) VALUES ('00000000000000W1', '00000000000000V1', 'Meeting', 'Lobby', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');";

    private readonly string databaseFile = Path.Combine(Path.GetTempPath(), $"vm-test-{Guid.NewGuid():N}.sqlite");
    private readonly WebApplication tokenServer;

    public VisitorManagementFactory()
    {
        string seedFile = Path.Combine(Path.GetTempPath(), $"ace-seed-{Guid.NewGuid():N}.sql");
        File.WriteAllText(seedFile, AceSeed);
        Environment.SetEnvironmentVariable("ACESDK_SEED_SQL", seedFile);

        // Discovery, an empty key set and a password-grant token endpoint: what the engine log-in
        // (AceApi) asks the identity server for.
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        tokenServer = builder.Build();
        tokenServer.MapGet("/.well-known/openid-configuration", (HttpContext c) => Results.Json(new Dictionary<string, object>
        {
            ["issuer"] = $"{c.Request.Scheme}://{c.Request.Host}",
            ["jwks_uri"] = $"{c.Request.Scheme}://{c.Request.Host}/jwks",
            ["token_endpoint"] = $"{c.Request.Scheme}://{c.Request.Host}/connect/token",
        }));
        tokenServer.MapGet("/jwks", () => Results.Json(new Dictionary<string, object> { ["keys"] = Array.Empty<object>() }));
        tokenServer.MapPost("/connect/token", async (HttpContext c) =>
        {
            var form = await c.Request.ReadFormAsync();
            return form["username"] == "vmservice" && form["password"] == "secret"
                ? Results.Json(new Dictionary<string, object> { ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600 })
                : Results.Json(new Dictionary<string, object> { ["error"] = "invalid_grant" }, statusCode: 400);
        });
        tokenServer.StartAsync().GetAwaiter().GetResult();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("Provider", "Sqlite");
        builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={databaseFile}");
        builder.UseSetting("SettingsConfig:IdentityServer:authority", tokenServer.Urls.First());
        builder.UseSetting("SettingsConfig:IdentityServer:client_id", "visitormanagement");
        builder.UseSetting("AceSDKConfig:Username", "vmservice");
        builder.UseSetting("AceSDKConfig:Password", "secret");
        builder.ConfigureLogging(logging => logging.ClearProviders().AddProvider(Logs));
        builder.ConfigureTestServices(services =>
        {
            services.AddAuthentication().AddScheme<AuthenticationSchemeOptions, TestAuthHandler>(TestAuthHandler.Scheme, null);
            services.PostConfigure<AuthenticationOptions>(options =>
            {
                options.DefaultScheme = TestAuthHandler.Scheme;
                options.DefaultAuthenticateScheme = TestAuthHandler.Scheme;
                options.DefaultChallengeScheme = TestAuthHandler.Scheme;
            });
        });
    }

    public LogCollector Logs { get; } = new();

    public HttpClient ClientFor(string user, string role)
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Add(TestAuthHandler.UserHeader, user);
        client.DefaultRequestHeaders.Add(TestAuthHandler.RoleHeader, role);
        return client;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        tokenServer.StopAsync().GetAwaiter().GetResult();
    }
}

/// <summary>Authenticates a request as the user in the X-Test-User header, with the role in X-Test-Role.</summary>
public sealed class TestAuthHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string Scheme = "Test";
    public const string UserHeader = "X-Test-User";
    public const string RoleHeader = "X-Test-Role";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        string user = Request.Headers[UserHeader];
        if (string.IsNullOrEmpty(user))
            return Task.FromResult(AuthenticateResult.NoResult());
        var identity = new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.NameIdentifier, user),
            new Claim("UserId", "0000000000000001"),
            new Claim(ClaimTypes.Role, Request.Headers[RoleHeader].ToString()),
        }, Scheme);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme)));
    }
}

/// <summary>Keeps the service's log lines so tests can read what the background job reported.</summary>
public sealed class LogCollector : ILoggerProvider
{
    private readonly System.Collections.Concurrent.ConcurrentQueue<string> lines = new();

    public IReadOnlyCollection<string> Lines => lines.ToArray();

    public ILogger CreateLogger(string categoryName) => new Collector(this, categoryName);

    public void Dispose()
    {
    }

    private sealed class Collector(LogCollector owner, string category) : ILogger
    {
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Information;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (IsEnabled(logLevel))
                owner.lines.Enqueue($"{category}: {formatter(state, exception)}{(exception != null ? " " + exception.GetType().Name : "")}");
        }
    }
}
