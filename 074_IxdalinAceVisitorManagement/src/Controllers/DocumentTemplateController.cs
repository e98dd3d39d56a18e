/*
 * Serves document templates over HTTP: it fetches, saves and downloads them through the template
 * service, and fills a template with a visit's data. The language comes from the base class's
 * GetLanguage, so results follow the caller's culture. Fetching, saving and downloading raw
 * templates are limited to admins. The visit-filled download is open to every role on the
 * controller, but visitors may only use it for visits they host. Both download actions turn a null
 * or unsuccessful service result into a 404 and send a successful one back as file content.
 */
namespace Ixdalin.Ace.VisitorManagement.Controllers;

using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

using System;
using System.IO;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.Common.Enums;

using Ixdalin.Ace.VisitorManagement.Properties;
using Asp.Versioning;
using Microsoft.Extensions.Logging;

/// <summary>
/// Class DocumentTemplateController.
/// Implements the <see cref="BaseController{DocumentTemplateController}" />
/// </summary>
/// <seealso cref="BaseController{DocumentTemplateController}" />
[ApiVersion("1.0")]
[Route("api/[controller]")]
[ApiController, IxdalinAuthorize(userRoles: new UserRoleEnum[] { UserRoleEnum.Admin, UserRoleEnum.Receptionist, UserRoleEnum.Visitor })]
public class DocumentTemplateController : BaseController<DocumentTemplateController>
{
    /// <summary>
    /// The document template service
    /// </summary>
    private readonly IDocumentTemplateService _documentTemplateService;
    /// <summary>
    /// The configuration service
    /// </summary>
    private readonly IConfigurationService _configurationService;
    // Used only by DownloadFilledByVisitor, to check that a visitor hosts the requested visit.
    private readonly IVisitService _visitService;
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentTemplateController" /> class.
    /// </summary>
    /// <param name="documentTemplateService">The document template service.</param> 
    /// <param name="configurationService">The configuration service.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="user">The user.</param>
    public DocumentTemplateController(IDocumentTemplateService documentTemplateService, IConfigurationService configurationService,IVisitService visitService,
        ILogger<DocumentTemplateController> logger,
        IAceService aceService,
        ClaimsPrincipal user) : base(logger, user, aceService)
    {
        _documentTemplateService = documentTemplateService;
        _configurationService = configurationService;
        _visitService = visitService;
    }

    /// <summary>
    /// Gets the template.
    /// </summary>
    /// <param name="templateType">Type of the template.</param>
    /// <returns>Task&lt;FileData&gt;.</returns>
    [HttpGet("Template/{templateType}")]
    [IxdalinAuthorize(userRoles: UserRoleEnum.Admin)]
    public async Task<ResultModel<FileData>> GetTemplate(Guid? fileId, DocumentTemplateTypeEnum templateType)
    {
        // The service's ResultModel is returned unchanged, including any non-success result code.
        return await _documentTemplateService.GetTemplateAsync(fileId, GetLanguage(), templateType).ConfigureAwait(false);
    }

    /// <summary>
    /// Saves the custom template.
    /// </summary>
    /// <param name="file"></param>
    /// <returns>Task&lt;ResultModel&lt;FileData&gt;&gt;.</returns>
    [HttpPost("Save")]
    [IxdalinAuthorize(userRoles: UserRoleEnum.Admin)]
    public async Task<ResultModel<FileData>> SaveCustomTemplate(IFormFile file)
    {
        // The uploaded form file goes straight to the service, and its result wrapper is returned
        // as is.
        return await _documentTemplateService.SaveCustomTemplateAsync(file);
    }

    /// <summary>
    /// Downloads the specified template type.
    /// </summary>
    /// <param name="fileId"></param>
    /// <param name="templateType">Type of the template.</param>
    /// <returns>Task.</returns>
    [HttpGet("Download/{templateType}/{fileId:guid}")]
    [IxdalinAuthorize(userRoles: UserRoleEnum.Admin)]
    public async Task<IActionResult> Download(Guid? fileId, DocumentTemplateTypeEnum templateType)
    {
        // The route's guid constraint means fileId is bound from the path here, so a matched
        // request always carries a value.
        var recordExists = (await _documentTemplateService.GetTemplateAsync(fileId, GetLanguage(), templateType).ConfigureAwait(false));
        // A null result and any non-success code both become 404, so the client cannot tell them
        // apart.
        if (recordExists != null && recordExists.ResultCode == ResultCode.Success)
        {
            byte[] fileValue = recordExists.Model.FileValue;
            string contentType = recordExists.Model.ContentType;
            string fileName = recordExists.Model.FileName;
            // Passing a file name makes the response a named download of the stored bytes.
            return File(fileValue, contentType, fileName);
        }
        else
        {
            return NotFound();
        }

    }
    /// <summary>
    /// Downloads the template filled with the data of the specified visit.
    /// </summary>
    /// <param name="templateType"></param>
    /// <returns></returns>
    [HttpGet("DownloadFilledByVisitor/{visitId:guid}/{templateType}")]
    public async Task<IActionResult> DownloadFilledByVisitor(Guid? fileId, Guid visitId, DocumentTemplateTypeEnum templateType)
    {
        // Only visitors get the ownership check, while admins and receptionists can fetch any
        // visit's filled template.
        if (_currentUserInfo.UserRole == UserRoleEnum.Visitor)
        {
            // If the visit lookup returns no model, the host ID is null and is compared as such
            // against the visitor's own person ID.
            if ((await _visitService.GetAsync(visitId)).Model?.ACEHostPersonID != _currentUserInfo.ACEPersonID)
            {
                return Forbid();
            }
        }
        var currentCulture = GetLanguage();
        // The date format depends on the role, the preview flag and the culture, so the filled
        // document shows dates the way this user expects.
        var dateFormat = await _configurationService.GetDateTimeTemplate(_currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID, currentCulture);
        // The Resources type is passed so the service can look up localized strings while filling
        // the template.
        var recordExists = await _documentTemplateService.GetTemplateForVisitAsync(fileId, visitId, currentCulture, dateFormat, templateType, typeof(Resources)).ConfigureAwait(false);
        if (recordExists != null && recordExists.ResultCode == ResultCode.Success)
        {
            // HTML output gets no download name, so a browser shows it inline. For example, a
            // "text/html" result sets FileDownloadName to null, while any other content type
            // downloads under its stored file name.
            return new FileStreamResult(new MemoryStream(recordExists.Model.FileValue), recordExists.Model.ContentType) { FileDownloadName = recordExists.Model.ContentType == "text/html" ? null : recordExists.Model.FileName };
        }
        else
        {
            return NotFound();
        }
    }
}
