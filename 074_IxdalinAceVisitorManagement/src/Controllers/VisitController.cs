/*
 * Serves the visit API, keeping an external access-control system (_aceService) and the visit
 * store (_visitService) in step. It covers card assignment and release, create and edit,
 * self-registration, approval, blacklist handling, deletion, the dashboard and export. Most write
 * actions first call the external system, then write its returned data through _visitService, then
 * broadcast a "visitUpdated" message to every connected hub client. Per-role field-access
 * configuration from _configurationService supplies the default visit duration, the document
 * expiry period and switches for optional steps. Outcomes travel as ResultModel codes, warnings
 * and error lists rather than as thrown exceptions.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Globalization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Hubs;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Options;
using Resources = Ixdalin.Ace.VisitorManagement.Properties.Resources;
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.Controllers
{
    /// <summary>
    /// The class-level attribute admits Admin, Receptionist and Host users. Many actions carry
    /// their own IxdalinAuthorize listing only Admin and Receptionist. SelfRegistration and
    /// GetVisitorByUniqueId are marked AllowAnonymous. Several actions also check UserRoleEnum.Host
    /// themselves, so a host can only see or edit visits where they are the host person.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist, UserRoleEnum.Host)]
    public class VisitController : BaseController<VisitController>
    {
        /// <summary>
        /// Visit store addressed by visit Guid. It links each visit to an external visitor id and
        /// returns the before and after snapshots that the card, blacklist and email decisions
        /// below compare.
        /// </summary>
        private readonly IVisitService _visitService;
        /// <summary>
        /// Client for the external system that holds visitors, cards, visitor classes and blacklist
        /// lockouts. The same instance is also handed to the base controller.
        /// </summary>
        private readonly IAceService _aceService;
        private readonly IFileService _fileService;
        private readonly IMobileAccessService _mobileAccessService;
        private readonly IEmailTemplateService _emailTemplateService;
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Null when the injected options wrapper is null, because of the ?.Value in the
        /// constructor. GetList reads the visit page size from it.
        /// </summary>
        private readonly SettingsConfig _settingsConfig;
        /// <summary>
        /// Used only for the payload-free "visitUpdated" broadcast to all clients, sent after a
        /// write succeeds so that open lists reload.
        /// </summary>
        private readonly IHubContext<VisitHub> _hubContext;

        /// <summary>
        /// The logger, the user principal and _aceService go to the base class. The _logger and
        /// _currentUserInfo members used throughout are inherited from it and describe the caller's
        /// role, external ids, preview state and any external-API error.
        /// </summary>
        public VisitController(
            ILogger<VisitController> logger,
            IVisitService visitService,
            IAceService aceService,
            IMobileAccessService mobileAccessService,
            IFileService fileService,
            IConfigurationService configurationService,
            IEmailTemplateService emailTemplateService,
            IOptions<SettingsConfig> settingsConfig,
            IHubContext<VisitHub> hubContext,
            ClaimsPrincipal user) : base(
                logger,
                user,
                aceService)
        {
            _visitService = visitService;
            _aceService = aceService;
            _fileService = fileService;
            _settingsConfig = settingsConfig?.Value;
            _hubContext = hubContext;
            _mobileAccessService = mobileAccessService;
            _emailTemplateService = emailTemplateService;
            _configurationService = configurationService;
        }


        /// <summary>
        /// Pages through cards that are not assigned to anyone, using the offset and fetch values
        /// from the route. The optional search text is capped at 12 characters by the StringLength
        /// attribute, so longer input fails model validation before this body runs.
        /// </summary>
        [HttpGet("GetFreeCards/{offset}/{fetch}")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel<IList<VisitCard>>> GetFreeCards(
            int offset,
            int fetch,
            [StringLength(12)]string search = null)
        {
            _logger.LogInformation($"[Custom] Get list of free-cards. ACEUserID: {_currentUserInfo.ACEUserID}");
            var resultModel = await _aceService
                .GetFreeCardsAsync(offset, fetch, search)
                .ConfigureAwait(false);

            // Any failure is reported as AceApiError carrying only the first error text. A
            // successful result is returned exactly as the service produced it.
            if (resultModel.ResultCode != ResultCode.Success)
            {
                return ResultModel<IList<VisitCard>>
                    .FailureModelResult(ErrorCode.AceApiError,
                        resultModel.Errors.FirstOrDefault());
            }

            return resultModel;
        }

        /// <summary>
        /// Looks up one card by number and codes. If someone holds it, the response also includes
        /// that holder's visit, so the caller can tell a free card from a taken one.
        /// </summary>
        [HttpPost("CheckFreeCard")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel<CardWithVisit>> CheckFreeCard(VisitCard card)
        {
            _logger.LogInformation($"[Custom] Check free-cards. Number: {card?.CardNumber} ACEUserID: {_currentUserInfo.ACEUserID}");
            // The card is rebuilt with its type forced to PlasticCard, so any type the caller sent
            // is ignored. A null body gives null number and code fields rather than an exception
            // here.
            var resultModel = await _aceService
                .CheckFreeCardAsync(new VisitCard(card?.CardNumber, card?.CodeData, card?.CodeData2, CardTypeEnum.PlasticCard))
                .ConfigureAwait(false);

            // Only a not-found result ends the call early, and it keeps the service's error code
            // and errors.
            if (resultModel.IsNotFound)
            {
                return ResultModel<CardWithVisit>.FailureModelResult(resultModel.ErrorCode, resultModel.Errors,
                    false);
            }

            // Number and both code values come from the external record, not from the request, so
            // the response shows what the system actually stored.
            CardWithVisit corectCardInfo = new CardWithVisit()
            {
                CardNumber = resultModel.Model.Number,
                CodeData = resultModel.Model.CODEDATA,
                CodeData2 = resultModel.Model.CODEDATA2
            };

            // A non-empty ACEVisitorID means the card is currently held. The stored visit is then
            // found by that visitor id plus the card number. When the id is empty, Visit stays
            // null, which marks the card as free.
            if (!string.IsNullOrEmpty(resultModel.Model.ACEVisitorID))
            {
                corectCardInfo.Visit = (await _visitService.GetAsync(resultModel.Model.ACEVisitorID, resultModel.Model.Number)
                                            .ConfigureAwait(false)).Model;
            }

            return ResultModel<CardWithVisit>.SuccessModelResult(corectCardInfo);
        }

        /// <summary>
        /// Gives cards to an existing visit. The order is: validate the visit, release the cards
        /// from any holder, assign them in the external system, mirror the change locally, sync the
        /// blacklist, broadcast, and optionally email the host. ApproveDeny also calls this method
        /// to turn temporary cards into real assignments.
        /// </summary>
        [HttpPost("{visitId}/AssignmentCards")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> AssignmentCards(Guid visitId, [FromBody] IList<VisitCard> cards)
        {
            _logger.LogInformation($"[Custom] Add cards to visit. VisitId: {visitId}. Numbers: {string.Join(", ", cards?.Select(s => s.CardNumber))} ACEUserID: {_currentUserInfo.ACEUserID}");
            var visitResult = await _visitService.GetAsync(visitId).ConfigureAwait(false);
            // A visit that is missing, or not yet linked to an external visitor, cannot receive
            // cards. Both cases return a failure with IsNotFound set explicitly.
            if (visitResult.IsNotFound || visitResult.Model == null || string.IsNullOrEmpty(visitResult.Model.ACEVisitorID))
            {
                var notFound =  ResultModel.FailureResult(visitResult.ErrorCode, visitResult.Errors, false);
                notFound.IsNotFound = true;
                return notFound;
            }

            // A visitor may hold cards on only one active visit. For example, ActiveVisitID = A
            // and visitId = B gives TwoActiveVisit. A null ActiveVisitID, or one equal to visitId,
            // lets the call go on.
            if (visitResult.Model.ActiveVisitID != null && visitResult.Model.ActiveVisitID != visitId)
            {
                return ResultModel.FailureResult(ErrorCode.TwoActiveVisit);
            }

            // The public DeassignmentCards action is called directly, so it also logs, broadcasts,
            // and may re-apply blacklist lockouts for the previous holders.
            // CardAlreadyWasDeassigned, meaning no card was held, is tolerated. Any other failure
            // is returned unchanged.
            var cardUnassignmentResult = await DeassignmentCards(cards).ConfigureAwait(false);
            if (cardUnassignmentResult.ResultCode != ResultCode.Success && cardUnassignmentResult.ErrorCode != ErrorCode.CardAlreadyWasDeassigned)
                return cardUnassignmentResult;

            ResultModel<VisitShort> result = null;
            bool sendEmailToHost = false;
            // Field-access settings for the caller's role. The "DefaultVisitDuration" entry is
            // read through the dictionary indexer, so a missing key throws KeyNotFoundException
            // instead of returning a ResultModel.
            var fieldAccess = await _configurationService.GetConfigurationSystemByRoleAsync(
                    _currentUserInfo.UserRole,
                    _currentUserInfo.IsPreviewUserID)
                .ConfigureAwait(false);

            // The external assignment uses the configured default duration. Its returned card
            // data, not the request list, is what gets written locally next.
            var aceResult = await _aceService
                .AssignmentCardsAsync(
                    visitResult.Model.ACEVisitorID,
                    cards,
                    fieldAccess.Model["DefaultVisitDuration"],
                    _currentUserInfo.ACEUserID
                )
                .ConfigureAwait(false);
            if (aceResult.ResultCode == ResultCode.Success)
            {
                // Mirrors the assignment into the store and returns the updated visit. That visit
                // is the after-state for the host-email check and the source for the blacklist
                // calls below.
                result = await _visitService.AssignmentCardsAsync(visitId, visitResult.Model.ACEVisitorID,
                        aceResult.Model, _currentUserInfo.ACEUserID)
                    .ConfigureAwait(false);

                // The host is only considered for a check-in email if the stored visit has that
                // flag. ShouldSendEmailToHostAboutCheckin then compares the visit before and after
                // this assignment.
                if (visitResult.Model.SentEmailToHostAboutCheckIn)
                {
                    sendEmailToHost = _visitService.ShouldSendEmailToHostAboutCheckin(visitResult?.Model, result?.Model);
                }

                // When the visitor had no active visit before, the visit is re-read and saved to
                // the external system again. The two flags are passed as false and true, in the
                // positions Edit fills with "previous visit had cards" and isActualVisit.
                if (visitResult.Model.ActiveVisitID == null && result.ResultCode == ResultCode.Success)
                {
                    var visit = await _visitService.GetAsync(visitId).ConfigureAwait(false);
                    await _aceService
                        .SaveVisitAsync(visit.Model.ToModel(), false, true, fieldAccess.Model, _currentUserInfo.ACEUserID)
                        .ConfigureAwait(false);
                }

                // A blacklisted visit that is not exempt gets an external lockout. Every other
                // visit has any external lockout removed, with true passed in the position
                // RemoveBlacklist uses for isExempt.
                if (visitResult.Model.IsBlacklist && visitResult.Model.IsExemptBlacklist != true)
                {
                    var lockoutId = await _aceService.ToBlacklistAsync(result.Model, result.Model.BlacklistReason, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                    // The lockout id is stored only when one came back and it differs from the one
                    // already saved, which avoids a redundant write.
                    if (!string.IsNullOrEmpty(lockoutId.Model) && lockoutId.Model != result.Model.ACELockoutID)
                    {
                        await _visitService.SaveACELockoutAsync(result.Model.VisitorID, lockoutId.Model);
                    }
                }
                else
                {
                    await _aceService.RemoveBlacklistAsync(result.Model, true, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                }

                // The broadcast goes out before the email is attempted, so clients refresh even
                // when sending mail fails or is slow.
                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
                if (sendEmailToHost)
                {
                    var visit = result.Model;
                    // The host is looked up by person id, with an empty first argument. Only the
                    // first match's email is used, and no email is sent when that address is
                    // empty.
                    var hosts = await _aceService.GetPersonsAsync("", visit?.ACEHostPersonID);
                    var hostEmail = hosts.Model?.FirstOrDefault()?.Email;
                    if (!string.IsNullOrEmpty(hostEmail))
                    {
                        var culture = GetLanguage();
                        var dateTimeFormat = _configurationService.GetDateTimeTemplate(fieldAccess.Model, culture);
                        var resultEmail = await _emailTemplateService
                            .SendEmailByTemplateOption(
                                hostEmail,
                                culture,
                                new EmailUserTemplate
                                {
                                    FirstName = visit.FirstName,
                                    LastName = visit.LastName,
                                    HostFirstName = visit.HostFirstName,
                                    HostLastName = visit.HostLastName,
                                    ArrivalDate = visit.Arrival,
                                    ExpArrivalDate = visit.ExpArrival,
                                    CompanyName = visit.CompanyName,
                                    ExpDepartureDate = visit.ExpDeparture,
                                    HostEmail = visit.HostEmail,
                                    EmailTemplateType = EmailTemplateTypeEnum.InformHostAboutCheckin,
                                    LocalizedParameters = GetEmailTemplateLocalizedParameters()
                                }, dateTimeFormat);

                        // A failed email does not undo the assignment. The result becomes a
                        // warning, its error code is replaced by the email's, and the email errors
                        // are appended. For example, null Errors plus ["x"] gives ["x"]. This
                        // repeats AddErrorsFromEmailResult, which accepts only ResultModel<Guid>.
                        if (resultEmail != null && resultEmail.ResultCode == ResultCode.Failure)
                        {
                            result.IsWarning = true;
                            result.ErrorCode = resultEmail.ErrorCode;
                            if (resultEmail.Errors != null)
                            {
                                result.Errors ??= new List<string>();
                                result.Errors = result.Errors.Concat(resultEmail.Errors).ToList();
                            }
                        }
                    }
                }

                return result;
            }

            // A not-found error is split by its message text: if any error contains "CARDS" the
            // result is CardNotFound, otherwise AMSVisitorNotFound. For example, ["CARDS missing"]
            // gives CardNotFound.
            if (aceResult.IsNotFound)
            {
                var notFoundCards = ResultModel.FailureResult(
                    aceResult.Errors.Any(c => c.Contains("CARDS"))
                        ? ErrorCode.CardNotFound
                        : ErrorCode.AMSVisitorNotFound);
                notFoundCards.IsNotFound = true;
                return notFoundCards;
            }

            // Every other external failure collapses to one generic assignment error, and the
            // external error texts are dropped.
            return ResultModel.FailureResult(ErrorCode.AMS_NOT_AssignmentCards);
        }

        /// <summary>
        /// Releases the given cards from whoever holds them. No visitor is named: an empty string
        /// goes to the external call and null to the store call. Besides being an endpoint, it is
        /// the first step of AssignmentCards.
        /// </summary>
        [HttpPost("DeassignmentCards")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> DeassignmentCards([FromBody] IList<VisitCard> cards)
        {
            _logger.LogInformation($"[Custom] Remove cards from all visits. Numbers: {string.Join(", ", cards?.Select(s => s.CardNumber))}" +
                                   $" ACEUserID: {_currentUserInfo.ACEUserID}");
            var resultDeassignmentCard = await _aceService
                .DeassignmentCardsAsync(cards, "", _currentUserInfo.ACEUserID)
                .ConfigureAwait(false);

            if (resultDeassignmentCard.ResultCode == ResultCode.Success)
            {
                var resultUpdateCards = await _visitService
                    .DeassignmentCardsAsync(cards, null, _currentUserInfo.ACEUserID)
                    .ConfigureAwait(false);

                // The store returns the visits that lost cards. Those whose visitor is blacklisted
                // and now has no active visit get their external lockout applied again. A new
                // lockout id is saved only when it is non-empty and differs from the stored one.
                if (resultUpdateCards.ResultCode == ResultCode.Success && resultUpdateCards.Model.Any())
                {
                    foreach (var blacklistedVisit in resultUpdateCards.Model.Where(v => v.IsBlacklistVisitor && v.ActiveVisitID == null))
                    {
                        var lockoutId = await _aceService.ToBlacklistAsync(blacklistedVisit, blacklistedVisit.BlacklistReason, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                        if (!string.IsNullOrEmpty(lockoutId.Model) && lockoutId.Model != blacklistedVisit.ACELockoutID)
                        {
                            await _visitService.SaveACELockoutAsync(blacklistedVisit.VisitorID, lockoutId.Model);
                        }
                    }
                }

                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
                // The external call succeeded but released nothing, for example because the card
                // was already free. This is reported as CardAlreadyWasDeassigned with IsNotFound
                // set, the code AssignmentCards treats as harmless. The broadcast has already been
                // sent at this point.
                if(resultDeassignmentCard.Model.Count == 0)
                {
                    var failureResult = ResultModel.FailureResult(ErrorCode.CardAlreadyWasDeassigned);
                    failureResult.IsNotFound = true;
                    return failureResult;
                }
                return resultDeassignmentCard;
            }

            // On external failure the store is left untouched, and only the first error text is
            // returned under AceApiError.
            return ResultModel.FailureResult(ErrorCode.AceApiError,
                resultDeassignmentCard.Errors.FirstOrDefault());
        }

        [HttpPost("GetList")]
        public Task<ResultModel<VisitList>> GetList([FromBody] FilterControlVisit filter)
        {
            _logger.LogInformation($"[Custom] Open list of visits. ACEUserID: {_currentUserInfo.ACEUserID}");
            // Host users get CurrentUserPersonID overwritten with their own person id, so a host
            // cannot widen the list by choosing another person in the request. A null filter is
            // passed on unchanged.
            if (_currentUserInfo.UserRole == UserRoleEnum.Host && filter != null)
            {
                filter.CurrentUserPersonID = _currentUserInfo.ACEPersonID;
            }

            return _visitService.GetListAsync(
                filter,
                _settingsConfig.PageSizeNumberOfVisit);
        }

        /// <summary>
        /// Anonymous visitor self-registration from form data, which may carry photo and signature
        /// files. It can update an existing visitor found by unique id or visit id, or create a new
        /// one, and it returns the visitor's unique id.
        /// </summary>
        [HttpPost("SelfRegistration")]
        [AllowAnonymous]
        public async Task<ResultModel<string>> SelfRegistration([FromForm] VisitSelfRegistration model)
        {
            if (model == null)
            {
                return ResultModel<string>.FailureModelResult(ErrorCode.ArgumentIsNull);
            }

            // If the current context already recorded an external-API error, the call stops before
            // any file is saved or anything is written.
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<string>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }
            _logger.LogInformation($"[Custom] Self registration. UniqueID: {model.VisitorUniqueID} ACEUserID: {_currentUserInfo.ACEUserID}");

            // Any visitor id posted in the form is discarded. Only the lookup below can set it, so
            // a client cannot attach itself to an arbitrary external visitor.
            model.ACEVisitorID = "";
            if (!string.IsNullOrEmpty(model.VisitorUniqueID) || model.VisitID != null)
            {
                var foundVisitor = await _visitService
                    .GetVisitorAceIdAsync(model.VisitorUniqueID, model.VisitID)
                    .ConfigureAwait(false);

                // The ids found locally are adopted only if the visitor still exists in the
                // external system. Otherwise all three are cleared, and the save below treats this
                // as a new visitor: both visit ids are null, so isCreate becomes true.
                if (foundVisitor.ResultCode == ResultCode.Success && !foundVisitor.IsNotFound && !string.IsNullOrEmpty(foundVisitor.Model.ACEVisitorID))
                {
                    model.ACEVisitorID = foundVisitor.Model.ACEVisitorID;
                    model.ActiveVisitID = foundVisitor.Model.ActiveVisitID;
                    model.NearestVisitID = foundVisitor.Model.NearestVisitID;

                    var resultAce = await _aceService.GetVisitorAsync(model.ACEVisitorID).ConfigureAwait(false);
                    if (resultAce.ResultCode != ResultCode.Success)
                    {
                        model.ACEVisitorID = "";
                        model.ActiveVisitID = null;
                        model.NearestVisitID = null;
                    }
                }

                // Checked after the adoption step. A lookup that reported not-found ends the call
                // with ItemNotFound, so an unknown unique id or visit id never creates a new
                // registration.
                if (foundVisitor.IsNotFound)
                {
                    return ResultModel<string>.FailureModelResult(ErrorCode.ItemNotFound);
                }

                // Self-registering against the visit that is currently active is refused. For
                // example, ActiveVisitID = VisitID = V returns ErrorGeneral.
                if (model.ActiveVisitID != null && model.VisitID == model.ActiveVisitID)
                {
                    return ResultModel<string>.FailureModelResult(ErrorCode.ErrorGeneral);
                }
            }

            // Photo, signature and visitor class are filled before the configuration read, so
            // uploaded files are stored even when a later step fails.
            await FillSelfRegistration(model);

            // Settings are read for the Visitor role, not for the caller's role, since the caller
            // may be anonymous.
            var fieldAccess = await _configurationService
                .GetConfigurationSystemByRoleAsync(UserRoleEnum.Visitor, _currentUserInfo.IsPreviewUserID)
                .ConfigureAwait(false);

            if (fieldAccess.ResultCode != ResultCode.Success)
            {
                return ResultModel<string>.FailureModelResult(fieldAccess.ErrorCode, fieldAccess.Errors, false);
            }

            // isCreate holds in three cases: the visit is the active one; there is no active visit
            // and the visit is the nearest one; or the visitor has neither. For example, Active =
            // null, Nearest = V, VisitID = V gives true, while Active = A with VisitID = V gives
            // false.
            var isCreate = (model.ActiveVisitID != null && model.VisitID == model.ActiveVisitID)
                           || (model.ActiveVisitID == null
                               && model.NearestVisitID != null
                               && model.NearestVisitID == model.VisitID)
                           || (model.ActiveVisitID == null && model.NearestVisitID == null);

            var modelEdit = await _aceService
                .SaveVisitAsync(model.ToModel(), false, isCreate, fieldAccess.Model, _currentUserInfo.ACEUserID)
                .ConfigureAwait(false);

            if (modelEdit.ResultCode == ResultCode.Success)
            {
                // Legal-document ids are attached to the model returned by the external save, so
                // the store write below records them along with the visit.
                await FillLegalDocument(modelEdit.Model, fieldAccess.Model, model.SignatureID).ConfigureAwait(false);

                var visitID = await _visitService.EditAsync(
                    modelEdit.Model,
                    _currentUserInfo.ACEUserID,
                    fieldAccess.Model).ConfigureAwait(false);

                if (visitID.IsNotFound)
                {
                    return ResultModel<string>.FailureModelResult(ErrorCode.ItemNotFound);
                }

                // After a save that returned a visitor id, that visitor's last-update date is
                // copied from the external system into the store.
                if (!string.IsNullOrEmpty(modelEdit.Model.ACEVisitorID))
                {
                    var dateUpdate = await _aceService.GetVisitorDateUpdateAsync(modelEdit.Model.ACEVisitorID).ConfigureAwait(false);
                    await _visitService.SaveACEUpdateDateAsync(modelEdit.Model.ACEVisitorID, dateUpdate.Model);
                }

                // When the role's settings enable VisitCheckInWithoutCard, the saved visit is
                // marked as checked in without a card.
                if (fieldAccess.Model.HaveAccessToField("VisitCheckInWithoutCard"))
                {
                    await _visitService.SetCheckInWithoutCard(visitID.Model, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                }

                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
                var visit = await _visitService.GetAsync(visitID.Model).ConfigureAwait(false);

                // In preview mode the visit has already been saved and broadcast. The call then
                // returns the constant string instead of reading the stored unique id.
                if (_currentUserInfo.IsActivePreview)
                {
                    return ResultModel<string>.SuccessModelResult("000000");
                }

                return ResultModel<string>.SuccessModelResult(visit.Model.VisitorUniqueID);
            }

            // A failed external save is reported as AceApiError with its first error text. Nothing
            // is written to the store.
            return ResultModel<string>.FailureModelResult(
                ErrorCode.AceApiError,
                modelEdit.Errors.FirstOrDefault());
        }

        /// <summary>
        /// Uploads the optional photo and signature and copies back each file's path and id. A
        /// failed upload leaves those fields unset without failing the registration. New visits
        /// also get a visitor class chosen here.
        /// </summary>
        private async Task FillSelfRegistration(VisitSelfRegistration model)
        {
            if (model.Photo != null)
            {
                var photo = await _fileService.SaveFileAsync(model.Photo).ConfigureAwait(false);

                if (photo.ResultCode == ResultCode.Success)
                {
                    model.PhotoPath = photo.Model.FileValue;
                    model.PhotoID = photo.Model.FileID;
                }
            }

            if (model.Signature != null)
            {
                var signature = await _fileService.SaveFileAsync(model.Signature).ConfigureAwait(false);

                if (signature.ResultCode == ResultCode.Success)
                {
                    model.SignaturePath = signature.Model.FileValue;
                    model.SignatureID = signature.Model.FileID;
                }
            }

            if (model.VisitID == null)
            {
                var visitorClasses = await _aceService.GetVisitorClassesAsync().ConfigureAwait(false);

                // OrderByDescending on a bool puts true first, so the first non-customer class
                // whose DisplayText is exactly "Visitor" wins. If there is none, the first class
                // in service order is used, and an empty list gives the default PersClassID. For
                // example, [Guest, Visitor] picks Visitor.
                model.VisitorClassID = visitorClasses.Model
                    .OrderByDescending(v =>
                        !(v.IsCustomerClass) &&
                        (v.DisplayText == "Visitor"))
                    .Select(v => v.PersClassID)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Attaches signed document ids to a visit before it is stored, for the terms of use and
        /// for the NDA, when the role's settings enable them. Each document reuses the visitor's
        /// earlier signed copy if one exists, or copies the current document with an expiry date.
        /// </summary>
        private async Task FillLegalDocument(
            VisitEditFromACE model,
            Dictionary<string, ConfigurationSystemByGroup> fieldAccess,
            Guid? signatureID)
        {
            if (signatureID != null)
            {
                // Replaces any signature list on the model with just the new signature.
                model.Visit.SignatureIDs = new List<Guid>() { signatureID.Value };
            }

            // The "DefaultDocumentExpPeriodDays" key must exist and hold an integer in the current
            // culture. Otherwise the indexer or int.Parse throws, and the exception escapes
            // SelfRegistration.
            var defaultDocumentExpPeriodDays = int.Parse(fieldAccess["DefaultDocumentExpPeriodDays"].Value, CultureInfo.CurrentCulture);

            if (fieldAccess.HaveAccessToField("PersonalDataAcceptTermsOfUse"))
            {
                var actualLegalDocument = await _configurationService
                    .GetLegalDocumentAsync(LegalDocumentTypeEnum.TermsOfUse, true)
                    .ConfigureAwait(false);

                if (actualLegalDocument.ResultCode == ResultCode.Success && !actualLegalDocument.IsNotFound)
                {
                    var signedLegalDocument = await _visitService
                                                    .CheckSignedLegalDocumentAsync(model.Visit.VisitorUniqueID, actualLegalDocument.Model.FileID)
                                                    .ConfigureAwait(false);

                    if (signedLegalDocument.ResultCode == ResultCode.Success)
                    {
                        // CheckSignedLegalDocumentAsync returns the id of a copy this visitor
                        // already signed. Reusing it avoids making a new copy on every
                        // registration.
                        if (signedLegalDocument.Model.HasValue)
                        {
                            model.Visit.TermsOfUsesIDs = new List<Guid>() { signedLegalDocument.Model.Value };
                        }
                        else
                        {
                            // A positive setting sets the due date that many days from now. Zero
                            // or a negative value falls back to one year. For example, 30 gives
                            // now + 30 days and 0 gives now + 1 year.
                            var actualDocumentDueDate = defaultDocumentExpPeriodDays > 0
                                                ? DateTimeOffset.UtcNow.AddDays(defaultDocumentExpPeriodDays)
                                                : DateTimeOffset.UtcNow.AddYears(1);
                            var copyResult = await _fileService.CopyLegalDocumentAsync(actualLegalDocument.Model, actualDocumentDueDate)
                                                               .ConfigureAwait(false);

                            if (copyResult.ResultCode == ResultCode.Success)
                            {
                                model.Visit.TermsOfUsesIDs = new List<Guid>() { copyResult.Model.FileID };
                            }
                        }
                    }
                }
            }

            if (fieldAccess.HaveAccessToField("VisitorNDADialogEnabled"))
            {
                var actualLegalDocument = await _configurationService
                    .GetLegalDocumentAsync(LegalDocumentTypeEnum.NonDisclosureAgreement, true)
                    .ConfigureAwait(false);

                if (actualLegalDocument.ResultCode == ResultCode.Success && !actualLegalDocument.IsNotFound)
                {
                    var signedLegalDocument = await _visitService
                                                    .CheckSignedLegalDocumentAsync(model.Visit.VisitorUniqueID, actualLegalDocument.Model.FileID)
                                                    .ConfigureAwait(false);

                    if (signedLegalDocument.ResultCode == ResultCode.Success)
                    {
                        if (signedLegalDocument.Model.HasValue)
                        {
                            model.Visit.NonDisclosureAgreementsIDs = new List<Guid>() { signedLegalDocument.Model.Value };
                        }
                        else
                        {
                            // Unlike the terms of use, a new NDA copy is made only when a
                            // signature was uploaded. Because the NDA block comes last, this
                            // return only skips the NDA step.
                            if (signatureID == null)
                            {
                                return;
                            }

                            var actualDocumentDueDate = defaultDocumentExpPeriodDays > 0
                                                ? DateTimeOffset.UtcNow.AddDays(defaultDocumentExpPeriodDays)
                                                : DateTimeOffset.UtcNow.AddYears(1);
                            var copyResult = await _fileService.CopyLegalDocumentAsync(actualLegalDocument.Model, actualDocumentDueDate)
                                                               .ConfigureAwait(false);

                            if (copyResult.ResultCode == ResultCode.Success)
                            {
                                model.Visit.NonDisclosureAgreementsIDs = new List<Guid>() { copyResult.Model.FileID };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new visit (VisitID null) or updates an existing one. The order is: duplicate
        /// and two-active-visit checks, save to the external system, save to the store, apply any
        /// approval change, reassign cards, sync the blacklist, record the update date, broadcast,
        /// and send the queued emails.
        /// </summary>
        [HttpPost("Edit")]
        public async Task<ResultModel<Guid>> Edit([FromBody] VisitEdit model)
        {
            if (model == null)
            {
                return ResultModel<Guid>.FailureModelResult(ErrorCode.ArgumentIsNull);
            }

            _logger.LogInformation($"[Custom] Create/Edit visit. VisitId: {model.VisitID}. Cards: {string.Join(", ", model.Cards.Select(s => s.CardNumber))} ACEUserID: {_currentUserInfo.ACEUserID}");
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<Guid>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            // A host always becomes the host person of the visit they edit, whatever the request
            // says.
            if (_currentUserInfo.UserRole == UserRoleEnum.Host)
            {
                model.ACEHostPersonID = _currentUserInfo.ACEPersonID;
            }

            var checkDuplicates = await _visitService
                .CheckDuplicatesAsync(model)
                .ConfigureAwait(false);

            // Builds one localized message from all duplicates, using the resource that matches
            // which dates each duplicate has. A duplicate with neither date adds nothing, so the
            // message can be empty.
            if (checkDuplicates.ResultCode != ResultCode.Success)
            {
                var message = "";
                foreach (var duplicate in checkDuplicates.Model.Duplicates)
                {
                    if (duplicate.ExpArrival != null && duplicate.ExpDeparture != null)
                    {
                        message += ResourceByName("Error_DuplicateVisitExpArrivalExpDeparture",
                            duplicate.ExpArrival,
                            duplicate.ExpDeparture);
                    }
                    else if (duplicate.ExpArrival != null)
                    {
                        message += ResourceByName("Error_DuplicateVisitExpArrival",
                            duplicate.ExpArrival);
                    }
                    else if (duplicate.ExpDeparture != null)
                    {
                        message += ResourceByName("Error_DuplicateVisitExpDeparture",
                            duplicate.ExpDeparture);
                    }
                }

                return ResultModel<Guid>.FailureModelResult(ErrorCode.DuplicateVisit, message);
            }

            var activeVisitID = checkDuplicates.Model?.Visitor?.ActiveVisitID;
            var nearestVisitID = checkDuplicates.Model?.Visitor?.NearestVisitID;
            // Another visit of this visitor is active. The edit is still allowed if it gives no
            // cards: no permanent cards, and no temporary cards while approving. For example,
            // temporary cards with Waiting status pass, but temporary cards with Approve fail.
            if (activeVisitID != null && activeVisitID != model.VisitID)
            {
                if (model.Cards.Any() ||
                    (model.TempCards.Any() && model.StatusApproveID == (int)StatusApproveEnum.Approve))
                {
                    return ResultModel<Guid>.FailureModelResult(ErrorCode.TwoActiveVisit);
                }
            }

            // These hold the stored visit's state before the edit. Despite its name,
            // visitIdCheckBlack holds the stored PhotoID. For a new visit all of them stay null or
            // empty.
            Guid? visitIdCheckBlack = null;
            int? statusApproveCheckBlack = null;
            List<VisitCard> cardsCheckBlack = new(),
                            cardsTempCheckBlack = new();
            ResultModel<VisitFull> oldData = null;

            if (model.VisitID != null)
            {
                var visitShort = await _visitService.GetAsync(model.VisitID.Value).ConfigureAwait(false);
                // A missing visit, a read-only visit, and another host's visit all produce the
                // same ItemNotFound, with IsNotFound set.
                if (visitShort.IsNotFound ||
                    (visitShort.Model.IsReadonly) ||
                    (_currentUserInfo.UserRole == UserRoleEnum.Host && visitShort.Model.ACEHostPersonID != _currentUserInfo.ACEPersonID))
                {
                    var notFound = ResultModel<Guid>.FailureModelResult(ErrorCode.ItemNotFound);
                    notFound.IsNotFound = true;
                    return notFound;
                }

                // The external visitor id is taken from the stored visit, so the request cannot
                // repoint the visit to another visitor.
                model.ACEVisitorID = visitShort.Model.ACEVisitorID;
                oldData = visitShort;
                visitIdCheckBlack = visitShort.Model.PhotoID;
                statusApproveCheckBlack = visitShort.Model.StatusApproveID;
                cardsCheckBlack = visitShort.Model.Cards.ToList();
                // These are the temporary cards to release: stored temporary cards whose CodeData
                // appears in neither the new temporary list nor the new card list. For example,
                // stored {A, B}, requested temporary {B} and no cards gives {A}.
                cardsTempCheckBlack = visitShort.Model.TempCards
                    .Where(tc => !model.TempCards.Any(mtc => mtc.CodeData == tc.CodeData)
                                 && !model.Cards.Any(mc => mc.CodeData == tc.CodeData))
                    .ToList();
                // When the request clears check-in-without-card, the skip flag is set. After a
                // successful card reassignment, that flag makes SetCheckInWithoutCard run even if
                // the role lacks the field.
                if (visitShort.Model.IsCheckInWithoutCard == true && model.IsCheckInWithoutCard == false)
                {
                    model.SkipSettingVisitCheckInWithoutCard = true;
                }
            }

            // The file is looked up only when the photo changed. For a new visit the stored
            // PhotoID is null, so any photo is looked up, and a null FileValue keeps the posted
            // path.
            if (model.PhotoID != null && visitIdCheckBlack != model.PhotoID)
            {
                var result = await _fileService.GetAsync(model.PhotoID.Value).ConfigureAwait(false);

                if (result.Model.FileValue != null)
                {
                    model.PhotoPath = result.Model.FileValue;
                }
            }

            var fieldAccess = await _configurationService
                .GetConfigurationSystemByRoleAsync(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID)
                .ConfigureAwait(false);

            // isActualVisit adds one case to SelfRegistration's rule: with no active visit, giving
            // cards also makes the visit the actual one. For example, Active = null, Nearest = N,
            // VisitID = V with one card gives true.
            var isActualVisit = (activeVisitID != null && model.VisitID == activeVisitID)
                                || (activeVisitID == null && nearestVisitID != null && nearestVisitID == model.VisitID)
                                || (activeVisitID == null && model.Cards.Any())
                                || (activeVisitID == null && nearestVisitID == null);

            // The second flag is true when the stored visit already had permanent cards. For a new
            // visit it is always false.
            var modelEdit = await _aceService
                .SaveVisitAsync(model, cardsCheckBlack.Any(), isActualVisit,  fieldAccess.Model, _currentUserInfo.ACEUserID)
                .ConfigureAwait(false);

            if (modelEdit.ResultCode == ResultCode.Success)
            {
                var visitID = await _visitService.EditAsync(modelEdit.Model, _currentUserInfo.ACEUserID, fieldAccess.Model).ConfigureAwait(false);
                if (visitID.IsNotFound)
                {
                    return visitID;
                }

                // Preview mode stops right after the store save. Approval, cards, blacklist, the
                // update date, the broadcast and emails are all skipped.
                if (_currentUserInfo.IsActivePreview)
                {
                    return visitID;
                }

                // An approval change is applied only for a non-Waiting status that differs from
                // the stored one. A new visit has no stored status, so any non-Waiting status
                // triggers it.
                if (model.StatusApproveID != null &&
                    model.StatusApproveID != (int)StatusApproveEnum.Waiting &&
                    statusApproveCheckBlack != model.StatusApproveID &&
                    visitID.ResultCode == ResultCode.Success)
                {
                    await _visitService
                        .ApproveDenyAsync(visitID.Model, model.StatusApproveID == (int)StatusApproveEnum.Approve, _currentUserInfo.ACEUserID);
                }

                // Email types are queued here and sent only after all card and blacklist work has
                // finished.
                var emailTypeForSend = new List<EmailTemplateTypeEnum>();

                #region Assignment and remove cards

                // Card work needs a successful store save, an external visitor id, and the
                // CanAssignmentCard field. Without that field, card changes in the request are not
                // applied.
                if (visitID.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(modelEdit.Model.ACEVisitorID))
                {
                    if (fieldAccess.Model.HaveAccessToField("CanAssignmentCard"))
                    {
                        // The external reassignment gets the new cards, the previous cards, the
                        // temporary cards to release, and the default duration. The store then
                        // mirrors what it returns.
                        var cardAssignment = await _aceService
                            .ReAssignmentCardsAsync(
                                modelEdit.Model.ACEVisitorID,
                                model.Cards.ToList(),
                                cardsCheckBlack,
                                cardsTempCheckBlack,
                                fieldAccess.Model["DefaultVisitDuration"],
                                _currentUserInfo.ACEUserID).ConfigureAwait(false);

                        if (cardAssignment.ResultCode == ResultCode.Success)
                        {
                            var visit = await _visitService
                                .ReAssignmentCardsAsync(visitID.Model, cardAssignment.Model, _currentUserInfo.ACEUserID)
                                .ConfigureAwait(false);
                            if (model.SentEmailToHostAboutCheckIn)
                            {
                                // For a new visit oldData is null, so the comparison runs against
                                // no previous state.
                                if (_visitService.ShouldSendEmailToHostAboutCheckin(oldData?.Model, visit?.Model))
                                {
                                    emailTypeForSend.Add(EmailTemplateTypeEnum.InformHostAboutCheckin);
                                }
                            }

                            if (fieldAccess.Model.HaveAccessToField("VisitCheckInWithoutCard") || model.SkipSettingVisitCheckInWithoutCard)
                            {
                                visit = await _visitService.SetCheckInWithoutCard(visitID.Model, _currentUserInfo.ACEUserID)
                                    .ConfigureAwait(false);
                            }

                            // Approving moves temporary cards out of the store after the permanent
                            // ones are set.
                            if (model.StatusApproveID == (int)StatusApproveEnum.Approve)
                            {
                                await _visitService.RemoveTempCards(visitID.Model, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                            }

                            // Mobile access is updated with the temporary cards from the request,
                            // using the visit id from the store's returned model.
                            await _mobileAccessService.ReAssignmentCardsAsync(visit.Model.VisitID, null, model.TempCards.ToList()).ConfigureAwait(false);
                            // The blacklist is synced only when this visit is the active one or no
                            // visit is active. A lockout is applied if the visit is blacklisted,
                            // or if the visitor is blacklisted and has no active visit. Otherwise
                            // any lockout is removed.
                            if (visit.Model.ActiveVisitID == visit.Model.VisitID || visit.Model.ActiveVisitID == null)
                            {
                                if ((visit.Model.IsBlacklistVisitor && visit.Model.ActiveVisitID == null) || visit.Model.IsBlacklist)
                                {
                                    var resultBlacklist = await _aceService.ToBlacklistAsync(visit.Model, visit.Model.BlacklistReason, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                                    if (!string.IsNullOrEmpty(resultBlacklist.Model)
                                        && resultBlacklist.Model != visit.Model.ACELockoutID)
                                    {
                                        await _visitService.SaveACELockoutAsync(visit.Model.VisitorID, resultBlacklist.Model);
                                    }
                                }
                                else
                                {
                                    await _aceService.RemoveBlacklistAsync(visit.Model, true, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                                }
                            }
                        }
                        else
                        {
                            // When reassignment fails, the visit stays saved in both systems. The
                            // call returns early, so the update date, broadcast and emails are
                            // skipped.
                            return ResultModel<Guid>.FailureModelResult(ErrorCode.AMS_NOT_AssignmentCards);
                        }
                    }
                }

                #endregion

                #region Update ACE Visitor

                // Copies the external visitor's last-update date into the store so both sides
                // agree after the edit.
                if (visitID.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(modelEdit.Model.ACEVisitorID))
                {
                    var dateUpdate = await _aceService.GetVisitorDateUpdateAsync(modelEdit.Model.ACEVisitorID).ConfigureAwait(false);
                    await _visitService.SaveACEUpdateDateAsync(modelEdit.Model.ACEVisitorID, dateUpdate.Model);
                }

                #endregion

                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

                if (model.SentEmailInvitationToVisitor)
                {
                    emailTypeForSend.Add(EmailTemplateTypeEnum.InviteVisitor);
                }

                if (emailTypeForSend.Count > 0)
                {
                    // Email contents come from the data returned by the external save, not from
                    // the request. If that data is missing, no email is sent.
                    var visitInfo = modelEdit.Model?.Visit;
                    if (visitInfo != null)
                    {
                        var culture = GetLanguage();
                        var dateTimeFormat = _configurationService.GetDateTimeTemplate(fieldAccess.Model, culture);
                        foreach (var emailType in emailTypeForSend)
                        {
                            // The check-in notice goes to the host's email and the invitation to
                            // the visitor's email. Each one is sent once, in queue order.
                            var resultEmailInvitation = await _emailTemplateService
                                .SendEmailByTemplateOption(
                                    emailType == EmailTemplateTypeEnum.InformHostAboutCheckin
                                        ? modelEdit.Model.HostEmail
                                        : visitInfo.Email,
                                    culture,
                                    new EmailUserTemplate
                                    {
                                        FirstName = visitInfo.FirstName,
                                        LastName = visitInfo.LastName,
                                        CompanyName = visitInfo.CompanyName,
                                        UniqueID = visitInfo.VisitorUniqueID,
                                        HostFirstName = modelEdit.Model.HostFirstName,
                                        HostLastName = modelEdit.Model.HostLastName,
                                        HostEmail = modelEdit.Model.HostEmail,
                                        ExpArrivalDate = visitInfo.ExpArrival,
                                        ExpDepartureDate = visitInfo.ExpDeparture,
                                        ArrivalDate = visitInfo.Arrival,
                                        EmailTemplateType = emailType,
                                        Location = visitInfo.Location,
                                        LocalizedParameters = GetEmailTemplateLocalizedParameters(),
                                        IsAttachedICalendarFile =
                                            fieldAccess.Model.HaveAccessToField("EmailTemplateAttachCalendar")
                                    }, dateTimeFormat).ConfigureAwait(false);

                            if (resultEmailInvitation != null && resultEmailInvitation.ResultCode == ResultCode.Failure)
                            {
                                AddErrorsFromEmailResult(visitID, resultEmailInvitation);
                            }
                        }
                    }
                }

                return visitID;
            }

            return ResultModel<Guid>.FailureModelResult(modelEdit.ErrorCode, modelEdit.Errors, false);
        }

        /// <summary>
        /// Turns a failed email into a warning on an otherwise successful result. The error code is
        /// overwritten and the errors are appended, so after several failures the last email's code
        /// wins. For example, ["a"] plus ["b"] gives ["a", "b"].
        /// </summary>
        private void AddErrorsFromEmailResult(ResultModel<Guid> status, ResultModel emailSendResult)
        {
            status.IsWarning = true;
            status.ErrorCode = emailSendResult.ErrorCode;
            if (emailSendResult.Errors != null)
            {
                status.Errors ??= new List<string>();
                status.Errors = status.Errors.Concat(emailSendResult.Errors).ToList();
            }
        }

        [HttpGet("{visitId}")]
        public async Task<ResultModel<VisitFull>> Get(Guid visitId)
        {
            _logger.LogInformation($"[Custom] Open visit. visitId: {visitId} ACEUserID: {_currentUserInfo.ACEUserID}");
            var result = await _visitService.GetAsync(visitId).ConfigureAwait(false);

            // A missing visit and another host's visit give the same answer: a success result with
            // a null model, the ItemNotFound code, and IsNotFound set.
            if (result.IsNotFound || (_currentUserInfo.UserRole == UserRoleEnum.Host &&
                                      result.Model.ACEHostPersonID != _currentUserInfo.ACEPersonID))
            {
                result = ResultModel<VisitFull>
                    .SuccessModelResult(null, ErrorCode.ItemNotFound);
                result.IsNotFound = true;
                return result;
            }

            return result;
        }

        [HttpGet("GetVisitorByUniqueId")]
        [AllowAnonymous]
        public async Task<ResultModel<VisitFull>> GetVisitorByUniqueId(string uniqueID, string aceVisitorId, bool findNext)
        {
            _logger.LogInformation($"[Custom] Try to found old visitor. UniqueID: {uniqueID}. AceVisitorId {aceVisitorId}. ACEUserID: {_currentUserInfo.ACEUserID}");
            // Not-found answers here are success results with a null model and IsNotFound set, not
            // failures.
            var notFound = ResultModel<VisitFull>.SuccessModelResult(null);
            notFound.IsNotFound = true;
            // Anonymous callers (self-registration) find a visitor only by the unique id of the
            // invitation; a lookup by the ACE visitor id alone needs a signed-in user.
            if (string.IsNullOrEmpty(uniqueID) && (string.IsNullOrEmpty(aceVisitorId) || !_currentUserInfo.IsAuthorized))
            {
                return notFound;
            }

            AceVisitor data = null;
            // A unique id is looked up with a limit of one. If found, that visitor's external id
            // replaces any aceVisitorId the caller passed.
            if (!string.IsNullOrEmpty(uniqueID))
            {
                var aceVisitors = await _visitService
                    .GetVisitorsAsync(null, uniqueID, 1)
                    .ConfigureAwait(false);

                if (aceVisitors.ResultCode != ResultCode.Success ||
                    aceVisitors.Model == null ||
                    !aceVisitors.Model.Any())
                {
                    return notFound;
                }

                data = aceVisitors.Model.First();
                aceVisitorId = data.ACEVisitorID;
            }

            // The external record becomes the data source. It keeps the caller's unique id when
            // one was given, since the external record may not carry it.
            if (!string.IsNullOrEmpty(aceVisitorId))
            {
                var result = await _aceService
                    .GetVisitorAsync(aceVisitorId)
                    .ConfigureAwait(false);

                if (result.ResultCode != ResultCode.Success)
                {
                    if (result.IsNotFound)
                    {
                        return ResultModel<VisitFull>.FailureModelResult(ErrorCode.AceApiVisitorIdNotFound);
                    }

                    return ResultModel<VisitFull>.FailureModelResult(
                        ErrorCode.AceApiError,
                        result.Errors.FirstOrDefault());
                }

                data = result.Model;
                if (!string.IsNullOrEmpty(uniqueID))
                {
                    data.VisitorUniqueID = uniqueID;
                }
            }

            // findNext asks for the visitor's next visit instead of the current one. Both start
            // from the same visitor data.
            var visitor = findNext
                ? await _visitService.GetNextVisitAsync(data).ConfigureAwait(false)
                : await _visitService.GetVisitorAsync(data).ConfigureAwait(false);

            if (visitor.ResultCode == ResultCode.Success)
            {
                // Only the NDA is checked here. NdaSigned is set when the visitor already signed
                // the current document and is left unchanged otherwise.
                var actualNdaDocument = await _configurationService
                    .GetLegalDocumentAsync(LegalDocumentTypeEnum.NonDisclosureAgreement, false)
                    .ConfigureAwait(false);
                
                if (actualNdaDocument.ResultCode == ResultCode.Success && !actualNdaDocument.IsNotFound)
                {
                    var signedNdaLegalDocument = await _visitService
                                                    .CheckSignedLegalDocumentAsync(visitor.Model.VisitorUniqueID, actualNdaDocument.Model.FileID)
                                                    .ConfigureAwait(false); 
                    if (signedNdaLegalDocument.Model.HasValue)
                    {
                        visitor.Model.NdaSigned = true;
                    }
                }

                // A photo on the external record overwrites the stored photo file, and the model
                // is pointed at the result.
                if (data.Photo != null)
                {
                    visitor.Model.Photo = (await _fileService.UpdateFileAsync(data.Photo, visitor.Model.Photo).ConfigureAwait(false)).Model;
                }

                return visitor;
            }

            return notFound;
        }

        [HttpPost("GetByVisitor")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public Task<ResultModel<List<VisitShort>>> GetByVisitor([FromBody] FilterControlPrevious filter)
        {
            _logger.LogInformation($"[Custom] Get list of visits by visitor. VisitorID: {filter?.VisitorID}. ACEUserID: {_currentUserInfo.ACEUserID}");
            return _visitService.GetByVisitorAsync(filter);
        }

        /// <summary>
        /// Applies the decision in the store. On approval, any temporary cards are assigned through
        /// the full AssignmentCards flow and then removed. The assignment's own result is
        /// discarded, so the response is always the approval result.
        /// </summary>
        [HttpPost("{visitId}/ApproveDeny")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> ApproveDeny(Guid visitId, [FromBody] bool isApprove)
        {
            _logger.LogInformation($"[Custom] Approve/Deny visit. VisitId: {visitId}. IsApprove {isApprove} ACEUserID: {_currentUserInfo.ACEUserID}");
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel.FailureResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            var visit = await _visitService.ApproveDenyAsync(visitId, isApprove, _currentUserInfo.ACEUserID);

            if (isApprove && visit.Model.TempCards.Any())
            {
                await AssignmentCards(visitId, visit.Model.TempCards.ToList());
                await _visitService.RemoveTempCards(visitId, _currentUserInfo.ACEUserID);
            }

            await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

            return visit;
        }

        [HttpPost("{visitId}/ToBlacklist")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> ToBlacklist(Guid visitId, [FromBody] string reason)
        {
            _logger.LogInformation($"[Custom] Add to blacklist visit. VisitId: {visitId}. ACEUserID: {_currentUserInfo.ACEUserID}");

            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<IList<Person>>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            // The blacklisting person is built from the current user, with ACEPersonID filled from
            // the user's external user id.
            var result = await _visitService
                .ToBlacklistAsync(visitId, reason, new Person { FirstName = _currentUserInfo.FirstName, LastName = _currentUserInfo.LastName, ACEPersonID = _currentUserInfo.ACEUserID })
                .ConfigureAwait(false);

            if (result.ResultCode == ResultCode.Success)
            {
                // The external lockout is applied only for a visit linked to an external visitor
                // whose stored state is now blacklisted. An external failure is returned even
                // though the store already holds the blacklist.
                if (!string.IsNullOrEmpty(result.Model.ACEVisitorID) && result.Model.IsBlacklist)
                {
                    var lockoutId = await _aceService.ToBlacklistAsync(result.Model, reason, _currentUserInfo.ACEUserID).ConfigureAwait(false);

                    if (lockoutId.ResultCode != ResultCode.Success)
                    {
                        return lockoutId;
                    }


                    if (!string.IsNullOrEmpty(lockoutId.Model))
                    {
                        await _visitService.SaveACELockoutAsync(result.Model.VisitorID, lockoutId.Model);
                    }
                }

                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
            }
            else
            {
                return result;
            }

            // Success returns the acting user's full name. For example, FirstName "Ann" and
            // LastName "Lee" give "Ann Lee".
            return ResultModel<string>.SuccessModelResult(_currentUserInfo.FirstName + " " + _currentUserInfo.LastName);
        }

        [HttpPost("{visitId}/RemoveBlacklist")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> RemoveBlacklist(Guid visitId, bool isExempt)
        {
            _logger.LogInformation($"[Custom] Remove from blacklist visit. VisitId: {visitId}. Is exempt {isExempt} ACEUserID: {_currentUserInfo.ACEUserID}");

            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<IList<Person>>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            // The store is updated first, then the external system with the same exemption flag.
            // An external failure is returned, and the store change stays in place.
            var result = await _visitService.RemoveBlacklistAsync(visitId, isExempt, _currentUserInfo.ACEUserID).ConfigureAwait(false);

            if (result.ResultCode == ResultCode.Success)
            {
                if (!string.IsNullOrEmpty(result.Model.ACEVisitorID))
                {
                    var resultAce = await _aceService.RemoveBlacklistAsync(result.Model, isExempt, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                    if (resultAce.ResultCode != ResultCode.Success)
                    {
                        return resultAce;
                    }
                }

                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
            }

            return result;
        }

        [HttpPost("{visitId}/HideInfoMessage")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> HideInfoMessage(Guid visitId, [FromBody] int infoMessageTypeID)
        {
            _logger.LogInformation($"[Custom] Hide informational message from visit . VisitId: {visitId}. MessageTypeID {infoMessageTypeID} ACEUserID: {_currentUserInfo.ACEUserID}");

            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<IList<Person>>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            // The broadcast is sent only when the store accepted the change.
            var result = await _visitService.HideInfoMessage(visitId, infoMessageTypeID, _currentUserInfo.ACEUserID).ConfigureAwait(false);

            if (result.ResultCode == ResultCode.Success)
            {
                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);
            }

            return result;
        }

        /// <summary>
        /// Deletes many visits. Visits that are already deleted, retention-processed or currently
        /// active are dropped. Visits whose external card release fails are also dropped. The
        /// response reports how many of the requested ids were deleted.
        /// </summary>
        [HttpPost("BulkDelete")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> BulkDelete([FromBody] List<Guid> visitIds)
        {
            _logger.LogInformation($"[Custom] Delete visits. VisitIds: {String.Join(',', visitIds)}. ACEUserID: {_currentUserInfo.ACEUserID}");
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel.FailureResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            var visitsForDeleteResult = await _visitService
                .GetListAsync(visitIds)
                .ConfigureAwait(false);

            if (visitsForDeleteResult.ResultCode != ResultCode.Success)
            {
                return ResultModel
                    .FailureResult(visitsForDeleteResult.ErrorCode, visitsForDeleteResult.Errors, false);
            }

            List<VisitShort> visits = visitsForDeleteResult.Model;

            // None of the requested ids matched a visit.
            if (visits.Count == 0)
            {
                return ResultModel
                    .FailureResult(ErrorCode.BulkDeleteNotFound);
            }

            // The loop runs backwards because it removes items from the same list. Removing the
            // current element then shifts only entries that have already been visited.
            for (int i = visits.Count - 1; i >= 0; i--)
            {
                var visit = visits[i];
                if (visit.IsDelete || visit.WasAppliedRetentionPolicy || visit.ActiveVisitID == visit.VisitID)
                {
                    visits.Remove(visit);
                    continue;
                }

                if (!visit.Cards.Any() && !visit.TempCards.Any())
                {
                    continue;
                }
                else
                {
                    // Permanent and temporary cards are released together, then temporary cards
                    // are removed. Only a failed release keeps the visit from being deleted, since
                    // the temporary-card removal result is not checked.
                    var cards = visit.Cards.ToList();
                    cards.AddRange(visit.TempCards);
                    var aceDeleteResult = await _aceService
                        .DeassignmentCardsAsync(cards, "", _currentUserInfo.ACEUserID);

                    await _aceService
                        .RemoveTempCardsAsync(visit.TempCards.ToList(), _currentUserInfo.ACEUserID);

                    if (aceDeleteResult.ResultCode != ResultCode.Success)
                    {
                        visits.Remove(visit);
                    }
                }
            }

            if (visits.Count > 0)
            {
                var deleteResult = await _visitService
                    .BulkDeleteAsync(visits.Select(s => s.VisitID).Cast<Guid>().ToList(), _currentUserInfo.ACEUserID)
                    .ConfigureAwait(false);

                if (deleteResult.ResultCode != ResultCode.Success)
                {
                    return deleteResult;
                }
            }

            // There were ids to delete but every visit was filtered out.
            if (visitIds.Count > 0 && visits.Count == 0)
            {
                return ResultModel
                    .FailureResult(ErrorCode.BulkDeleteUnable);
            }

            await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

            // A partial delete is a success with a warning code, and Errors carries the counts.
            // For example, 3 deleted of 5 requested gives ["3", "5"]. Ids that matched no visit
            // also make the counts differ.
            if (visitIds.Count != visits.Count)
            {
                return ResultModel.SuccessResult(ErrorCode.BulkDeleteWarning)
                                    .Also(res => res.Errors = new List<string> { visits.Count.ToString(), visitIds.Count.ToString() });
            }
            else
            {
                return ResultModel.SuccessResult(ErrorCode.BulkDeleteSuccessful)
                                    .Also(res => res.Errors = new List<string> { visits.Count.ToString() });
            }
        }

        [HttpGet("{visitId}/Delete")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> Delete(Guid visitId)
        {
            _logger.LogInformation($"[Custom] Delete visit. VisitId: {visitId}. ACEUserID: {_currentUserInfo.ACEUserID}");
            var visit = await _visitService.GetAsync(visitId).ConfigureAwait(false);
            // Missing, read-only and currently active visits all report ItemNotFound, so an active
            // visit cannot be deleted here.
            if (visit.IsNotFound || visit.Model.IsReadonly || visit.Model.ActiveVisitID == visitId)
            {
                var notFound = ResultModel.FailureResult(ErrorCode.ItemNotFound);
                notFound.IsNotFound = true;
                return notFound;
            }

            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<IList<Person>>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            var result = await _visitService.DeleteAsync(visitId, _currentUserInfo.ACEUserID).ConfigureAwait(false);

            // Cards are released externally only after the store deletion succeeds, then mobile
            // access is updated for the visit. The broadcast below is sent whether or not the
            // deletion succeeded.
            if (result.ResultCode == ResultCode.Success)
            {
                if (visit.Model.Cards.Any() || visit.Model.TempCards.Any())
                {
                    var cards = visit.Model.Cards.ToList();
                    cards.AddRange(visit.Model.TempCards);
                    await _aceService.DeassignmentCardsAsync(cards, "", _currentUserInfo.ACEUserID);
                    await _aceService.RemoveTempCardsAsync(visit.Model.TempCards.ToList(), _currentUserInfo.ACEUserID);
                    await  _mobileAccessService.ReAssignmentCardsAsync(visit.Model.VisitID);
                }
            }

            await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

            return result;
        }

        [HttpPost("DeleteVisitor")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<ResultModel> DeleteVisitor([FromBody] Guid visitorId)
        {
            _logger.LogInformation($"[Custom] Delete visitor. visitorId: {visitorId}. ACEUserID: {_currentUserInfo.ACEUserID}");

            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel.FailureResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            var visitorDeleteResult = await _visitService.DeleteVisitorAsync(visitorId, _currentUserInfo.ACEUserID).ConfigureAwait(false);

            if (visitorDeleteResult.IsNotFound)
            {
                var notFound = ResultModel.FailureResult(visitorDeleteResult.ErrorCode, visitorDeleteResult.Errors, false);
                notFound.IsNotFound = true;
                return notFound;
            }

            // The store deletion returns the external visitor id. When it is present, the visitor
            // is deleted externally and mobile access is updated by visitor id.
            if (visitorDeleteResult.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(visitorDeleteResult.Model.AceVisitorId))
            {
                await _aceService.DeleteVisitorAsync(visitorDeleteResult.Model, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                await _mobileAccessService.ReAssignmentCardsAsync(visitorId: visitorId).ConfigureAwait(false);
            }

            // Any failure other than not-found collapses to AnError, and the store's own error
            // details are dropped.
            var result = visitorDeleteResult.ResultCode == ResultCode.Success ? ResultModel.SuccessResult() : ResultModel.FailureResult(ErrorCode.AnError);

            await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

            return result;
        }

        [HttpGet("Dashboard")]
        public async Task<ResultModel<DashboardSummary>> Dashboard()
        {
            var fieldAccessResult = await _configurationService.GetConfigurationSystemByRoleAsync(
                _currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID)
                .ConfigureAwait(false);

            // Capacity stays 0 when settings cannot be read. When they can, "BuildingCapacity"
            // must exist and parse as an integer in the current culture, or an exception is
            // thrown.
            var buildingCapacity = 0;
            if (fieldAccessResult.ResultCode == ResultCode.Success)
            {
                buildingCapacity = int.Parse(fieldAccessResult.Model["BuildingCapacity"].Value, CultureInfo.CurrentCulture);
            }

            return await _visitService.DashboardAsync(buildingCapacity).ConfigureAwait(false);
        }

        [HttpPost("Export")]
        [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist)]
        public async Task<FileStreamResult> Export([FromBody] ExportControlVisitRequest request, CancellationToken cancellationToken)
        {
            _logger.LogInformation($"[Custom] Export visits. ACEUserID: {_currentUserInfo.ACEUserID}");
            // request.Offset is in minutes. For example, 120 shifts the file timestamp to UTC+2.
            // The "hh" format is the 12-hour clock, so morning and evening exports share
            // timestamps.
            var offset = new TimeSpan(0, request.Offset, 0);
            var currentDateTime = DateTimeOffset.Now.ToOffset(offset).ToString("yyyyMMdd-hhmmss");
            // Any export type other than ExportToExcel is named .csv. The generic binary MIME type
            // is used for both.
            var extension = request.ExportType == ExportEnum.ExportToExcel ? "xlsx" : "csv";
            var fileName = $"visitormanagement-{currentDateTime}.{extension}";
            var mimeType = "application/octet-stream";

            CultureInfo currentCulture = GetLanguage();
            var fieldAccessResult = await _configurationService.GetConfigurationSystemByRoleAsync(
                                                                _currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID);

            var dateTimeFormat = _configurationService.GetDateTimeTemplate(fieldAccessResult.Model, currentCulture);

            // The export stream is created by the store service and handed to FileStreamResult,
            // which writes it to the response and disposes it.
            return new FileStreamResult(
                _visitService.ExportVisits(request.Filter,
                    fieldAccessResult.Model,
                    dateTimeFormat,
                    currentCulture,
                    request.Offset,
                    typeof(Resources),
                    request.ExportType,
                    cancellationToken),
                mimeType)
            {
                FileDownloadName = fileName
            };
        }
    }
}
