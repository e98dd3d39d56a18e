/*
 * Stages create, update and delete operations on Person aggregates in an EF Core context and reads
 * them back with chosen related data. Nothing here calls SaveChanges, so staged work is committed
 * through the context exposed as UnitOfWork. Add and update both run SetLanguageAsync,
 * SetSmartKeyAsync and SetAccessAsync, in that order, so that the language, smart key and access
 * end up referencing values looked up through the context rather than the caller's instances. Each
 * staged write attaches a PersonChangedDomainEvent to the person, and updates and single deletes
 * take the caller's RowVersion as the original value for the concurrency check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories
{
    internal sealed class PersonRepository : IPersonRepository
    {
        /// <summary>
        /// The same context backs every query and is also returned as the unit of work, so all
        /// staged changes share one change tracker.
        /// </summary>
        private readonly VALVOZAContext _context;

        public PersonRepository(VALVOZAContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// Exposes the DbSet directly, so queries composed by callers run against the database and
        /// return tracked entities.
        /// </summary>
        public IQueryable<Person> AllPersons => _context.Persons;

        public IUnitOfWork UnitOfWork => _context;

        /// <summary>
        /// Passing the person as both target and source rebuilds its own smart key and access from
        /// looked-up values before it is tracked; the event is attached before Add, and the
        /// returned Entity is the same instance, now in the Added state.
        /// </summary>
        public async Task<Person> AddAsync(Person person, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(person, nameof(person));
            await SetLanguageAsync(person, cancellationToken);
            await SetSmartKeyAsync(person, person, cancellationToken);
            await SetAccessAsync(person, person, cancellationToken);
            person.AddDomainEvent(new PersonChangedDomainEvent(person, EntityActions.Created));
            return _context.Persons.Add(person).Entity;
        }

        /// <summary>
        /// Adds run one at a time because a single context must not run overlapping async
        /// operations; a null element reaches AddAsync and throws there.
        /// </summary>
        public async Task AddManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(persons, nameof(persons));
            foreach (var person in persons)
            {
                await AddAsync(person, cancellationToken);
            }
        }

        public async Task DeleteAsync(
            Guid id,
            byte[] rowVersion,
            CancellationToken cancellationToken)
        {
            // FindAsync returns an already tracked instance when there is one and queries the
            // database otherwise; an unknown id returns without staging anything or raising an
            // event.
            var dbPerson = await _context.Persons.FindAsync(new object[] { id }, cancellationToken);
            if (dbPerson is null)
            {
                return;
            }

            // Overwriting the original RowVersion with the caller's value makes the version EF
            // compares on save the one the caller read, not the one just loaded.
            _context.Entry(dbPerson).OriginalValues["RowVersion"] = rowVersion;
            _ = _context.Persons.Remove(dbPerson);
            dbPerson.AddDomainEvent(new PersonChangedDomainEvent(dbPerson, EntityActions.Deleted));
        }

        /// <summary>
        /// No database lookup happens here; each person's own RowVersion becomes its original
        /// value, so the instances passed in must carry the version they were read with.
        /// </summary>
        public Task DeleteManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken)
        {
            foreach (var device in persons)
            {
                _context.Entry(device).OriginalValues["RowVersion"] = device.RowVersion;
                _ = _context.Persons.Remove(device);
                device.AddDomainEvent(new PersonChangedDomainEvent(device, EntityActions.Deleted));
            }

            _context.Persons.RemoveRange(persons);
            return Task.CompletedTask;
        }

        public Task<IReadOnlyList<Person>> GetAllWithPersonAssignmentsAsync(CancellationToken cancellationToken)
        {
            // Keeps only persons with at least one device assignment; ContinueWith only converts
            // the List result to IReadOnlyList.
            return _context.Persons
                .AsNoTracking()
                .Include(p => p.DeviceAssignments)
                .Where(d => d.DeviceAssignments != null && d.DeviceAssignments.Count > 0)
                .ToListAsync(cancellationToken)
                .ContinueWith<IReadOnlyList<Person>>(p => p.Result, cancellationToken);
        }

        public async Task<bool> ExistsAsync(Guid personId, CancellationToken cancellationToken)
        {
            // Materialises the first matching row, if any, and reports whether one was found.
            return await _context.Persons.AsNoTracking().Where(x => x.Id == personId)
                .FirstOrDefaultAsync(cancellationToken) != null;
        }

        public Task<Person> GetAsync(Guid id, CancellationToken cancellationToken)
        {
            // Loads an untracked graph and returns null when the id has no match. Repeating
            // Include on the same navigation with different ThenInclude calls loads each branch,
            // and the filter on the first DeviceAssignments include keeps only assignments whose
            // Deleted flag is false.
            return _context.Persons
                .AsNoTracking()
                .Include(p => p.Name)
                .Include(p => p.Access)
                    .ThenInclude(da => da.AccessType)
                .Include(p => p.Access)
                    .ThenInclude(da => da.AccessProfile)
                .Include(p => p.DeviceAssignments.Where(x => !x.Deleted))
                    .ThenInclude(da => da.AssignmentType)
                .Include(p => p.DeviceAssignments)
                    .ThenInclude(da => da.Device)
                .Include(p => p.DeviceAssignments)
                    .ThenInclude(da => da.DeviceGroup)
                .Include(p => p.DeviceAssignments)
                .Include(p => p.Language)
                .Include(p => p.SmartKey)
                    .ThenInclude(da => da.SmartKeyType)
                .Include(p => p.SmartKey)
                    .ThenInclude(da => da.Profile)
                .FirstOrDefaultAsync(p => p.Id == id, cancellationToken);
        }

        public Task<Person> GetByAceIdAsync(string acePersonId, CancellationToken cancellationToken)
        {
            // Same kind of untracked graph, matched on ACEPersonId, but without the Deleted filter
            // and without AssignmentType or DeviceGroup on the assignments.
            return _context.Persons
                .AsNoTracking()
                .Include(p => p.Name)
                .Include(p => p.Access)
                    .ThenInclude(da => da.AccessType)
                .Include(p => p.Access)
                    .ThenInclude(da => da.AccessProfile)
                .Include(p => p.DeviceAssignments)
                    .ThenInclude(da => da.Device)
                .Include(p => p.DeviceAssignments)
                .Include(p => p.Language)
                .Include(p => p.SmartKey)
                    .ThenInclude(da => da.SmartKeyType)
                .Include(p => p.SmartKey)
                    .ThenInclude(da => da.Profile)
                .FirstOrDefaultAsync(p => p.ACEPersonId == acePersonId, cancellationToken);
        }

        public Task<Person> GetWithPersonAssignmentsAsync(Guid id, CancellationToken cancellationToken)
        {
            // Lighter lookup that loads only the device assignments; returns null when the id has
            // no match.
            return _context.Persons
                .AsNoTracking()
                .Include(p => p.DeviceAssignments)
                .FirstOrDefaultAsync(p => p.Id == id, cancellationToken);
        }

        public async Task UpdateAsync(Person person, byte[] rowVersion, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(person, nameof(person));
            // The stored person is loaded tracked so that the domain methods below change an
            // entity the context already follows.
            var dbPerson = await _context.Persons
                .Include(p => p.Name)
                .Include(p => p.Language)
                .Include(p => p.SmartKey)
                    .ThenInclude(p => p.SmartKeyType)
                .Include(p => p.SmartKey)
                    .ThenInclude(p => p.Profile)
                .Include(p => p.Access)
                    .ThenInclude(p => p.AccessType)
                .Include(p => p.Access)
                    .ThenInclude(p => p.AccessProfile)
                .FirstOrDefaultAsync(p => p.Id == person.Id, cancellationToken);
            // An unknown id returns silently, and no event is raised.
            if (dbPerson == null)
            {
                return;
            }

            dbPerson.UpdatePasscode(person.Passcode);
            dbPerson.ChangeIsMultiDeviceUser(person.IsMultiDeviceUser);
            dbPerson.ChangeLanguage(person.Language);
            dbPerson.UpdateName(person.Name);
            dbPerson.UpdatePhoneNumber(person.PhoneNumber);
            // Must come after the scalar copies, which do not touch ACEPersonId; see
            // UpdateAssociationWithAcePerson for which transitions it applies.
            UpdateAssociationWithAcePerson(dbPerson, person.ACEPersonId);
            await SetLanguageAsync(dbPerson, cancellationToken);
            await SetSmartKeyAsync(dbPerson, person, cancellationToken);
            await SetAccessAsync(dbPerson, person, cancellationToken);
            // Marking the whole entry Modified writes every scalar column on save, not only the
            // ones that changed.
            _context.Entry(dbPerson).State = EntityState.Modified;
            _context.Entry(dbPerson).OriginalValues["RowVersion"] = rowVersion;
            dbPerson.AddDomainEvent(new PersonChangedDomainEvent(dbPerson, EntityActions.Updated));
        }

        public async Task<IReadOnlyList<Person>> GetDanglingPersonsAsync(CancellationToken cancellationToken)
        {
            // Finds persons that carry an ACEPersonId with no Persons2Sync row holding the same
            // id; EF translates the Any into a subquery, so this is one round trip. The results
            // are tracked.
            var personsToSync = await _context.Persons.Where(x => x.ACEPersonId != null &&
                    !_context.Persons2Sync.Any(y => y.ACEPersonId == x.ACEPersonId))
                .ToListAsync(cancellationToken);
            return personsToSync.AsReadOnly();
        }

        /// <summary>
        /// Only the empty-to-set and set-to-empty transitions apply. Example: stored null with
        /// incoming "X" associates "X"; stored "X" with incoming "" removes it; stored "X" with
        /// incoming "Y" matches neither branch, so "X" is kept.
        /// </summary>
        private static void UpdateAssociationWithAcePerson(Person targetEntity, string acePersonId)
        {
            if (string.IsNullOrEmpty(targetEntity.ACEPersonId) && !string.IsNullOrEmpty(acePersonId))
            {
                targetEntity.AssociateWithAcePerson(acePersonId);
            }

            if (!string.IsNullOrEmpty(targetEntity.ACEPersonId) && string.IsNullOrEmpty(acePersonId))
            {
                targetEntity.RemoveAcePersonAssociation();
            }
        }

        private async Task SetLanguageAsync(Person targetEntity, CancellationToken cancellationToken = default)
        {
            // A person without a language keeps none; when the lookup returns null the current
            // language is left as it is.
            if (targetEntity.Language is null)
            {
                return;
            }

            var language = await _context.TryGetSafeAssociatedEnumeration(targetEntity.Language, cancellationToken);
            if (language == null)
            {
                return;
            }

            targetEntity.ChangeLanguage(language);
        }

        private async Task SetSmartKeyAsync(Person targetEntity, Person sourceEntity,
            CancellationToken cancellationToken = default)
        {
            // A source smart key the context is not tracking is rebuilt from its profile and type
            // looked up through the context, keeping its token. If either lookup returns null, the
            // target's smart key is left unchanged.
            if (sourceEntity.SmartKey != null &&
                _context.Entry(sourceEntity.SmartKey).State.Equals(EntityState.Detached))
            {
                var smartKeyProfile =
                    await _context.TryGetSafeAssociatedEntity<SmartKeyProfile>(sourceEntity.SmartKey.Profile,
                        cancellationToken);
                var smartKeyType =
                    await _context.TryGetSafeAssociatedEnumeration<PersonSmartKeyType>(
                        sourceEntity.SmartKey.SmartKeyType, cancellationToken);

                if (smartKeyProfile != null && smartKeyType != null)
                {
                    var smartKey = new PersonSmartKey(smartKeyProfile, smartKeyType, sourceEntity.SmartKey?.Token);
                    targetEntity.UpdateSmartKey(smartKey);
                }
            }
            else
            {
                // Reached when the source has no smart key or its smart key is already tracked; in
                // both cases the target is handed null.
                targetEntity.UpdateSmartKey(null!);
            }
        }

        private async Task SetAccessAsync(Person targetEntity, Person sourceEntity,
            CancellationToken cancellationToken = default)
        {
            // A source without access leaves the target's access untouched.
            if (sourceEntity.Access == null)
            {
                return;
            }

            // The type and profile are each looked up only when present, so a missing profile
            // stays null and is not looked up.
            var accessType = sourceEntity.Access?.AccessType;
            if (accessType != null)
            {
                accessType = await _context.TryGetSafeAssociatedEnumeration(accessType, cancellationToken);
            }

            var accessProfile = sourceEntity.Access?.AccessProfile;
            if (accessProfile != null)
            {
                accessProfile = await _context.TryGetSafeAssociatedEntity(accessProfile, cancellationToken);
            }

            // Access needs a type: when it is absent or the lookup returns null, nothing changes,
            // even if the profile was found.
            if (accessType == null)
            {
                return;
            }

            // A new PersonAccess is built so the target references the looked-up type and profile
            // instead of the source's instances; dates, flags and LoginID are copied unchanged.
            var access = new PersonAccess(sourceEntity.Access.AccessStartDate,
                sourceEntity.Access.AccessEndDate,
                sourceEntity.Access.IsActive,
                sourceEntity.Access.IsForcedPasswordChange,
                sourceEntity.Access.IsUseExtendedDelay,
                sourceEntity.Access.LoginID,
                accessType,
                accessProfile!);

            targetEntity.UpdateAccess(access);
        }
    }
}
