/*
 * Stages device group creates, updates and deletes on the shared VALVOZAContext and exposes that
 * context as the unit of work, so none of these changes reach the database until the caller saves
 * through UnitOfWork. Each write attaches a DeviceGroupChangedDomainEvent with its action to the
 * entity. Updates and deletes set the original RowVersion from the caller so that saving can
 * detect concurrent edits. Reads include the parent group and are untracked.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class DeviceGroupRepository : IDeviceGroupRepository
{
    private readonly VALVOZAContext _context;

    public DeviceGroupRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IQueryable<DeviceGroup> AllDeviceGroups => _context.DeviceGroups;
    public IUnitOfWork UnitOfWork => _context;

    public async Task<DeviceGroup> AddAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken)
    {
        // The Created event is attached before the parent is resolved and before the entity is
        // tracked, so it is present whatever the save later does.
        deviceGroup.AddDomainEvent(new DeviceGroupChangedDomainEvent(deviceGroup, EntityActions.Created));
        if (deviceGroup.ParentDeviceGroup is not null)
        {
            // Swaps the caller's parent object for the one returned from the context, so the new
            // group points at that instance rather than at a separate copy.
            var deviceGroupInDbContext = await _context.TryGetSafeAssociatedEntity(deviceGroup.ParentDeviceGroup, cancellationToken);
            deviceGroup.ChangeParentDeviceGroup(deviceGroupInDbContext);
        }

        return _context.DeviceGroups.Add(deviceGroup).Entity;
    }

    public async Task AddManyAsync(IEnumerable<DeviceGroup> deviceGroups, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(deviceGroups, nameof(deviceGroups));
        foreach (var deviceGroup in deviceGroups)
        {
            await AddAsync(deviceGroup, cancellationToken);
        }
    }

    public async Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken)
    {
        // FindAsync returns a tracked entity; when no group has this id, nothing is staged and no
        // error is raised.
        var deviceGroup = await _context.DeviceGroups.FindAsync(new object[] { id }, cancellationToken);

        if (deviceGroup is not null)
        {
            // Overriding the original RowVersion makes the save compare against the version the
            // caller last read rather than the one just loaded.
            _context.Entry(deviceGroup).OriginalValues[nameof(DeviceGroup.RowVersion)] = rowVersion;
            _context.DeviceGroups.Remove(deviceGroup);
            deviceGroup.AddDomainEvent(new DeviceGroupChangedDomainEvent(deviceGroup, EntityActions.Deleted));
        }
    }

    public Task<IReadOnlyList<DeviceGroup>> GetAllAsync(CancellationToken cancellationToken)
    {
        // ContinueWith only casts the List result; the entities are untracked, so editing them
        // needs Update.
        return _context.DeviceGroups.Include(d => d.ParentDeviceGroup).AsNoTracking().ToListAsync(cancellationToken).ContinueWith((dg) => dg.Result as IReadOnlyList<DeviceGroup>, cancellationToken);
    }

    public Task<DeviceGroup?> GetAsync(Guid id, CancellationToken cancellationToken)
    {
        return _context.DeviceGroups
            .Include(dg => dg.ParentDeviceGroup).AsNoTracking()
            .FirstOrDefaultAsync(dg => dg.Id == id, cancellationToken);
    }

    public void Update(DeviceGroup deviceGroup, byte[] rowVersion)
    {
        // Marking the entry Modified attaches an untracked group and flags all of its properties
        // for writing.
        _context.Entry(deviceGroup).State = EntityState.Modified;
        _context.Entry(deviceGroup).OriginalValues[nameof(DeviceGroup.RowVersion)] = rowVersion;
        deviceGroup.AddDomainEvent(new DeviceGroupChangedDomainEvent(deviceGroup, EntityActions.Updated));
    }

    public void UpdateMany(IEnumerable<DeviceGroup> deviceGroups)
    {
        foreach (var deviceGroup in deviceGroups)
        {
            // Each group's own RowVersion is used as the expected original value.
            Update(deviceGroup, deviceGroup.RowVersion);
        }
    }
}
