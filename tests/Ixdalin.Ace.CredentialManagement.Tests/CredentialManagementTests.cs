using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace Ixdalin.Ace.CredentialManagement.Tests;

public class CredentialManagementTests : IClassFixture<CredentialManagementFactory>
{
    private readonly CredentialManagementFactory factory;

    public CredentialManagementTests(CredentialManagementFactory factory)
    {
        this.factory = factory;
    }

    [Fact]
    public async Task GetResources_ReturnsUiTextsWithVersion_AndFallsBackForUnknownLanguage()
    {
        var client = factory.CreateClient();

        var german = JsonSerializer.Deserialize<Dictionary<string, string>>(await client.GetStringAsync("/api/Resources/GetResources/de-DE"));
        var unknown = JsonSerializer.Deserialize<Dictionary<string, string>>(await client.GetStringAsync("/api/Resources/GetResources/xx-notalanguage-1"));

        Assert.Equal("Accept terms of use", german["AcceptTermsOfUse"]);
        Assert.Equal("v. 1.0.154.52488", german["SystemVersion"]);
        Assert.Equal(german.Count, unknown.Count);
    }

    [Fact]
    public async Task Help_ReturnsHelpPage_AndEnglishForMissingLanguage()
    {
        var client = factory.CreateClient();

        Assert.Equal("/static_help/en-us.html", await client.GetStringAsync("/api/Home/Help/en-us"));
        Assert.Equal("/static_help/en-us.html", await client.GetStringAsync("/api/Home/Help/de-de"));
        Assert.Contains("Credential Management help", await client.GetStringAsync("/static_help/en-us.html"));
    }

    [Fact]
    public async Task About_ListsOperatorAndVersion_AndMobileAccessNotAvailable()
    {
        var about = await factory.ClientFor("admin").GetFromJsonAsync<JsonElement>("/api/Home/About");

        var entries = about.GetProperty("model").EnumerateArray()
            .ToDictionary(e => e.GetProperty("key").GetString(), e => e.GetProperty("value").GetString());
        Assert.Equal("admin", entries["OperatorName"]);
        Assert.Equal("1.0.154.52488", entries["VersionVM"]);
        Assert.Equal("Not available", entries["MobileAccess"]);
    }

    [Fact]
    public async Task About_WithoutUser_IsUnauthorized()
    {
        var response = await factory.CreateClient().GetAsync("/api/Home/About");

        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }

    [Fact]
    public async Task File_UploadAndUpdateInfo_StoreTheFile_DownloadNeedsSqlServer()
    {
        var client = factory.ClientFor("admin");
        var content = new MultipartFormDataContent();
        var fileContent = new ByteArrayContent("hello"u8.ToArray());
        fileContent.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
        content.Add(fileContent, "file", "hello.txt");

        var uploaded = await (await client.PostAsync("/api/File/Upload", content)).Content.ReadFromJsonAsync<JsonElement>();
        var fileId = uploaded.GetProperty("model").GetProperty("fileID").GetGuid();
        var expiration = new DateTimeOffset(2030, 1, 31, 12, 0, 0, TimeSpan.Zero);
        var updated = await (await client.PostAsJsonAsync("/api/File/UpdateFileInfo", new { fileID = fileId, expirationDate = expiration })).Content.ReadFromJsonAsync<JsonElement>();
        var download = await client.GetAsync($"/api/File/{fileId}");

        Assert.Equal(1, updated.GetProperty("resultCode").GetInt32());
        using var scope = factory.Services.CreateScope();
        var stored = await scope.ServiceProvider.GetRequiredService<CMContext>().Files.SingleAsync(f => f.FileID == fileId);
        Assert.Equal("hello.txt", stored.OriginalName);
        Assert.Equal(expiration, stored.ExpirationDate);
        Assert.Equal("hello"u8.ToArray(), stored.FileValue);
        // The download reads the file with T-SQL through SqlConnection: on SQLite it is not found.
        Assert.Equal(HttpStatusCode.NotFound, download.StatusCode);
    }

    [Theory]
    [InlineData("/api/Person/00000000-0000-0000-0000-000000000001")]
    [InlineData("/api/Setting/GetPersonSettings")]
    [InlineData("/api/MobileAccess/CheckAvailability")]
    [InlineData("/api/EmailTemplate/AllTemplates")]
    public async Task LicensedControllers_AreRefused_WithoutCredentialManagementLicence(string url)
    {
        var response = await factory.ClientFor("admin").GetAsync(url);

        // The controller's constructor throws LicenseException, which the host answers with 500.
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains(factory.Logs.Lines, l => l.Contains("IsCredentialManagementLicenseKey Failure result"));
        Assert.Contains(factory.Logs.Lines, l => l.EndsWith(nameof(LicenseException)));
    }

    [Fact]
    public async Task Operator_IsForbidden_OnAdministratorOnlyController()
    {
        var response = await factory.ClientFor("operator").GetAsync("/api/EmailTemplate/AllTemplates");

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    [Fact]
    public async Task UserWithoutAceRights_IsForbidden_OnPersons()
    {
        var response = await factory.ClientFor("nobody").GetAsync("/api/Person/00000000-0000-0000-0000-000000000001");

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    [Fact]
    public void Roles_AskedByControllers_AreHeldByTheAceRoleClaims()
    {
        Assert.Equal("ACSAdministrator", new IxdalinAuthorizeAttribute(UserRoleEnum.Administrator).Roles);
        Assert.Equal("ACSAdministrator,Operator", new IxdalinAuthorizeAttribute(UserRoleEnum.Organizer, UserRoleEnum.OrganizerWithBlacklist).Roles);
        Assert.Equal("ACSAdministrator", new IxdalinAuthorizeAttribute(UserRoleEnum.System).Roles);
    }

    [Fact]
    public async Task PersonSyncBackgroundService_CopiesAcePersonsAndCards()
    {
        factory.CreateClient();
        using var scope = factory.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<CMContext>();

        Data.Models.Person person = null;
        for (int i = 0; i < 100 && person == null; i++)
        {
            person = await db.Persons.Include(p => p.PersonCards).ThenInclude(pc => pc.Card).AsNoTracking()
                .FirstOrDefaultAsync(p => p.ACEPersonID == "00000000000000P1");
            if (person == null)
                await Task.Delay(100);
        }

        Assert.NotNull(person);
        Assert.Equal("Example", person.LastName);
        Assert.Equal(new DateTime(1985, 3, 14), person.DateOfBirth);
        Assert.Equal("Employee", person.PersClassName);
        Assert.Equal("4711", Assert.Single(person.PersonCards).Card.Number);
    }

    [Fact]
    public async Task PersonHub_AcceptsClients_ForSyncNotifications()
    {
        var response = await factory.ClientFor("admin").PostAsync("/personHub/negotiate?negotiateVersion=1", null);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("connectionToken", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task AceApi_LostSessionWhoseReLoginFails_GivesAFailedResult()
    {
        var config = new AceSDKConfig { Host = "localhost", Username = "cmservice", Password = "secret" };
        using var api = new AceApi(Options.Create(config), NullLogger.Instance,
            new IdentityServerConfig { authority = factory.Authority, client_id = "credentialmanagement", scope = "aceapi" }, new AceObjectBuilder(), () => null);
        await api.ExecuteAsync(false, ae => { ae.Logout(); return new ResultModel(); });
        config.Password = "wrong";

        var result = await api.ExecuteAsync(false, ae => new ResultModel { ResultCode = ResultCode.Success });

        Assert.Equal(ResultCode.Failure, result.ResultCode);
    }

    [Fact]
    public async Task Worker_ReadsSeededRetentionPeriod_AndReportsTheSqlServerOnlyStep()
    {
        factory.CreateClient();
        using var scope = factory.Services.CreateScope();
        var settings = await scope.ServiceProvider.GetRequiredService<IConfigurationService>()
            .GetConfigurationSystemByRoleAsync(UserRoleEnum.Custodian, "");

        Assert.Equal("365", settings.Model["RetentionPeriodDays"].Value);
        for (int i = 0; i < 100 && !factory.Logs.Lines.Any(l => l.Contains("Error while working on retention")); i++)
            await Task.Delay(100);
        Assert.Contains(factory.Logs.Lines, l => l.Contains("Error while working on retention InvalidCastException"));
    }

    [Fact]
    public async Task Retention_AnonymisesPersonsDeletedInAceBeforeTheRetentionPeriod_Only()
    {
        factory.CreateClient();
        using var scope = factory.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<CMContext>();
        var old = new Data.Models.Person { PersonID = Guid.NewGuid(), ACEPersonID = "00000000000000D1", LastName = "Gone", FirstName = "Greta", City = "Berlin", IsDelete = true, UpdateDate = DateTimeOffset.UtcNow.AddDays(-400), CreationDate = DateTimeOffset.UtcNow.AddDays(-800) };
        var recent = new Data.Models.Person { PersonID = Guid.NewGuid(), ACEPersonID = "00000000000000D2", LastName = "Recent", IsDelete = true, UpdateDate = DateTimeOffset.UtcNow.AddDays(-10), CreationDate = DateTimeOffset.UtcNow.AddDays(-800) };
        db.Persons.AddRange(old, recent);
        await db.SaveChangesAsync();

        int cleared = await scope.ServiceProvider.GetRequiredService<IRetentionPolicy>().ClearDataAsync(365);

        db.ChangeTracker.Clear();
        var oldAfter = await db.Persons.SingleAsync(p => p.PersonID == old.PersonID);
        var recentAfter = await db.Persons.SingleAsync(p => p.PersonID == recent.PersonID);
        Assert.Equal(1, cleared);
        Assert.True(oldAfter.WasAppliedRetentionPolicy);
        Assert.Equal(("****", "****", "****"), (oldAfter.LastName, oldAfter.FirstName, oldAfter.City));
        Assert.NotNull(oldAfter.DeletedDate);
        Assert.Equal("Recent", recentAfter.LastName);
        Assert.False(recentAfter.WasAppliedRetentionPolicy);
    }
}
