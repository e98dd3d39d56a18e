using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>Visits through VisitService on SQLite.</summary>
public class VisitServiceTests : IDisposable
{
    private readonly VisitorDatabase db = new();
    private static readonly DateTimeOffset Today = new DateTimeOffset(DateTime.Now.Date.AddHours(10));

    public void Dispose() => db.Dispose();

    [Fact]
    public async Task VisitIsCreatedEditedApprovedListedAndDeleted()
    {
        var visitId = await db.CreateVisitAsync("Smith", Today, Today.AddHours(2));
        var service = db.NewVisitService();

        var created = (await service.GetAsync(visitId)).Model;
        Assert.Equal(("Smith", "Example Ltd", "Meeting", "Anna"), (created.LastName, created.CompanyName, created.Reason, created.HostFirstName));
        Assert.Equal(7, created.VisitorUniqueID.Length);

        // an edit writes only the fields the user may change: the reason stays without VisitReason
        var edit = new VisitEditFromACE(new VisitEdit { VisitID = visitId, LastName = "Smith", FirstName = "Fay", CompanyName = "Other Ltd", Reason = "Changed" });
        Assert.Equal(ResultCode.Success, (await service.EditAsync(edit, "user-1", VisitorDatabase.AllFields(without: "VisitReason"))).ResultCode);
        var edited = (await db.NewVisitService().GetAsync(visitId)).Model;
        Assert.Equal(("Other Ltd", "Meeting"), (edited.CompanyName, edited.Reason));

        var approved = await db.NewVisitService().ApproveDenyAsync(visitId, true, "user-1");
        Assert.Equal((int)StatusApproveEnum.Approve, approved.Model.StatusApproveID);
        Assert.Equal("VisitorApproved", approved.Model.IconStatus);

        var list = (await db.NewVisitService().GetListAsync(new FilterControlVisit { Search = "Smith" }, 20)).Model;
        Assert.Equal(visitId, Assert.Single(list.Visits).VisitID);

        Assert.Equal(ResultCode.Success, (await db.NewVisitService().DeleteAsync(visitId, "user-1")).ResultCode);
        Assert.True((await db.NewContext().Visits.SingleAsync()).IsDelete);
    }

    [Fact]
    public async Task EditOfUnknownVisitIsNotFound()
    {
        var edit = new VisitEditFromACE(new VisitEdit { VisitID = Guid.NewGuid(), LastName = "Nobody" });
        var result = await db.NewVisitService().EditAsync(edit, "user-1", VisitorDatabase.AllFields());
        Assert.Equal(ResultCode.Failure, result.ResultCode);
        Assert.True(result.IsNotFound);
    }

    [Fact]
    public async Task BlacklistAndExemption()
    {
        var visitId = await db.CreateVisitAsync("Black", Today, Today.AddHours(1));
        var user = new Person { ACEPersonID = "00000000000000P1", FirstName = "Anna", LastName = "Example" };

        var listed = await db.NewVisitService().ToBlacklistAsync(visitId, "Rude", user);
        Assert.True(listed.Model.IsBlacklist);
        Assert.Equal("Rude", listed.Model.BlacklistReason);
        Assert.Single((await db.NewVisitService().GetListAsync(new FilterControlVisit { StatusBlacklisted = true }, 20)).Model.Visits);

        // an exemption lets this visit go on while the visitor stays blacklisted
        await db.NewVisitService().RemoveBlacklistAsync(visitId, true, "user-1");
        var visit = (await db.NewVisitService().GetAsync(visitId)).Model;
        Assert.True(visit.IsBlacklist);
        Assert.True(visit.IsExemptBlacklist);

        var removed = await db.NewVisitService().RemoveBlacklistAsync(visitId, false, "user-1");
        Assert.False(removed.Model.IsBlacklist);
    }

    [Fact]
    public async Task DuplicatesAreOverlappingThenSameDayVisitsOfTheVisitor()
    {
        var firstId = await db.CreateVisitAsync("Twice", Today, Today.AddHours(2));
        var uniqueId = (await db.NewVisitService().GetAsync(firstId)).Model.VisitorUniqueID;
        var service = db.NewVisitService();

        var overlapping = await service.CheckDuplicatesAsync(new VisitEdit { VisitorUniqueID = uniqueId, ExpArrival = Today.AddHours(1), ExpDeparture = Today.AddHours(3) });
        Assert.Equal(ResultCode.Failure, overlapping.ResultCode);
        Assert.Equal(firstId, Assert.Single(overlapping.Model.Duplicates).VisitID);

        var sameDay = await service.CheckDuplicatesAsync(new VisitEdit { VisitorUniqueID = uniqueId, ExpArrival = Today.AddHours(5), ExpDeparture = Today.AddHours(6) });
        Assert.Equal(ResultCode.Failure, sameDay.ResultCode);

        // the visit being edited is no duplicate of itself, nor is a visit on another day
        Assert.Equal(ResultCode.Success, (await service.CheckDuplicatesAsync(new VisitEdit { VisitID = firstId, VisitorUniqueID = uniqueId, ExpArrival = Today })).ResultCode);
        var otherDay = await service.CheckDuplicatesAsync(new VisitEdit { VisitorUniqueID = uniqueId, ExpArrival = Today.AddDays(2) });
        Assert.Equal(ResultCode.Success, otherDay.ResultCode);
        Assert.Equal(firstId, otherDay.Model.Visitor.NearestVisitID);
    }

    [Fact]
    public async Task CardAssignmentChecksInAndCardFindsTheVisit()
    {
        var visitId = await db.CreateVisitAsync("Carded", Today, Today.AddHours(8), "00000000000000V1");
        var card = new CardInfo { ACECardID = "0000000000000CA9", Number = "0815", CODEDATA = "0000000000000815", CardTypeID = (int)CardTypeEnum.PlasticCard };

        var assigned = await db.NewVisitService().AssignmentCardsAsync(visitId, "00000000000000V1", new List<CardInfo> { card }, "user-1");
        Assert.Equal(ResultCode.Success, assigned.ResultCode);
        Assert.Equal((int)StatusInOutEnum.InHouse, assigned.Model.StatusInOutID);
        Assert.Equal("0815", Assert.Single(assigned.Model.Cards).CardNumber);

        var byCard = await db.NewVisitService().GetAsync("00000000000000V1", "815");
        Assert.Equal(visitId, byCard.Model.VisitID);

        var summary = (await db.NewVisitService().DashboardAsync(10)).Model;
        Assert.Equal((1, 10, 10), (summary.InHouseVisitorsFact, summary.InHouseVisitorsPlan, summary.InHouseVisitorsPercent));
        Assert.False((await db.NewVisitService().DashboardAsync(0)).Model.ShowDashboard);

        var released = await db.NewVisitService().DeassignmentCardsAsync(new List<VisitCard> { new("0815", "0000000000000815", null, CardTypeEnum.PlasticCard) }, null, "user-1");
        Assert.Equal(ResultCode.Success, released.ResultCode);
        Assert.Empty((await db.NewVisitService().GetAsync(visitId)).Model.Cards);
    }

    [Fact]
    public async Task DashboardCountsTodaysDepartureAsCheckedOut()
    {
        var visitId = await db.CreateVisitAsync("Gone", Today, Today.AddHours(8), "00000000000000V6");
        await db.NewVisitService().AssignmentCardsAsync(visitId, "00000000000000V6", new List<CardInfo> { new() { ACECardID = "0000000000000C06", Number = "6", CODEDATA = "6" } }, "user-1");
        await db.NewVisitService().DeassignmentCardsAsync(new List<VisitCard> { new("6", "6", null, CardTypeEnum.PlasticCard) }, null, "user-1");

        var summary = (await db.NewVisitService().DashboardAsync(10)).Model;
        Assert.Equal((1, 1, 100), (summary.CheckOutVisitorsFact, summary.CheckOutVisitorsPlan, summary.CheckOutVisitorsPercent));
    }

    [Fact]
    public async Task OverdueCardsAreReported()
    {
        var overdueId = await db.CreateVisitAsync("Late", Today.AddDays(-1), DateTimeOffset.Now.AddHours(-1), "00000000000000V2");
        await db.CreateVisitAsync("OnTime", Today, DateTimeOffset.Now.AddHours(3), "00000000000000V3");
        foreach (var (id, ace, cardId) in new[] { (overdueId, "00000000000000V2", "0000000000000C01") })
            await db.NewVisitService().AssignmentCardsAsync(id, ace, new List<CardInfo> { new() { ACECardID = cardId, Number = "1", CODEDATA = "1" } }, "user-1");

        var overdue = (await db.NewVisitService().GetCardOverdueAsync()).Model;
        Assert.Equal(overdueId, Assert.Single(overdue).VisitID);
    }

    [Fact]
    public void CardIsNotOverdueBeforeTheExpectedDepartureGivenAtAnotherOffset()
    {
        // in an hour, written at UTC-12: its clock reading lies hours before the local time
        var visit = new VisitShort { StatusInOutID = (int)StatusInOutEnum.InHouse, ExpDepartureOffset = DateTimeOffset.Now.AddHours(1).ToOffset(TimeSpan.FromHours(-12)) };
        Assert.Equal("CardAssigned", visit.IconStatus);
    }

    [Fact]
    public async Task VisitorIsFoundByUniqueIdOrText()
    {
        var visitId = await db.CreateVisitAsync("Findme", Today, null, "00000000000000V4");
        var uniqueId = (await db.NewVisitService().GetAsync(visitId)).Model.VisitorUniqueID;

        var byUniqueId = (await db.NewVisitService().GetVisitorsAsync(null, uniqueId, 1)).Model;
        Assert.Equal("00000000000000V4", Assert.Single(byUniqueId).ACEVisitorID);
        Assert.Single((await db.NewVisitService().GetVisitorsAsync("findme@example.com", null, 5)).Model);
        Assert.Empty((await db.NewVisitService().GetVisitorsAsync("nobody", null, 5)).Model);
    }

    [Fact]
    public async Task VisitorWhoHasNotSignedTheLegalDocumentHasNoSignedDocument()
    {
        var visitId = await db.CreateVisitAsync("Unsigned", Today, null);
        var uniqueId = (await db.NewVisitService().GetAsync(visitId)).Model.VisitorUniqueID;

        var signed = await db.NewVisitService().CheckSignedLegalDocumentAsync(uniqueId, Guid.NewGuid());

        Assert.Equal(ResultCode.Success, signed.ResultCode);
        Assert.False(signed.Model.HasValue);
    }
}
