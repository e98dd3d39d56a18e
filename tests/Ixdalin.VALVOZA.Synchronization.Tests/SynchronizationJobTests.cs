using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Xunit;

namespace Ixdalin.VALVOZA.Synchronization.Tests;

/// <summary>
/// The synchronization jobs as VALVOZA runs them, against the panel and AMS stand-ins.
/// </summary>
public sealed class SynchronizationJobTests : IAsyncLifetime
{
    private readonly SynchronizationWorld _world = new();

    public Task InitializeAsync() => _world.InitializeAsync();

    public Task DisposeAsync() => _world.DisposeAsync();

    [Fact]
    public async Task A_person_created_in_VALVOZA_is_created_on_the_panels_of_its_group()
    {
        await _world.SetRangesAsync(new MultiUserRange(20, 30));
        var (group, device) = await _world.AddPanelAsync();
        await _world.CreateMultiDeviceUserAsync(group, "021", "135790");

        await _world.RunBackgroundSynchronizationAsync();

        Assert.Equal("135790", _world.PanelState.Passcode("021"));
        Assert.Equal("Smith", (string?)_world.PanelState.User("021")!["lastName"]);
        Assert.Equal(DeviceSynchronizationStatus.Success, (await _world.GetDeviceAsync(device.Id)).SynchronizationStatus);
    }
}
