/*
 * Admin-only API for email templates. Each action resolves the caller's culture through
 * GetLanguage and hands the work to the email template service, which lists, looks up defaults,
 * saves, downloads and sends test emails. The test-send actions first reject a null payload and a
 * user whose ACE API lookup reported an error, returning failure results rather than throwing.
 * Construction goes through BaseController, so the license check runs before any action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using System.Security.Claims;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Ace.VisitorManagement.Controllers;

/// <summary>
/// Email template controller
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(new[] { UserRoleEnum.Admin})]
public class EmailTemplateController : BaseController<EmailTemplateController>
{

    private readonly IEmailTemplateService _emailTemplateService;
    private readonly IConfigurationService _configurationService;

    public EmailTemplateController(IEmailTemplateService emailTemplateService, IConfigurationService configurationService, ILogger<EmailTemplateController> logger, IAceService aceService, ClaimsPrincipal user)
        : base(logger, user, aceService)
    {
        _emailTemplateService = emailTemplateService;
        _configurationService = configurationService;
    }

    /// <summary>
    /// Get all templates
    /// </summary>
    [HttpGet("AllTemplates")]
    public async Task<ResultModel<IEnumerable<EmailTemplateItem>>> AllTemplates()
    {
        // The culture from the language cookie is passed so the service can return template data
        // for the caller's language.
        CultureInfo currentCulture = GetLanguage();
        return await _emailTemplateService.GetAllEmailTemplatesAsync(currentCulture).ConfigureAwait(false);
    }

    [HttpGet("GetDefaultTemplateByType")]
    public ResultModel<FileData> GetDefaultTemplateByType(int type)
    {
        CultureInfo currentCulture = GetLanguage();
        // The default template for the given type number is resolved in the caller's culture; no
        // range check on type happens here.
        return _emailTemplateService.GetDefaultTemplateByType(type, currentCulture);
    }

    /// <summary>
    /// Create or Update email templates
    /// </summary>
    [HttpPost("SaveAll")]
    public Task<ResultModel> SaveAll(
            IFormFileCollection files, [FromForm(Name = "items")] IEnumerable<EmailTemplateFull> items)
    {
        // The uploaded body files and the items bound from the form field named "items" go
        // together in one service call that creates or updates the templates.
        return _emailTemplateService.CreateOrUpdateEmailTemplatesAsync(files, items);
    }

    /// <summary>
    /// Download email template
    /// </summary>
    [HttpGet("Download/{emailTemplateTypeID}")]
    public async Task<IActionResult> Download(int emailTemplateTypeID, Guid? bodyFileID)
    {
        CultureInfo currentCulture = GetLanguage();
        // bodyFileID may be null. A null result from the service becomes a 404; otherwise the
        // bytes are returned as a file with the service's content type and name.
        var fileData = await _emailTemplateService.DownloadEmailTemplate(bodyFileID, emailTemplateTypeID, currentCulture);
        if (fileData is not null)
        {
            return File(fileData.FileValue, fileData.ContentType, fileData.FileName);
        }
        return NotFound();
    }

    /// <summary>
    /// Send a test email
    /// </summary>
    [HttpPost("SentTestEmail")]
    public async Task<ResultModel> SentTestEmail(IFormFile file, [FromForm(Name = "item")] EmailTemplateTestReceiver item)
    {
        if (item is null)
        {
            // Both early exits return failure results with an error code instead of throwing, so
            // the client still gets a ResultModel body.
            return ResultModel<Guid>.FailureModelResult(ErrorCode.ArgumentIsNull);
        }

        if (_currentUserInfo.IsAceApiError)
        {
            return ResultModel<Guid>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
        }

        CultureInfo currentCulture = GetLanguage();
        // The date-time template depends on the user's role and preview flag as well as the
        // culture. It is fetched before sending so dates in the test email render as configured
        // for that user.
        var dateTimeTemplate = await _configurationService.GetDateTimeTemplate(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID, currentCulture);
        // GetEmailTemplateLocalizedParameters supplies the text for undefined name, date and host
        // placeholders in the same culture.
        return await _emailTemplateService.EmailTemplateSendingTestEmail(file, item, GetEmailTemplateLocalizedParameters(), currentCulture, dateTimeTemplate);
    }

    /// <summary>
    /// Send a test email using the given SMTP options
    /// </summary>
    /// <param name="option"></param>
    [HttpPost("SentCustomTestEmail")]
    public async Task<ResultModel> SentCustomTestEmail([FromBody] SmtpClientTestOption option)
    {
        if (option is null)
        {
            return ResultModel<Guid>.FailureModelResult(ErrorCode.ArgumentIsNull);
        }

        if (_currentUserInfo.IsAceApiError)
        {
            return ResultModel<Guid>.FailureModelResult(ErrorCode.AceApiError, _currentUserInfo.AceApiError);
        }

        // Unlike SentTestEmail, this path needs no date template or placeholder texts; only the
        // SMTP options and the culture reach the service.
        return await _emailTemplateService.SmtpSendingTestEmail(option, GetLanguage());
    }
}
