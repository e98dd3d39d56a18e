using System.Net;
using System.Text.Json;
using Autofac;
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Commands.Versions;
using Ixdalin.MessageBroker.Contracts.Facts.Versions;
using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;
using Ixdalin.MessageBroker.Contracts.RequestResponse.AreaTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CommandTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.DeviceTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.EventTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza;
using Ixdalin.VALVOZA.BackupRestore.Commands;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Synchronization.Commands;
using MassTransit;
using MediatR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixdalin.VALVOZA.Tests;

[Collection(ValvozaCollection.Name)]
public sealed class ValvozaTests(LicensedValvozaFixture fixture)
{
    [Fact]
    public async Task Misc_gives_identity_server_user_languages_and_system_information()
    {
        var client = await fixture.CreateAuthorizedClientAsync();

        using var identityServer = JsonDocument.Parse(await client.GetStringAsync("api/Misc/GetIdentityServer"));
        Assert.Equal(fixture.Authority, identityServer.RootElement.GetProperty("authority").GetString());
        Assert.Equal("http://localhost:5100/signin", identityServer.RootElement.GetProperty("redirect_uri").GetString());

        using var user = JsonDocument.Parse(await client.GetStringAsync("api/Misc/GetCurrentUser"));
        Assert.Equal("Administrator", user.RootElement.GetProperty("userRole").GetString());
        Assert.Equal(("Ada", "Admin"), (user.RootElement.GetProperty("firstName").GetString(), user.RootElement.GetProperty("lastName").GetString()));
        Assert.Equal("DE", user.RootElement.GetProperty("languages").GetProperty("de-DE").GetString());

        using var languages = JsonDocument.Parse(await client.GetStringAsync("api/Misc/GetLanguages"));
        Assert.Contains(languages.RootElement.GetProperty("languages").EnumerateArray(), x => x.GetString() == "DE");

        using var system = JsonDocument.Parse(await client.GetStringAsync("api/Misc/GetSystemInformation"));
        Assert.Equal(Dns.GetHostName(), system.RootElement.GetProperty("serverName").GetString());
    }

    [Fact]
    public async Task Misc_user_needs_a_token_the_sign_in_settings_do_not()
    {
        var client = fixture.Factory.CreateClient();

        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/Misc/GetCurrentUser")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("api/Misc/GetIdentityServer")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/DeviceTree")).StatusCode);
    }

    [Fact]
    public async Task Role_claim_set_to_False_gives_no_access()
    {
        var client = fixture.Factory.CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", await fixture.GetTokenAsync("viewer", "viewer-secret"));

        Assert.Equal(HttpStatusCode.Forbidden, (await client.GetAsync("api/Misc/GetCurrentUser")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await client.PostAsync("api/Person/GetList", new StringContent("{}", System.Text.Encoding.UTF8, "application/json"))).StatusCode);
    }

    [Fact]
    public async Task Persons_are_created_and_the_first_history_page_is_read_without_a_cursor()
    {
        var client = await fixture.CreateAuthorizedClientAsync();

        foreach (var (lastName, passcode) in new[] { ("Lee", "135791"), ("Kim", "246802") })
        {
            var body = $$"""{"firstName":"Ann","lastName":"{{lastName}}","language":"en-US","userType":"UserStandard","passcode":"{{passcode}}"}""";
            var created = await client.PostAsync("api/Person", new StringContent(body, System.Text.Encoding.UTF8, "application/json"));
            Assert.True(HttpStatusCode.Created == created.StatusCode, await created.Content.ReadAsStringAsync());
            using var person = JsonDocument.Parse(await client.GetStringAsync(created.Headers.Location));
            Assert.Equal(lastName, person.RootElement.GetProperty("lastName").GetString());
        }

        var history = await client.GetAsync("api/BackupRestoreHistory/GetList?pageSize=10");
        Assert.True(HttpStatusCode.OK == history.StatusCode, await history.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Saved_device_tree_numbers_a_groups_devices_before_its_child_groups()
    {
        // A group holding a device and a child group, stored as VALVOZA stores them (the tree only reorders).
        var floor = new DeviceGroup("Floor", 9);
        var room = new DeviceGroup("Room", 9, floor);
        var device = new Device("Panel", "", 9, "AB12", "installer", "Panel-Pass1234", floor, new DeviceNetworkAddress("127.0.0.1", "localhost", 1),
            new DeviceProductId("12345.12345678901"), DeviceSynchronizationStatus.Success, []);
        using (var scope = fixture.Factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<VALVOZAContext>();
            context.Attach(device.SynchronizationStatus); // a stored row
            context.AddRange(floor, room, device);
            await context.SaveChangesAsync();
        }

        try
        {
            var client = await fixture.CreateAuthorizedClientAsync();
            var body = $$"""{"groups":[{"deviceGroupID":"{{floor.Id}}","devices":[{"mapDeviceID":"{{device.Id}}"}],"groups":[{"deviceGroupID":"{{room.Id}}"}]}]}""";
            var saved = await client.PostAsync("api/DeviceTree", new StringContent(body, System.Text.Encoding.UTF8, "application/json"));
            Assert.True(HttpStatusCode.OK == saved.StatusCode, await saved.Content.ReadAsStringAsync());

            // Floor is 1; in it the device comes first (2), then the child group (3).
            using var tree = JsonDocument.Parse(await saved.Content.ReadAsStringAsync());
            var group = tree.RootElement.GetProperty("groups").EnumerateArray().Single(g => g.GetProperty("deviceGroupID").GetGuid() == floor.Id);
            Assert.Equal((1, 2, 3), (group.GetProperty("order").GetInt32(), group.GetProperty("devices")[0].GetProperty("order").GetInt32(),
                group.GetProperty("groups")[0].GetProperty("order").GetInt32()));
        }
        finally
        {
            // No device stays behind for the synchronization tests of this collection.
            using var scope = fixture.Factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<VALVOZAContext>();
            context.RemoveRange(await context.Devices.FindAsync(device.Id), await context.DeviceGroups.FindAsync(room.Id), await context.DeviceGroups.FindAsync(floor.Id));
            await context.SaveChangesAsync();
        }
    }

    [Fact]
    public async Task Device_group_update_stores_the_order_asked_for()
    {
        var hall = new DeviceGroup("Hall", 1);
        using (var scope = fixture.Factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<VALVOZAContext>();
            context.Add(hall);
            await context.SaveEntitiesAsync(); // gives the row version
        }

        try
        {
            // The client's group, made into the update command as VALVOZA's mapping does.
            using var scope = fixture.Factory.Services.CreateScope();
            var commandType = typeof(Program).Assembly.GetType("Ixdalin.VALVOZA.Application.DeviceGroups.Commands.UpdateDeviceGroupCommand");
            var command = scope.ServiceProvider.GetRequiredService<IMapper>().Map(
                new Group { DeviceGroupID = hall.Id, Name = "Lobby", Order = 4, ConcurrencyToken = hall.RowVersion }, typeof(Group), commandType);

            var updated = (ResultModel<Group>)await scope.ServiceProvider.GetRequiredService<IMediator>().Send(command);

            Assert.True(updated.ResultCode == Common.Enums.ResultCode.Success, updated.Exception?.ToString());
            Assert.Equal(("Lobby", 4), (updated.Model.Name, updated.Model.Order));
        }
        finally
        {
            using var scope = fixture.Factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<VALVOZAContext>();
            context.Remove(await context.DeviceGroups.FindAsync(hall.Id));
            await context.SaveChangesAsync();
        }
    }

    [Fact]
    public async Task Failed_restore_reaches_the_clients_although_its_history_entry_is_not_written()
    {
        var received = new TaskCompletionSource<JsonElement>(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var connection = fixture.CreateHubConnection("/api/backupRestoreHub", await fixture.GetTokenAsync());
        connection.On<JsonElement>("OnRestore", notification => received.TrySetResult(notification));
        await connection.StartAsync();

        await using var scope = fixture.Factory.Services.GetRequiredService<ILifetimeScope>()
            .BeginLifetimeScope(builder => builder.RegisterInstance(new UnwritableHistory()).As<IBackupRestoreHistoryService>());
        await scope.Resolve<IMediator>().Publish(new RestoreFailedDomainEvent(new IOException("The backup file is damaged.")));

        var notification = await received.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Contains("The backup file is damaged.", notification.ToString());
    }

    [Theory]
    [InlineData("/api/syncHub")]
    [InlineData("/api/changesHub")]
    [InlineData("/api/backupRestoreHub")]
    public async Task Hub_accepts_an_authenticated_connection_only(string path)
    {
        await using var anonymous = fixture.CreateHubConnection(path, null);
        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => anonymous.StartAsync());
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);

        await using var connection = fixture.CreateHubConnection(path, await fixture.GetTokenAsync());
        await connection.StartAsync();
        Assert.Equal(HubConnectionState.Connected, connection.State);
    }

    [Fact]
    public async Task Version_command_is_answered_with_a_version_fact()
    {
        var fact = new TaskCompletionSource<IVersionFact>(TaskCreationOptions.RunContinuationsAsynchronously);
        var handle = fixture.OtherBackEnd.ConnectReceiveEndpoint(e => e.Handler<IVersionFact>(context =>
        {
            fact.TrySetResult(context.Message);
            return Task.CompletedTask;
        }));
        await handle.Ready;
        try
        {
            await fixture.OtherBackEnd.Publish<ISendVersionCommand>(new { });

            var version = await fact.Task.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.False(string.IsNullOrEmpty(version.Name));
        }
        finally
        {
            await handle.StopAsync();
        }
    }

    [Fact]
    public async Task Type_requests_of_the_VALVOZA_domain_are_answered()
    {
        var area = await fixture.OtherBackEnd.CreateRequestClient<IAreaTypesRequest>().GetResponse<IAreaTypesResponse>(new { DomainId = "VALVOZA" });
        Assert.Empty(area.Message.AreaTypes);

        var command = await fixture.OtherBackEnd.CreateRequestClient<ICommandTypesRequest>().GetResponse<ICommandTypesResponse>(new { DomainId = "VALVOZA" });
        Assert.NotNull(command.Message.CommandTypes);

        var device = await fixture.OtherBackEnd.CreateRequestClient<IDeviceTypesRequest>().GetResponse<IDeviceTypesResponse>(new { DomainId = "VALVOZA" });
        Assert.NotNull(device.Message.DeviceTypes);

        var events = await fixture.OtherBackEnd.CreateRequestClient<IEventTypesRequest>().GetResponse<IEventTypesResponse>(new { DomainId = "VALVOZA" });
        Assert.NotEmpty(events.Message.EventTypes);
    }

    [Fact]
    public async Task Type_request_of_another_domain_gets_no_answer()
    {
        var client = fixture.OtherBackEnd.CreateRequestClient<IAreaTypesRequest>(RequestTimeout.After(s: 3));

        await Assert.ThrowsAsync<RequestTimeoutException>(() => client.GetResponse<IAreaTypesResponse>(new { DomainId = "OTHER" }));
    }

    [Fact]
    public async Task Backend_online_and_VALVOZA_user_requests_are_answered()
    {
        var before = DateTime.UtcNow.AddSeconds(-5);
        var online = await fixture.OtherBackEnd.CreateRequestClient<IValvozaBackendOnlineRequest>().GetResponse<IValvozaBackendOnlineResponse>(new { });
        Assert.True(online.Message.ResponseTime >= before);

        var user = await fixture.OtherBackEnd.CreateRequestClient<IValvozaUserRequest>().GetResponse<IValvozaUserResponse>(new { PersonId = "0010000000000042" });
        Assert.Equal("0010000000000042", user.Message.User.PersonId);
        Assert.False(user.Message.User.IsValvozaUser);
    }

    [Fact]
    public async Task VALVOZA_user_is_added_asked_and_removed_over_the_bus()
    {
        const string personId = "0010000000000077";
        var bus = fixture.OtherBackEnd;

        var added = await bus.CreateRequestClient<IValvozaUserUpdateRequest>().GetResponse<IValvozaUserUpdateResponse>(
            new { User = new ValvozaUser { PersonId = personId, IsValvozaUser = true } });
        Assert.True(added.Message.Success);

        var asked = await bus.CreateRequestClient<IValvozaUserRequest>().GetResponse<IValvozaUserResponse>(new { PersonId = personId });
        Assert.True(asked.Message.User.IsValvozaUser);

        var deleted = await bus.CreateRequestClient<IValvozaUserDeleteRequest>().GetResponse<IValvozaUserDeleteResponse>(new { PersonId = personId });
        Assert.True(deleted.Message.Success);

        asked = await bus.CreateRequestClient<IValvozaUserRequest>().GetResponse<IValvozaUserResponse>(new { PersonId = personId });
        Assert.False(asked.Message.User.IsValvozaUser);

        // Deleting a person that is no VALVOZA user fails.
        deleted = await bus.CreateRequestClient<IValvozaUserDeleteRequest>().GetResponse<IValvozaUserDeleteResponse>(new { PersonId = personId });
        Assert.False(deleted.Message.Success);
    }

    [Fact]
    public async Task Device_history_cleanup_runs_when_the_service_starts()
    {
        // History of a device that no longer exists, written while VALVOZA runs.
        var orphan = new DeviceHistory(Guid.NewGuid(), DateTimeOffset.UtcNow, SynchronizationAction.GetSyncID);
        using (var scope = fixture.Factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<VALVOZAContext>();
            context.DeviceHistories.Add(orphan);
            await context.SaveChangesAsync();
        }

        // The next start of VALVOZA on the same database purges it.
        await using var restarted = fixture.Factory.WithWebHostBuilder(_ => { });
        _ = restarted.Server;
        var purged = false;
        for (var attempt = 0; attempt < 50 && !purged; attempt++)
        {
            await Task.Delay(200);
            using var scope = restarted.Services.CreateScope();
            purged = !await scope.ServiceProvider.GetRequiredService<VALVOZAContext>().DeviceHistories.AnyAsync(x => x.Id == orphan.Id);
        }

        Assert.True(purged);
    }

    [Fact]
    public async Task Backup_service_writes_the_backup_asked_for()
    {
        var folder = Path.Combine(Path.GetTempPath(), "valvoza-backups-" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(folder);
        try
        {
            // A backup is refused while a synchronization runs (the one at start included).
            var synchronizationLock = fixture.Factory.Services.GetRequiredService<ISynchronizationLock>();
            for (var attempt = 0; attempt < 50 && synchronizationLock.IsSynchronizationRunning; attempt++)
            {
                await Task.Delay(200);
            }

            using var scope = fixture.Factory.Services.CreateScope();
            var mediator = scope.ServiceProvider.GetRequiredService<IMediator>();
            var configuration = await mediator.Send(new UpdateBackupConfigurationCommand("Backup-Secret-1", 1, 1, true, folder, []));
            Assert.Null(configuration.Exception);

            var backup = await mediator.Send(new InitOnDemandBackupCommand("Backup-Secret-1"));
            Assert.Null(backup.Exception);

            // The background service takes the request and writes the file.
            for (var attempt = 0; attempt < 50 && Directory.GetFiles(folder).Length == 0; attempt++)
            {
                await Task.Delay(200);
            }

            Assert.Single(Directory.GetFiles(folder));

            // Let the backup end before the next test, which may start a synchronization.
            var backupLock = fixture.Factory.Services.GetRequiredService<IBackupRestoreLock>();
            for (var attempt = 0; attempt < 50 && backupLock.IsRunning; attempt++)
            {
                await Task.Delay(200);
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public async Task Background_synchronization_runs_when_asked_and_reports_its_state()
    {
        var states = new List<string>();
        var idleAgain = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        await using var connection = fixture.CreateHubConnection("/api/syncHub", await fixture.GetTokenAsync());
        connection.On<JsonElement>("OnProcessStateChanged", state =>
        {
            lock (states)
            {
                states.Add(state.ToString());
                if (states.Count >= 2)
                {
                    idleAgain.TrySetResult();
                }
            }
        });
        await connection.StartAsync();

        using (var scope = fixture.Factory.Services.CreateScope())
        {
            var result = await scope.ServiceProvider.GetRequiredService<IMediator>().Send(new InitOnDemandSynchronizationCommand());
            Assert.Null(result.Exception);
        }

        await idleAgain.Task.WaitAsync(TimeSpan.FromSeconds(30));
        lock (states)
        {
            // InProgress (1) while the background service synchronizes, then Idle (0).
            Assert.Equal(new[] { "1", "0" }, states.Take(2));
        }
    }

    [Fact]
    public async Task Background_synchronization_goes_on_when_its_settings_cannot_be_read()
    {
        var idle = new SemaphoreSlim(0);
        var valvoza = new ValvozaFixture
        {
            ConfigureContainer = container =>
            {
                container.RegisterInstance(new UnreadableSynchronizationSettings()).As<ISynchronizationConfigurationService>();
                container.RegisterInstance(new IdleStates(idle)).As<INotificationHandler<SynchronizationProcessDomainEvent>>();
            },
        };
        await valvoza.InitializeAsync();
        try
        {
            // Idle at start, then at the end of the round at start, which waits for the next one.
            Assert.True(await idle.WaitAsync(TimeSpan.FromSeconds(30)));
            Assert.True(await idle.WaitAsync(TimeSpan.FromSeconds(30)));

            using (var scope = valvoza.Factory.Services.CreateScope())
            {
                Assert.Null((await scope.ServiceProvider.GetRequiredService<IMediator>().Send(new InitOnDemandSynchronizationCommand())).Exception);
            }

            // The round asked for runs and ends.
            Assert.True(await idle.WaitAsync(TimeSpan.FromSeconds(30)));
        }
        finally
        {
            await valvoza.DisposeAsync();
        }
    }
}

/// <summary>A history whose entries cannot be written: the database save fails after it began.</summary>
internal sealed class UnwritableHistory : IBackupRestoreHistoryService
{
    public async Task CreateAsync(DateTimeOffset historyTime, BackupRestoreAction action, string username = null, string errorLocalizationKey = null,
        string errorMessage = null, DateTimeOffset? backupDate = null, CancellationToken cancellationToken = default)
    {
        await Task.Yield();
        throw new DatabaseException();
    }

    public Task<IReadOnlyList<BackupRestoreHistory>> GetAsync(int entriesToSkip, int maxEntries, CancellationToken cancellationToken) => throw new NotSupportedException();

    public Task<int> GetTotalNumberOfRecordsAsync(CancellationToken cancellationToken) => throw new NotSupportedException();

    public Task AcknowledgeAsync(Guid backupHistoryId, byte[] concurrencyToken, CancellationToken cancellationToken) => throw new NotSupportedException();

    public Task AcknowledgeAllAsync(CancellationToken cancellationToken) => throw new NotSupportedException();

    public int NumberOfUnacknowledged() => throw new NotSupportedException();
}

/// <summary>VALVOZA as AMS leaves it: no licence.</summary>
public sealed class LicenceRefusedTests(ValvozaFixture fixture) : IClassFixture<ValvozaFixture>
{
    [Fact]
    public async Task Resources_are_served_without_token_and_without_licence()
    {
        var client = fixture.Factory.CreateClient();

        var response = await client.GetAsync("api/Resources/GetResources/de-DE");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        Assert.Equal("License", json.RootElement.GetProperty("Error_License").GetString());
        Assert.True(json.RootElement.TryGetProperty("FileVersion", out _));
    }

    [Fact]
    public async Task Every_api_path_but_the_resources_is_refused_because_AMS_grants_no_licence()
    {
        var client = await fixture.CreateAuthorizedClientAsync();
        var requests = new (HttpMethod Method, string Path)[]
        {
            (HttpMethod.Post, "api/Person/GetList"),
            (HttpMethod.Get, "api/DeviceTree"),
            (HttpMethod.Get, "api/MultiUserRange"),
            (HttpMethod.Post, "api/AccessProfile/GetList"),
            (HttpMethod.Post, "api/SmartKeyProfile/GetList"),
            (HttpMethod.Get, "api/Synchronization/SyncStatus"),
            (HttpMethod.Get, "api/SynchronizationConfiguration"),
            (HttpMethod.Get, "api/BackupRestore/IsRunning"),
            (HttpMethod.Get, "api/BackupRestoreConfiguration"),
            (HttpMethod.Get, "api/BackupRestoreHistory/GetList?pageSize=10"),
            (HttpMethod.Get, "api/Misc/GetIdentityServer"),
            (HttpMethod.Get, "api/Misc/GetCurrentUser"),
            (HttpMethod.Post, "api/syncHub/negotiate?negotiateVersion=1"),
        };

        foreach (var (method, path) in requests)
        {
            using var request = new HttpRequestMessage(method, path) { Content = method == HttpMethod.Post ? new StringContent("{}", System.Text.Encoding.UTF8, "application/json") : null };
            var response = await client.SendAsync(request);

            Assert.True(HttpStatusCode.Forbidden == response.StatusCode, $"{method} {path}: {response.StatusCode}");
            Assert.Equal("License", await response.Content.ReadAsStringAsync());
        }

        // The licence was asked of AMS (the stand-in refuses it).
        Assert.True(fixture.Ams.Directory.LicenseRequests > 0);
    }

    [Fact]
    public async Task Licence_is_refused_too_when_AMS_does_not_answer()
    {
        var client = await fixture.CreateAuthorizedClientAsync();
        await fixture.Ams.StopAsync();
        try
        {
            // The licence request times out (5 s); no answer is no licence.
            var response = await client.GetAsync("api/DeviceTree");

            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
            Assert.Equal("License", await response.Content.ReadAsStringAsync());
        }
        finally
        {
            await fixture.Ams.StartAsync();
        }
    }
}

/// <summary>Synchronization settings that cannot be read: the database is unavailable.</summary>
internal sealed class UnreadableSynchronizationSettings : ISynchronizationConfigurationService
{
    public Task<(SynchronizationConfiguration, byte[])> GetAsync(CancellationToken cancellationToken) => throw new DatabaseException();

    public Task<(DomainResponse, byte[])> UpdateAsync(SynchronizationConfiguration config, byte[] concurrencyToken, CancellationToken cancellationToken) =>
        throw new NotSupportedException();
}

/// <summary>Counts the Idle states VALVOZA's background synchronization publishes.</summary>
internal sealed class IdleStates(SemaphoreSlim idle) : INotificationHandler<SynchronizationProcessDomainEvent>
{
    public Task Handle(SynchronizationProcessDomainEvent notification, CancellationToken cancellationToken)
    {
        if (notification.ProcessState == SynchronizationProcessState.Idle)
        {
            idle.Release();
        }

        return Task.CompletedTask;
    }
}
