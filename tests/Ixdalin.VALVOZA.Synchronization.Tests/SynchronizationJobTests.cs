using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Commands;
using Ixdalin.VALVOZA.Synchronization.Queries;
using Xunit;

namespace Ixdalin.VALVOZA.Synchronization.Tests;

/// <summary>
/// The synchronization jobs as VALVOZA runs them, against the panel and AMS stand-ins.
/// </summary>
public sealed class SynchronizationJobTests : IAsyncLifetime
{
    private readonly SynchronizationWorld _world = new();

    public Task InitializeAsync() => _world.InitializeAsync();

    public async Task DisposeAsync()
    {
        var problems = _world.Problems.ToList();
        await _world.DisposeAsync();
        Assert.Empty(problems);
    }

    [Fact]
    public async Task The_scheduled_synchronization_creates_a_person_made_in_VALVOZA_on_the_panels_of_its_group()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, device) = await _world.AddPanelAsync();
        await _world.CreateMultiDeviceUserAsync(group, "021", "135790");

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Equal("135790", _world.PanelState.Passcode("021"));
        Assert.Equal("Smith", (string?)_world.PanelState.User("021")!["lastName"]);
        Assert.Equal(DeviceSynchronizationStatus.Success, (await _world.GetDeviceAsync(device.Id)).SynchronizationStatus);
        using var scope = _world.BeginRequest();
        var history = await scope.Resolve<IDeviceHistoryRepository>().GetHistoryAsync(device.Id, 0, 50, CancellationToken.None);
        Assert.Contains(history, x => x.Action == SynchronizationAction.CreateUser && x.ErrorType is null);
    }

    [Fact]
    public async Task A_passcode_changed_in_VALVOZA_is_sent_to_the_panels_by_the_next_synchronization()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, _) = await _world.AddPanelAsync();
        var person = await _world.CreateMultiDeviceUserAsync(group, "023", "111111");
        await _world.RunBackgroundSynchronizationAsync();

        await _world.ChangePasscodeAsync(person.Id, "246810");
        await _world.RunBackgroundSynchronizationAsync();

        Assert.Equal("246810", _world.PanelState.Passcode("023"));
    }

    [Fact]
    public async Task A_passcode_changed_at_a_panel_keypad_is_taken_over_by_VALVOZA()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, _) = await _world.AddPanelAsync();
        var person = await _world.CreateMultiDeviceUserAsync(group, "024", "111111");
        await _world.RunBackgroundSynchronizationAsync();

        _world.PanelState.PostUser(new System.Text.Json.Nodes.JsonObject { ["cmd"] = "UPDATE", ["id"] = "024", ["passcode"] = "975310" });
        await _world.RunBackgroundSynchronizationAsync();

        using var scope = _world.BeginRequest();
        Assert.Equal("975310", (await scope.Resolve<IPersonService>().GetValvozaPersonAsync(person.Id))!.Passcode.Value);
        Assert.Equal("975310", _world.PanelState.Passcode("024"));
    }

    [Fact]
    public async Task Persons_queued_from_AMS_are_created_in_VALVOZA_and_a_newer_VALVOZA_name_goes_back_to_AMS()
    {
        var (amsId, _, _) = _world.Ams.Directory.Add("Ann", "Smith", null, null, null, null);
        using (var scope = _world.BeginRequest())
        {
            await scope.Resolve<IPersonToSyncService>().AddAsync(amsId, CancellationToken.None);
        }

        await _world.RunBackgroundSynchronizationAsync();

        using (var scope = _world.BeginRequest())
        {
            var service = scope.Resolve<IPersonService>();
            var created = (await service.GetAcePersonAsync(amsId))!;
            Assert.Equal(("Ann", "Smith"), (created.Name.FirstName, created.Name.LastName));
            await service.UpdateAsync(created, created.RowVersion, personName: new PersonName("Ann", "Jones"), effectivateChanges: true);
        }

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Equal("Jones", _world.Ams.Directory.FindMany([amsId]).Single().LastName);
    }
}

/// <summary>The on-demand synchronization job, with the cooldown VALVOZA keeps between two requests.</summary>
public sealed class OnDemandSynchronizationTests : IAsyncLifetime
{
    private readonly SynchronizationWorld _world = new(cooldownInMinutes: 10);

    public Task InitializeAsync() => _world.InitializeAsync();

    public Task DisposeAsync() => _world.DisposeAsync();

    [Fact]
    public async Task On_demand_synchronization_wakes_the_background_run_reports_its_status_and_waits_for_the_cooldown()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, _) = await _world.AddPanelAsync();
        await _world.CreateMultiDeviceUserAsync(group, "022", "246802");

        SynchronizationProcessState? during = null;
        await _world.RunBackgroundSynchronizationAsync(async () => during = (await _world.SendAsync(new GetSynchronizationStatusQuery())).Model.Status);

        Assert.Equal(SynchronizationProcessState.InProgress, during);
        Assert.Equal(SynchronizationProcessState.Idle, (await _world.SendAsync(new GetSynchronizationStatusQuery())).Model.Status);
        Assert.Equal("246802", _world.PanelState.Passcode("022"));
        var again = await _world.SendAsync(new InitOnDemandSynchronizationCommand());
        Assert.False(again.Model.IsStarted);
        Assert.True(again.Model.WaitingTimeToStart > TimeSpan.FromMinutes(9));
        Assert.Empty(_world.Problems);
    }
}
