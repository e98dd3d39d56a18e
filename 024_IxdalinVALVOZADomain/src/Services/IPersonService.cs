/*
 * Declares the person domain service contract for creating and updating Person records, looking
 * them up by Valvoza id or ACE id, checking login id usage, and attaching or detaching an ACE
 * association. Each call that changes an existing person takes a concurrency token. Creation and
 * both update overloads carry an effectivateChanges flag that defaults to false.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services;

public interface IPersonService : IDomainService
{
    Task<Person> CreateAsync(
        PersonName personName,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        bool isReferencePanelPerson = false,
        string? acePersonId = null,
        string? phoneNumber = null,
        PersonSmartKey? personSmartKey = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        bool effectivateChanges = false,
        CancellationToken cancellationToken = default);

    Task UpdateAsync(
        Person person,
        byte[] concurrencyToken,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        string? acePersonId = null,
        PersonName? personName = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        bool effectivateChanges = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This overload takes the smart key and phone number as positional arguments. Both are
    /// nullable here, while the matching overload on the assignment service requires them.
    /// </summary>
    Task UpdateAsync(
        Person person,
        byte[] concurrencyToken,
        PersonSmartKey? personSmartKey,
        string? phoneNumber,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        string? acePersonId = null,
        PersonName? personName = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        bool effectivateChanges = false,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns null when no person has the given id, unlike the assignment service's
    /// GetValvozaPersonAsync, which is non-nullable.
    /// </summary>
    Task<Person?> GetValvozaPersonAsync(
        Guid valvozaPersonId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The ACE lookup is typed nullable, like the Valvoza lookup above it.
    /// </summary>
    Task<Person?> GetAcePersonAsync(
        string acePersonId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The person id is passed alongside the login id, and the cancellation token must be supplied.
    /// </summary>
    Task<bool> IsMultiDeviceLoginIdAlreadyInUseAsync(
        string loginId,
        Guid personId,
        CancellationToken cancellationToken);

    /// <summary>
    /// Setting or clearing the ACE association needs the current concurrency token, as the updates
    /// do.
    /// </summary>
    Task CreateAceAssociationAsync(
        Person person,
        byte[] concurrencyToken,
        string acePersonId,
        CancellationToken cancellationToken);

    Task RemoveAceAssociationAsync(
        Person person,
        byte[] concurrencyToken,
        CancellationToken cancellationToken);
}
