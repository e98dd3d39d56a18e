using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

public sealed class DeviceGroupTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task DeletedGroupTakesItsAssignmentsAlong()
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
            await scope.Resolve<IPersonDeviceAssignmentService>().CreatePersonAndDeviceAssignmentsAsync(
                new PersonName("Smith"), null, [group], isMultiDeviceUser: true,
                personAccess: new PersonAccess(DateTime.UtcNow, null, true, false, false, "021", PersonAccessType.UserStandard));
        }

        using (var scope = _database.BeginRequest())
        {
            var service = scope.Resolve<IDeviceGroupService>();
            var stored = await service.GetAsync(group.Id, CancellationToken.None);
            await service.DeleteAsync(group.Id, stored.RowVersion, CancellationToken.None);
            await Assert.ThrowsAsync<DeviceGroupNotFoundException>(() => service.DeleteAsync(group.Id, stored.RowVersion, CancellationToken.None));
        }

        using (var scope = _database.BeginRequest())
        {
            Assert.Empty(await scope.Resolve<IDeviceGroupRepository>().AllDeviceGroups.ToListAsync());
            Assert.All(await scope.Resolve<IDeviceAssignmentRepository>().AllDeviceAssignments.ToListAsync(), x => Assert.True(x.Deleted));
        }
    }
}
