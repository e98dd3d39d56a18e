/*
 * Returns localized resource text as a JSON string over an anonymous GET. The requested language
 * name becomes a culture, falling back to en-US when it is not recognized. The configuration
 * service then supplies text filtered by the current user's role and preview flag.
 * ResourcesSerializer builds the JSON from the culture, the app's content root path and that text.
 */
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using UserRoleEnum = Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums.UserRoleEnum;

namespace Ixdalin.Ace.VisitorManagement.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Receptionist, UserRoleEnum.Host)]
    public class ResourcesController : BaseController<ResourcesController>
    {
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly IConfigurationService _configurationService;

        public ResourcesController(ILogger<ResourcesController> logger, IConfigurationService configurationService, IWebHostEnvironment hostingEnvironment, ClaimsPrincipal user)
            : base(logger, user, null)
        {
            _hostingEnvironment = hostingEnvironment;
            _configurationService = configurationService;
        }

        /// <summary>
        ///     Retrieves all resources as JSON
        /// </summary>
        /// <response code="200">Resources as JSON</response>
        /// <response code="500">If there are server failures</response>
        [HttpGet]
        [Route("GetResources/{lng}")]
        [AllowAnonymous]
        public async Task<string> GetResources(string lng)
        {
            // Default culture, kept whenever the requested name is not a known culture.
            var cult = new CultureInfo("en-US");
            try
            {
                cult = new CultureInfo(lng);
            }
            catch (CultureNotFoundException ex)
            {
                // The request still succeeds with en-US instead of failing on an unknown language.
                _logger.LogWarning("User requested a language that is not supported on the system: " + ex.Message);
            }
            // The same language can yield different text for different users, because the text
            // depends on the role and preview flag held by the base controller.
            var configresult = await _configurationService.GetConfigurationTextByRoleAsync(cult, _currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID).ConfigureAwait(false);

            return ResourcesSerializer.ResourcesAsJson(cult, _hostingEnvironment.ContentRootPath, configresult.Model);
        }
    }
}
