using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services.CardNumberTransformationProvider;
using Xunit;

namespace Ixdalin.Access.MobileAccessBackend.Tests;

public class MobileAccessBackendTests(BackendFixture fixture) : IClassFixture<BackendFixture>
{
    private const string PublicUrl = "https://mab.example.com:8443/";
    private const int Success = 1;

    [Fact]
    public async Task CardholderInvite_IsCreatedReadAndFoundByQuery()
    {
        var created = await CreateCardholderAsync("4711", "00000000000012AB");

        Assert.Equal(Success, (int)created["resultCode"]);
        var invite = created["model"];
        var inviteId = (string)invite["inviteId"];
        Assert.Equal(0, (int)invite["inviteStatus"]);
        Assert.Equal("operator", (string)invite["creatorUserId"]);
        Assert.Equal(fixture.Ca.Thumbprint, (string)invite["thumbprint"]);
        var link = (string)invite["inviteLink"];
        Assert.StartsWith("boschmac://mab.example.com/?payload=", link);
        var payload = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(link.Split("payload=")[1])));
        Assert.Equal(PublicUrl, (string)payload["regServerAddress"]);
        Assert.Equal(inviteId, (string)payload["InviteId"]);

        var read = await ReadAsync(await fixture.Admin.GetAsync($"api/Invite/{inviteId}?publicMobileAccessUrl={PublicUrl}"));
        Assert.Equal("4711", (string)read["model"]["aceCardNumber"]);

        var found = await QueryAsync(new { Text = "4711", InviteType = 0, ValidFrom = DateTimeOffset.Now });
        Assert.Contains(found, i => (string)i["inviteId"] == inviteId);
        var expiringEarlier = await QueryAsync(new { Text = "4711", ValidTo = DateTimeOffset.Now.AddDays(1) });
        Assert.DoesNotContain(expiringEarlier, i => (string)i["inviteId"] == inviteId);

        var unknown = await ReadAsync(await fixture.Admin.GetAsync($"api/Invite/{Guid.NewGuid()}?publicMobileAccessUrl={PublicUrl}"));
        Assert.True((bool)unknown["isNotFound"]);
    }

    [Fact]
    public async Task InstallerInvite_IsCreatedAndEdited_CardholderInviteIsNotEdited()
    {
        var created = await ReadAsync(await fixture.Admin.PutAsync(
            $"api/Invite/CreateInstaller?publicMobileAccessUrl={PublicUrl}&firstName=Ann&lastName=Lee&companyName=Acme&email=ann@acme.test&phoneNumber=123&notes=north", null));
        var inviteId = (string)created["model"]["inviteId"];
        Assert.StartsWith("boschmai://", (string)created["model"]["inviteLink"]);
        Assert.NotNull(created["model"]["installerId"]);

        var edited = await ReadAsync(await fixture.Admin.PostAsync(
            $"api/Invite/EditInstaller/{inviteId}?publicMobileAccessUrl={PublicUrl}&firstName=Anna&lastName=Lee&companyName=Acme&email=anna@acme.test&phoneNumber=456&notes=south", null));
        Assert.Equal(Success, (int)edited["resultCode"]);
        var read = (await ReadAsync(await fixture.Admin.GetAsync($"api/Invite/{inviteId}?publicMobileAccessUrl={PublicUrl}")))["model"];
        Assert.Equal(("Anna", "anna@acme.test", "south"), ((string)read["firstName"], (string)read["email"], (string)read["notes"]));

        var cardholderId = (string)(await CreateCardholderAsync("4712", "01"))["model"]["inviteId"];
        var refused = await ReadAsync(await fixture.Admin.PostAsync($"api/Invite/EditInstaller/{cardholderId}?publicMobileAccessUrl={PublicUrl}&firstName=X", null));
        Assert.Equal(0, (int)refused["resultCode"]);
        Assert.Equal("Invalid invite type", (string)refused["errors"][0]);
    }

    [Fact]
    public async Task AcceptInvite_SignsThePhoneRequestWithTheCa_AndCheckValidityKnowsIt()
    {
        var inviteId = (string)(await CreateCardholderAsync("42", "000000010000002A"))["model"]["inviteId"];
        using var phoneKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);

        var accepted = (await AcceptAsync(inviteId, CreateCsr(phoneKey), "phone-1"))["model"];

        Assert.Null(accepted["errorCode"]);
        Assert.Equal("Ixdalin", (string)accepted["companyName"]);
        Assert.Null(accepted["certificateRoot"]);
        Assert.Equal(fixture.Ca.Thumbprint, X509Certificate2.CreateFromPem((string)accepted["certificateCA"]).Thumbprint);
        using var device = X509Certificate2.CreateFromPem((string)accepted["deviceCertificate"]);
        Assert.Equal("CN=000000010000002A", device.Subject);
        Assert.Equal(phoneKey.ExportSubjectPublicKeyInfo(), device.PublicKey.ExportSubjectPublicKeyInfo());
        using var chain = new X509Chain();
        chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
        chain.ChainPolicy.CustomTrustStore.Add(fixture.Root);
        chain.ChainPolicy.ExtraStore.Add(fixture.Ca);
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        Assert.True(chain.Build(device));
        var companyId = (string)accepted["companyID"];
        Assert.Equal(companyId.Split('-').Select(byte.Parse).ToArray(), device.Extensions[CryptoService.CompanyIdExtensionOid].RawData);

        var valid = await ReadAsync(await fixture.FrontChannel.PostAsJsonAsync("api/Invite/CheckValidity", new[] { device.Thumbprint, "FF" }));
        Assert.Equal(new[] { device.Thumbprint }, valid["model"].AsArray().Select(t => (string)t));

        var installerId = (string)(await ReadAsync(await fixture.Admin.PutAsync($"api/Invite/CreateInstaller?publicMobileAccessUrl={PublicUrl}&firstName=Ian", null)))["model"]["inviteId"];
        var installer = (await AcceptAsync(installerId, CreateCsr(phoneKey), "phone-2"))["model"];
        Assert.Equal(fixture.Root.Thumbprint, X509Certificate2.CreateFromPem((string)installer["certificateRoot"]).Thumbprint);
        Assert.Equal("CN=Installer", X509Certificate2.CreateFromPem((string)installer["deviceCertificate"]).Subject);
    }

    [Fact]
    public async Task AcceptInvite_RefusesUsedExpiredAndUnknownInvites()
    {
        using var phoneKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var csr = CreateCsr(phoneKey);
        var usedId = (string)(await CreateCardholderAsync("43", "2B"))["model"]["inviteId"];
        Assert.Null((await AcceptAsync(usedId, csr, "phone-3"))["model"]["errorCode"]);
        var expiredId = (string)(await CreateCardholderAsync("44", "2C"))["model"]["inviteId"];
        using (var db = fixture.CreateDbContext())
        {
            db.Invites.Find(Guid.Parse(expiredId)).ValidTo = DateTimeOffset.Now.AddMinutes(-1);
            db.SaveChanges();
        }

        Assert.Equal("WrongInviteUsed", (string)(await AcceptAsync(usedId, csr, "phone-4"))["model"]["errorCode"]);
        Assert.Equal("WrongInviteNotValid", (string)(await AcceptAsync(expiredId, csr, "phone-5"))["model"]["errorCode"]);
        Assert.Equal("WrongInviteNotFound", (string)(await AcceptAsync(Guid.NewGuid().ToString(), csr, "phone-6"))["model"]["errorCode"]);
        var noCsr = await AcceptAsync(expiredId, null, "phone-7");
        Assert.Equal((0, "Invalid invite accept"), ((int)noCsr["resultCode"], (string)noCsr["errors"][0]));
    }

    [Fact]
    public async Task DeleteInvite_RevokesTheCredentialAndPushesCredentialDeleted()
    {
        var inviteId = (string)(await CreateCardholderAsync("45", "2D"))["model"]["inviteId"];
        using var phoneKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var accepted = (await AcceptAsync(inviteId, CreateCsr(phoneKey), "phone-to-delete"))["model"];
        var thumbprint = X509Certificate2.CreateFromPem((string)accepted["deviceCertificate"]).Thumbprint;

        var deleted = await ReadAsync(await fixture.Admin.DeleteAsync($"api/Invite/{inviteId}"));

        Assert.Equal(Success, (int)deleted["resultCode"]);
        var valid = await ReadAsync(await fixture.FrontChannel.PostAsJsonAsync("api/Invite/CheckValidity", new[] { thumbprint }));
        Assert.Empty(valid["model"].AsArray());
        var push = Assert.Single(await fixture.PushMessagesAsync(), m => (string)m["token"] == "phone-to-delete");
        Assert.Equal(("1", thumbprint, (string)accepted["companyID"]),
            ((string)push["data"]["NotificationType"], (string)push["data"]["InviteKey"], (string)push["data"]["MobileBackendCompanyId"]));
        Assert.True((bool)(await ReadAsync(await fixture.Admin.DeleteAsync($"api/Invite/{inviteId}")))["isNotFound"]);
    }

    [Fact]
    public async Task WorkerThumbprint_RestampsInvitesOfAnOldCaAndPushesThumbprintChanged()
    {
        JsonNode push = null;
        for (var i = 0; i < 100 && push == null; i++)
        {
            push = (await fixture.PushMessagesAsync()).FirstOrDefault(m => (string)m["token"] == BackendFixture.OldInviteToken);
            await Task.Delay(100);
        }

        Assert.NotNull(push);
        Assert.Equal(("2", BackendFixture.OldThumbprint, fixture.Ca.Thumbprint),
            ((string)push["data"]["NotificationType"], (string)push["data"]["OldThumbprint"], (string)push["data"]["NewThumbprint"]));
        using var db = fixture.CreateDbContext();
        Assert.Equal(fixture.Ca.Thumbprint, db.Invites.Find(fixture.OldInviteId).Thumbprint);
    }

    [Fact]
    public async Task AdminApi_NeedsATokenAndTheBackChannelPort()
    {
        var url = $"api/Invite/CreateCardholder?publicMobileAccessUrl={PublicUrl}&aceCardNumber=46";
        Assert.Equal(HttpStatusCode.Unauthorized, (await fixture.BackChannel.PutAsync(url, null)).StatusCode);

        using var onPublicPort = new HttpRequestMessage(HttpMethod.Put, url);
        onPublicPort.Headers.Authorization = fixture.Admin.DefaultRequestHeaders.Authorization;
        Assert.Equal(HttpStatusCode.NotFound, (await fixture.FrontChannel.SendAsync(onPublicPort)).StatusCode);
    }

    [Fact]
    public async Task General_GivesSystemInfoAndRedirectsToTheInviteLink()
    {
        var info = (await ReadAsync(await fixture.Admin.GetAsync("api/General/SystemInfo")))["model"];
        Assert.Matches(@"^\d+-\d+-\d+-\d+$", (string)info["siteID"]);
        Assert.Equal(("Ixdalin", "3.0.122.65229"), ((string)info["companyName"], (string)info["buildVersion"]));

        const string inviteLink = "boschmac://mab.example.com/?payload=eyJ+In0/=";
        using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = fixture.FrontChannel.BaseAddress };
        var response = await client.GetAsync("api/general/redirect/" + WebUtility.UrlEncode(inviteLink));
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal(inviteLink, response.Headers.Location.OriginalString);
    }

    [Fact]
    public async Task Errors_AreAnsweredAsFailureResults()
    {
        var noCard = await ReadAsync(await fixture.Admin.PutAsync($"api/Invite/CreateCardholder?publicMobileAccessUrl={PublicUrl}", null));
        Assert.Equal((0, "ACE card number can not be empty"), ((int)noCard["resultCode"], (string)noCard["errors"][0]));

        // Without the public address the invite link cannot be built; the error filter answers it.
        var noAddress = await ReadAsync(await fixture.Admin.PutAsync("api/Invite/CreateCardholder?aceCardNumber=47", null));
        Assert.Equal(0, (int)noAddress["resultCode"]);
        Assert.NotEmpty(noAddress["errors"].AsArray());
    }

    [Fact]
    public void IxdalinCode_GivesLowAndHighWordAsDecimalCardData()
    {
        Assert.Equal("00000000420000000001", new IxdalinCodeTransformation().ConvertFromCodeToCardData("000000010000002A"));
        Assert.Equal("42949672954294967295", new IxdalinCode().ConvertFromCodeToCardData("FFFFFFFFFFFFFFFF"));
    }

    private static string CreateCsr(ECDsa key) => new CertificateRequest("CN=phone", key, HashAlgorithmName.SHA256).CreateSigningRequestPem();

    private async Task<JsonNode> CreateCardholderAsync(string cardNumber, string codeData) =>
        await ReadAsync(await fixture.Admin.PutAsync($"api/Invite/CreateCardholder?publicMobileAccessUrl={PublicUrl}&aceCardNumber={cardNumber}&aceCardCodeData={codeData}", null));

    private async Task<JsonNode> AcceptAsync(string inviteId, string csr, string notificationToken) =>
        await ReadAsync(await fixture.FrontChannel.PostAsJsonAsync("api/Invite/Accept", new { InviteID = inviteId, CSR = csr, NotificationToken = notificationToken }));

    private async Task<JsonArray> QueryAsync(object search) =>
        (await ReadAsync(await fixture.Admin.PostAsJsonAsync($"api/Invite?publicMobileAccessUrl={PublicUrl}", search)))["model"].AsArray();

    private static async Task<JsonNode> ReadAsync(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonNode.Parse(await response.Content.ReadAsStringAsync());
    }
}
