/*
 * Keeps the mobile invites stored on cards in step with an external access sender, and mails
 * invite links through an email template service. Card methods query CMContext for cards of type 1
 * that have active person links. Create and AddInviteByCard ask the sender for a new invite link,
 * and ResendMobileAccess mails a link already stored on the card. ReAssignmentCardsAsync deletes
 * invites on cards with no active link and creates invites for actively linked cards that lack
 * one, saving each card as it goes. Installer and system-info calls mostly forward to the sender.
 * The database-backed methods catch exceptions and return failure results, while the sender-only
 * installer and availability methods have no such catch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services;

/// <summary>
///     Mobile access service
/// </summary>
public class MobileAccessService : BaseService<MobileAccessService>, IMobileAccessService
{
    /// <summary>
    /// Handles every remote call on invites, installers, availability and system info; it is
    /// assigned only in the constructor.
    /// </summary>
    private IMobileAccessSender _accessSender;
    /// <summary>
    /// Sends the cardholder and installer invite mails for ResendMobileAccess, Create and
    /// SendInviteInstallerAsync.
    /// </summary>
    private IEmailTemplateService _emailTemplateService;

    /// <summary>
    ///     Initializes a new instance of the <see cref="MobileAccessService" /> class.
    /// </summary>
    /// <param name="logger">
    ///     logger
    /// </param>
    /// <param name="dbContext">
    ///     repository db
    /// </param>
    /// <param name="sender">
    ///     access sender
    /// </param>
    /// <param name="emailTemplateService">
    ///     email provider
    /// </param>
    public MobileAccessService(
        ILogger<MobileAccessService> logger,
        CMContext dbContext,
        IMobileAccessSender sender,
        IEmailTemplateService emailTemplateService) : base(logger, dbContext)
    {
        _accessSender = sender;
        _emailTemplateService = emailTemplateService;
    }

    /// <summary>
    ///     Get card
    /// </summary>
    /// <param name="aceCardID">ace card id</param>
    public async Task<ResultModel<CardInfo>> GetMobileAccess(string aceCardID)
    {
        try
        {
            // A card matches only by ACECardID with card type 1 and at least one active
            // PersonCards link; if several match, FirstOrDefaultAsync takes one with no defined
            // order.
            var card = await dbContext.Cards.Where(v => v.ACECardID == aceCardID
                && v.PersonCards.Any(t => t.IsActive)
                && v.CardTypeID == 1)
              .FirstOrDefaultAsync();

            // A card that exists but has a null or empty MobileInvite gets the same not-found
            // result as a missing card, so callers cannot tell the two cases apart.
            if (card is null || string.IsNullOrEmpty(card.MobileInvite))
            {
                var errorMessage = $"Card {aceCardID} not found";
                Logger.LogInformation(errorMessage);
                var notFound = ResultModel<CardInfo>
                    .FailureModelResult(ErrorCode.DataBaseOperationFailed, errorMessage);
                notFound.IsNotFound = true;
                return notFound;
            }

            // The result is a new CardInfo copied from the entity fields, not the entity itself.
            return ResultModel<CardInfo>.SuccessModelResult(
                new()
                {
                    ACECardID = card.ACECardID,
                    CardTypeID = card.CardTypeID,
                    CODEDATA = card.CODEDATA,
                    CODEDATA2 = card.CODEDATA2,
                    MobileInvite = card.MobileInvite,
                    Number = card.Number,
                    MobileEmail = card.MobileEmail
                });
        }
        catch (Exception e)
        {
            // A query exception is reported as DataBaseOperationFailed, but IsNotFound stays
            // unset, which separates it from the not-found path above.
            Logger.LogError(e, e.Message);
            return ResultModel<CardInfo>.FailureModelResult(ErrorCode.DataBaseOperationFailed, e.Message);
        }
    }

    /// <summary>
    ///     Resend mobile access
    /// </summary>
    /// <param name="aceCardID">Ace Card ID</param>
    /// <param name="mobileAccess">Mobile Access Email</param>
    /// <param name="cultureInfo">Culture Info</param>
    /// <param name="parameters">Localized Parameters</param>
    /// <param name="dateTimeTemplate">Date Time Template</param>
    /// <returns>Result model with card info</returns>
    public async Task<ResultModel<CardInfo>> ResendMobileAccess(
        string aceCardID,
        MobileAccessEmail mobileAccess,
        CultureInfo cultureInfo,
        LocalizedParameters parameters,
        string dateTimeTemplate)
    {
        try
        {
            // Same filter as GetMobileAccess but without AsNoTracking, because the MobileEmail
            // change below is written by SaveChangesAsync on this entity.
            var card = await dbContext.Cards.Where(v => v.ACECardID == aceCardID
                && v.PersonCards.Any(t => t.IsActive)
                && v.CardTypeID == 1)
              .FirstOrDefaultAsync();

            // A card with an empty MobileInvite is not rejected here; whatever value it holds is
            // placed in the email link as is.
            if (card is null)
            {
                var errorMessage = $"Card {aceCardID} is not found";
                Logger.LogInformation(errorMessage);
                var cardNotFound = ResultModel<CardInfo>.FailureModelResult(ErrorCode.DataBaseOperationFailed, errorMessage);
                cardNotFound.IsNotFound = true;
                return cardNotFound;
            }

            // The person is looked up by mobileAccess.PersonID on its own, separately from the
            // card, and only the three name fields are projected for the email.
            var person = await dbContext.Persons
                .Where(v => v.PersonID == mobileAccess.PersonID)
                .Select(p => new { p.Title, p.LastName, p.FirstName })
                .AsNoTracking()
              .FirstOrDefaultAsync();

            if (person is null)
            {
                var errorMessage = $"Person {mobileAccess.PersonID} is not found";
                Logger.LogInformation(errorMessage);
                var personNotFound = ResultModel<CardInfo>.FailureModelResult(ErrorCode.DataBaseOperationFailed, errorMessage);
                personNotFound.IsNotFound = true;
                return personNotFound;
            }

            // With a null or blank email, no mail is sent and nothing is saved; the method still
            // returns success with the card's current data.
            if (!string.IsNullOrWhiteSpace(mobileAccess.Email) && card is not null)
            {
                var result = await _emailTemplateService.SendEmailByTemplateOption(
                    mobileAccess.Email,
                    cultureInfo,
                    new()
                    {
                        Title = person.Title,
                        LastName = person.LastName,
                        FirstName = person.FirstName,
                        InviteType = EmailTemplateTypeEnum.InviteCardholder,
                        LinkMobile = card.MobileInvite,
                        LocalizedParameters = parameters,
                    },
                    dateTimeTemplate);

                // The mail is sent before any save, so a failed send leaves the stored MobileEmail
                // unchanged.
                if (result.ResultCode != ResultCode.Success)
                {
                    return ResultModel<CardInfo>.FailureModelResult(null, result);
                }

                // The address is saved only after a successful send and only when it differs; the
                // string comparison is ordinal, so "User@x" replacing "user@x" counts as a change
                // and is written.
                if (card.MobileEmail != mobileAccess.Email)
                {
                    card.MobileEmail = mobileAccess.Email;
                    await dbContext.SaveChangesAsync();
                }
            }

            // MobileEmail in the result reflects the address just saved, if there was one.
            return ResultModel<CardInfo>
                .SuccessModelResult(
                    new()
                    {
                        ACECardID = card.ACECardID,
                        CardTypeID = card.CardTypeID,
                        CODEDATA = card.CODEDATA,
                        CODEDATA2 = card.CODEDATA2,
                        MobileInvite = card.MobileInvite,
                        Number = card.Number,
                        MobileEmail = card.MobileEmail
                    });
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
            // Any exception in this method, including from the mail service or the save, is
            // reported as SendMobileAccessFailed rather than DataBaseOperationFailed.
            return ResultModel<CardInfo>.FailureModelResult(ErrorCode.SendMobileAccessFailed, e.Message);
        }
    }

    /// <summary>
    ///     Get person statuses of mobile access for cards
    /// </summary>
    /// <param name="personId">Person GUID ID</param>
    public async Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(Guid personId)
    {
        try
        {
            // A single query loads the person's links together with the needed card fields; it is
            // read-only, so tracking is turned off.
            var person = await dbContext.Persons
                .Where(v => v.PersonID == personId)
                .Select(v => new
                {
                    MobileCard = v.PersonCards.Select(c => new
                    {
                        c.IsActive,
                        c.PersonCardID,
                        c.CardID,
                        c.Card.CardTypeID,
                        c.Card.MobileInvite,
                        c.Card.Number,
                        c.Card.ACECardID
                    })
                })
                .AsNoTracking()
                .FirstOrDefaultAsync();

            // Only a missing person is a failure; a person with no cards goes on with an empty
            // list.
            if (person is null)
            {
                var errorMessage = $"Person {personId} not found";
                Logger.LogInformation(errorMessage);
                var notFound = ResultModel<List<MobileAccessStatus>>.FailureModelResult(ErrorCode.DataBaseOperationFailed, errorMessage);
                notFound.IsNotFound = true;
                return notFound;
            }

            // Filtering runs in memory on the projected links: only active links to cards of type
            // 1 are kept, one status per link, so a card with two active links appears twice.
            var statuses = person.MobileCard.Where(v => v.IsActive && v.CardTypeID == 1)
              .Select(
                    v =>
                    new MobileAccessStatus
                    {
                        CardID = v.CardID,
                        PersonCardID = v.PersonCardID,
                        MobileInvite = v.MobileInvite,
                        Number = v.Number,
                        ACECardID = v.ACECardID
                    })
              .ToList();
            // The sender fills in the statuses, and its result is returned unchanged whether it
            // succeeded or failed.
            var result = await _accessSender.GetMobileAccessStatus(statuses);

            if (result.ResultCode != ResultCode.Success)
            {
                // Only the first error is logged; both branches return the same result object.
                Logger.LogInformation(result.Errors.FirstOrDefault());
                return result;
            }

            return result;
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
            return ResultModel<List<MobileAccessStatus>>.FailureModelResult(ErrorCode.DataBaseOperationFailed, e.Message);
        }
    }

    /// <summary>
    ///     Create invite for card
    /// </summary>
    /// <param name="personId">person id</param>
    /// <param name="card">card info</param>
    /// <param name="email">email</param>
    /// <param name="cultureInfo">culture info</param>
    /// <param name="parameters">parameters</param>
    /// <param name="dateTimeTemplate">date time template</param>
    public async Task<ResultModel<string>> Create(
        Guid personId,
        CardInfo card,
        string email,
        CultureInfo cultureInfo,
        LocalizedParameters parameters,
        string dateTimeTemplate)
    {
        try
        {
            // The projection fills PersonAccessSenderShort with the names, contact, company,
            // ACEPersonID and authorization window that the sender's Create call receives.
            var person = await dbContext.Persons.Where(v => v.PersonID == personId)
              .Select(v => new PersonAccessSenderShort
              {
                  Title = v.Title,
                  LastName = v.LastName,
                  FirstName = v.FirstName,
                  Email = v.Email,
                  CompanyName = v.CompanyName,
                  ACEPersonID = v.ACEPersonID,
                  AuthUntil = v.AuthUntil,
                  AuthFrom = v.AuthFrom
              })
              .AsNoTracking()
              .FirstOrDefaultAsync();

            if (person is null)
            {
                var errorMessage = $"Person {personId} not found";
                Logger.LogInformation(errorMessage);
                var notFound = ResultModel<string>.FailureModelResult(ErrorCode.DataBaseOperationFailed, errorMessage);
                notFound.IsNotFound = true;
                return notFound;
            }

            // The caller's CardInfo goes to the sender unchanged; this method does not write the
            // returned link to any Card entity, unlike AddInviteByCard.
            var inviteLink = await _accessSender.Create(card, person);

            if (inviteLink.ResultCode != ResultCode.Success)
            {
                return inviteLink;
            }

            // For a successful call with an empty link, only ErrorCode on the sender's own result
            // is set to EmptyDataNotSent before that object is returned.
            if (string.IsNullOrEmpty(inviteLink.Model))
            {
                inviteLink.ErrorCode = ErrorCode.EmptyDataNotSent;
                return inviteLink;
            }

            // The email is optional: a blank address skips the mail and returns the link straight
            // away.
            if (!string.IsNullOrWhiteSpace(email) && person is not null)
            {
                ResultModel result = await _emailTemplateService.SendEmailByTemplateOption(
                    email,
                    cultureInfo,
                    new()
                    {
                        FirstName = person.FirstName,
                        LastName = person.LastName,
                        Title = person.Title,
                        InviteType = EmailTemplateTypeEnum.InviteCardholder,
                        LinkMobile = inviteLink.Model,
                        LocalizedParameters = parameters,
                    },
                    dateTimeTemplate);

                // If the mail fails, the invite already exists on the sender side, but the caller
                // receives a failure built from the mail result instead of the link.
                if (result.ResultCode != ResultCode.Success)
                {
                    return ResultModel<string>.FailureModelResult(null, result);
                }
            }

            // On success, the invite link is returned in Model.
            return inviteLink;
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
            return ResultModel<string>.FailureModelResult(ErrorCode.DataBaseOperationFailed, e.Message);
        }
    }

    /// <summary>
    ///     Reassignment mobile access for cards
    /// </summary>
    /// <param name="personId">
    ///     person id
    /// </param>
    public async Task<ResultModel> ReAssignmentCardsAsync(Guid? personId = null)
    {
        try
        {
            // The default filter matches every card; it is an expression so that EF Core can
            // translate it into the SQL query.
            System.Linq.Expressions.Expression<Func<Card, bool>> filterPerson = t => true;

            if (personId is not null)
            {
                // With a personId, a card matches if any link to that person exists, active or
                // not.
                filterPerson = c => c.PersonCards.Any(cc => cc.PersonID == personId);
            }

            // This selects cards of type 1 that still hold an invite but have no active link;
            // their invites are deleted below.
            var cardsForAdd = await dbContext.Cards
              .Include(v => v.PersonCards).ThenInclude(v => v.Person)
              .Where(filterPerson)
              .Where(v => v.CardTypeID == 1
                && !string.IsNullOrEmpty(v.MobileInvite)
                && !v.PersonCards.Any(t => t.IsActive))
              .ToListAsync();

            // Cards are handled one at a time, and each one is saved separately, so changes
            // already made stay in place if a later step throws.
            foreach (var card in cardsForAdd)
            {
                // A sender failure is not reported back; the card keeps its invite and matches
                // this query again on the next run.
                await RemoveInviteByCard(card);
            }

            // This query runs after the deletions have been saved and selects actively linked
            // cards of type 1 with no invite. A card cleared above has no active link, so it
            // cannot be picked up again in the same call.
            var cardsForRemove = await dbContext.Cards
              .Include(v => v.PersonCards).ThenInclude(v => v.Person)
              .Where(filterPerson)
              .Where(v => v.CardTypeID == 1
                && string.IsNullOrEmpty(v.MobileInvite)
                && v.PersonCards.Any(t => t.IsActive))
              .ToListAsync();

            foreach (var card in cardsForRemove)
            {
                // The Include loads all of the card's links and the query required an active one,
                // so this is never null; with several active links, the first one loaded supplies
                // the person.
                var person = card.PersonCards.Where(t => t.IsActive)
                  .Select(
                        p => new PersonAccessSenderShort
                        {
                            ACEPersonID = p.Person.ACEPersonID,
                            CompanyName = p.Person.CompanyName,
                            Email = p.Person.Email,
                            FirstName = p.Person.FirstName,
                            LastName = p.Person.LastName,
                            Title = p.Person.Title,
                            AuthFrom = p.Person.AuthFrom,
                            AuthUntil = p.Person.AuthUntil
                        })
                  .FirstOrDefault();
                // Each card gets its own sender call and save; a failed or empty result leaves
                // MobileInvite empty.
                await AddInviteByCard(card, person);
            }

            // Success is returned even when individual sender calls failed, because both helpers
            // drop failed results silently.
            return ResultModel.SuccessResult(ErrorCode.Success);
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
            return ResultModel.FailureResult(ErrorCode.DataBaseOperationFailed, e.Message);
        }
    }

    /// <summary>
    /// Asks the sender to delete the invite identified by the stored link, and clears and saves the
    /// column only on success.
    /// </summary>
    private async Task RemoveInviteByCard(Card card)
    {
        var responseRemove = await _accessSender.Delete(card.MobileInvite);

        if (responseRemove.ResultCode == ResultCode.Success)
        {
            card.MobileInvite = null;
            await dbContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Sends only ACECardID, Number, CODEDATA and CODEDATA2 as the CardInfo; the link is stored
    /// only when the call succeeds and returns a non-empty value.
    /// </summary>
    private async Task AddInviteByCard(Card card, PersonAccessSenderShort person)
    {
        var inviteLink = await _accessSender.Create(
            new()
            {
                ACECardID = card.ACECardID,
                Number = card.Number,
                CODEDATA = card.CODEDATA,
                CODEDATA2 = card.CODEDATA2,
            },
            person);

        if (inviteLink.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(inviteLink.Model))
        {
            card.MobileInvite = inviteLink.Model;
            await dbContext.SaveChangesAsync();
        }
    }

    /// <summary>
    ///     Check is server available
    /// </summary>
    /// <param name="regServerAddress">URL for registration(reservation) server</param>
    public async Task<ResultModel> CheckAvailability(string regServerAddress)
    {
        // The sender's boolean answer becomes RegistrationServerIsNotAvailable on false;
        // exceptions from the sender propagate, because this method has no catch.
        if (!await _accessSender.CheckAvailability(regServerAddress))
        {
            return ResultModel.FailureResult(ErrorCode.RegistrationServerIsNotAvailable);
        }

        return ResultModel.SuccessResult(ErrorCode.Success);
    }

    /// <summary>
    ///     Get installer list
    /// </summary>
    public Task<ResultModel<List<Installer>>> GetInstallersAsync() => _accessSender.GetInstallers();

    /// <summary>
    ///     Edit installer
    /// </summary>
    /// <param name="model">Installer model</param>
    /// <param name="cultureInfo">Culture info</param>
    /// <param name="parameters">Localized parameters</param>
    /// <param name="dateTimeTemplate">Date time template</param>
    public async Task<ResultModel<Installer>> EditInstallerAsync(
        Installer model,
        CultureInfo cultureInfo,
        LocalizedParameters parameters,
        string dateTimeTemplate)
    {
        // On failure, the sender's ErrorCode and Errors are copied into a new result typed for
        // Installer.
        var installerResult = await _accessSender.EditInstaller(model);

        if (installerResult.ResultCode != ResultCode.Success)
        {
            return ResultModel<Installer>.FailureModelResult(installerResult.ErrorCode, installerResult.Errors);
        }

        // Without an EmailToSend value, the edited installer from the sender is returned and no
        // mail is sent.
        if (!string.IsNullOrEmpty(model.EmailToSend))
        {
            var inviteResult = await SendInviteInstallerAsync(installerResult.Model, model.EmailToSend, cultureInfo, parameters, dateTimeTemplate);

            if (inviteResult.ResultCode != ResultCode.Success)
            {
                return inviteResult;
            }

            // SendInviteInstallerAsync returns the same Installer instance it was given, so this
            // sets EmailToSend on the sender's model before it is returned.
            inviteResult.Model.EmailToSend = model.EmailToSend;
            return inviteResult;
        }

        return ResultModel<Installer>.SuccessModelResult(installerResult.Model);
    }

    /// <summary>
    ///     Delete installer
    /// </summary>
    /// <param name="installerID">Installer ID</param>
    public Task<ResultModel<string>> DeleteInstallerAsync(string installerID) => _accessSender.DeleteInstaller(installerID);

    /// <summary>
    ///     Get installer
    /// </summary>
    /// <param name="installerID">Installer ID</param>
    /// <param name="email">Email for send invite</param>
    /// <param name="cultureInfo">Culture info</param>
    /// <param name="parameters">Localized parameters</param>
    /// <param name="dateTimeTemplate">Date time template</param>
    public async Task<ResultModel<Installer>> SendInstallerAsync(
        string installerID,
        string email,
        CultureInfo cultureInfo,
        LocalizedParameters parameters,
        string dateTimeTemplate)
    {
        // The installer is fetched first because its names and InviteLink fill in the mail.
        var installer = await _accessSender.GetInstaller(installerID);

        if (installer.ResultCode != ResultCode.Success)
        {
            return ResultModel<Installer>.FailureModelResult(installer.ErrorCode, installer.Errors);
        }

        if (!string.IsNullOrEmpty(email))
        {
            var result = await SendInviteInstallerAsync(installer.Model, email, cultureInfo, parameters, dateTimeTemplate);

            if (result.ResultCode != ResultCode.Success)
            {
                return result;
            }

            // EmailToSend is set only after the mail succeeds, on the fetched model, and the
            // original sender result is returned.
            installer.Model.EmailToSend = email;
        }

        return installer;
    }

    /// <summary>
    ///     Send link to Installer
    /// </summary>
    private async Task<ResultModel<Installer>> SendInviteInstallerAsync(
        Installer installer,
        string email,
        CultureInfo cultureInfo,
        LocalizedParameters parameters,
        string dateTimeTemplate)
    {
        // Installer mails use the InviteInstaller template with the installer's InviteLink, and
        // Title is always empty.
        var result = await _emailTemplateService.SendEmailByTemplateOption(
            email,
            cultureInfo,
            new()
            {
                Title = string.Empty,
                FirstName = installer.FirstName,
                LastName = installer.LastName,
                InviteType = EmailTemplateTypeEnum.InviteInstaller,
                LinkMobile = installer.InviteLink,
                LocalizedParameters = parameters,
            },
            dateTimeTemplate);

        if (result.ResultCode != ResultCode.Success)
        {
            return ResultModel<Installer>.FailureModelResult(null, result);
        }

        // On success, the same Installer instance it was given is wrapped and returned.
        return ResultModel<Installer>.SuccessModelResult(installer);
    }

    /// <summary>
    ///     Get system info
    /// </summary>
    public Task<ResultModel<SystemInfo>> GetSystemInfoAsync() => _accessSender.GetSystemInfoAsync();
}
