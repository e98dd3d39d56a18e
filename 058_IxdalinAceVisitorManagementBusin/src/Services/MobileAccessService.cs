/*
 * Links visitor-management data in the EF Core context to a mobile access backend reached through
 * the access sender, and mails invite links through the email template service. The card methods
 * read cards of CardTypeID 1 together with their visit or temp-card rows, then have the sender
 * create, query or delete invites, and fill invite emails with visit and visitor details.
 * ReAssignmentCardsAsync finds cards whose invite no longer has an active visit card, or that have
 * temp-card rows in scope, and strips them through RemoveInviteByCard, which deletes at the sender
 * before clearing and saving the stored link. The installer methods mostly pass through to the
 * sender, adding an optional invite email. The card methods catch exceptions and return failure
 * results, while the installer and availability methods let exceptions propagate.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Globalization;
using System.Linq.Expressions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    /// <summary>
    /// MobileAccessService service
    /// </summary>
    public class MobileAccessService : BaseService<MobileAccessService>, IMobileAccessService
    {
        /// <summary>
        /// Access Sender
        /// </summary>
        private IMobileAccessSender _accessSender;

        /// <summary>
        /// Email template service
        /// </summary>
        private IEmailTemplateService _emailTemplateService;

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="logger">Logger instance.</param>
        /// <param name="dbContext">DB context.</param>
        /// <param name="sender">Access sender instance.</param>
        /// <param name="emailTemplateService">Email template service instance</param>
        /// <remarks>Constructor for unit tests.</remarks>
        public MobileAccessService(ILogger<MobileAccessService> logger,
            VMContext dbContext,
            IMobileAccessSender sender,
            IEmailTemplateService emailTemplateService)
          : base(logger, dbContext)
        {
            // Both dependencies are stored as given with no null check, so a missing sender or
            // template service only surfaces when a method first calls it.
            _accessSender = sender;
            _emailTemplateService = emailTemplateService;
        }
        /// <summary>
        /// New card info
        /// </summary>
        /// <param name="aceCardID">Ace Card ID</param>
        /// <returns></returns>
        public async Task<ResultModel<CardInfo>> GetMobileAccess(string aceCardID)
        {
            // Any exception from the query is logged and returned as a GeneralException failure
            // instead of being thrown to the caller.
            try
            {
                // A card matches only if it is of CardTypeID 1 and has at least one active
                // VisitCard; with no ordering, FirstOrDefaultAsync returns an arbitrary row if
                // several cards share the ACECardID.
                var card = await dbContext.Cards
                    .Where(v => v.ACECardID == aceCardID && v.VisitCards.Any(t => t.IsActive) && v.CardTypeID == 1)
                    .FirstOrDefaultAsync();

                // A card that exists but has a null or empty MobileInvite is reported exactly like
                // a missing card, with IsNotFound set so callers can tell it apart from other
                // errors.
                if (card == null || String.IsNullOrEmpty(card.MobileInvite))
                {
                    string errorMsg = "Card " + aceCardID + " not found";
                    Logger.LogInformation(errorMsg);
                    var failureresult = ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                    failureresult.IsNotFound = true;
                    return failureresult;
                }

                // IsTempCard is not set here and keeps its default, because this lookup only
                // accepts cards reached through active visit cards.
                return ResultModel<CardInfo>.SuccessModelResult(new CardInfo
                {
                    ACECardID = card.ACECardID,
                    CardTypeID = card.CardTypeID,
                    CODEDATA = card.CODEDATA,
                    CODEDATA2 = card.CODEDATA2,
                    MobileInvite = card.MobileInvite,
                    Number = card.Number,
                    MobileEmail = card.MobileEmail
                }, ErrorCode.NoError);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
                return ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, e.Message);
            }
        }
        /// <summary>
        /// Resend MobileAccess by AceCardID
        /// </summary>s
        /// <param name="aceCardID">card acecardid</param>
        /// <param name="cultureInfo">culture info</param>
        /// <param name="parameters">localized parameters</param>
        /// <param name="dateTimeTemplate">date time template format</param>
        /// <param name="mobileAccess">MobileAccessEmail</param>
        /// <returns></returns> 
        public async Task<ResultModel<CardInfo>> ResendMobileAccess(string aceCardID,
            MobileAccessEmail mobileAccess,
            CultureInfo cultureInfo,
            LocalizedParameters parameters,
            string dateTimeTemplate)
        {
            try
            {
                // Unlike GetMobileAccess, a card also qualifies when it has any TempCards row,
                // even with no active visit card; TempCards is included so IsTempCard can be read
                // below, and the entity is tracked so a MobileEmail change can be saved.
                var card = await dbContext.Cards.Include(t => t.TempCards)
                    .Where(v => v.ACECardID == aceCardID && (v.VisitCards.Any(t => t.IsActive) || v.TempCards.Any()) && v.CardTypeID == 1)
                    .FirstOrDefaultAsync();

                // An empty MobileInvite is not rejected here, unlike in GetMobileAccess; the email
                // is built from whatever the card holds.
                if (card == null)
                {
                    string errorMsg = "Card " + aceCardID + " is not found";
                    Logger.LogInformation(errorMsg);
                    var failureresult = ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                    failureresult.IsNotFound = true;
                    return failureresult;
                }
                // The visit is found only by mobileAccess.VisitID, and the query does not tie it
                // to the card; visits with no Visitor are excluded, and only the fields the email
                // needs are projected without tracking.
                var visit = await dbContext.Visits
                    .Where(v => v.VisitID == mobileAccess.VisitID && v.Visitor != null)
                    .Select(v => new
                    {
                        v.Visitor.FirstName,
                        v.Visitor.LastName,
                        v.HostFirstName,
                        v.HostLastName,
                        ExpArrivalDate = v.ExpArrival,
                        v.Visitor.CompanyName,
                        v.Visitor.UniqueID
                    })
                    .AsNoTracking()
                    .FirstOrDefaultAsync();
                if (visit == null)
                {
                    string errorMsg = "Visit " + mobileAccess.VisitID + " is not found";
                    Logger.LogInformation(errorMsg);
                    var failureresult = ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                    failureresult.IsNotFound = true;
                    return failureresult;
                }
                // With a blank email no mail is sent, and the method goes straight to returning
                // the stored card data as success.
                if (!String.IsNullOrWhiteSpace(mobileAccess.Email) && card != null)
                {
                    var result = await _emailTemplateService.SendEmailByTemplateOption(
                    mobileAccess.Email,
                    cultureInfo,
                    new EmailUserTemplate
                    {
                        LastName = visit.LastName,
                        FirstName = visit.FirstName,
                        CompanyName = visit.CompanyName,
                        UniqueID=visit.UniqueID,
                        HostFirstName = visit.HostFirstName,
                        HostLastName = visit.HostLastName,
                        ExpArrivalDate = visit.ExpArrivalDate,
                        EmailTemplateType = EmailTemplateTypeEnum.InviteCardholder,
                        InviteLink = card.MobileInvite,
                        RedirectInviteLink = _accessSender.RedirectLink(card.MobileInvite),
                        LocalizedParameters = parameters
                    },
                    dateTimeTemplate);
                    // The stored MobileEmail changes only after a successful send and only when
                    // the address differs, so a failed send leaves the previous address in the
                    // database.
                    if(result.ResultCode == ResultCode.Success && card.MobileEmail != mobileAccess.Email)
                    {
                        card.MobileEmail = mobileAccess.Email;
                        await dbContext.SaveChangesAsync();
                    }

                    if (result.ResultCode != ResultCode.Success)
                    {
                        // The email service's failure is passed on with a null model, so the
                        // caller receives its errors rather than card data.
                        return ResultModel<CardInfo>.FailureModelResult(null, result);
                    }
                    result = null;
                }
                // IsTempCard is true when the card has any temp-card row, for example a card
                // reached only through a TempCards entry.
                return ResultModel<CardInfo>.SuccessModelResult(new CardInfo
                {
                    ACECardID = card.ACECardID,
                    CardTypeID = card.CardTypeID,
                    CODEDATA = card.CODEDATA,
                    CODEDATA2 = card.CODEDATA2,
                    IsTempCard = card.TempCards.Any(),
                    MobileInvite = card.MobileInvite,
                    Number = card.Number,
                    MobileEmail = card.MobileEmail
                }, ErrorCode.NoError);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
                // Every exception here, including one from the database queries, is reported as
                // SendEmailError.
                return ResultModel<CardInfo>.FailureModelResult(ErrorCode.SendEmailError, e.Message);
            }
        }

        /// <summary>
        /// Get Mobile access Status
        /// </summary>
        /// <param name="visitID">Visit Key</param>
        /// <returns></returns>
        public async Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(Guid visitID)
        {
            try
            {
                // A single projection gathers the visit's active visit cards and all of its temp
                // cards, marking each set with an IsTempCard flag.
                var visitData = await dbContext.Visits
                    .Where(v => v.VisitID == visitID)
                    .Select(v => new
                    {
                        MobileCards = v.VisitCards.Where(
                            t => t.IsActive).Select(c => new
                            {
                                c.CardID,
                                c.Card.CardTypeID,
                                c.Card.MobileInvite,
                                c.Card.Number,
                                c.Card.ACECardID,
                                IsTempCard = false,
                            }),
                        TempCards = v.TempCards.Select(c => new
                        {
                            c.CardID,
                            c.Card.CardTypeID,
                            c.Card.MobileInvite,
                            c.Card.Number,
                            c.Card.ACECardID,
                            IsTempCard = true,
                        }),
                    })
                    .AsNoTracking()
                    .FirstOrDefaultAsync();
                // Null means no visit with that ID exists; a visit with no cards produces empty
                // sets and carries on to the sender with an empty list.
                if (visitData == null)
                {
                    string errorMsg = "Visit " + visitID + " not found";
                    Logger.LogInformation(errorMsg);
                    var failureresult = ResultModel<List<MobileAccessStatus>>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                    failureresult.IsNotFound = true;
                    return failureresult;
                }
                // Union drops only identical entries, and the two sets differ in IsTempCard, so a
                // card present in both appears twice; for example, active card A, temp card B and
                // a card C of another type give [A false, B true].
                var cards = visitData.MobileCards.Union(visitData.TempCards).Where(v => v.CardTypeID == 1).Select(v => new MobileAccessStatus
                {
                    CardID = v.CardID,
                    IsTempCard = v.IsTempCard,
                    MobileInvite = v.MobileInvite,
                    Number = v.Number,
                    ACECardID = v.ACECardID
                }).ToList();

                // The sender fills in the status for the given cards, and its result is returned
                // as it is; on failure only the first error is logged first.
                var result = await _accessSender.GetMobileAccessStatus(cards);
                if (result.ResultCode != Common.Enums.ResultCode.Success)
                {
                    Logger.LogInformation(result.Errors.FirstOrDefault());
                    return result;
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
                return ResultModel<List<MobileAccessStatus>>.FailureModelResult(ErrorCode.GeneralException, e.Message);
            }
        }

        /// <summary>
        /// Generate card invite
        /// </summary>
        /// <param name="visitId">Visit key</param>
        /// <param name="card">Card data</param>
        /// <param name="email">email to send invite</param>
        /// <param name="cultureInfo">culture info</param>
        /// <param name="parameters">localized parameters</param>
        /// <param name="dateTimeTemplate">datetime template</param>
        /// <returns>Return invite link</returns>
        public async Task<ResultModel<string>> Create(Guid visitId, CardInfo card,
            string email, CultureInfo cultureInfo,
            LocalizedParameters parameters,
            string dateTimeTemplate)
        {
            try
            {
                // The whole Visitor entity is projected because the sender's Create takes it, and
                // the host fields and expected arrival are read for the email.
                var findVisit = await dbContext.Visits
                    .Where(v => v.VisitID == visitId)
                    .Select(v => new { v.Visitor, v.HostFirstName, v.HostLastName, ExpArrivalDate = v.ExpArrival })
                    .AsNoTracking()
                    .FirstOrDefaultAsync();

                if (findVisit == null)
                {
                    string errorMsg = $"Visit {visitId} not found";
                    Logger.LogInformation(errorMsg);
                    var failureresult = ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                    failureresult.IsNotFound = true;
                    return failureresult;
                }

                // The sender creates the invite from the caller's card data; this method does not
                // store the returned link on any card, it only returns it.
                var result = await _accessSender.Create(card, findVisit.Visitor);
                if (result.ResultCode != ResultCode.Success)
                {
                    return result;
                }

                // A success without a link is turned into an ErrorInviteToken error on the same
                // result object before it is returned.
                if (String.IsNullOrEmpty(result.Model))
                {
                    result.ErrorCode = ErrorCode.ErrorInviteToken;
                    return result;
                }

                // The email is optional; with a blank address the link is returned without any
                // mail being sent.
                if (!String.IsNullOrWhiteSpace(email) && findVisit != null)
                {
                    var resultSendEmail = await _emailTemplateService.SendEmailByTemplateOption(
                     email,
                     cultureInfo,
                     new EmailUserTemplate
                     {
                         FirstName = findVisit.Visitor.FirstName,
                         LastName = findVisit.Visitor.LastName,
                         CompanyName = findVisit.Visitor.CompanyName,
                         UniqueID = findVisit.Visitor.UniqueID,
                         HostFirstName = findVisit.HostFirstName,
                         HostLastName = findVisit.HostLastName,
                         ExpArrivalDate = findVisit.ExpArrivalDate,
                         EmailTemplateType = EmailTemplateTypeEnum.InviteCardholder,
                         InviteLink = result.Model,
                         RedirectInviteLink = _accessSender.RedirectLink(result.Model),
                         LocalizedParameters = parameters
                     },
                     dateTimeTemplate);
                    // If sending fails, the invite already created at the sender stays in place
                    // and the caller gets the email failure without the link.
                    if (resultSendEmail.ResultCode != ResultCode.Success)
                    {
                        return ResultModel<string>.FailureModelResult(null, resultSendEmail);
                    }
                }
                // On success the caller receives the sender's result, whose Model holds the invite
                // link.
                return result;
            }

            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
                return ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, e.Message);
            }
        }


        /// <summary>
        /// Removes card invitation for expired tempcards or card linked to deleted visits.
        /// </summary>
        /// <returns></returns>
        public async Task<ResultModel> ReAssignmentCardsAsync(Guid? visitID = null, Guid? visitorId = null, List<Models.Visits.VisitCard> excludeTempCards = null)
        {
            try
            {
                // The filters start neutral: the visit-card filters accept every card, while the
                // temp-card filters accept none, so with neither ID given the temp-card pass
                // selects nothing.
                Expression<Func<Card, bool>> filterCardlinkictiveVisit = t => true;
                Expression<Func<Card, bool>> filterCardlinkictiveVisitor = t => true;
                Expression<Func<Card, bool>> filterVisitTempCard = t => false;
                Expression<Func<Card, bool>> filterVisitorTempCard = t => false;
                // A null exclusion list becomes an empty one so Contains can be used inside the
                // query filters.
                List<string> excludeACECardID = (excludeTempCards != null) ? excludeTempCards.Select(rr => rr.ACECardID).ToList() : new List<string>();

                // Giving visitID restricts both passes to that visit and sets the visitor temp
                // filter to true; because the visitorId block runs afterwards, passing both IDs
                // resets the visit temp filter to true and the temp pass then filters by visitor
                // only.
                if (visitID != null)
                {
                    filterCardlinkictiveVisit = c => c.VisitCards.Any(cc => cc.VisitID == visitID);
                    filterVisitTempCard = c => c.TempCards.Any(cc => cc.VisitID == visitID) && !excludeACECardID.Contains(c.ACECardID) ;
                    filterVisitorTempCard = t => true;
                }
                if (visitorId != null)
                {
                    filterCardlinkictiveVisitor = c => c.VisitCards.Any(cc => cc.Visit.VisitorID == visitorId);
                    filterVisitorTempCard = c => c.TempCards.Any(cc => cc.Visit.VisitorID == visitorId) && !excludeACECardID.Contains(c.ACECardID);
                    filterVisitTempCard = t => true;
                }
                // Selection licitive cards.
                var licitiveCards = await dbContext.Cards.Include(t => t.VisitCards).ThenInclude(v => v.Visit)
                                          .Where(filterCardlinkictiveVisit).Where(filterCardlinkictiveVisitor)
                                          .Where(v => v.CardTypeID == 1
                                          && !string.IsNullOrEmpty(v.MobileInvite)
                                          && !v.TempCards.Any()
                                          && !v.VisitCards.Any(t => t.IsActive))
                                          .ToListAsync();
                // The cards selected have CardTypeID 1 and an invite, but no temp card and no
                // active visit card; with no IDs this covers every such card in the database, and
                // each one is saved separately, so a failure midway leaves earlier cards already
                // cleared.
                foreach (var card in licitiveCards)
                {
                    await RemoveInviteByCard(card);
                }

                // The temp pass takes cards of CardTypeID 1 with an invite and at least one
                // temp-card row within the chosen visit or visitor, minus any ACECardID in the
                // exclusion list.
                var tempCards = await dbContext.Cards.Include(t => t.TempCards).ThenInclude(v => v.Visit)
                                                 .Where(filterVisitTempCard).Where(filterVisitorTempCard)
                                                 .Where(v => v.TempCards.Any()
                                                 && v.CardTypeID == 1
                                                 && !string.IsNullOrEmpty(v.MobileInvite))
                                                 .ToListAsync();
                foreach (var card in tempCards)
                {
                    // The temp-card rows are only marked for deletion here; they are written by
                    // the save inside RemoveInviteByCard, together with the cleared invite.
                    dbContext.TempCards.RemoveRange(card.TempCards);
                    await RemoveInviteByCard(card);
                }

                // Success is returned even when neither pass matched any card.
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, e.Message);
            }
        }

        /// <summary>
        /// Remove card invite by card
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private async Task RemoveInviteByCard(Card card)
        {
            // The invite is deleted at the sender first; if that call throws, the stored link
            // stays and the exception reaches the caller's catch.
            await _accessSender.Delete(card.MobileInvite);
            card.MobileInvite = null;
            // SaveChangesAsync writes every pending change in the context, including any TempCards
            // removals queued by ReAssignmentCardsAsync.
            await dbContext.SaveChangesAsync();
        }

        /// <summary>
        /// Add invite link
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private async Task AddInviteByCard(Card card)
        {
            // The invite is requested from the card's stored code data with an empty Visitor,
            // because no visit is involved here.
            var inviteResult = await _accessSender.Create(new CardInfo
            {
                ACECardID = card.ACECardID,
                Number = card.Number,
                CODEDATA = card.CODEDATA,
                CODEDATA2 = card.CODEDATA2
            }, new Visitor());
            // The link is stored only when the sender succeeds with a non-empty value; otherwise
            // the card is left unchanged and nothing is reported.
            if (inviteResult.ResultCode == ResultCode.Success && !string.IsNullOrEmpty(inviteResult.Model))
            {
                card.MobileInvite = inviteResult.Model;
                await dbContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Check availability
        /// </summary>
        /// <param name="regServerAddress"></param>
        /// <returns></returns>
        public async Task<ResultModel> CheckAvailability(string regServerAddress)
        {
            // There is no try block, so an exception from the sender reaches the caller; a false
            // reply becomes MobileAccessBackendUnavailable.
            if (await _accessSender.CheckAvailability(regServerAddress) == false)
            {
                return ResultModel.FailureResult(ErrorCode.MobileAccessBackendUnavailable);
            }
            return ResultModel.SuccessResult(ErrorCode.NoError);
        }

        /// <summary>
        /// Get installers
        /// </summary> 
        /// <returns></returns>
        public Task<ResultModel<List<Installer>>> GetInstallersAsync()
        {
            // Passed straight through to the sender, with no logging or exception handling.
            return _accessSender.GetInstallers();
        }

        /// <summary>
        /// Edit Installer
        /// </summary> 
        /// <param name="model">installer model</param>
        /// <param name="cultureInfo">culture info</param>
        /// <param name="parameters">localized parameters</param>
        /// <param name="dateTimeTemplate">date time template format</param>
        /// <returns></returns>
        public async Task<ResultModel<Installer>> EditInstallerAsync(Installer model,
            CultureInfo cultureInfo,
            LocalizedParameters parameters,
            string dateTimeTemplate)
        {
            // The installer is edited at the sender first, and a failure is re-wrapped with the
            // sender's error code and errors as an Installer result.
            var editResult = await _accessSender.EditInstaller(model);
            if (editResult.ResultCode != ResultCode.Success)
                return ResultModel<Installer>.FailureModelResult(editResult.ErrorCode, editResult.Errors);
            // An empty EmailToSend skips the invite email and returns the edited installer.
            if (!String.IsNullOrEmpty(model.EmailToSend))
            {
                var result = await SendInviteInstallerAsync(editResult.Model, model.EmailToSend, cultureInfo, parameters, dateTimeTemplate);
                if (result.ResultCode != ResultCode.Success)
                {
                    return result;
                }
                // The request's address is copied onto the returned model, so the caller can see
                // where the invite was sent.
                result.Model.EmailToSend = model.EmailToSend;
                return result;
            }
            return ResultModel<Installer>.SuccessModelResult(editResult.Model, ErrorCode.NoError);
        }

        /// <summary>
        /// Delete installers
        /// </summary>  
        /// <param name="installerID">installer id</param>
        /// <returns></returns>
        public Task<ResultModel<string>> DeleteInstallerAsync(string installerID)
        {
            // Passed straight through to the sender.
            return _accessSender.DeleteInstaller(installerID);
        }

        /// <summary>
        /// Send installer
        /// </summary> 
        /// <param name="installerID">installer id</param> 
        /// <param name="email">email to send</param> 
        /// <param name="cultureInfo">culture info</param>
        /// <param name="parameters">localized parameters</param>
        /// <param name="dateTimeTemplate">date time template format</param>
        /// <returns></returns>
        public async Task<ResultModel<Installer>> SendInstallerAsync(string installerID,
            string email,
            CultureInfo cultureInfo,
            LocalizedParameters parameters,
            string dateTimeTemplate)
        {
            // The installer is fetched from the sender, and its invite link supplies the content
            // of the email.
            var installer = await _accessSender.GetInstaller(installerID);
            if (installer.ResultCode != ResultCode.Success)
                return ResultModel<Installer>.FailureModelResult(installer.ErrorCode, installer.Errors);
            if (!String.IsNullOrEmpty(email))
            {
                var result = await SendInviteInstallerAsync(installer.Model, email, cultureInfo, parameters, dateTimeTemplate);
                if (result.ResultCode != ResultCode.Success)
                {
                    return result;
                }
                // EmailToSend is set only after the mail has been sent successfully; with an empty
                // address the installer is returned without it.
                installer.Model.EmailToSend = email;
            }
            return installer;
        }

        /// <summary>
        /// Send email Invite Installer
        /// </summary> 
        /// <param name="installer">installer</param> 
        /// <param name="email">email to send</param>
        /// <param name="cultureInfo">culture info</param>
        /// <param name="parameters">localized parameters</param>
        /// <param name="dateTimeTemplate">date time template format</param>
        private async Task<ResultModel<Installer>> SendInviteInstallerAsync(Installer installer, string email,
            CultureInfo cultureInfo,
            LocalizedParameters parameters,
            string dateTimeTemplate)
        {
            // The cardholder email template is reused for installers: the host names are blank,
            // ValidTo fills the arrival-date field, UniqueID is left unset, and the template type
            // selects the installer invite.
            var result = await _emailTemplateService.SendEmailByTemplateOption(
                email,
                cultureInfo,
                new EmailUserTemplate
                {
                    FirstName = installer.FirstName,
                    LastName = installer.LastName,
                    CompanyName = installer.CompanyName,
                    HostFirstName = "",
                    HostLastName = "",
                    ExpArrivalDate = installer.ValidTo,
                    EmailTemplateType = EmailTemplateTypeEnum.InviteInstaller,
                    InviteLink = installer.InviteLink,
                    RedirectInviteLink = _accessSender.RedirectLink(installer.InviteLink),
                    LocalizedParameters = parameters
                },
                dateTimeTemplate);
            if (result.ResultCode != ResultCode.Success)
            {
                // The email failure is returned with a null model, which both installer callers
                // pass on unchanged.
                return ResultModel<Installer>.FailureModelResult(null, result);
            }
            return ResultModel<Installer>.SuccessModelResult(installer, ErrorCode.NoError);
        }

        /// <summary>
        /// Get system info
        /// </summary> 
        /// <returns></returns>
        public Task<ResultModel<SystemInfo>> GetSystemInfoAsync()
        {
            // Passed straight through to the sender.
            return _accessSender.GetSystemInfoAsync();
        }
    }
}
