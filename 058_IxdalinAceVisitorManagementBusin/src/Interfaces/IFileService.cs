using System;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Stores uploaded files with an optional expiry date; a null expirationDate means the file has
    /// no expiry date.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Saves file
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="expirationDate">File expiration date</param>
        /// <returns>Result of saving</returns>
        Task<ResultModel<FileData>> SaveFileAsync(IFormFile file, DateTimeOffset? expirationDate = null);

        /// <summary>
        /// Gets file by ID
        /// </summary>
        /// <param name="fileID">File ID</param>
        /// <returns>File</returns>
        Task<ResultModel<FileData>> GetAsync(Guid fileID);

        /// <summary>
        /// Checks whether to allow anonymous access to file downloads
        /// </summary>
        /// <param name="fileID">File ID</param>
        /// <returns>False if this file can't bee downloaded anonymously</returns>
        Task<bool> CheckIsFileAllowedAnonymouslyAsync(Guid fileID);

        /// <summary>
        /// Clear folders
        /// </summary>
        /// <param name="retentionPeriodDays">Retention Period Days</param>
        Task<int> ClearFolderAsync(int retentionPeriodDays);

        /// <summary>
        /// Updates file
        /// </summary>
        /// <param name="newFile">New file</param>
        /// <param name="oldFile">Old file info</param>
        /// <returns>Result of update</returns>
        Task<ResultModel<FileData>> UpdateFileAsync(byte[] newFile, FileData oldFile);

        /// <summary>
        /// Updates file info
        /// </summary>
        /// <param name="fileInfoData">File info</param>
        /// <returns>Result of update</returns>
        Task<ResultModel> UpdateFileInfoAsync(FileData fileInfoData);

        /// <summary>
        /// Copies legal document
        /// </summary>
        /// <param name="file">Legal document</param>
        /// <param name="expirationDate">File expiration date</param>
        /// <returns>Result of copy</returns>
        Task<ResultModel<FileData>> CopyLegalDocumentAsync(FileData file, DateTimeOffset? expirationDate);
    }
}
