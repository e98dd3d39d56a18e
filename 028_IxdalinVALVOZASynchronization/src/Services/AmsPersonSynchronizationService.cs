/*
 * Synchronizes persons between AMS and the VALVOZA database and reports, for each AMS person id,
 * what was done. SynchronizeAsync first walks the person-to-sync ids page by page. For each page
 * it loads the matching AMS and VALVOZA persons, then creates, updates or deletes on the side that
 * needs it. After that it deletes the repository's dangling persons. Both phases share one
 * repository from the factory and one results dictionary, and each phase commits through that
 * repository's unit of work. A failed commit turns the VALVOZA-side results gathered so far into
 * failures.
 */
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Exceptions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal sealed class AmsPersonSynchronizationService : IPersonSynchronizationService
{
    /// <summary>
    /// Sets the page size requested from the person-to-sync service and the count that marks a full
    /// page, which means another page may follow.
    /// </summary>
    private const int _queryPageSize = 100;

    private readonly ILogger<AmsPersonSynchronizationService> _logger;
    private readonly IPersonService _personService;
    private readonly IPersonToSyncService _person2SyncService;
    /// <summary>
    /// Called once per SynchronizeAsync run, so each run works on its own repository instance.
    /// </summary>
    private readonly Func<IPersonRepository> _personRepositoryFactory;
    private readonly IAceProvider _aceProvider;

    public AmsPersonSynchronizationService(
        ILogger<AmsPersonSynchronizationService> logger,
        IPersonService personService,
        IPersonToSyncService person2SyncService,
        IAceProvider aceProvider,
        Func<IPersonRepository> personRepositoryFactory
    )
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _personService = personService ?? throw new ArgumentNullException(nameof(personService));
        _person2SyncService = person2SyncService ?? throw new ArgumentNullException(nameof(person2SyncService));
        _aceProvider = aceProvider ?? throw new ArgumentNullException(nameof(aceProvider));
        _personRepositoryFactory = personRepositoryFactory ?? throw new ArgumentNullException(nameof(personRepositoryFactory));
    }

    public async Task<SynchronizationPersonResponse> SynchronizeAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called SynchronizeAsync() for {Service}.", nameof(AmsPersonSynchronizationService));

        var response = new Dictionary<AcePersonId, List<SynchronizationResult>>();
        // One repository serves both phases, because each phase saves through its unit of work,
        // which commits the changes tracked on that same instance.
        var personRepository = _personRepositoryFactory();

        await SynchronizeAccordingToPersonsToSyncAsync(response, personRepository, cancellationToken);
        await DeleteDanglingPersonsAsync(response, personRepository, cancellationToken);

        // An empty run gets a plain empty dictionary. Otherwise each list is wrapped read-only and
        // the whole map is copied into a ReadOnlyDictionary.
        return response.Count == 0
            ? new SynchronizationPersonResponse(new Dictionary<AcePersonId, IReadOnlyList<SynchronizationResult>>(0))
            : new SynchronizationPersonResponse(new ReadOnlyDictionary<AcePersonId, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value.AsReadOnly())));
    }

    /// <summary>
    /// Walks pages 0, 1, 2 and so on until a page comes back short, with a cap of 10000 pages. An
    /// exception from one page is logged and skipped, and the loop goes on with the next page
    /// index.
    /// </summary>
    private async Task SynchronizeAccordingToPersonsToSyncAsync(Dictionary<AcePersonId, List<SynchronizationResult>> response, IPersonRepository personRepository, CancellationToken cancellationToken)
    {
        for (var page = 0; page < 10000; page++)
        {
            // Cancellation is checked before each page, so a cancelled run stops between pages
            // rather than inside one.
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                var hasNextPage = await SynchronizeDataAsync(page, response, personRepository, cancellationToken);
                if (!hasNextPage)
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to synchronize persons between AMS <-> VALVOZA. Continue synchronization ...");
            }
        }
    }

    private async Task DeleteDanglingPersonsAsync(Dictionary<AcePersonId, List<SynchronizationResult>> results, IPersonRepository personRepository, CancellationToken cancellationToken)
    {
        // Which persons count as dangling is decided by the repository query. This method only
        // deletes them and records the results.
        var danglingPersons = await personRepository.GetDanglingPersonsAsync(cancellationToken);
        foreach (var person in danglingPersons)
        {
            try
            {
                // DeletePersonAsync wraps every failure in a SynchronizationPersonException, which
                // HandleSynchronizationResult records as a failed DeletePerson entry.
                var task = DeletePersonAsync(personRepository, person, cancellationToken);
                await HandleSynchronizationResult(results, person.ACEPersonId, task);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Received exception when saving changed to VALVOZA database!");
                // Exceptions that HandleSynchronizationResult does not catch land here and mark
                // every VALVOZA-side result gathered so far as failed.
                ConvertValvozaDatabaseResultsIntoFailureResults(results, ex);
            }
        }

        // The deletes are only tracked until this save.
        try
        {
            var response = await personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
            if (!response.Successful)
            {
                _logger.LogError("Received domain failure when saving changed to VALVOZA database!");
                // When the failed response carries no exception, a plain DatabaseException is used
                // so the failure results still hold an error.
                ConvertValvozaDatabaseResultsIntoFailureResults(results, response.Error?.Exception ?? new Domain.Exceptions.Database.DatabaseException());
            }
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Received exception when saving changed to VALVOZA database!");
            ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
        }
    }

    /// <summary>
    /// Returns true only when the page was full. For example, 100 ids means another page is tried,
    /// and 37 ids ends the loop. A final page of exactly 100 therefore leads to one more request
    /// that returns an empty page.
    /// </summary>
    private async Task<bool> SynchronizeDataAsync(int page, Dictionary<AcePersonId, List<SynchronizationResult>> results, IPersonRepository repository, CancellationToken cancellationToken)
    {
        var personIds = await _person2SyncService.GetPagedPersons2SyncAsync(page, _queryPageSize, cancellationToken);
        // The AMS list may hold fewer persons than the ids asked for. Ids missing from it are
        // treated as removed from AMS.
        var accessControlPersons = await _aceProvider.GetPersonListAsync(personIds, cancellationToken);

        // Loads only this page's VALVOZA persons, without tracking, together with the name and
        // language that the comparison and update need.
        var persons = await repository.AllPersons
            .AsNoTracking()
            .Include(x => x.Name)
            .Include(x => x.Language)
            .Where(x => personIds.Select(x => x.Id).Contains(x.ACEPersonId))
            .ToListAsync(cancellationToken);

        // Persons are handled one at a time, because each task is awaited before the next id is
        // taken.
        foreach (var personId in personIds.Select(x => x.Id))
        {
            // The page's ids are matched against both the AMS list and the VALVOZA list. Either side
            // may be missing a person.
            var acePerson = accessControlPersons.FirstOrDefault(x => x.Id == personId);
            var valvozaPerson = persons.Find(x => x.ACEPersonId == personId);

            Task<SynchronizationAction> task;
            // An id missing from both AMS and VALVOZA gives None and leaves no result.
            if (acePerson is null && valvozaPerson is not null)
            {
                task = DeletePersonAsync(repository, valvozaPerson, cancellationToken);
            }
            else if (acePerson is not null && valvozaPerson is null)
            {
                task = AddPersonAsync(acePerson, cancellationToken);
            }
            else if (acePerson is not null && valvozaPerson is not null)
            {
                task = UpdatePersonAsync(acePerson, valvozaPerson, cancellationToken);
            }
            else
            {
                task = Task.FromResult(SynchronizationAction.NoOperation);
            }

            await HandleSynchronizationResult(results, personId, task);
        }

        try
        {
            // All VALVOZA changes made for this page are saved here in one call. A failed save marks
            // the results as failed even though the individual steps reported success.
            var response = await repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
            if (!response.Successful)
            {
                _logger.LogError("Received domain failure when saving changed to VALVOZA database!");
                // Picks the most specific error available. It uses the response's own exception if
                // there is one, otherwise a DatabaseException with the error message, and
                // otherwise an empty DatabaseException.
                var exception = response.Error?.Exception is not null
                    ? response.Error.Exception
                    : (string.IsNullOrEmpty(response.Error?.Message)
                        ? new Domain.Exceptions.Database.DatabaseException()
                        : new Domain.Exceptions.Database.DatabaseException(response.Error.Message));

                ConvertValvozaDatabaseResultsIntoFailureResults(results, exception);
            }
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Received exception when saving changed to VALVOZA database!");
            ConvertValvozaDatabaseResultsIntoFailureResults(results, exc);
        }

        // The count of person-to-sync ids decides paging, not the number of AMS or VALVOZA persons
        // found.
        return personIds.Count == _queryPageSize;
    }

    /// <summary>
    /// This walks every entry gathered so far in this run, not only the current page. Any entry
    /// whose first action is a VALVOZA create, update or delete is replaced by a single failure that
    /// carries the exception.
    /// </summary>
    private void ConvertValvozaDatabaseResultsIntoFailureResults(Dictionary<AcePersonId, List<SynchronizationResult>> results, Exception exc)
    {
        // Only the list contents change here, never the dictionary's keys, so iterating Keys while
        // editing is allowed.
        foreach (var key in results.Keys)
        {
            if (results.TryGetValue(key, out var p2sResult))
            {
                if (p2sResult.Count == 0)
                {
                    _logger.LogWarning("Entry {AcePersonId} has an empty result list", key);
                }
                else if (p2sResult[0].Action is SynchronizationAction.CreatePerson or SynchronizationAction.UpdatePerson or SynchronizationAction.DeletePerson)
                {
                    var action = p2sResult[0].Action;
                    p2sResult.Clear();
                    p2sResult.Add(SynchronizationResult.Failed(action, SynchronizationErrorType.ValvozaError, exc));
                }
            }
        }
    }

    /// <summary>
    /// Awaits the action and records one result per person. NoOperation leaves no entry.
    /// Dictionary.Add throws if the id already has an entry, and only
    /// SynchronizationPersonException is caught here.
    /// </summary>
    private static async Task HandleSynchronizationResult(Dictionary<AcePersonId, List<SynchronizationResult>> results, string personId, Task<SynchronizationAction> task)
    {
        try
        {
            var result = await task;
            if (result != SynchronizationAction.NoOperation)
            {
                results.Add(personId, new List<SynchronizationResult> { SynchronizationResult.Success(result) });
            }
        }
        catch (SynchronizationPersonException ex)
        {
            var singleResult = new List<SynchronizationResult>
            {
                SynchronizationResult.Failed(ex.Action, SynchronizationErrorType.ValvozaError, ex)
            };

            results.Add(personId, singleResult);
        }
    }

    private async Task<SynchronizationAction> AddPersonAsync(AcePersonModel person, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Adding person {AcePersonId} to VALVOZA database", person.Id);
        try
        {
            // A null or empty AMS first name builds a name from the last name only. The last name
            // is passed on as non-null.
            var valvozaPersonName = string.IsNullOrEmpty(person.FirstName)
                ? new PersonName(person.LastName!)
                : new PersonName(person.FirstName, person.LastName!);

            // Persons created through synchronization are never marked as reference panel persons.
            await _personService.CreateAsync(
                personName: valvozaPersonName,
                isReferencePanelPerson: false,
                acePersonId: person.Id,
                cancellationToken: cancellationToken);

            return SynchronizationAction.CreatePerson;
        }
        catch (Exception ex)
        {
            _logger.LogError("Failed to create person {AcePersonId} in VALVOZA database", person.Id);
            // The original exception is kept as the inner exception, and the action is set to
            // CreatePerson so the recorded failure names the step that failed.
            throw new SynchronizationPersonException(SynchronizationAction.CreatePerson, ex.Message, ex);
        }
    }

    private async Task<SynchronizationAction> DeletePersonAsync(IPersonRepository personRepository, Person person, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Deleting person {AcePersonId} in VALVOZA database", person.ACEPersonId);
        try
        {
            // The row version is passed as a concurrency token, so the delete depends on the
            // version loaded earlier.
            await personRepository.DeleteAsync(person.Id, person.RowVersion, cancellationToken);
            // The person-to-sync entry is removed only when the person has an AMS id. A person
            // without one has no such entry to look up.
            if (!string.IsNullOrEmpty(person.ACEPersonId))
            {
                await _person2SyncService.DeleteAsync(person.ACEPersonId, cancellationToken);
            }

            return SynchronizationAction.DeletePerson;
        }
        catch (Exception ex)
        {
            _logger.LogError("Failed to delete person {AcePersonId} in VALVOZA database", person.ACEPersonId);
            throw new SynchronizationPersonException(SynchronizationAction.DeletePerson, ex.Message, ex);
        }
    }

    /// <summary>
    /// Returns the chosen task without awaiting it. Failures therefore surface when
    /// HandleSynchronizationResult awaits that task.
    /// </summary>
    private Task<SynchronizationAction> UpdatePersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
    {
        // Names match when last names are equal and the missing AMS first name lines up with the
        // "--" placeholder stored in VALVOZA. Example: AMS (null, "Doe") equals VALVOZA ("--", "Doe"), so
        // nothing is written.
        if (string.Equals(acePerson.LastName, valvozaPerson.Name.LastName) && string.Equals(acePerson.FirstName ?? "--", valvozaPerson.Name.FirstName))
        {
            return Task.FromResult(SynchronizationAction.NoOperation);
        }

        // Both timestamps fall back to the creation date when no modification date exists.
        // Example: AMS last changed at 10:00 and VALVOZA at 11:00 gives 10:00 < 11:00, so AMS is
        // overwritten from VALVOZA.
        var acePersonLastModified = GetLastModifiedDate(acePerson);
        var valvozaPersonLastModified = GetLastModifiedDate(valvozaPerson);

        // Only a strictly older AMS change lets VALVOZA win. On equal timestamps AMS wins and the VALVOZA
        // record is overwritten.
        if (acePersonLastModified < valvozaPersonLastModified)
        {
            return UpdateAmsPersonAsync(acePerson, valvozaPerson, cancellationToken);
        }

        return UpdateValvozaPersonAsync(acePerson, valvozaPerson, cancellationToken);
    }

    private async Task<SynchronizationAction> UpdateAmsPersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Updating person {AcePersonId} in AMS database", acePerson.Id);
        try
        {
            // The "--" placeholder becomes a null first name in AMS, mirroring the comparison in
            // UpdatePersonAsync. The AMS model object is changed in place before it is sent.
            acePerson.FirstName = valvozaPerson.Name.FirstName == "--" ? null : valvozaPerson.Name.FirstName;
            acePerson.LastName = valvozaPerson.Name.LastName;

            // This write goes straight to AMS and is not part of the VALVOZA unit of work, so a
            // later failed VALVOZA save does not undo it.
            await _aceProvider.UpdatePersonAsync(acePerson, cancellationToken);
            return SynchronizationAction.UpdateAmsPerson;
        }
        catch (Exception ex)
        {
            _logger.LogError("Failed to update person {AcePersonId} in AMS database", acePerson.Id);
            throw new SynchronizationPersonException(SynchronizationAction.UpdateAmsPerson, ex.Message, ex);
        }
    }

    private async Task<SynchronizationAction> UpdateValvozaPersonAsync(AcePersonModel acePerson, Person valvozaPerson, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Updating person {AcePersonId} in VALVOZA database", acePerson.Id);
        try
        {
            var valvozaPersonName = string.IsNullOrEmpty(acePerson.FirstName)
                 ? new PersonName(acePerson.LastName!)
                 : new PersonName(acePerson.FirstName, acePerson.LastName!);

            // The row version loaded for this page is the concurrency token, so a change made to
            // the person in between can make the update fail.
            await _personService.UpdateAsync(
                person: valvozaPerson,
                concurrencyToken: valvozaPerson.RowVersion,
                personName: valvozaPersonName,
                cancellationToken: cancellationToken);

            return SynchronizationAction.UpdatePerson;
        }
        catch (Exception ex)
        {
            _logger.LogError("Failed to update person {AcePersonId} in VALVOZA database", acePerson.Id);
            throw new SynchronizationPersonException(SynchronizationAction.UpdatePerson, ex.Message, ex);
        }
    }

    /// <summary>
    /// Uses the modification date when it is set, otherwise the creation date. A person that was
    /// never modified compares by the time it was created.
    /// </summary>
    private static DateTimeOffset GetLastModifiedDate(AcePersonModel person)
    {
        return person.ModificationDate.HasValue ? person.ModificationDate.Value : person.CreationDate;
    }

    /// <summary>
    /// Works like the AMS overload, so both sides are compared on the same basis in
    /// UpdatePersonAsync.
    /// </summary>
    private static DateTimeOffset GetLastModifiedDate(Person person)
    {
        return person.ModificationDate.HasValue ? person.ModificationDate.Value : person.CreationDate;
    }
}
