using System.Net;
using System.Security.Claims;
using System.Text.Json;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Licenses;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Stubs.AmsResponder;
using Ixdalin.VALVOZA.Tests;
using Xunit;

namespace Ixdalin.VALVOZA.AMS.Integration.Tests;

public sealed class AmsIntegrationTests(ValvozaFixture valvoza) : IClassFixture<ValvozaFixture>
{
    [Fact]
    public async Task WithoutLicenceFromAmsNoPersonIsCreated()
    {
        using var scope = valvoza.Factory.Services.CreateScope();

        await Assert.ThrowsAsync<NoLicenseException>(() =>
            scope.ServiceProvider.GetRequiredService<IPersonService>().CreateAsync(new PersonName("Ann", "Smith"), effectivateChanges: true));

        Assert.Empty(await scope.ServiceProvider.GetRequiredService<IPersonRepository>().AllPersons.ToListAsync());
        var license = await scope.ServiceProvider.GetRequiredService<ILicensingService>().GetLicenseAsync(CancellationToken.None);
        Assert.Equal((false, 0, 0), (license.HasLicense, license.NumberOfDevices, license.NumberOfUsers));
    }

    [Fact]
    public async Task PersonIsAddedUpdatedAndDeletedInAms()
    {
        using var scope = valvoza.Factory.Services.CreateScope();
        var ace = scope.ServiceProvider.GetRequiredService<IAceProvider>();

        var created = await ace.CreatePersonAsync(new AcePersonModel { FirstName = "Ann", LastName = "Smith" }, CancellationToken.None);
        Assert.Equal(16, created.Id.Length);
        Assert.Equal(("Ann", "Smith"), (created.FirstName, created.LastName));
        var stored = Assert.Single(valvoza.Ams.Directory.FindMany([created.Id]));
        Assert.Equal(("FF0000E500000001", "FF0000D300000002"), (stored.PersonClass.Id, stored.DivisionId));

        var updated = await ace.UpdatePersonAsync(created with { FirstName = "Anna", LastName = "Jones" }, CancellationToken.None);
        Assert.Equal((created.Id, "Anna", "Jones"), (updated.Id, updated.FirstName, updated.LastName));
        var listed = Assert.Single(await ace.GetPersonListAsync([new AcePersonId(created.Id)], CancellationToken.None));
        Assert.Equal("Jones", listed.LastName);

        Assert.True(await ace.DeletePersonAsync(new AcePersonId(created.Id), CancellationToken.None));
        Assert.Null(await ace.GetPersonAsync(new AcePersonId(created.Id), CancellationToken.None));
        Assert.Empty(valvoza.Ams.Directory.FindMany([created.Id]));
    }

    [Fact]
    public async Task AuditTrailEventOfASignedInUserReachesAms()
    {
        using var scope = valvoza.Factory.Services.CreateScope();
        var auditTrail = scope.ServiceProvider.GetRequiredService<IAuditTrailService>();
        var accessor = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>();
        var externId = Guid.NewGuid().ToString("N");

        accessor.HttpContext = new DefaultHttpContext();
        await auditTrail.PublishAsync(new EventSpecificationBuilder(EventTypeConstants.EventTypeId_ValvozaPerson_Created).WithExternId("anonymous-" + externId), CancellationToken.None);

        accessor.HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity([new Claim("sub", "operator")], "test")) };
        accessor.HttpContext.Connection.RemoteIpAddress = IPAddress.Loopback;
        await auditTrail.PublishAsync(new EventSpecificationBuilder(EventTypeConstants.EventTypeId_ValvozaPerson_Created).WithExternId(externId), CancellationToken.None);

        var recorded = await EventuallyAsync(() => valvoza.Ams.Directory.Events.SingleOrDefault(x => x.ExternId == externId));
        Assert.Equal(("Valvoza person created", "operator", "VALVOZA"), (recorded.Text, recorded.UserName, recorded.DomainId));
        Assert.DoesNotContain(valvoza.Ams.Directory.Events, x => x.ExternId == "anonymous-" + externId);
    }

    [Fact]
    public void EventTypesCarryTheCategoryTheirCategoryKeyNames()
    {
        // The key names the category ("AmsEventCategories.<number>.EventCategoryJson"); its JSON must declare the same number.
        var number = EventTypeConstants.EventCategoryJson.Split('.')[1];

        Assert.All(valvoza.Factory.Services.GetRequiredService<IEventTypeProvider>().GetEventTypes(), eventType =>
        {
            using var category = JsonDocument.Parse(eventType.Properties[EventTypeConstants.EventCategoryJson]);
            Assert.Equal(number, category.RootElement.GetProperty("Number").GetString());
        });
    }

    [Fact]
    public async Task RefusedLicenceIsAskedForAgainNotCached()
    {
        using var scope = valvoza.Factory.Services.CreateScope();
        var licensing = scope.ServiceProvider.GetRequiredService<ILicensingService>();
        var before = valvoza.Ams.Directory.LicenseRequests;

        await licensing.GetLicenseAsync(CancellationToken.None);
        await licensing.GetLicenseAsync(CancellationToken.None);

        Assert.Equal(before + 2, valvoza.Ams.Directory.LicenseRequests);
    }

    [Fact]
    public async Task RequestsAmsRefusesGiveNoPerson()
    {
        using var scope = valvoza.Factory.Services.CreateScope();
        var ace = scope.ServiceProvider.GetRequiredService<IAceProvider>();
        var unknown = new AcePersonId("00FFFFFFFFFFFFFF");

        Assert.Null(await ace.CreatePersonAsync(new AcePersonModel { FirstName = "Ann" }, CancellationToken.None));
        Assert.Null(await ace.UpdatePersonAsync(new AcePersonModel { Id = unknown, FirstName = "Ann", LastName = "Smith" }, CancellationToken.None));
        Assert.False(await ace.DeletePersonAsync(unknown, CancellationToken.None));
        Assert.Null(await ace.GetPersonAsync(unknown, CancellationToken.None));
        Assert.Empty(await ace.GetPersonListAsync([unknown], CancellationToken.None));
    }

    private static async Task<T> EventuallyAsync<T>(Func<T> read) where T : class
    {
        for (var i = 0; i < 100; i++)
        {
            if (read() is { } value)
            {
                return value;
            }

            await Task.Delay(50);
        }

        throw new TimeoutException("AMS did not receive the event.");
    }
}
