/*
 * Exposes versioned HTTP endpoints for mobile access and installers. Most actions log the caller's
 * ACE user ID and pass the request to the mobile access service, adding the request culture,
 * localized email parameters and a date-time template when an email is sent. CreateMobileAccess
 * coordinates several services in a fixed order: load the person, confirm that ACE has not changed
 * them since they were stored, create a mobile card in ACE, create the invite, then assign the
 * card. If a step after card creation fails, it removes the card and saves ACE's current update
 * date again. On success it signals every SignalR client with "personUpdated" and stores the new
 * update date.
 */
using System.Security.Claims;
using Asp.Versioning;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Hubs;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

/// <summary>
/// The class-level attribute admits the Administrator and Viewer roles; the installer endpoints
/// below narrow this to Administrator.
/// </summary>
[ApiVersion("1.0")]
[Route("api/[controller]")]
[ApiController]
[IxdalinAuthorize(UserRoleEnum.Administrator, UserRoleEnum.Viewer)]
public class MobileAccessController : BaseController<MobileAccessController>
{
    private readonly IMobileAccessService _mobileAccessService;
    private readonly IPersonService _personService;
    private readonly IAceService _aceService;
    private readonly IConfigurationService _configurationService;
    /// <summary>
    /// Used only to broadcast "personUpdated" after CreateMobileAccess succeeds.
    /// </summary>
    private readonly IHubContext<PersonHub> _hubContext;

    public MobileAccessController(ILogger<MobileAccessController> logger,
        IMobileAccessService mobileAccessService,
        IAceService aceService,
        IPersonService personService,
        IConfigurationService configurationService,
        IHubContext<PersonHub> hubContext,
        ClaimsPrincipal user) : base(logger, user, aceService)
    {
        _mobileAccessService = mobileAccessService;
        _configurationService = configurationService;
        _aceService = aceService;
        _hubContext = hubContext;
        _personService = personService;
    }

    [HttpGet("CheckAvailability")]
    public Task<ResultModel> CheckAvailability(string regServerAddress)
    {
        Logger.LogInformation("[Custom] Checking Mobile Access Backend availability. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
        // The registration server address is passed through unchanged; the service decides
        // availability.
        return _mobileAccessService.CheckAvailability(regServerAddress);
    }

    [HttpGet("GetMobileAccess/{aceCardId}")]
    public Task<ResultModel<CardInfo>> GetMobileAccess([FromRoute] string aceCardId)
    {
        Logger.LogInformation("[Custom] Get info about Mobile access {AceCardId}. ACEUserID: {AceUserId}", aceCardId, CurrentUserInfo.ACEUserID);
        return _mobileAccessService.GetMobileAccess(aceCardId);
    }

    [HttpPost("{aceCardId}/ResendMobileAccess")]
    public async Task<ResultModel<CardInfo>> ResendMobileAccess(string aceCardId, [FromBody] MobileAccessEmail mobileAccess)
    {
        // The null-conditional is needed because this log line runs before the null check below.
        Logger.LogInformation("[Custom] Re-send Mobile access {AceCardId} to {MobileAccessEmail}. ACEUserID: {AceUserId}", aceCardId, mobileAccess?.Email, CurrentUserInfo.ACEUserID);
        // A missing or unparsable body fails here with AssignMobileEmptyEmailsParam before any
        // configuration or service call.
        if (mobileAccess == null)
        {
            Logger.LogInformation("ResendMobileAccess: MobileAccess parameter is empty");
            return ResultModel<CardInfo>.FailureModelResult(ErrorCode.AssignMobileEmptyEmailsParam);
        }
        var currentCulture      = GetLanguage();
        // The date-time template depends on the caller's role, the preview flag and the culture,
        // so it is resolved for each request.
        var dateTimeTemplateIn  = await _configurationService.GetDateTimeTemplate(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID, currentCulture);
        return await _mobileAccessService.ResendMobileAccess(aceCardId, mobileAccess, currentCulture, GetEmailTemplateLocalizedParameters(), dateTimeTemplateIn);
    }

    [HttpPost("{personId}/CreateMobileAccess")]
    public async Task<ResultModel<PersonCard>> CreateMobileAccess(Guid personId, [FromBody] string email)
    {
        Logger.LogInformation("[Custom] Create invite (access link) {PersonId}. ACEUserID: {AceUserId}", personId, CurrentUserInfo.ACEUserID);
        var resultPerson = await _personService.GetAsync(personId);
        // Every later ACE call needs ACEPersonID, so a missing person, missing model or empty ID
        // all end here with PersonIsNotFoundInACE.
        if (resultPerson.IsNotFound || resultPerson.Model == null || string.IsNullOrEmpty(resultPerson.Model.ACEPersonID))
        {
            return ResultModel<PersonCard>.FailureModelResult(ErrorCode.PersonIsNotFoundInACE, resultPerson.Errors, false);
        }
        
        var resultUpdateDate = await _aceService.GetPersonDateUpdateAsync(resultPerson.Model.ACEPersonID);
        // Optimistic concurrency check. If the person was edited in ACE after the local copy was
        // saved, the dates differ and the request stops before anything is created.
        if (resultPerson.Model.ACEUpdateDate != resultUpdateDate.Model)
        {
            return ResultModel<PersonCard>.FailureModelResult(ErrorCode.AceDataChangedOnExternalSite);
        }

        // The card is created in ACE first; the configuration is fetched whether or not this call
        // succeeds.
        var resultCard = await _aceService.CreateCardMobile(resultPerson.Model.ACEPersonID, CurrentUserInfo.ACEUserID);
        var 
          resultConfigurationService = await _configurationService.GetConfigurationSystemByRoleAsync(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);
        // A failed card creation returns before anything exists to roll back.
        if (resultCard.ResultCode != ResultCode.Success)
        {
            return ResultModel<PersonCard>.FailureModelResult(resultCard.ErrorCode, resultCard.Errors, false);
        }

        var    currentCultureIn = GetLanguage();
        // The date-time template comes from the role-based configuration fetched above and the
        // request culture.
        var    (dateModel, dateTimeTemplateIn) = _configurationService.GetDateTimeTemplates(resultConfigurationService.Model, currentCultureIn);
        var resultInvite = await _mobileAccessService.Create(personId, resultCard.Model, email, currentCultureIn, GetEmailTemplateLocalizedParameters(), dateTimeTemplateIn);
        if (resultInvite.ResultCode != ResultCode.Success)
        {
            // Rollback removes the new card, then reads ACE's update date again and stores it.
            // Without the re-save, the stored date would no longer match ACE after the removal,
            // and the next call would fail at the concurrency check with
            // AceDataChangedOnExternalSite.
            await _aceService.RemoveCardMobile(resultCard.Model.ACECardID);
            resultUpdateDate = await _aceService.GetPersonDateUpdateAsync(resultPerson.Model.ACEPersonID);
            await _personService.SaveACEUpdateDateAsync(resultPerson.Model.ACEPersonID, resultUpdateDate.Model);
            // Failure result built from the invite result.
            return ResultModel<PersonCard>.FailureModelResult(null, resultInvite);
        }

        // The invite and email are set on the card before assignment, so the card list passed to
        // AssignmentCardsAsync carries them.
        resultCard.Model.MobileInvite = resultInvite.Model;
        resultCard.Model.MobileEmail = email;

        var resultAssignmentCards = await _personService.AssignmentCardsAsync(personId, resultPerson.Model.ACEPersonID, new List<CardInfo> {resultCard.Model}, CurrentUserInfo.ACEUserID);
        if (resultAssignmentCards.ResultCode != ResultCode.Success)
        {
            // Same rollback as for a failed invite: remove the ACE card and resync the stored
            // update date.
            await _aceService.RemoveCardMobile(resultCard.Model.ACECardID);
            resultUpdateDate = await _aceService.GetPersonDateUpdateAsync(resultPerson.Model.ACEPersonID);
            await _personService.SaveACEUpdateDateAsync(resultPerson.Model.ACEPersonID, resultUpdateDate.Model);
            return ResultModel<PersonCard>.FailureModelResult(resultAssignmentCards.ErrorCode, resultAssignmentCards.Errors, false);
        }
        // send alert
        await _hubContext.Clients.All.SendAsync("personUpdated");
        // After a successful assignment the stored date is refreshed from ACE, so the next edit of
        // this person passes the concurrency check.
        resultUpdateDate = await _aceService.GetPersonDateUpdateAsync(resultPerson.Model.ACEPersonID);
        await _personService.SaveACEUpdateDateAsync(resultPerson.Model.ACEPersonID, resultUpdateDate.Model);
        // The response merges card fields from ACE with the UpdateDate returned by the assignment.
        return ResultModel<PersonCard>.SuccessModelResult(new PersonCard
        {
            MobileEmail        = resultCard.Model.MobileEmail,
            MobileInvite       = resultCard.Model.MobileInvite,
            ACECardID          = resultCard.Model.ACECardID,
            CardNumber         = resultCard.Model.Number,
            CardTypeID         = resultCard.Model.CardTypeID,
            CodeData           = resultCard.Model.CODEDATA,
            CodeData2          = resultCard.Model.CODEDATA2,
            UpdateDate         = resultAssignmentCards.Model.UpdateDate
        });
    }

    [HttpGet("{personId}/GetMobileAccessStatus")]
    public Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(Guid personId)
    {
        Logger.LogInformation("[Custom] Get invite status {PersonId}. ACEUserID: {AceUserId}", personId, CurrentUserInfo.ACEUserID);
        // Returns a list of statuses for the person, produced entirely by the service.
        return _mobileAccessService.GetMobileAccessStatus(personId);
    }

    [HttpGet("GetInstallers")]
    [IxdalinAuthorize(UserRoleEnum.Administrator)]
    public Task<ResultModel<List<Installer>>> GetInstallers()
    {
        Logger.LogInformation("[Custom] Open list of installers. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
        return _mobileAccessService.GetInstallersAsync();
    }

    [HttpPost("EditInstaller")]
    [IxdalinAuthorize(UserRoleEnum.Administrator)]
    public async Task<ResultModel<Installer>> EditInstaller([FromBody] Installer model)
    {
        // The null check comes before logging because the log line reads model.InstallerID; a null
        // body returns AssignMobileEmptyEmailsParam.
        if (model == null)
        {
            return ResultModel<Installer>.FailureModelResult(ErrorCode.AssignMobileEmptyEmailsParam);
        }
        Logger.LogInformation("[Custom] Create/Edit installer. InstallerID: {ModelInstallerId}. ACEUserID: {AceUserId}", model.InstallerID, CurrentUserInfo.ACEUserID);
        var currentCulture     = GetLanguage();
        var dateTimeTemplateIn = await _configurationService.GetDateTimeTemplate(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID, currentCulture);

        // The service covers both create and edit, and gets the same culture, email parameters and
        // template used for invite emails.
        return await _mobileAccessService.EditInstallerAsync(model, currentCulture, GetEmailTemplateLocalizedParameters(), dateTimeTemplateIn);
    }

    [HttpPost("SendInstaller/{installerId}")]
    [IxdalinAuthorize(UserRoleEnum.Administrator)]
    public async Task<ResultModel<Installer>> SendInstaller(string installerId, [FromBody] string email)
    {
        // The installer ID comes from the route and the email address from the raw request body.
        Logger.LogInformation("[Custom] Sending an invitation to an installer . InstallerID: {InstallerId}. ACEUserID: {AceUserId}", installerId, CurrentUserInfo.ACEUserID);
        var currentCulture     = GetLanguage();
        var dateTimeTemplateIn = await _configurationService.GetDateTimeTemplate(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID, currentCulture);
        return await _mobileAccessService.SendInstallerAsync(installerId, email, currentCulture, GetEmailTemplateLocalizedParameters(), dateTimeTemplateIn);
    }

    [HttpPost("DeleteInstaller")]
    [IxdalinAuthorize(UserRoleEnum.Administrator)]
    public Task<ResultModel<string>> DeleteInstaller([FromBody] string installerId)
    {
        Logger.LogInformation("[Custom] Delete Installer. InstallerID: {InstallerId}. ACEUserID: {AceUserId}", installerId, CurrentUserInfo.ACEUserID);
        // The installer ID comes from the request body as a plain string rather than from the
        // route.
        return _mobileAccessService.DeleteInstallerAsync(installerId);
    }

    [HttpGet("SystemInfo")]
    public Task<ResultModel<SystemInfo>> GetSystemInfo()
    {
        // Unlike the other actions, this one does not log and uses no per-user context, so it
        // stays open to both class-level roles.
        return _mobileAccessService.GetSystemInfoAsync();
    }
}
