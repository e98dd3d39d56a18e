/*
 * Serves GET api/Setting/GetSystemVersion, which returns a version string wrapped in a success
 * ResultModel. The version starts as the entry assembly's version. It is replaced by the trimmed
 * contents of BuildNumber.txt in the content root when that file exists and is not blank.
 */
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Reflection;

namespace Ixdalin.Ace.VisitorManagement.Hardware.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class SettingController : Controller
    {
        protected ILogger<SettingController> Logger { get; private set; }
        private readonly IWebHostEnvironment HostingEnvironment;

        public SettingController(ILogger<SettingController> logger, IWebHostEnvironment hostingEnvironment)
        {
            Logger = logger;
            HostingEnvironment = hostingEnvironment;
        }

        [HttpGet("GetSystemVersion")]
        public ResultModel<string> GetSystemVersion()
        {
            string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            var contentRootPath = HostingEnvironment.ContentRootPath;
            if (System.IO.File.Exists(contentRootPath + "\\BuildNumber.txt"))
            {
                string buildNumber = System.IO.File.ReadAllText(contentRootPath + "\\BuildNumber.txt").Trim();
                // Trimming first means a whitespace-only file keeps the assembly version;
                // "build-42\n" becomes "build-42".
                if (!string.IsNullOrEmpty(buildNumber))
                {
                    version = buildNumber;
                }
            }
            return ResultModel<string>.SuccessModelResult(version);
        }
    }
}
