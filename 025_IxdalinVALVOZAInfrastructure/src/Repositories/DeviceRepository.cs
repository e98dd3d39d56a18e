/*
 * Stages Device aggregate writes on the EF Core context's change tracker without saving them, and
 * answers read queries against the same context. Callers commit the staged work through
 * UnitOfWork, which is that same context. Before a device is added or updated, its synchronization
 * status and device group are looked up with the context's TryGetSafe helpers, and any match is
 * put on the entity in place of the instance that came in. Each add, update or delete puts a
 * DeviceChangedDomainEvent on the entity with the matching action. Deletes and updates also set
 * the caller's row version as the original value EF Core compares against when saving.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class DeviceRepository
    : IDeviceRepository
{
    private readonly VALVOZAContext _context;

    public DeviceRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    /// The repository and the unit of work share one context, so calling save on it commits every
    /// add, update and delete staged here.
    /// </summary>
    public IUnitOfWork UnitOfWork => _context;

    public IQueryable<Device> AllDevices => _context.Devices;

    /// <exception cref="ArgumentNullException"></exception>
    public async Task<Device> AddAsync(Device device,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));

        // An association is replaced only when the helper returns a match; on null the device
        // keeps the instance it arrived with.
        if (device.SynchronizationStatus is not null)
        {
            var synchronizationStatus =
                await _context.TryGetSafeAssociatedEnumeration<DeviceSynchronizationStatus>(device.SynchronizationStatus,
                    cancellationToken);

            if (synchronizationStatus is not null)
            {
                device.ChangeSynchronizationStatus(synchronizationStatus);
            }
        }

        if (device.DeviceGroup is not null)
        {
            var deviceGroup = await _context.TryGetSafeAssociatedEntity(device.DeviceGroup, cancellationToken);

            if (deviceGroup is not null)
            {
                device.ChangeDeviceGroup(deviceGroup);
            }
        }

        // trigger create event
        device.AddDomainEvent(new DeviceChangedDomainEvent(device, EntityActions.Created));

        // add new record
        return _context.Devices.Add(device).Entity;
    }

    /// <exception cref="ArgumentNullException"></exception>
    public async Task AddManyAsync(IEnumerable<Device> devices,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(devices, nameof(devices));

        foreach (var device in devices)
        {
            // Devices are added one at a time and each call is awaited, because a single DbContext
            // does not support concurrent asynchronous operations.
            await AddAsync(device, cancellationToken);
        }
    }

    public async Task DeleteAsync(Guid id,
        byte[] rowVersion,
        CancellationToken cancellationToken)
    {
        // FindAsync checks entities the context already tracks before it queries the database. An
        // unknown id makes the whole method a silent no-op, with no exception and no event.
        var device = await _context.Devices.FindAsync(new object[] { id }, cancellationToken: cancellationToken);

        // Replacing the original RowVersion with the caller's value makes the delete apply only to
        // the version the caller last read, when RowVersion is configured as a concurrency token.
        if (device is not null)
        {
            // update rowversion
            _context.Entry(device).OriginalValues["RowVersion"] = rowVersion;

            // delete
            _context.Devices.Remove(device);

            device.AddDomainEvent(new DeviceChangedDomainEvent(device, EntityActions.Deleted));
        }
    }

    public Task<Device?> GetAsync(Guid id,
        CancellationToken cancellationToken)
    {
        // No-tracking results are detached copies, so edits to them are not saved. UpdateAsync
        // therefore loads its own tracked copy instead of reusing these.
        return _context.Devices.AsNoTracking()
                               .Include(d => d.DeviceGroup)
                               .Include(d => d.SynchronizationStatus)
                               .Where(d => d.Id.Equals(id))
                               .FirstOrDefaultAsync(cancellationToken);
    }

    public Task<Device?> GetByNameAsync(string name, CancellationToken cancellationToken)
    {
        // Returns only the first match; uniqueness of names is not enforced here.
        return AllDevices.AsNoTracking().Where(x => x.Name.Equals(name)).FirstOrDefaultAsync(cancellationToken);
    }

    public Task<Device?> GetByNetworkAddressAsync(string ip, ushort port, CancellationToken cancellationToken)
    {
        // Both filters must hold, so a device matches only when its IP string and its port are
        // both equal. The IP is compared as text, so the stored format must match the argument
        // exactly.
        return AllDevices.AsNoTracking()
                         .Include(d => d.NetworkAddress)
                         .Where(x => x.NetworkAddress.IPV4 == ip)
                         .Where(x => x.NetworkAddress.Port == port)
                         .FirstOrDefaultAsync(cancellationToken);
    }

    public Task<Device?> GetWithDeviceAssignmentsAsync(Guid id, CancellationToken cancellationToken)
    {
        return _context.Devices.AsNoTracking()
                               .Include(d => d.DeviceAssignments)
                               .Where(d => d.Id == id)
                               .FirstOrDefaultAsync(cancellationToken);
    }

    /// <exception cref="ArgumentNullException"></exception>
    public async Task UpdateAsync(Device device,
        byte[] rowVersion,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));

        // lookup the model
        var dbDevice = await _context.Devices.Include(d => d.DeviceGroup)
                                               .Include(d => d.SynchronizationStatus)
                                               .Where(p => p.Id.Equals(device.Id))
                                               .FirstOrDefaultAsync(cancellationToken);

        // When no row has the device's id, nothing is changed and no event is raised. Otherwise
        // the entity state is set to Modified before the row version is assigned, so the update is
        // checked against the caller's row version.
        if (dbDevice is not null)
        {
            // update model only if associated entities exists to preserve data consistency (plus, we do not want to create new instance as well).
            var synchronizationStatus =
                await _context.TryGetSafeAssociatedEnumeration<DeviceSynchronizationStatus>(
                    device.SynchronizationStatus,
                    cancellationToken);

            // If the status lookup finds nothing, the incoming status object is passed through
            // unchanged.
            dbDevice.Update(device.Name, device.Description, device.Secure, device.Thumbprint, device.NetworkAddress,
                synchronizationStatus ?? device.SynchronizationStatus);

            dbDevice.UpdateCredentials(device.Username, device.Password);

            if (device.DeviceGroup is null)
            {
                dbDevice.ChangeDeviceGroup(null);
            }
            else
            {
                var deviceGroup = await _context.TryGetSafeAssociatedEntity(device.DeviceGroup, cancellationToken);
                // A group that the helper cannot resolve passes null here, which clears the
                // association just as a null DeviceGroup does.
                dbDevice.ChangeDeviceGroup(deviceGroup);
            }

            // trigger "update" event
            dbDevice.AddDomainEvent(new DeviceChangedDomainEvent(dbDevice, EntityActions.Updated));

            // tell framework that we're trying to modify existing model
            _context.Entry(dbDevice).State = EntityState.Modified;

            // update rowversion
            _context.Entry(dbDevice).OriginalValues["RowVersion"] = rowVersion;
        }
    }

    public async Task UpdateManyAsync(IEnumerable<Device> devices,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(devices, nameof(devices));

        foreach (var device in devices)
        {
            // Each device supplies its own RowVersion, and the updates run in sequence on the
            // shared context.
            await UpdateAsync(device, device.RowVersion, cancellationToken);
        }
    }
}
