/*
 * Replaces the database contents with the data from a backup. The public method hands the work to
 * the unit of work's ExecuteRestoreAsync as a delegate. That work purges the database, then adds
 * entities in stages, saving through the configuration repository's unit of work after each of the
 * first three stages. Each batch is therefore saved before the next one is added, so moving a
 * repository call to another stage changes what has been persisted when it runs.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;

namespace Ixdalin.VALVOZA.BackupRestore.Providers;

internal sealed class RestoreDataProvider : IRestoreDataProvider
{
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDeviceGroupRepository _deviceGroupRepository;
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
    private readonly IPersonRepository _personRepository;
    private readonly IAccessProfileRepository _accessProfileRepository;
    private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
    private readonly IPersonToSyncRepository _personToSyncRepository;
    private readonly IConfigurationRepository _configurationRepository;
    private readonly IDatabasePurgerService _databasePurgerService;

    public RestoreDataProvider(
        IDeviceRepository deviceRepository,
        IDeviceGroupRepository deviceGroupRepository,
        IDeviceAssignmentRepository deviceAssignmentRepository,
        IPersonRepository personRepository,
        IAccessProfileRepository accessProfileRepository,
        ISmartKeyProfileRepository smartKeyProfileRepository,
        IPersonToSyncRepository personToSyncRepository,
        IConfigurationRepository configurationRepository,
        IDatabasePurgerService databasePurgerService)
    {
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
        _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _accessProfileRepository = accessProfileRepository ?? throw new ArgumentNullException(nameof(accessProfileRepository));
        _smartKeyProfileRepository = smartKeyProfileRepository ?? throw new ArgumentNullException(nameof(smartKeyProfileRepository));
        _personToSyncRepository = personToSyncRepository ?? throw new ArgumentNullException(nameof(personToSyncRepository));
        _configurationRepository = configurationRepository ?? throw new ArgumentNullException(nameof(configurationRepository));
        _databasePurgerService = databasePurgerService ?? throw new ArgumentNullException(nameof(databasePurgerService));
    }

    public Task RestoreDataAsync(BackupData backupData, CancellationToken cancellationToken)
    {
        // Because the restore is passed as a delegate, the null check and the purge run only when
        // ExecuteRestoreAsync invokes it, not when this method is called.
        return _configurationRepository.UnitOfWork.ExecuteRestoreAsync(
            () => RestoreAsync(backupData, cancellationToken),
            cancellationToken);
    }

    private async Task RestoreAsync(BackupData backupData, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(backupData);

        // Runs before any entity is added, so every add below goes into a purged database.
        await _databasePurgerService.PurgeDatabaseAsync(cancellationToken);

        // First stage: configurations, access profiles and smart key profiles are queued with the
        // synchronous AddMany and then saved together.
        _configurationRepository.AddMany(backupData.Configurations);
        _accessProfileRepository.AddMany(backupData.AccessProfiles);
        _smartKeyProfileRepository.AddMany(backupData.SmartKeyProfiles);

        // Saves the first stage before persons, device groups and devices are added.
        await _configurationRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        // Second stage, added in this order: persons, device groups, then devices.
        await _personRepository.AddManyAsync(backupData.Persons, cancellationToken);
        await _deviceGroupRepository.AddManyAsync(backupData.DeviceGroups, cancellationToken);
        await _deviceRepository.AddManyAsync(backupData.Devices, cancellationToken);

        await _configurationRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        // Third stage, added only after persons and devices have been saved.
        await _personToSyncRepository.AddManyAsync(backupData.PersonToSync, cancellationToken);

        await _configurationRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        // Assignments are held as groups of sequences, and SelectMany flattens them into one
        // sequence; for example, groups of 2 and 3 assignments give 5.
        await _deviceAssignmentRepository.AddManyAsync(backupData.DeviceAssignments.SelectMany(x => x), cancellationToken);
    }
}
