/*
 * Stages create, update and delete operations for device assignments on an Entity Framework Core
 * context and answers queries about them; nothing is written until the caller saves through
 * UnitOfWork, which is the same context. Before a write is staged, private Set helpers swap the
 * assignment's type, device, group and person references for the instances returned by context
 * extension methods. When they return null, the incoming reference is kept. Each write attaches a
 * DeviceAssignmentChangedDomainEvent for the action taken. Delete and update overwrite the tracked
 * original RowVersion so the context works with the version the caller supplies. Reads use
 * AsNoTracking with eager includes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Infrastructure.Extensions;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories
{
    /// <inheritdoc cref="IDeviceAssignmentRepository" />
    internal sealed class DeviceAssignmentRepository : IDeviceAssignmentRepository
    {
        /// <summary>
        /// The single context every method stages changes on; it is also returned as UnitOfWork, so
        /// saving through either one commits what this repository staged.
        /// </summary>
        private readonly VALVOZAContext _context;

        /// <summary>
        /// Create a new <see cref="DeviceAssignmentRepository"/> instance.
        /// </summary>
        /// <param name="context"><see cref="VALVOZAContext"/> instance</param>
        /// <exception cref="ArgumentNullException">
        /// Will be thrown if the <paramref name="context"/> is <see langword="null"/>.
        /// </exception>
        public DeviceAssignmentRepository(VALVOZAContext context)
        {
            // The repository cannot work without a context, so a missing one fails at construction
            // and not at the first query.
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <inheritdoc />
        public IUnitOfWork UnitOfWork => _context;

        ///<inheritdoc />
        public IQueryable<DeviceAssignment> AllDeviceAssignments => _context.DeviceAssignments
            .Include(x => x.AssignmentType);

        /// <inheritdoc />
        /// <remarks>Additional data might be added to the entity if it is already present in the database.</remarks>
        public async Task<DeviceAssignment> AddAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken)
        {
            // Rejects null before the Set helpers read the assignment's navigation properties.
            ArgumentNullException.ThrowIfNull(deviceAssignment);

            // set up entity
            await SetAssignmentTypeAsync(deviceAssignment, cancellationToken);
            // The assignment type is set first because that step still passes the caller's Device
            // or DeviceGroup. The next calls then swap those for resolved instances, so the
            // resolved ones remain on the entity.
            await SetDeviceAsync(deviceAssignment, cancellationToken);
            await SetDeviceGroupAsync(deviceAssignment, cancellationToken);
            await SetPersonAsync(deviceAssignment, cancellationToken);

            // add event notification
            deviceAssignment.AddDomainEvent(new DeviceAssignmentChangedDomainEvent(deviceAssignment, EntityActions.Created));

            // Add only marks the entity as Added on the context and returns the tracked instance;
            // the insert happens on a later save.
            return _context.DeviceAssignments.Add(deviceAssignment).Entity;
        }

        /// <inheritdoc />
        public async Task AddManyAsync(IEnumerable<DeviceAssignment> deviceAssignments, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(deviceAssignments);
            
            // Items are awaited one after another, because a DbContext does not support
            // overlapping asynchronous operations. Each item gets its own Created event.
            foreach (DeviceAssignment deviceAssignment in deviceAssignments)
                await this.AddAsync(deviceAssignment, cancellationToken);
        }

        /// <inheritdoc />
        public Task<bool> CheckDeviceForAssignmentsAsync(Guid deviceId, CancellationToken cancellationToken)
        {
            // Returns true as soon as any stored assignment points at the device; assignments with
            // no device never match.
            return _context.DeviceAssignments.AnyAsync(a => a.Device != null && a.Device.Id == deviceId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken)
        {
            // Loads a tracked instance so Remove can act on it. The Person and its Access are
            // loaded with it and so are present on the entity handed to the Deleted event.
            var deviceAssignment = await _context.DeviceAssignments
                .Include(da => da.Person).ThenInclude(da => da.Access)
                .FirstOrDefaultAsync(da => da.Id.Equals(id), cancellationToken);
            // An unknown id stages nothing and raises no event; the method does not report that
            // case to the caller.
            if (deviceAssignment != null)
            {
                deviceAssignment.AddDomainEvent(new DeviceAssignmentChangedDomainEvent(deviceAssignment, EntityActions.Deleted));
                // Replaces the loaded row version with the caller's, so the delete is checked
                // against the version the caller last saw, not the one just read.
                _context.Entry(deviceAssignment).OriginalValues["RowVersion"] = rowVersion;
                _context.DeviceAssignments.Remove(deviceAssignment);
            }
        }

        /// <inheritdoc />
        public async Task DeleteManyAsync(IEnumerable<DeviceAssignment> deviceAssignments, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(deviceAssignments);

            // Each entity is taken as given, without reloading, and its person reference is
            // resolved before the event is created.
            foreach(var deviceAassignment in deviceAssignments)
            {
                // instead of deleting here, use soft delete and change state to modified to inform other systems with the instance in the change data capture table
                // use domain logic to raise events in both cases
                await SetPersonAsync(deviceAassignment, cancellationToken);
                deviceAassignment.AddDomainEvent(new DeviceAssignmentChangedDomainEvent(deviceAassignment, EntityActions.Deleted));
                // Marking the entry Modified also starts tracking an entity the context did not
                // know about.
                _context.Entry(deviceAassignment).State = EntityState.Modified;
                // Here the original row version comes from the entity itself, so the caller must
                // pass instances that carry the version they read.
                _context.Entry(deviceAassignment).OriginalValues["RowVersion"] = deviceAassignment.RowVersion;
            }

            // RemoveRange runs after the loop over the same sequence and moves every entry,
            // including those just marked Modified, to the Deleted state.
            _context.DeviceAssignments.RemoveRange(deviceAssignments);
        }

        /// <inheritdoc />
        public Task<DeviceAssignment> GetAsync(Guid id, CancellationToken cancellationToken)
        {
            // navigation properties will be loaded explicit, if needed
            return _context.DeviceAssignments
                .AsNoTracking()
                .Include(da => da.Device)
                .Include(da => da.DeviceGroup)
                .Include(da => da.Person)
                .FirstOrDefaultAsync(da => da.Id == id, cancellationToken);
        }

        /// <inheritdoc />
        public Task<IReadOnlyList<DeviceAssignment>> GetSpecificDeviceAssignmentsAsync(Guid deviceId, CancellationToken cancellationToken)
        {
            // navigation properties will be loaded explicit, if needed
            return _context.DeviceAssignments
                .AsNoTracking()
                .Include(da => da.Device)
                .Include(da => da.Person)
                .Where(da => da.Device != null && da.Device.Id == deviceId)
                .ToListAsync(cancellationToken)
                .ContinueWith<IReadOnlyList<DeviceAssignment>>((da) => da.Result, cancellationToken);
        }

        /// <inheritdoc />
        public Task<IReadOnlyList<DeviceAssignment>> GetSpecificDeviceGroupAssignmentsAsync(Guid deviceGroupId, CancellationToken cancellationToken)
        {
            // navigation properties will be loaded explicit, if needed
            return _context.DeviceAssignments
                .AsNoTracking()
                .Include(da => da.DeviceGroup)
                .Include(da => da.Person)
                .Where(da => da.DeviceGroup != null && da.DeviceGroup.Id == deviceGroupId)
                .ToListAsync(cancellationToken)
                .ContinueWith<IReadOnlyList<DeviceAssignment>>((da) => da.Result, cancellationToken);
        }

        /// <inheritdoc />
        public Task<IReadOnlyList<DeviceAssignment>> GetSpecificPersonAssignmentsAsync(Guid personId, CancellationToken cancellationToken)
        {
            // navigation properties will be loaded explicit, if needed
            return _context.DeviceAssignments
                .AsNoTracking()
                .Include(da => da.AssignmentType)
                .Include(da => da.Device).ThenInclude(x => x.NetworkAddress)
                .Include(da => da.DeviceGroup)
                .Include(da => da.Person)
                .Where(da => da.Person != null && da.Person.Id == personId)
                .ToListAsync(cancellationToken)
                .ContinueWith<IReadOnlyList<DeviceAssignment>>((da) => da.Result, cancellationToken);
        }

        /// <inheritdoc />
        public async Task UpdateAsync(DeviceAssignment deviceAssignment, byte[] rowVersion, CancellationToken cancellationToken)
        {
            // The incoming object is only a source of values; the stored entity loaded next is the
            // one that gets changed.
            ArgumentNullException.ThrowIfNull(deviceAssignment);

            // Loads a tracked copy with all four navigations, so the domain methods below change
            // the loaded references and not unloaded ones.
            var dbAssignment = await _context.DeviceAssignments
                .Include(da => da.Person)
                .Include(da => da.DeviceGroup)
                .Include(da => da.Device)
                .Include(da => da.AssignmentType)
                .FirstOrDefaultAsync(da => da.Id == deviceAssignment.Id, cancellationToken);

            // A missing row leaves nothing staged and raises no event.
            if (dbAssignment != null)
            {
                // update device or device group
                if (deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && deviceAssignment.DeviceGroup != null)
                {
                    // The choice depends on the incoming type, not the stored one. For example, an
                    // incoming GroupAssignment with a group replaces the stored group even if the
                    // stored row was a specific-device assignment.
                    dbAssignment.UpdateDeviceGroup(deviceAssignment.DeviceGroup);
                }
                if (deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && deviceAssignment.Device != null)
                {
                    dbAssignment.UpdateDevice(deviceAssignment.Device);
                }

                // update deletion state
                if (deviceAssignment.Deleted)
                {
                    // The incoming Deleted flag is copied across as a soft-delete state through
                    // the domain methods instead of removing the row.
                    dbAssignment.ChangeToDeleted();
                }
                else
                {
                    // When the incoming flag is false, a stored deleted assignment is brought
                    // back.
                    dbAssignment.RevertDeletion();
                }
                
                // Resolution runs on the stored entity after the changes above, so a newly set
                // device or group is also replaced by its resolved instance.
                await this.SetAssignmentTypeAsync(dbAssignment, cancellationToken);
                await this.SetDeviceAsync(dbAssignment, cancellationToken);
                await this.SetDeviceGroupAsync(dbAssignment, cancellationToken);
                await this.SetPersonAsync(dbAssignment, cancellationToken);

                dbAssignment.AddDomainEvent(new DeviceAssignmentChangedDomainEvent(dbAssignment, EntityActions.Updated));
                // Modified marks every property as changed, so the update writes all columns, not
                // just those the domain methods touched.
                _context.Entry(dbAssignment).State = EntityState.Modified;
                // As in DeleteAsync, the caller's row version replaces the loaded one.
                _context.Entry(dbAssignment).OriginalValues["RowVersion"] = rowVersion;
            }
        }

        /// <summary>
        /// Leaves the assignment unchanged when it has no type or the type cannot be resolved. The
        /// match uses the current type, but the resolved instance is what gets stored. A
        /// GroupAssignment with no DeviceGroup, or a SpecificDeviceAssignment with no Device, falls
        /// through both branches and is left as is.
        /// </summary>
        private async Task SetAssignmentTypeAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken)
        {
            if (deviceAssignment.AssignmentType == null)
                return;

            var assignmentType = await _context.TryGetSafeAssociatedEnumeration<DeviceAssignmentType>(deviceAssignment.AssignmentType, cancellationToken);
            if (assignmentType == null)
                return;

            if(deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && deviceAssignment.DeviceGroup != null)
                deviceAssignment.ChangeToGroupAssignment(deviceAssignment.DeviceGroup, assignmentType);
            else if (deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && deviceAssignment.Device != null)
                deviceAssignment.ChangeToSpecificDeviceAssignment(deviceAssignment.Device, assignmentType);
        }

        /// <summary>
        /// Swaps the device for the instance the context extension returns; a null device or a null
        /// result leaves the reference untouched.
        /// </summary>
        private async Task SetDeviceAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken)
        {
            if (deviceAssignment.Device == null)
                return;
            
            var device = await _context.TryGetSafeAssociatedEntity<Device>(deviceAssignment.Device, cancellationToken);
            if (device == null)
                return;

            deviceAssignment.UpdateDevice(device);
        }

        /// <summary>
        /// Same pattern for the device group: nothing happens without a group or when resolution
        /// returns null.
        /// </summary>
        private async Task SetDeviceGroupAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken)
        {
            if (deviceAssignment.DeviceGroup == null)
                return;

            var deviceGroup = await _context.TryGetSafeAssociatedEntity<DeviceGroup>(deviceAssignment.DeviceGroup, cancellationToken);
            if (deviceGroup == null)
                return;

            deviceAssignment.UpdateDeviceGroup(deviceGroup);
        }

        /// <summary>
        /// Same pattern for the person. DeleteManyAsync also relies on this, so each untracked
        /// entity it stages points at the resolved person.
        /// </summary>
        private async Task SetPersonAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken)
        {
            if (deviceAssignment.Person == null)
                return;

            var person = await _context.TryGetSafeAssociatedEntity<Person>(deviceAssignment.Person, cancellationToken);
            if (person == null)
                return;

            deviceAssignment.UpdatePerson(person);
        }
    }
}
