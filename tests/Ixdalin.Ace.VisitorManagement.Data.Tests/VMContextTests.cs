using System.Security.Claims;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixdalin.Ace.VisitorManagement.Data.Tests;

/// <summary>The Visitor Management database on SQLite (Provider=Sqlite): schema and seed from the model.</summary>
public class VMContextTests : IDisposable
{
    private readonly SqliteConnection connection = new("Data Source=:memory:");
    private readonly ServiceProvider services;
    private readonly HttpContextAccessor httpContextAccessor = new();

    public VMContextTests()
    {
        connection.Open();
        services = new ServiceCollection()
            .AddSingleton<IHttpContextAccessor>(httpContextAccessor)
            .AddDbContext<VMContext>(o => o.UseSqlite(connection))
            .BuildServiceProvider();
        using var scope = services.CreateScope();
        scope.ServiceProvider.GetRequiredService<VMContext>().Database.EnsureCreated();
    }

    public void Dispose()
    {
        services.Dispose();
        connection.Dispose();
    }

    private VMContext NewContext() => services.CreateScope().ServiceProvider.GetRequiredService<VMContext>();

    [Fact]
    public async Task SchemaAndSeedComeFromTheModel()
    {
        using var db = NewContext();
        Assert.True(await db.ConfigurationSystems.CountAsync() > 100);
        Assert.Equal(new[] { EmailTemplateType.MobileAccessInvitation, EmailTemplateType.SetupAccessInvitation, EmailTemplateType.VisitInvitation,
                             EmailTemplateType.VisitorArrival, EmailTemplateType.VisitorCardOverdue },
            await db.EmailTemplates.OrderBy(t => t.EmailTemplateTypeID).Select(t => t.EmailTemplateTypeID).ToArrayAsync());
        var pendingCards = await db.Notifications.SingleAsync();
        Assert.Equal(ConfigurationHelper.NotificationTypes_PendingCards, pendingCards.NotificationID);
        Assert.False(pendingCards.IsEnable);

        // visits are filtered and ordered by their DateTimeOffset columns
        var visitor = new Visitor { VisitorID = Guid.NewGuid(), UniqueID = "U1" };
        db.Visitors.Add(visitor);
        var now = DateTimeOffset.UtcNow;
        db.Visits.Add(new Visit { VisitID = Guid.NewGuid(), VisitorID = visitor.VisitorID, CreationDate = now, ExpArrival = now.AddHours(2) });
        var early = new Visit { VisitID = Guid.NewGuid(), VisitorID = visitor.VisitorID, CreationDate = now, ExpArrival = now.AddHours(1) };
        db.Visits.Add(early);
        await db.SaveChangesAsync();
        Assert.Equal(early.VisitID, await db.Visits.Where(v => v.ExpArrival > now).OrderBy(v => v.ExpArrival).Select(v => v.VisitID).FirstAsync());
    }

    [Fact]
    public async Task PreviewModeSavesOnlyPreviewConfiguration()
    {
        httpContextAccessor.HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("IsActivePreviewMode", "1") }, "test"))
        };
        using (var db = NewContext())
        {
            db.Visitors.Add(new Visitor { VisitorID = Guid.NewGuid(), UniqueID = "U2" });
            await db.SaveChangesAsync();
        }
        using (var db = NewContext())
        {
            db.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem { Group = "G", Key = "K", PersonID = "P", Value = "V" });
            await db.SaveChangesAsync();
        }
        httpContextAccessor.HttpContext = null;
        using var check = NewContext();
        Assert.False(await check.Visitors.AnyAsync());
        Assert.Equal("V", (await check.PreviewConfigurationSystems.SingleAsync()).Value);
    }

    [Fact]
    public async Task PreviewModeSavesPreviewConfiguration_NextToLoadedSettings()
    {
        httpContextAccessor.HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("IsActivePreviewMode", "1") }, "test"))
        };
        using (var db = NewContext())
        {
            // as ConfigurationService does: the current settings are loaded (tracked) before the preview rows are added
            var setting = await db.ConfigurationSystems.FirstAsync();
            db.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem { Group = setting.Group, Key = setting.Key, PersonID = "P", Value = "V" });
            await db.SaveChangesAsync();
        }
        httpContextAccessor.HttpContext = null;
        using var check = NewContext();
        Assert.Equal("V", (await check.PreviewConfigurationSystems.SingleAsync()).Value);
    }
}
