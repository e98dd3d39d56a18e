/*
 * Reconciles persons between the AMS source, reached through the ACE provider, and the VALVOZA
 * database. SynchronizeAsync first walks the list of ids to sync in pages of 100. For each id it
 * compares the AMS record with the stored one, then adds, deletes or updates the stored person, or
 * writes the stored name back to AMS; each page ends with one save. It then deletes the persons
 * the repository reports as dangling and saves again. Both phases share one repository and one
 * result dictionary keyed by AMS person id, and a failed save turns the database successes
 * recorded so far into failures.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Exceptions;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Models.Synchronization;
using Ixdalin.VALVOZA.Providers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services
{
    internal sealed class AmsPersonSynchronizationService : IPersonSynchronizationService
    {
        /// <summary>
        /// Number of ids fetched per page; a page that returns exactly this many ids makes the loop
        /// request another.
        /// </summary>
        private const int _queryPageSize = 100;

        private readonly ILogger<AmsPersonSynchronizationService> _logger;
        private readonly IPersonService _personService;
        private readonly IPersonToSyncService _person2SyncService;
        /// <summary>
        /// A factory rather than an instance: SynchronizeAsync calls it once per run, so both
        /// phases of that run share one repository and unit of work.
        /// </summary>
        private readonly Func<IPersonRepository> _personRepositoryFactory;
        private readonly IAceProvider _aceProvider;

        public AmsPersonSynchronizationService(
            ILogger<AmsPersonSynchronizationService> logger,
            IPersonService personService,
            IPersonToSyncService person2SyncService,
            IAceProvider aceProvider,
            Func<IPersonRepository> personRepositoryFactory)
        {
            // Each dependency is required; a null argument throws ArgumentNullException during
            // construction.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _personService = personService ?? throw new ArgumentNullException(nameof(personService));
            _person2SyncService = person2SyncService ?? throw new ArgumentNullException(nameof(person2SyncService));
            _aceProvider = aceProvider ?? throw new ArgumentNullException(nameof(aceProvider));
            _personRepositoryFactory = personRepositoryFactory ?? throw new ArgumentNullException(nameof(personRepositoryFactory));
        }

        public async Task<SynchronizationPersonResponse> SynchronizeAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation($"Called {nameof(SynchronizeAsync)}() for {{Service}}.",
                nameof(AmsPersonSynchronizationService));

            // Holds at most one result list per AMS person id. Ids whose action was NoAction are
            // never added, so an empty dictionary means nothing changed or failed.
            var response = new Dictionary<AcePersonId, List<SynchronizationResult>>();
            var personRepository = _personRepositoryFactory();
            // Paging must finish before the dangling-person cleanup, and both calls must use the
            // same repository instance.
            await SynchronizeAccordingToPersonsToSyncAsync(response, personRepository, cancellationToken);
            await DeleteDanglingPersonsAsync(response, personRepository, cancellationToken);

            // With no results an empty plain dictionary is returned. Otherwise the data is copied
            // into a read-only dictionary whose lists are read-only wrappers.
            return response.Count == 0
                ? new SynchronizationPersonResponse(new Dictionary<AcePersonId, IReadOnlyList<SynchronizationResult>>())
                : new SynchronizationPersonResponse(
                    new ReadOnlyDictionary<AcePersonId, IReadOnlyList<SynchronizationResult>>(
                        response.ToDictionary(x => x.Key, x => x.Value.AsReadOnly() as IReadOnlyList<SynchronizationResult>)));
        }

        private async Task SynchronizeAccordingToPersonsToSyncAsync(Dictionary<AcePersonId, List<SynchronizationResult>> response,
            IPersonRepository personRepository, CancellationToken cancellationToken)
        {
            var page = 0;
            // Do not sync forever: MaxPageSize * PageSize
            const int maxLoopCount = 10000;
            // The loop stops when a page comes back short or when the page cap is reached; with
            // 100 ids per page, the cap allows at most 1,000,000 ids.
            while (page < maxLoopCount)
            {
                // Cancellation is checked outside the try, so a cancelled token ends the loop
                // here. A cancellation raised inside the page call is first logged by the catch
                // below, and the next pass then stops here.
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    if (!await SynchronizeDataAsync(page, response, personRepository, cancellationToken))
                    {
                        break;
                    }
                }
                catch (Exception exc)
                {
                    // A failing page is logged and skipped. The page counter still advances, so
                    // that page is not retried in this run.
                    _logger.LogError(exc, "Failed to synchronize persons between AMS <-> VALVOZA. Continue synchronization ...");
                }

                ++page;
            }
        }

        private async Task DeleteDanglingPersonsAsync(Dictionary<AcePersonId, List<SynchronizationResult>> results,
            IPersonRepository personRepository, CancellationToken cancellationToken)
        {
            // Runs after all pages are processed. It uses the same repository instance, and one
            // save is issued here after the deletes.
            var dbPersons = await personRepository.GetDanglingPersonsAsync(cancellationToken);
            // Each delete is awaited one at a time because every delete uses the same repository
            // instance.
            foreach (var valvozaPerson in dbPersons)
            {
                try
                {
                    var task = DeletePersonAsync(personRepository, valvozaPerson, cancellationToken);
                    await HandleSynchronizationResult(results, valvozaPerson.ACEPersonId, task);
                }
                catch (Exception exc)
                {
                    _logger.LogError(exc, "Received exception when saving changed to VALVOZA database!");
                    // Any exception from a delete or from recording its result marks every
                    // database action recorded so far as failed, including those from earlier
                    // pages.
                    ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
                }
            }

            try
            {
                var dbResult = await personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                if (!dbResult.Successful)
                {
                    _logger.LogError("Received domain failure when saving changed to VALVOZA database!");
                    // A failed save without an attached exception is reported as a generic
                    // DatabaseException; any error message is not carried over.
                    ConvertValvozaDatabaseResultsIntoFailureResults(results, dbResult.Error?.Exception ?? new DatabaseException());
                }
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "Received exception when saving changed to VALVOZA database!");
                ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
            }
        }

        private async Task<bool> SynchronizeDataAsync(int page, Dictionary<AcePersonId, List<SynchronizationResult>> results,
            IPersonRepository repository, CancellationToken cancellationToken)
        {
            // The page number is passed as given, starting at 0, together with the fixed page
            // size.
            var personIds = await _person2SyncService.GetPagedPersons2SyncAsync(page, _queryPageSize, cancellationToken);
            var acePersons = await _aceProvider.GetPersonListAsync(personIds, cancellationToken);
            // Loads without tracking only the stored persons whose ACEPersonId appears on this
            // page, with the name and language loaded as well, so they can be compared by id in
            // the loop below.
            var valvozaPersons = await repository.AllPersons.AsNoTracking()
                .Include(x => x.Name)
                .Include(x => x.Language)
                .Where(x => personIds.Select(x => x.Id).Contains(x.ACEPersonId))
                .ToListAsync(cancellationToken);

            foreach (var personId in personIds.Select(x => x.Id))
            {
                var acePerson = acePersons.FirstOrDefault(x => x.Id == personId);
                var valvozaPerson = valvozaPersons.FirstOrDefault(x => x.ACEPersonId == personId);
                // Missing in AMS and stored locally means delete. Present in AMS only means add.
                // Present in both means update. Missing in both gives NoAction.
                var task = acePerson == null
                    ? valvozaPerson == null ? Task.FromResult(SynchronizationAction.NoAction) : DeletePersonAsync(repository, valvozaPerson, cancellationToken)
                    : valvozaPerson == null
                        ? AddPersonAsync(acePerson, cancellationToken)
                        : UpdatePersonAsync(acePerson, valvozaPerson, cancellationToken);

                // Each person's work is awaited before the next one starts, so the shared
                // repository is never used by two calls at once.
                await HandleSynchronizationResult(results, personId, task);
            }

            try
            {
                // One save per page commits the pending changes for that whole page.
                var dbResult = await repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                if (!dbResult.Successful)
                {
                    _logger.LogError("Received domain failure when saving changed to VALVOZA database!");
                    // Chooses the exception that is recorded. A null error gives a generic one, an
                    // attached exception is used as is, a non-empty message is wrapped in a new
                    // DatabaseException, and anything else gives a generic one.
                    var exc = dbResult.Error switch
                    {
                        null => new DatabaseException(),
                        var _ when dbResult.Error.Exception != null => dbResult.Error.Exception,
                        var x when !string.IsNullOrEmpty(x.Message) => new DatabaseException(x.Message),
                        _ => new DatabaseException()
                    };
                    ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
                }
            }
            catch (Exception exc)
            {
                _logger.LogError(exc, "Received exception when saving changed to VALVOZA database!");
                ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
            }

            // A full page (100 ids) means more may follow. A page of 37 ids, for example, returns
            // false and paging stops.
            return (personIds.Count == _queryPageSize);
        }

        /// <summary>
        /// Only SynchronizationPersonException becomes a failed result; any other exception reaches
        /// the caller. Dictionary.Add throws if the id already has an entry.
        /// </summary>
        private static async Task HandleSynchronizationResult(Dictionary<AcePersonId, List<SynchronizationResult>> results, string personId, Task<SynchronizationAction> task)
        {
            try
            {
                var action = await task;
                if (action != SynchronizationAction.NoAction)
                {
                    results.Add(personId, new List<SynchronizationResult> { SynchronizationResult.Success(action) });
                }
            }
            catch (SynchronizationPersonException exc)
            {
                var result = new List<SynchronizationResult> { SynchronizationResult.Failed(exc.Action, SynchronizationErrorType.Unknown, exc) };
                results.Add(personId, result);
            }
        }

        private void ConvertValvozaDatabaseResultsIntoFailureResults(Dictionary<AcePersonId, List<SynchronizationResult>> results, Exception exc)
        {
            // Only the list contents change and no keys are added or removed, so enumerating Keys
            // while editing is allowed.
            foreach (var personId in results.Keys)
            {
                if (!results.TryGetValue(personId, out var result))
                {
                    continue;
                }

                if (result.Count == 0)
                {
                    _logger.LogWarning("Entry {AcePersonId} has an empty result list", personId);
                    continue;
                }

                // The first entry's action decides the outcome. Entries for Add, Update or Delete
                // are replaced by a single failure carrying the save exception, and entries for
                // other actions are kept.
                var action = result.First().Action;
                if (action == SynchronizationAction.Add ||
                    action == SynchronizationAction.Update ||
                    action == SynchronizationAction.Delete)
                {
                    result.Clear();
                    result.Add(SynchronizationResult.Failed(action, SynchronizationErrorType.Unknown, exc));
                }
            }
        }

        private async Task<SynchronizationAction> AddPersonAsync(AcePersonModel person, CancellationToken cancellationToken)
        {
            _logger.LogDebug("Adding person {AcePersonId} to VALVOZA database", person.Id);

            try
            {
                // A null or empty AMS first name creates a name from the last name alone.
                var personName = string.IsNullOrEmpty(person.FirstName)
                    ? new PersonName(person.LastName)
                    : new PersonName(person.FirstName, person.LastName);

                await _personService.CreateAsync(personName, acePersonId: person.Id, cancellationToken: cancellationToken);
                // Returns Create, not Add, and AddPersonAsync reports its failures under Create as
                // well.
                return SynchronizationAction.Create;
            }
            catch (Exception exc)
            {
                _logger.LogError("Failed to create person {AcePersonId} in VALVOZA database", person.Id);
                // Wrapping the error keeps the action with it, so HandleSynchronizationResult can
                // record which step failed.
                throw new SynchronizationPersonException(SynchronizationAction.Create, exc.Message, exc);
            }
        }

        private async Task<SynchronizationAction> DeletePersonAsync(
            IPersonRepository personRepository,
            Person person,
            CancellationToken cancellationToken)
        {
            _logger.LogDebug("Deleting person {AcePersonId} in VALVOZA database", person.ACEPersonId);

            try
            {
                // The delete passes the RowVersion loaded earlier with the person.
                await personRepository.DeleteAsync(person.Id, person.RowVersion, cancellationToken);

                // The to-sync entry is removed only for persons that carry an AMS id and only
                // after the repository delete call has returned.
                if (!string.IsNullOrEmpty(person.ACEPersonId))
                {
                    await _person2SyncService.DeleteAsync(person.ACEPersonId, cancellationToken);
                }

                return SynchronizationAction.Delete;
            }
            catch (Exception exc)
            {
                _logger.LogError("Failed to delete person {AcePersonId} in VALVOZA database", person.ACEPersonId);
                throw new SynchronizationPersonException(SynchronizationAction.Delete, exc.Message, exc);
            }
        }

        private Task<SynchronizationAction> UpdatePersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
        {
            // A null AMS first name counts as equal to a stored first name of "--", so a person
            // stored that way is not updated again.
            if (string.Equals(acePerson.LastName, valvozaPerson.Name.LastName) &&
                string.Equals(acePerson.FirstName ?? "--", valvozaPerson.Name.FirstName))
            {
                return Task.FromResult(SynchronizationAction.NoAction);
            }

            var acePersonLastModified = GetLastModifiedDate(acePerson);
            var valvozaPersonLastModified = GetLastModifiedDate(valvozaPerson);

            // The side changed more recently wins. If AMS was last modified on the 3rd and VALVOZA
            // on the 5th, VALVOZA's name is written to AMS. With equal dates, VALVOZA is updated
            // from AMS.
            return acePersonLastModified < valvozaPersonLastModified
                ? UpdateAmsPersonAsync(acePerson, valvozaPerson, cancellationToken)
                : UpdateValvozaPersonAsync(acePerson, valvozaPerson, cancellationToken);
        }

        private async Task<SynchronizationAction> UpdateAmsPersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
        {
            _logger.LogDebug("Updating person {AcePersonId} in AMS database", acePerson.Id);

            try
            {
                // A stored "--" first name becomes null in AMS, which matches the comparison in
                // UpdatePersonAsync.
                acePerson.FirstName = valvozaPerson.Name.FirstName == "--" ? null : valvozaPerson.Name.FirstName;
                acePerson.LastName = valvozaPerson.Name.LastName;

                // This changes the AMS model that was passed in before it is sent to the provider.
                await _aceProvider.UpdatePersonAsync(acePerson, cancellationToken);
                return SynchronizationAction.UpdateAms;
            }
            catch (Exception exc)
            {
                _logger.LogError("Failed to update person {AcePersonId} in AMS database", acePerson.Id);
                throw new SynchronizationPersonException(SynchronizationAction.UpdateAms, exc.Message, exc);
            }
        }

        private async Task<SynchronizationAction> UpdateValvozaPersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
        {
            _logger.LogDebug("Updating person {AcePersonId} in VALVOZA database", acePerson.Id);

            try
            {
                // As when adding, an empty AMS first name builds a name from the last name only.
                var name = string.IsNullOrEmpty(acePerson.FirstName)
                    ? new PersonName(acePerson.LastName)
                    : new PersonName(acePerson.FirstName, acePerson.LastName);

                // The RowVersion loaded with this person is passed along with the new name.
                await _personService.UpdateAsync(valvozaPerson, valvozaPerson.RowVersion, name: name, cancellationToken: cancellationToken);
                return SynchronizationAction.Update;
            }
            catch (Exception exc)
            {
                _logger.LogError("Failed to update person {AcePersonId} in VALVOZA database", acePerson.Id);
                throw new SynchronizationPersonException(SynchronizationAction.Update, exc.Message, exc);
            }
        }

        /// <summary>
        /// Falls back to the creation date when the person has no modification date.
        /// </summary>
        private static DateTimeOffset GetLastModifiedDate(AcePersonModel person)
            => person.ModificationDate ?? person.CreationDate;

        private static DateTimeOffset GetLastModifiedDate(Person person)
            => person.ModificationDate ?? person.CreationDate;
    }
}
