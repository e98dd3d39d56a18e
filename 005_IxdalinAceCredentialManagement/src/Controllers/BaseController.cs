/*
 * Base for the API controllers. The constructor keeps the logger and wraps the caller's claims in
 * CurrentUser. When a license-checking service is given, it throws LicenseException unless
 * verification succeeds. Helpers resolve the request culture from a cookie and use it to fetch
 * formatted resource strings, which email-template code then receives as localized parameters.
 */
using System;
using System.Globalization;
using System.Resources;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Properties;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

[Produces("application/json")]
public class BaseController<T> : ControllerBase
{
    private const string CmLocalizationCookieName = "cm-user-language";
    
    public BaseController(ILogger<T> logger, System.Security.Claims.ClaimsPrincipal user, IAceService aceService)
    {
        Logger = logger;
        CurrentUserInfo = new CurrentUser(user);

        // A null service skips the check entirely, as does a null verification result; only a
        // non-Success code rejects construction.
        var licenseVerificationResult = aceService?.LicenseVerification();
        if (licenseVerificationResult != null && licenseVerificationResult.ResultCode != Common.Enums.ResultCode.Success)
        {
            throw new LicenseException();
        }
    }

    protected ILogger<T> Logger { get; }

    protected CurrentUser CurrentUserInfo { get; }

    protected string ResourceByName(string name, params object[] args)
    {
        var selectedLanguage = GetLanguage();

        var manager = new ResourceManager(typeof(Resources));
        var extracted = manager.GetString(name, selectedLanguage);
        if (extracted is null)
        {
            throw new InvalidOperationException("Resource string not found");
        }

        // Formatting uses the same culture, so numbers and dates in args follow the selected
        // language.
        return string.Format(selectedLanguage, extracted, args);
    }

    protected CultureInfo GetLanguage()
    {
        var language = Request.Cookies[CmLocalizationCookieName];

        // en-US is the fallback both for a missing cookie and for an unrecognized culture name.
        var selectedLanguage = CultureInfo.GetCultureInfo("en-US");
        if (string.IsNullOrEmpty(language))
        {
            return selectedLanguage; // default value
        }

        try
        {
            selectedLanguage = CultureInfo.GetCultureInfo(language);
        }
        catch (CultureNotFoundException ex)
        {
            // Deleting the unrecognized cookie stops later requests from repeating the same failed
            // lookup.
            Response.Cookies.Delete(CmLocalizationCookieName);
            Logger.LogWarning(ex, "The system could not determine the user's language");
        }

        return selectedLanguage;
    }

    protected LocalizedParameters GetEmailTemplateLocalizedParameters()
    {
        return new LocalizedParameters {
            UndefinedName = ResourceByName(nameof(Resources.Undefined_Name)),
        };
    }
}
