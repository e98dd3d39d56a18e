using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>
/// The ACE SDK stand-in loaded with a visitor and two free cards, and a token endpoint on 127.0.0.1 for the engine
/// log-in (AceApi asks the identity server for a password-grant token).
/// </summary>
public sealed class AceEngineFixture : IDisposable
{
    public const string VisitorId = "000000000000VIS1";
    private const string Seed = @"
INSERT INTO PERSCLASSES (PERSCLASSID, PERSCLASSTYPE, DISPLAYTEXT, ORDERNO) VALUES ('00000000000000E2', 'V', 'Visitor', 1);
INSERT INTO PERSONS (PERSID, PERSCLASS, FIRSTNAME, LASTNAME, DATECREATED) VALUES ('00000000000000V1', 'V', 'Fay', 'Guest', '2026-01-01 08:00:00.000');
INSERT INTO VISITORS (VISID, PERSID, DATECREATED) VALUES ('000000000000VIS1', '00000000000000V1', '2026-01-01 08:00:00.000');
INSERT INTO PERSONS (PERSID, PERSCLASS, FIRSTNAME, LASTNAME, DATECREATED) VALUES ('00000000000000V8', 'V', 'Old', 'Guest', '2020-01-01 08:00:00.000');
INSERT INTO VISITORS (VISID, PERSID, DATECREATED) VALUES ('000000000000VIS8', '00000000000000V8', '2020-01-01 08:00:00.000');
INSERT INTO CARDS (CARDID, CARDNO, CODEDATA, USAGETYPEID, STATUS, DATECREATED) VALUES
  ('0000000000000CA1', '0815', '0000000000000815', 'FF00011A00000001', 1, '2026-01-01 08:00:00.000'),
  ('0000000000000CA2', '0816', '0000000000000816', 'FF00011A00000001', 1, '2026-01-01 08:00:00.000');";

    private readonly WebApplication tokenServer;

    public AceEngineFixture()
    {
        string seedFile = Path.Combine(Path.GetTempPath(), $"vm-ace-seed-{Guid.NewGuid():N}.sql");
        File.WriteAllText(seedFile, Seed);
        Environment.SetEnvironmentVariable("ACESDK_SEED_SQL", seedFile);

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

    /// <summary>AceService as the web service registers it (engine log-in as vmservice).</summary>
    public AceService NewAceService(string password = "secret") => new(NullLogger<AceService>.Instance,
        Options.Create(new AceSDKConfig { Host = "localhost", Username = "vmservice", Password = password }),
        null, new MemoryCache(new MemoryCacheOptions()),
        Options.Create(new SettingsConfig { IdentityServer = IdentityServer }),
        new AceObjectBuilder());

    public IdentityServerConfig IdentityServer => new() { authority = tokenServer.Urls.First(), client_id = "visitormanagement", scope = "aceapi" };

    public void Dispose() => tokenServer.StopAsync().GetAwaiter().GetResult();
}
