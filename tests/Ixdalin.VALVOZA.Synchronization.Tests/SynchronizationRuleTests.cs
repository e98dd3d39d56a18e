using Autofac;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Commands;
using System.Text.Json.Nodes;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Synchronization.Tests;

/// <summary>
/// The rules and failure paths the synchronization jobs rest on.
/// </summary>
public sealed class SynchronizationRuleTests : IAsyncLifetime
{
    private readonly SynchronizationWorld _world = new();

    public Task InitializeAsync() => _world.InitializeAsync();

    public Task DisposeAsync() => _world.DisposeAsync();

    [Fact]
    public async Task The_ranges_are_written_to_the_panels_and_a_person_deleted_in_VALVOZA_is_deleted_from_them()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, _) = await _world.AddPanelAsync();
        var person = await _world.CreateMultiDeviceUserAsync(group, "025", "123789");
        await _world.RunBackgroundSynchronizationAsync();
        Assert.NotNull(_world.PanelState.User("025"));
        Assert.Equal("[[20,30]]", _world.PanelState.MultiUserGroups()["userIds"]!.ToJsonString());

        using (var scope = _world.BeginRequest())
        {
            var service = scope.Resolve<IPersonDeviceAssignmentService>();
            var stored = await service.GetValvozaPersonAsync(person.Id);
            await service.DeletePersonAndDeviceAssignmentsAsync(stored, stored.RowVersion);
        }

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Null(_world.PanelState.User("025"));
        Assert.Empty(_world.Problems);
    }

    [Fact]
    public async Task A_user_made_at_a_panel_outside_the_ranges_is_imported_as_a_local_user_of_that_panel()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (_, device) = await _world.AddPanelAsync();
        _world.PanelState.PostUser(JsonNode.Parse("""
            {"cmd": "CREATE", "id": "050", "firstName": "Bob", "lastName": "Local", "passcode": "505050", "userType": "User:Standard",
             "accessModel": "Staff", "active": true, "activeFrom": "2026-01-01", "activeUntil": "", "language": "en-US"}
            """)!.AsObject());

        await _world.RunBackgroundSynchronizationAsync();

        using var scope = _world.BeginRequest();
        var imported = await scope.Resolve<IPersonRepository>().AllPersons
            .Include(x => x.Name).Include(x => x.Access).Include(x => x.DeviceAssignments).ThenInclude(x => x.Device)
            .SingleAsync(x => x.Access!.LoginID == "050");
        Assert.Equal("Local", imported.Name.LastName);
        Assert.NotEqual(true, imported.IsMultiDeviceUser);
        Assert.Equal(device.Id, Assert.Single(imported.DeviceAssignments).Device!.Id);
        Assert.Empty(_world.Problems);
    }

    [Fact]
    public async Task A_local_user_whose_link_to_the_panel_cannot_be_made_is_imported_once_by_a_later_synchronization()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        await _world.AddPanelAsync();
        _world.PanelState.PostUser(JsonNode.Parse("""
            {"cmd": "CREATE", "id": "050", "firstName": "Bob", "lastName": "Local", "passcode": "505050", "userType": "User:Standard",
             "accessModel": "Staff", "active": true, "activeFrom": "2026-01-01", "activeUntil": "", "language": "en-US"}
            """)!.AsObject());
        _world.PanelLinkFailure = new DatabaseException();

        await _world.RunBackgroundSynchronizationAsync();
        _world.PanelLinkFailure = null;
        await _world.RunBackgroundSynchronizationAsync();

        // One person, linked to the panel: the failed import left nothing behind.
        using var scope = _world.BeginRequest();
        var imported = await scope.Resolve<IPersonRepository>().AllPersons.Include(x => x.DeviceAssignments)
            .Where(x => x.Access!.LoginID == "050").ToListAsync();
        Assert.Single(Assert.Single(imported).DeviceAssignments);
    }

    [Fact]
    public async Task Without_a_multi_device_range_nothing_is_sent_to_the_panels()
    {
        var (group, device) = await _world.AddPanelAsync();
        await _world.CreateMultiDeviceUserAsync(group, "021", "135790");

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Null(_world.PanelState.User("021"));
        Assert.Equal(DeviceSynchronizationStatus.Pending, (await _world.GetDeviceAsync(device.Id)).SynchronizationStatus);
    }

    [Fact]
    public async Task A_panel_that_refuses_the_credentials_leaves_its_device_failed_with_the_reason_in_its_history()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, device) = await _world.AddPanelAsync(password: "Wrong-Pass9876!");
        await _world.CreateMultiDeviceUserAsync(group, "021", "135790");

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Null(_world.PanelState.User("021"));
        Assert.Equal(DeviceSynchronizationStatus.Error, (await _world.GetDeviceAsync(device.Id)).SynchronizationStatus);
        using var scope = _world.BeginRequest();
        var history = await scope.Resolve<IDeviceHistoryRepository>().GetHistoryAsync(device.Id, 0, 50, CancellationToken.None);
        Assert.Equal([SynchronizationAction.GetSyncID, SynchronizationAction.UpdateDateTime], history.Select(x => x.Action).Order());
        Assert.All(history, entry => Assert.Equal(SynchronizationErrorType.PanelRequestError, entry.ErrorType));
        Assert.All(history, entry => Assert.Contains("401", entry.ErrorMessage));
    }

    [Fact]
    public async Task A_synchronization_can_be_cancelled_only_while_it_runs_and_refuses_a_second_start()
    {
        var idle = await _world.SendAsync(new CancelSynchronizationCommand());
        Assert.Equal(ResultCode.Failure, idle.ResultCode);
        Assert.IsType<SynchronizationNoSynchronizationOngoingException>(idle.Exception);

        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, _) = await _world.AddPanelAsync();
        await _world.CreateMultiDeviceUserAsync(group, "021", "135790");
        Common.Models.ResultModel<Models.Synchronization.SyncOnDemandModel>? secondStart = null;
        Common.Models.ResultModel? cancel = null;

        await _world.RunBackgroundSynchronizationAsync(async () =>
        {
            secondStart = await _world.SendAsync(new InitOnDemandSynchronizationCommand());
            cancel = await _world.SendAsync(new CancelSynchronizationCommand());
        });

        Assert.IsType<Common.Exceptions.SynchronizationOngoingException>(secondStart!.Exception);
        Assert.Equal(ResultCode.Success, cancel!.ResultCode);
        Assert.Null(_world.PanelState.User("021"));
    }

    [Fact]
    public async Task A_queued_person_that_AMS_no_longer_holds_is_deleted_in_VALVOZA()
    {
        var (amsId, _, _) = _world.Ams.Directory.Add("Ann", "Smith", null, null, null, null);
        using (var scope = _world.BeginRequest())
        {
            await scope.Resolve<IPersonToSyncService>().AddAsync(amsId, CancellationToken.None);
        }

        await _world.RunBackgroundSynchronizationAsync();
        _world.Ams.Directory.Delete(amsId);
        await _world.RunBackgroundSynchronizationAsync();

        using (var scope = _world.BeginRequest())
        {
            Assert.Null(await scope.Resolve<IPersonService>().GetAcePersonAsync(amsId));
            Assert.Null(await scope.Resolve<IPersonToSyncService>().GetAsync(amsId, CancellationToken.None));
        }

        Assert.Empty(_world.Problems);
    }
}
