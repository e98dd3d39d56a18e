/*
 * Declares file storage: saving an uploaded file with an optional expiration date, reading it by
 * ID, replacing its content or info, copying a legal document and clearing the folder by retention
 * period.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;

public interface IFileService
{
    /// <summary>
    /// Save file to folder
    /// </summary>
    Task<ResultModel<FileData>> SaveFileAsync(IFormFile file, DateTimeOffset? expirationDate);

    /// <summary>
    /// Get file
    /// </summary>
    Task<ResultModel<FileData>> GetAsync(Guid fileID);

    /// <summary>
    /// Returns an int; the retention period is given in days.
    /// </summary>
    Task<int> ClearFolderAsync(int retentionPeriodDays);

    Task<ResultModel<FileData>> UpdateFileAsync(byte[] newFile, FileData oldFile);

    Task<ResultModel> UpdateFileInfoAsync(FileData fileInfoData);

    Task<ResultModel<FileData>> CopyLegalDocumentAsync(FileData file, DateTimeOffset? expirationDate);
}
