/*
 * Exposes the HTTP API for creating, editing, deleting and blacklisting persons, and for
 * assigning, checking and removing their cards. Each action combines the local record, read and
 * written through IPersonService, with the external ACE system, called through IAceService. Before
 * changing an existing person, most actions compare the stored ACE update date with ACE's current
 * one to refuse edits that another user made in between. After ACE accepts a change they write
 * back a fresh ACE update date so the next check matches. Successful changes end with a
 * "personUpdated" message to every SignalR client.
 */
using System.Security.Claims;
using Asp.Versioning;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Hubs;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Ixdalin.Ace.CredentialManagement.Dtos;
using PersonCard = Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons.PersonCard;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

/// <summary>
/// Every action requires the Organizer or OrganizerWithBlacklist role, and the route resolves to
/// api/Person.
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(new[] { UserRoleEnum.Organizer, UserRoleEnum.OrganizerWithBlacklist })]
public class PersonController : BaseController<PersonController>
{
    private readonly IPersonService _personService;
    private readonly IAceService _aceService;
    // Only GetList reads this, for PageSizeNumberOfPersons.
    private readonly SettingsConfig _settingsConfig;
    private readonly IFileService _fileService;
    private readonly IConfigurationService _configurationService;
    // Used after successful changes to send "personUpdated" to all connected clients, so open
    // lists can reload.
    private readonly IHubContext<PersonHub> _hubContext;
    private readonly IMobileAccessService _mobileAccessService;

    public PersonController(ILogger<PersonController> logger, IPersonService personService, ClaimsPrincipal user,
        IAceService aceService, IOptions<SettingsConfig> settingsConfig, IFileService fileService,
        IConfigurationService configurationService, IHubContext<PersonHub> hubContext,
        IMobileAccessService mobileAccessService) : base(logger,
        user, aceService)
    {
        _aceService = aceService;
        _personService = personService;
        // With null options the field stays null instead of throwing here.
        _settingsConfig = settingsConfig?.Value;
        _fileService = fileService;
        _configurationService = configurationService;
        _hubContext = hubContext;
        _mobileAccessService = mobileAccessService;
    }

    [HttpPost("GetList")]
    public Task<ResultModel<PersonList>> GetList([FromBody] FilterControlPerson filter)
    {
        Logger.LogInformation(
            "[Custom] Open list of persons. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
        
        // The service does the filtering and paging, with a page size taken from configuration
        // rather than from the request.
        return _personService.GetListAsync(filter, _settingsConfig.PageSizeNumberOfPersons);
    }

    [HttpGet("{personId}")]
    public async Task<ResultModel<PersonFull>> Get(Guid personId)
    {
        Logger.LogInformation("[Custom] Open person. personId: {PersonId} ACEUserID: {AceUserId}", 
            personId, CurrentUserInfo.ACEUserID);

        ResultModel<PersonFull> result = await _personService.GetAsync(personId);
        // A not-found lookup becomes a success result with a null model and PersonNotFoundInAceDb,
        // with IsNotFound set again. Callers see a success code and must check the flag.
        if (result.IsNotFound)
        {
            result = ResultModel<PersonFull>.SuccessModelResult(null,
                ErrorCode.PersonNotFoundInAceDb);
            result.IsNotFound = true;
        }
        return result;
    }

    // Creates a person when PersonID is null and updates the existing one otherwise. ACE is saved
    // first, the local copy second, and cards are reassigned last.
    [HttpPost("Edit")]
    public async Task<ResultModel<Guid>> Edit([FromBody] PersonEditDto modelDto)
    {
        if (modelDto == null)
        {
            // A missing or unreadable body stops here before any service call.
            return ResultModel<Guid>.FailureModelResult(ErrorCode.EmptyPersonModel);
        }

        PersonEdit model = modelDto.ToPersonEdit();
        
        Logger.LogInformation("[Custom] Create/Edit person. PersonId: {PersonId}. Cards: {Cards} ACEUserID: {AceUserId}",
            model.PersonID, string.Join(", ", model.Cards.Select(s => s.CardNumber)), CurrentUserInfo.ACEUserID);
        
        // State taken from the existing record so later steps can compare old with new: photo,
        // cards, authorizations and the ACE date. For a new person these stay empty.
        Guid? oldPhotoId = null;
        var previouslyAssignedCards = new List<PersonCard>();
        var previouslyAuthorizations = new List<AceAuthorization>();
        string aceUpdateDate = null;
        if (model.PersonID != null)
        {
            ResultModel<PersonFull> oldPerson = await _personService.GetAsync(model.PersonID.Value);
            // The short-circuit means Model is read only when the person was found. Readonly
            // persons are reported as not found rather than as forbidden.
            if (oldPerson.IsNotFound ||
                oldPerson.Model.IsReadonly)
            {
                ResultModel<Guid> result = ResultModel<Guid>.FailureModelResult(ErrorCode.PersonNotFoundInAceDb);
                result.IsNotFound = true;
                return result;
            }

            // At this point ACEPersonID is still the value sent by the client. It is replaced with
            // the stored value only after the concurrency check.
            ResultModel<string> aceUpdateDateResult = await _aceService.GetPersonDateUpdateAsync(model.ACEPersonID);
            
            aceUpdateDate = aceUpdateDateResult.Model;

            // Both stamps must match. UpdateDate is the local stamp the client loaded.
            // ACEUpdateDate is the ACE stamp stored locally. If another user saved between load
            // and submit, either the local stamp or the current ACE stamp differs, and the edit is
            // refused.
            if (model.UpdateDate != oldPerson.Model.UpdateDate ||
                oldPerson.Model.ACEUpdateDate != aceUpdateDate)
            {
                return ResultModel<Guid>.FailureModelResult(ErrorCode.PersonWasChangedByOtherUser);
            }

            // The stored ACE ID overrides the incoming one, so the save targets the linked ACE
            // person.
            model.ACEPersonID = oldPerson.Model.ACEPersonID;
            oldPhotoId = oldPerson.Model.PhotoID;
            // ToList copies these collections, so the lists used to diff cards and authorizations
            // are the pre-edit ones.
            previouslyAssignedCards = oldPerson.Model.Cards.ToList();
            previouslyAuthorizations = oldPerson.Model.Authorizations.ToList();
        }

        // get photo
        if (model.PhotoID != null && oldPhotoId != model.PhotoID)
        {
            // The file is loaded only for a new or changed photo. If no file content is found,
            // PhotoPath is left as the client sent it.
            ResultModel<FileData> result = await _fileService.GetAsync(model.PhotoID.Value);
            if (result.Model?.FileValue != null)
            {
                // PhotoPath receives the stored file's FileValue, not a file name.
                model.PhotoPath = result.Model.FileValue;
            }
        }

        // These per-role field rules are passed to the ACE save and the local save, and they also
        // gate card assignment below.
        ResultModel<Dictionary<string, ConfigurationSystemByGroup>> fieldAccess = 
            await _configurationService.GetConfigurationSystemByRoleAsync(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);

        // ACE is written first. If it fails, nothing is saved locally and ACE's error code and
        // messages go back to the caller.
        ResultModel<PersonEditFromACE> modelEdit =
                await _aceService.SavePersonAsync(model, previouslyAuthorizations, fieldAccess.Model, 
                    CurrentUserInfo.ACEUserID);
        if (modelEdit.ResultCode != ResultCode.Success)
        {
            return ResultModel<Guid>.FailureModelResult(modelEdit.ErrorCode, modelEdit.Errors, false);
        }


        // Save person in circuit
        ResultModel<Guid> status = await _personService.EditAsync(modelEdit.Model, CurrentUserInfo.ACEUserID,
            fieldAccess.Model);
        // A local not-found ends the edit after ACE has already been written.
        if (status.IsNotFound)
        {
            return status;
        }

        // An active preview stops after the local save. Card reassignment, the ACE date refresh
        // and the broadcast are skipped.
        if (CurrentUserInfo.IsActivePreview)
        {
            return status;
        }

        // if has role "CanAssignmentCard" please assign/deassign cards to person
        if (status.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(modelEdit.Model.ACEPersonID) &&
            fieldAccess.Model.HaveAccessToField("CanAssignmentCard"))
        {
            // ACE compares the submitted cards with the previously assigned snapshot.
            // NeedProcessing says whether the local store and mobile access must follow.
            ResultModel<ReassignCardsResult> aceReassignCardsResult =
                await _aceService.ReAssignmentCardsAsync(modelEdit.Model.ACEPersonID, model.Cards.ToList(),
                    previouslyAssignedCards, CurrentUserInfo.ACEUserID);

            // The property pattern is false when Model is null, so a failed call with no model
            // skips local processing.
            if (aceReassignCardsResult.Model is { NeedProcessing: true })
            {
                ResultModel<PersonShort> resultDb = await _personService.ReAssignmentCardsAsync(status.Model,
                    aceReassignCardsResult.Model, CurrentUserInfo.ACEUserID);
                // Mobile access is refreshed from the local result's PersonID.
                await _mobileAccessService.ReAssignmentCardsAsync(resultDb.Model.PersonID); 
            }

            // The error check comes after local processing, so changes that ACE reported are still
            // mirrored locally before the error is returned.
            if (aceReassignCardsResult.ResultCode == ResultCode.Error)
            {
                return ResultModel<Guid>.FailureModelResult(ErrorCode.ErrorWhenAssignmentCardsFromAceDb);
            }
        }

        // set ace update date for person
        if (status.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(modelEdit.Model.ACEPersonID))
        {
            // The ACE date is re-read after every ACE write in this request and then stored, so
            // the next edit's concurrency check matches.
            ResultModel<string> aceUpdateDateResult = await _aceService.GetPersonDateUpdateAsync(modelEdit.Model.ACEPersonID);
            await _personService.SaveACEUpdateDateAsync(modelEdit.Model.ACEPersonID, aceUpdateDateResult.Model);
        }
        
        await _hubContext.Clients.All.SendAsync("personUpdated");

        // The local save status is returned. A skipped card step does not change it.
        return status;
    }

    // ApiController infers the body as the source for this complex parameter even without
    // FromBody.
    [HttpPost("CheckFreeCard")]
    public async Task<ResultModel<CardWithPerson>> CheckFreeCard(CardDto card)
    {
        Logger.LogInformation("[Custom] Check free-cards. Number: {CardCardNumber} ACEUserID: {AceUserId}", 
            card?.CardNumber, this.CurrentUserInfo.ACEUserID);
        
        // If parsing fails (including a null card), the default enum value is used and only a
        // warning is logged. The check still runs.
        if (!Enum.TryParse(card?.CardType, out CardTypeE type))
        {
            Logger.LogWarning("Could not parse card type: {CardType}", card?.CardType);
        }

        if (!Enum.TryParse(card?.CardVariation, out CardVariationsE variation))
        {
            Logger.LogWarning("Could not parse card variation: {CardVariation}", card?.CardVariation);
        }

        // The type is always sent as CardTypeEnum.Card. A missing CodeLength becomes 0 here.
        ResultModel<CardInfo> resultAce = await _aceService.CheckFreeCardAsync(new PersonCard(card?.CardNumber, card?.CodeData,
            card?.CodeData2, CardTypeEnum.Card, type, variation, card?.CodeLength ?? 0));

        // Values ACE returns take precedence. When ACE knows nothing about the card, the request's
        // values are echoed back.
        var result = new CardWithPerson
        {
            CardNumber = resultAce?.Model == null ? card?.CardNumber : resultAce.Model.Number,
            CodeData = resultAce?.Model == null ? card?.CodeData : resultAce?.Model.CODEDATA,
            CodeData2 = resultAce?.Model == null ? card?.CodeData2 : resultAce?.Model.CODEDATA2,
            CardType = resultAce?.Model?.AceCardType ?? type,
            CardVariation = resultAce?.Model?.AceCardVariation ?? variation,
            CodeLength = resultAce?.Model?.CodeLength ?? card?.CodeLength ?? 0
        };

        // The owner is loaded only when ACE reports a holder. It is looked up by ACE person ID and
        // card number.
        if (resultAce?.Model != null &&
            !string.IsNullOrEmpty(resultAce.Model.PersonID))
        {
            result.Person =
                (await _personService.GetAsync(resultAce.Model.PersonID, resultAce.Model.Number)).Model;
        }

        // Errors from the ACE check are not passed on. The response is success with whatever was
        // merged.
        return ResultModel<CardWithPerson>.SuccessModelResult(result);
    }

    [HttpPost("{personId}/AssignmentCards")]
    public async Task<ResultModel> AssignmentCards(Guid personId, [FromBody] IList<CardDto> cards)
    {
        Logger.LogInformation("[Custom] Add cards to person. PersonId: {PersonId}. Numbers: {Numbers} ACEUserID: {AceUserId}",
            personId, string.Join(", ", cards?.Select(s => s.CardNumber)), this.CurrentUserInfo.ACEUserID);

        ResultModel<PersonFull> person = await _personService.GetAsync(personId);

        // The person must exist locally and be linked to ACE. Otherwise the service's error is
        // returned, marked as not found.
        if (person.IsNotFound ||
            person.Model == null ||
            string.IsNullOrEmpty(person.Model.ACEPersonID))
        {
            ResultModel result1 = ResultModel.FailureResult(person.ErrorCode, person.Errors);
            result1.IsNotFound = true;
            return result1;
        }

        List<PersonCard> personCards = new();

        // Each DTO becomes a PersonCard. Unparseable types and variations fall back to defaults
        // with a warning, and a missing CodeLength becomes -1, unlike the 0 used in CheckFreeCard.
        foreach (CardDto item in cards)
        {
            if (!Enum.TryParse(item?.CardType, out CardTypeE type))
            {
                Logger.LogWarning("Could not parse card type: {CardType}", item?.CardType);
            }

            if (!Enum.TryParse(item?.CardVariation, out CardVariationsE variation))
            {
                Logger.LogWarning("Could not parse card variation: {CardVariation}", item?.CardVariation);
            }

            personCards.Add(new PersonCard(item?.CardNumber, item?.CodeData, item?.CodeData2,
                CardTypeEnum.Card, type, variation, item?.CodeLength ?? -1));
        }

        ResultModel<string> aceUpdateDate =
            await _aceService.GetPersonDateUpdateAsync(person.Model.ACEPersonID);

        // Refuses the assignment if ACE changed since the local copy last stored its ACE date.
        if (person.Model.ACEUpdateDate != aceUpdateDate.Model)
        {
            return ResultModel.FailureResult(ErrorCode.PersonWasChangedByOtherUser);
        }

        ResultModel<IList<CardInfo>> resultAce =
            await _aceService.AssignmentCardsAsync(person.Model.ACEPersonID,
                personCards, this.CurrentUserInfo.ACEUserID);

        // Failures are split into two kinds. A result that is not not-found becomes a generic
        // assignment error. A not-found result becomes "some cards missing" when any error text
        // contains "CARDS", and "no cards found" otherwise.
        if (resultAce.ResultCode != ResultCode.Success)
        {
            if (!resultAce.IsNotFound)
            {
                return ResultModel.FailureResult(ErrorCode.ErrorWhenAssignmentCardsFromAceDb);
            }

            ResultModel result1 = ResultModel.FailureResult(resultAce.Errors.Any(c => c.Contains("CARDS")) ? ErrorCode.SomeCardsForAssignmentWereNotFound : ErrorCode.NoCardsForAssignmentWereFoundInAceDb);
            result1.IsNotFound = true;
            return result1;
        }

        // The local store is updated with the card details ACE returned, not with the request's
        // cards.
        ResultModel<PersonShort> resultPerson =
            await _personService.AssignmentCardsAsync(personId, person.Model.ACEPersonID, resultAce.Model,
                this.CurrentUserInfo.ACEUserID);

        // The date refresh and broadcast happen whatever result code the local assignment
        // returned.
        aceUpdateDate = await _aceService.GetPersonDateUpdateAsync(person.Model.ACEPersonID);
        await _personService.SaveACEUpdateDateAsync(person.Model.ACEPersonID, aceUpdateDate.Model);
        
        await _hubContext.Clients.All.SendAsync("personUpdated");
        
        // The local result is returned, so a local failure surfaces even though ACE already holds
        // the cards.
        return resultPerson;
    }

    // No specific person is given, so the cards are removed from whoever holds them, as the log
    // message says.
    [HttpPost("DeassignmentCards")]
    public async Task<ResultModel> DeassignmentCards([FromBody] IList<PersonCard> cards)
    {
        Logger.LogInformation("[Custom] Remove cards from all persons. Numbers: {Numbers} ACEUserID: {AceUserId}", 
            string.Join(", ", cards?.Select(s => s.CardNumber)), CurrentUserInfo.ACEUserID);
        
        ResultModel<List<string>> resultDeassignmentCard =
            await _aceService.DeassignmentCardsAsync(cards, string.Empty, CurrentUserInfo.ACEUserID);

        // Only the first ACE error message is forwarded.
        if (resultDeassignmentCard.ResultCode != ResultCode.Success)
        {
            return ResultModel.FailureResult(ErrorCode.ErrorWhenDeassignmentCardsFromAceDb,
                new[] { resultDeassignmentCard.Errors.FirstOrDefault() });
        }

        // The local service returns the ACE IDs of the affected persons. Each one gets its stored
        // ACE date refreshed below.
        ResultModel<List<string>> resultDeassignment =
            await _personService.DeassignmentCardsAsync(cards, default, CurrentUserInfo.ACEUserID);

        // The broadcast is sent before the date refresh and before the zero-count check.
        await _hubContext.Clients.All.SendAsync("personUpdated");
        
        foreach (string acePersonID in resultDeassignment.Model)
        {
            ResultModel<string> aceUpdateDate = await _aceService.GetPersonDateUpdateAsync(acePersonID);
            await _personService.SaveACEUpdateDateAsync(acePersonID, aceUpdateDate.Model);
        }

        // When ACE removed nothing, the result is a not-found failure, even though the local
        // deassignment and broadcast have already run.
        if (resultDeassignmentCard.Model.Count == 0)
        {
            ResultModel result1 = ResultModel.FailureResult(ErrorCode.NoCardsForDeassignmentWereFoundInAceDb);
            result1.IsNotFound = true;
            return result1;
        }
        
        // On success the ACE result is returned, with the list of cards it processed.
        return resultDeassignmentCard;
    }

    [HttpPost("BulkDelete")]
    public async Task<ResultModel> BulkDelete([FromBody] List<Guid> personIds)
    {
        Logger.LogInformation("[Custom] Delete persons. PersonIds: {PersonIds}. ACEUserID: {AceUserId}", 
            string.Join(',', personIds), CurrentUserInfo.ACEUserID);
        
        // IDs that are not found locally are dropped here and later count as not deleted.
        ResultModel<List<PersonShort>> persons = await _personService.GetListAsync(personIds);
        if (persons.ResultCode != ResultCode.Success)
        {
            return ResultModel.FailureResult(persons.ErrorCode, persons.Errors);
        }

        // Fails outright when none of the IDs match a local person.
        if (persons.Model.Count == 0)
        {
            return ResultModel.FailureResult(ErrorCode.BulkDeletingUsers);
        }
        
        List<PersonShort> toDeletePersons = new List<PersonShort>();
        foreach (PersonShort person in persons.Model)
        {
            // Already deleted persons, persons under a retention policy, and persons who still
            // hold cards are skipped without an error.
            if (person.IsDelete ||
                person.WasAppliedRetentionPolicy ||
                person.Cards.Any())
            {
                continue;
            }
            
            // Persons are deleted in ACE one at a time. An ACE failure just leaves that person
            // out, and only persons ACE deleted reach the local bulk delete.
            ResultModel resultDelete = await _aceService.DeletePersonAsync(person.ACEPersonID, CurrentUserInfo.ACEUserID);
            if (resultDelete.ResultCode == ResultCode.Success)
            {
                toDeletePersons.Add(person);
            }
        }

        if (toDeletePersons.Count > 0)
        {
            ResultModel resultBulkDelete =
                await _personService.BulkDeleteAsync(toDeletePersons.Select(s => s.PersonID).ToList(),
                    CurrentUserInfo.ACEUserID);
            
            if (resultBulkDelete.ResultCode != ResultCode.Success)
            {
                return resultBulkDelete;
            }
        }

        if (personIds.Count > 0)
        {
            // Reached when every loaded person was skipped or failed in ACE. In that case there is
            // no broadcast.
            if (persons.Model.Count == 0 ||
                toDeletePersons.Count == 0)
            {
                return ResultModel.FailureResult(ErrorCode.NotFoundPersonsForBulkDelete);
            }
        }
        
        await _hubContext.Clients.All.SendAsync("personUpdated");

        // For a partial delete, Errors carries counts rather than messages. For example, 5
        // requested and 3 deleted gives ["3", "5"] with WasDeletedSpecificUsers.
        if (personIds.Count != toDeletePersons.Count)
        {
            ResultModel resultSpecific = ResultModel.SuccessResult(ErrorCode.WasDeletedSpecificUsers);
            resultSpecific.Errors = new List<string> { toDeletePersons.Count().ToString(), personIds.Count.ToString() };
            return resultSpecific;
        }
        
        // When every requested person was deleted, Errors holds only the deleted count, for
        // example ["5"].
        ResultModel resultAll = ResultModel.SuccessResult(ErrorCode.WasDeletedUsers);
        resultAll.Errors = new List<string>{toDeletePersons.Count.ToString()};
        return resultAll;
    }

    [HttpGet("{personId}/Delete")]
    public async Task<ResultModel> Delete(Guid personId)
    {
        Logger.LogInformation("[Custom] Delete person. PersonId: {PersonId}. ACEUserID: {AceUserId}", personId, CurrentUserInfo.ACEUserID);
        
        ResultModel<PersonFull> person = await _personService.GetAsync(personId);

        // Unlike BulkDelete, this path does not check for cards, retention or an earlier delete
        // before calling ACE.
        if (person.IsNotFound)
        {
            ResultModel result1 = ResultModel.FailureResult(ErrorCode.PersonNotFoundInAceDb);
            result1.IsNotFound = true;
            return result1;
        }

        PersonFull personModel = person.Model;

        // ACE is deleted first and the local record only after ACE succeeds. The result is
        // replaced by the local outcome, and the broadcast needs both steps to succeed.
        ResultModel result = await _aceService.DeletePersonAsync(personModel.ACEPersonID, CurrentUserInfo.ACEUserID);
        if (result.ResultCode == ResultCode.Success)
        {
            result = await _personService.DeleteAsync(personModel.PersonID, CurrentUserInfo.ACEUserID);
            if (result.ResultCode == ResultCode.Success)
            {
                await _hubContext.Clients.All.SendAsync("personUpdated");
            }
        }

        return result;
    }

    [HttpPost("{personId}/ToBlacklist")]
    public async Task<ResultModel> ToBlacklist(Guid personId, [FromBody] string reason)
    {
        Logger.LogInformation("[Custom] Add person to blacklist. PersonId: {PersonId}. ACEUserID: {AceUserId}", 
            personId, CurrentUserInfo.ACEUserID);

        ResultModel<PersonFull> person = await _personService.GetAsync(personId);

        // The person must exist and be linked to ACE before anything is blacklisted.
        if (person.IsNotFound ||
            person.Model == null ||
            string.IsNullOrEmpty(person.Model.ACEPersonID))
        {
            return ResultModel.FailureResult(person.ErrorCode, person.Errors, true);
        }

        ResultModel<string> aceUpdateDate =
            await _aceService.GetPersonDateUpdateAsync(person.Model.ACEPersonID);

        // The same ACE date check as the other write actions.
        if (person.Model.ACEUpdateDate != aceUpdateDate.Model)
        {
            return ResultModel.FailureResult(ErrorCode.PersonWasChangedByOtherUser);
        }
        
        // The local blacklist is written first, recording the current user as the one who added
        // the entry.
        ResultModel<PersonShort> result =
            await _personService.ToBlacklistAsync(personId, reason, new AcePersonShort
            {
                FirstName = CurrentUserInfo.FirstName,
                LastName = CurrentUserInfo.LastName,
                ACEPersonID = CurrentUserInfo.ACEUserID
            });

        if (result.ResultCode == ResultCode.Success)
        {
            // The ACE lockout is created only when the local result is linked to ACE and is now
            // marked as blacklisted.
            if (!string.IsNullOrEmpty(result.Model.ACEPersonID) &&
                result.Model.IsBlacklist)
            {
                ResultModel<string> aceLockoutId = await _aceService.ToBlacklistAsync(result.Model,
                    reason, CurrentUserInfo.ACEUserID);
                // On an ACE failure the local blacklist entry stays in place and no broadcast is
                // sent.
                if (aceLockoutId.ResultCode != ResultCode.Success)
                {
                    return aceLockoutId;
                }

                // The lockout ID is stored so that RemoveBlacklist can pass it back to ACE later.
                if (!string.IsNullOrEmpty(aceLockoutId.Model))
                {
                    await _personService.SaveACELockoutAsync(result.Model.PersonID, aceLockoutId.Model);

                    aceUpdateDate = await _aceService.GetPersonDateUpdateAsync(result.Model.ACEPersonID);
                    await _personService.SaveACEUpdateDateAsync(result.Model.ACEPersonID, aceUpdateDate.Model);
                }
            }

            await _hubContext.Clients.All.SendAsync("personUpdated");
        }

        return result;
    }

    [HttpPost("{personId}/RemoveBlacklist")]
    public async Task<ResultModel> RemoveBlacklist(Guid personId)
    {
        Logger.LogInformation("[Custom] Remove person from blacklist. PersonId: {PersonId}. ACEUserID: {AceUserId}", 
            personId, CurrentUserInfo.ACEUserID);
        
        ResultModel<PersonFull> person = await _personService.GetAsync(personId);

        if (person.IsNotFound ||
            person.Model == null)
        {
            return ResultModel.FailureResult(person.ErrorCode, person.Errors, true);
        }

        ResultModel<string> aceUpdateDate =
            await _aceService.GetPersonDateUpdateAsync(person.Model.ACEPersonID);

        if (person.Model.ACEUpdateDate != aceUpdateDate.Model)
        {
            return ResultModel.FailureResult(ErrorCode.PersonWasChangedByOtherUser);
        }
        
        // The local blacklist flag is cleared before ACE is called.
        ResultModel<PersonShort> result = await _personService.RemoveBlacklistAsync(personId, CurrentUserInfo.ACEUserID);

        if (result.ResultCode != ResultCode.Success)
        {
            return result;
        }

        if (!string.IsNullOrEmpty(result.Model.ACEPersonID))
        {
            // The lockout ID comes from the record read before the local change, which still holds
            // it.
            ResultModel resultACE = await _aceService.RemoveBlacklistAsync(result.Model, CurrentUserInfo.ACEUserID,
                person.Model.ACELockoutID);
            // On an ACE failure the local removal stays in place and no broadcast is sent.
            if (resultACE.ResultCode != ResultCode.Success)
            {
                return resultACE;
            }
            
            aceUpdateDate = await _aceService.GetPersonDateUpdateAsync(result.Model.ACEPersonID);
            await _personService.SaveACEUpdateDateAsync(result.Model.ACEPersonID, aceUpdateDate.Model);
        }

        await _hubContext.Clients.All.SendAsync("personUpdated");

        return result;
    }

    [HttpPost("Export")]
    public async Task<FileStreamResult> Export([FromBody] ExportControlPersonRequest request, CancellationToken cancellationToken)
    {
        Logger.LogInformation("[Custom] Export persons. ACEUserID: {AceUserId}",
            CurrentUserInfo.ACEUserID);

        // Offset is in minutes. For example, 120 gives a +02:00 time stamp in the file name.
        TimeSpan ts = new TimeSpan(0, request.Offset, 0);

        // The "hh" format is 12-hour, so 2:05:09 PM at that offset appears as "020509" after the
        // date.
        string unixTime = DateTimeOffset.Now.ToOffset(ts).ToString("yyyyMMdd-hhmmss");
        // Any export type other than XLSX gets a .csv extension.
        string fileName =
            $"credentialmanagement-{unixTime}.{(request.ExportType == ExportEnum.XLSX ? "xlsx" : "csv")}";
        var currentCulture = GetLanguage();
        
        // The role's field rules decide which date-time templates, and which fields, the export
        // uses.
        ResultModel<Dictionary<string, ConfigurationSystemByGroup>> fieldAccess = 
            await _configurationService.GetConfigurationSystemByRoleAsync(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);

        var template = _configurationService.GetDateTimeTemplates(fieldAccess.Model, currentCulture);

        // The service's stream is handed to FileStreamResult, which writes it to the response and
        // then disposes of it. The cancellation token lets an aborted download stop the export.
        return new FileStreamResult(
            _personService.ExportPersons(request.Filter, fieldAccess.Model, template, this.GetLanguage(), 
                request.Offset, typeof(Properties.Resources), request.ExportType, 
                cancellationToken), "application/octet-stream")
        {
            FileDownloadName = fileName
        };
    }
}
