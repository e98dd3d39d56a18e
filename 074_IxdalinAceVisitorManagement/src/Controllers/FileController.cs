/*
 * Stores and serves uploaded files for admin and host users, and offers two anonymous download
 * routes. Upload checks size and file-name ending against SettingsConfig, derives an expiration
 * date from the system configuration and saves through the file service. Downloads fetch bytes by
 * ID and map a not-found, failed or empty result to 404. The anonymous routes first ask the file
 * service whether the file may be shared without login and answer 403 if not. The base constructor
 * receives a null ACE service, so neither the license check nor the log-access check runs here.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;

namespace Ixdalin.Ace.VisitorManagement.Controllers;
/// <summary>
/// File controller
/// </summary>
[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(new[] { UserRoleEnum.Admin, UserRoleEnum.Host})]
public class FileController : BaseController<FileController>
{
    private readonly IFileService _fileService;
    private readonly IConfigurationService _configurationService;
    // Holds the upload size limit and the denied file-name endings that Upload checks.
    private readonly SettingsConfig _settingsConfig;

    public FileController(ILogger<FileController> logger, IFileService fileService, IConfigurationService configurationService, IOptions<SettingsConfig> settingsConfig, ClaimsPrincipal user)
        : base(logger, user, null)
    {
        _fileService = fileService;
        _settingsConfig = settingsConfig?.Value;
        _configurationService = configurationService;
    }

    /// <summary>
    /// Upload
    /// </summary>
    /// <param name="file">IFormFile to upload</param>
    /// <returns>ID of file</returns>
    [HttpPost("Upload")]
    public async Task<ResultModel<FileData>> Upload(IFormFile file)
    {

        // All four conditions must hold: the file is non-null and non-empty, its size is strictly
        // below MaximumUploadFileSizeBytes, and its name ends with none of the DenyFiles entries.
        // The comparison ignores case, so "report.EXE" matches an ".exe" entry.
        if (file is not null && file.Length != 0
                             && file.Length < _settingsConfig.MaximumUploadFileSizeBytes
                             && !_settingsConfig.DenyFiles.Any(ft => file.FileName.EndsWith(ft, StringComparison.OrdinalIgnoreCase)))
        {
            _logger.LogInformation(
               $"[Custom] Upload file: {file.FileName}. ACEUserID: {_currentUserInfo.ACEUserID}");

            var resultModel = await _configurationService.GetConfigurationSystemByRoleAsync(
                    _currentUserInfo.UserRole, _currentUserInfo.IsPreviewUserID)
                .ConfigureAwait(false);

            // Stays 0 when the configuration lookup fails, which leads to the one-year default
            // below.
            var docPriodDays = 0;
            if (resultModel.ResultCode == ResultCode.Success)
            {
                 docPriodDays =  int.Parse(resultModel.Model["DefaultDocumentExpPeriodDays"].Value, CultureInfo.CurrentCulture);
            }

            // A positive period adds that many days to the current UTC time; for example, "30"
            // parses to 30 and gives now plus 30 days. A value of 0 or a negative value gives now
            // plus one year.
            var expirationDate = docPriodDays > 0 ? DateTimeOffset.UtcNow.AddDays(docPriodDays) : DateTimeOffset.UtcNow.AddYears(1);

            var result = await _fileService.SaveFileAsync(file, expirationDate)
                .ConfigureAwait(false);

            return result;
        }

        // Every failed check above, including a missing, empty or oversized file, returns this
        // same FileExtensionNotAllowed code.
        return ResultModel<FileData>.FailureModelResult(ErrorCode.FileExtensionNotAllowed);
    }

    /// <summary>
    /// Update file info - expiration date
    /// </summary>
    /// <param name="fileData"></param>
    [HttpPost("UpdateFileInfo")]
    public async Task<ResultModel> UpdateFileInfo([FromBody] FileData fileData)
    {
        // A null body returns ArgumentIsNull; otherwise the changes, such as the expiration date,
        // are passed to the file service as received.
        if (fileData is not null)
        {
            _logger.LogInformation(
                                $"[Custom] Expiration Date file: {fileData.FileID}. ACEUserID: {_currentUserInfo.ACEUserID}");
            return await _fileService.UpdateFileInfoAsync(fileData)
 .ConfigureAwait(false);

        }

        return ResultModel.FailureResult(ErrorCode.ArgumentIsNull);
    }

    /// <summary>
    /// Download a file
    /// </summary>
    /// <param name="fileID">The id of file</param>
    /// <returns>FileStreamResult</returns>
    [HttpGet("{fileID}")]
    public async Task<IActionResult> Download(Guid fileID)
    {
        _logger.LogInformation(
            $"[Custom] Download file: {fileID}. ACEUserID: {_currentUserInfo.ACEUserID}");
        var result = await _fileService.GetAsync(fileID)
.ConfigureAwait(false);

        // IsNotFound and Failure are tested before Model is dereferenced, and empty content is
        // treated the same as a missing file.
        if (result.IsNotFound || result.ResultCode == ResultCode.Failure || result.Model.FileValue is null || result.Model.FileValue.Length == 0)
        {
            return NotFound();
        }

        return File(result.Model.FileValue, result.Model.ContentType, result.Model.FileName);
    }

    /// <summary>
    /// Download a file -allow anonymous
    /// </summary>
    /// <param name="fileID">The id of file</param>
    /// <returns>FileStreamResult</returns>
    /// <remarks>Added for the case when the customer does not work on the desk app</remarks>
    [AllowAnonymous]
    [HttpGet("DownloadAnonymous/{fileID}")]
    public async Task<IActionResult> DownloadAnonymous(Guid fileID)
    {
        _logger.LogInformation($"[Custom] Download file: {fileID}. ACEUserID: {_currentUserInfo.ACEUserID}");

        // The file service decides for each file whether anonymous access is allowed; a false
        // answer ends the request with 403 before any bytes are read.
        if (!await _fileService.CheckIsFileAllowedAnonymouslyAsync(fileID))
        {
            return StatusCode(StatusCodes.Status403Forbidden, "File not allowed to be downloaded anonymously.");
        }

        // Reuses the authenticated Download action, which logs the request again and applies the
        // same 404 rules.
        return await Download(fileID);
    }

    /// <summary>
    /// Download file by file id and file name -allow anonymous
    /// </summary>
    /// <param name="fileID">The id of file</param>
    /// <param name="fileName">The name of file</param>
    /// <returns>FileStreamResult</returns>
    /// <remarks>Added for the case when the customer does not work on the desk app</remarks>
    [AllowAnonymous]
    [HttpGet("DownloadFile/{fileID}/{filename}")]
    public async Task<IActionResult> DownloadFile(Guid fileID, string fileName)
    {
        _logger.LogInformation($"[Custom] Download file: {fileID}. ACEUserID: {_currentUserInfo.ACEUserID}");

        if (!await _fileService.CheckIsFileAllowedAnonymouslyAsync(fileID))
        {
            return StatusCode(StatusCodes.Status403Forbidden, "File not allowed to be downloaded anonymously.");
        }

        var result = await _fileService.GetAsync(fileID).ConfigureAwait(false);

        if (result.IsNotFound || result.ResultCode == ResultCode.Failure || result.Model.FileValue is null || result.Model.FileValue.Length == 0)
        {
            return NotFound();
        }

        var fileType = result.Model.ContentType;
        // A file whose name ends in lowercase ".png" is served as image/png whatever content type
        // was stored. The comparison is case-sensitive, so ".PNG" keeps the stored type.
        if (Path.GetExtension(result.Model.FileName) == ".png")
        {
            fileType = "image/png";
        }

        var stream = new MemoryStream(result.Model.FileValue);

        // Unlike Download, this FileStreamResult carries no download name, so no attachment file
        // name is sent and a browser may show the content inline. The result disposes the
        // MemoryStream after writing it.
        return new FileStreamResult(stream, fileType)
        {
        };
    }
}
