/*
 * Creates, updates and deletes people together with their device and device-group assignments, so
 * that a person and their assignments are written as one unit. Person changes go to IPersonService
 * and single assignments to IDeviceAssignmentService, both called with saving deferred, and
 * PersistChangesAsync then commits everything through the person repository's unit of work in one
 * SaveEntitiesAsync call. Users whose IsMultiDeviceUser is false, called local users in the
 * exception messages, may have at most one device and no groups, and assignments need a login ID.
 * On update, the requested devices and groups are compared with the stored assignments: missing
 * ones are created, matching ones are restored, and the rest are removed or marked deleted.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services;

using AggregatesModel.PersonAggregate;
using AggregatesModel.PersonToSyncAggregate;

/// <summary>
/// Public operations validate their input first, then stage person and assignment changes, and
/// finally commit. The private helpers only stage changes and never save on their own.
/// </summary>
internal sealed class PersonDeviceAssignmentService(
    IPersonRepository personRepository,
    IDeviceAssignmentRepository deviceAssignmentRepository,
    IPersonService personService,
    IPersonToSyncService personToSyncService,
    IDeviceAssignmentService deviceAssignmentService) : IPersonDeviceAssignmentService, IDomainService
{
    /// <summary>
    /// Each dependency is checked for null when the object is built, so a missing registration
    /// fails at construction rather than on first use.
    /// </summary>
    private readonly IPersonRepository _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
    private readonly IPersonToSyncService _personToSyncService = personToSyncService ?? throw new ArgumentNullException(nameof(personToSyncService));
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
    private readonly IDeviceAssignmentService _deviceAssignmentService = deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));
    private readonly IPersonService _personService = personService ?? throw new ArgumentNullException(nameof(personService));

    /// <summary>
    /// Passes the lookup straight through to the person service.
    /// </summary>
    public Task<Person> GetValvozaPersonAsync(Guid valvozaPersonId, CancellationToken cancellationToken = default) =>
        _personService.GetValvozaPersonAsync(valvozaPersonId, cancellationToken);

    /// <summary>
    /// All rule checks run before the person is created, so a rejected request leaves nothing
    /// staged. When isMultiDeviceUser is null, all four checks are skipped.
    /// </summary>
    public async Task<(Person, IReadOnlyList<DeviceAssignment>)> CreatePersonAndDeviceAssignmentsAsync(
        PersonName personName, IEnumerable<Device> devices, IEnumerable<DeviceGroup> deviceGroups,
        string passcode = null, bool? isMultiDeviceUser = false, bool isReferencePanelPerson = false, string acePersonId = null,
        string phoneNumber = null, PersonSmartKey personSmartKey = null, PersonAccess personAccess = null, PersonLanguage personLanguage = null,
        CancellationToken cancellationToken = default)
    {
        // A null group list passes this check, because `?.Any() is true` is false for null.
        if (isMultiDeviceUser.HasValue && !isMultiDeviceUser.Value && deviceGroups?.Any() is true)
            throw new DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException("Local user cannot have assignments to deviceGroup groups.");

        // Count() enumerates the whole sequence. For example, two devices with isMultiDeviceUser
        // false throw here, while a single device passes.
        if (isMultiDeviceUser.HasValue && !isMultiDeviceUser.Value && devices != null && devices.Count() > 1)
            throw new DeviceAssignmentLocalUserTooManyDevicesAssignedException("Local user cannot have more than one device assigned.");

        // && binds tighter than ||, so a null personAccess throws whenever isMultiDeviceUser has a
        // value, even with no devices or groups. A non-null personAccess throws only if its
        // LoginID is blank and at least one device or group is given.
        if (isMultiDeviceUser.HasValue &&
            (personAccess == null || string.IsNullOrWhiteSpace(personAccess.LoginID) && (devices?.Any() == true || deviceGroups?.Any() == true)))
            throw new DeviceAssignmentBadLoginException("Login ID is missing. Cannot create person with assignments without a login ID.");

        // Only the first device is checked for a clash. The count check above already limits a
        // local user to a single device.
        if (isMultiDeviceUser.HasValue && !isMultiDeviceUser.Value && !string.IsNullOrWhiteSpace(personAccess?.LoginID))
        {
            if (devices?.Any() == true)
                await CheckLocalUserForExistingLoginID(personAccess.LoginID, devices.First(), cancellationToken: cancellationToken);
        }

        var assignments = new List<DeviceAssignment>();
        // The person is only staged here. The commit comes from PersistChangesAsync below, after
        // the assignments have been added.
        var createdPerson = await _personService.CreateAsync(personName, passcode, isMultiDeviceUser, isReferencePanelPerson, acePersonId,
            phoneNumber, personSmartKey, personAccess, personLanguage, false, cancellationToken);

        if (devices?.Any() == true)
        {
            // Devices are handled before groups, so the returned list has device assignments
            // first.
            var deviceAssignments = await CreateDeviceAssignments(createdPerson, devices, cancellationToken);
            assignments.AddRange(deviceAssignments);
        }

        if (deviceGroups?.Any() == true)
        {
            var deviceGroupAssignments = await CreateGroupAssignments(createdPerson, deviceGroups, cancellationToken);
            assignments.AddRange(deviceGroupAssignments);
        }

        // One save commits the person and every assignment. If the save fails, PersistChangesAsync
        // throws and the tuple is never returned.
        await PersistChangesAsync(cancellationToken);
        return (createdPerson, assignments);
    }

    /// <summary>
    /// Removes the person's assignments first, then the person, guarded by the concurrency token.
    /// The sync-record cleanup runs only after the commit succeeded, because PersistChangesAsync
    /// throws on failure.
    /// </summary>
    public async Task DeletePersonAndDeviceAssignmentsAsync(Person person, byte[] concurrencyToken, CancellationToken cancellationToken = default)
    {
        if (person == null) throw new ArgumentNullException(nameof(person));

        // The result is checked for null as well as for being empty before the delete is staged.
        var assignments = await _deviceAssignmentRepository.GetSpecificPersonAssignmentsAsync(person.Id, cancellationToken);
        if (assignments != null && assignments.Any())
            await _deviceAssignmentRepository.DeleteManyAsync(assignments, cancellationToken);

        await _personRepository.DeleteAsync(person.Id, concurrencyToken, cancellationToken);
        await PersistChangesAsync(cancellationToken);

        // The sync record is keyed by the ACE person ID, converted by an explicit cast. A person
        // without that ID has no sync cleanup.
        if (!string.IsNullOrEmpty(person.ACEPersonId))
            await _personToSyncService.DeleteAsync((AcePersonId)person.ACEPersonId, cancellationToken);
    }

    /// <summary>
    /// Bulk variant. It passes no concurrency token and does no sync-record cleanup, unlike the
    /// single-person delete.
    /// </summary>
    public async Task DeletePersonsAndDeviceAssignmentsAsync(IEnumerable<Person> persons, CancellationToken cancellationToken = default)
    {
        if (persons == null) throw new ArgumentNullException(nameof(persons));

        // Loads every assignment of the given persons, including Person and Access, without change
        // tracking. The id list built from persons is used in the query as a Contains filter over
        // the ids.
        var assignmentsToRemove = await _deviceAssignmentRepository.AllDeviceAssignments
            .AsNoTracking()
            .Include(da => da.Person).ThenInclude(da => da.Access)
            .Where(x => persons.Select(y => y.Id).Contains(x.Person.Id))
            .ToListAsync(cancellationToken);

        // The delete is staged only when something was found. An empty persons sequence still
        // reaches the person delete and the save.
        if (assignmentsToRemove.Count > 0) await _deviceAssignmentRepository.DeleteManyAsync(assignmentsToRemove, cancellationToken);

        // persons is enumerated again here, so a lazy sequence is evaluated a second time.
        await _personRepository.DeleteManyAsync(persons, cancellationToken);
        await PersistChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Request values override stored ones only for the login clash check. The person update and
    /// the assignment diff then follow, and the save is skipped when enforceChanges is false.
    /// </summary>
    public async Task<IReadOnlyList<DeviceAssignment>> UpdatePersonAndDeviceAssignmentsAsync(
        Person person, byte[] concurrencyToken, PersonSmartKey personSmartKey, string phoneNumber, bool enforceChanges = true,
        string passcode = null, bool? isMultiDeviceUser = default, string acePersonId = null, PersonName personName = null, PersonAccess personAccess = null, PersonLanguage personLanguage = null,
        IEnumerable<Device> devices = null, IEnumerable<DeviceGroup> deviceGroups = null, CancellationToken cancellationToken = default)
    {
        // A null request value falls back to the stored flag. For example, null with a stored
        // false gives false, so the local-user check below applies.
        var effectiveIsMultiDeviceUser = isMultiDeviceUser ?? person?.IsMultiDeviceUser;
        // A supplied personAccess wins even when its LoginID is null. In that case the effective
        // login is null and the clash check is skipped.
        var effectiveLoginID = personAccess != null ? personAccess.LoginID : person?.Access?.LoginID;
        // The current person is passed so that their own existing assignment to the same device
        // does not count as a clash.
        if (effectiveIsMultiDeviceUser.HasValue && !effectiveIsMultiDeviceUser.Value && !string.IsNullOrWhiteSpace(effectiveLoginID) && devices?.Any() == true)
            await CheckLocalUserForExistingLoginID(effectiveLoginID, devices.First(), person, cancellationToken);

        // The person update runs first because UpdateAssignmentsAsync reads IsMultiDeviceUser and
        // Access from the person object.
        await UpdatePersonAsync(person, concurrencyToken, personSmartKey, phoneNumber, passcode, isMultiDeviceUser, acePersonId, personName, personAccess, personLanguage, cancellationToken);

        var responseAssignments = await UpdateAssignmentsAsync(person, devices, deviceGroups, cancellationToken);

        // Enforce changes should only be used if calling service wants the assignments to be updated, before all repository changes (Persons, CommissioningStates, DeploymentStates)
        if (enforceChanges)
            await PersistChangesAsync(cancellationToken);

        // When enforceChanges is false, the staged person and assignment changes stay uncommitted
        // until the caller saves.
        return responseAssignments;
    }

    /// <summary>
    /// Overload without smart key and phone number. It skips the login clash check and always
    /// commits.
    /// </summary>
    public async Task<IReadOnlyList<DeviceAssignment>> UpdatePersonAndDeviceAssignmentsAsync(
        Person person, byte[] concurrencyToken, string passcode = null,
        bool? isMultiDeviceUser = default, string acePersonId = null, PersonName personName = null, PersonAccess personAccess = null, PersonLanguage personLanguage = null,
        IEnumerable<Device> devices = null, IEnumerable<DeviceGroup> deviceGroups = null, CancellationToken cancellationToken = default)
    {
        await UpdatePersonAsync(person, concurrencyToken, passcode, isMultiDeviceUser, acePersonId, personName, personAccess, personLanguage, cancellationToken);
        var responseAssignments = await UpdateAssignmentsAsync(person, devices, deviceGroups, cancellationToken);

        await PersistChangesAsync(cancellationToken);

        return responseAssignments;
    }

    /// <summary>
    /// Commits all staged changes through the person repository's unit of work. On failure it
    /// rethrows the captured exception if there is one; otherwise it throws a plain Exception built
    /// from the error message, which may be null.
    /// </summary>
    public async Task PersistChangesAsync(CancellationToken cancellationToken)
    {
        var response = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        if (!response.Successful)
            throw response.Error?.Exception ?? new Exception(response.Error?.Message);
    }

    private async Task<IReadOnlyList<DeviceAssignment>> UpdateAssignmentsAsync(Person person, IEnumerable<Device> devices = null,
        IEnumerable<DeviceGroup> deviceGroups = null, CancellationToken cancellationToken = default)
    {
        // A person whose IsMultiDeviceUser is null gets no assignment changes. An empty list is
        // returned even if devices or groups were passed.
        if (!person.IsMultiDeviceUser.HasValue) return Enumerable.Empty<DeviceAssignment>().ToList();

        // These rules use the person's flag as it stands after the update, not the request value.
        if (!person.IsMultiDeviceUser.Value && deviceGroups?.Any() == true)
            throw new DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException("Local user cannot have assignments to device groups.");
        if (!person.IsMultiDeviceUser.Value && devices != null && devices.Count() > 1)
            throw new DeviceAssignmentLocalUserTooManyDevicesAssignedException("Local user cannot have more than one device assigned.");

        // A blank login is rejected only when a non-empty device or group list is given. Empty
        // lists still pass, so existing assignments can be cleared.
        if (string.IsNullOrWhiteSpace(person.Access?.LoginID) && (devices?.Any() == true || deviceGroups?.Any() == true))
            throw new DeviceAssignmentBadLoginException("Login ID is missing. Cannot create person with assignments without a login ID.");

        var responseAssignments = new List<DeviceAssignment>();
        // The helper's result is copied into a new list before it is returned.
        responseAssignments.AddRange(await UpdateAssignments(person, devices, deviceGroups, cancellationToken));
        return responseAssignments;
    }

    /// <summary>
    /// Null person is rejected here. The person service is told not to save, so the caller's
    /// PersistChangesAsync commits the change.
    /// </summary>
    private Task UpdatePersonAsync(Person person, byte[] concurrencyToken, string passcode = null,
        bool? isMultiDeviceUser = default, string acePersonId = null, PersonName personName = null,
        PersonAccess personAccess = null, PersonLanguage personLanguage = null,
        CancellationToken cancellationToken = default)
    {
        if (person == null)
            throw new ArgumentNullException(nameof(person));

        return _personService.UpdateAsync(person, concurrencyToken, passcode, isMultiDeviceUser,
            acePersonId, personName, personAccess, personLanguage, effectivateChanges: false, cancellationToken);
    }

    /// <summary>
    /// Same as the overload above, but it also forwards the smart key and phone number.
    /// </summary>
    private Task UpdatePersonAsync(Person person, byte[] concurrencyToken, PersonSmartKey personSmartKey, string phoneNumber, string passcode = null,
        bool? isMultiDeviceUser = default, string acePersonId = null, PersonName personName = null,
        PersonAccess personAccess = null, PersonLanguage personLanguage = null,
        CancellationToken cancellationToken = default)
    {
        if (person == null)
            throw new ArgumentNullException(nameof(person));

        return _personService.UpdateAsync(person, concurrencyToken, personSmartKey, phoneNumber, passcode, isMultiDeviceUser,
            acePersonId, personName, personAccess, personLanguage, effectivateChanges: false, cancellationToken);
    }

    /// <summary>
    /// Null versus empty matters here. A null devices or deviceGroups leaves that kind of
    /// assignment untouched, while an empty sequence removes every assignment of that kind.
    /// </summary>
    private async Task<IReadOnlyList<DeviceAssignment>> UpdateAssignments(Person person, IEnumerable<Device> devices, IEnumerable<DeviceGroup> deviceGroups,
        CancellationToken cancellationToken)
    {
        var assignments = await _deviceAssignmentRepository.GetSpecificPersonAssignmentsAsync(person.Id, cancellationToken);

        var isRequestToUpdateAssignments = devices is not null || deviceGroups is not null;
        // Both filters are lazy and are enumerated several times by the diff helpers.
        var specificAssignments = assignments.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment));
        var groupAssignments = assignments.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment));

        //update only when the related parameter is set in the request and it's not null ([] is a valid input)
        var updateAssignments = devices is not null;
        var updateGroupDeviceAssignments = deviceGroups is not null;

        // Any requested change, even an empty list, needs the person's Access to carry an
        // AccessProfile.
        if ((updateAssignments || updateGroupDeviceAssignments) && person.Access?.AccessProfile == null && isRequestToUpdateAssignments)
            throw new ArgumentException("Cannot create device assignments without authorization level. Authorization level argument missing.");

        // This checks only for null. A blank but non-null login with empty lists gets past both
        // this check and the earlier blank check.
        if ((updateAssignments || updateGroupDeviceAssignments) && person.Access?.LoginID == null && isRequestToUpdateAssignments)
            throw new ArgumentException("Cannot create device assignments without a login ID. Login ID argument missing.");

        var responseAssignments = new List<DeviceAssignment>();

        // The null fallback cannot be hit when updateAssignments is true; it only keeps the
        // argument non-null.
        if (updateAssignments && isRequestToUpdateAssignments)
            responseAssignments.AddRange(await UpdateSpecificDeviceAssignments(person, specificAssignments, devices ?? Enumerable.Empty<Device>(), cancellationToken));

        if (updateGroupDeviceAssignments && isRequestToUpdateAssignments)
            responseAssignments.AddRange(await UpdateGroupAssignments(person, groupAssignments, deviceGroups ?? Enumerable.Empty<DeviceGroup>(), cancellationToken));


        // When neither list is given, all stored assignments are returned unchanged.
        if (!isRequestToUpdateAssignments)
            responseAssignments.AddRange(assignments);

        return responseAssignments;
    }

    /// <summary>
    /// Diffs the stored group assignments against the requested groups. For example, stored {A,B}
    /// and requested {B,C} delete A, restore B and create C, and the method returns B then C.
    /// </summary>
    private async Task<IReadOnlyList<DeviceAssignment>> UpdateGroupAssignments(Person person, IEnumerable<DeviceAssignment> groupAssignments,
        IEnumerable<DeviceGroup> deviceGroups, CancellationToken cancellationToken)
    {
        // The stored groups are materialised once, so the lazy "new groups" filter below checks
        // against a fixed list.
        List<DeviceGroup> groupAssignmentGroups = groupAssignments.Select(x => x.DeviceGroup).ToList();

        // Groups are matched with DeviceGroup.Equals in the Contains calls. Stored assignments
        // with a null group fall into neither the update nor the delete set.
        IEnumerable<DeviceGroup> newGroupsForAssignments = deviceGroups.Where(x => !groupAssignmentGroups.Contains(x));
        IEnumerable<DeviceAssignment> updateGroupsForAssignments = groupAssignments.Where(x => x.DeviceGroup != null && deviceGroups.Contains(x.DeviceGroup));
        IEnumerable<DeviceAssignment> deleteGroupsForAssignments = groupAssignments.Where(x => x.DeviceGroup != null && !deviceGroups.Contains(x.DeviceGroup));

        // Multi-device reference-panel users keep the rows, which are marked deleted; everyone
        // else has them hard-deleted.
        if (deleteGroupsForAssignments.Any())
        {
            if (person.IsMultiDeviceUser.HasValue && person.IsMultiDeviceUser.Value && person.IsReferencePanelUser)
                await ChangeToDeletedAsync(deleteGroupsForAssignments, cancellationToken);
            else
                await _deviceAssignmentRepository.DeleteManyAsync(deleteGroupsForAssignments, cancellationToken);
        }

        List<DeviceAssignment> responseAssignments = new List<DeviceAssignment>();

        foreach (var deviceAssignment in updateGroupsForAssignments)
        {
            // Each kept assignment goes through RevertDeletion, the counterpart of
            // ChangeToDeleted, and is staged with its own RowVersion as the concurrency token.
            deviceAssignment.RevertDeletion();
            await _deviceAssignmentRepository.UpdateAsync(deviceAssignment, deviceAssignment.RowVersion, cancellationToken);
            responseAssignments.Add(deviceAssignment);
        }

        foreach (var deviceGroup in newGroupsForAssignments)
        {
            var deviceAssignment =
                await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, deviceGroup, effectivateChanges: false, cancellationToken);

            // A null result from the assignment service is skipped and does not appear in the
            // response.
            if (deviceAssignment != null)
                responseAssignments.Add(deviceAssignment);
        }

        return responseAssignments;
    }

    /// <summary>
    /// Same diff for single devices. For example, a local user with stored D1 and requested [D2]
    /// has D1 hard-deleted and D2 created.
    /// </summary>
    private async Task<IReadOnlyList<DeviceAssignment>> UpdateSpecificDeviceAssignments(Person person, IEnumerable<DeviceAssignment> specificAssignments,
        IEnumerable<Device> devices, CancellationToken cancellationToken)
    {
        // Assignments without a device are still in this list, so they affect only the "new
        // devices" check.
        List<Device> specificAssignmentDevices = specificAssignments.Select(x => x.Device).ToList();
        IEnumerable<Device> newDevicesForAssignments = devices.Where(x => !specificAssignmentDevices.Contains(x));
        IEnumerable<DeviceAssignment> updateDevicesForAssignments = specificAssignments.Where(x => x.Device != null && devices.Contains(x.Device));
        IEnumerable<DeviceAssignment> deleteDevicesForAssignments = specificAssignments.Where(x => x.Device != null && !devices.Contains(x.Device));

        // Deletion follows the same soft-versus-hard rule as for groups.
        if (deleteDevicesForAssignments.Any())
        {
            if (person.IsMultiDeviceUser.HasValue && person.IsMultiDeviceUser.Value && person.IsReferencePanelUser)
                await ChangeToDeletedAsync(deleteDevicesForAssignments, cancellationToken);
            else
                await _deviceAssignmentRepository.DeleteManyAsync(deleteDevicesForAssignments, cancellationToken);
        }

        List<DeviceAssignment> responseAssignments = new List<DeviceAssignment>();

        foreach (var deviceAssignment in updateDevicesForAssignments)
        {
            deviceAssignment.RevertDeletion();
            await _deviceAssignmentRepository.UpdateAsync(deviceAssignment, deviceAssignment.RowVersion, cancellationToken);
            responseAssignments.Add(deviceAssignment);
        }

        foreach (var device in newDevicesForAssignments)
        {
            // Creation is staged without saving, as in every helper here.
            var deviceAssignment = await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, device, effectivateChanges: false, cancellationToken);

            if (deviceAssignment != null)
                responseAssignments.Add(deviceAssignment);
        }

        return responseAssignments;
    }

    /// <summary>
    /// Creates one assignment per device in input order, dropping null results. Nothing is saved
    /// here.
    /// </summary>
    private async Task<IReadOnlyList<DeviceAssignment>> CreateDeviceAssignments(Person person, IEnumerable<Device> devices, CancellationToken cancellationToken)
    {
        List<DeviceAssignment> listOfDeviceAssignments = new List<DeviceAssignment>();
        foreach (var device in devices)
        {
            var deviceAssignment = await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, device, effectivateChanges: false, cancellationToken);

            if (deviceAssignment != null)
                listOfDeviceAssignments.Add(deviceAssignment);

        }

        return listOfDeviceAssignments;
    }

    /// <summary>
    /// Group counterpart of CreateDeviceAssignments, with the same rules for null results and
    /// saving.
    /// </summary>
    private async Task<IReadOnlyList<DeviceAssignment>> CreateGroupAssignments(Person person, IEnumerable<DeviceGroup> deviceGroups, CancellationToken cancellationToken)
    {
        List<DeviceAssignment> listOfDeviceGroupAssignments = new List<DeviceAssignment>();
        foreach (var deviceGroup in deviceGroups)
        {
            var deviceAssignment =
                await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, deviceGroup, effectivateChanges: false, cancellationToken);

            if (deviceAssignment != null)
                listOfDeviceGroupAssignments.Add(deviceAssignment);
        }

        return listOfDeviceGroupAssignments;
    }

    /// <summary>
    /// Soft delete: each assignment is marked deleted and staged as an update with its RowVersion,
    /// so the rows stay and can later be restored.
    /// </summary>
    private async Task ChangeToDeletedAsync(IEnumerable<DeviceAssignment> deleteDevicesForAssignments, CancellationToken cancellationToken)
    {
        foreach (var deviceAssignment in deleteDevicesForAssignments)
        {
            deviceAssignment.ChangeToDeleted();
            await _deviceAssignmentRepository.UpdateAsync(deviceAssignment, deviceAssignment.RowVersion, cancellationToken);
        }
    }

    /// <summary>
    /// Throws PersonLoginIDInUseException if another person already assigned to the same device has
    /// exactly this login ID. With currentUser null, as on create, every person assigned to the
    /// device counts.
    /// </summary>
    private async Task CheckLocalUserForExistingLoginID(string loginID, Device device, Person currentUser = null, CancellationToken cancellationToken = default)
    {
        if (await _deviceAssignmentRepository
                .AllDeviceAssignments
                .Where(x => x.Device != null && x.Device.Equals(device))
                .Where(x => (currentUser == null || !x.Person.Equals(currentUser))
                            && x.Person.Access != null
                            && !string.IsNullOrWhiteSpace(x.Person.Access.LoginID)
                            && x.Person.Access.LoginID.Equals(loginID))
                .AnyAsync(cancellationToken))
            throw new PersonLoginIDInUseException(loginID, device.Name);
    }
}
