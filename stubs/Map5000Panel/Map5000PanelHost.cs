// Stand-in for a MAP5000 intrusion panel's HTTPS REST API (a device), for runs and tests on this
// machine. It keeps its data in memory and answers the calls that VALVOZA's panel client
// (026 Map5000ApiClient) makes; it is no panel: no areas, detectors or events.
//
// Transport: HTTPS only (Kestrel), with a server certificate made at each start (or read from
// CertificateFile, a PFX), whose thumbprint the client pins; a client certificate is required
// (any is taken). Every request needs HTTP Basic credentials = Username / Password (else 401).
//
// Endpoints:
//   GET  /desc                  {udn, ...}: the serial number
//   GET  /syncstatus            the sync ids of users, profiles and multi-user groups
//   GET  /usermodellist         {userModelSyncID, list: users}; ?property=id gives only the ids
//   POST /usermodellist         {userModelSyncID: n}: the users changed after sync id n
//   GET  /usermodel/{id}        one user (404 if unknown)
//   POST /usermodel             {cmd: CREATE | UPDATE | DELETE, id, ...}: 409 when CREATE finds the id,
//                               404 when UPDATE/DELETE don't; answers {userModelSyncID}
//   GET  /accessmodellist       access profiles (setting AccessModels)
//   GET  /smartkeymodellist     smart-key profiles (setting SmartkeyModels)
//   GET  /mumusergroup          multi-user ranges {userIds: [n | [from, to]], mumusergroupSyncID}
//   POST /mumusergroup          replaces them
//   POST /time                  {cmd, utcDateTime}: sets the panel clock
// Passcodes are stored and given out only in the user lists (which VALVOZA's synchronization compares).
//
// Settings (appsettings.json, --Key=Value or environment): Urls (https://127.0.0.1:8443; port 0 =
// any free port), Username, Password, SerialNumber, CertificateFile, CertificatePassword,
// AccessModels:N:{accessModelID, accessProfileLevel}, SmartkeyModels:N.
// Start: dotnet run --project stubs/Map5000Panel; it prints the certificate thumbprint.
// In tests: var app = Map5000PanelHost.Create(args); await app.StartAsync(); app.Urls.First().
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Server.Kestrel.Https;

namespace Stubs.Map5000Panel;

/// <summary>
/// Builds the panel stand-in web application.
/// </summary>
public static class Map5000PanelHost
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        var configuration = builder.Configuration;
        var certificate = LoadOrCreateCertificate(configuration["CertificateFile"], configuration["CertificatePassword"]);
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https =>
        {
            https.ServerCertificate = certificate;
            https.ClientCertificateMode = ClientCertificateMode.RequireCertificate;
            https.AllowAnyClientCertificate();
        }));
        builder.Services.AddSingleton(certificate);
        builder.Services.AddSingleton(new PanelState(configuration));

        var app = builder.Build();
        var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{configuration["Username"]}:{configuration["Password"]}"));
        app.Use(async (context, next) =>
        {
            if (context.Request.Headers.Authorization.ToString() != expected)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.Headers.WWWAuthenticate = "Basic realm=\"MAP5000\"";
                return;
            }

            await next(context);
        });

        var state = app.Services.GetRequiredService<PanelState>();
        app.MapGet("/desc", () => Json(state.Description()));
        app.MapGet("/syncstatus", () => Json(state.SyncStatus()));
        app.MapGet("/usermodellist", (string? property) => Json(state.Users(-1, property == "id")));
        app.MapPost("/usermodellist", async (HttpRequest request) => Json(state.Users((long?)(await ReadAsync(request))["userModelSyncID"] ?? -1, false)));
        app.MapGet("/usermodel/{id}", (string id) => state.User(id) is { } user ? Json(user) : Results.NotFound());
        app.MapPost("/usermodel", async (HttpRequest request) =>
        {
            var (status, syncId) = state.PostUser(await ReadAsync(request));
            return status == StatusCodes.Status200OK ? Json(new JsonObject { ["userModelSyncID"] = syncId }) : Results.StatusCode(status);
        });
        app.MapGet("/accessmodellist", () => Json(state.AccessModels()));
        app.MapGet("/smartkeymodellist", () => Json(state.SmartkeyModels()));
        app.MapGet("/mumusergroup", () => Json(state.MultiUserGroups()));
        app.MapPost("/mumusergroup", async (HttpRequest request) =>
        {
            state.SetMultiUserGroups(await ReadAsync(request));
            return Results.Ok();
        });
        app.MapPost("/time", async (HttpRequest request) =>
            state.SetTime((string?)(await ReadAsync(request))["utcDateTime"]) ? Results.Ok() : Results.BadRequest());
        return app;
    }

    /// <summary>The thumbprint of the certificate the panel shows.</summary>
    public static string Thumbprint(WebApplication app) => app.Services.GetRequiredService<X509Certificate2>().Thumbprint;

    /// <summary>The panel's data, for tests that look at what the client did.</summary>
    public static PanelState State(WebApplication app) => app.Services.GetRequiredService<PanelState>();

    private static IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");

    private static async Task<JsonObject> ReadAsync(HttpRequest request)
    {
        return await JsonNode.ParseAsync(request.Body) as JsonObject ?? new JsonObject();
    }

    private static X509Certificate2 LoadOrCreateCertificate(string? file, string? password)
    {
        if (!string.IsNullOrEmpty(file))
        {
            return X509CertificateLoader.LoadPkcs12FromFile(file, password);
        }

        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddIpAddress(System.Net.IPAddress.Loopback);
        request.CertificateExtensions.Add(san.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }
}
