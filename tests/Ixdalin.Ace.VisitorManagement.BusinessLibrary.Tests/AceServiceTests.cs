using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Retention;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>AceService against the ACE SDK stand-in.</summary>
public class AceServiceTests : IClassFixture<AceEngineFixture>
{
    private readonly AceEngineFixture engine;

    public AceServiceTests(AceEngineFixture engine) => this.engine = engine;

    [Fact]
    public async Task LicenceChecksRefuse()
    {
        using var service = engine.NewAceService();
        var licence = service.LicenseVerification();
        Assert.NotNull(licence);
        Assert.Equal(ResultCode.Failure, licence.ResultCode);
        var mobile = service.GetLicenseMobileCards();
        Assert.Equal("0 / 0", mobile.Model);
        var mobileCard = await service.CreateCardMobile(AceEngineFixture.VisitorId, "P1", true, new ConfigurationSystemByGroup { Value = "8" });
        Assert.Equal(ErrorCode.ErrorLicenseMobile, mobileCard.ErrorCode);
    }

    [Fact]
    public void UnreachableEngineIsNoLicenceRefusal()
    {
        // the product lets the request pass (null) while the engine cannot be logged in
        using var service = engine.NewAceService(password: "wrong");
        Assert.Null(service.LicenseVerification());
    }

    [Fact]
    public async Task LostSessionWhoseReLoginFailsGivesAFailedResult()
    {
        var config = new AceSDKConfig { Host = "localhost", Username = "vmservice", Password = "secret" };
        using var api = new AceApi(Options.Create(config), NullLogger.Instance, engine.IdentityServer, new AceObjectBuilder(), () => null);
        await api.ExecuteAsync(false, ae => { ae.Logout(); return new ResultModel(); });
        config.Password = "wrong";

        var result = await api.ExecuteAsync(false, ae => new ResultModel { ResultCode = ResultCode.Success });

        Assert.Equal(ResultCode.Failure, result.ResultCode);
    }

    [Fact]
    public async Task CardsAreAssignedAndReassignedInTheEngine()
    {
        using var service = engine.NewAceService();
        var duration = new ConfigurationSystemByGroup { Value = "8" };
        var first = new VisitCard("0815", "0000000000000815", null, CardTypeEnum.PlasticCard);
        var second = new VisitCard("0816", "0000000000000816", null, CardTypeEnum.PlasticCard);

        var assigned = await service.AssignmentCardsAsync(AceEngineFixture.VisitorId, new List<VisitCard> { first }, duration, "P1");
        Assert.Equal(ResultCode.Success, assigned.ResultCode);
        var card = Assert.Single(assigned.Model);
        Assert.Equal("0000000000000CA1", card.ACECardID);
        Assert.InRange((card.AuthUntil - card.AuthFrom).Value.TotalHours, 7.99, 8);

        var reassigned = await service.ReAssignmentCardsAsync(AceEngineFixture.VisitorId, new List<VisitCard> { second }, new List<VisitCard> { first }, new List<VisitCard>(), duration, "P1");
        Assert.Equal(ResultCode.Success, reassigned.ResultCode);
        Assert.Equal("0000000000000CA2", Assert.Single(reassigned.Model).ACECardID);
        Assert.Equal(ResultCode.Success, (await service.CheckFreeCardAsync(first)).ResultCode);

        var unknown = await service.ReAssignmentCardsAsync(AceEngineFixture.VisitorId, new List<VisitCard> { new("9999", "9999", null, CardTypeEnum.PlasticCard) }, new List<VisitCard> { second }, new List<VisitCard>(), duration, "P1");
        Assert.True(unknown.IsNotFound);
    }

    [Fact]
    public async Task RetentionAnonymizesOldVisitsAndDeletesTheirEngineVisitors()
    {
        using var db = new VisitorDatabase();
        var old = await db.CreateVisitAsync("Ancient", DateTimeOffset.Now.AddDays(-100), DateTimeOffset.Now.AddDays(-100), "000000000000VIS8");
        var recent = await db.CreateVisitAsync("Recent", DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(-1), "000000000000VIS1");
        using (var context = db.NewContext())
        {
            await context.Visits.ForEachAsync(v => v.UpdateDate = DateTimeOffset.Now.AddDays(-90));
            await context.SaveChangesAsync();
        }
        using var aceService = engine.NewAceService();
        var policy = new AnonymizationRetentionPolicy(NullLogger<AnonymizationRetentionPolicy>.Instance, db.NewContext(), aceService);

        Assert.Equal(1, await policy.ClearDataAsync(30));

        var visits = await db.NewContext().Visits.Include(v => v.Visitor).ToDictionaryAsync(v => v.VisitID);
        Assert.True(visits[old].WasAppliedRetentionPolicy);
        Assert.Equal("****", visits[old].Visitor.LastName);
        Assert.Equal("Recent", visits[recent].Visitor.LastName);
        var engineVisitor = new ACEVisitors(LoggedIn());
        engineVisitor.Get("000000000000VIS8");
        Assert.True(engineVisitor.GetDateDeleted() > new DateTime(1900, 1, 1));
    }

    [Fact]
    public async Task SelfRegistrationCreatesTheVisitorInTheEngineAndTheVisit()
    {
        using var db = new VisitorDatabase();
        using var aceService = engine.NewAceService();
        var fields = VisitorDatabase.AllFields();
        fields["DefaultVisitDuration"] = new ConfigurationSystemByGroup { Value = "8" };
        var registration = new VisitSelfRegistration { LastName = "Kiosk", FirstName = "Kim", CompanyName = "Walk-in Ltd", Reason = "Delivery" };

        var saved = await aceService.SaveVisitAsync(registration.ToModel(), false, true, fields, "P1");
        Assert.True(saved.ResultCode == ResultCode.Success, string.Join(";", saved.Errors ?? new List<string>()));
        Assert.False(string.IsNullOrEmpty(saved.Model.ACEVisitorID));
        var visitId = (await db.NewVisitService().EditAsync(saved.Model, "P1", fields)).Model;

        var visit = (await db.NewVisitService().GetAsync(visitId)).Model;
        Assert.Equal(("Kiosk", "Walk-in Ltd", saved.Model.ACEVisitorID), (visit.LastName, visit.CompanyName, visit.ACEVisitorID));
        Assert.True((await db.NewContext().Visits.SingleAsync()).IsSelfRegister);
        var engineVisitor = new ACEVisitors(LoggedIn());
        Assert.Equal(API_RETURN_CODES_CS.eOK, engineVisitor.Get(saved.Model.ACEVisitorID));
        Assert.Equal("Kiosk", engineVisitor.LASTNAME);
    }

    private static AccessEngine LoggedIn()
    {
        var ae = new AccessEngine();
        ae.TokenLogin("token", "localhost");
        return ae;
    }
}
