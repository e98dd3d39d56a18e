/*
 * Serves the settings a client needs to run visits and administration: visit form options, the
 * current user with role configuration and language list, sign-in parameters, person, visitor and
 * company lookups, system configuration pages with preview mode, legal document PDFs, and a
 * translation reset. Most actions log the request and pass it to one of the three injected
 * services, then return the service result or wrap it in a ResultModel. Per-request state comes
 * from the inherited _currentUserInfo: its ACE error flag lets several actions stop before doing
 * any work, and its preview user ID tells the configuration service which configuration to read.
 * Configuration writes and preview handling depend on call order, as noted on
 * SetConfigurationSystems and ClosePreviewMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Configuration.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using VisitorResources = Ixdalin.Ace.VisitorManagement.Properties.Resources;

namespace Ixdalin.Ace.VisitorManagement.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(UserRoleEnum.Host, UserRoleEnum.Admin, UserRoleEnum.Admin)]
public class SettingController : BaseController<SettingController>
{
    /// <summary>
    /// Limit used for both visitor searches and again after they are merged. If ACE returns 500
    /// visitors and one more is appended, the sorted list of 501 is cut back to 500, so the visitor
    /// whose LastName sorts last is dropped.
    /// </summary>
    private const int MaximumVisitorsAmount = 500;

    private readonly IAceService _aceService;
    private readonly IVisitService _visitService;
    private readonly IConfigurationService _configurationService;
    /// <summary>
    /// Both option values are unwrapped once here. Later actions read their members directly.
    /// </summary>
    private readonly SettingsConfig _settingsConfig;
    private readonly EndpointConfig _endpointConfig;

    /// <summary>
    /// The logger, ClaimsPrincipal and ACE service go to the base controller, which supplies the
    /// _logger and _currentUserInfo members that every action uses.
    /// </summary>
    public SettingController(ILogger<SettingController> logger, IAceService aceService, IVisitService visitService, IConfigurationService configurationService, IOptions<SettingsConfig> settingsConfig, IOptions<EndpointConfig> endpointConfig, ClaimsPrincipal user) : base(logger, user, aceService)
    {
        _aceService = aceService;
        _visitService = visitService;
        _configurationService = configurationService;
        _settingsConfig = settingsConfig?.Value;
        _endpointConfig = endpointConfig?.Value;
    }

    /// <summary>
    /// Gets the settings to creating a visit.
    /// </summary>
    /// <returns>The system settings to creating a visits.</returns>
    [HttpGet("GetVisitSettings")]
    [AllowAnonymous]
    public async Task<ResultModel<SettingModel>> GetVisitSettings()
    {
        _logger.LogInformation("[Custom] Get settings to creating a visit. ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // Checked before any service call, so an ACE error returns at once with the stored error
        // and no lookups run.
        if (_currentUserInfo.IsAceApiError)
        {
            return ResultModel<SettingModel>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
        }

        var visitorClassesResultModel = await _aceService.GetVisitorClassesAsync().ConfigureAwait(false);

        var visitorTitlesResultModel = await _visitService.GetVisitorTitlesAsync().ConfigureAwait(false);
        // A null model from the service starts an empty list. Otherwise the five built-in titles
        // are added to the list the service returned. A stored title that matches one of them
        // appears only once, because Distinct is applied below.
        var visitorTitles = visitorTitlesResultModel.Model ?? new List<string>();
        visitorTitles.Add(ResourceByName("Title_Mr"));
        visitorTitles.Add(ResourceByName("Title_Ms"));
        visitorTitles.Add(ResourceByName("Title_Mrs"));
        visitorTitles.Add(ResourceByName("Title_Dr"));
        visitorTitles.Add(ResourceByName("Title_Prof"));

        var visitSystemConfigurationResultModel = await _configurationService.GetConfigurationSystemByRoleAsync(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);

        var documentUploadMode = DocumentUploadMode.Standard;
        // Standard is kept when the configuration lookup fails. On success, the
        // "DocumentUploadMode" entry must exist and hold an integer string, or the indexer or
        // int.Parse throws. The parsed number is cast straight to the enum.
        if (visitSystemConfigurationResultModel.ResultCode == ResultCode.Success)
        {
            documentUploadMode = (DocumentUploadMode)int.Parse(visitSystemConfigurationResultModel.Model["DocumentUploadMode"].Value, CultureInfo.CurrentCulture);
        }
        
        return ResultModel<SettingModel>.SuccessModelResult(new SettingModel
        {
            VisitorClasses = visitorClassesResultModel?.Model ?? new List<VisitorClass>(),
            VisitorTitles = visitorTitles.Distinct().OrderBy(d => d).ToList(),
            DocumentUploadMode = documentUploadMode
        });
    }

    /// <summary>
    /// Gets the system settings.
    /// </summary>
    /// <returns>The user with system settings.</returns>
    [HttpGet("GetCurrentUser")]
    [AllowAnonymous]
    public async Task<ResultModel<CurrentUser>> GetCurrentUser()
    {
        _logger.LogInformation("[Custom] Get system settings. ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The Visitor role configuration is always loaded first. If it fails, the action returns
        // that result's error code and errors, and nothing on the user is changed.
        var systemConfigurationResultModel =
            await _configurationService.GetConfigurationSystemByRoleAsync(UserRoleEnum.Visitor, _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);
        if (systemConfigurationResultModel.ResultCode == ResultCode.Failure)
        {
            return ResultModel<CurrentUser>.FailureModelResult(systemConfigurationResultModel.ErrorCode, systemConfigurationResultModel.Errors);
        }

        // Both slots start with the Visitor configuration. RoleConfigurationSystem is replaced
        // below when the user has a role, and VisitorConfigurationSystem stays Visitor-based for
        // the mobile access check.
        _currentUserInfo.ConfigurationSystem.VisitorConfigurationSystem = systemConfigurationResultModel.Model;
        _currentUserInfo.ConfigurationSystem.RoleConfigurationSystem = systemConfigurationResultModel.Model;

        // For preview mode.
        if (_currentUserInfo.UserRole.HasValue)
        {
            // The result's Model is assigned as returned, for the user's own role and preview ID.
            var previewSystemConfigurationResultModel =
                await _configurationService.GetConfigurationSystemByRoleAsync(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);
            _currentUserInfo.ConfigurationSystem.RoleConfigurationSystem = previewSystemConfigurationResultModel.Model;
        }

        var cultures = ConfigurationHelper.Languages;
        // Blank codes are skipped. An unknown culture name makes the CultureInfo constructor throw
        // CultureNotFoundException, which is logged so the loop goes on to the next code.
        // ContainsKey keeps Add from throwing on a repeat: for the codes "en-US", "" and "en-US",
        // only one entry is added.
        foreach (var culture in cultures)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(culture))
                {
                    continue;
                }

                var cult = new CultureInfo(culture);
                if (!_currentUserInfo.Languages.ContainsKey(culture))
                {
                    _currentUserInfo.Languages.Add(culture, GetCombinedNames(cult));
                }
            }
            catch (CultureNotFoundException ex)
            {
                _logger.LogWarning(
                    "Settings contain a language that is not supported on the system: {Message}",
                    ex.Message);
            }
        }

        // Timeouts, the upload limit and the backend provider name are copied from settings onto
        // the returned user.
        _currentUserInfo.StartoverTimeoutAskSeconds = _settingsConfig.StartoverTimeoutAskSeconds;
        _currentUserInfo.StartoverTimeoutResetSeconds = _settingsConfig.StartoverTimeoutResetSeconds;
        _currentUserInfo.MaximumUploadFileSizeBytes = _settingsConfig.MaximumUploadFileSizeBytes;
        _currentUserInfo.MobileAccessBackend = _settingsConfig.MobileAccess.BackendProvider.ToString();

        var visitorSystemConfiguration = _currentUserInfo.ConfigurationSystem.VisitorConfigurationSystem;

        // Mobile access needs both conditions. The visitor configuration must grant the field, and
        // the user must pass the scope check. Because && short-circuits, the scope check is
        // skipped when the field is not granted.
        _currentUserInfo.IsMobileAccessEnabled = 
            visitorSystemConfiguration.HaveAccessToField("Ixdalin_BackendConnectionEnabled") &&
            _currentUserInfo.CheckMobileAccessScope(_settingsConfig.MobileAccess.Scope);

        // Unlike the other actions, this one checks for an ACE error only after the user has been
        // filled in. On error it returns a failure instead of the user.
        if (_currentUserInfo.IsAceApiError)
        {
            return ResultModel<CurrentUser>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
        }

        return ResultModel<CurrentUser>.SuccessModelResult(_currentUserInfo);
    }

    /// <summary>
    /// Keeps the first word of EnglishName and, if not blank, the first word of NativeName,
    /// capitalises each, and joins them with " - ". For example, German (Germany) with native name
    /// Deutsch (Deutschland) gives "German - Deutsch". The text is empty only if the English first
    /// word is empty.
    /// </summary>
    private string GetLanguageName(CultureInfo cult)
    {
        var result = string.Empty;
        var resultName = cult.EnglishName.Split(new char[] { ' ' }, 2);
        if (resultName.Length > 0)
        {
            result = resultName[0].FirstCharToUpper();
        }
        resultName = cult.NativeName.Split(new char[] { ' ' }, 2);
        if (resultName.Length > 0 && !string.IsNullOrWhiteSpace(resultName[0]))
        {
            result += " - " + resultName[0].FirstCharToUpper();
        }
        return result;
    }

    /// <summary>
    /// The two Chinese cultures get fixed names. Under GetLanguageName, both would shrink to the
    /// first English word, "Chinese", and the two could not be told apart in the language list.
    /// </summary>
    private string GetCombinedNames(CultureInfo cult)
    {
        return cult.Name switch
        {
            "zh-CN" => "Chinese (Simplified) - 中文(简体)",
            "zh-TW" => "Chinese (Traditional) - 中文(繁體)",
            _ => GetLanguageName(cult),
        };
    }

    /// <summary>
    /// Gets identity-server params.
    /// </summary>
    /// <returns>The identity-server params.</returns>
    [HttpGet("GetIdentityServer")]
    [AllowAnonymous]
    public async Task<ResultModel<IdentityServerConfig>> GetIdentityServer()
    {
        // An ACE error stops the action before any settings are read.
        if (_currentUserInfo.IsAceApiError)
        {
            return ResultModel<IdentityServerConfig>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
        }
        
        // Mobile access scope is added to the identity-server scope, after a space, only when
        // three things hold: the backend is IdentityServer, a mobile scope is set, and the Visitor
        // configuration grants the field. For example, base scope "a b" with mobile scope "c"
        // becomes "a b c".
        var scope = _settingsConfig.IdentityServer.scope;

        if (_settingsConfig.MobileAccess?.BackendProvider == MobileAccessBackendEnum.IdentityServer && 
            !string.IsNullOrEmpty(_settingsConfig.MobileAccess?.Scope))
        {
            // Get the Visitor configuration scope.
            var visitorRoleConfigResult = await _configurationService.GetConfigurationSystemByRoleAsync(UserRoleEnum.Visitor, _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);

            if (visitorRoleConfigResult.Model.HaveAccessToField("Ixdalin_BackendConnectionEnabled"))
            {
                scope += $" {_settingsConfig.MobileAccess.Scope}";
            }
        }

        return ResultModel<IdentityServerConfig>.SuccessModelResult(new IdentityServerConfig
        {
            authority = _settingsConfig.IdentityServer.authority,
            client_id = _settingsConfig.IdentityServer.client_id,
            redirect_uri = $"{_endpointConfig.Scheme}://{_endpointConfig.Host}:{_endpointConfig.Port}/signin",
            response_type = _settingsConfig.IdentityServer.response_type,
            scope = scope,
            post_logout_redirect_uri = $"{_endpointConfig.Scheme}://{_endpointConfig.Host}:{_endpointConfig.Port}/signout",
            automaticSilentRenew = _settingsConfig.IdentityServer.automaticSilentRenew,
            monitorSession = _settingsConfig.IdentityServer.monitorSession,
            silent_redirect_uri = $"{_endpointConfig.Scheme}://{_endpointConfig.Host}:{_endpointConfig.Port}/silentrefresh",
            checkSessionInterval = _settingsConfig.IdentityServer.checkSessionInterval,
            silentRequestTimeout = _settingsConfig.IdentityServer.silentRequestTimeout
        });
    }

    /// <summary>
    /// Get list of persons.
    /// </summary>
    /// <param name="search">The search text.</param>
    /// <returns>The list of persons.</returns>
    [HttpPost("GetPersons")]
    [IxdalinAuthorize(UserRoleEnum.Host, UserRoleEnum.Admin)]
    public async Task<ResultModel<IList<Person>>> GetPersons([FromBody] string search)
    {
        _logger.LogInformation("[Custom] Get list of hosts/attendants. Search: {search} ACEUserID: {ACEUserID}", search, _currentUserInfo.ACEUserID);

        // The search is passed with an empty second argument. On failure, only the first error is
        // kept, and it is null if the service gave no errors.
        var personResultModel = await _aceService.GetPersonsAsync(search, "").ConfigureAwait(false);

        return personResultModel.ResultCode == ResultCode.Success
            ? personResultModel
            : ResultModel<IList<Person>>.FailureModelResult(ErrorCode.AceApiError, personResultModel.Errors.FirstOrDefault());
    }

    /// <summary>
    /// Get list of visitors with given search. If search is null or empty, then gets only visitors created earlier.
    /// </summary>
    /// <param name="search">The search text.</param>
    /// <returns>The list of visitors.</returns>
    [HttpPost("GetVisitors")]
    public async Task<ResultModel<List<AceVisitor>>> GetVisitors([FromBody, StringLength(512)] string search)
    {
        _logger.LogInformation("[Custom] Get list of visitors. Search: {search} ACEUserID: {ACEUserID}", search, _currentUserInfo.ACEUserID);

        // The ACE search runs first. If it fails, the action returns the first error and skips the
        // visit service.
        var visitorResultModel = await _aceService.GetVisitorsAsync(search, MaximumVisitorsAmount).ConfigureAwait(false);

        if (visitorResultModel.ResultCode != ResultCode.Success)
        {
            return ResultModel<List<AceVisitor>>.FailureModelResult(ErrorCode.AceApiError, visitorResultModel.Errors.FirstOrDefault());
        }

        // The same text is also searched through the visit service. Only that result's first
        // visitor is used. If its ACEVisitorID is missing from the ACE list, it is fetched from
        // ACE by that ID and appended when found. Otherwise it is ignored.
        var visitorResultModelByUniqueID = await _visitService.GetVisitorsAsync(null, search, MaximumVisitorsAmount).ConfigureAwait(false);

        if (visitorResultModelByUniqueID.ResultCode == ResultCode.Success && visitorResultModelByUniqueID.Model.Any() &&
            visitorResultModel.Model.All(v => v.ACEVisitorID != visitorResultModelByUniqueID.Model.First().ACEVisitorID))
        {
            var aceVisitor = await _aceService.GetVisitorAsync(visitorResultModelByUniqueID.Model.First().ACEVisitorID).ConfigureAwait(false);

            if (aceVisitor.ResultCode == ResultCode.Success && aceVisitor.Model != null)
            {
                visitorResultModel.Model.Add(aceVisitor.Model);
            }
        }

        // The merged list is sorted by LastName and cut to the limit, because the appended visitor
        // can make it exceed MaximumVisitorsAmount.
        return ResultModel<List<AceVisitor>>.SuccessModelResult(visitorResultModel.Model.OrderBy(d => d.LastName).Take(MaximumVisitorsAmount).ToList());
    }

    /// <summary>
    /// Get list of companies.
    /// </summary>
    /// <returns>The list of companies.</returns>
    [HttpGet("GetCompanies")]
    public async Task<ResultModel<IList<Company>>> GetCompanies()
    {
        _logger.LogInformation("[Custom] Get companies ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The service result is returned unchanged.
        return await _aceService.GetCompaniesAsync();
    }

    /// <summary>
    /// Get system configuration.
    /// </summary>
    /// <param name="group">The configuration menu name.</param>
    /// <returns>The system configuration.</returns>
    [HttpGet("{group}")]
    [IxdalinAuthorize(UserRoleEnum.Admin)]
    public async Task<ResultModel<ConfigurationPage>> GetConfigurationSystems(string group)
    {
        _logger.LogInformation("[Custom] Get get configurationSystems. ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The current preview user ID is passed, so an administrator in preview sees their preview
        // configuration.
        return await _configurationService.GetConfigurationSystemAsync(group, typeof(VisitorResources),
            _currentUserInfo.IsPreviewUserID);
    }

    /// <summary>
    /// Close the Administrator preview mode.
    /// </summary>
    /// <param name="group">The configuration menu name.</param>
    /// <returns>The system configuration.</returns>
    [HttpGet("ClosePreview/{group}")]
    [AllowAnonymous]
    public async Task<ResultModel<ConfigurationPage>> ClosePreviewMode(string group)
    {
        _logger.LogInformation("[Custom] Close preview-mode. ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The page is read before preview mode is closed, so it reflects the state the user was
        // previewing. IsPreviewMode is then set to false on the returned copy.
        var data = await _configurationService.GetConfigurationSystemAsync(group, typeof(VisitorResources),
            _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);
        
        await _configurationService.ClosePreviewModeAsync(_currentUserInfo.ACEUserID).ConfigureAwait(false);

        data.Model.IsPreviewMode = false;

        return data;
    }

    /// <summary>
    /// Set system configuration.
    /// </summary>
    /// <param name="group">The configuration menu name.</param>
    /// <param name="model">The configuration menu model.</param>
    /// <returns>The system configuration.</returns>
    [HttpPost("{group}")]
    [IxdalinAuthorize(UserRoleEnum.Admin)]
    public async Task<ResultModel<ConfigurationPage>> SetConfigurationSystems(string group, [FromBody] ConfigurationPage model)
    {
        _logger.LogInformation("[Custom] Save new system settings. Group: {group} ACEUserID: {ACEUserID}", group, _currentUserInfo.ACEUserID);

        // A failed save returns its error code and errors, with no unlock and no reload.
        var saveResult = await _configurationService.SetConfigurationSystemAsync(group, model, _currentUserInfo.ACEUserID).ConfigureAwait(false);
        if (saveResult.ResultCode != ResultCode.Success)
        {
            return ResultModel<ConfigurationPage>.FailureModelResult(saveResult.ErrorCode, saveResult.Errors);
        }
        // Only an explicit non-preview save unlocks the group's host and visitor menus. A null
        // model fails both comparisons, so it neither unlocks nor uses a user ID.
        if (model?.IsPreviewMode == false)
        {
            await _configurationService.UnlockMenuHostAndVisitorAsync(group).ConfigureAwait(false);
        }
        // After a preview save, the page is reloaded for this user's ACEUserID. Otherwise it is
        // reloaded with an empty ID.
        var userID = model?.IsPreviewMode == true ? _currentUserInfo.ACEUserID : "";
        return await _configurationService.GetConfigurationSystemAsync(
            group,
            typeof(VisitorResources),
            userID).ConfigureAwait(false);
    }

    /// <summary>
    /// Content type sent with every legal document download.
    /// </summary>
    private const string MimeTypePdf = "application/pdf";

    /// <summary>
    /// Changes role preview mode for user.
    /// </summary>
    /// <param name="role">Visitor preview mode.</param>
    /// <returns>The result model.</returns>
    [HttpPost("ChangeRolePreview")]
    [AllowAnonymous]
    public async Task<ResultModel> ChangeRolePreviewMode([FromBody] UserRoleEnum role)
    {
        _logger.LogInformation("[Custom] Change role preview-mode ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The requested role and the current preview user ID go to the service, and its result is
        // returned as is.
        return await _configurationService.ChangeRolePreviewModeAsync(role, _currentUserInfo.IsPreviewUserID);
    }

    /// <summary>
    /// Gets the PDF-file of legal document by link.
    /// </summary>
    /// <param name="documentType">The type of legal document.</param>
    /// <returns>The PDF-file.</returns>
    [HttpGet("LegalDocument/{documentType}/download/{fileName}.pdf")]
    [AllowAnonymous]
    public async Task<IActionResult> DownloadLegalDocument(LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.TermsOfUse)
    {
        // The document is fetched with the flag set to true, where GetLegalDocument passes false.
        // The response is 404 when the document is not found, when the lookup fails, or when it
        // has no bytes or zero bytes.
        var legalDocument = await _configurationService.GetLegalDocumentAsync(documentType, true).ConfigureAwait(false);

        if (legalDocument.IsNotFound || 
            legalDocument.ResultCode == ResultCode.Failure ||
            legalDocument.Model.FileValue == null ||
            legalDocument.Model.FileValue.Length == 0)
        {
            return NotFound();
        }

        // The stored bytes are wrapped in a MemoryStream and streamed as a PDF.
        return new FileStreamResult(new MemoryStream(legalDocument.Model.FileValue), MimeTypePdf);
    }

    /// <summary>
    /// Gets the legal document.
    /// </summary>
    /// <param name="documentType">The type of legal document.</param>
    /// <returns>The link of legal document.</returns>
    [HttpGet("LegalDocument")]
    [AllowAnonymous]
    public async Task<ResultModel<FileData>> GetLegalDocument(LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.TermsOfUse)
    {
        var legalDocument = await _configurationService.GetLegalDocumentAsync(documentType, false).ConfigureAwait(false);

        // Not found is reported as a success with a null model and IsNotFound set, not as a
        // failure.
        if (legalDocument.IsNotFound || legalDocument.Model == null)
        {
            var notFoundResult = ResultModel<FileData>.SuccessModelResult(null);
            notFoundResult.IsNotFound = true;
            return notFoundResult;
        }

        return legalDocument;
    }

    /// <summary>
    /// Sets the PDF-file of legal document.
    /// </summary>
    /// <param name="file">The PDF-file of document.</param>
    /// <param name="documentName">The document name.</param>
    /// <param name="documentType">The legal document type.</param>
    /// <returns>The link to PDF-file.</returns>
    [HttpPost("LegalDocument/upload")]
    [IxdalinAuthorize(UserRoleEnum.Admin)]
    public async Task<ResultModel<FileData>> SetLegalDocument(IFormFile file, [FromForm] string documentName, [FromForm] LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.TermsOfUse)
    {
        _logger.LogInformation("[Custom] Change legal document. DocumentType: {DocumentType} ACEUserID: {ACEUserID}", documentType, _currentUserInfo.ACEUserID);

        // Checks run only when a file is sent; a null file goes straight to the service. A file is
        // rejected if it is empty, larger than MaximumUploadFileSizeBytes, or named with any
        // DenyFiles ending (case-insensitive). All three cases use the same error code. With a
        // limit of 1048576, a 2000000-byte file is rejected; with ".exe" denied, "a.EXE" is
        // rejected.
        if (file != null && 
            (file.Length == 0 || file.Length > _settingsConfig.MaximumUploadFileSizeBytes 
             || _settingsConfig.DenyFiles.Any(ft => file.FileName.EndsWith(ft, StringComparison.OrdinalIgnoreCase))))
        {
            return ResultModel<FileData>.FailureModelResult(ErrorCode.FileTooLarge);
        }
        
        var saveResult = await _configurationService.SetLegalDocumentAsync(file, documentName, documentType).ConfigureAwait(false);

        if (saveResult.ResultCode != ResultCode.Success)
        {
            return ResultModel<FileData>.FailureModelResult(ErrorCode.FileTooLarge);
        }

        // The response is read back through GetLegalDocument, so it shows what was stored.
        var result = await GetLegalDocument(documentType).ConfigureAwait(false);

        return result;
    }

    /// <summary>
    /// Reset all translations to their original state.
    /// </summary>
    /// <returns>The result model.</returns>
    [HttpPost("ResetConfigurationText")]
    [IxdalinAuthorize(UserRoleEnum.Admin)]
    public Task<ResultModel> ResetConfigurationText()
    {
        _logger.LogInformation("[Custom] Reset translations to their original state. ACEUserID: {ACEUserID}", _currentUserInfo.ACEUserID);

        // The service task is returned directly, without being awaited here.
        return _configurationService.ResetConfigurationTextAsync();
    }
}
