/*
 * Declares the domain service contract that handles a Person together with its DeviceAssignment
 * records. It covers creating both from a set of devices and device groups, and updating or
 * deleting them under a concurrency token. It also covers deleting many persons at once and
 * persisting pending changes through a separate call. Creation returns the person paired with its
 * assignments, and both update overloads return only the assignment list.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services;

public interface IPersonDeviceAssignmentService : IDomainService
{
    Task<Person> GetValvozaPersonAsync(
        Guid valvozaPersonId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Creation takes no concurrency token, and isMultiDeviceUser defaults to false here, whereas
    /// both update overloads default it to null.
    /// </summary>
    Task<(Person, IReadOnlyList<DeviceAssignment>)> CreatePersonAndDeviceAssignmentsAsync(
        PersonName personName,
        IEnumerable<Device> devices,
        IEnumerable<AggregatesModel.DeviceGroupAggregate.DeviceGroup> deviceGroups,
        string? passcode = null,
        bool? isMultiDeviceUser = false,
        bool isReferencePanelPerson = false,
        string? acePersonId = null,
        string? phoneNumber = null,
        PersonSmartKey? personSmartKey = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<DeviceAssignment>> UpdatePersonAndDeviceAssignmentsAsync(
        Person person,
        byte[] concurrencyToken,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        string? acePersonId = null,
        PersonName? personName = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        IEnumerable<Device>? devices = null,
        IEnumerable<AggregatesModel.DeviceGroupAggregate.DeviceGroup>? deviceGroups = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload requires a smart key and a phone number and adds an enforceChanges flag that
    /// defaults to true. All other optional arguments match the first overload.
    /// </summary>
    Task<IReadOnlyList<DeviceAssignment>> UpdatePersonAndDeviceAssignmentsAsync(
        Person person,
        byte[] concurrencyToken,
        PersonSmartKey personSmartKey,
        string phoneNumber,
        bool enforceChanges = true,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        string? acePersonId = null,
        PersonName? personName = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        IEnumerable<Device>? devices = null,
        IEnumerable<AggregatesModel.DeviceGroupAggregate.DeviceGroup>? deviceGroups = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Deleting one person requires its concurrency token. The bulk delete below takes the persons
    /// alone, with no tokens.
    /// </summary>
    Task DeletePersonAndDeviceAssignmentsAsync(
        Person person,
        byte[] concurrencyToken,
        CancellationToken cancellationToken = default);

    Task DeletePersonsAndDeviceAssignmentsAsync(
        IEnumerable<Person> persons,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the other members, the cancellation token has no default, so callers must pass one.
    /// </summary>
    Task PersistChangesAsync(
        CancellationToken cancellationToken);
}
