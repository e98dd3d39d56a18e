/*
 * Exposes email-template management to System-role callers as thin actions over
 * IEmailTemplateService. Each read or send passes the culture taken from the request cookie via
 * GetLanguage, so template text and messages follow the caller's language; SaveAll is the one
 * action that passes none. Test sends also resolve a date-time format through
 * IConfigurationService for the current user's role and preview flag, plus localized placeholders
 * such as the undefined-name text. Construction runs the base license check because an IAceService
 * is supplied.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(UserRoleEnum.System)]
public class EmailTemplateController : BaseController<EmailTemplateController>
{
    private readonly IEmailTemplateService _emailTemplateService;
    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Passing aceService to the base means a failed license verification throws here, before any
    /// action runs.
    /// </summary>
    public EmailTemplateController(IEmailTemplateService emailTemplateService,
        IConfigurationService configurationService,
        ILogger<EmailTemplateController> logger,
        IAceService aceService,
        System.Security.Claims.ClaimsPrincipal user)
        : base(logger, user, aceService)
    {
        _emailTemplateService = emailTemplateService;
        _configurationService = configurationService;
    }

    /// <summary>
    /// Retrieve all Email templates
    /// </summary>
    [HttpGet("AllTemplates")]
    public Task<ResultModel<IEnumerable<EmailTemplateItem>>> AllTemplates()
    {
        return _emailTemplateService.GetAllEmailTemplatesAsync(GetLanguage());
    }

    /// <summary>
    /// Get default body of template by type
    /// </summary>
    [HttpGet("GetDefaultTemplateByType")]
    public ResultModel<BusinessLibrary.Models.Files.FileData> GetDefaultTemplateByType(int type)
    {
        return _emailTemplateService.GetDefaultTemplateByType(type, GetLanguage());
    }

    /// <summary>
    /// Save or update email templates
    /// </summary>
    [HttpPost("SaveAll")]
    public Task<ResultModel<IEnumerable<EmailTemplateBase>>> SaveAll([FromForm] IFormFileCollection files, [FromForm(Name = "items")] IEnumerable<EmailTemplateFull> items)
    {
        // Both the uploaded files and the form field named items are forwarded unchanged; the
        // result lists the saved templates.
        return _emailTemplateService.CreateOrUpdateEmailTemplatesAsync(files, items);
    }

    /// <summary>
    /// Download the body of template
    /// </summary>
    [HttpGet("Download/{emailTemplateTypeId}")]
    public async Task<IActionResult> Download(int emailTemplateTypeId, Guid? bodyFileId)
    {
        // bodyFileId is optional; the template type and culture are passed alongside it, and a
        // null result becomes a 404 rather than an empty file.
        var file = await _emailTemplateService.DownloadEmailTemplate(bodyFileId, emailTemplateTypeId, GetLanguage());
        if (file is null)
        {
            return NotFound();
        }

        return File(file.FileValue, file.ContentType, file.FileName);
    }

    /// <summary>
    /// Sent Test Email
    /// </summary>
    [HttpPost("SentTestEmail")]
    public async Task<ResultModel> SentTestEmail([FromForm(Name = "file")] IFormFile file, [FromForm(Name = "item")] EmailTemplateTestReceiver item)
    {
        // A form that yields no item is answered with ModelIsNull instead of a call to the
        // service.
        if (item is null)
        {
            return ResultModel<Guid>.FailureModelResult(ErrorCode.ModelIsNull);
        }

        // The culture is read once and reused for both the format lookup and the send.
        var currentCulture = GetLanguage();

        var format = await _configurationService.GetDateTimeTemplate(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID, currentCulture);

        return await _emailTemplateService.EmailTemplateSendingTestEmail(file, item, GetEmailTemplateLocalizedParameters(), currentCulture, format);
    }

    /// <summary>
    /// Sent Test Email with custom SMTP settings
    /// </summary>
    [HttpPost("SentCustomTestEmail")]
    public async Task<ResultModel> SentCustomTestEmail([FromBody] SmtpClientTestOption option)
    {
        // A null body is reported as ModelIsNull instead of reaching the SMTP test.
        if (option is null)
        {
            return ResultModel<Guid>.FailureModelResult(ErrorCode.ModelIsNull);
        }
        
        return await _emailTemplateService.SmtpSendingTestEmail(option, GetLanguage());
    }
}
