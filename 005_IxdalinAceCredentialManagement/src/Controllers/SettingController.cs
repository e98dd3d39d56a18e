/*
 * Exposes HTTP endpoints that read and change application settings: lookup data for building a
 * person form, the current user's role configuration and languages, identity-provider client
 * settings, grouped configuration pages with a preview mode, and uploadable legal documents. Most
 * actions log the caller's ACE user id, then delegate to the injected ACE, person or configuration
 * service and return its ResultModel, sometimes reshaped. GetCurrentUser fills CurrentUserInfo
 * from role configuration and settings before returning it. The class-level attribute admits
 * Administrator and Visitor roles, some actions narrow that to Administrator, and
 * GetIdentityServer accepts anonymous callers.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Asp.Versioning;
using Ixdalin.Ace.CredentialManagement.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using System.Linq;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using static System.String;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Configuration.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.Properties;

namespace Ixdalin.Ace.CredentialManagement.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so every
    /// action route starts with api/Setting.
    /// </summary>
    [ApiController, ApiVersion("1.0"), Route("api/[controller]")]
    [IxdalinAuthorize(UserRoleEnum.Administrator, UserRoleEnum.Visitor)]
    public class SettingController : BaseController<SettingController>
    {
        private readonly IAceService _aceService;
        private readonly IPersonService _personService;
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Bound settings, read for start-over timeouts, the upload size limit, mobile access and
        /// identity-provider values.
        /// </summary>
        private readonly SettingsConfig _settingsConfig;
        /// <summary>
        /// Scheme, host and port used to build the signin, signout and silentrefresh redirect URIs.
        /// </summary>
        private readonly EndpointConfig _endpointConfig;

        /// <summary>
        /// The claims principal, logger and ACE service go to the base controller; the remaining
        /// services and the two option values are kept for the actions.
        /// </summary>
        public SettingController(ILogger<SettingController> logger, IAceService aceService, IConfigurationService configurationService, IOptions<SettingsConfig> settingsConfig, IOptions<EndpointConfig> endpointConfig, IPersonService personService, System.Security.Claims.ClaimsPrincipal user) : base(logger, user, aceService)
        {
            _aceService = aceService;
            _configurationService = configurationService;
            // A null IOptions leaves the field null instead of throwing here.
            _settingsConfig = settingsConfig?.Value;
            _endpointConfig = endpointConfig?.Value;
            _personService = personService;
        }

        #region [Configuration]
        /// <summary>
        /// Collects the lookups for a person-creation form; only the Model of each service result
        /// is copied, and the result codes of these calls are not inspected.
        /// </summary>
        [HttpGet("GetPersonSettings")]
        public async Task<ResultModel<SettingModel>> GetPersonSettings()
        {
            Logger.LogInformation("[Custom] Get settings to create a person. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            var companies = await _aceService.GetCompaniesAsync();
            
            // Starts from the stored titles, or an empty list when Model is null, then appends the
            // five built-in localized titles.
            var titles = (await _personService.GetTitlesAsync()).Model ?? new List<string>();
            titles.Add(ResourceByName(nameof(Resources.Title_Mr)));
            titles.Add(ResourceByName(nameof(Resources.Title_Ms)));
            titles.Add(ResourceByName(nameof(Resources.Title_Mrs)));
            titles.Add(ResourceByName(nameof(Resources.Title_Dr)));
            titles.Add(ResourceByName(nameof(Resources.Title_Prof)));

            var personClasses = await _aceService.GetPersClassesAsync();
            var authorizations = await _aceService.GetAuthorizationsAsync();

            // Distinct drops a stored title that equals a built-in resource text, so each one
            // appears once, and the list is then sorted with the default string comparer.
            return ResultModel<SettingModel>.SuccessModelResult(new SettingModel()
            {
                PersonTitles = titles.Distinct().OrderBy(d => d).ToList(),
                Companies = companies.Model,
                PersonClasses = personClasses.Model,
                Authorizations = authorizations.Model
            });
        }

        
        /// <summary>
        /// Builds the CurrentUserInfo payload in order: the Visitor configuration as the person
        /// baseline, then the user's own role configuration when a role is set, then supported
        /// languages and values from settings.
        /// </summary>
        [HttpGet("GetCurrentUser")]
        public async Task<ResultModel<Common.CurrentUser>> GetCurrentUser()
        {
            Logger.LogInformation("[Custom] Get system settings. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);

            //Get Role configuration 
            var resultPersonConfigurationSystem = await _configurationService.GetConfigurationSystemByRoleAsync(UserRoleEnum.Visitor, CurrentUserInfo.IsPreviewUserID);
            // A failed Visitor lookup ends the request with its errors; the role lookup below has
            // no such check and its Model is stored as returned.
            if (resultPersonConfigurationSystem.ResultCode == ResultCode.Failure)
                return ResultModel<Common.CurrentUser>.FailureModelResult(resultPersonConfigurationSystem.Errors);
            //Set Configuration
            CurrentUserInfo.ConfigurationSystem.PersonConfigurationSystem = resultPersonConfigurationSystem.Model;
            // The role configuration defaults to the Visitor configuration, so it is still set
            // when UserRole is null.
            CurrentUserInfo.ConfigurationSystem.RoleConfigurationSystem = resultPersonConfigurationSystem.Model;
            if (CurrentUserInfo.UserRole != null)
            {
                var resultRoleConfigurationSystem = await _configurationService.GetConfigurationSystemByRoleAsync(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);
                CurrentUserInfo.ConfigurationSystem.RoleConfigurationSystem = resultRoleConfigurationSystem.Model;
            }


            // Each configured language code becomes a display name; blank codes are skipped, codes
            // already present are not added twice, and codes the system cannot resolve are logged
            // and skipped without failing the request.
            foreach (var language in ConfigurationHelper.Languages)
            {
                try
                {
                    if (IsNullOrWhiteSpace(language)) continue;

                    // Throws CultureNotFoundException for an unknown culture name, which the catch
                    // below handles.
                    var cult = new CultureInfo(language);

                    if (!CurrentUserInfo.Languages.ContainsKey(language))
                        CurrentUserInfo.Languages.Add(language, GetCombinedNames(cult));
                }
                catch (CultureNotFoundException nf)
                {
                    Logger.LogWarning(nf, "Settings contain a language that is not supported on the system");
                }
            }
            // Timing and upload limits are copied onto the user object so the client receives them
            // together with the configuration.
            CurrentUserInfo.StartoverTimeoutAskSeconds = _settingsConfig.StartoverTimeoutAskSeconds;
            CurrentUserInfo.StartoverTimeoutResetSeconds = _settingsConfig.StartoverTimeoutResetSeconds;
            CurrentUserInfo.MaximumUploadFileSizeBytes = _settingsConfig.MaximumUploadFileSizeBytes;
            CurrentUserInfo.MobileAccessBackend = _settingsConfig.MobileAccess.BackendProvider.ToString();
            // Mobile access needs both the backend-connection field on the Visitor configuration
            // and a passing scope check against the configured mobile-access scope.
            CurrentUserInfo.IsMobileAccessEnabled = CurrentUserInfo.ConfigurationSystem.PersonConfigurationSystem.HaveAccessToField(nameof(Resources.Ixdalin_BackendConnectionEnabled)) && CurrentUserInfo.CheckMobileAccessScope(_settingsConfig.MobileAccess.Scope);
            return ResultModel<Common.CurrentUser>.SuccessModelResult(CurrentUserInfo);
        }

        /// <summary>
        /// Returns OIDC client settings from SettingsConfig.IdentityServer plus redirect URIs
        /// derived from the endpoint address, without requiring an authenticated caller.
        /// </summary>
        [AllowAnonymous]
        [HttpGet("GetIdentityServer")]
        public async Task<ResultModel<IdentityServerConfig>> GetIdentityServer()
        {
            var scope = _settingsConfig.IdentityServer.scope;

            // The mobile-access scope is appended only when the backend provider equals the enum
            // value tested here, a scope is configured, and the Visitor configuration enables the
            // backend-connection field; for example a base of "openid profile" with scope "mobile"
            // becomes "openid profile mobile".
            if (_settingsConfig.MobileAccess?.BackendProvider == MobileAccessBackendEnum.Gallagher && !string.IsNullOrEmpty(_settingsConfig.MobileAccess?.Scope))
            {
                var getResult = await _configurationService.GetConfigurationSystemByRoleAsync(UserRoleEnum.Visitor, CurrentUserInfo.IsPreviewUserID);
                if (getResult.Model.HaveAccessToField(nameof(Resources.Ixdalin_BackendConnectionEnabled)))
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
                silentRequestTimeout = _settingsConfig.IdentityServer.silentRequestTimeout,
            });
        }

        /// <summary>
        /// The search term is read from the JSON body as a bare string; on any non-success result
        /// only the first error is passed back in a new failure result, while success returns the
        /// service result unchanged.
        /// </summary>
        [HttpPost("GetPersons")]
        public async Task<ResultModel<IList<AcePersonShort>>> GetPersons([FromBody] string search)
        {
            Logger.LogInformation("[Custom] Get list of persons. Search: {Search} ACEUserID: {AceUserId}", search, CurrentUserInfo.ACEUserID);
            var result = await _aceService.GetPersonsAsync(search);
            if (result.ResultCode != ResultCode.Success) 
                return ResultModel<IList<AcePersonShort>>.FailureModelResult(result.Errors.FirstOrDefault());
            return result;
        }

        [HttpGet("GetCompanies")]
        public Task<ResultModel<IList<Company>>> GetCompanies()
        {
            Logger.LogInformation("[Custom] Get companies ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            // The service task is returned directly without awaiting, so no extra state machine is
            // created here.
            return _aceService.GetCompaniesAsync();
            
        }
        
        /// <summary>
        /// Literal GET routes above take precedence, so this catches any other single segment, such
        /// as api/Setting/General, as the group name; Administrator only.
        /// </summary>
        [HttpGet("{group}")]
        [IxdalinAuthorize(UserRoleEnum.Administrator)]
        public Task<ResultModel<ConfigurationPage>> GetConfigurationSystems(string group)
        {
            Logger.LogInformation("[Custom] Get get configurationSystems. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            return _configurationService.GetConfigurationSystemAsync(group, typeof(Resources), CurrentUserInfo.IsPreviewUserID);
        }

        /// <summary>
        /// Loads the page first, then closes preview mode for this user, and clears IsPreviewMode
        /// on the already-loaded model so the response shows the closed state without a second
        /// read.
        /// </summary>
        [HttpGet("ClosePreview/{group}")]
        public async Task<ResultModel<ConfigurationPage>> ClosePreviewMode(string group)
        {
            Logger.LogInformation("[Custom] Close preview-mode. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            var data = await _configurationService.GetConfigurationSystemAsync(group, typeof(Resources), CurrentUserInfo.IsPreviewUserID);
            await _configurationService.ClosePreviewModeAsync(CurrentUserInfo.ACEUserID);
            data.Model.IsPreviewMode = false;
            return data;
        }

        /// <summary>
        /// Saves the page under the caller's ACE user id, then reloads it so the response reflects
        /// what was stored; a save failure returns only its errors.
        /// </summary>
        [HttpPost("{group}")]
        [IxdalinAuthorize(UserRoleEnum.Administrator)]
        public async Task<ResultModel<ConfigurationPage>> SetConfigurationSystems(string group, [FromBody] ConfigurationPage model)
        {
            Logger.LogInformation("[Custom] Save new system settings. Group: {Group} ACEUserID: {AceUserId}", group, CurrentUserInfo.ACEUserID);
            var result = await _configurationService.SetConfigurationSystemAsync(group, model, CurrentUserInfo.ACEUserID);
            if (result.ResultCode != ResultCode.Success)
                return ResultModel<ConfigurationPage>.FailureModelResult(result.Errors);
            return await _configurationService.GetConfigurationSystemAsync(group, typeof(Resources), CurrentUserInfo.IsPreviewUserID);
        }

        [HttpPost("ChangeRolePreview")]
        [IxdalinAuthorize(UserRoleEnum.Administrator, UserRoleEnum.Visitor)]
        public Task<ResultModel> ChangeRolePreviewMode([FromBody] UserRoleEnum role)
        {
            Logger.LogInformation("[Custom] Change role preview-mode ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            return _configurationService.ChangeRolePreviewModeAsync(role, CurrentUserInfo.IsPreviewUserID);
        }

        /// <summary>
        /// Only documentType is bound from the route; the fileName segment shapes the URL and is
        /// never read. A missing document, a failed lookup, or a document without bytes gives 404;
        /// otherwise the bytes are sent as application/pdf.
        /// </summary>
        [HttpGet("LegalDocument/{documentType}/download/{fileName}.pdf")]
        public async Task<IActionResult> DownloadLegalDocument(LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.Policies)
        {
            var result = await _configurationService.GetLegalDocumentAsync(documentType, withFileValue: true);
            if (result.IsNotFound || result.ResultCode == ResultCode.Failure || result.Model.FileValue == null || result.Model.FileValue.Length == 0)
            {
                return NotFound();
            }

            // FileStreamResult disposes the stream after writing the response.
            var stream = new System.IO.MemoryStream(result.Model.FileValue);
            return new FileStreamResult(stream, "application/pdf");
        }
        /// <summary>
        /// Fetches the document metadata without its bytes; a missing document is reported as a
        /// success result with a null model and IsNotFound set, not as a failure.
        /// </summary>
        [HttpGet("LegalDocument")]
        public async Task<ResultModel<FileData>> GetLegalDocument(LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.Policies)
        {
            var result = await _configurationService.GetLegalDocumentAsync(documentType);
            if (result.IsNotFound || result.Model == null)
            {
                var no_contect = ResultModel<FileData>.SuccessModelResult(null);
                no_contect.IsNotFound = true; // return file not found
                return no_contect;
            }
            return result;
        }
        
        /// <summary>
        /// Rejects a missing or empty file, one larger than MaximumUploadFileSizeBytes, or one
        /// whose name ends with any DenyFiles entry regardless of case; with a limit of 5,000,000 a
        /// 5,000,001-byte file is refused. Any service failure is reported as BadRequest, and
        /// success reloads the metadata through GetLegalDocument.
        /// </summary>
        [HttpPost("LegalDocument/upload")]
        [IxdalinAuthorize(UserRoleEnum.Administrator)]
        public async Task<ResultModel<FileData>> SetLegalDocument(IFormFile file, [FromForm] string documentName, [FromForm] LegalDocumentTypeEnum documentType = LegalDocumentTypeEnum.Policies)
        {
            Logger.LogInformation("[Custom] Change legal document. DocumentType: {DocumentType} ACEUserID: {AceUserId}", documentType, CurrentUserInfo.ACEUserID);
            //validate
            if (file == null || file.Length == 0 || file.Length > _settingsConfig.MaximumUploadFileSizeBytes || SettingsConfig.DenyFiles.Any(ft => file.FileName.EndsWith(ft, StringComparison.OrdinalIgnoreCase)))
                return ResultModel<FileData>.FailureModelResult(ErrorCode.BadRequest);
            //change
            var response = await _configurationService.SetLegalDocumentAsync(file, documentName, documentType);
            if (response.ResultCode != ResultCode.Success)
                return ResultModel<FileData>.FailureModelResult(ErrorCode.BadRequest);

            return await GetLegalDocument(documentType);
        }

        /// <summary>
        /// Administrator only; the service's result is passed through unchanged.
        /// </summary>
        [HttpPost("ResetConfigurationText")]
        [IxdalinAuthorize(UserRoleEnum.Administrator)]
        public Task<ResultModel> ResetConfigurationText()
        {
            Logger.LogInformation("[Custom] Reset translations to their original state. ACEUserID: {AceUserId}", CurrentUserInfo.ACEUserID);
            return _configurationService.ResetConfigurationTextAsync();
        }

        /// <summary>
        /// Joins the first word of the English name with the first word of the native name, each
        /// passed through FirstCharToUpper; de-DE has "German (Germany)" and "Deutsch
        /// (Deutschland)", giving the words German and Deutsch joined by " - ". When the native
        /// first word is blank, only the English part is returned.
        /// </summary>
        private static string GetLanguageName(CultureInfo cult)
        {
            var result = string.Empty;
            // A split limit of 2 separates the first word from the remainder, so only that first
            // word is used.
            var split = cult.EnglishName.Split(' ', 2);
            if (split.Any())
            {
                result = split[0].FirstCharToUpper(); // split("[[Indonesian]] (Indonesia)")[0]
            }

            split = cult.NativeName.Split(' ', 2);
            if (split.Any() && !IsNullOrWhiteSpace(split[0]))
            {
                result = $"{result} - {split[0].FirstCharToUpper()}";
            }

            return result;
        }
        /// <summary>
        /// zh-CN and zh-TW get fixed labels because both English names begin with the word Chinese,
        /// so the generic first-word rule would give them the same English part.
        /// </summary>
        private static string GetCombinedNames(CultureInfo cult)
        {
            return cult.Name switch
            {
                "zh-CN" => $"Chinese (Simplified) - 中文(简体)",
                "zh-TW" => $"Chinese (Traditional) - 中文(繁體)",
                _ => GetLanguageName(cult),
            };
        }
        #endregion
    }

    /// <summary>
    /// Plain transfer class for card data with no behaviour; CodeLength stays 0 when it is not
    /// supplied.
    /// </summary>
    public class CardDto
    {
        public string CardNumber { get; set; }

        public string CodeData { get; set; }

        public string CodeData2 { get; set; }

        public string CardType { get; set; }

        public string CardVariation { get; set; }

        public int CodeLength { get; set; }
    }
}
