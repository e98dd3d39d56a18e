using Asp.Versioning;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Configuration.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Access.MobileAccessBackend.Controllers;

/// <summary>
/// System information for the administration (Credential Management), and the redirect that turns
/// an https link in an e-mail into the app's invite link.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
[Authorize]
public class GeneralController(ILogger<GeneralController> logger, ISettingsService settingsService, System.Security.Claims.ClaimsPrincipal user) : BaseController<GeneralController>(logger, user)
{
    [ApiSegment(ApiSegment.BackChannel)]
    [HttpGet("SystemInfo", Name = "GetSystemInfo")]
    public Task<ResultModel<SystemInfo>> GetSystemInfo(CancellationToken cancellationToken)
    {
        return settingsService.GetSystemInfoAsync(cancellationToken);
    }

    /// <summary>
    /// The link is the URL-encoded invite link; the phone that opens it is sent on to it.
    /// </summary>
    [AllowAnonymous]
    [ApiSegment(ApiSegment.FrontChannel)]
    [HttpGet("redirect/{link}", Name = "RedirectToLink")]
    public IActionResult RedirectToLink(string link)
    {
        return Redirect(Uri.UnescapeDataString(link));
    }
}
