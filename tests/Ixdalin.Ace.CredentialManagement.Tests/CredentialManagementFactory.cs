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

namespace Ixdalin.Ace.CredentialManagement.Tests;

/// <summary>
/// Starts the service as Program builds it, with Provider=Sqlite (a temporary file), the ACE SDK
/// stand-in loaded with <see cref="AceSeed"/>, and a token endpoint on 127.0.0.1 for the engine
/// log-in. Requests name their ACE logon name in the X-Test-User header (test authentication
/// instead of identity server tokens).
/// </summary>
public sealed class CredentialManagementFactory : WebApplicationFactory<Program>
{
    public const string AceSeed = @"
INSERT INTO USERS (USERID, PERSID, LOGONNAME) VALUES ('0000000000000001', NULL, 'admin'), ('0000000000000002', NULL, 'operator');
INSERT INTO USERSTOPROFILES (USERID, UPROFILEID) VALUES ('0000000000000001', '00000000000000A1'), ('0000000000000002', '00000000000000A2');
INSERT INTO USERRIGHTS (USRID, UPROFILEID, ITEMID, RIGHTS) VALUES ('0000000000000001', '00000000000000A1', 'FF0000080000D102', '0'),
  ('0000000000000002', '00000000000000A2', 'FF0000080000D103', '0');
INSERT INTO COMPANIES (COMPANYID, COMPANYNO, NAME, DATECREATED) VALUES ('00000000000000C1', '1', 'Example Ltd', '2026-01-01 08:00:00.000');
INSERT INTO PERSCLASSES (PERSCLASSID, PERSCLASSTYPE, DISPLAYTEXT, DISPLAYTEXTCUSTOMER, ORDERNO, PROFILEISLOCKED) VALUES ('00000000000000E1', 'E', 'Employee', 'Employee', 1, 0);
INSERT INTO PERSONS (PERSID, PERSNO, PERSCLASS, PERSCLASSID, FIRSTNAME, LASTNAME, EMAIL, DATEOFBIRTH, COMPANYID, SEX, DATECREATED)
  VALUES ('00000000000000P1', '1001', 'E', '00000000000000E1', 'Anna', 'Example', 'anna@example.com', '03/14/1985', '00000000000000C1', 1, '2026-01-01 08:00:00.000');
INSERT INTO ACPERSONS (PERSID, DATECREATED) VALUES ('00000000000000P1', '2026-01-01 08:00:00.000');
INSERT INTO CARDS (CARDID, PERSID, CARDNO, CODEDATA, CODELEN, CODETYPE, CODEVAR, USAGETYPEID, STATUS, DATECREATED)
  VALUES ('0000000000000CA1', '00000000000000P1', '4711', '0000000000004711', 32, 1, 0, 'FF00011A00000001', 1, '2026-01-01 08:00:00.000');
INSERT INTO PERSONS (PERSID, PERSCLASS, LASTNAME, DATECREATED, DATEDELETED) VALUES ('00000000000000D1', 'V', 'Gone', '2020-01-01 08:00:00.000', '2021-01-01 08:00:00.000'),
  ('00000000000000D2', 'V', 'Recent', '2020-01-01 08:00:00.000', '2021-01-01 08:00:00.000');";

    private readonly string databaseFile = Path.Combine(Path.GetTempPath(), $"cm-test-{Guid.NewGuid():N}.sqlite");
    private readonly WebApplication tokenServer;

    public CredentialManagementFactory()
    {
        string seedFile = Path.Combine(Path.GetTempPath(), $"ace-seed-{Guid.NewGuid():N}.sql");
        File.WriteAllText(seedFile, AceSeed);
        Environment.SetEnvironmentVariable("ACESDK_SEED_SQL", seedFile);

        // Discovery, an empty key set and a password-grant token endpoint: what the engine log-in
        // (AceApi.GetToken) asks the identity server for.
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
            return form["username"] == "cmservice" && form["password"] == "secret"
                ? Results.Json(new Dictionary<string, object> { ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600 })
                : Results.Json(new Dictionary<string, object> { ["error"] = "invalid_grant" }, statusCode: 400);
        });
        tokenServer.StartAsync().GetAwaiter().GetResult();
    }

    public string Authority => tokenServer.Urls.First();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("Provider", "Sqlite");
        builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={databaseFile}");
        builder.UseSetting("SettingsConfig:IdentityServer:authority", Authority);
        builder.UseSetting("SettingsConfig:IdentityServer:client_id", "credentialmanagement");
        builder.UseSetting("AceSDKConfig:Username", "cmservice");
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

    public HttpClient ClientFor(string aceLogonName)
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Add(TestAuthHandler.UserHeader, aceLogonName);
        return client;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        tokenServer.StopAsync().GetAwaiter().GetResult();
    }
}

/// <summary>Authenticates a request as the ACE logon name in the X-Test-User header.</summary>
public sealed class TestAuthHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string Scheme = "Test";
    public const string UserHeader = "X-Test-User";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        string user = Request.Headers[UserHeader];
        if (string.IsNullOrEmpty(user))
            return Task.FromResult(AuthenticateResult.NoResult());
        var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, user) }, Scheme);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme)));
    }
}

/// <summary>Keeps the service's log lines so tests can read what the background jobs reported.</summary>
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
