using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services;

/// <summary>
/// Creates and changes persons. A passcode is kept with the hash of the previous one, so a panel
/// that still holds the previous code is not taken for a changed code. On update a null argument
/// leaves that part of the person as it is.
/// </summary>
internal sealed class PersonService(IPersonRepository personRepository, IHashing hashing) : IPersonService
{
    private readonly IPersonRepository _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));

    private readonly IHashing _hashing = hashing ?? throw new ArgumentNullException(nameof(hashing));

    public async Task<Person> CreateAsync(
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
        CancellationToken cancellationToken = default)
    {
        var person = new Person(
            isMultiDeviceUser,
            phoneNumber!,
            acePersonId!,
            personName,
            personSmartKey!,
            personAccess!,
            passcode is null ? null! : new PersonPasscode(passcode, _hashing.Hash(passcode)),
            personLanguage ?? PersonLanguage.Default,
            new List<DeviceAssignment>());

        if (isReferencePanelPerson)
        {
            person.MarkAsReferencePanelPerson();
        }

        var createdPerson = await _personRepository.AddAsync(person, cancellationToken);

        if (effectivateChanges)
        {
            await PersistChangesAsync(cancellationToken);
        }

        return createdPerson;
    }

    public Task UpdateAsync(
        Person person,
        byte[] concurrencyToken,
        string? passcode = null,
        bool? isMultiDeviceUser = default,
        string? acePersonId = null,
        PersonName? personName = null,
        PersonAccess? personAccess = null,
        PersonLanguage? personLanguage = null,
        bool effectivateChanges = false,
        CancellationToken cancellationToken = default)
        => UpdateAsync(person, concurrencyToken, person.SmartKey, person.PhoneNumber, passcode, isMultiDeviceUser, acePersonId,
            personName, personAccess, personLanguage, effectivateChanges, cancellationToken);

    public async Task UpdateAsync(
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
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(person);

        person.UpdateSmartKey(personSmartKey!);
        person.UpdatePhoneNumber(phoneNumber!);

        if (passcode is not null && passcode != person.Passcode?.Value)
        {
            person.UpdatePasscode(new PersonPasscode(passcode, _hashing.Hash(person.Passcode?.Value ?? passcode)));
        }

        if (isMultiDeviceUser.HasValue)
        {
            person.ChangeIsMultiDeviceUser(isMultiDeviceUser);
        }

        if (!string.IsNullOrEmpty(acePersonId))
        {
            person.AssociateWithAcePerson(acePersonId);
        }

        if (personName is not null)
        {
            person.UpdateName(personName);
        }

        if (personAccess is not null)
        {
            person.UpdateAccess(personAccess);
        }

        if (personLanguage is not null)
        {
            person.ChangeLanguage(personLanguage);
        }

        await _personRepository.UpdateAsync(person, concurrencyToken, cancellationToken);

        if (effectivateChanges)
        {
            await PersistChangesAsync(cancellationToken);
        }
    }

    public Task<Person?> GetValvozaPersonAsync(Guid valvozaPersonId, CancellationToken cancellationToken = default)
        => _personRepository.GetAsync(valvozaPersonId, cancellationToken);

    public Task<Person?> GetAcePersonAsync(string acePersonId, CancellationToken cancellationToken = default)
        => _personRepository.GetByAceIdAsync(acePersonId, cancellationToken);

    /// <summary>
    /// A multi-device login id belongs to one person across all devices; the person itself is
    /// left out of the check.
    /// </summary>
    public Task<bool> IsMultiDeviceLoginIdAlreadyInUseAsync(string loginId, Guid personId, CancellationToken cancellationToken)
        => _personRepository.AllPersons.AnyAsync(
            x => x.Id != personId && x.IsMultiDeviceUser == true && x.Access != null && x.Access.LoginID == loginId,
            cancellationToken);

    public async Task CreateAceAssociationAsync(Person person, byte[] concurrencyToken, string acePersonId, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(person);

        person.AssociateWithAcePerson(acePersonId);
        await _personRepository.UpdateAsync(person, concurrencyToken, cancellationToken);
        await PersistChangesAsync(cancellationToken);
    }

    public async Task RemoveAceAssociationAsync(Person person, byte[] concurrencyToken, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(person);

        person.RemoveAcePersonAssociation();
        await _personRepository.UpdateAsync(person, concurrencyToken, cancellationToken);
        await PersistChangesAsync(cancellationToken);
    }

    private async Task PersistChangesAsync(CancellationToken cancellationToken)
    {
        var response = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        if (!response.Successful)
        {
            throw response.Error?.Exception ?? new DatabaseException();
        }
    }
}
