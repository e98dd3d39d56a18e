using System.Data.SqlTypes;
using System.Diagnostics;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.Common.Hubs;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Card = Ixdalin.Ace.CredentialManagement.Data.Models.Card;
using Company = Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK.Company;
using Person = Ixdalin.Ace.CredentialManagement.Data.Models.Person;

namespace Ixdalin.Ace.CredentialManagement.Common;

/// <summary>
/// Synchronization of Ixdalin ACE cloud database with MultiCredentialMgmt database.
/// </summary>
public class PersonSyncService
{
    private readonly IConfigurationService _configurationService;
    private readonly IAceService _aceService;
    private readonly IMobileAccessService _mobileAccessService;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IHubContext<PersonHub> _hubContext;
    private readonly IOptionsSnapshot<SettingsConfig> _settings;
    private readonly ILogger<PersonSyncService> _logger;

    private static readonly Guid LastSyncSettingId = new ("0BBB1C5C-665A-4A44-A420-7538F0AB849D");

    private Dictionary<string, Company>? _companyById;
    private Dictionary<string, PersonClass>? _personClassById;
    private Dictionary<string, AceAuthorization>? _authorizationById;

    /// <summary>
    /// c'tor
    /// </summary>
    /// <param name="configurationService">ConfigurationService</param>
    /// <param name="aceService">AceService</param>
    /// <param name="mobileAccessService">Mobile access sync service</param>
    /// <param name="scopeFactory">Scope factory.</param>
    /// <param name="hubContext"><see cref="PersonHub"/> to inform clients when updated persons are available.</param>
    /// <param name="settings"><see cref="SettingsConfig"/> with configuration of ACE Credential Manager.</param>
    /// <param name="logger">Logger for logging</param>
    public PersonSyncService(
        IConfigurationService configurationService,
        IAceService aceService,
        IMobileAccessService mobileAccessService,
        IServiceScopeFactory scopeFactory,
        IHubContext<PersonHub> hubContext,
        IOptionsSnapshot<SettingsConfig> settings,
        ILogger<PersonSyncService> logger)
    {
        _configurationService = configurationService;
        _aceService = aceService;
        _mobileAccessService = mobileAccessService;
        _scopeFactory = scopeFactory;
        _hubContext = hubContext;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>
    /// Synchronize ACE and Credential Management database to have the same data.
    /// </summary>
    /// <param name="cancellationToken">Should stop.</param>
    public async Task SynchronizeAsync(CancellationToken cancellationToken)
    {
        var lastSyncTime = await GetLastSyncTimeFromDatabaseAsync();

        _logger.LogInformation("Synchronize data from {LastSyncTime} (UTC)...", lastSyncTime);

        // The sync time is taken before any data is fetched, so changes made in the cloud while
        // this run is in progress have a timestamp at or after it and are picked up again next
        // run. It is local time; GetLastSyncTimeFromDatabaseAsync converts it with ToUniversalTime
        // when it is read back.
        var currentSyncTime = DateTime.Now;

        // Sync of static content
        await LoadAndUpdateStaticContentAsync(lastSyncTime, cancellationToken);

        // Sync of person data
        var changedPersonIds = await GetChangedPersonIdsAsync(lastSyncTime);

        var syncMobile = await SyncPersonsAsync(changedPersonIds, cancellationToken);

        // The mobile re-assignment and the client notification run only when the person batches
        // saved at least one row. Company or authorization name updates alone do not trigger them.
        if (syncMobile > 0L)
        {
            // A failure here is logged and swallowed on purpose, so the sync time below is still
            // stored. The mobile re-assignment is then not retried for these changes.
            try
            {
                _logger.LogInformation("[Custom][PersonSyncService] Sync mobile cards with Mobile Access Backend");

                await _mobileAccessService.ReAssignmentCardsAsync();

                _logger.LogInformation("[Custom][PersonSyncService] Update clients");
                await _hubContext.Clients.All.SendAsync("personUpdated", cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while updating clients after synchronization");
            }
        }

        _logger.LogDebug("Set last sync time to {CurrentSyncTime}", currentSyncTime);

        // This is stored only after every batch has been saved. If any earlier step throws, the
        // previous sync time stays and the next run repeats the same window, so all writes here
        // must be safe to apply twice.
        await _configurationService.SetSettingAsync(LastSyncSettingId, currentSyncTime);
    }

    /// <summary>
    /// Synchronize persons with ACE cloud.
    /// </summary>
    /// <param name="changedPersonIds">Collection of person identifier which need to be changed.</param>
    /// <param name="cancellationToken">Should stop.</param>
    private async Task<long> SyncPersonsAsync(IReadOnlyList<string> changedPersonIds, CancellationToken cancellationToken)
    {
        var batchSize = _settings.Value.AceSynchronizeBatchSize;

        _logger.LogInformation("Synchronize {NumberOfPersons} persons with {BatchSize} persons per batch", changedPersonIds.Count, batchSize);

        long totalChanges = 0;
        var timing = Stopwatch.StartNew();

        // Example: 250 ids with a batch size of 100 gives Math.Ceiling(2.5) = 3 batches of 100,
        // 100 and 50. With 0 ids there are no batches. A batch size of 0 would give an infinite or
        // NaN count, so the setting must be positive.
        var totalBatches = Math.Ceiling(changedPersonIds.Count / (double)batchSize);
        var batchIndex = 0;

        while (batchIndex < totalBatches)
        {
            _logger.LogDebug("Sync batch number {BatchIndex} of {Batches} total batches", batchIndex + 1, totalBatches);

            var changes = await SyncPersonBatchAsync(changedPersonIds, batchIndex, batchSize, cancellationToken);

            totalChanges += changes;

            batchIndex++;
        }

        timing.Stop();

        // This guard avoids dividing the elapsed TimeSpan by zero when there was nothing to sync.
        if (changedPersonIds.Count > 0)
        {
            _logger.LogInformation(
                "Synchronize done. Sync duration took {Elapsed}, average duration took {AverageElapsed}, all changes in database: {SumChanges}",
                timing.Elapsed,
                timing.Elapsed / changedPersonIds.Count,
            totalChanges);
        }

        return totalChanges;
    }

    /// <summary>
    /// Sync person with ACE cloud.
    /// </summary>
    /// <param name="changedPersonIds">Collection of changed person identifiers.</param>
    /// <param name="batchIndex">Starting index of person to sync.</param>
    /// <param name="batchSize">Maximum size to sync (ends when collection is empty).</param>
    /// <param name="cancellationToken">Should stop.</param>
    private async Task<int> SyncPersonBatchAsync(IReadOnlyList<string> changedPersonIds,
        int batchIndex,
        int batchSize,
        CancellationToken cancellationToken)
    {
        // Each batch gets its own scope and DbContext, so tracked entities do not pile up across
        // batches. It also means a batch that fails to save loses only its own changes, while
        // earlier batches stay committed.
        await using var scope = _scopeFactory.CreateAsyncScope();
        await using var dbContext = scope.ServiceProvider.GetRequiredService<CMContext>();

        for (var i = 0; i < batchSize; i++)
        {
            // Example: batchIndex 2 with batchSize 100 covers indexes 200 to 299. The check below
            // stops early on the last, shorter batch.
            var index = batchIndex * batchSize + i;

            if (index >= changedPersonIds.Count)
            {
                break;
            }

            var acePersonId = changedPersonIds[index];

            _logger.LogTrace("Synchronize person {PersonId} ({Index} / {Total})", acePersonId, index + 1, changedPersonIds.Count);

            await SyncPersonAsync(dbContext, acePersonId, cancellationToken);
        }

        _logger.LogInformation("Saving data at batch {BatchIndex} to database...", batchIndex + 1);

        // Changes for the whole batch are written in one SaveChangesAsync. The count includes
        // every affected row, such as files, cards and authorizations, not just persons.
        int ret = await dbContext.SaveChangesAsync(cancellationToken);

        _logger.LogInformation("Saved {Entries} changes in batch {BatchIndex} to database", ret, batchIndex + 1);

        return ret;
    }

    /// <summary>
    /// Get last synchronization date and time from configuration database.
    /// </summary>
    /// <returns><see cref="DateTime"/> of last synchronization</returns>
    private async Task<DateTime> GetLastSyncTimeFromDatabaseAsync()
    {
        var lastSyncTime = await _configurationService.GetSettingAsync<DateTime>(LastSyncSettingId);

        // A stored value of default DateTime means no sync has run yet, so everything since the
        // SQL minimum date is requested. A day is added so the value stays above the SQL minimum
        // after the UTC conversion shifts it by the local offset.
        if (lastSyncTime == default)
        {
            // day plus one to fix the MinValue<DateTimeOffset date --> UTC Time doesn't match
            lastSyncTime = SqlDateTime.MinValue.Value.AddDays(1);

            _logger.LogInformation("[Custom][PersonSyncService] Initial sync: Getting all data after {LastSync}", lastSyncTime);
        }

        return lastSyncTime.ToUniversalTime();
    }

    /// <summary>
    /// Load static data from ACE server and update into database if necessary.
    /// </summary>
    /// <param name="lastSyncTime">Last synchronization date and time</param>
    /// <param name="cancellationToken">Should stop.</param>
    /// <exception cref="SyncException">Thrown if something went wrong while loading data.</exception>
    private async Task LoadAndUpdateStaticContentAsync(DateTime lastSyncTime, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Load static content for synchronization and update if necessary");

        // This scope is separate from the per-batch scopes. Company and authorization name changes
        // are saved here before any person batch runs.
        await using var scope = _scopeFactory.CreateAsyncScope();
        await using CMContext dbContext = scope.ServiceProvider.GetRequiredService<CMContext>();

        // Companies
        var companies = await FetchCompaniesAsync();

        // ToDictionary throws on a duplicate id from the cloud, which aborts the whole run before
        // the sync time is stored. The three lookups below are filled here and read later with the
        // null-forgiving operator, so this method must run before any person sync.
        _companyById = companies.ToDictionary(x => x.CompanyID, x => x);

        await UpdateCompaniesAsync(companies, lastSyncTime, dbContext, cancellationToken);

        // Person classes
        var personClasses = await FetchPersonClassesAsync();

        // Person classes are only used as a lookup for display names. No stored rows are updated
        // when a class is renamed; persons get the new name only when they themselves change.
        _personClassById = personClasses.ToDictionary(x => x.PersClassID, x => x);

        // Authorizations
        var authorizations = await FetchAuthorizationsAsync();

        _authorizationById = authorizations.ToDictionary(x => x.AuthorizationID, x => x);

        await UpdateAuthorizationsAsync(authorizations, lastSyncTime, dbContext, cancellationToken);
    }

    /// <summary>
    /// Load companies from ACE server.
    /// </summary>
    /// <returns>Collection of <see cref="Company"/>.</returns>
    /// <exception cref="SyncException">Thrown when companies could not be loaded from ACE server.</exception>
    private async Task<IList<Company>> FetchCompaniesAsync()
    {
        var aceResult = await _aceService.GetCompaniesAsync();

        if (aceResult.ResultCode != ResultCode.Success)
        {
            throw new SyncException("Could not retrieve companies");
        }

        var companies = aceResult.Model!;

        _logger.LogDebug("Loaded {NumberOfCompanies} companies", companies.Count);

        return companies;
    }

    /// <summary>
    /// Update companies if necessary.
    /// </summary>
    /// <param name="companies">Collection of <see cref="Company"/> to update.</param>
    /// <param name="lastSyncTime">Date and time of last synchronization.</param>
    /// <param name="dbContext">Database context.</param>
    /// <param name="cancellationToken">Should stop.</param>
    private async Task UpdateCompaniesAsync(IEnumerable<Company> companies, DateTime lastSyncTime, CMContext dbContext, CancellationToken cancellationToken)
    {
        // Only companies updated since the last sync are applied. The comparison uses >=, so an
        // entry stamped exactly at the boundary is applied twice, which is harmless because it
        // only overwrites names.
        var companiesToUpdate = companies.Where(x => x.LastUpdated.ToUniversalTime() >= lastSyncTime).ToList();

        foreach (var company in companiesToUpdate)
        {
            _logger.LogTrace("Found update for company {CompanyId}", company.CompanyID);

            var personsForCompany = await dbContext.Persons
                .Where(x => x.ACECompanyID == company.CompanyID)
                .ToListAsync(cancellationToken);

            // This copies the name to the denormalized CompanyName on every local person of the
            // company, including soft-deleted ones.
            personsForCompany.ForEach(x => x.CompanyName = company.Name);
        }

        if (companiesToUpdate.Count > 0)
        {
            var changes = await dbContext.SaveChangesAsync(cancellationToken);

            _logger.LogDebug("Updated companies with {Changes} changes in database", changes);
        }
    }

    /// <summary>
    /// Load person classes from ACE server.
    /// </summary>
    /// <returns>Collection of <see cref="PersonClass"/>.</returns>
    /// <exception cref="SyncException">Thrown when person classes could not be loaded.</exception>
    private async Task<IList<PersonClass>> FetchPersonClassesAsync()
    {
        var aceResult = await _aceService.GetPersClassesAsync();

        if (aceResult.ResultCode != ResultCode.Success)
        {
            throw new SyncException("Could not retrieve person classes");
        }

        var personClasses = aceResult.Model!;

        _logger.LogDebug("Loaded {NumberOfPersonClasses} person classes", personClasses.Count);

        return personClasses;
    }

    /// <summary>
    /// Load authorizations from ACE server.
    /// </summary>
    /// <returns>Collection of <see cref="AceAuthorization"/>.</returns>
    /// <exception cref="SyncException">Thrown when authorizations could not be loaded.</exception>
    private async Task<List<AceAuthorization>> FetchAuthorizationsAsync()
    {
        var aceResult = await _aceService.GetAuthorizationsAsync();

        if (aceResult.ResultCode != ResultCode.Success)
        {
            throw new SyncException("Could not retrieve authorizations");
        }

        var authorizations = aceResult.Model!;

        _logger.LogDebug("Loaded {NumberOfAuthorizations} authorizations", authorizations.Count);

        return authorizations;
    }

    /// <summary>
    /// Update authorizations if necessary.
    /// </summary>
    /// <param name="authorizations">Collection of <see cref="AceAuthorization"/> to update.</param>
    /// <param name="lastSyncTime">Date and time of last synchronization.</param>
    /// <param name="dbContext">Database context.</param>
    /// <param name="cancellationToken">Should stop.</param>
    private async Task UpdateAuthorizationsAsync(
        IEnumerable<AceAuthorization> authorizations,
        DateTime lastSyncTime,
        CMContext dbContext,
        CancellationToken cancellationToken)
    {
        // Same window rule as for companies. Only the stored Name is refreshed here; the
        // Description is refreshed only when a person who holds this authorization is itself
        // synced.
        var authorizationsToUpdate = authorizations.Where(x => x.LastUpdated.ToUniversalTime() >= lastSyncTime).ToList();

        foreach (var authorization in authorizationsToUpdate)
        {
            _logger.LogTrace("Found update for authorization {AuthorizationId}", authorization.AuthorizationID);

            var personAuthorizationsForAuth = await dbContext.PersonAuthorizations
                .Where(x => x.AuthorizationID == authorization.AuthorizationID)
                .ToListAsync(cancellationToken);

            personAuthorizationsForAuth.ForEach(x => x.Name = authorization.Name);
        }

        if (authorizationsToUpdate.Count > 0)
        {
            var changes = await dbContext.SaveChangesAsync(cancellationToken);

            _logger.LogDebug("Updated authorizations with {Changes} changes in database", changes);
        }
    }

    /// <summary>
    /// Load changed person ids from ACE server.
    /// </summary>
    /// <param name="lastSyncTime">Date and time of last synchronization.</param>
    /// <returns>Collection of person identifier which were changed since last synchronization.</returns>
    /// <exception cref="SyncException">Thrown when changed person identifiers could not be loaded.</exception>
    private async Task<List<string>> GetChangedPersonIdsAsync(DateTime lastSyncTime)
    {
        var result = await _aceService.GetChangedPersonIdsAsync(lastSyncTime);

        if (result.ResultCode != ResultCode.Success)
        {
            throw new SyncException("Could not retrieve changed person identifiers");
        }

        // Each id is fetched one at a time later. Any failed fetch throws a SyncException, which
        // ends the whole run without storing the sync time.
        return result.Model!;
    }

    /// <summary>
    /// Synchronize person with ACE cloud.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="acePersonId">ACE personal identifier</param>
    /// <param name="cancellationToken">Should stop.</param>
    private async Task SyncPersonAsync(CMContext dbContext, string acePersonId, CancellationToken cancellationToken)
    {
        var acePerson = await GetFullAcePersonAsync(acePersonId);

        // On exact match of ACEPersonID in table
        var cmPerson = await dbContext.Persons
            .Include(x => x.PersonCards)!.ThenInclude(x => x.Card)
            .Include(x => x.PersonAuthorizations)
            .Include(x => x.Photo)
            .FirstOrDefaultAsync(x => x.ACEPersonID == acePersonId, cancellationToken);

        // Not found - Insert new Person
        if (cmPerson is null)
        {
            SyncNewPerson(dbContext, acePerson);
        }
        // Person found in Credential Management table
        else
        {
            // A person who is deleted in the cloud and missing locally is handled in
            // SyncNewPerson, which skips it.
            if (acePerson.IsDeleted)
            {
                DeletePerson(acePersonId, cmPerson);
            }
            else
            {
                UpdatePerson(dbContext, cmPerson, acePerson);
            }
        }
    }

    /// <summary>
    /// Load full person from ACE server.
    /// </summary>
    /// <param name="acePersonId">Person identifier.</param>
    /// <returns>Full person from ACE server.</returns>
    /// <exception cref="SyncException">Thrown when person could not be loaded.</exception>
    private async Task<AceFullPerson> GetFullAcePersonAsync(string acePersonId)
    {
        var result = await _aceService.GetFullPersonAsync(acePersonId);

        if (result.ResultCode != ResultCode.Success)
        {
            throw new SyncException("Error while loading full person " + acePersonId);
        }

        return result.Model!;
    }

    /// <summary>
    /// Create a new person from ACE server into Credential Management database.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="acePerson"><see cref="AceFullPerson"/> with full person from ACE server.</param>
    private void SyncNewPerson(CMContext dbContext, AceFullPerson acePerson)
    {
        if (acePerson.IsDeleted)
        {
            _logger.LogTrace("Person {PersonId} is deleted and missing in database, skip", acePerson.AcePersonId);

            return;
        }

        _logger.LogTrace("Person {PersonId} missing in database, need to create", acePerson.AcePersonId);

        // The related rows below reference person.PersonID, which is set by the client. That is
        // why the person, files, authorizations and cards can all be added before one save.
        var person = CreatePersonFromAce(acePerson);

        dbContext.Persons.Add(person);

        var photo = CreatePhotoFile(acePerson);

        if (photo is not null)
        {
            // The photo gets a new FileID and is linked through PhotoID only. The Photo navigation
            // property is not set here.
            person.PhotoID = photo.FileID;

            dbContext.Files.Add(photo);
        }

        var authorizations = CreateAuthorizations(acePerson, person);

        // Ids that are not in the authorization lookup are logged and left out. The iterator runs
        // while AddRange enumerates it.
        dbContext.PersonAuthorizations.AddRange(authorizations);

        var cards = CreateCards(acePerson, person);

        dbContext.PersonCards.AddRange(cards);

        _logger.LogDebug("Added person {PersonId} to database", acePerson.AcePersonId);
    }

    /// <summary>
    /// Create <see cref="Person"/> from ACE server.
    /// </summary>
    /// <param name="acePerson">Person from ACE server.</param>
    /// <returns><see cref="Person"/> filled with data from ACE server.</returns>
    private Person CreatePersonFromAce(AceFullPerson acePerson)
    {
        return new Person
        {
            PersonID = Guid.NewGuid(),
            ACEPersonID = acePerson.AcePersonId,
            CreationDate = DateTimeOffset.UtcNow,
            LastName = acePerson.LastName,
            FirstName = acePerson.FirstName,
            PersClassID = acePerson.PersonClassId,
            PersClassName = _personClassById!.GetValueOrDefault(acePerson.PersonClassId)?.DisplayTextCustomer,
            Patronymic = acePerson.Patronymic,
            PhoneMobile = acePerson.PhoneMobile,
            Email = acePerson.Email,
            DateOfBirth = acePerson.DateOfBirth,
            CarLicenceNumber = acePerson.CarLicenceNumber,
            City = acePerson.City,
            Country = acePerson.Country,
            Title = acePerson.Title,
            ZipCode = acePerson.ZipCode,
            StreetHouseNo = acePerson.StreetHouseNo,
            Notes = acePerson.Notes,
            Department = acePerson.Department,
            Position = acePerson.Position,
            AuthFrom = acePerson.AuthFrom,
            AuthUntil = acePerson.AuthUntil,
            PersNo = acePerson.PersNo,
            ACECompanyID = acePerson.CompanyId,
            CompanyName = acePerson.CompanyId is null ? null : _companyById!.GetValueOrDefault(acePerson.CompanyId)?.Name,
            GenderID = (int?)acePerson.Gender,
            ACEUpdateDate = acePerson.UpdateIdentifier,
        };
    }

    /// <summary>
    /// Create <see cref="Data.Models.File"/> from photo.
    /// </summary>
    /// <param name="acePerson">Person from ACE server.</param>
    /// <returns><see cref="Data.Models.File"/> of photo if person had one.</returns>
    private Data.Models.File? CreatePhotoFile(AceFullPerson acePerson)
    {
        // An empty or missing photo creates no file. The stored file is always labelled JPEG,
        // whatever bytes the cloud sends.
        if (acePerson.Photo == null || acePerson.Photo.Length <= 0)
        {
            return null;
        }

        _logger.LogTrace("Person {PersonId} has a photo, need to create", acePerson.AcePersonId);

        return new Data.Models.File
        {
            FileID = Guid.NewGuid(),
            CreationDate = DateTimeOffset.UtcNow,
            FileValue = acePerson.Photo,
            Size = acePerson.Photo.Length,
            OriginalName = "photo.jpg",
            ContentType = "image/jpeg"
        };
    }

    /// <summary>
    /// Create associated <see cref="PersonAuthorization"/> for person from ACE server.
    /// </summary>
    /// <param name="acePerson">Person from ACE server.</param>
    /// <param name="person">Person to relate authorizations for from Credential Management server.</param>
    /// <returns>Created <see cref="PersonAuthorization"/> entries.</returns>
    private IEnumerable<PersonAuthorization> CreateAuthorizations(AceFullPerson acePerson, Person person)
    {
        foreach (var authId in acePerson.AuthorizationIds)
        {
            _logger.LogTrace(
                "Person {PersonId} missing authorization {AuthorizationId}, need to create",
                acePerson.AcePersonId,
                authId);

            if (!_authorizationById!.TryGetValue(authId, out var authorization))
            {
                _logger.LogError(
                    "Can not find authorization {AuthorizationId} while syncing {PersonId}",
                    authId,
                    acePerson.AcePersonId);

                continue;
            }

            yield return CreateAuthorization(authorization, person.PersonID);
        }
    }

    /// <summary>
    /// Create <see cref="PersonAuthorization"/> from <see cref="AceAuthorization"/>.
    /// </summary>
    /// <param name="authorization">Person authorization from ACE server.</param>
    /// <param name="personId">Identifier of related person.</param>
    /// <returns><see cref="PersonAuthorization"/> with available data from ACE server.</returns>
    private static PersonAuthorization CreateAuthorization(AceAuthorization authorization, Guid personId)
    {
        return new PersonAuthorization
        {
            AuthorizationID = authorization.AuthorizationID,
            Description = authorization.Description,
            Name = authorization.Name,
            PersonAuthorizationID = Guid.NewGuid(),
            PersonID = personId
        };
    }

    /// <summary>
    /// Create associated <see cref="PersonCard"/> for person from ACE server.
    /// </summary>
    /// <param name="acePerson">Person from ACE server.</param>
    /// <param name="person">Person to relate authorizations for from Credential Management server.</param>
    /// <returns>Created <see cref="PersonCard"/> entries.</returns>
    private IEnumerable<PersonCard> CreateCards(AceFullPerson acePerson, Person person)
    {
        foreach (var card in acePerson.Cards)
        {
            _logger.LogTrace(
                "Person {PersonId} missing card {CardId}, need to create",
                acePerson.AcePersonId,
                card.CardId);

            yield return CreateCard(card, person.PersonID);
        }
    }

    /// <summary>
    /// Create <see cref="PersonCard"/> from <see cref="AcePersonCard"/>.
    /// </summary>
    /// <param name="card">Person card from ACE server.</param>
    /// <param name="personId">Identifier of related person.</param>
    /// <returns><see cref="PersonCard"/> with available data from ACE server.</returns>
    private static PersonCard CreateCard(AcePersonCard card, Guid personId)
    {
        var cmCard = new Card
        {
            CardID = Guid.NewGuid(),
            ACECardID = card.CardId,
            CODEDATA = card.CodeData,
            CODEDATA2 = card.CodeData2,
            CODEDATA3 = card.CodeData3,
            CODEDATA4 = card.CodeData4,
            Number = card.CardNumber,
            CardTypeID = (int)card.CardType,
            CodeLength = card.NumberOfBits,
            AceCardType = card.TechnologyType,
            AceCardVariation = card.DataType,
        };

        return new PersonCard
        {
            Card = cmCard,
            CreationDate = DateTimeOffset.UtcNow,
            PersonCardID = Guid.NewGuid(),
            PersonID = personId,
            IsActive = !card.IsDeleted,
        };
    }

    /// <summary>
    /// Update person in database with changes from ACE server.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="cmPerson">Person in database.</param>
    /// <param name="acePerson">Person from ACE server.</param>
    private void UpdatePerson(CMContext dbContext, Person cmPerson, AceFullPerson acePerson)
    {
        var acePersonId = acePerson.AcePersonId;

        _logger.LogTrace("Person {PersonId} exists in database, updating values", acePersonId);

        UpdatePersonFromAce(cmPerson, acePerson);

        // When the photo changes, a new file is added and PhotoID is repointed. The old file row
        // is not removed here.
        var photo = UpdatePhoto(cmPerson, acePerson);

        if (photo is not null)
        {
            dbContext.Files.Add(photo);

            cmPerson.PhotoID = photo.FileID;
        }

        UpdateAuthorizations(dbContext, cmPerson, acePerson);

        UpdatingCards(dbContext, cmPerson, acePerson);

        _logger.LogDebug("Updated person {PersonId} in database", acePersonId);
    }

    /// <summary>
    /// Update person with data from ACE server.
    /// </summary>
    /// <param name="cmPerson">Person to update.</param>
    /// <param name="acePerson">Person from ACE server.</param>
    private void UpdatePersonFromAce(Person cmPerson, AceFullPerson acePerson)
    {
        cmPerson.LastName = acePerson.LastName;
        cmPerson.FirstName = acePerson.FirstName;
        cmPerson.PersClassID = acePerson.PersonClassId;
        cmPerson.PersClassName = _personClassById!.GetValueOrDefault(acePerson.PersonClassId)?.DisplayTextCustomer;
        cmPerson.Patronymic = acePerson.Patronymic;
        cmPerson.PhoneMobile = acePerson.PhoneMobile;
        cmPerson.Email = acePerson.Email;
        cmPerson.DateOfBirth = acePerson.DateOfBirth;
        cmPerson.CarLicenceNumber = acePerson.CarLicenceNumber;
        cmPerson.City = acePerson.City;
        cmPerson.Country = acePerson.Country;
        cmPerson.Title = acePerson.Title;
        cmPerson.ZipCode = acePerson.ZipCode;
        cmPerson.StreetHouseNo = acePerson.StreetHouseNo;
        cmPerson.Notes = acePerson.Notes;
        cmPerson.Department = acePerson.Department;
        cmPerson.Position = acePerson.Position;
        cmPerson.AuthFrom = acePerson.AuthFrom;
        cmPerson.AuthUntil = acePerson.AuthUntil;
        cmPerson.PersNo = acePerson.PersNo;
        cmPerson.ACECompanyID = acePerson.CompanyId;
        cmPerson.CompanyName = acePerson.CompanyId is null ? null : _companyById!.GetValueOrDefault(acePerson.CompanyId)?.Name;
        // A non-nullable cast is used here, unlike the nullable cast in CreatePersonFromAce.
        cmPerson.GenderID = (int)acePerson.Gender;
        cmPerson.ACEUpdateDate = acePerson.UpdateIdentifier;
        // UpdateDate is set on every sync of this person, even when no field actually changed.
        cmPerson.UpdateDate = DateTimeOffset.UtcNow;
    }

    /// <summary>
    /// Update photo.
    /// </summary>
    /// <param name="cmPerson">Person to update.</param>
    /// <param name="acePerson">Person from ACE server.</param>
    /// <returns>New <see cref="Data.Models.File"/> of photo if it changed.</returns>
    private Data.Models.File? UpdatePhoto(Person cmPerson, AceFullPerson acePerson)
    {
        if (acePerson.Photo == null || acePerson.Photo.Length <= 0)
        {
            return null;
        }

        // Only the byte length is compared. A new photo of exactly the same size is treated as
        // unchanged, and an empty cloud photo never clears an existing one.
        if (cmPerson.Photo is not null && cmPerson.Photo.FileValue.Length == acePerson.Photo.Length)
        {
            return null;
        }

        _logger.LogTrace("Person {PersonId} has a new photo, need to update", acePerson.AcePersonId);

        Data.Models.File photo = new()
        {
            FileID = Guid.NewGuid(),
            CreationDate = DateTimeOffset.UtcNow,
            FileValue = acePerson.Photo,
            Size = acePerson.Photo.Length,
            OriginalName = "photo.jpg",
            ContentType = "image/jpeg",
        };

        return photo;
    }

    /// <summary>
    /// Update authorizations for person.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="cmPerson">Person to update.</param>
    /// <param name="acePerson">Person from ACE server.</param>
    private void UpdateAuthorizations(CMContext dbContext, Person cmPerson, AceFullPerson acePerson)
    {
        // An authorization id that is not in the lookup is skipped but also kept out of removal
        // below, because removal checks the raw cloud id list.
        foreach (var authId in acePerson.AuthorizationIds)
        {
            if (!_authorizationById!.TryGetValue(authId, out var authorization))
            {
                _logger.LogError("Could not find authorization while syncing {AuthId}", authId);

                continue;
            }

            CreateOrUpdateAuthorization(dbContext, cmPerson, authorization);
        }

        // Removals are based only on the cloud list of ids. A new row added earlier in this call
        // is not in cmPerson.PersonAuthorizations yet, so it is not matched against that list.
        var authorizationsToRemove = cmPerson.PersonAuthorizations
            .Where(x => !acePerson.AuthorizationIds.Contains(x.AuthorizationID))
            .ToList();

        dbContext.PersonAuthorizations.RemoveRange(authorizationsToRemove);

        _logger.LogTrace(
            "Removing {NumberToDelete} authorizations from person {PersonId}",
            authorizationsToRemove.Count,
            acePerson.AcePersonId);
    }

    /// <summary>
    /// Create or update authorizations for person.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="cmPerson">Person to update.</param>
    /// <param name="authorization">Authorization from ACE server.</param>
    private void CreateOrUpdateAuthorization(CMContext dbContext, Person cmPerson, AceAuthorization authorization)
    {
        // Matching is done against the loaded collection, which does not yet include rows added in
        // this call. A duplicate id in the cloud list would therefore add two rows for the same
        // authorization.
        var personAuthorization = cmPerson.PersonAuthorizations.FirstOrDefault(x => x.AuthorizationID == authorization.AuthorizationID);

        // Authorization not found in table - Create new one
        if (personAuthorization is null)
        {
            _logger.LogTrace("Authorization {AuthId} exists in ACE but missing in database, create", authorization.AuthorizationID);

            var newPersonAuthorization = CreateAuthorization(authorization, cmPerson.PersonID);

            dbContext.PersonAuthorizations.Add(newPersonAuthorization);
        }
        // Found authorization in table of Credential Management
        else
        {
            _logger.LogTrace(
                "Updating authorization {AuthId} with database authorization {DbAuthId}",
                authorization.AuthorizationID,
                personAuthorization.PersonAuthorizationID);

            personAuthorization.Name = authorization.Name;
            personAuthorization.Description = authorization.Description;
        }
    }

    /// <summary>
    /// Update cards for person.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="cmPerson">Person to update cards.</param>
    /// <param name="acePerson">Person from ACE server.</param>
    private void UpdatingCards(CMContext dbContext, Person cmPerson, AceFullPerson acePerson)
    {
        foreach (var card in acePerson.Cards)
        {
            CreateOrUpdateCard(dbContext, cmPerson, card);
        }

        var aceCardIds = acePerson.Cards.Select(x => x.CardId).ToList();

        // Cards missing from the cloud list are made inactive, not deleted, so their history stays
        // in place. This relies on Card having been included when the person was loaded.
        var cardsToInactiveate = cmPerson.PersonCards
            .Where(x => !aceCardIds.Contains(x.Card.ACECardID)).ToList();

        cardsToInactiveate.ForEach(x => x.IsActive = false);

        _logger.LogTrace(
            "Setting {NumberToInactive} cards for person {PersonId} inactive",
            cardsToInactiveate.Count,
            acePerson.AcePersonId);
    }

    /// <summary>
    /// Create or update card for person.
    /// </summary>
    /// <param name="dbContext">Credential Management database</param>
    /// <param name="cmPerson">Person to update cards.</param>
    /// <param name="card">Card from ACE cloud to sync.</param>
    private void CreateOrUpdateCard(CMContext dbContext, Person cmPerson, AcePersonCard card)
    {
        // The same limit applies as for authorizations: cards added in this call are not in the
        // collection, so a duplicate cloud card id adds two cards.
        var cmCard = cmPerson.PersonCards
            .FirstOrDefault(x => x.Card.ACECardID == card.CardId);

        // Card not found in table - Create new one
        if (cmCard is null)
        {
            _logger.LogTrace("Card {CardId} exists in ACE but missing in database, create", card.CardId);

            var newCard = CreateCard(card, cmPerson.PersonID);

            dbContext.PersonCards.Add(newCard);
        }
        // Found card in table of Credential Management
        else
        {
            _logger.LogTrace(
                "Updating card {AuthId} with database card {DbAuthId}",
                card.CardId,
                cmCard.Card.CardID);

            // A card that the cloud reactivates becomes active again here. Only cards missing from
            // the cloud list stay inactive.
            cmCard.IsActive = !card.IsDeleted;
            cmCard.Card.CODEDATA = card.CodeData;
            cmCard.Card.CODEDATA2 = card.CodeData2;
            cmCard.Card.CODEDATA3 = card.CodeData3;
            cmCard.Card.CODEDATA4 = card.CodeData4;
            cmCard.Card.Number = card.CardNumber;
            cmCard.Card.CardTypeID = (int)card.CardType;
            cmCard.Card.CodeLength = card.NumberOfBits;
            cmCard.Card.AceCardType = card.TechnologyType;
            cmCard.Card.AceCardVariation = card.DataType;
        }
    }

    /// <summary>
    /// Delete person from Credential Management database.
    /// </summary>
    /// <param name="acePersonId">ACE person identifier to delete.</param>
    /// <param name="cmPerson">Person to delete.</param>
    private void DeletePerson(string acePersonId, Person cmPerson)
    {
        // Person IsDeleted in ACE server
        if (cmPerson.IsDelete)
        {
            _logger.LogTrace("Person {PersonId} in ACE database deleted, already deleted in database, skip", acePersonId);
        }
        // Existing person deleted in Ace Server
        else
        {
            _logger.LogTrace("Person {PersonId} already exists in database, deleted in ACE, need to be removed", acePersonId);

            // Delete person with old structure in CM (set flag)
            cmPerson.IsDelete = true;
            cmPerson.DeletedDate = DateTimeOffset.UtcNow;
            cmPerson.UpdateDate = DateTimeOffset.UtcNow;
            // This marker value, rather than a user id, records that the sync process did the
            // delete.
            cmPerson.DeletedUserID = "#AceSynchronizeProcess";

            foreach (var personCard in cmPerson.PersonCards)
            {
                _logger.LogTrace(
                    "Setting card {CardId} of person {PersonId} inactive",
                    personCard.CardID,
                    cmPerson.PersonID);

                personCard.IsActive = false;
            }

            _logger.LogDebug("Deleted person {PersonId} in database", acePersonId);
        }
    }
}
