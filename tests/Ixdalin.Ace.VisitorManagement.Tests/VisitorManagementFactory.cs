using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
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
    /// <summary>Two visitors of class V in the engine, changed recently: what WorkerSync's first pass picks up.
    /// W1 is already known to Visitor Management under an older name (<see cref="SeedDatabase"/>).</summary>
    public static readonly string AceSeed = $@"
INSERT INTO PERSONS (PERSID, PERSCLASS, PERSCLASSID, FIRSTNAME, LASTNAME, EMAIL, DATECREATED) VALUES ('00000000000000V1', 'V', '00000000000000F1', 'Vera', 'Visitor', 'vera@example.com', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');
INSERT INTO PERSONS (PERSID, PERSCLASS, PERSCLASSID, FIRSTNAME, LASTNAME, EMAIL, DATECREATED) VALUES ('00000000000000V2', 'V', '00000000000000F1', 'Nora', 'New', 'nora@example.com', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');
INSERT INTO ACPERSONS (PERSID, DATECREATED) VALUES ('00000000000000V1', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}'), ('00000000000000V2', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');
INSERT INTO VISITORS (VISID, PERSID, REASON, LOCATION, DATECREATED) VALUES ('00000000000000W1', '00000000000000V1', 'Meeting', 'Lobby', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}'),
  ('00000000000000W2', '00000000000000V2', 'Delivery', 'Gate', '{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss}');";

    /// <summary>The mail of the pending-cards notification, caught by a local SMTP server (no password set).</summary>
    public Task<string> Mail { get; }

    private readonly string databaseFile = Path.Combine(Path.GetTempPath(), $"vm-test-{Guid.NewGuid():N}.sqlite");
    private readonly WebApplication tokenServer;

    public VisitorManagementFactory()
    {
        string seedFile = Path.Combine(Path.GetTempPath(), $"ace-seed-{Guid.NewGuid():N}.sql");
        System.IO.File.WriteAllText(seedFile, AceSeed);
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
        (int smtpPort, Mail) = SmtpCatcher.Start();
        SeedDatabase(smtpPort);
    }

    /// <summary>
    /// The Visitor Management database before the start: visitor W1 under an older name, in the house with card 4711
    /// past its expected departure; SMTP settings and the pending-cards notification; visitor W9 (gone from the engine)
    /// whose only visit ended two years ago, past the retention period (365 days).
    /// </summary>
    private void SeedDatabase(int smtpPort)
    {
        using var context = new VMContext(new DbContextOptionsBuilder<VMContext>().UseSqlite($"Data Source={databaseFile}").Options, null);
        context.Database.EnsureCreated();
        foreach (var (key, value) in new[] { ("SmtpServer", "127.0.0.1"), ("SmtpPort", smtpPort.ToString()), ("SmtpSecureConnectionType", "None"), ("SmtpSender", "vm@example.com") })
            context.ConfigurationSystems.Single(c => c.Group == "general" && c.Key == key).Value = value;
        var notification = context.Notifications.Single(n => n.NotificationID == ConfigurationHelper.NotificationTypes_PendingCards);
        notification.IsEnable = true;
        notification.Emails = "admin@example.com";
        var now = DateTimeOffset.Now;
        var known = new Visit { VisitID = Guid.NewGuid(), CreationDate = now.AddDays(-1), UpdateDate = now.AddDays(-1), StatusInOutID = 1, ExpArrival = now.AddDays(-1), ExpDeparture = now.AddHours(-2),
            Visitor = new Visitor { VisitorID = Guid.NewGuid(), ACEVisitorID = "00000000000000W1", FirstName = "Old", LastName = "Name", Email = "old@example.com" } };
        context.VisitCards.Add(new VisitCard { VisitCardID = Guid.NewGuid(), Visit = known, IsActive = true, CreationDate = now.AddDays(-1), Card = new Card { CardID = Guid.NewGuid(), Number = "4711" } });
        context.Visits.Add(new Visit { VisitID = Guid.NewGuid(), CreationDate = now.AddDays(-731), UpdateDate = now.AddDays(-730), StatusInOutID = 3, ExpArrival = now.AddDays(-731), ExpDeparture = now.AddDays(-730),
            Visitor = new Visitor { VisitorID = Guid.NewGuid(), ACEVisitorID = "00000000000000W9", FirstName = "Olga", LastName = "Oldvisit", Email = "olga@example.com" } });
        context.SaveChanges();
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
