using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Domain.Services;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

/// <summary>
/// Persons with their device assignments, their link to the AMS person and the list of AMS
/// persons to synchronize.
/// </summary>
public sealed class PersonServiceTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task LocalUsersOfOneDeviceNeedTheirOwnLogin()
    {
        var device = await CreateDeviceAsync();

        using (var scope = _database.BeginRequest())
        {
            var (person, assignments) = await scope.Resolve<IPersonDeviceAssignmentService>()
                .CreatePersonAndDeviceAssignmentsAsync(new PersonName("Smith"), [device], null, isMultiDeviceUser: false, personAccess: Access("050"));
            Assert.Equal(device.Id, assignments.Single().Device!.Id);
        }

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IPersonDeviceAssignmentService>();
            var inUse = await Assert.ThrowsAsync<PersonLoginIDInUseException>(() => service.CreatePersonAndDeviceAssignmentsAsync(
                new PersonName("Jones"), [device], null, isMultiDeviceUser: false, personAccess: Access("050")));
            Assert.Equal(("050", "Panel 1"), (inUse.LoginID, inUse.DeviceName));

            await Assert.ThrowsAsync<DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException>(() => service.CreatePersonAndDeviceAssignmentsAsync(
                new PersonName("Jones"), null, [new DeviceGroup("Floor 1", 1)], isMultiDeviceUser: false, personAccess: Access("051")));
            await Assert.ThrowsAsync<DeviceAssignmentBadLoginException>(() => service.CreatePersonAndDeviceAssignmentsAsync(
                new PersonName("Jones"), [device], null, isMultiDeviceUser: false, personAccess: Access(null)));
        }
    }

    [Fact]
    public async Task MultiDeviceUserIsAssignedToADeviceGroup()
    {
        DeviceGroup group;
        using (var scope = _database.BeginRequest())
        {
            var repository = scope.Resolve<IDeviceGroupRepository>();
            group = await repository.AddAsync(new DeviceGroup("Floor 1", 1), CancellationToken.None);
            await repository.UnitOfWork.SaveEntitiesAsync();
        }

        using (var scope = _database.BeginRequest())
        {
            var (person, _) = await scope.Resolve<IPersonDeviceAssignmentService>()
                .CreatePersonAndDeviceAssignmentsAsync(new PersonName("Smith"), null, [group], isMultiDeviceUser: true, personAccess: Access("021"));

            var assignment = (await scope.Resolve<IDeviceAssignmentRepository>().GetSpecificPersonAssignmentsAsync(person.Id, CancellationToken.None)).Single();
            Assert.Equal(DeviceAssignmentType.GroupAssignment, assignment.AssignmentType);
            Assert.Equal(group.Id, assignment.DeviceGroup!.Id);
        }
    }

    [Fact]
    public async Task PersonIsLinkedToOneAmsPerson()
    {
        Person person;
        using (var scope = _database.BeginRequest())
        {
            person = await scope.Resolve<IPersonService>().CreateAsync(new PersonName("Smith"), effectivateChanges: true);
        }

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IPersonService>();
            var stored = (await service.GetValvozaPersonAsync(person.Id))!;
            await service.CreateAceAssociationAsync(stored, stored.RowVersion, "AMS0000000000001", CancellationToken.None);

            var linked = (await service.GetAcePersonAsync("AMS0000000000001"))!;
            Assert.Equal(person.Id, linked.Id);
            Assert.Throws<PersonAlreadyAssociatedToAmsPersonException>(() => linked.AssociateWithAcePerson("AMS0000000000002"));

            await service.RemoveAceAssociationAsync(linked, linked.RowVersion, CancellationToken.None);
            Assert.Null(await service.GetAcePersonAsync("AMS0000000000001"));
        }
    }

    [Fact]
    public async Task NewPasscodeKeepsTheHashOfThePreviousOne()
    {
        Person person;
        using (var scope = _database.BeginRequest())
        {
            person = await scope.Resolve<IPersonService>().CreateAsync(new PersonName("Smith"), passcode: "111111", effectivateChanges: true);
        }

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IPersonService>();
            var stored = (await service.GetValvozaPersonAsync(person.Id))!;
            await service.UpdateAsync(stored, stored.RowVersion, passcode: "222222", effectivateChanges: true);

            var updated = (await service.GetValvozaPersonAsync(person.Id))!;
            Assert.Equal("222222", updated.Passcode.Value);
            Assert.True(scope.Resolve<IHashing>().CompareWithHashedString(updated.Passcode.PreviousValue, "111111"));
        }
    }

    [Fact]
    public async Task MultiDeviceLoginBelongsToOnePerson()
    {
        Person owner;
        using (var scope = _database.BeginRequest())
        {
            owner = await scope.Resolve<IPersonService>().CreateAsync(new PersonName("Smith"), isMultiDeviceUser: true, personAccess: Access("021"), effectivateChanges: true);
        }

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IPersonService>();
            Assert.True(await service.IsMultiDeviceLoginIdAlreadyInUseAsync("021", Guid.NewGuid(), CancellationToken.None));
            Assert.False(await service.IsMultiDeviceLoginIdAlreadyInUseAsync("021", owner.Id, CancellationToken.None));
        }
    }

    [Fact]
    public async Task AmsPersonsToSynchronizeAreListedOnceAndPaged()
    {
        using var scope = _database.BeginRequest();
        var service = scope.Resolve<IPersonToSyncService>();
        await service.AddAsync("AMS0000000000002", CancellationToken.None);
        await service.AddAsync("AMS0000000000001", CancellationToken.None);
        await service.AddAsync("AMS0000000000002", CancellationToken.None);

        Assert.Equal(["AMS0000000000001"], (await service.GetPagedPersons2SyncAsync(0, 1, CancellationToken.None)).Select(x => x.Id));
        Assert.Equal(["AMS0000000000002"], (await service.GetPagedPersons2SyncAsync(1, 1, CancellationToken.None)).Select(x => x.Id));
        Assert.True(await service.DeleteAsync("AMS0000000000002", CancellationToken.None));
        Assert.False(await service.DeleteAsync("AMS0000000000002", CancellationToken.None));
    }

    private static PersonAccess Access(string? loginId) => new(DateTime.UtcNow, null, true, false, false, loginId!, PersonAccessType.UserStandard);

    private async Task<Device> CreateDeviceAsync()
    {
        using var scope = _database.BeginRequest();
        return await scope.Resolve<IDeviceService>().CreateDeviceAsync(
            "Panel 1", "Entrance", 1, "AB12CD34", "installer", "Secret#Pass123", null!,
            new DeviceNetworkAddress("10.0.0.1", "panel.local", 443), new DeviceProductId("12345.12345678901"), effectivateChanges: true);
    }
}
