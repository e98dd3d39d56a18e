/*
 * Handles file upload, metadata update and download for System and FullUser roles through
 * IFileService. Upload first rejects empty, oversized or deny-listed files, then derives an
 * expiration date from the role's system configuration before saving. Each action logs the ACE
 * user ID. No IAceService is given to the base, so no license check runs on construction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.CredentialManagement.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/[controller]")]
[IxdalinAuthorize(UserRoleEnum.System, UserRoleEnum.FullUser)]
public class FileController : BaseController<FileController>
{
    private readonly IFileService _fileService;
    private readonly SettingsConfig _settingsConfig;
    private readonly IConfigurationService _configurationService;

    public FileController(ILogger<FileController> logger, IFileService fileService, IConfigurationService configurationService, IOptions<SettingsConfig> settingsConfig, System.Security.Claims.ClaimsPrincipal user)
        : base(logger, user, null)
    {
        _fileService = fileService;

        // The options value is taken once; Upload reads MaximumUploadFileSizeBytes from it.
        _settingsConfig = settingsConfig?.Value;
        _configurationService = configurationService;
    }

    /// <summary>
    /// Upload files
    /// </summary>
    [HttpPost("Upload")]
    public async Task<ResultModel<FileData>> Upload(IFormFile file)
    {
        // Check if the configured size was exceeded before uploading.
        if (file is null || file.Length == 0 || file.Length >= _settingsConfig.MaximumUploadFileSizeBytes || SettingsConfig.DenyFiles.Any(ft => file.FileName.EndsWith(ft, StringComparison.OrdinalIgnoreCase)))
        {
            // A size equal to the limit is rejected too, since the check uses >=; the extension
            // match ignores case, so a deny entry matches names regardless of letter case.
            return ResultModel<FileData>.FailureModelResult(ErrorCode.WrongFile);
        }
        Logger.LogInformation("[Custom] Upload file: {FileName}. ACEUserID: {AceUserId}", file.FileName, CurrentUserInfo.ACEUserID);

        var resultSystemSetting = await _configurationService.GetConfigurationSystemByRoleAsync(CurrentUserInfo.UserRole, CurrentUserInfo.IsPreviewUserID);
        // Zero means no configured period, and it is the value kept when the configuration lookup
        // does not succeed.
        int defaultDocumentExpPeriodDays = 0;
        if(resultSystemSetting.ResultCode == ResultCode.Success)
        {
            defaultDocumentExpPeriodDays = int.Parse(resultSystemSetting.Model["DefaultDocumentExpPeriodDays"].Value, System.Globalization.CultureInfo.CurrentCulture);
        }
        // For example, a setting of 30 expires the file 30 days after now in UTC; zero or a
        // negative setting falls back to one year.
        DateTimeOffset expDate = (defaultDocumentExpPeriodDays > 0) ? DateTimeOffset.UtcNow.AddDays(defaultDocumentExpPeriodDays) : DateTimeOffset.UtcNow.AddYears(1);

        return await _fileService.SaveFileAsync(file, expDate);
    }

    [HttpPost("UpdateFileInfo")]
    public async Task<ResultModel> UpdateFileInfo([FromBody] FileData fileData)
    {
        // A body that binds to null is answered with ModelIsNull without touching the service.
        if (fileData is null)
        {
            return ResultModel.FailureResult(ErrorCode.ModelIsNull);
        }
        Logger.LogInformation("[Custom] Updating file expiration date for {DataFileId}. ACEUserID: {AceUserId}", fileData.FileID, CurrentUserInfo.ACEUserID);

        return await _fileService.UpdateFileInfoAsync(fileData);
    }

    /// <summary>
    /// Download files
    /// </summary>
    [HttpGet("{fileId}")]
    public async Task<IActionResult> Download(Guid fileId)
    {
        Logger.LogInformation("[Custom] Download file: {FileId}. ACEUserID: {AceUserId}", fileId, CurrentUserInfo.ACEUserID);

        var file = await _fileService.GetAsync(fileId);
        // Not found, failure, and a missing or zero-length file body each map to 404 instead of an
        // empty download.
        if (file.IsNotFound || file.ResultCode == ResultCode.Failure || file.Model.FileValue == null || file.Model.FileValue.Length == 0)
        {
            return NotFound();
        }

        return File(file.Model.FileValue, file.Model.ContentType, file.Model.FileName);
    }
}
