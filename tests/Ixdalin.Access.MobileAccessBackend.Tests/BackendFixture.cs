using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;
using Ixdalin.Access.MobileAccessBackend.Data;
using Ixdalin.Access.MobileAccessBackend.Data.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.Access.MobileAccessBackend.Tests;

/// <summary>
/// Starts the web service as its Program joins it (Provider=Sqlite, real Kestrel listeners from
/// HttpServer:Endpoints), with the identity server and FCM stand-ins on free local ports, a root
/// and CA certificate made here, and one accepted invite stamped with an old CA thumbprint.
/// </summary>
public sealed class BackendFixture : IAsyncLifetime
{
    public const string OldThumbprint = "0000000000000000000000000000000000000000";
    public const string OldInviteToken = "phone-with-old-thumbprint";

    private WebApplication _identityServer;
    private WebApplication _firebase;
    private WebApplicationFactory<Program> _backend;

    public string Folder { get; } = Directory.CreateTempSubdirectory("mab-tests").FullName;

    public X509Certificate2 Root { get; private set; }

    public X509Certificate2 Ca { get; private set; }

    public Guid OldInviteId { get; } = Guid.NewGuid();

    /// <summary>The public port (phones).</summary>
    public HttpClient FrontChannel { get; private set; }

    /// <summary>The back-channel port (administration), without a token.</summary>
    public HttpClient BackChannel { get; private set; }

    /// <summary>The back-channel port with an operator's bearer token.</summary>
    public HttpClient Admin { get; private set; }

    public HttpClient Firebase { get; private set; }

    public BackendContext CreateDbContext() =>
        new(new DbContextOptionsBuilder<BackendContext>().UseSqlite($"Data Source={Path.Combine(Folder, "mab.sqlite")}").Options);

    public async Task InitializeAsync()
    {
        MakeCertificates();

        _identityServer = Stubs.IdentityServer.IdentityServerHost.Create(new[]
        {
            $"--contentRoot={Folder}", "--Urls=http://127.0.0.1:0",
            "--Clients:0:ClientId=credentialmanagement", "--Clients:0:AllowedGrantTypes:0=password", "--Clients:0:AllowedScopes:0=mobileaccessapi",
            "--Users:0:Username=operator", "--Users:0:Password=secret",
        });
        await _identityServer.StartAsync();
        var authority = _identityServer.Urls.First();

        _firebase = Stubs.FirebaseMessaging.FirebaseMessagingHost.Create(new[]
        {
            $"--contentRoot={Folder}", "--Urls=http://127.0.0.1:0", $"--ServiceAccountFile={Path.Combine(Folder, "firebase.json")}",
        });
        await _firebase.StartAsync();
        Firebase = new HttpClient { BaseAddress = new Uri(_firebase.Urls.First()) };

        using (var db = CreateDbContext())
        {
            db.Database.EnsureCreated();
            db.Invites.Add(new Invite
            {
                InviteId = OldInviteId,
                CreateDate = DateTimeOffset.Now,
                ValidTo = DateTimeOffset.Now.AddDays(1),
                InviteStatus = InviteStatus.Accepted,
                InviteType = InviteType.Cardholder,
                AceCardNumber = "1",
                DeviceCertificateThumbprint = "AB",
                NotificationToken = OldInviteToken,
                Thumbprint = OldThumbprint,
            });
            db.SaveChanges();
        }

        var frontPort = FreePort();
        var backPort = FreePort();
        var settings = new Dictionary<string, string>
        {
            ["Provider"] = "Sqlite",
            ["ConnectionStrings__BackendContext"] = $"Data Source={Path.Combine(Folder, "mab.sqlite")}",
            ["HttpServer__Endpoints__Http__Port"] = frontPort.ToString(),
            ["HttpServer__Endpoints__BackChannel__Port"] = backPort.ToString(),
            ["IntermediateCertificate__FilePath"] = Path.Combine(Folder, "ca.pfx"),
            ["RootLocationCA__FilePath"] = Path.Combine(Folder, "root.crt"),
            ["IdentityServer__Authority"] = authority,
            ["Firebase__Endpoint"] = _firebase.Urls.First() + "/",
            ["Firebase__CredentialFile"] = Path.Combine(Folder, "firebase.json"),
        };
        foreach (var setting in settings)
        {
            Environment.SetEnvironmentVariable(setting.Key, setting.Value);
        }

        _backend = new WebApplicationFactory<Program>();
        _backend.UseKestrel();
        _backend.StartServer();

        FrontChannel = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{frontPort}") };
        BackChannel = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{backPort}") };
        Admin = new HttpClient { BaseAddress = BackChannel.BaseAddress };

        using var tokenClient = new HttpClient();
        var tokenResponse = await tokenClient.PostAsync(authority + "/connect/token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "password",
            ["client_id"] = "credentialmanagement",
            ["username"] = "operator",
            ["password"] = "secret",
            ["scope"] = "mobileaccessapi",
        }));
        var token = JsonNode.Parse(await tokenResponse.Content.ReadAsStringAsync())!["access_token"]!.GetValue<string>();
        Admin.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
    }

    public async Task<JsonArray> PushMessagesAsync() => JsonNode.Parse(await Firebase.GetStringAsync("/messages"))!.AsArray();

    public async Task DisposeAsync()
    {
        _backend?.Dispose();
        await _firebase.DisposeAsync();
        await _identityServer.DisposeAsync();
        Directory.Delete(Folder, true);
    }

    private void MakeCertificates()
    {
        var now = DateTimeOffset.UtcNow;
        using var rootKey = RSA.Create(2048);
        var rootRequest = new CertificateRequest("CN=Test Root", rootKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        rootRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        rootRequest.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign, true));
        Root = rootRequest.CreateSelfSigned(now.AddDays(-1), now.AddYears(2));

        using var caKey = RSA.Create(2048);
        var caRequest = new CertificateRequest("CN=Test CA", caKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, true, 0, true));
        caRequest.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign, true));
        using var caPublic = caRequest.Create(Root, now.AddDays(-1), now.AddYears(1), new byte[] { 1, 2, 3 });
        Ca = caPublic.CopyWithPrivateKey(caKey);

        File.WriteAllText(Path.Combine(Folder, "root.crt"), Root.ExportCertificatePem());
        File.WriteAllBytes(Path.Combine(Folder, "ca.pfx"), Ca.Export(X509ContentType.Pkcs12, string.Empty));
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
