using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>The Visitor Management database on SQLite (schema from the model), as Provider=Sqlite gives it.</summary>
public sealed class VisitorDatabase : IDisposable
{
    private readonly SqliteConnection connection = new("Data Source=:memory:");
    private readonly ServiceProvider services;

    public VisitorDatabase()
    {
        connection.Open();
        services = new ServiceCollection()
            .AddSingleton<IHttpContextAccessor>(new HttpContextAccessor())
            .AddDbContext<VMContext>(o => o.UseSqlite(connection))
            .BuildServiceProvider();
        NewContext().Database.EnsureCreated();
    }

    public VMContext NewContext() => services.CreateScope().ServiceProvider.GetRequiredService<VMContext>();

    public VisitService NewVisitService() => new(NullLogger<VisitService>.Instance, NewContext());

    /// <summary>Every field of the visit form may be written.</summary>
    public static Dictionary<string, ConfigurationSystemByGroup> AllFields(params string[] without)
    {
        var keys = new[] { "PersonalDataFirstName", "PersonalDataCompany", "PersonalDataEmail", "VisitExpectedArrival", "VisitExpectedDeparture",
                           "VisitReason", "VisitLocation", "VisitHost" };
        return keys.Except(without).ToDictionary(k => k, k => new ConfigurationSystemByGroup { Value = "1" });
    }

    /// <summary>Creates a visit through the service as the visit form does; returns its id.</summary>
    public async Task<Guid> CreateVisitAsync(string lastName, DateTimeOffset? expArrival, DateTimeOffset? expDeparture, string aceVisitorId = null)
    {
        var edit = new VisitEditFromACE(new VisitEdit
        {
            LastName = lastName, FirstName = "Fay", CompanyName = "Example Ltd", Email = lastName.ToLower() + "@example.com",
            ExpArrival = expArrival, ExpDeparture = expDeparture, Reason = "Meeting", Location = "Lobby", ACEHostPersonID = "00000000000000P1"
        })
        { ACEVisitorID = aceVisitorId, HostLastName = "Example", HostFirstName = "Anna", HostEmail = "anna@example.com" };
        var result = await NewVisitService().EditAsync(edit, "user-1", AllFields());
        Assert.True(result.ResultCode == Common.Enums.ResultCode.Success, string.Join(";", result.Errors ?? new List<string>()));
        return result.Model;
    }

    public void Dispose()
    {
        services.Dispose();
        connection.Dispose();
    }
}
