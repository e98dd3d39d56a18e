/*
 * Serves the help-page location and an About list of environment and version details to System and
 * FullUser callers. Help is open to anonymous callers and returns a URL path to a per-language
 * HTML file, falling back to the en-us page. About gathers operator, server, browser and version
 * pairs, adds mobile-access details when that service answers successfully, and drops every pair
 * whose value is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(UserRoleEnum.System, UserRoleEnum.FullUser)]
public class HomeController : BaseController<HomeController>
{
    private readonly IMobileAccessService _mobileAccessService;

    public HomeController(ILogger<HomeController> logger, IMobileAccessService mobileAccessService, System.Security.Claims.ClaimsPrincipal user)
        : base(logger, user, null)
    {
        _mobileAccessService = mobileAccessService;
    }

    [AllowAnonymous]
    [HttpGet("Help/{language}")]
    [Produces("text/plain")]
    public string Help(string language)
    {
        if (string.IsNullOrEmpty(language))
        {
            return null;
        }

        // The existence check looks on disk in the static_help folder, while the returned string
        // is a web path to the same file name.
        var directory = StaticResourceReader.GetPathFolder("static_help");

        var helpPath = language + ".html";
        if (!System.IO.File.Exists(directory + "/" + helpPath))
        {
            // For example, a request for fr-fr with no fr-fr.html on disk returns
            // /static_help/en-us.html.
            helpPath = "en-us.html";
        }

        return "/static_help/" + helpPath;
    }

    /// <summary>
    /// Get About information
    /// </summary>
    [HttpGet("About")]
    public async Task<ResultModel<IEnumerable<KeyValuePair<string, string>>>> About()
    {
        // Browser name, version and language are taken from an object built over the request
        // headers.
        var browserInfo = new BrowserInfo(Request.Headers);

        var result = new List<KeyValuePair<string, string>> {
            new("OperatorName", CurrentUserInfo.Username),
            new("OSVersion", browserInfo.ServerName),
            new("ServerName", Dns.GetHostName()),
            new("OSLanguage", CultureInfo.InstalledUICulture.Name),
            new("BrowserName", browserInfo.Name),
            new("BrowserVersion", browserInfo.Version),
            new("BrowserLanguage", browserInfo.Language),
            new("VersionVM", ResourcesSerializer.GetSystemVersion())
        };

        var version = ACSHelpers.GetVersion(Logger);
        if (!string.IsNullOrEmpty(version))
        {
            // The version pair is added only when a value was found.
            result.Add(new("VersionAMS", version));
        }

        var systemInfoResult = await _mobileAccessService.GetSystemInfoAsync();
        if (systemInfoResult.ResultCode == ResultCode.Success)
        {
            // The display name combines the company name with the value of GetHexSiteID in
            // parentheses.
            var name = systemInfoResult.Model.CompanyName + " (" + systemInfoResult.Model.GetHexSiteID() + ")";
            result.Add(new("MobileAccessName", name));
            result.Add(new("MobileAccessVersion", systemInfoResult.Model.BuildVersion));
        }
        else
        {
            result.Add(new("MobileAccess", ResourceByName(nameof(Properties.Resources.NotAvailable))));
        }

        // Filtering here removes every pair with a null or empty value, so callers see only
        // populated entries.
        return ResultModel<IEnumerable<KeyValuePair<string, string>>>.SuccessModelResult(result.Where(r => !string.IsNullOrEmpty(r.Value)));
    }
}
