/*
 * Builds a read-only backup snapshot of devices, device groups, device assignments, persons,
 * access profiles, smart-key profiles, persons-to-sync and configurations, plus the current
 * version. GetBackupDataAsync runs GetDataAsync inside a transaction opened through the
 * configuration repository's unit of work. GetDataAsync awaits each table query one after another,
 * flattens the paged results and packs everything into BackupData. Every query reads without
 * change tracking, sorts by Id and is fetched in pages by PaginatedResultAsync.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Providers;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.BackupRestore.Providers
{
    /// <summary>
    /// Implements IBackupDataProvider and only reads data; nothing is written back through the
    /// repositories.
    /// </summary>
    internal sealed class BackupDataProvider : IBackupDataProvider
    {
        /// <summary>
        /// Each repository exposes one queryable set that a private query method below pages
        /// through.
        /// </summary>
        private readonly IDeviceRepository _deviceRepository;
        private readonly IDeviceGroupRepository _deviceGroupRepository;
        private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
        private readonly IPersonRepository _personRepository;
        private readonly IAccessProfileRepository _accessProfileRepository;
        private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
        private readonly IPersonToSyncRepository _personToSyncRepository;
        private readonly IConfigurationRepository _configurationRepository;
        private readonly IVersionProvider _versionProvider;

        public BackupDataProvider(
            IDeviceRepository deviceRepository,
            IDeviceGroupRepository deviceGroupRepository,
            IDeviceAssignmentRepository deviceAssignmentRepository,
            IPersonRepository personRepository,
            IAccessProfileRepository accessProfileRepository,
            ISmartKeyProfileRepository smartKeyProfileRepository,
            IPersonToSyncRepository personToSyncRepository,
            IConfigurationRepository configurationRepository,
            IVersionProvider versionProvider
        )
        {
            // Every dependency is checked at construction, so a missing registration fails here
            // instead of partway through a backup.
            _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
            _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
            _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
            _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
            _accessProfileRepository = accessProfileRepository ?? throw new ArgumentNullException(nameof(accessProfileRepository));
            _smartKeyProfileRepository = smartKeyProfileRepository ?? throw new ArgumentNullException(nameof(smartKeyProfileRepository));
            _personToSyncRepository = personToSyncRepository ?? throw new ArgumentNullException(nameof(personToSyncRepository));
            _configurationRepository = configurationRepository ?? throw new ArgumentNullException(nameof(configurationRepository));
            _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
        }

        /// <summary>
        /// Wrapping all queries in one transaction call on the unit of work lets the separate page
        /// queries run inside a single transaction instead of each committing on its own.
        /// </summary>
        public Task<BackupData> GetBackupDataAsync(CancellationToken cancellationToken) =>
            _configurationRepository.UnitOfWork.ExecuteQueriesInTransactionAsync(
                async () => await GetDataAsync(cancellationToken),
                cancellationToken);

        private async Task<BackupData> GetDataAsync(CancellationToken cancellationToken)
        {
            // Each getter returns one inner sequence per page; SelectMany joins them, so with a
            // page size of 100 and 250 devices the three pages of 100, 100 and 50 become one
            // sequence of 250.
            var devices = (await GetDevicesAsync(cancellationToken)).SelectMany(x => x);
            var deviceGroups = (await GetDeviceGroupAsync(cancellationToken)).SelectMany(x => x);
            // Unlike the other sets, the assignments are passed to BackupData still grouped by
            // page.
            var deviceAssignments = await GetDeviceAssignmentsAsync(cancellationToken);
            var persons = (await GetPersonsAsync(cancellationToken)).SelectMany(x => x);
            var accessProfiles = (await GetAccessProfilesAsync(cancellationToken)).SelectMany(x => x);
            var smartKeyProfiles = (await GetSmartKeyProfilesAsync(cancellationToken)).SelectMany(x => x);
            var personsToSync = (await GetPersonsToSyncAsync(cancellationToken)).SelectMany(x => x);
            var configuration = (await GetConfigurationsAsync(cancellationToken)).SelectMany(x => x);
            // The version is stored with the data and read outside the query sequence, since it
            // does not come from the database.
            var version = _versionProvider.GetVersion().Version;

            return new BackupData(
                devices,
                deviceGroups,
                deviceAssignments,
                persons,
                accessProfiles,
                smartKeyProfiles,
                personsToSync,
                configuration,
                version);
        }

        /// <summary>
        /// The OrderBy before paging gives a stable order, so consecutive pages neither overlap nor
        /// skip rows.
        /// </summary>
        private Task<IEnumerable<IEnumerable<Device>>> GetDevicesAsync(CancellationToken cancellationToken) =>
            _deviceRepository.AllDevices.AsNoTracking()
                .Include(x => x.NetworkAddress)
                .Include(x => x.ProductId)
                .Include(x => x.SynchronizationStatus)
                .Include(x => x.DeviceAssignments.Where(x => x.Id == Guid.Empty))
                .Include(x => x.DeviceGroup)
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        /// <summary>
        /// Only the parent group is loaded with each group.
        /// </summary>
        private Task<IEnumerable<IEnumerable<DeviceGroup>>> GetDeviceGroupAsync(CancellationToken cancellationToken) =>
            _deviceGroupRepository.AllDeviceGroups.AsNoTracking()
                .Include(x => x.ParentDeviceGroup)
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        /// <summary>
        /// Loads each assignment with its device and person details, using its own page size
        /// constant instead of the default backup page size.
        /// </summary>
        private Task<IEnumerable<IEnumerable<DeviceAssignment>>> GetDeviceAssignmentsAsync(CancellationToken cancellationToken) =>
            _deviceAssignmentRepository.AllDeviceAssignments.AsNoTracking()
                .Include(x => x.AssignmentType)
                .Include(x => x.DeviceGroup)
                .Include(x => x.Device)
                .Include(x => x.Device.NetworkAddress)
                .Include(x => x.Device.ProductId)
                .Include(x => x.Device.SynchronizationStatus)
                .Include(x => x.Person)
                .Include(x => x.Person.Name)
                .Include(x => x.Person.SmartKey)
                .ThenInclude(y => y.SmartKeyType)
                .Include(x => x.Person.SmartKey)
                .ThenInclude(y => y.Profile)
                .Include(x => x.Person.Access)
                .ThenInclude(y => y.AccessType)
                .Include(x => x.Person.Passcode)
                .Include(x => x.Person.Language)
                .AsSplitQuery()
                .Where(x => x.Person.IsMultiDeviceUser != true)
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DeviceAssigmentsPageSize, cancellationToken);

        /// <summary>
        /// Persons are loaded with their name, smart key, access, passcode and language, and unlike
        /// the person loaded with an assignment, the access entries here also carry their
        /// AccessProfile.
        /// </summary>
        private Task<IEnumerable<IEnumerable<Person>>> GetPersonsAsync(CancellationToken cancellationToken) =>
            _personRepository.AllPersons.AsNoTracking()
                .Include(x => x.Name)
                .Include(x => x.SmartKey)
                .ThenInclude(y => y.SmartKeyType)
                .Include(x => x.SmartKey)
                .ThenInclude(y => y.Profile)
                .Include(x => x.Access)
                .ThenInclude(y => y.AccessType)
                .Include(x => x.Access)
                .ThenInclude(y => y.AccessProfile)
                .Include(x => x.Passcode)
                .Include(x => x.Language)
                .AsSplitQuery()
                .OrderBy(x => x.Id)
                .Where(x => x.IsMultiDeviceUser != true)
                .Include(x => x.DeviceAssignments.Where(x => x.Id == Guid.Empty))
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        /// <summary>
        /// Access profiles, smart-key profiles, persons-to-sync and configurations are read without
        /// related data, sorted by Id only so that paging stays stable.
        /// </summary>
        private Task<IEnumerable<IEnumerable<AccessProfile>>> GetAccessProfilesAsync(CancellationToken cancellationToken) =>
            _accessProfileRepository.AllAccessProfiles.AsNoTracking()
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        private Task<IEnumerable<IEnumerable<SmartKeyProfile>>> GetSmartKeyProfilesAsync(CancellationToken cancellationToken) =>
            _smartKeyProfileRepository.AllSmartKeyProfiles.AsNoTracking()
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        private Task<IEnumerable<IEnumerable<PersonToSync>>> GetPersonsToSyncAsync(CancellationToken cancellationToken) =>
            _personToSyncRepository.AllPersons2Sync.AsNoTracking()
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);

        /// <summary>
        /// Configurations come from the same repository whose unit of work opened the transaction
        /// in GetBackupDataAsync.
        /// </summary>
        private Task<IEnumerable<IEnumerable<Configuration>>> GetConfigurationsAsync(CancellationToken cancellationToken) =>
            _configurationRepository.AllConfigurations.AsNoTracking()
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(Constants.DefaultBackupPageSize, cancellationToken);
    }
}
