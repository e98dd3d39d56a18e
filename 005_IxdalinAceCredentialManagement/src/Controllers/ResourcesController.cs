using Asp.Versioning;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [AllowAnonymous]
    public class ResourcesController : BaseController<ResourcesController>
    {
        private readonly IConfigurationService _configurationService;
        public ResourcesController(ILogger<ResourcesController> logger, IConfigurationService configurationService, ClaimsPrincipal user) : base(logger, user, null)
        {
            _configurationService = configurationService;
        }

        /// <summary>
        /// Gets resources based on given culture name.
        /// Available culture names include, but are not limited to, the following list
        /// English en-US
        /// German de-DE
        /// Spanish es-ES
        /// French fr-FR
        /// Italian it-IT
        /// Korean ko-KR
        /// Japanese ja-JP
        /// Simplified Chinese zh-CN
        /// </summary>
        /// <param name="lng">Culture name</param>
        /// <returns>a string that contains labels that can be used in the UI/UX. The string can be parsed as a json, because we are parsing it and returning back a json. </returns>
        [HttpGet("GetResources/{lng}")]
        [Produces("text/plain")]
        public async Task<string> GetResources(string lng)
        {
            // en-US is preassigned so that a CultureNotFoundException from the requested name
            // leaves this fallback in place instead of an unset culture.
            var cult = new CultureInfo("en-US");
            try
            {
                // The CultureInfo constructor throws CultureNotFoundException for a name the
                // system does not recognise, which is what routes an unknown language to the
                // fallback.
                cult = new CultureInfo(lng);
            }
            catch (CultureNotFoundException ex)
            {
                // The exception is logged as a warning and swallowed, so an unsupported language
                // still returns labels rather than an error.
                Logger.LogWarning(ex, "User requested a language that is not supported on the system");
                // If the language is not supported, return the default language which is English
            }
            // Labels are chosen by the caller's role and preview flag as well as the culture, so
            // two callers asking for the same language can receive different text.
            var configModels = await _configurationService.GetConfigurationTextByRoleAsync(cult, CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);
            return ResourcesSerializer.ResourcesAsJson(cult, configModels.Model);
        }
    }
}
