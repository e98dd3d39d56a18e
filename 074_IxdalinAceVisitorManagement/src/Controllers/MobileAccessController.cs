/*
 * Exposes HTTP endpoints for visitor mobile access cards and installers, for Admin and Host users,
 * with the installer endpoints also marked Admin-only. Most actions log the caller's ACE user ID
 * and hand off to IMobileAccessService. Email-sending actions first resolve the request language
 * and a date-time template, then pass them on with the localized email parameters.
 * CreateMobileAccess does more work itself: it loads the visit and creates a mobile card in ACE.
 * It then creates the invite, assigns the card to the visit, syncs the visit and blacklist state
 * with ACE, notifies SignalR clients and can email the host. If the invite or the assignment
 * fails, it removes the new card.
 */
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Hubs;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using System.Security.Claims;

namespace Ixdalin.Ace.VisitorManagement.Controllers
{
    /// <summary>
    /// Mobile access controller
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Host)]
    public class MobileAccessController : BaseController<MobileAccessController>
    {
        /// <summary>
        /// Injected services. The mobile access service handles invites and installers; the visit,
        /// ACE and configuration services are used mainly by CreateMobileAccess.
        /// </summary>
        readonly IMobileAccessService _mobileAccessService;
        readonly IEmailTemplateService _emailTemplateService;
        readonly IConfigurationService _configurationService;
        readonly IVisitService _visitService;
        readonly IAceService _aceService;
        readonly IHubContext<VisitHub> _hubContext;

        /// <summary>
        /// Mobile access controller constructor
        /// </summary>
        /// <param name="logger">_logger</param>
        /// <param name="mobileAccessService">mobileAccessService</param>
        /// <param name="emailTemplateService">emailTemplateService</param>
        /// <param name="aceService">aceService</param>
        /// <param name="visitService">visitService</param>
        /// <param name="configurationService">configurationService</param>
        /// <param name="hubContext">hubContext</param>
        /// <param name="user">user</param>
        public MobileAccessController(ILogger<MobileAccessController> logger,
            IMobileAccessService mobileAccessService,
            IEmailTemplateService emailTemplateService,
            IAceService aceService,
            IVisitService visitService,            
            IConfigurationService configurationService,
            IHubContext<VisitHub> hubContext,
            ClaimsPrincipal user)
            : base (logger, user, aceService)
        {
            _mobileAccessService = mobileAccessService;
            _emailTemplateService = emailTemplateService;
            _configurationService = configurationService;
            // The same ACE service instance is also given to the base constructor; this field
            // keeps it for the card, visit and blacklist calls below.
            _aceService = aceService;
            _hubContext = hubContext;
            _visitService = visitService;
        }

        /// <summary>
        /// CheckAvailability
        /// </summary>
        [HttpGet("CheckAvailability")]
        public Task<ResultModel> CheckAvailability(string regServerAddress, string regServerFrontAddress)
        {
            // The log line reads _currentUserInfo, which the base controller builds from the
            // injected ClaimsPrincipal.
            _logger.LogInformation($"[Custom] Checking Moblie Access Backend availability. ACEUserID: {_currentUserInfo.ACEUserID}");
            // Only regServerAddress is forwarded. The service's task is returned without awaiting,
            // so its result reaches the caller unchanged.
            return _mobileAccessService.CheckAvailability(regServerAddress);
        }

        /// <summary>
        /// Get Mobile Access by ID
        /// </summary>
        /// <param name="aceCardID">aceCardID</param>
        [HttpGet("GetMobileAccess/{aceCardID}")]
        public async Task<ResultModel<BusinessLibrary.Models.AceSDK.CardInfo>> GetMobileAccess(string aceCardID)
        {
            _logger.LogInformation($"[Custom] Get info about Mobile access {aceCardID}. ACEUserID: {_currentUserInfo.ACEUserID}");
            return await _mobileAccessService.GetMobileAccess(aceCardID).ConfigureAwait(false);
        }

        /// <summary>
        /// Re-send mobile access by aceCardID
        /// </summary>
        /// <param name="aceCardID">aceCardID</param>
        /// <param name="mobileAccess">mobileAccess</param>
        [HttpPost("{aceCardID}/ResendMobileAccess")]
        public async Task<ResultModel<BusinessLibrary.Models.AceSDK.CardInfo>> ResendMobileAccess(string aceCardID, [FromBody] BusinessLibrary.Models.MobileAccess.MobileAccessEmail mobileAccess)
        {
            // The null-conditional access is needed because logging happens before the null check:
            // a missing body logs an empty email instead of throwing.
            _logger.LogInformation($"[Custom] Re-send Mobile access {aceCardID} to {mobileAccess?.Email}. ACEUserID: {_currentUserInfo.ACEUserID}");
            if (mobileAccess == null)
            {
                _logger.LogInformation("ResendMobileAccess: MobileAccess parameter is empty");
                return ResultModel<BusinessLibrary.Models.AceSDK.CardInfo>.FailureModelResult(ErrorCode.ArgumentIsNull);
            }
            // Language and date-time template are resolved here so the resent email is formatted
            // for the caller's culture and role configuration.
            var currentCulture = GetLanguage();
            var dateTimeTemplate = await _configurationService
                .GetDateTimeTemplate(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID, currentCulture);

            return await _mobileAccessService.ResendMobileAccess(aceCardID, mobileAccess, currentCulture,
                GetEmailTemplateLocalizedParameters(), dateTimeTemplate).ConfigureAwait(false);
        }

        /// <summary>
        /// Create Mobile Access by visitID
        /// </summary>
        /// <param name="visitId">visitId</param>
        /// <param name="email">email</param>
        [HttpPost("{visitId}/CreateMobileAccess")]
        public async Task<ResultModel<BusinessLibrary.Models.Visits.VisitCard>> CreateMobileAccess(Guid visitId, [FromBody] string email)
        {
            _logger.LogInformation($"[Custom] Create invite (access link) {visitId}. ACEUserID: {_currentUserInfo.ACEUserID}");

            // Stops early with the stored ACE error when the current user's ACE lookup failed,
            // because every later step calls ACE.
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            var result = await _visitService.GetAsync(visitId).ConfigureAwait(false);

            // The card is created against the visit's ACE visitor, so a missing visit, missing
            // model or empty ACEVisitorID fails with AceApiVisitorIdNotFound and passes on any
            // errors from the lookup.
            if (result.IsNotFound || result.Model == null ||
                string.IsNullOrEmpty(result.Model.ACEVisitorID))
            {
                return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(ErrorCode.AceApiVisitorIdNotFound, result.Errors, false);
            }
            else if (result.Model.ActiveVisitID != visitId && result.Model.ActiveVisitID != null)
            {
                return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(ErrorCode.TwoActiveVisit);
            }

            // True only for an approved visit. It is passed to ACE card creation and later chooses
            // permanent or temporary card assignment.
            var isCheckIn = result.Model.StatusApproveID == (int)StatusApproveEnum.Approve;
            // The role's system configuration is loaded once and reused: its DefaultVisitDuration
            // entry sets the card length, and the whole model goes to the date-time template and
            // the ACE visit save.
            var configurationSystem = await _configurationService.GetConfigurationSystemByRoleAsync(_currentUserInfo.UserRole,
                _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);

            var createCardResult = await _aceService.CreateCardMobile(result.Model.ACEVisitorID, _currentUserInfo.ACEUserID, isCheckIn,
                configurationSystem.Model["DefaultVisitDuration"]).ConfigureAwait(false);

            if (createCardResult.ResultCode == Common.Enums.ResultCode.Success)
            {
                var currentCulture = GetLanguage();
                // Uses the overload that builds the template from the configuration already
                // loaded, instead of fetching it again as the other actions do.
                var dateTimeTemplate = _configurationService.GetDateTimeTemplate(configurationSystem.Model, currentCulture);
                var mobileInvite = await _mobileAccessService
                    .Create(visitId, createCardResult.Model, email, currentCulture, 
                    GetEmailTemplateLocalizedParameters(), dateTimeTemplate)
                    .ConfigureAwait(false);

                if (mobileInvite.ResultCode != Common.Enums.ResultCode.Success)
                {
                    // Rollback: the card already exists in ACE, so it is removed when the invite
                    // cannot be created.
                    await _aceService.RemoveCardMobile(createCardResult.Model.ACECardID).ConfigureAwait(false);

                    // Returns the invite's failing result with no error code of its own.
                    return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(null, mobileInvite);
                }

                // The invite and email are set on the card model before assignment, so they are
                // stored with the card and copied into the response.
                createCardResult.Model.MobileInvite = mobileInvite.Model;
                createCardResult.Model.MobileEmail = email;

                ResultModel<Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits.VisitShort> saveVisitResult;
                // An approved visit gets the card through AssignmentCardsAsync, which also
                // receives the ACE visitor ID. Any other status uses AssignmentTempCardsAsync.
                if (isCheckIn)
                {
                    saveVisitResult = await _visitService.AssignmentCardsAsync(visitId, result.Model.ACEVisitorID, new List<BusinessLibrary.Models.AceSDK.CardInfo>() { createCardResult.Model }, _currentUserInfo.ACEUserID);
                }
                else
                {
                    saveVisitResult = await _visitService.AssignmentTempCardsAsync(visitId, new List<BusinessLibrary.Models.AceSDK.CardInfo>() { createCardResult.Model }, _currentUserInfo.ACEUserID);
                }

                if (saveVisitResult.ResultCode != Common.Enums.ResultCode.Success)
                {
                    // Same rollback as above when saving the card to the visit fails, so ACE holds
                    // no card the visit does not reference.
                    await _aceService.RemoveCardMobile(createCardResult.Model.ACECardID).ConfigureAwait(false);

                    return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(saveVisitResult.ErrorCode, saveVisitResult.Errors, false);
                }

                // When the visitor had no active visit before, the visit is reloaded after
                // assignment and saved to ACE. The reload makes the saved copy include the new
                // card.
                if (result.Model.ActiveVisitID == null && saveVisitResult.ResultCode == Common.Enums.ResultCode.Success)
                {
                    var aceVisit = await _visitService.GetAsync(visitId).ConfigureAwait(false);

                    await _aceService.SaveVisitAsync(aceVisit.Model.ToModel(), false, true, configurationSystem.Model, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                }

                // A null IsExemptBlacklist counts as not exempt. Example: IsBlacklist true and
                // IsExemptBlacklist null adds the visitor to the ACE blacklist; IsExemptBlacklist
                // true goes to removal instead.
                if (result.Model.IsBlacklist && result.Model.IsExemptBlacklist != true)
                {
                    var blacklistResult = await _aceService.ToBlacklistAsync(saveVisitResult.Model, saveVisitResult.Model.BlacklistReason, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                    // The lockout ID is stored only when ACE returns a non-empty ID that differs
                    // from the one already saved for the visitor.
                    if (!string.IsNullOrEmpty(blacklistResult.Model) && blacklistResult.Model != saveVisitResult.Model.ACELockoutID)
                    {
                        await _visitService.SaveACELockoutAsync(saveVisitResult.Model.VisitorID, blacklistResult.Model);
                    }
                }
                else
                {
                    // Visitors who are not blacklisted, or are exempt, get any ACE blacklist entry
                    // removed.
                    await _aceService.RemoveBlacklistAsync(saveVisitResult.Model, true, _currentUserInfo.ACEUserID).ConfigureAwait(false);
                }

                // Broadcasts to all connected SignalR clients so open visit views refresh. It
                // happens before the host email, so clients are notified even if the email fails.
                await _hubContext.Clients.All.SendAsync("visitUpdated").ConfigureAwait(false);

                // Both the visit's SentEmailToHostAboutCheckIn flag and the visit service's rule
                // for the before and after visit states must agree before the host is emailed.
                if (result.Model.SentEmailToHostAboutCheckIn == true && _visitService.ShouldSendEmailToHostAboutCheckin(result?.Model, saveVisitResult?.Model))
                {
                    var visit = saveVisitResult.Model;
                    // Looks up the host by ACE person ID with an empty first argument. Only the
                    // first person returned supplies the email address.
                    var host = await _aceService.GetPersonsAsync(string.Empty, visit?.ACEHostPersonID);
                    var hostEmail = host.Model?.FirstOrDefault()?.Email;
                    if (!string.IsNullOrEmpty(hostEmail))
                    {
                        // The template is filled from the saved visit (visitor, host, company and
                        // dates) and formatted with the language and date-time template resolved
                        // above.
                        var resultEmail = await _emailTemplateService.SendEmailByTemplateOption(
                             email: host.Model?.FirstOrDefault()?.Email,
                             cultureInfo: currentCulture,
                             new EmailUserTemplate()
                             {
                                 FirstName = visit.FirstName,
                                 LastName = visit.LastName,
                                 HostFirstName = visit.HostFirstName,
                                 HostLastName = visit.HostLastName,
                                 ArrivalDate = visit.Arrival,
                                 ExpDepartureDate = visit.ExpDeparture,
                                 CompanyName = visit.CompanyName,
                                 ExpArrivalDate = visit.ExpArrival,
                                 HostEmail = visit.HostEmail,
                                 EmailTemplateType = EmailTemplateTypeEnum.InformHostAboutCheckin,
                                 LocalizedParameters = GetEmailTemplateLocalizedParameters()
                             },
                            dateTimeTemplate: dateTimeTemplate);

                        // An email failure does not fail the request. It is recorded on
                        // createCardResult as a warning, with the email's error code.
                        if (resultEmail != null && resultEmail.ResultCode == Common.Enums.ResultCode.Failure)
                        {
                            createCardResult.IsWarning = true;
                            createCardResult.ErrorCode = resultEmail.ErrorCode;

                            if (resultEmail.Errors != null)
                            {
                                // Errors may be null, so a list is created before the email's
                                // errors are appended.
                                if (createCardResult.Errors == null)
                                {
                                    createCardResult.Errors = new List<string>();
                                }
                                createCardResult.Errors = createCardResult.Errors.Concat(resultEmail.Errors).ToList();
                            }
                        }
                    }
                }
                // The response copies card fields into a new VisitCard, including the invite and
                // email set above and the ACE card code data.
                return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.SuccessModelResult(
                    new BusinessLibrary.Models.Visits.VisitCard()
                    {
                        MobileEmail = createCardResult.Model.MobileEmail,
                        MobileInvite = createCardResult.Model.MobileInvite,
                        ACECardID = createCardResult.Model.ACECardID,
                        CardNumber = createCardResult.Model.Number,
                        CardTypeID = createCardResult.Model.CardTypeID,
                        CodeData = createCardResult.Model.CODEDATA,
                        CodeData2 = createCardResult.Model.CODEDATA2,
                        IsTempCard = createCardResult.Model.IsTempCard
                    });

            }
            else
            {
                // Card creation in ACE failed, so nothing needs to be rolled back and ACE's error
                // code and errors are returned.
                return ResultModel<BusinessLibrary.Models.Visits.VisitCard>.FailureModelResult(createCardResult.ErrorCode, createCardResult.Errors, false);
            }
        }

        /// <summary>
        /// Get Mobile Access invite status by visitID
        /// </summary>
        /// <param name="visitId">visitId</param>
        [HttpGet("{visitId}/GetMobileAccessStatus")]
        public async Task<ResultModel<List<BusinessLibrary.Models.MobileAccess.MobileAccessStatus>>> GetMobileAccessStatus(Guid visitId)
        {
            _logger.LogInformation($"[Custom] Get invite status {visitId}. ACEUserID: {_currentUserInfo.ACEUserID}");

            // Same ACE-error short circuit as CreateMobileAccess.
            if (_currentUserInfo.IsAceApiError)
            {
                return ResultModel<List<BusinessLibrary.Models.MobileAccess.MobileAccessStatus>>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
            }

            return await _mobileAccessService.GetMobileAccessStatus(visitId).ConfigureAwait(false);
        }

        /// <summary>
        /// Get all installers 
        /// </summary>
        [HttpGet("GetInstallers")]
        [IxdalinAuthorize(UserRoleEnum.Admin)]
        public async Task<ResultModel<List<BusinessLibrary.Models.MobileAccess.Installer>>> GetInstallers()
        {
            // Besides the class-level Admin/Host attribute, this action carries an Admin-only
            // IxdalinAuthorize attribute, as do the other installer actions.
            _logger.LogInformation($"[Custom] Open list of installers. ACEUserID: {_currentUserInfo.ACEUserID}");

            return await _mobileAccessService.GetInstallersAsync();
        }

        /// <summary>
        /// Edit installer 
        /// </summary>
        [HttpPost("EditInstaller")]
        [IxdalinAuthorize(UserRoleEnum.Admin)]
        public async Task<ResultModel<BusinessLibrary.Models.MobileAccess.Installer>> EditInstaller([FromBody] BusinessLibrary.Models.MobileAccess.Installer model)
        {
            // The null check comes before logging here because the log line reads
            // model.InstallerID.
            if (model == null)
            {
                return ResultModel<BusinessLibrary.Models.MobileAccess.Installer>.FailureModelResult(ErrorCode.ArgumentIsNull);
            }

            _logger.LogInformation($"[Custom] Create/Edit installer. InstallerID: {model.InstallerID}. ACEUserID: {_currentUserInfo.ACEUserID}");
            // Culture, template and localized parameters go to the service, which may send an
            // email when creating or editing an installer.
            var currentCulture = GetLanguage();
            var dateTimeTemplate = await _configurationService.GetDateTimeTemplate(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID, currentCulture);

            return await _mobileAccessService.EditInstallerAsync(model, currentCulture, GetEmailTemplateLocalizedParameters(), dateTimeTemplate);
        }

        /// <summary>
        /// Send invitation to installer 
        /// </summary>
        [HttpPost("SendInstaller/{installerID}")]
        [IxdalinAuthorize(UserRoleEnum.Admin)]
        public async Task<ResultModel<BusinessLibrary.Models.MobileAccess.Installer>> SendInstaller(string installerID, [FromBody] string email)
        {
            // Both installer ID and email go to the service as received. The email is read as a
            // JSON string body.
            _logger.LogInformation($"[Custom] Sending an invitation to a installer . InstallerID: {installerID}. ACEUserID: {_currentUserInfo.ACEUserID}");

            var currentCulture = GetLanguage();
            var dateTimeTemplate = await _configurationService.GetDateTimeTemplate(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID, currentCulture);

            return await _mobileAccessService.SendInstallerAsync(installerID, email, currentCulture, GetEmailTemplateLocalizedParameters(), dateTimeTemplate);
        }

        /// <summary>
        /// Delete installer 
        /// </summary>
        [HttpPost("DeleteInstaller")]
        [IxdalinAuthorize(UserRoleEnum.Admin)]
        public async Task<ResultModel<string>> DeleteInstaller([FromBody] string installerID)
        {
            // The installer ID comes from the request body as a JSON string, not from the route.
            _logger.LogInformation($"[Custom] Delete Installer. InstallerID: {installerID}. ACEUserID: {_currentUserInfo.ACEUserID}");

            return await _mobileAccessService.DeleteInstallerAsync(installerID);
        }

        /// <summary>
        /// Get info about ACS and Installer from ACE
        /// </summary>
        [HttpGet("SystemInfo")]
        public Task<ResultModel<BusinessLibrary.Models.MobileAccess.SystemInfo>> GetSystemInfo()
        {
            // Delegates directly, with no logging and no ACE-error check, unlike the other
            // actions.
            return _mobileAccessService.GetSystemInfoAsync();
        }
    }
}
