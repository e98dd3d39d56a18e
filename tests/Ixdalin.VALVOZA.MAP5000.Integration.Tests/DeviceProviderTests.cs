using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Client.Exceptions;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Xunit;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Tests;

/// <summary>
/// The panel jobs through the device provider, as VALVOZA resolves it, against the panel stand-in.
/// </summary>
public sealed class DeviceProviderTests : IAsyncLifetime
{
    private readonly PanelWorld _world = new();

    public Task InitializeAsync() => _world.InitializeAsync();

    public Task DisposeAsync() => _world.DisposeAsync();

    [Fact]
    public async Task Reads_the_certificate_thumbprint_and_the_device_information()
    {
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        var thumbprint = await provider.GetCertificateThumbprintAsync("127.0.0.1", _world.Port, CancellationToken.None);
        var info = await provider.GetDeviceInformationAsync(
            new GetDeviceInformationModel("127.0.0.1", _world.Port, PanelWorld.PanelUser, PanelWorld.PanelPassword, thumbprint), CancellationToken.None);

        Assert.Equal(_world.Thumbprint, thumbprint);
        Assert.Equal("SN-4711", info.SerialNumber);
        Assert.Equal(thumbprint, info.Thumbprint);
    }

    [Fact]
    public async Task A_panel_showing_another_certificate_is_refused_and_the_device_marked_unsecure()
    {
        var device = await _world.AddDeviceAsync(new string('A', 40));
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        var refused = await Assert.ThrowsAsync<ThumbprintException>(() => provider.GetSyncStatusAsync(device, CancellationToken.None));
        Assert.Equal(device.Id, refused.DeviceId);

        var stored = await _world.BeginRequest().Resolve<IDeviceRepository>().GetAsync(device.Id, CancellationToken.None);
        Assert.False(stored!.Secure);
        await Assert.ThrowsAsync<DeviceNotSecuredException>(() => provider.GetSyncStatusAsync(stored, CancellationToken.None));
    }

    [Fact]
    public async Task The_cached_panel_connection_is_replaced_when_the_pinned_thumbprint_changes()
    {
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();
        var wrong = _world.NewDevice(new string('A', 40));
        var right = _world.NewDevice(_world.Thumbprint);

        await Assert.ThrowsAsync<ThumbprintException>(() => provider.GetSyncStatusAsync(wrong, CancellationToken.None));
        var status = await provider.GetSyncStatusAsync(right, CancellationToken.None);

        Assert.Equal(0, status.UserModelSyncID);
    }

    [Fact]
    public async Task Device_information_with_a_wrong_thumbprint_is_refused()
    {
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        await Assert.ThrowsAsync<ThumbprintException>(() => provider.GetDeviceInformationAsync(
            new GetDeviceInformationModel("127.0.0.1", _world.Port, PanelWorld.PanelUser, PanelWorld.PanelPassword, new string('B', 40)), CancellationToken.None));
    }

    [Fact]
    public async Task Wrong_panel_credentials_are_refused()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint, password: "Wrong-Pass1234");
        using var scope = _world.BeginRequest();

        var error = await Assert.ThrowsAsync<ApiException>(() => scope.Resolve<IDeviceProvider>().GetAllDeviceUserIdsAsync(device, CancellationToken.None));
        Assert.Equal(401, error.StatusCode);
    }

    [Fact]
    public async Task Creates_lists_updates_and_deletes_panel_users_with_their_passcodes()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint);
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        var created = await provider.CreateUserAsync(device, NewUser("7", "1234"), CancellationToken.None);
        await provider.CreateUserAsync(device, NewUser("8", "5678"), CancellationToken.None);
        Assert.Equal("1234", _world.State.Passcode("7"));

        var update = NewUser("7", "4321");
        update.LastName = "Renamed";
        var updated = await provider.UpdateUserAsync(device, update, CancellationToken.None);
        Assert.Equal("4321", _world.State.Passcode("7"));

        var user = await provider.GetDeviceUserAsync(device, "7", CancellationToken.None);
        Assert.Equal("Renamed", user.LastName);
        Assert.Equal("Staff", user.AccessModel);
        Assert.Null(user.Passcode);

        var changes = await provider.GetAllDeviceUsersChangesFromUserModelListAsync(device, created.UserModelSyncID, TimeSpan.FromSeconds(10), CancellationToken.None);
        Assert.Equal(new[] { "8", "7" }, changes.Users.Keys);
        Assert.Equal(updated.UserModelSyncID, changes.UserModelSyncID);

        var deleted = await provider.DeleteUserAsync(device, new MapDeleteUserModel { Id = "8" }, CancellationToken.None);
        var all = await provider.GetAllDeviceUsersFromUserModelListAsync(device, null, CancellationToken.None);
        var ids = await provider.GetAllDeviceUserIdsAsync(device, CancellationToken.None);
        var sync = await provider.GetSyncStatusAsync(device, CancellationToken.None);

        Assert.Equal(new[] { "7" }, all.Users.Keys);
        Assert.Equal(new[] { "7" }, ids);
        Assert.Equal(deleted.UserModelSyncID, sync.UserModelSyncID);
        Assert.True(deleted.UserModelSyncID > updated.UserModelSyncID);
    }

    [Fact]
    public async Task A_user_that_exists_is_not_created_twice()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint);
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();
        await provider.CreateUserAsync(device, NewUser("7", "1234"), CancellationToken.None);

        var error = await Assert.ThrowsAsync<ApiException<Error409>>(() => provider.CreateUserAsync(device, NewUser("7", "9999"), CancellationToken.None));

        Assert.Equal(409, error.StatusCode);
        Assert.Equal("1234", _world.State.Passcode("7"));
    }

    [Fact]
    public async Task Reads_access_and_smart_key_profiles()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint);
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        var access = await provider.GetAllAccessProfilesAsync(device, CancellationToken.None);
        var smartKeys = await provider.GetAllSmartKeyProfilesAsync(device, CancellationToken.None);

        Assert.Contains(access.List, profile => profile.AccessModelID == "Staff" && profile.AccessProfileLevel == 3);
        Assert.Contains(smartKeys.List, profile => profile.SmartkeyModelID == "Standard");
    }

    [Fact]
    public async Task Writes_and_reads_multi_user_ranges()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint);
        using var scope = _world.BeginRequest();
        var provider = scope.Resolve<IDeviceProvider>();

        await provider.UpdateMultiDeviceUserRangesAsync(device, new[] { new MultiUserRange(100, 199), new MultiUserRange(500, null) }, 42, CancellationToken.None);
        var ranges = await provider.GetAllMultiDeviceUserRangesAsync(device, CancellationToken.None);

        Assert.Equal(42, ranges.MultiDeviceUserRangeSyncID);
        Assert.Equal(new Dictionary<uint, uint?> { [100] = 199, [500] = null }, ranges.UserIds);
    }

    [Fact]
    public async Task Sets_the_panel_clock_to_utc()
    {
        var device = await _world.AddDeviceAsync(_world.Thumbprint);
        using var scope = _world.BeginRequest();

        await scope.Resolve<IDeviceProvider>().SynchronizeDateTimeAsync(device, CancellationToken.None);

        Assert.InRange(_world.State.ClockOffset, TimeSpan.FromSeconds(-5), TimeSpan.FromSeconds(5));
    }

    private static MapUserModelPost NewUser(string id, string passcode) => new()
    {
        Id = id,
        FirstName = "First " + id,
        LastName = "Last " + id,
        Passcode = passcode,
        UserType = UserBasicDataUserType.UserStandard,
        AccessModel = "Staff",
        Active = true,
        Language = UserBasicDataLanguage.EnUS,
    };
}
