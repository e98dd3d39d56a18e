/*
 * Shared base for the API controllers: the constructor builds the caller's CurrentUser from the
 * claims principal and, when an ACE service is supplied, throws LicenseException if license
 * verification returns a non-success code. For an authorized user on a VisitController it also
 * proves the log folder is writable, and caches a success so later requests skip the disk test.
 * Derived controllers use the protected helpers to pick a culture from a request cookie and to
 * load localized strings and static HTML files in that culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Ixdalin.Ace.VisitorManagement.Common;

namespace Ixdalin.Ace.VisitorManagement.Controllers;

/// <summary>
/// Base class
/// </summary>
public class BaseController<T> : ControllerBase
{
    /// <summary>
    /// Being static in a generic class, one lock object exists per closed type T, so different
    /// controller types do not share it even though they share the cache key.
    /// </summary>
    private static readonly object cachedLockLogAccess = new();
    private const string VmLocalizationCookieName = "vm-user-language";
    private readonly IAceService _aceService;
    private string LogAccessVerificationKey = "LogAccessVerification";
    protected ILogger<T> _logger { get; private set; }
    protected CurrentUser _currentUserInfo { get; private set; }

    /// <summary>
    /// Class constructor
    /// </summary>
    /// <exception cref="AccessException"></exception>
    public BaseController(ILogger<T> logger, ClaimsPrincipal user, IAceService aceService)
    {
        _logger = logger;
        _currentUserInfo = new CurrentUser(user);
        _aceService = aceService;

        // A null service skips both checks below; FileController passes null. A null verification
        // result also counts as passing, and only a non-null, non-success result throws.
        if (aceService is not null)
        {
            var licenseVerification = aceService.LicenseVerification();
            if (licenseVerification is not null)
            {
                if (licenseVerification.ResultCode != ResultCode.Success)
                {
                    throw new LicenseException();
                }
            }
        }

        // The && chain calls LogAccessVerification only for an authorized user with a service on a
        // VisitController, so other controllers never touch the disk here.
        if (_currentUserInfo.IsAuthorized && aceService is not null && this is VisitController
            && LogAccessVerification().ResultCode != ResultCode.Success)
        {
            throw new AccessException(ErrorCode.ErrorLogAccess);
        }
    }

    private ResultModel LogAccessVerification()
    {

        // This is a double-checked lookup. The first read avoids the lock when the result is
        // already cached, and the second read stops requests that waited on the lock from
        // repeating the test after one of them has filled the cache.
        if (!_aceService.Cache.TryGetValue(LogAccessVerificationKey, out ResultModel resultModel))
        {
            lock (cachedLockLogAccess)
            {
                if (!_aceService.Cache.TryGetValue(LogAccessVerificationKey, out resultModel))
                {
                    var directoryPath = (Path.Combine(AppContext.BaseDirectory, "Logs\\VisitorManagement") ?? "");

                    try
                    {
                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }

                        // Writing and then deleting a file proves the process can create and
                        // remove files in the folder; an exception from any step becomes a failure
                        // result carrying its message.
                        var filepath = directoryPath + "\\LogAccess.log";
                        System.IO.File.WriteAllText(filepath, "1");
                        resultModel = ResultModel.SuccessResult();
                        System.IO.File.Delete(filepath);
                    }
                    catch(Exception ex)
                    {
                        resultModel = ResultModel.FailureResult(ex.Message);
                    }

                    // Only a success is cached, so a failure is retried on each construction. A
                    // success expires after 40 minutes without a read or 85 minutes after it was
                    // stored, whichever comes first.
                    if(resultModel.ResultCode == ResultCode.Success)
                    {
                        var cacheEntryOptions = new MemoryCacheEntryOptions()
                            .SetSlidingExpiration(TimeSpan.FromMinutes(40))
                            .SetAbsoluteExpiration(TimeSpan.FromMinutes(85));
                        _aceService.Cache.Set(LogAccessVerificationKey, resultModel, cacheEntryOptions);
                    }

                }
            }
        }

        return resultModel;
    }


    /// <summary>
    /// Get resource by name
    /// </summary>
    protected string ResourceByName(string name, params object[] args)
    {
        // Formats the named Resources string with args under the cookie culture, so numbers and
        // dates in the placeholders follow the user's language.
        CultureInfo language = GetLanguage();
        var mgr = new ResourceManager(typeof(Resources));
        return string.Format(language, mgr.GetString(name, language), args);
    }

    /// <summary>
    /// Reads static_files/&lt;name&gt;.&lt;culture&gt;.html. For example, "welcome" under de-DE
    /// gives welcome.de-DE.html, falling back to welcome.en-us.html when that file is missing; a
    /// read error is logged and an empty string is returned.
    /// </summary>
    protected string ResourceFileByName(string name)
    {
        string value = "";
        CultureInfo language = GetLanguage();
        try
        {
            string filesFolder = StaticResourceReader.GetPathFolder("static_files");
            string filePath = Path.Combine(filesFolder, name + "." + language.Name + ".html");
            if (!System.IO.File.Exists(filePath))
            {
                filePath = Path.Combine(filesFolder, name + ".en-us.html");
            }
            value = System.IO.File.ReadAllText(filePath);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Can't open resource file " + name);
        }
        return value;
    }

    protected CultureInfo GetLanguage()
    {
        var cultureName = Request.Cookies[VmLocalizationCookieName];
        var currentCulture = CultureInfo.GetCultureInfo("en-US");
        if (!string.IsNullOrEmpty(cultureName))
        {
            try
            {
                currentCulture = CultureInfo.GetCultureInfo(cultureName);
            }
            catch (CultureNotFoundException ex)
            {
                // An unknown culture name deletes the cookie, logs a warning and keeps the en-US
                // default. A missing or empty cookie also yields en-US.
                Response.Cookies.Delete(VmLocalizationCookieName);
                _logger.LogWarning(ex, Resources.Error_CultureNotFoundException);
            }
        }
        return currentCulture;
    }

    protected LocalizedParameters GetEmailTemplateLocalizedParameters()
    {
        return new LocalizedParameters
        {
            UndefinedName = ResourceByName("Undefined_Name"),
            UndefinedDateName = ResourceByName("Undefined_Date"),
            UndefinedHostName = ResourceByName("Undefined_Host"),
        };
    }

}
