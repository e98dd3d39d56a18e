using System.Text.Json.Nodes;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>Installers through YPTOKEYMobileAccessSender, its token service and registration server on 127.0.0.1.</summary>
public class MobileAccessTests : IDisposable
{
    private readonly VisitorDatabase db = new();

    public void Dispose() => db.Dispose();

    [Fact]
    public async Task InstallerWhoseInviteIsPendingIsListedAsNotAccepted()
    {
        // token service and registration server: the registration server keeps the users created on it as sent
        var users = new List<JsonObject>();
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        await using var server = builder.Build();
        server.MapPost("/newinvite", () => Results.Json(new { Regid = "reg-1", UserToken = "user-token", DelegatorToken = "delegator-token" }));
        server.MapPost("/api/users/create", (JsonObject user) => { lock (users) users.Add(user); return Results.Json(new { Result = "ok" }); });
        server.MapGet("/api/users", () => { lock (users) return Results.Json(users.ToList()); });
        await server.StartAsync();
        using (var context = db.NewContext())
        {
            context.ConfigurationSystems.Add(new ConfigurationSystem { Group = "general", Key = "Yptokey_RegServerAddress", Value = server.Urls.First() });
            await context.SaveChangesAsync();
        }
        var sender = new YPTOKEYMobileAccessSender(new CryptographyService(NullLogger<CryptographyService>.Instance),
            Options.Create(new SettingsConfig { MobileAccess = new MobileAccessConfig { Backend = server.Urls.First() } }),
            NullLogger<YPTOKEYMobileAccessSender>.Instance, db.NewContext());

        var created = await sender.EditInstaller(new Installer { FirstName = "Ivo", LastName = "Fitter", Email = "ivo@example.com", CompanyName = "Fit-out Ltd" });
        var listed = await sender.GetInstallers();

        Assert.Equal(ResultCode.Success, created.ResultCode);
        var installer = Assert.Single(listed.Model);
        Assert.False(installer.IsInviteAccepted);
        Assert.Equal(0, installer.InviteStatusID);
    }
}
