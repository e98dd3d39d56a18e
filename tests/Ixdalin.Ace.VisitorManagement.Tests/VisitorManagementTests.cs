using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixdalin.Ace.VisitorManagement.Tests;

public class VisitorManagementTests : IClassFixture<VisitorManagementFactory>
{
    private readonly VisitorManagementFactory factory;

    public VisitorManagementTests(VisitorManagementFactory factory)
    {
        this.factory = factory;
    }

    [Fact]
    public async Task GetResources_ReturnsUiTextsWithVersion()
    {
        var texts = JsonSerializer.Deserialize<Dictionary<string, string>>(
            await factory.CreateClient().GetStringAsync("/api/Resources/GetResources/de-DE"));

        Assert.Equal("Accept terms of use", texts["AcceptTermsOfUse"]);
        Assert.Equal("v. " + typeof(ResourcesSerializer).Assembly.GetName().Version, texts["SystemVersion"]);
        Assert.Equal(767, texts.Count);
    }

    private static MultipartFormDataContent FileForm(string fileName)
    {
        var content = new MultipartFormDataContent();
        var fileContent = new ByteArrayContent("hello"u8.ToArray());
        fileContent.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
        content.Add(fileContent, "file", fileName);
        return content;
    }

    [Fact]
    public async Task FileUpload_StoresTheFile_AndRefusesADeniedType()
    {
        var client = factory.ClientFor("admin", "Admin");

        var stored = await (await client.PostAsync("/api/File/Upload", FileForm("hello.txt"))).Content.ReadFromJsonAsync<JsonElement>();
        var denied = await (await client.PostAsync("/api/File/Upload", FileForm("image.SVG"))).Content.ReadFromJsonAsync<JsonElement>();

        var fileId = stored.GetProperty("model").GetProperty("fileID").GetGuid();
        using (var scope = factory.Services.CreateScope())
        {
            var file = await scope.ServiceProvider.GetRequiredService<VMContext>().Files.SingleAsync(f => f.FileID == fileId);
            Assert.Equal("hello.txt", file.OriginalName);
            // Default document period of the seeded configuration, else one year.
            Assert.True(file.ExpirationDate > DateTimeOffset.UtcNow);
        }
        Assert.Equal((int)ResultCode.Failure, denied.GetProperty("resultCode").GetInt32());
        Assert.Equal((int)ErrorCode.FileExtensionNotAllowed, denied.GetProperty("errorCode").GetInt32());
    }

    [Fact]
    public async Task FileUpload_NeedsAUserWithAnAllowedRole()
    {
        var anonymous = await factory.CreateClient().PostAsync("/api/File/Upload", FileForm("hello.txt"));
        var visitor = await factory.ClientFor("guest", "Visitor").PostAsync("/api/File/Upload", FileForm("hello.txt"));

        Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, visitor.StatusCode);
    }

    [Theory]
    [InlineData("/api/Visit/Dashboard")]
    [InlineData("/api/Setting/GetSettings")]
    [InlineData("/api/MobileAccess/CheckAvailability")]
    [InlineData("/api/EmailTemplate/AllTemplates")]
    [InlineData("/api/DocumentTemplate/Template/0")]
    [InlineData("/api/Notification/GetNotifications")]
    [InlineData("/api/Home/About")]
    public async Task LicensedControllers_AreRefused_WithoutVisitorManagementLicence(string url)
    {
        var response = await factory.ClientFor("admin", "Admin").GetAsync(url);

        // The controller's constructor throws LicenseException, which the host answers with 500.
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains(factory.Logs.Lines, l => l.Contains("IsVisitorManagementLicenseKey Failure result"));
        Assert.Contains(factory.Logs.Lines, l => l.EndsWith(nameof(LicenseException)));
    }

    [Fact]
    public async Task VisitHub_AcceptsAConnection()
    {
        var server = factory.Server;
        await using var connection = new HubConnectionBuilder()
            .WithUrl(new Uri(server.BaseAddress, "/visitHub"), options =>
            {
                options.Transports = HttpTransportType.LongPolling;
                options.HttpMessageHandlerFactory = _ => server.CreateHandler();
            })
            .Build();

        await connection.StartAsync();

        Assert.Equal(HubConnectionState.Connected, connection.State);
    }

    [Fact]
    public async Task WorkerSync_FirstPass_UpdatesTheKnownVisitorFromTheEngine_AndStoresTheSyncTime()
    {
        factory.CreateClient();
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (!factory.Logs.Lines.Any(l => l.Contains("[WorkerSync] Worker Sync - processes done")) && DateTime.UtcNow < deadline)
            await Task.Delay(100);

        Assert.True(factory.Logs.Lines.Any(l => l.Contains("[WorkerSync] Number of visitors: 2")), string.Join("\n", factory.Logs.Lines.Where(l => l.Contains("WorkerSync") || l.Contains("ACE"))));
        Assert.DoesNotContain(factory.Logs.Lines, l => l.Contains("WorkerSync") && l.Contains("Exception"));
        Assert.DoesNotContain(factory.Logs.Lines, l => l.Contains("eQueryFailed"));
        using var scope = factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<VMContext>();
        var known = await context.Visitors.SingleAsync(v => v.ACEVisitorID == "00000000000000W1");
        Assert.Equal(("Vera", "Visitor", "vera@example.com"), (known.FirstName, known.LastName, known.Email));
        var settings = await context.Settings.ToListAsync();
        Assert.Contains(settings, s => s.SettingID == new Guid("0BBB1C5C-665A-4A44-A420-7538F0AB849D"));
        var engineVisitor = await scope.ServiceProvider.GetRequiredService<IAceService>().GetVisitorAsync("00000000000000W2");
        Assert.Equal("Nora", engineVisitor.Model.FirstName);
    }

    [Fact]
    public async Task Worker_MailsThePendingCards_AndAnonymisesTheOldVisitor()
    {
        factory.CreateClient();

        var mail = await factory.Mail.WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Contains("admin@example.com", mail);
        Assert.Contains("4711", mail);
        using var scope = factory.Services.CreateScope();
        var old = await scope.ServiceProvider.GetRequiredService<VMContext>().Visitors.SingleAsync(v => v.ACEVisitorID == "00000000000000W9");
        Assert.Equal(("****", "****", "****"), (old.FirstName, old.LastName, old.Email));
    }
}
