/*
 * Serves the home area's small endpoints: an empty 404 response, an About list of name/value pairs
 * describing the operator, server, browser and installed component versions, and a Help lookup
 * that turns a language code into a static help page URL. About reads the current user info and
 * logger held by the base controller, awaits the mobile access service, and queries the Ace
 * service for the license count for admins only. Help only checks the file system.
 */
using System.Globalization;
using System.Net;
using System.Security.Claims;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Ace.VisitorManagement.Controllers;

[IxdalinAuthorize(UserRoleEnum.Admin, UserRoleEnum.Admin, UserRoleEnum.Host)]
public class HomeController : BaseController<HomeController>
{
    private readonly IWebHostEnvironment _hostingEnvironment;
    private readonly IMobileAccessService _mobileAccessService;
    private readonly IAceService _aceService;

    /// <summary>
    /// The same aceService instance goes to the base controller and is also kept here for the
    /// license query in About.
    /// </summary>
    public HomeController(ILogger<HomeController> logger, IWebHostEnvironment hostingEnvironment, IMobileAccessService mobileAccessService, IAceService aceService, ClaimsPrincipal user)
        : base(logger, user, aceService)
    {
        _hostingEnvironment = hostingEnvironment;
        _mobileAccessService = mobileAccessService;
        _aceService = aceService;
    }

    public IActionResult Page404()
    {
        // ContentResult sets no status of its own, so the client gets this 404 with an empty body.
        Response.StatusCode = (int)HttpStatusCode.NotFound;
        return Content("");
    }

    [HttpGet("api/Home/About")]
    public async Task<ResultModel<IEnumerable<KeyValuePair<string, string>>>> About()
    {
        // Entries are returned in the order they are added, and keys given a null value still
        // appear as entries.
        var result = new List<KeyValuePair<string, string>>();
        var browserInfo = new BrowserInfo(Request.Headers!);

        result.Add(new KeyValuePair<string, string>("OperatorName", _currentUserInfo.Username));
        result.Add(new KeyValuePair<string, string>("OSVersion", browserInfo.ServerName!));
        result.Add(new KeyValuePair<string, string>("ServerName", Dns.GetHostName()));
        result.Add(new KeyValuePair<string, string>("OSLanguage", CultureInfo.InstalledUICulture.Name));
        result.Add(new KeyValuePair<string, string>("BrowserName", browserInfo.Name!));
        result.Add(new KeyValuePair<string, string>("BrowserVersion", browserInfo.Version!));
        result.Add(new KeyValuePair<string, string>("BrowserLanguage", browserInfo.Language!));
        result.Add(new KeyValuePair<string, string>("VersionVM", ResourcesSerializer.GetSystemVersion(_hostingEnvironment.ContentRootPath)));

        // The AMS version entry is added only when a non-empty version string comes back.
        var version = ACSHelpers.GetVersion(_logger);
        if (!string.IsNullOrEmpty(version))
        {
            result.Add(new KeyValuePair<string, string>("VersionAMS", version));
        }

        string? mobileAccessName = "";
        var resultMobile = await _mobileAccessService.GetSystemInfoAsync();
        if (resultMobile.ResultCode == ResultCode.Success)
        {
            // Shown as the company name followed by the hex site ID in parentheses.
            mobileAccessName = $"{resultMobile.Model!.CompanyName} ({resultMobile.Model!.GetHexSiteID()})";
            result.Add(new KeyValuePair<string, string>("MobileAccessName", mobileAccessName));
            result.Add(new KeyValuePair<string, string>("MobileAccessVersion", resultMobile.Model!.BuildVersion));
        }
        else
        {
            // On any non-success result, one MobileAccess key with a null value takes the place of
            // both mobile entries.
            result.Add(new KeyValuePair<string, string>("MobileAccess", null!));
        }

        result.Add(new KeyValuePair<string, string>("PeripheralDeviceVersion", null!));

        // Only admins get the license count, so hosts receive the list without that entry.
        if (_currentUserInfo.UserRole == UserRoleEnum.Admin)
        {
            result.Add(new KeyValuePair<string, string>("LicenseMobileCards", _aceService.GetLicenseMobileCards().Model!));
        }

        return ResultModel<IEnumerable<KeyValuePair<string, string>>>.SuccessModelResult(result);
    }

    [HttpGet]
    [Route("api/Home/Help/{language}")]
    [AllowAnonymous]
    public String? Help(string language)
    {
        // A null or empty language yields null instead of a URL.
        if (String.IsNullOrEmpty(language))
            return null;
        var pathFolder = StaticResourceReader.GetPathFolder("static_help");
        var path = language + ".html";
        // If, for example, fr-ca.html is not in the static_help folder, en-us.html is used, and
        // that fallback file is not checked for existence.
        var checkPath = System.IO.File.Exists(pathFolder + "/" + path);
        path = checkPath ? path : "en-us.html";
        // Returns a site-relative URL, not the disk path used for the existence check.
        return "/static_help/" + path;
    }
}
