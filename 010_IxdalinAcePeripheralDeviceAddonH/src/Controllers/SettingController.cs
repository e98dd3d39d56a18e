/*
 * Web API controller that reports the running build's version. It uses the entry assembly's
 * version unless a BuildNumber.txt file in the content root supplies a non-empty override.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Controllers;

/// <summary>
/// Setting device service
/// </summary>
[ApiController]
[Route("api/[controller]")]
public class SettingController : Controller
{
    protected ILogger<SettingController> Logger { get; private set; }
    private readonly IWebHostEnvironment HostingEnvironment;
    /// <summary>
    /// Constructor
    /// </summary>
    public SettingController(ILogger<SettingController> logger,
        IWebHostEnvironment hostingEnvironment)
    {
        Logger = logger;
        HostingEnvironment = hostingEnvironment;
    }

    /// <summary>
    /// Get System version
    /// </summary>
    /// <response code="200">Get system version successfully.</response>
    [HttpGet("GetSystemVersion")]
    public ResultModel<string> GetSystemVersion()
    {
        string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
       
        string path = HostingEnvironment.ContentRootPath;

        if (System.IO.File.Exists(path + @"\BuildNumber.txt"))
        {
            string readText = System.IO.File.ReadAllText(path + @"\BuildNumber.txt").Trim();
            if (!String.IsNullOrEmpty(readText))
            {
                version = readText;
            }
        }

        return ResultModel<string>.SuccessModelResult(version);

    }
}
